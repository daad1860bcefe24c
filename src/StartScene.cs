/*
 * Runs the start menu: Awake finds scene objects by name and hides the congratulation, no-ad and
 * help panels, Start seeds saved settings on first launch and applies the stored volumes, and
 * Update keeps time running, spins the skybox and shows the remove-ads button by a saved flag.
 * Public methods act on user choices: they slide panels through Animator bools, save volumes, open
 * links, share text and offer rewarded ads. Rewards are written to PlayerPrefs and announced on
 * the congratulation panel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.Advertisements;

using System;
using Heyzap;

public class StartScene : MonoBehaviour {

    GameObject buttonsBar;
    GameObject exitPanel;
    GameObject btnMusic;

    GameObject settingPanel;
    GameObject getPistol;
    GameObject getCoins;

    Slider musicSlider;
    Slider soundSlider;

    AudioSource musicSource;

    GameObject congraPanel;
    GameObject helpPanel;
    GameObject noadsLoadedPanel;

    Material skybox;

    Text message;

    string subject = "Best Action Game";
    string body = "https://play.google.com/store/apps/details?id=com.example.game";

    GameObject removeADS;

    /// <summary>
    /// GameObject.Find returns only active objects, so every lookup comes before the panels are
    /// hidden below, and any missing name leaves a null field that throws when first used.
    /// </summary>
    void Awake()
    {
        message = GameObject.Find("Message").GetComponent<Text>();
        exitPanel = GameObject.Find("ExitPanel");
        settingPanel = GameObject.Find("SettingPanel");
        buttonsBar = GameObject.Find("ButtonsBar");
        btnMusic = GameObject.Find("Music");
        musicSlider = GameObject.Find("MusicSlider").GetComponent<Slider>();
        soundSlider = GameObject.Find("SoundSlider").GetComponent<Slider>();
        musicSource = GameObject.Find("SoundManager").GetComponent<AudioSource>();
        
        

        congraPanel = GameObject.Find("CongPanel");

        helpPanel = GameObject.Find("HelpPanel");
        noadsLoadedPanel = GameObject.Find("NoADReady");
        
        getPistol = GameObject.Find("GetPistol");
        getCoins = GameObject.Find("GetCoins");
        
        congraPanel.gameObject.SetActive(false);
        noadsLoadedPanel.gameObject.SetActive(false);
        helpPanel.gameObject.SetActive(false);

        skybox = RenderSettings.skybox;

        removeADS = GameObject.Find("RemoveADS");
        
        
    }
	// Use this for initialization
	void Start () {

        ADManager.showInterstitial = false;
        // GetInt yields 0 for an absent key, so on first launch this seeds Score 500 and both
        // volumes at 1, then sets SettingFlag so later launches only apply the stored volumes.
        if (PlayerPrefs.GetInt("SettingFlag") == 0)
        {
            PlayerPrefs.SetInt("Score", 500);
            PlayerPrefs.SetFloat("MusicVol", 1f);
            PlayerPrefs.SetFloat("SoundVol", 1f);
            PlayerPrefs.SetInt("SettingFlag", 1);

            musicSource.volume = PlayerPrefs.GetFloat("MusicVol");
            AudioListener.volume = PlayerPrefs.GetFloat("SoundVol");
        }
        else
        {
            musicSource.volume = PlayerPrefs.GetFloat("MusicVol");
            AudioListener.volume = PlayerPrefs.GetFloat("SoundVol");
        }
    }
	
	// Update is called once per frame
	void Update () {

        // Reset every frame, so a time scale of 0 set elsewhere cannot freeze Time.time, the
        // skybox spin or animators here.
        Time.timeScale = 1;
        // The angle is twice the elapsed time: at Time.time 30 the skybox material's _Rotation is
        // set to 60.
        skybox.SetFloat("_Rotation", Time.time * 2);

        // Checked every frame, so the remove-ads button hides as soon as the saved RemoveADS key
        // becomes 1.
        if (PlayerPrefs.GetInt("RemoveADS") == 1)
            removeADS.gameObject.SetActive(false);
        else
            removeADS.gameObject.SetActive(true);

    }
    public void Share()
    {
        StartCoroutine(ShareAndroidText());
    }
    
    /// <summary>
    /// Panels move through each Animator's Exit bool: Quit sets it on the exit panel and buttons
    /// bar and clears it on settings; No, OK and Cancel clear it again.
    /// </summary>
    public void Quit()
    {

        ADManager.BackPress();
        exitPanel.GetComponent<Animator>().SetBool("Exit", true);
        settingPanel.GetComponent<Animator>().SetBool("Exit", false);
        buttonsBar.GetComponent<Animator>().SetBool("Exit", true);

    }
    public void Play()
    {

        SceneManager.LoadScene(2);

    }
    public void More()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
    }
    public void Rate()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game");
    }
    public void Help()
    {
        ADManager.HideBanner();
        ADManager.HideNativeBanner("Small");
        helpPanel.gameObject.SetActive(true);
    }
    public void Yes()
    {
        Application.Quit();
    }
    public void No()
    {
        exitPanel.GetComponent<Animator>().SetBool("Exit", false);
        buttonsBar.GetComponent<Animator>().SetBool("Exit", false);
    }
    /// <summary>
    /// Sliders are loaded from the saved volumes first, so the panel opens on stored values rather
    /// than on any unsaved drag.
    /// </summary>
    public void Setting()
    {
        musicSlider.value = PlayerPrefs.GetFloat("MusicVol");
        soundSlider.value = PlayerPrefs.GetFloat("SoundVol");
        settingPanel.GetComponent<Animator>().SetBool("Exit", true);
        exitPanel.GetComponent<Animator>().SetBool("Exit", false);
        buttonsBar.GetComponent<Animator>().SetBool("Exit", true);

    }
    /// <summary>
    /// Saves the slider values, then applies them; Cancel only closes panels, so volumes the
    /// sliders already applied live stay until the next Start reloads the saved ones.
    /// </summary>
    public void OK()
    {
        settingPanel.GetComponent<Animator>().SetBool("Exit", false);
        exitPanel.GetComponent<Animator>().SetBool("Exit", false);
        buttonsBar.GetComponent<Animator>().SetBool("Exit", false);

        PlayerPrefs.SetFloat("MusicVol", musicSlider.value);
        PlayerPrefs.SetFloat("SoundVol", soundSlider.value);

        musicSource.volume = PlayerPrefs.GetFloat("MusicVol");
        AudioListener.volume = PlayerPrefs.GetFloat("SoundVol");

        

        // Writes preferences to storage now instead of when the application quits.
        PlayerPrefs.Save();

    }
    public void Cancel()
    {
        settingPanel.GetComponent<Animator>().SetBool("Exit", false);
        exitPanel.GetComponent<Animator>().SetBool("Exit", false);
        buttonsBar.GetComponent<Animator>().SetBool("Exit", false);

    }
    /// <summary>
    /// Fetch requests the next incentivized ad; a ready Unity Ads rewardedVideo is preferred and
    /// rewards only through its callback, the HZIncentivizedAd fallback rewards at once, and with
    /// neither available the no-ad panel opens.
    /// </summary>
    public void GetPistol()
    {
        HZIncentivizedAd.Fetch();
        
        if (Advertisement.IsReady("rewardedVideo"))
        {
            // The delegate type picks the GetPistol(ShowResult) overload below, not this method.
            var options = new ShowOptions { resultCallback = GetPistol };
            Advertisement.Show("rewardedVideo", options);
        }
        else 
        if (HZIncentivizedAd.IsAvailable())
        {
            // The reward is granted right after Show, without waiting for how the ad ends.
            HZIncentivizedAd.Show();
            PlayerPrefs.SetInt("Pistol", 1);
            getPistol.gameObject.SetActive(false);

            congraPanel.gameObject.SetActive(true);
            congraPanel.GetComponent<Animator>().SetBool("CongraPanel", true);
            message.text = "COMMANDO, NOW YOU ARE ARMED WITH M1911 PISTOL.";
            
        }
        else
        {
            noadsLoadedPanel.gameObject.SetActive(true);
        }
    }

    
    public void Get2000Coins()
    {
        HZIncentivizedAd.Fetch();
        if (Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions { resultCallback = GetCoins };
            Advertisement.Show("rewardedVideo", options);
        }
        else
        if (HZIncentivizedAd.IsAvailable())
        {
            HZIncentivizedAd.Show();
            // Adds 2000 to the saved score, e.g. 500 becomes 2500.
            PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score") + 2000);
            getCoins.gameObject.SetActive(false);

            congraPanel.gameObject.SetActive(true);
            congraPanel.GetComponent<Animator>().SetBool("CongraPanel", true);
            message.text = "COMMANDO, YOU HAVE BEEN AWARDED WITH 2000 DOLLARS";
            
        }
        else
        {
            noadsLoadedPanel.gameObject.SetActive(true);
        }
    }
    public void OkNoADloaded()
    {
        noadsLoadedPanel.gameObject.SetActive(false);
    }
    public void GetPistolDone()
    {
        congraPanel.gameObject.SetActive(false);
    }

    /// <summary>
    /// Restores the banner ads that Help hid before closing the help panel.
    /// </summary>
    public void TutorialDone()
    {
        ADManager.ShowBanner(1);
        ADManager.ShowNativeBanner_Small(280, 80, 3, "Small");
        helpPanel.gameObject.SetActive(false);
    }
    public void PrivacyPolicy()
    {
        Application.OpenURL("https://studio.example/about/");
        
    }
    /// <summary>
    /// Applies the slider live; nothing is saved until OK.
    /// </summary>
    public void MusicVolumeChange()
    {
        
        musicSource.volume = musicSlider.value;
    }
    public void SoundVolumeChange()
    {
        
        AudioListener.volume = soundSlider.value;
    }

    // Callback from Unity Ads for getting pistol.
    void GetPistol(ShowResult result)
    {
        // Skipped or Failed results grant nothing and leave the offer button visible.
        if (result == ShowResult.Finished)
        {
            PlayerPrefs.SetInt("Pistol", 1);
            getPistol.gameObject.SetActive(false);

            congraPanel.gameObject.SetActive(true);
            congraPanel.GetComponent<Animator>().SetBool("CongraPanel", true);
            message.text = "COMMANDO, NOW YOU ARE ARMED WITH M1911 PISTOL.";
        }
    }
    // Callback from Unity Ads for getting 2000 coins.
    void GetCoins(ShowResult result)
    {
        if (result == ShowResult.Finished)
        {
            PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score") + 2000);
            getCoins.gameObject.SetActive(false);

            congraPanel.gameObject.SetActive(true);
            congraPanel.GetComponent<Animator>().SetBool("CongraPanel", true);
            message.text = "COMMANDO, YOU HAVE BEEN AWARDED WITH 2000 DOLLARS";
        }
    }

    /// <summary>
    /// Waits for the end of the frame, then builds an Android ACTION_SEND intent of type text/plain
    /// carrying subject and body, wraps it in a chooser titled Share Via and starts it from the
    /// Unity player's current activity; these AndroidJava calls need the Android player.
    /// </summary>
    IEnumerator ShareAndroidText()
    {
        yield return new WaitForEndOfFrame();

        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));

        intentObject.Call<AndroidJavaObject>("setType", "text/plain");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), subject);
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), body);
        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
        
        AndroidJavaObject jChooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, "Share Via");
        currentActivity.Call("startActivity", jChooser);
    }

    
}
