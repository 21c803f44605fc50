/*
 * Drives the level-select menu: the district list with per-mission unlock state, a detail panel
 * for the chosen district, the weapon choice, the coin balance and the hand-off to the loading
 * scene. Each mission's progress is a PlayerPrefs int keyed by its MissionName, where 1 means
 * active, 2 means already played and any other value means locked. UpdateLevel turns those values
 * into flags and lock, active or open icons. LevelDetailUpdate then fills the panel for one
 * district and records it in OpenedSceneID, which MissionChange and LoadScene rely on. The
 * selected mission is saved under the SelectedMission keys plus DikejarZombie.
 */
using UnityEngine;
using System;

/// <summary>
/// One mission inside a district; MissionName is also its PlayerPrefs progress key, so names must
/// be unique across all districts.
/// </summary>
[Serializable]
public class LevelComponent
{
    public string MissionName;
    public string LevelFlagPref;
    public int ZombieToKill;
    public int TimeLimit;
    public int MissionReward;
    public bool DikejarZombie;
    /// <summary>
    /// UpdateLevel sets these three flags from saved progress, and LevelDetailUpdate reads them to
    /// colour and enable the mission buttons.
    /// </summary>
    [HideInInspector]
    public bool isAlreadyPlayed;
    [HideInInspector]
    public bool isActive;
    [HideInInspector]
    public bool isDeactive;
}

/// <summary>
/// One district: its scene, menu button, status icons and its missions in button order.
/// </summary>
[Serializable]
public class Levels
{
    public string LocationName;
    public string SceneName;
    public Sprite SceneSS;
    public UIButton SceneButton;
    public UILabel MainSceneLbl;
    public GameObject SceneStatusLock;
    public GameObject SceneStatusActive;
    public GameObject SceneStatusOpen;
    public LevelComponent[] levelComponent;
    /// <summary>
    /// Summaries computed by UpdateLevel: whether any mission is active, and otherwise a
    /// played-mission count that LevelDetailUpdate uses as a 1-based position.
    /// </summary>
    [HideInInspector]
    public bool distrikActiveMission;
    [HideInInspector]
    public int lastDistrikOpenMission;
}

[Serializable]
public class LevelDetailPanels
{
    public UILabel LevelTitleLbl;
    public UI2DSprite LevelSS;
    public UILabel MissionTitleLbl;
    public UILabel MissionDescLbl;
    public UILabel MissionRewardLbl;
    /// <summary>
    /// Indexed by mission position, so it needs at least as many buttons as the largest
    /// levelComponent array.
    /// </summary>
    public UIButton[] MissionButton;
}

[Serializable]
public class WeaponItems
{
    public string WeaponName;
    public Sprite WeaponImage;
}

/// <summary>
/// Lookup table that ChangeWeaponImage searches by WeaponName to set the menu sprite.
/// </summary>
[Serializable]
public class WeaponItem
{
    public WeaponItems[] weaponItems;
    public UI2DSprite WeaponSprite;
    public string SelectedWeapon;
}

public class LevelManager : MonoBehaviour
{
    public Levels[] levels;
    public LevelDetailPanels LevelDetail;
    public WeaponItem Weapons;

    /// <summary>
    /// Index into levels of the district last opened by LevelDetailUpdate; it stays 0 until then.
    /// </summary>
    private int OpenedSceneID;
    private int SelectedMissionID;
    private string SelectedWeapon;
    private string SelectedAmmo;

    [HideInInspector]
    public ShopSystem ShopS;
    [HideInInspector]
    public MainMenuControl GUIC;


