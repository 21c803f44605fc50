/*
 * Checks saved kill and headshot totals against three achievement tables once, when the component
 * starts, and grants each reached achievement that is not yet recorded. The totals come from
 * PlayerPrefs keys that HeadShootHandler writes during play. Unlocked names are kept in one
 * '#'-delimited string under "AchievementRecord". Each grant updates that record, shows the unlock
 * panel with its reward, passes the raised coin value to the shop through LevelM, and reports the
 * name to the game service. The global, headshot and district tables are processed in that order.
 */
using UnityEngine;

[System.Serializable]
public class DistrikAchievementDetails
{
    public AchievementDetails[] achievementDetails;
}
[System.Serializable]
public class AchievementDetails
{
    public string AchievementName; 
    public int AchievementRequirement;
    public int AchievementReward;
}
public class AchievementController : MonoBehaviour {


    public LevelManager LevelM;
    /// <summary>
    /// Entry i is tested against DistrikZombieKilled[i], which has ten slots, so this table can
    /// hold at most ten groups.
    /// </summary>
    public DistrikAchievementDetails[] distrikAchievement;
    public AchievementDetails[] globalAchievement;
    public AchievementDetails[] headshotAchievement;
    

    public UILabel AchievementUnlockLbl;
    public UILabel AchievementRewardLbl;
    public GameObject AchievementUnlock;

    public int HeadshotCount;
    public int GlobalZombieKilled;
    public int[] DistrikZombieKilled;

    /// <summary>
    /// Unlock record in the form "#Name1#Name2#"; the leading '#' lets every name be matched with
    /// '#' on both sides.
    /// </summary>
    private string UdahUnlock;

