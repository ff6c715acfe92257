// A whole run to the end station by ship, the best score kept for the next run, the earthquake and
// the movie that gives the lives back.
using UnityEngine;
using Xunit;

public class RunTests : Play
{
	[Fact]
	public void ShipThenEndStationResultAndBestScoreKept()
	{
		Depart();
		ThroughThePoint();
		DriveTo(-160f, 60f);
		Run("wait 4");
		Assert.Contains("Ship/ShipTrain: train-on-ship", Screen());
		Run("wait 15");
		Assert.Equal(-57f, Car(1).position.x, 0);
		Assert.DoesNotContain("ShipTrain", Screen());
		DriveTo(60f);
		Run("wait 6");
		Assert.Contains("Canvas/Result/ScorePanel/Record: new-record", Screen());
		Assert.Contains("Canvas/Result/ScorePanel/LeftTrain: 5", Screen());
		int best = Config.myBestScore[99];
		Assert.True(best > 500);

		Restart();
		Config.read = false;
		Run("load Menu", "wait 0.1");
		Assert.Equal(best, Config.myBestScore[99]);
	}

	[Fact]
	public void EarthquakeShakesTheGround()
	{
		Depart();
		Run("wait 100");
		Assert.NotEqual(0f, GameObject.Find("Chikei").transform.position.x);
	}

	[Fact]
	public void MovieGivesTheLivesBack()
	{
		PlayerPrefs.SetInt("FirstFlg", 1);
		PlayerPrefs.SetInt("CrashCnt", 1);
		PlayerPrefsX.SetIntArray("BestScore", new int[100]);
		PlayerPrefsX.SetIntArray("ClearCount", new int[100]);
		Depart();
		DriveTo(-902f);
		Run("tap GameController ClickPointChange 2", "tap GameController PointerDownAccelate", "wait 11");
		Assert.Contains("Canvas/GameOver/Movie: button-movie", Screen());
		Assert.DoesNotContain("Life1", Screen());
		Run("tap GameController OnClickMovie");
		Assert.Contains("Canvas/GameOver/Life3: life", Screen());
		Assert.Contains("Canvas/GameOver/Retry: button-retry", Screen());
		Assert.Equal(3, PlayerPrefs.GetInt("CrashCnt", 0));
	}
}
