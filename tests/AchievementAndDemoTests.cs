/*
 * Checks four areas by loading scenes and driving them with host commands: achievement unlocking
 * with its popup and coin reward on the main menu, the leaderboard after a mission has reported
 * scores, the Demo 2 to Demo 3 hand-off with its interstitial request, and the Demo 3 helper
 * scripts. Each test starts from the fresh player that GameTest gives it. It seeds PlayerPrefs
 * before Load so that scene start-up reads them. It then runs frames and calls with Do and checks
 * the screen text, the log text, labels and PlayerPrefs.
 */
using System;
using UnityEngine;
using Xunit;

public class AchievementAndDemoTests : GameTest
{
	/// <summary>
	/// Matches the platform line ending, so text written to Screen and Log line by line can be
	/// compared exactly.
	/// </summary>
	static readonly string N = Environment.NewLine;

	[Fact]
	public void MainMenuUnlocksMetAchievementsOnceWithRewardAndPopup()
	{
		// These counts meet four achievements but not Sniper Elite or Harbor Cleaner; from 1000
		// coins the expected 2800 means 1800 in rewards are paid during the one load.
		PlayerPrefs.SetInt("GlobalZombieKilled", 20);
		PlayerPrefs.SetInt("HeadShotCount", 1);
		PlayerPrefs.SetInt("Scene 1ZombieKilled", 5);
		PlayerPrefs.SetInt("Coins", 1000);
		Load("MainMenu");
		Assert.True(Find("AchievementUnlock").activeSelf);
		Assert.Equal("In", Get<Animator>("AchievementUnlock").PlayingState);
		// Only one popup is shown, naming Downtown Cleaner, the last entry written to the record,
		// with its own 500 reward.
		Assert.Equal("You Unlocked Downtown Cleaner", Label("AchievementName"));
		Assert.Equal("Reward : 500", Label("AchievementReward"));
		Assert.Equal("2800", Label("Coins"));
		// The record is a '#'-delimited list of unlocked names in the order they were unlocked.
		Assert.Equal("#Zombie Hunter#Zombie Slayer#Sharpshooter#Downtown Cleaner#", PlayerPrefs.GetString("AchievementRecord"));
		// Calling these again must list every unlocked entry plus Private, while the unmet
		// achievements stay out of the log.
		Do("call Achievements UnlockAchievement", "call Achievements ShowAchievementUI");
		Assert.Contains("[achievements]" + N + "  Zombie Hunter" + N + "  Zombie Slayer" + N + "  Sharpshooter" + N
			+ "  Downtown Cleaner" + N + "  Private" + N, Screen.ToString());
		Assert.DoesNotContain("Sniper Elite", Log.ToString());
		Assert.DoesNotContain("Harbor Cleaner", Log.ToString());

		// Engine.Reset clears the scene but not PlayerPrefs, so the second load sees the saved
		// record and coins and must neither show the popup nor pay again.
		Engine.Reset();
		Load("MainMenu");
		Assert.False(Find("AchievementUnlock").activeSelf);
		Assert.Equal("2800", Label("Coins"));
		// Exactly one unlock line in the log proves that the second load unlocked nothing.
		Assert.Equal(1, Count("Achievement unlocked: Zombie Hunter", Log.ToString()));
		Assert.Equal("#Zombie Hunter#Zombie Slayer#Sharpshooter#Downtown Cleaner#", PlayerPrefs.GetString("AchievementRecord"));
	}

	[Fact]
	public void ShowLeaderboardShowsScoresSubmittedByAMission()
	{
		// From 4 kills and 2 headshots, one head hit in Scene 1 raises both by one, so the
		// leaderboard shows 5 and 3.
		PlayerPrefs.SetInt("GlobalZombieKilled", 4);
		PlayerPrefs.SetInt("HeadShotCount", 2);
		Load("Scene 1");
		// Continues closes Scene 1's item panel so that the mission runs before the hit lands.
		Do("call Items continues", "call Head Damage 1", "frames 1");
		Load("MainMenu");
		Do("call Leaderboards ShowLeaderboard");
		Assert.Contains("[leaderboards]" + N + "  Global Zombie Hunter Ranking: 5" + N + "  Global Headshot Rankingg: 3" + N,
			Screen.ToString());
	}

	[Fact]
	public void Demo2LoadsDemo3AndAsksForOneAdWhenNoZombieIsLeft()
	{
		Load("Demo 2");
		// The first head hit leaves a zombie alive, so the scene stays and no ad is requested; the
		// second leaves none, so Demo 3 loads with one interstitial.
		Do("call Head Damage 1", "frames 3");
		Assert.Equal("Demo 2", Application.loadedLevelName);
		Assert.Equal(0, SA_Singleton<UM_AdManager>.instance.InterstitialCount);
		Do("call Head Damage 1", "frames 2");
		Assert.Equal("Demo 3", Application.loadedLevelName);
		Assert.Equal(1, SA_Singleton<UM_AdManager>.instance.InterstitialCount);
		Assert.Contains("[ads] interstitial requested", Screen.ToString());
		Assert.DoesNotContain("has no receiver", Log.ToString());

		Engine.Reset();
		Load("Demo 2");
		// With the ad object destroyed, the same two kills must still reach Demo 3 without logging
		// an exception.
		UnityEngine.Object.Destroy(Find("AdmobFullScreenObject"));
		Do("call Head Damage 1", "frames 3", "call Head Damage 1", "frames 2");
		Assert.Equal("Demo 3", Application.loadedLevelName);
		Assert.DoesNotContain("Exception", Log.ToString());
	}

	[Fact]
	public void Demo3ScriptsMoveShowLogAnimateAndChangeScene()
	{
		Load("Demo 3");
		Assert.Equal("Idle", Get<Animator>("Intro").PlayingState);
		Assert.Equal(1f, Get<Animator>("Walker").Floats["Speed"]);
		// Space moves Cube to (0.2, -2, 20); MoveObject2 parses the '#'-separated text into the
		// position (1, 2, 3).
		Do("key Space", "frames 1", "show Cube", "call Mover MoveObject2 1#2#3", "show Cube");
		Assert.Contains("Cube at (0.2, -2.0, 20.0)" + N, Screen.ToString());
		Assert.Contains("Cube at (1.0, 2.0, 3.0)" + N, Screen.ToString());
		Do("key M", "frames 1", "key Return", "frames 1");
		Assert.Contains("1" + N + "2" + N + "3" + N, Log.ToString());
		Assert.Contains(">> x 0" + N + "+++++++++++++ >> y 0" + N + "+++++++++++++ >> z 0" + N, Log.ToString());

		Do("call SetData OnClickButton");
		Assert.Equal("2000", Label("DataLabel"));
		Do("call TestArray ConvertToInt");
		Assert.EndsWith("one" + N + "two" + N + "three" + N, Log.ToString());
		PlayerPrefs.SetInt("CurrentLevel", 7);
		Do("call CurrentLevel GetTheLevelSaved");
		Assert.EndsWith(N + "7" + N, Log.ToString());

		// Anim puts Panel in its In state at once, while the scene change from LoadSceneTest shows
		// only after one more frame.
		Do("call SceneChanger Anim", "call SceneChanger LoadSceneTest MainMenu");
		Assert.Equal("In", Get<Animator>("Panel").PlayingState);
		Do("frames 1");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}
}
