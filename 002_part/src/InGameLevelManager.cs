/*
 * Runs one mission. Awake reads the menu's mission, weapon and reward choices from PlayerPrefs.
 * Start equips the weapon, spawns the enemies and sets the timer. Update tracks the remaining
 * "Enemy" objects until none are left. A win stops time, marks the mission completed and unlocks
 * the next one, fills the win panel, saves the coins and raises the static OnWins event.
 */
using System;
using UnityEngine;


[System.Serializable]
public class MissionWinPanel
{
    public UILabel PlayerTimeLbl;
    public UILabel RewardLbl;
    public UILabel HeadshotBonusLbl;
    public UILabel TimeBonusLbl;
    public UILabel TotalRewardLbl;
}
[System.Serializable]
public class GameSpawnerDetail
{
    public Transform SpawnLocation;
    public GameObject EnemyToSpawn;
}

[System.Serializable]
public class InGameSpawner
{
    public string MissionName;
    public float MissionTime;
    public string NextMissionName;
    public GameSpawnerDetail[] SpawnerDetail;
}
[System.Serializable]
public class InGameMissionDetail
{
    public bool isNewMission;
    public bool isAlreadyCompleted;
}

[System.Serializable]
public class ZombieCounter
{
    [HideInInspector]
    public GameObject[] Zombies;
    [HideInInspector]
    public int zombieCount;
    [HideInInspector]
    public int startZombieCount;
    public UILabel ZombieCountLabel;
}
public class InGameLevelManager : MonoBehaviour
{
    public enum MissionEndStat
    {
        Win,
        Lose
    }
    public GameObject Player;
    public GameObject controlpanel;
    public GameObject PanelWin;
    public GameObject PanelLose;
    public GameObject PanelPause;
    public InGameSpawner[] GameSpawner;
    [HideInInspector]
    public startWeapon StartingWeapon;
    public ZombieCounter zombieCounter;
    public MissionWinPanel WinPanel;

    int selectedMissionID;
    string selectedMissionString;
    int selectedMissionStatus;
    string selectedWeapon;
    string selectedWeaponAmmo;
    int selectedWeaponAmmoAmount;
    string dikejarZombieStatus;
    public static bool DikejarZombie;

    Waktu waktu;
    vp_FPPlayerDamageHandler m_playerDamage;
    int PlayerHealthItemAdd;

    bool isNewMission;
    bool isAlreadyCompleted;
    int MissionReward;
    HeadShootHandler HeadShotHandler;
    float StartTime;

    int Coins;

    void Awake()
    {
        //meningambil data dari menu utama
        selectedMissionID = PlayerPrefs.GetInt("SelectedMissionID");
        selectedMissionString = PlayerPrefs.GetString("SelectedMissionString");
        // The status is stored under the mission's own name: 1 marks a new mission and 2 a
        // completed one. Any other value, including the 0 of a missing key, sets neither flag.
        selectedMissionStatus = PlayerPrefs.GetInt(selectedMissionString);
        selectedWeapon = PlayerPrefs.GetString("SelectedWeapon");
        selectedWeaponAmmo = PlayerPrefs.GetString("SelectedWeaponAmmo");
        selectedWeaponAmmoAmount = PlayerPrefs.GetInt("Bullets");
        dikejarZombieStatus = PlayerPrefs.GetString("DikejarZombie");
        MissionReward = PlayerPrefs.GetInt("SelectedMissionReward");

        Coins = PlayerPrefs.GetInt("Coins");

        Debug.Log(dikejarZombieStatus);
        //SETUP KOMPONEN YANG DIBUTUHKAN
        waktu = this.gameObject.GetComponent<Waktu>();
        HeadShotHandler = this.gameObject.GetComponent<HeadShootHandler>();

        if(selectedMissionStatus == 1)
        {
            isNewMission = true;
        }
        else if(selectedMissionStatus == 2)
        {
            isAlreadyCompleted = true;
        }
        // Only the exact string "true" sets the flag; a missing key reads as empty and leaves it
        // false.
        if(dikejarZombieStatus == "true")
        {
            DikejarZombie = true;
        }
        else
        {
            DikejarZombie = false;
        }
        StartingWeapon = Player.GetComponent<startWeapon>();
    }

