// The point's interlocking with the computer train, and the cars that break off when the point is
// switched under the train.
using UnityEngine;
using Xunit;

public class PointTests : Play
{
	[Fact]
	public void SwitchingThePointUnderTheTrainBreaksOffTheCarsOnIt()
	{
		Depart();
		ThroughThePoint();
		DriveTo(-830f);
		// Point 2 is chosen while the middle cars are still over the point.
		Run("tap GameController ClickPointChange 2", "wait 2");
		Assert.Equal(2, GameObject.FindWithTag("TrainRoot").GetComponent<TrainMain>().EndTrainId);
		// The trailing newline makes sure Car2 shows plain car and not car-lost.
		Assert.Contains("Canvas/Display/Car2: car\n", Screen());
		Assert.Contains("Canvas/Display/Car3: car-lost", Screen());
		Assert.Contains("Canvas/Display/Car5: car-tail-lost", Screen());
		// The two cars left run on.
		Run("tap GameController PointerDownAccelate", "wait 5");
		Assert.True(Front > -810f);
		Assert.False(Car(2).GetComponent<TrainStatus>().Crash);
		// The front passing -810 with no crash and no game-over camera shows that cars 1 and 2 run
		// on alone.
		Assert.DoesNotContain("CameraGameOver", Screen());
	}

	[Fact]
	public void BackingOffThePointLetsTheComputerTrainThroughFirst()
	{
		Depart();
		DriveTo(-902f);
		DriveTo(-925f);
		// Backing to -925 before any choice keeps the choose-point message hidden.
		Assert.DoesNotContain("message-choose-point", Screen());
		Transform com = GameObject.Find("ComTrain1").transform.Find("Train1");
		Run("wait 6");
		Assert.Contains("Point1/Signal1: signal-off signal-red signal-off", Screen());
		Run("wait 9");
		Assert.True(com.position.x > -840f);
		Assert.False(com.GetComponent<TrainStatus>().Crash);
		// The point's signal is red while the computer train is due and green again once it has
		// passed -840 uncrashed.
		Assert.Contains("Point1/Signal1: signal-off signal-green signal-off", Screen());
		ThroughThePoint();
		Assert.Contains("message-choose-point", Screen());
		DriveTo(-760f);
		Assert.False(Car(5).GetComponent<TrainStatus>().Crash);
	}

	[Fact]
	public void AfterACrashAtThePointAndARetryTheComputerTrainRunsOn()
	{
		Depart();
		DriveTo(-902f);
		Run("tap GameController ClickPointChange 2", "tap GameController PointerDownAccelate", "wait 11");
		// The 16 s after the retry cover the 14 s a fresh start needs before the train may leave.
		Run("tap GameController DoRetry", "wait 16");
		ThroughThePoint();
		DriveTo(-700f);
		Run("wait 12");
		// The computer train must have passed -800 after the retry.
		Assert.True(GameObject.Find("ComTrain1").transform.Find("Train1").position.x > -800f);
	}
}
