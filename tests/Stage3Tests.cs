// Stage 3 from the menu: Stage1's line with the group "Stage3" shown, its gimmick stations, points
// and the computer trains they hold and release.
using UnityEngine;
using Xunit;

public class Stage3Tests : Play
{
	const int Merging = 1, Passing = 2, Reverse = 3, Opposition = 4;

	static void PlayStage3() { Run("load Menu", "wait 0.1", "tap Menu OnStart", "wait 1.5", "tap Menu OnPlay 3", "wait 15"); }

	// The computer trains that the group shows, in their order in ComTrains.
	static GameObject Com(int i) { return GameObject.Find("ComTrains").GetComponent<ActiveObj>().ActObjs[i]; }
	static float ComX(int i) { return Com(i).transform.Find("Train1").position.x; }

	const string Green = "signal-off signal-green signal-off", Red = "signal-off signal-red signal-off";

	[Fact]
	public void Stage3ShowsItsGroupAndStage1NoGroup()
	{
		Run("load Menu", "wait 0.1", "tap Menu OnStart", "wait 1.5", "tap Menu OnPlay 1", "wait 15");
		Assert.StartsWith("scene Stage1", Screen());
		Assert.DoesNotContain("Stage3/", Screen());
		PlayStage3();
		Assert.StartsWith("scene Stage1", Screen());
		Assert.Contains("Stage3/Point2/GDpoint01: rail", Screen());
		Assert.Contains("Stage3/OppositionGimmick/GimmickSignal: signal-yellow signal-off signal-yellow", Screen());
	}

	[Fact]
	public void MergingPointHoldsTheComputerTrainUntilThePlayersLastCarHasPassed()
	{
		PlayStage3();
		ThroughThePoint();
		DriveTo(-820f);
		// The player came in first on the main line: the side line's signal is red.
		Assert.Equal(Red, Shown("Stage3/Point2/Signal2"));
		Assert.Equal(Green, Shown("Stage3/Point2/Signal1"));
		Run("wait 12");
		float held = ComX(Merging);
		Run("wait 3");
		Assert.Equal(held, ComX(Merging), 1);
		Assert.True(held < -845f);
		DriveTo(-700f);
		Assert.Equal(Red, Shown("Stage3/Point2/Signal1"));
		Assert.Equal(Green, Shown("Stage3/Point2/Signal2"));
		Assert.Contains("Stage3/Point2/GDpoint02: rail", Screen());
		Run("wait 10");
		Assert.True(ComX(Merging) > -790f);
		Assert.Equal(Green, Shown("Stage3/Point2/Signal1"));
		Assert.Equal(Green, Shown("Stage3/Point2/Signal2"));
		Assert.Contains("Stage3/Point2/GDpoint01: rail", Screen());
	}

	[Fact]
	public void MergingPointLetsTheComputerTrainInFirstWhenThePlayerIsNotThere()
	{
		PlayStage3();
		ThroughThePoint();
		DriveTo(-855f);
		Run("wait 10");
		// The computer train came in first on the side line: the main line's signal is red and it runs on.
		Assert.Equal(Red, Shown("Stage3/Point2/Signal1"));
		Assert.Contains("Stage3/Point2/GDpoint02: rail", Screen());
		Assert.True(ComX(Merging) > -840f);
		DriveTo(-820f);
		Run("wait 6");
		// Its last car has passed while the player is in: the side line's signal turns red.
		Assert.Equal(Green, Shown("Stage3/Point2/Signal1"));
		Assert.Equal(Red, Shown("Stage3/Point2/Signal2"));
		Assert.Contains("Stage3/Point2/GDpoint01: rail", Screen());
		DriveTo(-700f);
		Assert.Equal(Green, Shown("Stage3/Point2/Signal2"));
	}

	[Fact]
	public void ComputerTrainsFrontAtTheEndOfItsLineRemovesIt()
	{
		PlayStage3();
		ThroughThePoint();
		DriveTo(-700f);
		GameObject train = Com(Merging);
		float front = 0f;
		for (int frame = 0; frame < 3000 && train; frame++) { front = ComX(Merging) + 5.5f; Host.Step(); }
		Assert.False(train);
		Assert.InRange(front, -733f, -729f);
	}

	[Fact]
	public void GimmickStationWaitsForTheOppositeTrainThenAsksForTheNormalStop()
	{
		PlayStage3();
		ThroughThePoint();
		DriveTo(-320f, 60f);
		Run("tap GameController PointerDownAccelate", "wait 3");
		Assert.Contains("Canvas/Message/Message5/Picture: message-gimmick-opposition", Screen());
		DriveTo(-230f);
		Assert.Equal("signal-yellow signal-off signal-yellow", Shown("Stage3/OppositionGimmick/GimmickSignal"));
		Run("wait 1.5");
		Assert.Contains("Canvas/Message/Message0: check-gimmick", Screen());
		Assert.Contains("Stage3/OppositionGimmick/PointSelect1: point-select-on", Screen());
		Assert.DoesNotContain("OppositionGimmick/PointSelect2", Screen());
		// ComTrain2 comes in and is held beside the platform; 2 s later the stop counts as a normal one.
		// It switches the point on its way to its route, recorded as the one it came by.
		while (!Screen().Contains("OppositionGimmick/PointMix2")) Host.Step();
		Assert.Equal(2, Config.com2EnterPointId[5]);
		Assert.Contains("Stage3/OppositionGimmick/Point5/GDpoint02: rail", Screen());
		Assert.DoesNotContain("OppositionGimmick/PointMix1", Screen());
		Run("wait 2.1");
		Assert.Contains("Canvas/Message/Message0: check-stop", Screen());
		Run("wait 6");
		Assert.Contains("message-departure-horn", Screen());
		Assert.Contains("Canvas/BonusBoard/BonusScore: 300", Screen());
		float held = ComX(Opposition);
		Run("wait 5");
		Assert.Equal(held, ComX(Opposition), 1);
	}