    void Start()
    {
        StartCoroutine(StartingWeapon.startingWeapon(selectedWeapon, selectedWeaponAmmo, selectedWeaponAmmoAmount));
        // The timer is assigned inside the loop, so a mission with no spawner entries leaves it as
        // it was.
        for (int i = 0; i < GameSpawner[selectedMissionID].SpawnerDetail.Length; i++)
        {
            Instantiate(GameSpawner[selectedMissionID].SpawnerDetail[i].EnemyToSpawn,GameSpawner[selectedMissionID].SpawnerDetail[i].SpawnLocation.position,Quaternion.identity);
            waktu.time = GameSpawner[selectedMissionID].MissionTime;
           
        }
        // The count is taken right after spawning and also includes any objects that were already
        // tagged "Enemy" in the scene.
        zombieCounter.Zombies = GameObject.FindGameObjectsWithTag("Enemy");
        zombieCounter.startZombieCount = zombieCounter.Zombies.Length;
        StartTime = waktu.time;
    }

    void Update()
    {
        zombieCounter.Zombies = GameObject.FindGameObjectsWithTag("Enemy");
        zombieCounter.zombieCount = zombieCounter.Zombies.Length;
        zombieCounter.ZombieCountLabel.text = "Zombie Left : " + zombieCounter.zombieCount + " / " + zombieCounter.startZombieCount;
        // The mission is won once no object tagged "Enemy" is left, whether it was killed or
        // removed any other way, and only while the game has not ended: Update keeps running at
        // time scale 0, and the win is handled once.
        if (zombieCounter.zombieCount == 0 && sniper.isGameEnds == false)
        {
            sniper.isGameEnds = true;
            controlpanel.SetActive(false);
            PanelWin.SetActive(true);
            Time.timeScale = 0;
            GameEnds(MissionEndStat.Win);
            if (OnWins != null)
            {
                OnWins();
            }
        }
    }

    public void GameEnds(MissionEndStat Stats)
    {
        // Only a win has an effect. For example, a new mission "M1" with NextMissionName "M2"
        // stores M1 = 2 and M2 = 1, so the next Awake reads M1 as completed and M2 as new.
        if(Stats== MissionEndStat.Win)
        {
            if (isNewMission)
            {
                Debug.Log("Masuk Win");
                selectedMissionStatus = 2;
                PlayerPrefs.SetInt(selectedMissionString, selectedMissionStatus);
                PlayerPrefs.SetInt(GameSpawner[selectedMissionID].NextMissionName, 1);
             
            }
            UpdateWinPanel();
        }
    }

    void PlayerHealthItemHandler()
    {
        m_playerDamage = Player.GetComponent<vp_FPPlayerDamageHandler>();
        PlayerHealthItemAdd = PlayerPrefs.GetInt("PlayerHealthItemAdd");
        if(PlayerHealthItemAdd == 1)
        {

        }
    }

    public void RestartMission()
    {
        // Time.timeScale is global and survives a scene load, so it is reset after a win or pause
        // set it to 0.
        Time.timeScale = 1;
        Application.LoadLevel(Application.loadedLevel);
    }
    public void Continue()
    {
        Time.timeScale = 1;
        Application.LoadLevel("MainMenu");
    }
    public void PausesGame()
    {
        Time.timeScale = 0;
        controlpanel.SetActive(false);
        PanelPause.SetActive(true);
    }
    //CALLED WHEN THE GAME ENDS
    public static event OnWin OnWins;
    public delegate void OnWin();


    //CALLED WHEN THE GAME ENDS
    public void UpdateWinPanel()
    {
        
        // Elapsed time is StartTime minus the timer's end value: with 300 and 125, the 175 seconds
        // show as 02:55.
        int minutes = Mathf.RoundToInt(StartTime - waktu.time) / 60;
        int seconds = Mathf.RoundToInt(StartTime - waktu.time) % 60;
        WinPanel.PlayerTimeLbl.text = string.Format("{0:00}:{1:00}", minutes , seconds);
        WinPanel.RewardLbl.text = "Mission Reward  : " + MissionReward;
        // Each headshot is worth 20, and the time bonus is the rounded end timer: reward 100, 3
        // headshots and a timer of 125 give 285.
        var headshotbonus = HeadShotHandler.MissionHeadShotCount * 20;
        WinPanel.HeadshotBonusLbl.text = "Headshot Bonus : " + headshotbonus;
        var timebonus = Mathf.RoundToInt(waktu.time);
        WinPanel.TimeBonusLbl.text = "Time Bonus          : " + timebonus;
        var totalreward = MissionReward + headshotbonus + timebonus;
        WinPanel.TotalRewardLbl.text = "Total Reward       : " + totalreward;
        // Adds to the balance read in Awake, not a fresh read.
        var finalcoins = Coins + totalreward;
        PlayerPrefs.SetInt("Coins",finalcoins);

        Debug.LogWarning("++++++++++++++ end +++++++++++++++++++");
        // Needs an object named "AdManager" with MyAdsManager; without it, this line throws after
        // the coins are saved.
        GameObject.Find("AdManager").GetComponent<MyAdsManager>().ShowAdmob();
    }
}
