/*
 * Counts kills and headshots as the static hit events fire, keeping lifetime, per-level and
 * per-mission totals. Start subscribes to the events and loads or creates each saved counter, and
 * OnDisable unsubscribes. Each counted hit saves the new totals to PlayerPrefs and submits them to
 * the game service leaderboards. A headshot opens a two-second window, through IsHeadshot and
 * HeadShootShow, in which body hits are ignored, so one kill is not counted twice.
 */
using UnityEngine;
using System.Collections;

public class HeadShootHandler : MonoBehaviour {

	public GameObject HeadShootItem;
	public int HeadShotCount;
	public int DistrikHeadshotCount;
	/// <summary>
	/// This total is not saved: it counts only headshots since this object started, and
	/// InGameLevelManager turns it into the win bonus.
	/// </summary>
	public int MissionHeadShotCount;
	public AudioClip HeadShotClip;
	public AudioClip BodyHitClip;
	int ZombieKilled;
	int DistrikZombieKilled;

	bool IsHeadshot;

	void Start()
	{
		Hit_Head.HeadShoot += OnHeadShoot;
		Hit_Body.BodyHit += OnBodyHit;
		if(PlayerPrefs.HasKey("HeadShotCount"))
        {
			HeadShotCount = PlayerPrefs.GetInt("HeadShotCount");
		}
		else
        {
			HeadShotCount = 0;
			PlayerPrefs.SetInt("HeadShotCount", HeadShotCount);
		}
		if(PlayerPrefs.HasKey("GlobalZombieKilled"))
        {
			ZombieKilled = PlayerPrefs.GetInt("GlobalZombieKilled");
		}
		else
        {
			ZombieKilled = 0;
			PlayerPrefs.SetInt("GlobalZombieKilled",ZombieKilled);
		}
		// Per-level keys are built from the loaded scene name, so each level keeps its own kill
		// and headshot totals.
		if(PlayerPrefs.HasKey(Application.loadedLevelName+ "ZombieKilled"))
        {
			DistrikZombieKilled = PlayerPrefs.GetInt(Application.loadedLevelName + "ZombieKilled");
		}
		else
        {
			DistrikZombieKilled = 0;
			PlayerPrefs.SetInt(Application.loadedLevelName + "ZombieKilled",DistrikZombieKilled);
		}

		if(PlayerPrefs.HasKey(Application.loadedLevelName + "HeadShotCount"))
        {
			DistrikHeadshotCount = PlayerPrefs.GetInt(Application.loadedLevelName + "HeadShotCount");
		}
		else
        {
			DistrikHeadshotCount = 0;
			PlayerPrefs.SetInt(Application.loadedLevelName + "HeadShotCount",DistrikHeadshotCount);
		}
	}

	void OnDisable()
    {
		Hit_Head.HeadShoot -= OnHeadShoot;
		Hit_Body.BodyHit -= OnBodyHit;
	}
	
	void Update () {
	
	}

	public void OnHeadShoot()
    {
		IsHeadshot = true;
		audio.PlayOneShot(HeadShotClip);
		Debug.Log("headshoot");
		StartCoroutine(HeadShootShow());
		// A headshot counts as both a headshot and a kill, so it raises all five counters.
		HeadShotCount++;
		MissionHeadShotCount++;
		DistrikHeadshotCount++;
		ZombieKilled++;
		DistrikZombieKilled++;
		PlayerPrefs.SetInt("GlobalZombieKilled" , ZombieKilled);
		PlayerPrefs.SetInt(Application.loadedLevelName + "ZombieKilled" , DistrikZombieKilled);
		PlayerPrefs.SetInt("HeadShotCount",HeadShotCount);
		PlayerPrefs.SetInt(Application.loadedLevelName + "HeadShotCount",DistrikHeadshotCount);
		SA_Singleton<UM_GameServiceManager>.instance.SubmitScore("Global Zombie Hunter Ranking", ZombieKilled);
		SA_Singleton<UM_GameServiceManager>.instance.SubmitScore("Global Headshot Rankingg", HeadShotCount);
	}
	public void OnBodyHit()
    {
		Debug.Log("bodyhit");
		// Skipped while a headshot's two-second window is open.
		if(!IsHeadshot)
        {
			audio.PlayOneShot(BodyHitClip);
			ZombieKilled++;
			DistrikZombieKilled++;
			PlayerPrefs.SetInt("GlobalZombieKilled" , ZombieKilled);
			PlayerPrefs.SetInt(Application.loadedLevelName + "ZombieKilled" , DistrikZombieKilled);
			SA_Singleton<UM_GameServiceManager>.instance.SubmitScore("Global Zombie Hunter Ranking", ZombieKilled);
        }
	}
	
	public IEnumerator HeadShootShow()
    {
		HeadShootItem.SetActive(true);
		yield return new WaitForSeconds(2);
		HeadShootItem.SetActive(false);
		IsHeadshot = false;
	}
}
