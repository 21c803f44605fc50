/*
 * Plays Scene 1 missions from start to finish. Select writes the same PlayerPrefs the main menu
 * stores for a Downtown mission, and Play loads the scene and closes the item panel. Each test
 * then drives hits, triggers, zoom and frames and checks the HUD, PlayerPrefs, the inventory,
 * sounds and ad requests. Timing rests on frame counts: the item panel holds time at 0 until
 * continues, after which each frame advances the timer by a tenth of a second. For example, 10
 * frames take 01:30 to 01:29, and a 60-second mission runs out between 590 and 605 frames.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MissionTests : GameTest
{
	static readonly string[] Names = { "Downtown-1", "Downtown-2", "Downtown-3" };
	/// <summary>
	/// Indexed by mission number, so index 0 is 60 seconds for 100 coins and index 1 is 90 seconds
	/// for 150, the same values the main menu shows for Downtown.
	/// </summary>
	static readonly int[] Times = { 60, 90, 120 }, Rewards = { 100, 150, 200 };

	// What the main menu stores when a Downtown mission is chosen and started.
	static void Select(int mission, int status = 1, string weapon = "M24e")
	{
		PlayerPrefs.SetInt("SelectedMissionID", mission);
		PlayerPrefs.SetString("SelectedMissionString", Names[mission]);
		// Status goes on the mission's own key: 1 for a first play, 2 for a replay of a finished
		// mission.
		PlayerPrefs.SetInt(Names[mission], status);
		PlayerPrefs.SetFloat("SelectedMissionTime", Times[mission]);
		PlayerPrefs.SetInt("SelectedMissionReward", Rewards[mission]);
		// Only the third mission is a chase mission, as on the main menu.
		PlayerPrefs.SetString("DikejarZombie", mission == 2 ? "true" : "false");
		PlayerPrefs.SetString("SelectedWeapon", weapon);
		PlayerPrefs.SetString("SelectedWeaponAmmo", weapon + "Bullet");
		// Fixed starting ammo and coins let rewards be checked exactly; for example, 500 coins
		// plus a total reward of 190 gives 690.
		PlayerPrefs.SetInt("Bullets", 60);
		PlayerPrefs.SetInt("Coins", 500);
	}

	// Loads the mission and taps the item panel's continue button.
	void Play(int frames = 1)
	{
		Load("Scene 1", 2);
		// The frame count covers only time after continues, which is what the timer and timeout
		// tests measure.
		Do("call Items continues", "frames " + frames);
	}

	static GameObject[] Zombies()
	{
		// Zombies are returned in the host's object order, which the tests rely on when they treat
		// zombies[0] as the one that enters the trigger.
		return Engine.ActiveObjects.Where(o => o.name == "Zombie(Clone)").ToArray();
	}

	static float Distance(GameObject o)
	{
		return Vector3.Distance(o.transform.position, Find("Player").transform.position);
	}

	static int Ads { get { return SA_Singleton<UM_AdManager>.instance.InterstitialCount; } }
	/// <summary>
	/// Null while the player is not zoomed.
	/// </summary>
	static Texture Crosshair { get { return Get<vp_SimpleCrosshair>("Camera").m_ImageCrosshair; } }
	static float Fov { get { return Get<vp_FPCamera>("Camera").RenderingFieldOfView; } }

	[Fact]
	public void StartGivesTheWeaponSpawnsTheMissionsZombiesAndCountsDown()
	{
		Select(1, weapon: "M40");
		// Without continues, 25 frames are enough for spawning and the HUD, yet the timer still
		// shows the full 01:30 because time is held.
		Load("Scene 1", 25);
		// The inventory holds exactly the chosen weapon and the 60 bullets from PlayerPrefs.
		var held = Get<vp_FPInventory>("Player").Held;
		Assert.Equal(1, held["M40"]);
		Assert.Equal(60, held["M40Bullet"]);
		Assert.Equal(2, held.Count);
		// Mission index 1 spawns at SpawnPoint2-1 to 2-3 in that order, so the spawn set follows
		// the mission number plus one.
		Assert.Equal(Enumerable.Range(1, 3).Select(n => Find("SpawnPoint2-" + n).transform.position.ToString()),
			Zombies().Select(z => z.transform.position.ToString()));
		Assert.Equal("Zombie Left : 3 / 3", Label("ZombieCounter"));
		Assert.Equal("01:30", Label("Timer"));
		Do("call Items continues", "frames 10");
		Assert.Equal("01:29", Label("Timer"));
	}

	[Fact]
	public void HitsCountKillsAndHeadshotsOnceAndSubmitThem()
	{
		Select(1);
		// From 4 headshots and 10 kills, the body kill makes 11. The head and body calls in the
		// next step must count one kill and one headshot (12 and 5) and one sound of each kind in
		// total, leaving 1 of 3 zombies.
		PlayerPrefs.SetInt("HeadShotCount", 4);
		PlayerPrefs.SetInt("GlobalZombieKilled", 10);
		Play();
		var scores = SA_Singleton<UM_GameServiceManager>.instance.Scores;
		Do("call Body Damage 1", "frames 1");
		Assert.Equal(11, PlayerPrefs.GetInt("GlobalZombieKilled"));
		Assert.Equal(1, PlayerPrefs.GetInt("Scene 1ZombieKilled"));
		Assert.Equal(11, scores["Global Zombie Hunter Ranking"]);
		Assert.False(Find("HeadshotBadge").activeSelf);
		// The headshot badge stays up through 19 frames after the hit and is gone at frame 20.
		Do("call Head Damage 1", "call Body Damage 1", "frames 19");
		Assert.True(Find("HeadshotBadge").activeSelf);
		Do("frames 1");
		Assert.False(Find("HeadshotBadge").activeSelf);
		Assert.Equal(5, PlayerPrefs.GetInt("HeadShotCount"));
		Assert.Equal(12, PlayerPrefs.GetInt("GlobalZombieKilled"));
		Assert.Equal(2, PlayerPrefs.GetInt("Scene 1ZombieKilled"));
		Assert.Equal(1, PlayerPrefs.GetInt("Scene 1HeadShotCount"));
		Assert.Equal(12, scores["Global Zombie Hunter Ranking"]);
		Assert.Equal(5, scores["Global Headshot Rankingg"]);
		Assert.Equal(1, Count("[sound] HeadshotSound"));
		Assert.Equal(1, Count("[sound] BodyHitSound"));
		Assert.Equal("Zombie Left : 1 / 3", Label("ZombieCounter"));
	}

	[Fact]
	public void LastKillShowsTheWinPanelPaysAndUnlocksTheNextMission()
	{
		Select(0);
		// After 100 frames, 10 seconds of the 60-second mission: reward 100, headshot bonus 40 for
		// two head kills, time bonus 50, total 190, so coins go from 500 to 690.
		Play(100);
		// Zoom is turned on before the last kill so the test can check that winning clears the
		// crosshair and keeps it cleared.
		Do("call Player Zoom.TryStart", "frames 1");
		Assert.Equal("SniperCrosshair", Crosshair.name);
		Do("call Head Damage 1", "frames 1", "call Head Damage 1", "frames 2");
		Assert.True(Find("WinPanel").activeSelf);
		Assert.False(Find("ControlPanel").activeSelf);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal("00:10", Label("PlayerTime"));
		Assert.Equal("Mission Reward  : 100", Label("Reward"));
		Assert.Equal("Headshot Bonus : 40", Label("HeadshotBonus"));
		Assert.Equal("Time Bonus          : 50", Label("TimeBonus"));
		Assert.Equal("Total Reward       : 190", Label("TotalReward"));
		Assert.Equal(690, PlayerPrefs.GetInt("Coins"));
		// The mission just played becomes 2 and the next one opens at 1.
		Assert.Equal(2, PlayerPrefs.GetInt("Downtown-1"));
		Assert.Equal(1, PlayerPrefs.GetInt("Downtown-2"));
		Assert.Null(Crosshair);
		// Five more frames must not pay again or bring back the crosshair, and exactly one
		// interstitial is requested.
		Do("frames 5");
		Assert.Null(Crosshair);
		Assert.Equal(690, PlayerPrefs.GetInt("Coins"));
		Assert.Equal(1, Ads);
	}

	[Fact]
	public void TimeOutShowsTheLosePanelStopsTheGameAndAsksForAnAdOnAnEvenRound()
	{
		Select(0);
		// endCounterPrefs counts losses. Starting at 1, this loss makes 2, an even round that
		// requests one ad; the odd-round test starts from unset, reaches 1 and requests none.
		PlayerPrefs.SetInt("endCounterPrefs", 1);
		Play(590);
		Assert.False(Find("LosePanel").activeSelf);
		Do("frames 15");
		Assert.True(Find("LosePanel").activeSelf);
		Assert.False(Find("ControlPanel").activeSelf);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal("00:00", Label("Timer"));
		Assert.Equal(2, PlayerPrefs.GetInt("endCounterPrefs"));
		// More frames keep the timer at 00:00.
		Do("frames 10");
		Assert.Equal("00:00", Label("Timer"));
		Assert.Equal(1, Ads);
	}

	[Fact]
	public void PauseRestartAndContinueSetTheTimeScaleAndLoad()
	{
		Select(0);
		Play(10);
		// With the time scale at 0, ten more frames leave the timer at 00:59.
		Do("call GameManager PausesGame");
		Assert.Equal(0, Time.timeScale);
		Assert.True(Find("PausePanel").activeSelf);
		Assert.False(Find("ControlPanel").activeSelf);
		Do("frames 10");
		Assert.Equal("00:59", Label("Timer"));
		// RestartMission sets the time scale back to 1 and reloads Scene 1, which starts again at
		// 01:00 without the pause panel.
		Do("call GameManager RestartMission");
		Assert.Equal(1, Time.timeScale);
		Do("frames 2");
		Assert.Equal("Scene 1", Application.loadedLevelName);
		Assert.Equal(2, PlayerPrefs.GetInt("endCounterPrefs"));
		Assert.False(Find("PausePanel").activeSelf);
		Assert.True(Find("ControlPanel").activeSelf);
		Assert.Equal("01:00", Label("Timer"));
		// Continue also restores the time scale and reaches MainMenu one frame later.
		Do("call GameManager Continue");
		Assert.Equal(1, Time.timeScale);
		Do("frames 1");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void ItemPanelSpendsEachSwitchedOnItem()
	{
		Select(0);
		// Shoes 2, Health 1, Radar 3, Armor 1: each item that is switched on is spent once,
		// leaving 1, 0, 2 and 0.
		PlayerPrefs.SetInt("Shoeses", 2);
		PlayerPrefs.SetInt("Healths", 1);
		PlayerPrefs.SetInt("Radars", 3);
		PlayerPrefs.SetInt("Armors", 1);
		Load("Scene 1", 2);
		string[] switches = { "ShoeSwitch", "HealthSwitch", "RadarSwitch", "ArmorSwitch" };
		Assert.Equal(new[] { "2", "1", "3", "1" }, new[] { "ShoeAmount", "HealthAmount", "RadarAmount", "ArmorAmount" }.Select(Label));
		Assert.All(switches, s => Assert.True(Get<UIToggle>(s).enabled));
		Assert.Equal(0, Time.timeScale);
		foreach (string s in switches)
			Do("call " + s + " OnClick", "call Items EquipItemtoggle " + s);
		// Items take effect on continue: HaveShoes is added to the controller states, health goes
		// to 1.5 max and current, the radar tracks two blips, and zombie damage halves from 0.1 to
		// 0.05.
		Do("call Items continues", "frames 1");
		Assert.Contains("HaveShoes", Get<vp_FPController>("Player").States);
		var health = Get<vp_FPPlayerDamageHandler>("Player");
		Assert.Equal(1.5f, health.MaxHealth);
		Assert.Equal(1.5f, health.CurrentHealth);
		Assert.Equal(2, Get<RadarSystem>("Radar").Blips.Count);
		Assert.All(Zombies(), z => Assert.Equal(.05f, z.GetComponent<Enemy>().Damage));
		Assert.Equal(new[] { 1, 0, 2, 0 }, new[] { "Shoeses", "Healths", "Radars", "Armors" }.Select(k => PlayerPrefs.GetInt(k)));
		Assert.DoesNotContain("You don't have", Log.ToString());
		Assert.False(Find("ItemPanel").activeSelf);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void ZoomSwapsCrosshairAndViewWithOneSoundPerChangeAndStepsTheZoom()
	{
		Select(0);
		Play(2);
		Assert.Null(Crosshair);
		Assert.Equal(60, Fov);
		// Zoom-out sounds may already have played during start-up, so only new ones are counted
		// against this baseline.
		int outs = Count("[sound] ZoomOutSound");
		Do("call Player Zoom.TryStart", "frames 3");
		Assert.Equal("SniperCrosshair", Crosshair.name);
		Assert.Equal(9, Fov);
		Assert.Equal(1, Count("[sound] ZoomInSound"));
		Do("call Player Zoom.TryStop", "frames 3");
		Assert.Null(Crosshair);
		Assert.Equal(60, Fov);
		Assert.Equal(outs + 1, Count("[sound] ZoomOutSound"));
		Do("call Player Zoom.TryStart", "frames 1");
		// Each ZoomChange steps the zoomed view 9, 7, 5 and back to 9 without another zoom-in
		// sound.
		foreach (float step in new[] { 7f, 5f, 9f })
		{
			Do("call Items ZoomChange", "frames 1");
			Assert.Equal(step, Get<sniper>("Camera").FieldOfViewSetting);
			Assert.Equal(step, Fov);
		}
		Assert.Equal(2, Count("[sound] ZoomInSound"));
		// Pausing while zoomed ends the zoom, restoring 60 and playing one more zoom-out sound.
		Do("call MobileDemo PauseButton");
		Assert.Null(Crosshair);
		Do("frames 3");
		Assert.Null(Crosshair);
		Assert.Equal(60, Fov);
		Assert.Equal(outs + 2, Count("[sound] ZoomOutSound"));
	}

	[Fact]
	public void ZombieChasesAndBitesOnlyWhileThePlayerIsInItsTrigger()
	{
		Select(0);
		Play();
		GameObject[] zombies = Zombies();
		float start = Distance(zombies[0]), other = Distance(zombies[1]);
		var health = Get<vp_FPPlayerDamageHandler>("Player");
		// Only zombies[0] gets the trigger: it closes 2 units in 10 frames, 0.2 per frame, before
		// any bite.
		Do("call Trigger OnTriggerEnter Player", "frames 10");
		Assert.Equal(start - 2, Distance(zombies[0]), 3);
		Assert.Equal(1, health.CurrentHealth);
		// Within 40 more frames it is inside 1.5 units and has bitten once for its Damage.
		Do("frames 40");
		Assert.True(Distance(zombies[0]) <= 1.5f);
		Assert.Equal(1 - zombies[0].GetComponent<Enemy>().Damage, health.CurrentHealth, 4);
		Assert.Equal(other, Distance(zombies[1]));
		// With the default 0.1 damage, health of 0.9 after the exit means there was no bite after
		// the first.
		Do("call Trigger OnTriggerExit Player", "frames 30");
		Assert.Equal(.9f, health.CurrentHealth, 4);
	}

	[Fact]
	public void JumpAndRunStartShownAndAContextFadesItsButtonIn()
	{
		Select(0);
		Play();
		// An alpha of 1 means the icon is shown and 0 that it is hidden.
		float Alpha(string button) { return Get<UISprite>(button + "ButtonIcon").color.a; }
		Assert.Equal(new[] { 0f, 1f, 0f, 0f, 1f }, new[] { "Attack", "Jump", "Reload", "Zoom", "Run" }.Select(Alpha));
		// SetContext fades the Zoom icon in over several frames: between 0.3 and 0.5 after 2
		// frames and full after 6.
		Do("call Controls SetContext ZoomButton true", "frames 2");
		Assert.InRange(Alpha("Zoom"), .3f, .5f);
		Do("frames 4");
		Assert.Equal(new[] { 0f, 1f, 0f, 1f, 1f }, new[] { "Attack", "Jump", "Reload", "Zoom", "Run" }.Select(Alpha));
	}

	[Fact]
	public void KeyIGivesTheL11A3()
	{
		Select(0);
		Load("Scene 1", 1);
		var held = Get<vp_FPInventory>("Player").Held;
		Assert.False(held.ContainsKey("L11A3"));
		Do("key I", "frames 1");
		Assert.Equal(1, held["L11A3"]);
	}

	[Fact]
	public void ReplayedMissionWinChangesNoMissionKey()
	{
		// Status 2 marks a replay, so the win keeps Downtown-1 at 2 and creates no Downtown-2 key.
		Select(0, status: 2);
		Play();
		Do("call Head Damage 1", "frames 1", "call Head Damage 1", "frames 2");
		Assert.True(Find("WinPanel").activeSelf);
		Assert.Equal(2, PlayerPrefs.GetInt("Downtown-1"));
		Assert.False(PlayerPrefs.HasKey("Downtown-2"));
	}

	[Fact]
	public void TimeOutOnAnOddRoundAsksForNoAd()
	{
		Select(0);
		// With endCounterPrefs unset, the loss makes it 1, an odd round, so no interstitial is
		// counted.
		Play(605);
		Assert.True(Find("LosePanel").activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("endCounterPrefs"));
		Assert.Equal(0, Ads);
	}

	[Fact]
	public void EmptyItemCannotBeSwitchedOnAndIsNotSpent()
	{
		Select(0);
		// With zero armor the toggle is disabled; forcing the click and equip still leaves it off,
		// logs the missing item, keeps damage at 0.1 and the count at 0.
		PlayerPrefs.SetInt("Armors", 0);
		Load("Scene 1", 2);
		Assert.Equal("0", Label("ArmorAmount"));
		Assert.False(Get<UIToggle>("ArmorSwitch").enabled);
		Do("call ArmorSwitch OnClick", "call Items EquipItemtoggle ArmorSwitch", "call Items continues", "frames 1");
		Assert.False(Get<UIToggle>("ArmorSwitch").value);
		Assert.Contains("You don't have Armor", Log.ToString());
		Assert.All(Zombies(), z => Assert.Equal(.1f, z.GetComponent<Enemy>().Damage));
		Assert.Equal(0, PlayerPrefs.GetInt("Armors"));
	}

	[Fact]
	public void ChaseMissionZombiesComeFromTheStart()
	{
		// Mission 2 spawns at the SpawnPoint3 points and its zombies chase at once: after 10
		// frames each is 2 units nearer than its spawn point, with no trigger.
		Select(2);
		Play(10);
		GameObject[] zombies = Zombies();
		Assert.Equal(3, zombies.Length);
		for (int n = 0; n < 3; n++)
			Assert.Equal(Distance(Find("SpawnPoint3-" + (n + 1))) - 2, Distance(zombies[n]), 3);
	}
}