    // Use this for initialization
    void Awake()
    {
        // The defaults give a first run the M24e weapon and its ammo.
        SelectedWeapon = PlayerPrefs.GetString("SelectedWeapon","M24e");
        SelectedAmmo = PlayerPrefs.GetString("SelectedWeaponAmmo","M24eBullet");
        ShopS = gameObject.GetComponent<ShopSystem>();
        GUIC = gameObject.GetComponent<MainMenuControl>();

        // On a fresh install this marks the first mission of the first district as active, so at
        // least one district is unlocked.
        if (PlayerPrefs.HasKey(levels[0].levelComponent[0].MissionName))
        {

        }
        else
        {
            PlayerPrefs.SetInt(levels[0].levelComponent[0].MissionName, 1);
        }


    }

    void Start()
    {
        // UpdateLevel must run before any LevelDetailUpdate call, because it sets the flags that
        // method reads.
        UpdateLevel();
        UpdatesCoins();
        ChangeWeapon(SelectedWeapon,SelectedAmmo);

        //Initialize admob
        GameObject.Find("AdsManager").GetComponent<MyAdsManager>().InitAdmob();
       
    }


    // Update is called once per frame
    void Update()
    {


    }

    public void UpdateLevel()
    {
        
        for (int i = 0; i < levels.Length; i++)
        {
            int DistrikActiveMission = 0;
            int DistrikPlayedMission = 0;
            // Each district starts locked and disabled; any mission with progress 1 or 2 enables
            // its button.
            levels[i].SceneStatusLock.SetActive(true);
            levels[i].SceneButton.isEnabled = false;
            levels[i].MainSceneLbl.text = levels[i].LocationName;
           
            for (int j = 0; j < levels[i].levelComponent.Length; j++)
            {
                // A missing key reads as 0, so an unsaved mission counts as locked.
                int PlayerProgress = PlayerPrefs.GetInt(levels[i].levelComponent[j].MissionName);

                if (PlayerProgress == 1)
                {
                    levels[i].levelComponent[j].isActive = true;
                    levels[i].SceneButton.isEnabled = true;
                    DistrikActiveMission += 1;
                }
                else if (PlayerProgress == 2)
                {
                    levels[i].levelComponent[j].isAlreadyPlayed = true;
                    levels[i].SceneButton.isEnabled = true;
                    DistrikPlayedMission += 1;
                }
                else
                {
                    levels[i].levelComponent[j].isDeactive = true;
                }

                // lastDistrikOpenMission is updated only until an active mission has been seen.
                // For example, progress 2,2,0 leaves it at 2, while 2,1,0 freezes it at 1 once the
                // active mission appears and sets distrikActiveMission.
                if (DistrikActiveMission > 0)
                {
                    levels[i].distrikActiveMission = true;
                }
                else
                {
                    levels[i].lastDistrikOpenMission = DistrikPlayedMission;
                }

            }

            // An active mission takes priority over played ones for the status icon; a district
            // with neither keeps only the lock icon.
            if (DistrikActiveMission > 0)
            {
                levels[i].SceneStatusLock.SetActive(false);
                levels[i].SceneStatusActive.SetActive(true);
            }
            else if (DistrikPlayedMission > 0 && DistrikActiveMission == 0)
            {
                levels[i].SceneStatusLock.SetActive(false);
                levels[i].SceneStatusOpen.SetActive(true);
            }
           

        }
    }

    public void Show(GameObject ObjectToShow)
    {
        ObjectToShow.SetActive(true);
    }

