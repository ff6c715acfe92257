// Score, bonus and result arithmetic, and the best score that a run keeps or leaves.
using UnityEngine;
using Xunit;

public class ScoreTests : Play
{
	const string Score = "Canvas/Display/Score";

	[Fact]
	public void ScoreCountsDownFromTheStartAndStationBonusesAddOnce()
	{
		Run("load Menu", "wait 0.1", "load Stage1", "wait 10");
		Assert.Equal(6000, Number(Score));
		Run("wait 4");
		int score = Number(Score);
		Run("wait 1");
		Assert.Equal(score - 50, Number(Score));

		DriveTo(-700f);
		while (Number("Canvas/BonusBoard/BonusScore") < 0) { score = Number(Score); Host.Step(); }
		// Each frame also counts one point down.
		Assert.Equal(score + 300 - 1, Number(Score));
		score = Number(Score);
		Run("tap GameController PlayHorn");
		Assert.Equal(score + 500 - 1, Number(Score));
		Run("wait 3.5");
		score = Number(Score);
		Run("tap GameController PlayHorn");
		Assert.Equal(score - 1, Number(Score));
	}

	[Fact]
	public void ScoreStopsAtZeroAndCameraChangeLosesTheSkyBonusAndAHigherBestStays()
	{
		PlayerPrefs.SetInt("FirstFlg", 1);
		PlayerPrefs.SetInt("CrashCnt", 3);
		int[] best = new int[100];
		best[99] = 99999;
		PlayerPrefsX.SetIntArray("BestScore", best);
		PlayerPrefsX.SetIntArray("ClearCount", new int[100]);
		Run("load Menu", "wait 0.1", "load Stage1", "wait 1");
		Assert.Equal(99999, Number("Canvas/Ready/Ready/BestScore"));
		Run("wait 13");
		Run("tap GameController ClickCameraChange", "tap GameController ClickCameraChange");
		ThroughThePoint();
		DriveTo(-160f, 80f);
		// Waits on the ship and after it until the score has run out: the result is the cars' bonus alone.
		Run("wait 130");
		DriveTo(60f, 80f);
		Assert.Equal(0, ScoreBeforeTheResult());
		Assert.Equal(5 * 100, Number("Canvas/Result/ScorePanel/TotalScore"));
		Run("wait 1");
		Assert.DoesNotContain("SkyBonus", Screen());
		Assert.DoesNotContain("Record", Screen());
		Assert.Equal(99999, PlayerPrefsX.GetIntArray("BestScore")[99]);
	}
}
