/*
 * Runs a weapon shop screen in Unity. Awake looks up the shop's buttons, the score text and two
 * popup panels by object name, and Start hides both panels. Each frame, Update shows the balance
 * stored under the "Score" PlayerPrefs key and locks the buy button of each of the five weapons
 * whose PlayerPrefs flag equals 1. The buy methods take a fixed price from that balance and set
 * the flag, or open the warning panel when the balance is too low. The Selected methods fill six
 * stat sliders and recolor the weapon buttons, and Back and ProceedNext step one scene down or up
 * the build order.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GunStore : MonoBehaviour {


    /// <summary>
    /// Stat bars set by the Selected methods and assigned in the Inspector, not found in Awake. A
    /// Slider clamps value to its min and max, so values such as 100 only show in full if the
    /// slider's range allows them.
    /// </summary>
    public Slider Accuracy;
    public Slider Damege;
    public Slider FireRate;
    public Slider ClipSize;
    public Slider FireRange;
    public Slider ZoomRange;

    /// <summary>
    /// Buy buttons: Update replaces their child Text with "OWNED" and disables them once the
    /// matching flag is set.
    /// </summary>
    private Button statusAK47;
    private Button statusSniper;
    private Button statusMP5;
    private Button statusShotgun;
    private Button statusPistol;
    /// <summary>
    /// Weapon select buttons: their Image color marks the current choice.
    /// </summary>
    private GameObject btnAK47;
    private GameObject btnSniper;
    private GameObject btnMP5;
    private GameObject btnShotgun;
    private GameObject btnPistol;

    private Text txtScore;

    private GameObject CongraPanel;
    private GameObject WarningPanel;

    /// <summary>
    /// GameObject.Find returns only active objects, so both panels must be active when the scene
    /// loads for these lookups to succeed. Start hides them afterwards. A name that is not found
    /// makes the chained GetComponent calls throw.
    /// </summary>
    void Awake()
    {
        statusAK47 = GameObject.Find("BuyAK47").GetComponent<Button>();

        statusMP5 = GameObject.Find("BuyMP5").GetComponent<Button>();

        statusShotgun = GameObject.Find("BuyShotgun").GetComponent<Button>();

        statusSniper = GameObject.Find("BuySniper").GetComponent<Button>();

        statusPistol = GameObject.Find("BuyPistol").GetComponent<Button>();

        btnMP5 = GameObject.Find("MP5");

        btnPistol = GameObject.Find("PISTOL");

        btnShotgun = GameObject.Find("SHOTGUN");

        btnSniper = GameObject.Find("SNIPER");

        btnAK47 = GameObject.Find("AK47");

        txtScore = GameObject.Find("txtScore").GetComponent<Text>();

        CongraPanel = GameObject.Find("CongaPanel");
        WarningPanel = GameObject.Find("WarningPanel");
    }

	void Start () {
        ADManager.HideNativeBanner("Large");
        // GetFloat returns 0 when "SoundVol" was never saved, and a volume of 0 mutes all audio.
        AudioListener.volume = PlayerPrefs.GetFloat("SoundVol");

        

        
        CongraPanel.gameObject.SetActive(false);

        WarningPanel.gameObject.SetActive(false);
	}
    

	/// <summary>
	/// Ownership is polled every frame rather than applied at purchase, so a new buy shows as OWNED
	/// on the next frame. Buttons are only ever locked here, never unlocked again.
	/// </summary>
	void Update () {

        txtScore.text = "$" + PlayerPrefs.GetInt("Score");
        print(Time.timeScale);

        if(PlayerPrefs.GetInt("AK47") == 1)
        {
            statusAK47.GetComponentInChildren<Text>().text = "OWNED";
            statusAK47.interactable = false;
        }

        if (PlayerPrefs.GetInt("Sniper") == 1)
        {
            statusSniper.GetComponentInChildren<Text>().text = "OWNED";
            statusSniper.interactable = false;
        }

        if (PlayerPrefs.GetInt("MP5") == 1)
        {
            statusMP5.GetComponentInChildren<Text>().text = "OWNED";
            statusMP5.interactable = false;
        }

        if (PlayerPrefs.GetInt("Pistol") == 1)
        {
            statusPistol.GetComponentInChildren<Text>().text = "OWNED";
            statusPistol.interactable = false;
        }

        if (PlayerPrefs.GetInt("Shotgun") == 1)
        {
            statusShotgun.GetComponentInChildren<Text>().text = "OWNED";
            statusShotgun.interactable = false;
        }

        // Sets time scale back to 1 every frame, so a zero time scale does not last while this
        // component is active.
        Time.timeScale = 1;
	}

    /// <summary>
    /// Sets this choice's stat preset and turns all five weapon buttons white, so none of them
    /// stays highlighted.
    /// </summary>
    public void KNIKESelected()
    {
        
        Accuracy.value = 5;
        Damege.value = 10;
        FireRate.value = 4;
        ClipSize.value = 100;
        FireRange.value = 1;
        ZoomRange.value = 0;

       
        btnPistol.GetComponent<Image>().color = new Color32( 255, 255, 255, 255);
        btnAK47.GetComponent<Image>().color = new Color32(  255, 255, 255, 255);
        btnMP5.GetComponent<Image>().color = new Color32( 255, 255, 255, 255);
        btnShotgun.GetComponent<Image>().color = new Color32( 255, 255, 255, 255);
        btnSniper.GetComponent<Image>().color = new Color32( 255, 255, 255, 255);
    }

    public void PISTOLSelected()
    {
        Accuracy.value = 20;
        Damege.value = 35;
        FireRate.value = 10;
        ClipSize.value = 30;
        FireRange.value = 10;
        ZoomRange.value = 14;

        
        // The chosen button gets the tint (188, 120, 0) and the other four go back to opaque
        // white. Each Selected method repeats this so that only one button stays tinted.
        btnPistol.GetComponent<Image>().color = new Color32(  188, 120,  0, 255);
        btnAK47.GetComponent<Image>().color = new Color32(  255, 255, 255, 255);
        btnMP5.GetComponent<Image>().color = new Color32(  255, 255, 255, 255);
        btnShotgun.GetComponent<Image>().color = new Color32( 255, 255, 255, 255);
        btnSniper.GetComponent<Image>().color = new Color32(  255, 255, 255, 255);
    }

    public void AK47Selected()
    {
        Accuracy.value = 50;
        Damege.value = 75;
        FireRate.value = 75;
        ClipSize.value = 70;
        FireRange.value = 70;
        ZoomRange.value = 33;

        
        btnAK47.GetComponent<Image>().color = new Color32( 188, 120, 0, 255);
        btnPistol.GetComponent<Image>().color = new Color32( 255, 255, 255, 255);
        btnMP5.GetComponent<Image>().color = new Color32( 255, 255, 255, 255);
        btnShotgun.GetComponent<Image>().color = new Color32( 255, 255, 255, 255);
        btnSniper.GetComponent<Image>().color = new Color32( 255, 255, 255, 255);
    }

    public void MP5Selected()
    {
        Accuracy.value = 55;
        Damege.value = 70;
        FireRate.value = 50;
        ClipSize.value = 60;
        FireRange.value = 70;
        ZoomRange.value = 25;

       
        btnMP5.GetComponent<Image>().color = new Color32( 188, 120, 0, 255);
        btnAK47.GetComponent<Image>().color = new Color32(  255, 255, 255, 255);
        btnPistol.GetComponent<Image>().color = new Color32(  255, 255, 255, 255);
        btnShotgun.GetComponent<Image>().color = new Color32( 255, 255, 255, 255);
        btnSniper.GetComponent<Image>().color = new Color32(  255, 255, 255, 255);
    }

    public void SHOTGUNSelected()
    {
        Accuracy.value = 40;
        Damege.value = 60;
        FireRate.value = 35;
        ClipSize.value = 20;
        FireRange.value = 40;
        ZoomRange.value = 17;

        
        btnShotgun.GetComponent<Image>().color = new Color32( 188, 120, 0, 255);
        btnMP5.GetComponent<Image>().color = new Color32( 255, 255, 255, 255);
        btnAK47.GetComponent<Image>().color = new Color32( 255, 255, 255, 255);
        btnPistol.GetComponent<Image>().color = new Color32( 255, 255, 255, 255);
        btnSniper.GetComponent<Image>().color = new Color32(  255, 255, 255, 255);
    }

    public void SNIPERSelected()
    {
        Accuracy.value = 100;
        Damege.value = 100;
        FireRate.value = 1;
        ClipSize.value = 10;
        FireRange.value = 100;
        ZoomRange.value = 95;

        
        btnSniper.GetComponent<Image>().color = new Color32( 188, 120, 0, 255);
        btnShotgun.GetComponent<Image>().color = new Color32( 255, 255, 255, 255);
        btnMP5.GetComponent<Image>().color = new Color32( 255, 255, 255, 255);
        btnAK47.GetComponent<Image>().color = new Color32( 255, 255, 255, 255);
        btnPistol.GetComponent<Image>().color = new Color32( 255, 255, 255, 255);
    }


    /// <summary>
    /// Prices are: Pistol 100, AK47 800, Shotgun and MP5 1000 each, Sniper 2500. For example, a
    /// balance of 150 buys the Pistol and leaves 50, while a balance of 90 opens the warning panel
    /// showing $90. A repeat buy is blocked only by Update disabling the button.
    /// </summary>
    public void buyPistol()
    {

        if (PlayerPrefs.GetInt("Score") >= 100)
        {
            // The check and the deduction read Score separately, but nothing runs between them, so
            // a purchase here never takes the balance below zero.
            PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score") - 100);
            PlayerPrefs.SetInt("Pistol", 1);

            CongraPanel.gameObject.SetActive(true);
        }

        else
        {
            WarningPanel.gameObject.SetActive(true);

            // Find skips inactive objects, so this lookup comes after the panel is activated. The
            // order matters if the text sits inside that panel.
            GameObject.Find("txtCurrentScore").GetComponent<Text>().text = "YOU HAVE <color=red>$" + PlayerPrefs.GetInt("Score") + "</color> COINS";
        }
    }

    public void buyAK47()
    {
        
        if (PlayerPrefs.GetInt("Score") >= 800)
        {
            // Same pattern as buyPistol with a price of 800: a balance of 1000 leaves 200.
            PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score") - 800);
            PlayerPrefs.SetInt("AK47", 1);

            CongraPanel.gameObject.SetActive(true);
        }
        else
        {
            WarningPanel.gameObject.SetActive(true);

            GameObject.Find("txtCurrentScore").GetComponent<Text>().text = "YOU HAVE <color=red>$" + PlayerPrefs.GetInt("Score") + "</color> COINS";
        }
        
    }

    public void buyShotGun()
    {
        
        if (PlayerPrefs.GetInt("Score") >= 1000)
        {
            PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score") - 1000);
            PlayerPrefs.SetInt("Shotgun", 1);

            CongraPanel.gameObject.SetActive(true);
        }
        else
        {
            WarningPanel.gameObject.SetActive(true);

            GameObject.Find("txtCurrentScore").GetComponent<Text>().text = "YOU HAVE <color=red>$" + PlayerPrefs.GetInt("Score") + "</color> COINS";
        }

    }

    public void buyMP5()
    {
        
        if (PlayerPrefs.GetInt("Score") >= 1000)
        {
            PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score") - 1000);
            PlayerPrefs.SetInt("MP5", 1);

            CongraPanel.gameObject.SetActive(true);

        }
        
        else
        {
            WarningPanel.gameObject.SetActive(true);

            GameObject.Find("txtCurrentScore").GetComponent<Text>().text = "YOU HAVE <color=red>$" + PlayerPrefs.GetInt("Score") + "</color> COINS";
        }
    }

    public void buySniper()
    {

        if (PlayerPrefs.GetInt("Score") >= 2500)
        {
            // The highest price: a balance of 2499 falls through to the warning branch.
            PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score") - 2500);
            PlayerPrefs.SetInt("Sniper", 1);

            CongraPanel.gameObject.SetActive(true);

        }

        else
        {
            WarningPanel.gameObject.SetActive(true);

            GameObject.Find("txtCurrentScore").GetComponent<Text>().text = "YOU HAVE <color=red>$" + PlayerPrefs.GetInt("Score") + "</color> COINS";
        }
    }


    public void Back()
    {
        ADManager.BackPress();
        // Loads the previous scene in build order. This requires the shop to sit above build index
        // 0.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex - 1);
    }

    public void ProceedNext()
    {

        ADManager.ShowNativeBanner_Small(280, 80, 3, "Small");
        ADManager.HideNativeBanner("Medium");
        // The scene load comes last, so the ADManager calls above run while this scene is still
        // active.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }

    /// <summary>
    /// Has the same effect as CongraPanelDone, so either method can be wired to the congratulation
    /// panel's button.
    /// </summary>
    public void CongDone()
    {
        CongraPanel.gameObject.SetActive(false);
    }

    public void WarnCancel()
    {
        // Only hides the panel. The text set in the buy methods stays as it is until the next
        // failed purchase rewrites it.
        WarningPanel.gameObject.SetActive(false);
    }

    public void BuyMore()
    {

    }

    public void CongraPanelDone()
    {
        CongraPanel.gameObject.SetActive(false);
    }
}
