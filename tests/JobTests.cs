// One short test a job, run as a person runs it: typed commands and what the screen shows.
using UnityEngine;
using Xunit;

/// <summary>
/// Each test starts from the state Play's constructor resets (Config fields cleared, random seed 1,
/// a new empty prefs file), so the tests do not depend on the order they run in.
/// </summary>
public class JobTests : Play
{
	[Fact]
	public void MenuListsStagePagesAndPlays()
	{
		Run("load Menu", "wait 0.1", "tap Menu OnStart", "wait 1.5");
		// The first page ends with slot Stage3 showing stage3 and offers a Next button.
		Assert.Contains("StageCanvas/Stage3: stage3", Screen());
		Assert.Contains("StageCanvas/Next: button-next", Screen());
		Run("tap Menu OnNext", "wait 1.5");
		// After OnNext the same Stage0 slot shows stage4, four on from the first page, and the
		// missing Next entry marks this as the last page.
		Assert.Contains("StageCanvas/Stage0: stage4", Screen());
		Assert.DoesNotContain("StageCanvas/Next", Screen());
		Run("tap Menu OnCredit", "tap Menu OnMoreGame");
		Assert.Contains("CreditCanvas/Credits: credits", Screen());
		// OnMoreGame is checked only by what the run prints, not by anything on the screen.
		Assert.Contains("[open url]", Output.ToString());
		// OnPlay 2 must both open scene Stage2 and store 2 in Config.stageId, which the
		// constructor reset to 0.
		Run("tap Menu OnClose", "tap Menu OnStart", "tap Menu OnPreview", "wait 1.5", "tap Menu OnPlay 2", "wait 1");
		Assert.StartsWith("scene Stage2", Screen());
		Assert.Equal(2, Config.stageId);
	}

	[Fact]
	public void TopMenuListsMissionsAndPlaysOne()
	{
		Run("load Menu", "load Top", "wait 0.1", "tap TopMenu OnStart", "tap TopMenu OnAreaSelect 1", "wait 1.5");
		Assert.Contains("MissionCanvas/Mission4: mission4", Screen());
		Run("tap TopMenu OnNext", "wait 1.5");
		// Slot Mission2 shows mission6, four on from the first page, and the absent Mission3 slot
		// shows that the second page is only partly filled.
		Assert.Contains("MissionCanvas/Mission2: mission6", Screen());
		Assert.DoesNotContain("MissionCanvas/Mission3", Screen());
		Run("tap TopMenu OnPreview", "tap TopMenu OnHelp");
		Assert.Contains("HelpCanvas/HelpPage: help", Screen());
		Run("tap TopMenu OnClose", "tap TopMenu OnCredit");
		Assert.Contains("CreditCanvas/Credits", Screen());
		Run("tap TopMenu OnClose", "tap TopMenu OnStart", "tap TopMenu OnAreaSelect 1", "wait 1.5", "tap TopMenu OnPlay 1", "wait 1");
		Assert.StartsWith("scene Stage1", Screen());
	}

	[Fact]
	public void ReadyPartThenDepartureFromTheStartStation()
	{
		Run("load Stage1", "wait 1");
		Assert.Contains("TrainRoot/CameraReady: camera", Screen());
		// The best score reads 0 because every test starts with an empty prefs file.
		Assert.Contains("Canvas/Ready/Ready/BestScore: 0", Screen());
		Run("wait 5");
		// The three lamps read off, red, off: the start signal holds the train at this point.
		Assert.Contains("StartStation/StationCheck/Signal: signal-off signal-red signal-off", Screen());
		Run("tap GameController PointerDownAccelate", "wait 1");
		// Pressing the accelerator while the signal is red leaves the speed at exactly 0.
		Assert.Equal(0f, Speed);
		Run("wait 8");
		Assert.Contains("Canvas/Start/StartSign: start", Screen());
		// The start sign and green signal come about 14 s after loading; Depart waits those 14 s
		// before any driving test.
		Assert.Contains("StartStation/StationCheck/Signal: signal-off signal-green signal-off", Screen());
	}

	[Fact]
	public void DrivingFromTheButtons()
	{
		Depart();
		Run("tap GameController PointerDownAccelate", "wait 3", "tap GameController PointerUpAccelate");
		// Three seconds of accelerator give 30 on the display, and the same 30 two seconds after
		// release shows that the speed is held while coasting.
		Assert.Contains("Canvas/Display/Speed: 30", Screen());
		Assert.Contains("Canvas/Control/Back: back-off", Screen());
		Run("wait 2");
		Assert.Contains("Canvas/Display/Speed: 30", Screen());
		// The brake's sound (2 s) goes on while the brake is held and fades out when it is let go.
		AudioSource body = GameObject.FindWithTag("TrainRoot").GetComponent<TrainMain>().Sounds[0].GetComponent<AudioSource>();
		Run("tap GameController PointerDownBrake", "wait 3");
		Assert.True(body.isPlaying);
		Run("tap GameController PointerUpBrake", "wait 1");
		Assert.False(body.isPlaying);
		// Four seconds of brake take 30 down to 0; DriveTo plans its stops on 20 km/h lost per
		// second.
		Assert.Contains("Canvas/Display/Speed: 0", Screen());
		Run("tap GameController PointerDownBack", "wait 1");
		Assert.Contains("Canvas/Control/Accelerate: accelerate-off", Screen());
		float x = Front;
		Run("wait 1");
		// With the back lever down the accelerator picture goes off and the front's x falls, so
		// backing runs toward smaller x.
		Assert.True(Front < x);
	}

	[Fact]
	public void StopAtAStationAndLeaveWithTheHorn()
	{
		Depart();
		// Stopping the front near -700 is what turns Station1's signal red.
		DriveTo(-700f);
		Assert.Contains("Station1/StationCheck/Signal: signal-off signal-red signal-off", Screen());
		Run("wait 7.2");
		Assert.Contains("Canvas/BonusBoard/BonusScore: 300", Screen());
		// After 7.2 s standing the bonus is 300, and the departure horn message asks for the horn,
		// which adds 200 more.
		Assert.Contains("Canvas/Message/Message6: message-departure-horn", Screen());
		Run("tap GameController PlayHorn");
		Assert.Contains("Canvas/BonusBoard/BonusScore: 500", Screen());
		Assert.Contains("[sound] horn", Output.ToString());
	}

	[Fact]
	public void PassAStationWithoutStopping()
	{
		Depart();
		ThroughThePoint();
		DriveTo(-560f, 60f);
		// Passing Station2 at about 60 km/h keeps its signal green, and no Message0 follows within
		// 8 s.
		Assert.Contains("Station2/StationCheck/Signal: signal-off signal-green signal-off", Screen());
		Run("wait 8");
		Assert.DoesNotContain("Canvas/Message/Message0", Screen());
	}
}