    public void LevelDetailUpdate(string SceneName)
    {
        for (int i = 0; i < levels.Length; i++)
        {

            // Matches on LocationName despite the parameter's name, so the caller must pass the
            // district's display name.
            if (levels[i].LocationName == SceneName)
            {
                for (int x = 0; x < levels[i].levelComponent.Length; x++)
                {
                    LevelDetail.LevelTitleLbl.text = levels[i].LocationName;
                    LevelDetail.LevelSS.sprite2D = levels[i].SceneSS;

                    //Update Active Mission
                    if (levels[i].levelComponent[x].isActive)
                    {
                        LevelDetail.MissionTitleLbl.text = levels[i].levelComponent[x].MissionName;
                        LevelDetail.MissionDescLbl.text = MissionDescriptionUpdate(levels[i].levelComponent[x].ZombieToKill, levels[i].levelComponent[x].TimeLimit);
                        LevelDetail.MissionRewardLbl.text = "Reward : " + levels[i].levelComponent[x].MissionReward.ToString();
                        LevelDetail.MissionButton[x].defaultColor = Color.black;
                        LevelDetail.MissionButton[x].isEnabled = true;
                        SelectedMissionID = x;
                        PlayerPrefs.SetInt("SelectedMissionID", SelectedMissionID);
                        PlayerPrefs.SetString("SelectedMissionString", levels[i].levelComponent[x].MissionName);
                        // Stored as a float, although the mission keeps its time limit as an int.
                        float timelimit = levels[i].levelComponent[x].TimeLimit;
                        PlayerPrefs.SetFloat("SelectedMissionTime", timelimit);

                        PlayerPrefs.SetInt("SelectedMissionReward", levels[i].levelComponent[x].MissionReward);


                        if (levels[i].levelComponent[x].DikejarZombie)
                        {
                            PlayerPrefs.SetString("DikejarZombie", "true");
                        }
                        else
                        {
                            PlayerPrefs.SetString("DikejarZombie", "false");
                        }


                    }

                    //Update already Played Mission
                    if (levels[i].levelComponent[x].isAlreadyPlayed)
                    {
                        LevelDetail.MissionButton[x].defaultColor = Color.magenta;
                        LevelDetail.MissionButton[x].isEnabled = true;

                    }

                    //Update deactive Mission
                    if (levels[i].levelComponent[x].isDeactive)
                    {
                        LevelDetail.MissionButton[x].isEnabled = false;
                    }




                }

                // With no active mission, the panel falls back to the mission at
                // lastDistrikOpenMission-1; e.g. a count of 2 selects index 1.
                if (!levels[i].distrikActiveMission)
                {
                    LevelDetail.MissionTitleLbl.text = levels[i].levelComponent[levels[i].lastDistrikOpenMission-1].MissionName;
                    LevelDetail.MissionDescLbl.text = MissionDescriptionUpdate(levels[i].levelComponent[levels[i].lastDistrikOpenMission-1].ZombieToKill, levels[i].levelComponent[levels[i].lastDistrikOpenMission-1].TimeLimit);
                    LevelDetail.MissionRewardLbl.text = "Reward : " + levels[i].levelComponent[levels[i].lastDistrikOpenMission-1].MissionReward.ToString();
                    LevelDetail.MissionButton[levels[i].lastDistrikOpenMission-1].defaultColor = Color.black;
                    LevelDetail.MissionButton[levels[i].lastDistrikOpenMission-1].isEnabled = true;
                    SelectedMissionID = levels[i].lastDistrikOpenMission-1;
                    PlayerPrefs.SetInt("SelectedMissionID", SelectedMissionID);
                    PlayerPrefs.SetString("SelectedMissionString", levels[i].levelComponent[levels[i].lastDistrikOpenMission-1].MissionName);
                    float timelimit = levels[i].levelComponent[levels[i].lastDistrikOpenMission-1].TimeLimit;
                    PlayerPrefs.SetFloat("SelectedMissionTime", timelimit);
                    PlayerPrefs.SetInt("SelectedMissionReward", levels[i].levelComponent[levels[i].lastDistrikOpenMission-1].MissionReward);

                    if (levels[i].levelComponent[levels[i].lastDistrikOpenMission-1].DikejarZombie)
                    {
                        PlayerPrefs.SetString("DikejarZombie", "true");
                    }
                    else
                    {
                        PlayerPrefs.SetString("DikejarZombie", "false");
                    }


                }

                // Remembered so that MissionChange and LoadScene act on this district.
                OpenedSceneID = i;
            }


        }


    }

