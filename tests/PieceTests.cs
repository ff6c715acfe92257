// The small pieces on the line: the crossing's section markers, the break-extend zone, the relay
// camera that traces the train, the wheel, the message box's close button and the time display.
using UnityEngine;
using Xunit;

public class PieceTests : Play
{
	/// <summary>
	/// Number of the last car still with the train: 5 with all cars, 2 once cars 3 to 5 break off,
	/// 0 at game over.
	/// </summary>
	static int EndTrainId { get { return GameObject.FindWithTag("TrainRoot").GetComponent<TrainMain>().EndTrainId; } }

	[Fact]
	public void CrossPointShowsTheSectionOfTheLineCrossedLast()
	{
		Depart();
		Assert.Contains("CrossPoint/Kugiri2: section-2", Screen());
		ThroughThePoint();
		DriveTo(-740f);
		// Only the section crossed last is listed, so Kugiri1 replaces Kugiri2 rather than joining
		// it.
		Assert.Contains("CrossPoint/Kugiri1: section-1", Screen());
		Assert.DoesNotContain("Kugiri2", Screen());
		// ComTrain1 crosses on its line.
		Run("wait 25");
		Assert.Contains("CrossPoint/Kugiri2: section-2", Screen());
		Assert.DoesNotContain("Kugiri1", Screen());
	}

	[Fact]
	public void ExtendBreakZoneCarriesTheCarsOverTheStretchWithoutRails()
	{
		Depart("Stage2");
		ThroughThePoint();
		DriveTo(-335f, 80f);
		Run("tap GameController PointerDownAccelate", "wait 10");
		Assert.Equal(5, EndTrainId);
		Assert.DoesNotContain("lost", Screen());

		// The same run is repeated with the zone deactivated, so the only difference between the
		// two outcomes is ExtendBreak.
		Depart("Stage2");
		ThroughThePoint();
		DriveTo(-335f, 80f);
		GameObject.Find("ExtendBreak").SetActive(false);
		Run("tap GameController PointerDownAccelate", "wait 10");
		Assert.Equal(0, EndTrainId);
		Assert.Contains("TrainRoot/CameraGameOver: camera", Screen());
	}

	[Fact]
	public void RelayCameraTracesTheTrainAtItsDistanceAndAngle()
	{
		Depart();
		ThroughThePoint();
		DriveTo(-330f, 60f);
		Run("wait 2");
		Transform cam = GameObject.Find("RelayCam3").transform;
		Vector3 before = cam.position - Car(1).position;
		DriveTo(-250f);
		Run("wait 2");
		Vector3 after = cam.position - Car(1).position;
		// Only the horizontal distance and the height are compared, each rounded to one decimal,
		// so the camera may turn around the car as long as it keeps both.
		Assert.Equal(new Vector3(before.x, 0, before.z).magnitude, new Vector3(after.x, 0, after.z).magnitude, 1);
		Assert.Equal(before.y, after.y, 1);
		Assert.Equal(20f, cam.eulerAngles.x, 1);
		// The position is matched with one decimal, as Vector3.ToString formats it.
		Assert.Contains("ChukeiCameras/RelayCam3: camera at (" + cam.position.x.ToString("F1"), Screen());
	}

	[Fact]
	public void WheelIsOnItsLayerAndTurnsEveryStep()
	{
		Depart();
		Transform wheel = Car(1).Find("Wheel");
		Assert.Equal(8, wheel.gameObject.layer);
		Vector3 turned = wheel.localEulerAngles;
		Run("wait 0.02");
		// Even a 0.02 s wait is enough to change the wheel's local angles.
		Assert.NotEqual(turned, wheel.localEulerAngles);
	}

	[Fact]
	public void MessageBoxClosesOneSecondAfterTheTap()
	{
		Depart();
		Run("tap GameController PointerDownAccelate");
		while (!Screen().Contains("Message5/Picture: message-box")) Host.Step();
		Run("tap GameController PointerUpAccelate", "tap CloseBox DispOff", "wait 0.9");
		Assert.Contains("message-box", Screen());
		Run("wait 0.2");
		// The box is still up 0.9 s after the close tap and gone by 1.1 s.
		Assert.DoesNotContain("Message5", Screen());
	}

	[Fact]
	public void TimeDisplayShowsTheTappedTime()
	{
		Depart();
		Run("tap Time UpdateTime 12345");
		// The display matches MakeTime's digits for 12345 that RuleTests checks.
		Assert.Contains("Canvas/Display/Time: 020345", Screen());
	}
}
