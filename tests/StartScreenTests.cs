/*
 * Drives the start scene through the GameTest helpers, which load a scene, run text commands such
 * as advancing frames or calling a named method, and read labels, screen text and the log. Each
 * test checks state before and after those commands, so the order of Do calls and their frame
 * counts decide what is observed.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StartScreenTests : GameTest
{
	[Fact]
	public void ButtonWaitsFourSecondsThenTapLoadsMainMenu()
	{
		Load("StartScreen", 39);
		Assert.False(Get<UIButton>("ScreenButton").enabled);
		Assert.Equal("", Label("ScreenStatus"));
		Do("frames 1");
		Assert.True(Get<UIButton>("ScreenButton").enabled);
		Assert.Equal("Tap The Screen To Start", Label("ScreenStatus"));
		// Exactly one login popup is expected, so a repeated popup fails the test.
		Assert.Equal(1, Count("[popup] Login: Player Connected"));
		Assert.True(GoogleAnalytics.IsTracking);
		Do("call StartScreen ScreenIsTapped", "frames 2");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void ServiceLabelsAndButtonsFollowTheConnection()
	{
		Load("StartScreen");
		Assert.Equal("Connecting..", Label("ConnectLabel"));
		Assert.False(Get<DefaultPreviewButton>("SaveGameButton").enabled);
		Do("frames 2");
		Assert.Equal("Disconnect", Label("ConnectLabel"));
		Assert.True(Get<DefaultPreviewButton>("SaveGameButton").enabled);
		Assert.Equal(System.Environment.UserName, Label("PlayerLabel"));
		// The expected text must match character for character, including the doubled space.
		Assert.Contains("[status] ConnectionResul:  RESULT_OK", Screen.ToString());
		Do("call GameServices ConncetButtonPress", "frames 1");
		Assert.Equal("Connect", Label("ConnectLabel"));
		Assert.False(Get<DefaultPreviewButton>("LoadGamesButton").enabled);
		Assert.Equal("Player Disconnected", Label("PlayerLabel"));
		Assert.Contains("[status] Player Disconnected", Screen.ToString());
		Assert.Contains("[popup] Login: Player Disconnected", Screen.ToString());
		Do("call GameServices ConncetButtonPress", "frames 2");
		Assert.Equal("Disconnect", Label("ConnectLabel"));
		Do("call GameServices ClickButton");
		Assert.Contains("Buka+++", Log.ToString());
	}

	[Fact]
	public void SavedGamesSaveResolveConflictsAndLoad()
	{
		Load("StartScreen", 2);
		Do("call GameServices CreateNewSnapshot", "frames 1");
		Assert.Contains("[status] Games Saved: TestingSameName", Screen.ToString());
		var saves = SA_Singleton<GooglePlaySavedGamesManager>.instance;
		Do("call GameServices LoadSavedGames", "frames 1");
		// Single throws unless exactly one save exists, so the list must hold one entry here.
		long first = saves.AvailableGameSaves.Single().LastModifiedTimestamp;
		Do("call GameServices CreateNewSnapshot", "frames 1");
		Assert.Contains("Conflict Detected", Log.ToString());
		Do("call GameServices LoadSavedGames", "frames 1");
		// After a second save under the same title, the list must still hold one entry, now with a
		// later timestamp.
		Assert.True(saves.AvailableGameSaves.Single().LastModifiedTimestamp > first);
		Assert.Contains("[dialog] Load Snapshot?: Would you like to load TestingSameName", Screen.ToString());
		Do("call AndroidDialog Answer NO", "frames 1");
		// Answering NO must not load the snapshot, so no title is logged.
		Assert.DoesNotContain("Snapshot.Title", Log.ToString());
		// The YES answer runs in the same Do call, before the next frame.
		Do("call GameServices LoadSavedGames", "call AndroidDialog Answer YES", "frames 1");
		Assert.Contains("Snapshot.Title: TestingSameName", Log.ToString());
		Do("call GameServices ShowSavedGamesUI");
		Assert.Contains("[saved games] See My Saves", Screen.ToString());
		Assert.Contains("  TestingSameName: Modified data at:", Screen.ToString());
	}
}