    public void MissionChange(string MissionID)
    {


        // The button passes the mission index as text; Int32.Parse throws FormatException on
        // non-numeric input.
        int ID = System.Int32.Parse(MissionID);
        Debug.Log(ID);
        SelectedMissionID = ID;
        PlayerPrefs.SetInt("SelectedMissionID", SelectedMissionID);
        // Writes the same keys as LevelDetailUpdate but leaves the button colours as they are.
        PlayerPrefs.SetString("SelectedMissionString", levels[OpenedSceneID].levelComponent[ID].MissionName);
        float timelimit = levels[OpenedSceneID].levelComponent[ID].TimeLimit;
        PlayerPrefs.SetFloat("SelectedMissionTime", timelimit);

        PlayerPrefs.SetInt("SelectedMissionReward", levels[OpenedSceneID].levelComponent[ID].MissionReward);
        

        LevelDetail.LevelTitleLbl.text = levels[OpenedSceneID].LocationName;
        LevelDetail.LevelSS.sprite2D = levels[OpenedSceneID].SceneSS;
        LevelDetail.MissionTitleLbl.text = levels[OpenedSceneID].levelComponent[ID].MissionName;
        LevelDetail.MissionDescLbl.text = MissionDescriptionUpdate(levels[OpenedSceneID].levelComponent[ID].ZombieToKill, levels[OpenedSceneID].levelComponent[ID].TimeLimit);
        LevelDetail.MissionRewardLbl.text = "Reward : " + levels[OpenedSceneID].levelComponent[ID].MissionReward.ToString();

        if (levels[OpenedSceneID].levelComponent[ID].DikejarZombie)
        {
            PlayerPrefs.SetString("DikejarZombie", "true");
        }
        else
        {
            PlayerPrefs.SetString("DikejarZombie", "false");
        }

    }

    /// <summary>
    /// Saves both names to PlayerPrefs and then refreshes the menu sprite for the weapon.
    /// </summary>
    public void ChangeWeapon(string WeaponName, string WeaponAmmoName) 
    {
        SelectedWeapon = WeaponName;
        SelectedAmmo = WeaponAmmoName;
        PlayerPrefs.SetString("SelectedWeapon", SelectedWeapon);
        PlayerPrefs.SetString("SelectedWeaponAmmo", WeaponAmmoName);

       
        ChangeWeaponImage(WeaponName);
    }

    public void ChangeWeaponImage(string WeaponName)
    {
        // A linear search; a name not in the table leaves the sprite and SelectedWeapon unchanged,
        // and with duplicates the last match wins.
        for (int i = 0; i < Weapons.weaponItems.Length; i++)
        {
            if (Weapons.weaponItems[i].WeaponName == WeaponName)
            {
                Weapons.WeaponSprite.sprite2D = Weapons.weaponItems[i].WeaponImage;
                Weapons.SelectedWeapon = Weapons.weaponItems[i].WeaponName;
            }
        }
    }

    public void LoadScene()
    {
        // LoadingScreens reads SceneToLoad and loads that scene asynchronously from the
        // LoadingScreen scene.
        PlayerPrefs.SetString("SceneToLoad", levels[OpenedSceneID].SceneName);
        Application.LoadLevel("LoadingScreen");
    }

    public void UpdatesCoins()
    {
        // A first run gets 5000 coins, saved so that later runs read the stored balance.
        if (PlayerPrefs.HasKey("Coins"))
        {
            ShopS.coins = PlayerPrefs.GetInt("Coins");
        }
        else
        {
            PlayerPrefs.SetInt("Coins", 5000);
            ShopS.coins = PlayerPrefs.GetInt("Coins");
        }
    }

    public string MissionDescriptionUpdate(int zombie, int time)
    {
        
        // For example, zombie 10 and time 60 give a two-line text ending "Kill 10 Zombies in 60
        // Seconds to complete this mission".
        return "Mission Objective : " + "\nKill " + zombie.ToString() + " Zombies in " + time.ToString() + " Seconds to complete this mission";
    }
}
