/*
 * Checks district and mission selection on the main menu through scene objects and PlayerPrefs:
 * first-launch defaults, district lock states, the mission details stored for the next scene,
 * weapon choice, panel toggles and the path through the loading screen. Progress is kept per
 * mission key such as Downtown-1. The tests treat 1 as the mission open to play and 2 as
 * completed, and each district's Active, Open or Locked state follows from its three keys. Each
 * test seeds PlayerPrefs, loads MainMenu and then calls MainMenu methods by name through Do.
 */
using UnityEngine;
using Xunit;

public class MainMenuTests : GameTest
{
	/// <summary>
	/// activeInHierarchy is false when any parent is inactive, so this reports what is actually
	/// visible, unlike the activeSelf check in ShopTests.
	/// </summary>
	static bool On(string name)
	{
		return Find(name).activeInHierarchy;
	}

	[Fact]
	public void FirstLaunchUnlocksTheFirstMissionAndGrantsCoinsAndBullets()
	{
		// With empty PlayerPrefs, a single frame of MainMenu must seed Downtown-1, 5000 coins and
		// 120 bullets and must also start the ad manager.
		Load("MainMenu", 1);
		Assert.Equal(1, PlayerPrefs.GetInt("Downtown-1"));
		Assert.True(On("DowntownActive"));
		Assert.False(On("DowntownLocked"));
		Assert.True(Get<UIButton>("DowntownButton").isEnabled);
		Assert.True(On("HarborLocked"));
		Assert.False(On("HarborActive"));
		Assert.False(Get<UIButton>("HarborButton").isEnabled);
		Assert.Equal("Harbor", Label("HarborName"));
		Assert.Equal(5000, PlayerPrefs.GetInt("Coins"));
		Assert.Equal("5000", Label("Coins"));
		Assert.Equal(120, PlayerPrefs.GetInt("Bullets"));
		Assert.Equal("120", Label("Bullets"));
		Assert.True(SA_Singleton<UM_AdManager>.instance.IsInited);
	}

	[Fact]
	public void ProgressMakesADistrictActiveOrOpen()
	{
		// Downtown at 2, 2, 1 still has a mission to play, so it is Active and not Open; Harbor's
		// keys are unset, so it is locked and its button disabled.
		PlayerPrefs.SetInt("Downtown-1", 2);
		PlayerPrefs.SetInt("Downtown-2", 2);
		PlayerPrefs.SetInt("Downtown-3", 1);
		Load("MainMenu", 1);
		Assert.True(On("DowntownActive"));
		Assert.False(On("DowntownOpen"));
		Assert.True(On("HarborLocked"));
		Assert.False(Get<UIButton>("HarborButton").isEnabled);
		// Marking all three Harbor missions done and rerunning UpdateLevel makes Harbor Open
		// rather than Active, so the update reads PlayerPrefs again instead of relying on values
		// read at load.
		foreach (string m in new[] { "Harbor-1", "Harbor-2", "Harbor-3" }) PlayerPrefs.SetInt(m, 2);
		Do("call MainMenu UpdateLevel");
		Assert.True(On("HarborOpen"));
		Assert.False(On("HarborLocked"));
		Assert.False(On("HarborActive"));
		Assert.True(Get<UIButton>("HarborButton").isEnabled);
	}

	[Fact]
	public void DistrictDetailsShowAndStoreTheActiveOrLastPlayedMission()
	{
		PlayerPrefs.SetInt("Downtown-1", 2);
		PlayerPrefs.SetInt("Downtown-2", 2);
		PlayerPrefs.SetInt("Downtown-3", 1);
		PlayerPrefs.SetInt("Harbor-1", 2);
		PlayerPrefs.SetInt("Harbor-2", 2);
		Load("MainMenu", 1);
		// Downtown's keys 2, 2, 1 select Downtown-3, the mission still at 1, stored as index 2
		// with 120 seconds and a 200 reward; only this third mission is stored as a chase
		// ("true").
		Do("call MainMenu LevelDetailUpdate Downtown");
		Assert.Equal("Downtown", Label("LevelTitle"));
		Assert.Equal("DowntownShot", Get<UI2DSprite>("LevelShot").sprite2D.name);
		Assert.Equal("Downtown-3", Label("MissionTitle"));
		Assert.Equal("Mission Objective : \nKill 3 Zombies in 120 Seconds to complete this mission", Label("MissionDescription"));
		Assert.Equal("Reward : 200", Label("MissionReward"));
		Assert.Equal(2, PlayerPrefs.GetInt("SelectedMissionID"));
		Assert.Equal("Downtown-3", PlayerPrefs.GetString("SelectedMissionString"));
		Assert.Equal(120f, PlayerPrefs.GetFloat("SelectedMissionTime"));
		Assert.Equal(200, PlayerPrefs.GetInt("SelectedMissionReward"));
		Assert.Equal("true", PlayerPrefs.GetString("DikejarZombie"));
		// Harbor at 2, 2 and an unset third key selects Harbor-2, the last completed mission, at
		// index 1 with 90 seconds and a 150 reward.
		Do("call MainMenu LevelDetailUpdate Harbor");
		Assert.Equal("Harbor-2", Label("MissionTitle"));
		Assert.Equal("Reward : 150", Label("MissionReward"));
		Assert.Equal(1, PlayerPrefs.GetInt("SelectedMissionID"));
		Assert.Equal("Harbor-2", PlayerPrefs.GetString("SelectedMissionString"));
		Assert.Equal(90f, PlayerPrefs.GetFloat("SelectedMissionTime"));
		Assert.Equal("false", PlayerPrefs.GetString("DikejarZombie"));
	}

