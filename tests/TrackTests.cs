// The track pieces, the end of the run and the game over, each as a person reaches it.
using UnityEngine;
using Xunit;

public class TrackTests : Play
{
	[Fact]
	public void CrossingMessageBoxCheckpointsAndZones()
	{
		Depart();
		DriveTo(-1197f);
		Assert.Contains("Canvas/Message/Message5/Picture: message-box", Screen());
		DriveTo(-1140f);
		Assert.Contains("lamp-red", Screen());
		DriveTo(-1060f, 20f);
		Assert.Contains("CheckPoint/GateOpen: gate-open", Screen());
		Assert.Contains("Scenery/Lights: lights", Screen());
		Assert.Contains("[sound] se-complete", Output.ToString());
		Assert.DoesNotContain("lamp-red", Screen());
		// Coasting: the press zone pushes as the first car's rear passes it.
		Run("tap GameController PointerDownAccelate", "wait 1", "tap GameController PointerUpAccelate");
		while (Front < -1025f) Host.Step();
		// The speed is sampled at front -1025 and checked at -1005 with the accelerator released,
		// so the rise of more than 5 has to happen between those two fronts.
		float before = Speed;
		while (Front < -1005f) Host.Step();
		Assert.True(Speed > before + 5f);
	}

	[Fact]
	public void PowerZoneDashes()
	{
		Depart();
		DriveTo(-1050f, 20f);
		Run("tap GameController PointerDownAccelate", "wait 1", "tap GameController PointerUpAccelate", "wait 6");
		// The message argument puts the measured speed into the failure report.
		Assert.True(Speed > 20f, "speed " + Speed);
	}

	[Fact]
	public void RelayAndTraceCameras()
	{
		Depart("Stage2");
		Assert.Contains("TrainRoot/CameraTrace: camera", Screen());
		DriveTo(-900f);
		Transform cam = GameObject.Find("CameraTrace").transform;
		// The trace camera is expected to stay 20 to 30 units ahead of the first car in x.
		Assert.InRange(cam.position.x - Car(1).position.x, 20f, 30f);
		Run("tap GameController ClickCameraChange");
		Assert.Contains("TrainRoot/CameraBase: camera", Screen());
		Assert.DoesNotContain("CameraTrace", Screen());
		// With the trace camera as its sky view, a stage starts without relay cameras too.
		UnityEngine.SceneManagement.SceneManager.LoadScene("Stage2");
		// The tagged relay cameras are turned off before the 14 s wait, so the start sequence has
		// to run without them and still end on the trace camera and the start sign.
		GameObject.FindWithTag("ChukeiCameras").SetActive(false);
		Run("wait 14");
		Assert.Contains("TrainRoot/CameraTrace: camera", Screen());
		Assert.Contains("Canvas/Start/StartSign: start", Screen());
	}

	[Fact]
	public void RelayCameraChangesAndZooms()
	{
		Depart();
		DriveTo(-970f);
		Assert.Contains("ChukeiCameras/RelayCam2: camera", Screen());
		Assert.DoesNotContain("RelayCam1", Screen());
		Run("scroll 1");
		// One scroll step moves the shown relay camera, and the expected position is matched as
		// Screen prints it, to one decimal.
		Assert.Contains("ChukeiCameras/RelayCam2: camera at (-900.0, 240.0, 1126.0)", Screen());
	}

	[Fact]
	public void ComputerTrainWaitsAtThePointAndRunsOn()
	{
		Depart();
		ThroughThePoint();
		Assert.Contains("Canvas/Message/Message4: message-choose-point", Screen());
		Transform com = GameObject.Find("ComTrain1").transform.Find("Train1");
		DriveTo(-860f);
		Run("wait 8");
		// Precision 1 lets the computer train's speed be within rounding of zero while it waits at
		// the point for the player.
		Assert.Equal(0f, GameObject.Find("ComTrain1").GetComponent<TrainMain>().Speed, 1);
		Assert.True(com.position.x < -900f);
		Assert.Contains("Point1/Signal1: signal-off signal-red signal-off", Screen());
		DriveTo(-760f);
		Run("wait 15");
		Assert.True(com.position.x > -850f);
		Assert.DoesNotContain("Message4", Screen());
	}

	[Fact]
	public void WrongRouteDerailsAndEndsTheRunThenRetry()
	{
		Depart();
		DriveTo(-902f);
		// Route 2 chosen at -902 with the accelerator down is the wrong route, which makes the
		// first car crash within 6 s.
		Run("tap GameController ClickPointChange 2", "tap GameController PointerDownAccelate", "wait 6");
		Assert.True(Car(1).GetComponent<TrainStatus>().Crash);
		Run("wait 5");
		Assert.Contains("TrainRoot/CameraGameOver: camera", Screen());
		Assert.Contains("Canvas/GameOver/Life2: life", Screen());
		// After one crash the second life is shown and the third is not.
		Assert.DoesNotContain("Life3", Screen());
		Run("tap GameController DoRetry", "wait 1");
		// DoRetry sets Config.retry, and the run starts again from a score of 6000.
		Assert.True(Config.retry);
		Assert.Contains("Canvas/Display/Score: 6000", Screen());
		Run("tap GameController MoveMenu", "wait 1");
		Assert.StartsWith("scene Menu", Screen());
	}
}
