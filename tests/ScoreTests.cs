/*
 * Checks the end of a stage and the score screen that follows it. Finish plays a stage for a set
 * time and then triggers the finish, Scored recomputes the expected score and stars from stage,
 * path length, time and a rate, and ScoreScreen stores the prefs the score screen reads before
 * loading it.
 */
using System;
using UnityEngine;
using Xunit;

public class ScoreTests : Play
{
	void Finish(int stage, float seconds)
	{
		Playing(stage);
		Do("wait " + seconds, "enter Finish");
	}

	/// <summary>
	/// Expected score is path/seconds·8000·√stage·rate + 5000·√stage, within 100. For stage 1, path
	/// 22, 20 s and rate 1.6 this gives 1.1·8000·1.6 + 5000 = 19080.
	/// </summary>
	static void Scored(int stage, float path, float seconds, float rate, int stars)
	{
		float timeRate = path / seconds;
		Near(timeRate * 8000 * MathF.Sqrt(stage) * rate + 5000 * MathF.Sqrt(stage), Pref("CurrentScore"), 100);
		Assert.Equal(stars, Pref("CurrentStarNum"));
	}

	[Fact]
	public void FinishCelebratesThenScoresAndLoadsTheScoreScreen()
	{
		Finish(1, 20);
		Assert.True(Get<Animation>("Object_burgeon").isPlaying);
		Assert.Contains("play music1", Printed);
		Vector3 camera = Pos("MyCamera");
		Do("wait 5");
		Assert.True(Pos("MyCamera").y > camera.y + 1);
		// Together with the earlier 5 seconds, this puts the score screen load between 19.9 and
		// 20.1 seconds after the finish.
		Do("wait 14.9");
		Assert.DoesNotContain("level ComputeScore", Printed);
		Do("wait 0.2");
		Assert.Contains("level ComputeScore", Printed);
		Scored(1, 22, 20, 1.6f, 3);
	}

	/// <summary>
	/// Stage 7 finished in 55 s with rate 0.8 gives 42/55·8000·2.6458·0.8 + 5000·2.6458 ≈ 26159 and
	/// must earn 2 stars.
	/// </summary>
	[Theory]
	[InlineData(7, 42, 55, 0.8f, 2)]
	[InlineData(1, 22, 40, 0.4f, 1)]
	[InlineData(1, 22, 50, 0.1f, 0)]
	public void StarsFollowThePathLengthOverTheTime(int stage, float path, float seconds, float rate, int stars)
	{
		Finish(stage, seconds);
		Do("wait 20.1");
		Scored(stage, path, seconds, rate, stars);
	}

	void ScoreScreen(int score, int best)
	{
		// Stage 4 is both the current and the highest unlocked stage, with the given best and one
		// star, so a better run can unlock stage 5.
		Prefs(("MaxStage", 23), ("CurrentStageIndex", 4), ("CurrentMaxStageIndex", 4), ("CurrentScore", score), ("CurrentStarNum", 2), ("Score004", best), ("StarNum004", 1));
		Start("ComputeScore");
	}

	[Fact]
	public void ScoreCountsUpSavesANewBestAndUnlocksTheNextStage()
	{
		ScoreScreen(8740, 2050);
		Assert.Equal(("digit1", "digit0"), (Texture("Score2"), Texture("Score3")));
		// After 0.2 s the count-up reaches 8740, shown as 8, 7, 4 on Score2 to Score4.
		Do("wait 0.2");
		Assert.Equal(("digit8", "digit7", "digit4"), (Texture("Score2"), Texture("Score3"), Texture("Score4")));
		// Beating 2050 stores the new score and 2 stars and raises the unlocked index from 4 to 5.
		Assert.Equal((8740, 2, 5), (Pref("Score004"), Pref("StarNum004"), Pref("CurrentMaxStageIndex")));
		Assert.Equal(("digit8", false, true), (Texture("High2"), Get<GUITexture>("Result01").enabled, Get<GUITexture>("Result02").enabled));
		Assert.Equal(new[] { true, true, false }, Shown("Star", 3));
		Do("tap BtnReplay", "load ComputeScore", "wait 0.2", "tap BtnNext");
		Assert.Contains("level Stage004", Printed);
		Assert.Contains("level Stage005", Printed);
		Assert.Equal(5, Pref("CurrentStageIndex"));
		Do("load ComputeScore", "wait 0.2", "tap BtnBack");
		Assert.Contains("level SelectionList", Printed);
	}

	[Fact]
	public void LowerScoreKeepsTheBestAndALostRunShowsNoStars()
	{
		ScoreScreen(1500, 2050);
		Assert.Equal((2050, 1), (Pref("Score004"), Pref("StarNum004")));
		// A score of 0 is a lost run: the other result picture shows, no star is lit, and the next
		// button loads nothing.
		ScoreScreen(0, 2050);
		Assert.Equal((true, false), (Get<GUITexture>("Result01").enabled, Get<GUITexture>("Result02").enabled));
		Assert.Equal(new[] { false, false, false }, Shown("Star", 3));
		Do("tap BtnNext");
		Assert.DoesNotContain("level Stage", Printed);
	}

	[Fact]
	public void PlayTheStageLoadsTheAskedStage()
	{
		Prefs(("CurrentStageIndex", 3));
		Start("ComputeScore", "send MyCamera PlayTheStage 7", "load ComputeScore", "send MyCamera PlayTheStage 12");
		Assert.Contains("level Stage007", Printed);
		Assert.Contains("level Stage012", Printed);
	}
}