	[Fact]
	public void MissionChangeShowsAndStoresTheMissionAndRejectsText()
	{
		Load("MainMenu", 1);
		// MissionChange takes a zero-based index as text, so 1 selects Downtown-2 with 90 seconds
		// and a 150 reward.
		Do("call MainMenu LevelDetailUpdate Downtown", "call MainMenu MissionChange 1");
		Assert.Equal("Downtown-2", Label("MissionTitle"));
		Assert.Equal("Mission Objective : \nKill 3 Zombies in 90 Seconds to complete this mission", Label("MissionDescription"));
		Assert.Equal("Reward : 150", Label("MissionReward"));
		Assert.Equal(1, PlayerPrefs.GetInt("SelectedMissionID"));
		Assert.Equal("Downtown-2", PlayerPrefs.GetString("SelectedMissionString"));
		Assert.Equal(90f, PlayerPrefs.GetFloat("SelectedMissionTime"));
		Assert.Equal(150, PlayerPrefs.GetInt("SelectedMissionReward"));
		// Text that does not parse as a number logs a FormatException and leaves the stored
		// selection and the title as they were.
		Do("call MainMenu MissionChange two");
		Assert.Contains("Error: System.FormatException", Log.ToString());
		Assert.Equal(1, PlayerPrefs.GetInt("SelectedMissionID"));
		Assert.Equal("Downtown-2", PlayerPrefs.GetString("SelectedMissionString"));
		Assert.Equal("Downtown-2", Label("MissionTitle"));
	}

	[Fact]
	public void ChangeWeaponStoresItAndShowsItsImage()
	{
		Load("MainMenu", 1);
		// The image is looked up as the weapon name plus Image; for Slingshot the M40 image stays
		// in place.
		Do("call MainMenu ChangeWeapon M40 M40Bullet");
		Assert.Equal("M40", PlayerPrefs.GetString("SelectedWeapon"));
		Assert.Equal("M40Bullet", PlayerPrefs.GetString("SelectedWeaponAmmo"));
		Assert.Equal("M40Image", Get<UI2DSprite>("SelectedWeaponImage").sprite2D.name);
		Do("call MainMenu ChangeWeapon Slingshot Stones");
		Assert.Equal("M40Image", Get<UI2DSprite>("SelectedWeaponImage").sprite2D.name);
	}

	[Fact]
	public void ShowHideSwapsPanelsAndShowShowsOne()
	{
		Load("MainMenu", 1);
		// The first panel named is hidden and the second is shown.
		Do("call MainMenu ShowHide DistrictPanel LevelDetailPanel");
		Assert.False(On("DistrictPanel"));
		Assert.True(On("LevelDetailPanel"));
		Do("call MainMenu Show ShopPanel");
		Assert.True(On("ShopPanel"));
	}

	[Fact]
	public void LoadSceneGoesThroughTheLoadingScreenToTheDistrict()
	{
		// Harbor-1 at 1 makes Harbor playable. LoadScene stores Scene 2 and opens LoadingScreen,
		// which spends one frame on a random background and tip before it loads the stored scene.
		PlayerPrefs.SetInt("Harbor-1", 1);
		Load("MainMenu", 1);
		Do("call MainMenu LevelDetailUpdate Harbor", "call MainMenu LoadScene", "frames 1");
		Assert.Equal("Scene 2", PlayerPrefs.GetString("SceneToLoad"));
		Assert.Equal("LoadingScreen", Application.loadedLevelName);
		LoadingScreens loading = Get<LoadingScreens>("LoadingScreen");
		UI2DSprite background = Get<UI2DSprite>("Background");
		UILabel tip = Get<UILabel>("Tip");
		// The references are taken before this frame, so the random choices made during it can be
		// checked against the LoadingScreens lists.
		Do("frames 1");
		Assert.Contains(background.sprite2D, loading.RandomSprite);
		Assert.Contains(tip.text, loading.RandomText);
		Assert.Equal("LoadingScreen", Application.loadedLevelName);
		Do("frames 1");
		Assert.Equal("Scene 2", Application.loadedLevelName);
	}
}
