/*
 * Keeps the main menu's coin and bullet labels current and swaps panels for UI buttons, reading
 * coins from the ShopSystem that LevelManager holds.
 */
using UnityEngine;

public class MainMenuControl : MonoBehaviour
{
    [HideInInspector]
    public LevelManager LevelM;
    public UILabel CoinsLbl;
    public UILabel BulletLbl;
    public UILabel BuySuccessDialogLbl;
    public UILabel EquipedLbl;
    public GameObject BuyWithDialog;
    public GameObject NotEnoughMoney;
    public GameObject BuySuccess;
    public GameObject Equiped;
    // Use this for initialization
    void Start()
    {
        // LevelManager must sit on the same GameObject; its Awake has already set ShopS by the
        // time this Start runs.
        LevelM = gameObject.GetComponent<LevelManager>();
        UpdateCoins();
        UpdateBullet();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ShowHide(GameObject ObjectToHide, GameObject ObjectToShow)
    {
        ObjectToHide.SetActive(false);
        ObjectToShow.SetActive(true);
    }


    public void UpdateCoins()
    {
        Debug.Log(LevelM.ShopS.coins);
        CoinsLbl.text = LevelM.ShopS.coins.ToString();
    }

    public void UpdateBullet()
    {
        int bullets = 0;
        // A first run seeds 120 bullets and saves them, so the label and later reads agree.
        if (PlayerPrefs.HasKey("Bullets"))
        {
            bullets = PlayerPrefs.GetInt("Bullets");
        }
        else
        {
            bullets = 120;
            PlayerPrefs.SetInt("Bullets", bullets);
        }

        BulletLbl.text = bullets.ToString();
    }
}
