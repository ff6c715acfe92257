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
		DriveTo(-160f, 80f);
		Run("wait 4");
		Assert.Contains("Ship/ShipTrain: train-on-ship", Screen());
		Run("wait 15");
		Assert.Equal(-57f, Car(1).position.x, 0);
		Assert.DoesNotContain("ShipTrain", Screen());
		DriveTo(60f, 80f);
		int score = ScoreBeforeTheResult();
		// The cars left and, with the sky view kept all the way, a fifth more.
		Assert.Equal(Mathf.RoundToInt((score + 5 * 100) * 1.2f), Number("Canvas/Result/ScorePanel/TotalScore"));
		Run("wait 1");
		Assert.Contains("Canvas/Result/ScorePanel/SkyBonus: sky-bonus", Screen());
		Assert.Contains("Canvas/Result/ScorePanel/Record: new-record", Screen());
		Assert.Contains("Canvas/Result/ScorePanel/LeftTrain: 5", Screen());
		int best = Number("Canvas/Result/ScorePanel/TotalScore");
		Assert.Equal(best, PlayerPrefsX.GetIntArray("BestScore")[Config.stageId]);

		Restart();
		Config.read = false;
		Run("load Menu", "wait 0.1");
		Assert.Equal(best, Config.myBestScore[Config.stageId]);
	}

	[Fact]
	public void EarthquakeShakesTheGround()
	{
		Depart();
		while (Shown("Canvas/Message/Message7") == null) Host.Step();
		Run("wait 10");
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
