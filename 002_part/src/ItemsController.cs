/*
 * Runs a pre-play panel where the player picks which owned consumables to spend before the level
 * starts: shoes, health, radar and armor. Awake loads each item count from PlayerPrefs and caches
 * the player's controller, damage handler, camera and sniper. Start pauses play, fills the panel
 * through the equipItemStart coroutine and collects the Enemy-tagged objects. Toggle callbacks set
 * the per-item using flags through EquipItemtoggle, and continues() spends one of each chosen
 * item, applies its effect, saves the new counts and resumes time. ZoomChange is separate and
 * cycles the sniper zoom.
 */
using UnityEngine;
using System.Collections;

public class ItemsController : MonoBehaviour
{
    public GameObject Player;
    public GameObject ItemEquipPanel;
    public RadarSystem Radar;
    public UIButton ShoesSwitch;
    public UIButton HealthSwitch;
    public UIButton RadarSwitch;
    public UIButton ArmorSwitch;
    public UILabel ShoeAmountLbl;
    public UILabel HealthAmountLbl;
    public UILabel RadarAmountLbl;
    public UILabel ArmorAmountlbl;
    public int ShoeAmount;
    public int HealthAmount;
    public int RadarAmount;
    public int ArmorAmount;

    /// <summary>
    /// equipItemStart clears these for any item whose count is below one, and EquipItemtoggle then
    /// ignores that item's toggle.
    /// </summary>
    private bool IsHaveShoes = true;
    private bool IsHaveHealth = true;
    private bool IsHaveRadar = true;
    private bool IsHaveArmor = true;

    /// <summary>
    /// EquipItemtoggle sets these from the toggle state and continues() reads them once; all start
    /// false, so nothing is spent unless a toggle is turned on.
    /// </summary>
    private bool IsWearingShoes = false;
    private bool IsUsingHealth = false;
    private bool IsUsingRadar = false;
    private bool IsUsingArmor = false;

    private vp_FPController Control;
    private vp_FPPlayerDamageHandler DamageHandler;
    /// <summary>
    /// Filled once in Start; ZombieEnemy is sized to match, but its entries are only filled in
    /// continues() when armor is used.
    /// </summary>
    private GameObject[] Zombies;
    private Enemy[] ZombieEnemy;
    protected vp_FPCamera m_camera = null; 
    private sniper m_sniper;
	

    private float ZoomFov;
	
	void Awake()
	{
        Control = Player.GetComponent<vp_FPController>();
        DamageHandler = Player.GetComponent<vp_FPPlayerDamageHandler>();
        // A missing key reads as 0, which equipItemStart treats as not owned.
        ShoeAmount = PlayerPrefs.GetInt("Shoeses");
        HealthAmount = PlayerPrefs.GetInt("Healths");
        RadarAmount = PlayerPrefs.GetInt("Radars");
        ArmorAmount = PlayerPrefs.GetInt("Armors");
        m_camera = FindObjectOfType(typeof(vp_FPCamera)) as vp_FPCamera;
        m_sniper = FindObjectOfType(typeof(sniper)) as sniper;
        // Seeds the zoom cycle with the sniper's current setting, so ZoomChange writes that value
        // back when no case matches.
        ZoomFov = m_sniper.FieldOfViewSetting;
	}
    // Use this for initialization
    void Start()
    {
       
        StartCoroutine(equipItemStart());
        Zombies = GameObject.FindGameObjectsWithTag("Enemy");
        ZombieEnemy = new Enemy[Zombies.Length];
        // Keeps the game paused while the panel is up; continues() is what unpauses it.
        vp_TimeUtility.Paused = true;
    }

    void Update()
    {
        Debug.Log(Time.timeScale);
    }

    public void continues()
    {
        if (IsWearingShoes)
        {
            Control.SetState("HaveShoes", true, false, false);
            // Each spent item lowers its count by one and writes it straight back to PlayerPrefs,
            // so the next Awake sees the reduced stock.
            ShoeAmount--;
            PlayerPrefs.SetInt("Shoeses", ShoeAmount);
        }

        if (IsUsingHealth)
        {
            HealthAmount--;
            PlayerPrefs.SetInt("Healths", HealthAmount);
            // Raises the health cap by 0.5 and refills to it; e.g. MaxHealth 1 becomes 1.5, with
            // CurrentHealth also 1.5.
            DamageHandler.MaxHealth = DamageHandler.MaxHealth + .5f;
            DamageHandler.CurrentHealth = DamageHandler.MaxHealth;
        }

        if (IsUsingRadar)
        {
            RadarAmount--;
            PlayerPrefs.SetInt("Radars", RadarAmount);
            Radar.Show = true;
        }
        
        if (IsUsingArmor)
        {
            ArmorAmount--;
            PlayerPrefs.SetInt("Armors", ArmorAmount);
            // Covers only the enemies found in Start; each one's Enemy component is cached and its
            // Damage set to 0.05.
            for (int i = 0; i < ZombieEnemy.Length; i++)
            {
                ZombieEnemy[i] = Zombies[i].GetComponent<Enemy>();
                ZombieEnemy[i].Damage = .05f;
            }
        }
        // Resumes both the vp_TimeUtility flag and Unity's timeScale before hiding the panel.
        vp_TimeUtility.Paused = false;
        Time.timeScale = 1;
        ItemEquipPanel.SetActive(false);
    }

