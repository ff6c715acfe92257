// The rules the jobs rest on: digit splitting for the displays and saved arrays, message gating,
// the crossing's and the relay camera's counting when the train backs, the signals and schedule of stations.
using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests : Play
{
	[Fact]
	public void TimeDigitsAndTheHourCap()
	{
		// 12345 splits as 45 for the lowest pair, then 123 = 2*60 + 3 gives 03 and 02; index 0
		// holds 0, and the digits follow lowest first.
		Assert.Equal(new[] { 0, 5, 4, 3, 0, 2, 0 }, CountUtility.MakeTime(12345));
		// 360000 = 60*60*100 would put 60 in the top pair, so every digit is capped at 9 instead.
		Assert.Equal(new[] { 0, 9, 9, 9, 9, 9, 9 }, CountUtility.MakeTime(360000));
	}

	[Fact]
	public void SavedArraysRoundTripAndDefaults()
	{
		PlayerPrefsX.SetIntArray("BestScore", 7, 0, 1200);
		Assert.Equal(new[] { 7, 0, 1200 }, PlayerPrefsX.GetIntArray("BestScore"));
		// A missing key gives the default value 4 repeated to length 2; with no default it gives
		// an empty array.
		Assert.Equal(new[] { 4, 4 }, PlayerPrefsX.GetIntArray("Missing", 4, 2));
		Assert.Empty(PlayerPrefsX.GetIntArray("Missing"));
	}

	[Fact]
	public void MessageBoxShowsOnlyOnce()
	{
		Depart();
		DriveTo(-1197f);
		Run("wait 3.5");
		// Anything shown on the way has gone 3.5 s after the stop at -1197.
		Assert.DoesNotContain("message-box", Screen());
		// Back over the box and the trigger that arms it, and on again.
		DriveTo(-1240f);
		DriveTo(-1197f);
		Assert.DoesNotContain("Message5", Screen());
	}

	[Fact]
	public void CrossingArmsRiseWhenTheTrainBacksOutAndFallAgain()
	{
		Depart();
		DriveTo(-1150f);
		// The lamps are red with the front stopped at -1150, then go dark 3 s after backing to
		// -1175.
		Assert.Contains("lamp-red", Screen());
		DriveTo(-1175f);
		Run("wait 3");
		Assert.DoesNotContain("lamp-red", Screen());
		DriveTo(-1145f);
		// Going forward over the crossing again relights them, and passing on to -1080 puts them
		// out once more.
		Assert.Contains("lamp-red", Screen());
		DriveTo(-1080f);
		Run("wait 3");
		Assert.DoesNotContain("lamp-red", Screen());
	}

	[Fact]
	public void RelayCameraGoesBackWhenTheTrainBacksOver()
	{
		Depart();
		DriveTo(-970f);
		Assert.Contains("ChukeiCameras/RelayCam2", Screen());
		DriveTo(-990f);
		// Backing from -970 to -990 switches the shown camera from RelayCam2 back to RelayCam1.
		Assert.Contains("ChukeiCameras/RelayCam1: camera", Screen());
		Assert.DoesNotContain("RelayCam2", Screen());
	}

	[Fact]
	public void OverrunningAStopStationWarnsAndPaysNoBonus()
	{
		Depart();
		ThroughThePoint();
		Transform signal = GameObject.Find("Station1").transform.Find("StationCheck/Signal");
		// Before the train arrives only Halo2 is lit; after stopping at -750 only Halo3 is lit.
		Assert.Equal(new[] { false, true, false, false }, Halos(signal));
		DriveTo(-750f);
		Assert.Contains("Station1/StationCheck/Signal: signal-off signal-red signal-off", Screen());
		Assert.Equal(new[] { false, false, true, false }, Halos(signal));
		Assert.Contains("Canvas/Message/Message5/Picture: message-stop-at-station", Screen());
		DriveTo(-670f);
		// Leaving for -670 straight after the stop shows the overrun message, and no bonus board
		// follows.
		Assert.Contains("Canvas/Message/Message2: message-overrun", Screen());
		Run("wait 8");
		Assert.DoesNotContain("BonusScore", Screen());
	}

	[Fact]
	public void StationScheduleMovesOnAtEachArrival()
	{
		Depart();
		ThroughThePoint();
		DriveTo(-520f, 60f);
		// Running through to -520 at about 60 km/h keeps Station2 green with no stop message.
		Assert.Contains("Station2/StationCheck/Signal: signal-off signal-green signal-off", Screen());
		Assert.DoesNotContain("message-stop-at-station", Screen());
		// Backing over the arrival point is the next arrival.
		DriveTo(-540f);
		Assert.Contains("Station2/StationCheck/Signal: signal-off signal-red signal-off", Screen());
		Assert.Contains("Canvas/Message/Message5/Picture: message-stop-at-station", Screen());
	}

	/// <summary>
	/// Reads the activeSelf flags of Halo1 to Halo4 in that order; activeSelf ignores whether the
	/// parents are active.
	/// </summary>
	static bool[] Halos(Transform signal)
	{
		return Enumerable.Range(1, 4).Select(i => signal.Find("Halo" + i).gameObject.activeSelf).ToArray();
	}
}
