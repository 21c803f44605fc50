// The scene files' part: each builder sets up, in code, the objects, components, names, tags and
// inspector values that the scripts read. Art and sound are blank placeholders (named, empty).
using System.Linq;
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// Each scene name maps to its builder. "Scene 1" and "Scene 2" must match the SceneName that
	/// MainMenu gives each district ("Scene " + (i + 1)), and they build Mission(0) and Mission(1).
	/// </summary>
	public static void Register()
	{
		Engine.AddScene("StartScreen", StartScreen);
		Engine.AddScene("MainMenu", MainMenu);
		Engine.AddScene("LoadingScreen", LoadingScreen);
		Engine.AddScene("Scene 1", () => Mission(0));
		Engine.AddScene("Scene 2", () => Mission(1));
		Engine.AddScene("Demo 2", Demo2);
		Engine.AddScene("Demo 3", Demo3);
	}

	// The districts: location, scene, and per mission its name, time limit, reward and whether the
	// zombies chase from the start. Zombies per mission: 2, 3, 3.
	static readonly string[] Districts = { "Downtown", "Harbor" };
	/// <summary>
	/// Indexed by mission number within a district, so all three arrays must have the same length,
	/// and Times sets how many missions there are. Mission index 0 gets 60 seconds, a reward of 100
	/// and 2 zombies; index 2 gets 120, 200 and 3.
	/// </summary>
	static readonly int[] Times = { 60, 90, 120 }, Rewards = { 100, 150, 200 }, ZombieCounts = { 2, 3, 3 };

	static string MissionName(int district, int mission)
	{
		// For example, district 0 and mission 1 give "Downtown-2". A district past the end gives
		// "", which is what the last Harbor mission gets as its next mission name.
		return district < Districts.Length ? Districts[district] + "-" + (mission + 1) : "";
	}

	static readonly string[] Weapons = { "M24e", "M40", "R93", "AS50", "L11A3", "M110", "M200", "MSR", "SV98", "SVD" };

	/// <summary>
	/// The parent is attached before SetActive, so an inactive child placed here stays inactive
	/// even under an active parent.
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null, bool active = true)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.SetActive(active);
		return go;
	}

	static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component
	{
		return Obj(name, parent, active).AddComponent<T>();
	}

	static UILabel Label(string name, GameObject parent = null, string text = "")
	{
		UILabel label = Add<UILabel>(name, parent);
		label.text = text;
		return label;
	}

	/// <summary>
	/// Only the name is set, and a parameterless constructor is required; these objects carry no
	/// content.
	/// </summary>
	static T Art<T>(string name) where T : Object, new()
	{
		return new T { name = name };
	}

	/// <summary>
	/// Dialogs start inactive and carry an Animator.
	/// </summary>
	static GameObject Dialog(string name, GameObject parent)
	{
		GameObject go = Obj(name, parent, false);
		go.AddComponent<Animator>();
		return go;
	}

	static void StartScreen()
	{
		// The button and status label are children of the StartScreen object, and StartScreen's
		// fields point at them directly.
		StartScreen start = Add<StartScreen>("StartScreen");
		start.ScreenButton = Add<UIButton>("ScreenButton", start.gameObject);
		start.screenStatus = Label("ScreenStatus", start.gameObject);
		MyGooglePlayServiceManager services = Add<MyGooglePlayServiceManager>("GameServices");
		services.connectButton = Label("ConnectLabel", services.gameObject);
		services.playerLabel = Label("PlayerLabel", services.gameObject);
		services.ConnectionDependedntButtons = new[] {
			Add<DefaultPreviewButton>("SaveGameButton", services.gameObject),
			Add<DefaultPreviewButton>("LoadGamesButton", services.gameObject) };
	}

	static void MainMenu()
	{
		// LevelManager, ShopSystem and MainMenuControl all sit on this one object.
		GameObject menu = Obj("MainMenu");
		LevelManager levels = menu.AddComponent<LevelManager>();
		ShopSystem shop = menu.AddComponent<ShopSystem>();
		MainMenuControl control = menu.AddComponent<MainMenuControl>();
		Obj("AdsManager").AddComponent<MyAdsManager>();
		Obj("Billing").AddComponent<MyGameBilling>();
		Obj("Leaderboards").AddComponent<LeaderboardBehaviour>();

		control.CoinsLbl = Label("Coins", menu);
		control.BulletLbl = Label("Bullets", menu);
		control.BuyWithDialog = Dialog("BuyDialog", menu);
		control.NotEnoughMoney = Dialog("NotEnoughMoney", menu);
		control.BuySuccess = Dialog("BuySuccess", menu);
		control.BuySuccessDialogLbl = Label("BuySuccessText", control.BuySuccess);
		control.Equiped = Dialog("Equiped", menu);
		control.EquipedLbl = Label("EquipedText", control.Equiped);

		GameObject districts = Obj("DistrictPanel", menu);
		// One button per district. Each button owns a name label and three state objects, which
		// all start inactive. Each district gets one LevelComponent per Times entry, and
		// LevelFlagPref is the mission name itself, for example "Harbor-3". Only the third mission
		// (j == 2) has DikejarZombie set.
		levels.levels = Districts.Select((d, i) => {
			GameObject button = Obj(d + "Button", districts);
			return new Levels {
				LocationName = d, SceneName = "Scene " + (i + 1), SceneSS = Art<Sprite>(d + "Shot"),
				SceneButton = button.AddComponent<UIButton>(), MainSceneLbl = Label(d + "Name", button),
				SceneStatusLock = Obj(d + "Locked", button, false), SceneStatusActive = Obj(d + "Active", button, false),
				SceneStatusOpen = Obj(d + "Open", button, false),
				levelComponent = Times.Select((t, j) => new LevelComponent {
					MissionName = MissionName(i, j), LevelFlagPref = MissionName(i, j), ZombieToKill = ZombieCounts[j],
					TimeLimit = t, MissionReward = Rewards[j], DikejarZombie = j == 2 }).ToArray() };
		}).ToArray();
		// The detail panel starts hidden. MissionButton gets one button per Times entry,
		// MissionButton1 to MissionButton3.
		GameObject detail = Obj("LevelDetailPanel", menu, false);
		levels.LevelDetail = new LevelDetailPanels {
			LevelTitleLbl = Label("LevelTitle", detail), LevelSS = Add<UI2DSprite>("LevelShot", detail),
			MissionTitleLbl = Label("MissionTitle", detail), MissionDescLbl = Label("MissionDescription", detail),
			MissionRewardLbl = Label("MissionReward", detail),
			MissionButton = Times.Select((t, j) => Add<UIButton>("MissionButton" + (j + 1), detail)).ToArray() };
		// weaponItems follows the Weapons array order, so index 0 is M24e.
		levels.Weapons = new WeaponItem {
			weaponItems = Weapons.Select(w => new WeaponItems { WeaponName = w, WeaponImage = Art<Sprite>(w + "Image") }).ToArray(),
			WeaponSprite = Add<UI2DSprite>("SelectedWeaponImage", menu) };

		GameObject shopPanel = Obj("ShopPanel", menu, false);
		shop.ItemBigImage = Add<UI2DSprite>("ItemImage", shopPanel);
		shop.BuyBtn = Obj("BuyButton", shopPanel);
		shop.EquipBtn = Obj("EquipButton", shopPanel);
		GameObject stars = Obj("WeaponStars", shopPanel);
		// WeaponStars holds just the parent of the three star rows. Each row has three stars,
		// numbered from 1.
		shop.WeaponStars = new[] { stars };
		shop.FRateStars = Enumerable.Range(1, 3).Select(n => Obj("FireRateStar" + n, stars)).ToArray();
		shop.AccuracyStars = Enumerable.Range(1, 3).Select(n => Obj("AccuracyStar" + n, stars)).ToArray();
		shop.ReloadSpeedStars = Enumerable.Range(1, 3).Select(n => Obj("ReloadSpeedStar" + n, stars)).ToArray();
		shop.ItemNameLbl = Label("ItemName", shopPanel);
		shop.ItemDescriptionLbl = Label("ItemDescription", shopPanel);
		shop.CoinsPriceLbl = Label("CoinsPrice", Obj("CoinsPriceTag", shopPanel));
		shop.CashPriceLbl = Label("CashPrice", Obj("CashPriceTag", shopPanel));
		// GetPriceBilling puts the store's prices on the cash items by position: 3 to 9, 16 and 17.
		shop.shopItem = new[] {
			Weapon("M24e", 0, 1, 1, 1, null), Weapon("M40", 1500, 2, 1, 2, null), Weapon("R93", 3000, 2, 2, 2, null),
			Weapon("AS50", 8000, 3, 2, 2, ShopSystem.AS50_Weapon), Weapon("L11A3", 0, 3, 3, 2, ShopSystem.L11A3_Weapon),
			Weapon("M110", 6000, 3, 2, 1, ShopSystem.M110_Weapon), Weapon("M200", 9000, 2, 3, 2, ShopSystem.M200_Weapon),
			Weapon("MSR", 7000, 2, 3, 3, ShopSystem.MSR_Weapon), Weapon("SV98", 7500, 3, 3, 1, ShopSystem.SV98_Weapon),
			Weapon("SVD", 5000, 3, 1, 3, ShopSystem.SVD_Weapon),
			Consumable("Bullets", "Bullets", 500, 60), Consumable("Shoes", "Shoeses", 300, 1),
			Consumable("Health", "Healths", 300, 1), Consumable("Radar", "Radars", 400, 1), Consumable("Armor", "Armors", 400, 1),
			new ShopItem { ItemName = "Scope", ItemDescription = "Upgrades the scope", ItemPref = "ScopeLevel",
				itemTypes = ShopItem.ItemTypes.UpgradeableItem, upgradableItemTypes = new UpgradableItemTypes { ItemPricesPerLevel = new[] { 1000, 2000 } } },
			Bundle("Bundle1", ShopSystem.Bundle_Items, 2500), Bundle("Bundle2", ShopSystem.Items_Bundles2, 4000) };
		// M24e, at index 0 and priced 0, starts owned.
		shop.shopItem[0].isAlreadyHave = true;
		// Index 4 is L11A3. It has a SKU and a coin price of 0, and is marked cash only.
		shop.shopItem[4].isCashOnly = true;

		AchievementController achievements = Add<AchievementController>("Achievements");
		// The achievement controller reads the level data built above through this reference.
		achievements.LevelM = levels;
		achievements.globalAchievement = new[] { Achievement("Zombie Hunter", 1, 100), Achievement("Zombie Slayer", 20, 1000) };
		achievements.headshotAchievement = new[] { Achievement("Sharpshooter", 1, 200), Achievement("Sniper Elite", 10, 1500) };
		// One district achievement per entry in Districts, in the same order as levels.levels, for
		// example "Downtown Cleaner" needing 5.
		achievements.distrikAchievement = Districts.Select(d => new DistrikAchievementDetails {
			achievementDetails = new[] { Achievement(d + " Cleaner", 5, 500) } }).ToArray();
		achievements.AchievementUnlock = Dialog("AchievementUnlock", achievements.gameObject);
		achievements.AchievementUnlockLbl = Label("AchievementName", achievements.AchievementUnlock);
		achievements.AchievementRewardLbl = Label("AchievementReward", achievements.AchievementUnlock);
	}

	static ShopItem Weapon(string name, int price, float fireRate, float accuracy, float reload, string sku)
	{
		// isCash is true exactly when a SKU is given. The pref name is the weapon's name plus
		// "Stats", for example "M40Stats".
		return new ShopItem { ItemName = name, ItemDescription = name + " sniper rifle", ItemImage = Art<Sprite>(name + "Image"),
			itemTypes = ShopItem.ItemTypes.Weapon, ItemPref = name + "Stats", isCash = sku != null, itemSKU = sku,
			weaponItemTypes = new WeaponItemTypes { ItemPrices = price, FireRate = fireRate, Accuracy = accuracy, ReloadSpeed = reload } };
	}

	static ShopItem Consumable(string name, string pref, int price, int amount)
	{
		// The description is the amount and the name, for example "60 Bullets". The pref names are
		// given separately and differ from the item names, as with "Shoeses".
		return new ShopItem { ItemName = name, ItemDescription = amount + " " + name, ItemPref = pref,
			itemTypes = ShopItem.ItemTypes.ConsumableItem, consumableItemTypes = new ConsumableItemTypes { ItemPrices = price, JumlahItem = amount } };
	}

	static ShopItem Bundle(string name, string sku, int price)
	{
		// Bundles are always cash items with a SKU. Their price sits in consumableItemTypes, and
		// JumlahItem is left at its default of 0.
		return new ShopItem { ItemName = name, ItemDescription = "Items bundle", ItemPref = name, isCash = true, itemSKU = sku,
			itemTypes = ShopItem.ItemTypes.ItemBundle, consumableItemTypes = new ConsumableItemTypes { ItemPrices = price } };
	}

	static AchievementDetails Achievement(string name, int requirement, int reward)
	{
		return new AchievementDetails { AchievementName = name, AchievementRequirement = requirement, AchievementReward = reward };
	}

	static void LoadingScreen()
	{
		LoadingScreens loading = Add<LoadingScreens>("LoadingScreen");
		loading.BGSprite = Add<UI2DSprite>("Background", loading.gameObject);
		loading.RandomTextLbl = Label("Tip", loading.gameObject);
		loading.RandomSprite = new[] { Art<Sprite>("Background1"), Art<Sprite>("Background2"), Art<Sprite>("Background3") };
		// Three backgrounds and three tips, held in parallel arrays of equal length.
		loading.RandomText = new[] { "Aim for the head: each headshot pays 20 coins", "Finish early for a time bonus", "Armor halves a zombie's bite" };
	}

	// A zombie: Enemy-tagged, with head and body colliders and the trigger that starts the chase.
	static GameObject Zombie(string name, Vector3 position)
	{
		GameObject zombie = Obj(name);
		// RadarSystem finds zombies by this tag.
		zombie.tag = "Enemy";
		zombie.transform.position = position;
		Enemy enemy = zombie.AddComponent<Enemy>();
		Hit_Head head = Add<Hit_Head>("Head", zombie);
		// Head and Body each point at the root's Enemy, so a hit on either child destroys the
		// whole zombie object, trigger included.
		head.enemy = enemy;
		head.gameObject.AddComponent<Collider>();
		Hit_Body body = Add<Hit_Body>("Body", zombie);
		body.enemy = enemy;
		body.gameObject.AddComponent<Collider>();
		TriggerNgejar trigger = Add<TriggerNgejar>("Trigger", zombie);
		trigger.enemy = enemy;
		trigger.gameObject.AddComponent<Collider>();
		return zombie;
	}

	static void Mission(int district)
	{
		GameObject game = Obj("GameManager");
		// The level manager, the timer, the headshot handler and its AudioSource share the
		// GameManager object.
		InGameLevelManager level = game.AddComponent<InGameLevelManager>();
		Waktu timer = game.AddComponent<Waktu>();
		HeadShootHandler headshots = game.AddComponent<HeadShootHandler>();
		game.AddComponent<AudioSource>();
		headshots.HeadShootItem = Obj("HeadshotBadge", game, false);
		headshots.HeadShotClip = Art<AudioClip>("HeadshotSound");
		headshots.BodyHitClip = Art<AudioClip>("BodyHitSound");
		Obj("AdManager").AddComponent<MyAdsManager>();

		GameObject player = Obj("Player");
		// Enemy and RadarSystem look the player up by this tag. Enemy then calls Damage on the
		// vp_FPPlayerDamageHandler added to this same object.
		player.tag = "Player";
		player.AddComponent<startWeapon>();
		vp_FPInventory inventory = player.AddComponent<vp_FPInventory>();
		foreach (string weapon in Weapons)
		{
			// Two caps per weapon: 1 for the weapon item and 500 for its bullet units, which makes
			// 20 entries for the ten weapons.
			inventory.m_ItemCapInstances.Add(new vp_FPInventory.ItemCap { Type = Art<vp_ItemType>(weapon), Cap = 1 });
			inventory.m_ItemCapInstances.Add(new vp_FPInventory.ItemCap { Type = Art<vp_UnitType>(weapon + "Bullet"), Cap = 500 });
		}
		player.AddComponent<vp_FPController>();
		player.AddComponent<vp_FPPlayerDamageHandler>();
		player.AddComponent<vp_FPPlayerEventHandler>();
		player.AddComponent<Collider>();
		GameObject camera = Obj("Camera", player);
		camera.AddComponent<vp_FPCamera>();
		camera.AddComponent<vp_SimpleCrosshair>();
		camera.AddComponent<AudioSource>();
		sniper scope = camera.AddComponent<sniper>();
		scope.DefaultCrosshair = Art<Texture>("DefaultCrosshair");
		scope.SniperCrosshair = Art<Texture>("SniperCrosshair");
		scope.FieldOfViewSetting = 9;
		AudioClipContainer clips = Add<AudioClipContainer>("AudioClips");
		clips.ZoomInClip = Art<AudioClip>("ZoomInSound");
		clips.ZoomOutClip = Art<AudioClip>("ZoomOutSound");

		// Only one zombie is built, at the origin. It is handed to Engine.Prefab and is the
		// EnemyToSpawn of every spawn point.
		GameObject zombie = Zombie("Zombie", Vector3.zero);
		Engine.Prefab(zombie);
		level.Player = player;
		// Within a district the next mission follows in order. After the third mission comes the
		// next district's first, so "Downtown-3" leads to "Harbor-1", while Harbor's third gets
		// "". Spawn points are named by mission and slot, for example "SpawnPoint2-3".
		level.GameSpawner = Times.Select((t, j) => new InGameSpawner {
			MissionName = MissionName(district, j), MissionTime = t,
			NextMissionName = j < 2 ? MissionName(district, j + 1) : MissionName(district + 1, 0),
			SpawnerDetail = Enumerable.Range(0, ZombieCounts[j]).Select(n => new GameSpawnerDetail {
				SpawnLocation = Obj("SpawnPoint" + (j + 1) + "-" + (n + 1)).transform, EnemyToSpawn = zombie }).ToArray() }).ToArray();
		// Slot n sits at (n*4-4, 0, 10+n*2): slot 0 at (-4,0,10), slot 1 at (0,0,12) and slot 2 at
		// (4,0,14). Every mission repeats the same layout.
		foreach (InGameSpawner spawner in level.GameSpawner)
			for (int n = 0; n < spawner.SpawnerDetail.Length; n++)
				spawner.SpawnerDetail[n].SpawnLocation.position = new Vector3(n * 4 - 4, 0, 10 + n * 2);

		GameObject ui = Obj("UI");
		// The control panel starts shown. The win, lose and pause panels start hidden, and the
		// counter and timer labels live under the control panel.
		level.controlpanel = Obj("ControlPanel", ui);
		level.PanelWin = Obj("WinPanel", ui, false);
		level.PanelLose = Obj("LosePanel", ui, false);
		level.PanelPause = Obj("PausePanel", ui, false);
		level.zombieCounter = new ZombieCounter { ZombieCountLabel = Label("ZombieCounter", level.controlpanel) };
		timer.MainTimeLabel = Label("Timer", level.controlpanel);
		level.WinPanel = new MissionWinPanel {
			PlayerTimeLbl = Label("PlayerTime", level.PanelWin), RewardLbl = Label("Reward", level.PanelWin),
			HeadshotBonusLbl = Label("HeadshotBonus", level.PanelWin), TimeBonusLbl = Label("TimeBonus", level.PanelWin),
			TotalRewardLbl = Label("TotalReward", level.PanelWin) };

		ItemsController items = Add<ItemsController>("Items", ui);
		items.Player = player;
		items.ItemEquipPanel = Obj("ItemPanel", ui);
		// The radar lives on its own UI object. Show starts false, so it keeps no blips until
		// something sets Show.
		items.Radar = Add<RadarSystem>("Radar", ui);
		items.Radar.BlipTexture = Art<Texture>("RadarBlip");
		// Each switch is a UIButton with a UIToggle on the same object. Each item's amount label
		// sits beside its switch in the item panel.
		items.ShoesSwitch = Switch("ShoeSwitch", items.ItemEquipPanel);
		items.HealthSwitch = Switch("HealthSwitch", items.ItemEquipPanel);
		items.RadarSwitch = Switch("RadarSwitch", items.ItemEquipPanel);
		items.ArmorSwitch = Switch("ArmorSwitch", items.ItemEquipPanel);
		items.ShoeAmountLbl = Label("ShoeAmount", items.ItemEquipPanel);
		items.HealthAmountLbl = Label("HealthAmount", items.ItemEquipPanel);
		items.RadarAmountLbl = Label("RadarAmount", items.ItemEquipPanel);
		items.ArmorAmountlbl = Label("ArmorAmount", items.ItemEquipPanel);

		Add<vp_UFPSMobileDemo>("MobileDemo", ui);
		vp_UIContextualControlsNGUI controls = Add<vp_UIContextualControlsNGUI>("Controls", level.controlpanel);
		// Each touch button is a plain object whose only child is a UISprite named after it plus
		// "Icon", for example "AttackButtonIcon".
		controls.AttackButton = TouchButton("AttackButton", controls.gameObject);
		controls.JumpButton = TouchButton("JumpButton", controls.gameObject);
		controls.ReloadButton = TouchButton("ReloadButton", controls.gameObject);
		controls.ZoomButton = TouchButton("ZoomButton", controls.gameObject);
		controls.RunButton = TouchButton("RunButton", controls.gameObject);
	}

	static UIButton Switch(string name, GameObject parent)
	{
		UIButton button = Add<UIButton>(name, parent);
		button.gameObject.AddComponent<UIToggle>();
		return button;
	}

	static GameObject TouchButton(string name, GameObject parent)
	{
		GameObject button = Obj(name, parent);
		Add<UISprite>(name + "Icon", button);
		return button;
	}

	static void Demo2()
	{
		// No Player-tagged object is built here, and Enemy.Update needs one before it moves a
		// zombie or attacks.
		Obj("NextLevel").AddComponent<NextLevel2>();
		Obj("AdmobFullScreenObject").AddComponent<MyAdsManager>();
		// These zombies are placed directly, not spawned. Each has the same head, body and trigger
		// layout as a mission zombie.
		Zombie("Zombie1", new Vector3(0, 0, 10));
		Zombie("Zombie2", new Vector3(4, 0, 12));
	}

	static void Demo3()
	{
		TransformObject mover = Add<TransformObject>("Mover");
		mover.mycube = Obj("Cube");
		SetDataTest data = Add<SetDataTest>("SetData");
		data.myLabel = Label("DataLabel", data.gameObject);
		Obj("TestArray").AddComponent<TestArray>();
		Obj("CurrentLevel").AddComponent<GetCurrentLevel>();
		PindahSceneTest scenes = Add<PindahSceneTest>("SceneChanger");
		// Dialog creates the panel inactive, so the next line turns it back on for the
		// scene-change animation.
		scenes.Anim1 = Dialog("Panel", scenes.gameObject).GetComponent<Animator>();
		scenes.Anim1.gameObject.SetActive(true);
		Start_Anim intro = Add<Start_Anim>("Intro");
		// This Animator is added and assigned by hand. It starts in the state named by
		// intro.state.
		intro.anim = intro.gameObject.AddComponent<Animator>();
		intro.state = "Idle";
		GameObject walker = Obj("Walker");
		walker.AddComponent<Animator>();
		walker.AddComponent<LocomotionMaleScript1>();
		Anotherclass other = Add<Anotherclass>("Another");
		other.myMethodGet = other.gameObject.AddComponent<MethodGet>();
	}
}