    IEnumerator equipItemStart()
    {
        ShoeAmountLbl.text = ShoeAmount.ToString();
        HealthAmountLbl.text = HealthAmount.ToString();
        RadarAmountLbl.text = RadarAmount.ToString();
        ArmorAmountlbl.text = ArmorAmount.ToString();
        ShoesSwitch.GetComponent<UIToggle>().value = false;
        HealthSwitch.GetComponent<UIToggle>().value = false;
        RadarSwitch.GetComponent<UIToggle>().value = false;
        ArmorSwitch.GetComponent<UIToggle>().value = false;
        // Waits one frame, so the toggles are first shown switched off and only afterwards
        // disabled for items with no stock.
        yield return null;
        // A count of 0 or below disables that toggle component and marks the item as not owned, so
        // EquipItemtoggle will not set its using flag.
        if (ShoeAmount < 1)
        {
            IsHaveShoes = false;
            UIToggle shoeToggle = ShoesSwitch.GetComponent<UIToggle>();
            shoeToggle.enabled = false;
        }

        if (HealthAmount < 1)
        {
            IsHaveHealth = false;
            UIToggle healthToggle = HealthSwitch.GetComponent<UIToggle>();
            healthToggle.enabled = false;
        }

        if (RadarAmount < 1)
        {
            IsHaveRadar = false;
            UIToggle radarToggle = RadarSwitch.GetComponent<UIToggle>();
            radarToggle.enabled = false;
        }

        if (ArmorAmount < 1)
        {
            IsHaveArmor = false;
            UIToggle armorToggle = ArmorSwitch.GetComponent<UIToggle>();
            armorToggle.enabled = false;
        }
    }

    public void EquipItemtoggle(GameObject Item)
    {
        // Dispatches on the GameObject's name, so the switch objects must be named exactly
        // ShoeSwitch, HealthSwitch, RadarSwitch and ArmorSwitch; any other name does nothing. The
        // using flag mirrors the toggle's current value, so switching a toggle off again clears
        // that choice before continues() runs.
        UIToggle eqItemSwitch = Item.GetComponent<UIToggle>();
        if (Item.transform.name == "ShoeSwitch")
        {
            Debug.Log("Masuk Shoe Switch");
            if (IsHaveShoes)
            {
                if (eqItemSwitch.value) 
                    IsWearingShoes = true;
                else 
                    IsWearingShoes = false;
            }
            else
            {
                Debug.Log("You don't have Shoes");
            }

        }
        else if (Item.transform.name == "HealthSwitch")
        {
            Debug.Log("Masuk Health Switch");
            if (IsHaveHealth)
            {
                if(eqItemSwitch.value)
                    IsUsingHealth = true;
                else
                    IsUsingHealth = false;
            }
            else
            {
                Debug.Log("You don't have Health");
            }

        }
        else if (Item.transform.name == "RadarSwitch")
        {
            if (IsHaveRadar)
            {
                if(eqItemSwitch.value)
                    IsUsingRadar = true;
                else
                    IsUsingRadar = false;

            }
            else
            {
                Debug.Log("You don't have Radar");
            }
        }
        else if (Item.transform.name == "ArmorSwitch")
        {
            if (IsHaveArmor)
            {
                if(eqItemSwitch.value) 
                    IsUsingArmor = true;
                else
                    IsUsingArmor = false;
            }
            else
            {
                Debug.Log("You don't have Armor");
            }
        }
    }


	/// <summary>
	/// Cycles the zoom 9 → 7 → 5 → 9 based on the camera's current FOV; any other FOV leaves
	/// ZoomFov unchanged. ZoomFov becomes the sniper's FieldOfViewSetting, the view used while zoomed.
	/// </summary>
	public void ZoomChange()
	{
       
		if(m_camera.RenderingFieldOfView == 9)
        {
            Debug.Log("Masuk FOV");
           ZoomFov = 7;
	    }
		else if(m_camera.RenderingFieldOfView == 7)
        {
		   ZoomFov = 5;
		}
		else if(m_camera.RenderingFieldOfView == 5)
        {
		   ZoomFov = 9;
		}
		// When no branch matched, this writes back the last ZoomFov, which starts as the value
		// read in Awake.
		m_sniper.FieldOfViewSetting = ZoomFov;
	
       
	}
}