    void Start()
    {
        // GetString yields an empty string for a missing key; seeding "#" makes the first unlock
        // produce "#Name#".
        UdahUnlock = PlayerPrefs.GetString("AchievementRecord");
        if (UdahUnlock == string.Empty)
            UdahUnlock = "#";
        Debug.Log("Udah Unlock : " + UdahUnlock);
        HeadshotCount = PlayerPrefs.GetInt("HeadShotCount");
        // The keys follow HeadShootHandler's pattern of scene name + "ZombieKilled", so slot 0
        // reads the level named "Scene 1" and slot 9 reads "Scene 10"; a missing key reads as 0.
        DistrikZombieKilled = new int[10];
        GlobalZombieKilled = PlayerPrefs.GetInt("GlobalZombieKilled");
        DistrikZombieKilled[0] = PlayerPrefs.GetInt("Scene 1ZombieKilled");
        DistrikZombieKilled[1] = PlayerPrefs.GetInt("Scene 2ZombieKilled");
        DistrikZombieKilled[2] = PlayerPrefs.GetInt("Scene 3ZombieKilled");
        DistrikZombieKilled[3] = PlayerPrefs.GetInt("Scene 4ZombieKilled");
        DistrikZombieKilled[4] = PlayerPrefs.GetInt("Scene 5ZombieKilled");
        DistrikZombieKilled[5] = PlayerPrefs.GetInt("Scene 6ZombieKilled");
        DistrikZombieKilled[6] = PlayerPrefs.GetInt("Scene 7ZombieKilled");
        DistrikZombieKilled[7] = PlayerPrefs.GetInt("Scene 8ZombieKilled");
        DistrikZombieKilled[8] = PlayerPrefs.GetInt("Scene 9ZombieKilled");
        DistrikZombieKilled[9] = PlayerPrefs.GetInt("Scene 10ZombieKilled");

        //=============================================================================

        for (int i = 0; i < globalAchievement.Length; i++)
        {
            // The comparison is >=, so a tier with requirement 50 unlocks at exactly 50, and every
            // lower tier that is also met unlocks in the same pass.
            if (GlobalZombieKilled >= globalAchievement[i].AchievementRequirement)
            {
                Debug.Log("masukAchievement");
                // A name counts as unlocked if it stands whole, between two '#', in the record.
                // Each name is therefore rewarded at most once across sessions.
                if (UdahUnlock.Contains("#" + globalAchievement[i].AchievementName + "#") == false)
                {
                    // The record is written back after each addition; for example, "#" plus
                    // "Kill10" gives "#Kill10#".
                    UdahUnlock += globalAchievement[i].AchievementName + "#";
                    PlayerPrefs.SetString("AchievementRecord" , UdahUnlock);
                    // Each unlock overwrites both labels, so when several unlock in one pass, the
                    // panel shows the last one processed.
                    AchievementUnlockLbl.text = "You Unlocked " + globalAchievement[i].AchievementName;
                    AchievementRewardLbl.text = "Reward : " + globalAchievement[i].AchievementReward;
                    AchievementUnlock.SetActive(true);
                    Animator Anim = AchievementUnlock.GetComponent<Animator>();
                    ActiveAnimation.Play(Anim, "In", AnimationOrTween.Direction.Forward, AnimationOrTween.EnableCondition.DoNothing, AnimationOrTween.DisableCondition.DoNotDisable);
                    // The reward is added to the stored "Coins" value, and the sum goes to the
                    // shop's setCoins: 500 coins and a reward of 100 pass 600.
                    int TempCoins = PlayerPrefs.GetInt("Coins");
                    TempCoins += globalAchievement[i].AchievementReward;
                    LevelM.ShopS.setCoins(TempCoins);
                    SA_Singleton<UM_GameServiceManager>.instance.UnlockAchievement(globalAchievement[i].AchievementName);
                }
            }
        }

        for (int j = 0; j < headshotAchievement.Length; j++)
        {
            if (HeadshotCount >= headshotAchievement[j].AchievementRequirement)
                if (UdahUnlock.Contains("#" + headshotAchievement[j].AchievementName + "#") == false)
                {
                    UdahUnlock += headshotAchievement[j].AchievementName + "#";
                    PlayerPrefs.SetString("AchievementRecord", UdahUnlock);
                    AchievementUnlockLbl.text = "You Unlocked " + headshotAchievement[j].AchievementName;
                    AchievementRewardLbl.text = "Reward : " + headshotAchievement[j].AchievementReward;
                    AchievementUnlock.SetActive(true);
                    Animator Anim = AchievementUnlock.GetComponent<Animator>();
                    ActiveAnimation.Play(Anim, "In", AnimationOrTween.Direction.Forward, AnimationOrTween.EnableCondition.DoNothing, AnimationOrTween.DisableCondition.DoNotDisable);
                    int TempCoins = PlayerPrefs.GetInt("Coins");
                    TempCoins += headshotAchievement[j].AchievementReward;
                    LevelM.ShopS.setCoins(TempCoins);
                    SA_Singleton<UM_GameServiceManager>.instance.UnlockAchievement(headshotAchievement[j].AchievementName);
                }
        }

        for (int i = 0; i < distrikAchievement.Length; i++)
        {
            for (int j = 0; j < distrikAchievement[i].achievementDetails.Length; j++)
            {
                // Each tier of district i is tested against that district's own kill count.
                if (DistrikZombieKilled[i] >= distrikAchievement[i].achievementDetails[j].AchievementRequirement)
                    if (UdahUnlock.Contains("#" + distrikAchievement[i].achievementDetails[j].AchievementName + "#") == false)
                    {
                        UdahUnlock += distrikAchievement[i].achievementDetails[j].AchievementName + "#";
                        PlayerPrefs.SetString("AchievementRecord", UdahUnlock);
                        AchievementUnlockLbl.text = "You Unlocked " + distrikAchievement[i].achievementDetails[j].AchievementName;
                        AchievementRewardLbl.text = "Reward : " + distrikAchievement[i].achievementDetails[j].AchievementReward;
                        AchievementUnlock.SetActive(true);
                        Animator Anim = AchievementUnlock.GetComponent<Animator>();
                        ActiveAnimation.Play(Anim, "In", AnimationOrTween.Direction.Forward, AnimationOrTween.EnableCondition.DoNothing, AnimationOrTween.DisableCondition.DoNotDisable);
                        int TempCoins = PlayerPrefs.GetInt("Coins");
                        TempCoins += distrikAchievement[i].achievementDetails[j].AchievementReward;
                        LevelM.ShopS.setCoins(TempCoins);
                        SA_Singleton<UM_GameServiceManager>.instance.UnlockAchievement(distrikAchievement[i].achievementDetails[j].AchievementName);
                    }
            }
        }
    }

    void Update()
    {

    }

    public void ShowAchievementUI()
    {
        SA_Singleton<UM_GameServiceManager>.instance.ShowAchievementsUI();
    }


    public void UnlockAchievement()
    {
        // Reports the fixed name "Private" to the game service without touching the local record,
        // the coins or the UI.
        SA_Singleton<UM_GameServiceManager>.instance.UnlockAchievement("Private");
    }
}