	[Fact]
	public void GimmickStationWaitsForThePassingTrainWhichIsRemoved()
	{
		PlayStage3();
		ThroughThePoint();
		DriveTo(-680f, 60f);
		Run("tap GameController PointerDownAccelate", "wait 3");
		Assert.Contains("Canvas/Message/Message5/Picture: message-gimmick-passing", Screen());
		DriveTo(-590f);
		Run("wait 1.5");
		Assert.Contains("Canvas/Message/Message0: check-gimmick", Screen());
		GameObject train = Com(Passing);
		while (!Screen().Contains("PassingGimmick/PointMix2")) Host.Step();
		// Its last car has passed the station.
		Assert.InRange(ComX(Passing) - 12f - 5.5f, -522f, -518f);
		Run("wait 2.1");
		Assert.Contains("Canvas/Message/Message0: check-stop", Screen());
		Run("wait 3");
		Assert.False(train);
		Run("wait 3");
		Assert.Contains("message-departure-horn", Screen());
	}

	[Fact]
	public void ReversePointGivesTheFixedRouteThenTheChoiceAndTheComputerTrainSwitchesItBehindThePlayer()
	{
		PlayStage3();
		ThroughThePoint();
		DriveTo(-400f, 60f);
		Assert.Contains("Stage3/Point3/GDpoint02: rail", Screen());
		DriveTo(-368f);
		// In at Id 1 with route 1, then Id 2 with route 1: the point is set for the player.
		Assert.Equal(1, Config.playerEnterPointId[3]);
		Assert.Contains("Stage3/Point3/GDpoint01: rail", Screen());
		Assert.DoesNotContain("Point3/GDpoint02", Screen());
		DriveTo(-352f);
		// In at Id 1 and 2 with route 0: the route choice.
		Assert.Equal(0, Config.playerEnterPointId[3]);
		Assert.Contains("message-choose-point", Screen());
		Run("tap GameController ClickPointChange 1");
		DriveTo(-230f);
		// ComTrain1 comes on the side line with the player off the point, and switches it to its route.
		Assert.Contains("Stage3/Point3/GDpoint01: rail", Screen());
		while (ComX(Reverse) < -363f) Host.Step();
		Host.Step();
		Assert.Equal(2, Config.com1EnterPointId[3]);
		Assert.Contains("Stage3/Point3/GDpoint02: rail", Screen());
	}

	[Fact]
	public void ComputerTrainHeldAtTheReversePointGoesOnTheRouteItCameBy()
	{
		PlayStage3();
		ThroughThePoint();
		DriveTo(-340f, 60f);
		Run("tap GameController ClickPointChange 1", "wait 40");
		float held = ComX(Reverse);
		Run("wait 2");
		Assert.Equal(held, ComX(Reverse), 1);
		Assert.True(held + 5.5f < -345f);
		Assert.Equal(2, Config.com1EnterPointId[3]);
		Assert.Contains("Stage3/Point3/GDpoint01: rail", Screen());
		DriveTo(-230f);
		Assert.Contains("Stage3/Point3/GDpoint02: rail", Screen());
		Run("wait 5");
		Assert.True(ComX(Reverse) > held + 10f);
	}

	[Fact]
	public void SwitchReleaseAndCompassChecksOfThePoints()
	{
		PlayStage3();
		ThroughThePoint();
		Assert.Contains("Stage3/Point4/GDpoint01: rail", Screen());
		DriveTo(-352f, 60f);
		Assert.Contains("message-choose-point", Screen());
		// ColSelectPoint ColMode 2 hides the choice; backing over it shows it again.
		DriveTo(-340f);
		Assert.DoesNotContain("message-choose-point", Screen());
		DriveTo(-352f);
		Assert.Contains("message-choose-point", Screen());
		Run("tap GameController ClickPointChange 1");
		DriveTo(-230f);
		// ColSelectPoint ColMode 0 has set Point4 for ComTrain1's line as its front came.
		while (ComX(Reverse) < -435f) Host.Step();
		Assert.Contains("Stage3/Point4/GDpoint02: rail", Screen());
		// ColCompassPoint ColMode 1: ComTrain1's first car past it puts Point3 back to the reverse of
		// its default and both signals green while the second car is still on the point.
		while (ComX(Reverse) - 5.5f < -309f) Host.Step();
		Assert.Contains("Stage3/Point3/GDpoint01: rail", Screen());
		Assert.Equal(Green, Shown("Stage3/Point3/Signal1"));
		Assert.Equal(Green, Shown("Stage3/Point3/Signal2"));
		Assert.False(Com(Reverse).transform.Find("Train2").GetComponent<TrainStatus>().Crash);
	}
}
