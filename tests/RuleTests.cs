// The rules the jobs rest on: digit splitting for the displays and saved arrays.
using UnityEngine;
using Xunit;

public class RuleTests : Play
{
	[Fact]
	public void TimeDigitsAndTheHourCap()
	{
		Assert.Equal(new[] { 0, 5, 4, 3, 0, 2, 0 }, CountUtility.MakeTime(12345));
		Assert.Equal(new[] { 0, 9, 9, 9, 9, 9, 9 }, CountUtility.MakeTime(360000));
	}

	[Fact]
	public void SavedArraysRoundTripAndDefaults()
	{
		PlayerPrefsX.SetIntArray("BestScore", 7, 0, 1200);
		Assert.Equal(new[] { 7, 0, 1200 }, PlayerPrefsX.GetIntArray("BestScore"));
		Assert.Equal(new[] { 4, 4 }, PlayerPrefsX.GetIntArray("Missing", 4, 2));
		Assert.Empty(PlayerPrefsX.GetIntArray("Missing"));
	}
}
