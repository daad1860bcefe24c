/*
 * Checks the boot scene, index 0, and the main menu, index 1: restored time and volume, the
 * first-launch video, the single music object, first-launch save seeding, the settings and exit
 * panels, links, sharing, the tutorial and the rewarded ads. Platform calls such as URLs, ads,
 * quitting and Android intents are checked by the lines they print to the captured output. Panels
 * are checked through animator flags or through whether Find locates them. Ad outcomes are steered
 * by setting Advertisement.ready and result between presses.
 */
using System.IO;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

/// <summary>The boot screen and the main menu.</summary>
public class MenuTests : GameTest
{
    StartScene Menu => Get<StartScene>("StartScene");

    [Fact]
    public void Boot_RestoresTimeAndSoundThenOpensTheMenu()
    {
        // A quiet volume and a stopped clock are seeded so that the boot can be seen restoring
        // both.
        PlayerPrefs.SetFloat("SoundVol", 0.4f);
        Time.timeScale = 0;
        Open(0);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(0.4f, AudioListener.volume);

        // Loader starts the switch, but scene 1 is active only after the next frame.
        Get<Loading>("Loading").Loader();
        Engine.Frame();
        Assert.Equal(1, Scene);
    }

    [Fact]
    public void IntroVideo_PlaysOnTheFirstLaunchOnly()
    {
        // Loading alone prints the movie call, while VideoPlayed is written only on the first
        // frame.
        Engine.Load(0);
        Assert.Contains("Handheld.PlayFullScreenMovie(Video.mp4, CancelOnInput, Fill)", output.ToString());
        Assert.Equal(0, PlayerPrefs.GetInt("VideoPlayed"));
        Engine.Frame();
        Assert.Equal(1, PlayerPrefs.GetInt("VideoPlayed"));

        // Resets the engine but keeps prefs, so the second boot sees VideoPlayed as 1; the cleared
        // output holds only this launch.
        Engine.Reset();
        output.GetStringBuilder().Clear();
        Open(0);
        Assert.DoesNotContain("PlayFullScreenMovie", output.ToString());
    }

    [Fact]
    public void MenuMusic_KeepsOneCopyAcrossLoadsAndSwitchesOffInTheGame()
    {
        Open(1);
        var soundManager = GameObject.Find("SoundManager");
        Assert.Equal("MenuMusic", soundManager.GetComponent<AudioSource>().clip.name);

        // Goes from the menu to the store and back, to check that reloading the menu does not add
        // a second music object.
        Menu.Play();
        Engine.Frame();
        Get<GunStore>("GunStore").Back();
        Engine.Frame();
        Assert.Equal(1, Scene);
        // Single requires exactly one object tagged SM, and Same requires it to be the original.
        Assert.Same(soundManager, Assert.Single(GameObject.FindGameObjectsWithTag("SM")));

        // The game scene keeps the same object but disables its audio source.
        Open(4);
        var music = soundManager.GetComponent<AudioSource>();
        Assert.False(music.enabled);

        Get<UpdateItemsStore>("ItemsStore").MainStore();
        // Run(0.04) is two frames, enough to reach scene 2 with the music enabled again.
        Run(0.04);
        Assert.Equal(2, Scene);
        Assert.True(soundManager.activeSelf && music.enabled);
    }

    [Fact]
    public void MenuStart_FirstLaunchSeedsTheSaveAndHidesThePanels()
    {
        Open(1);
        // Without SettingFlag, the launch seeds 500 coins and full volumes and sets the flag.
        Assert.Equal(500, PlayerPrefs.GetInt("Score"));
        Assert.Equal(1, PlayerPrefs.GetFloat("MusicVol"));
        Assert.Equal(1, PlayerPrefs.GetFloat("SoundVol"));
        Assert.Equal(1, PlayerPrefs.GetInt("SettingFlag"));
        Assert.Equal(1, Get<AudioSource>("SoundManager").volume);
        Assert.False(Shown("CongPanel"));
        Assert.False(Shown("NoADReady"));
        Assert.False(Shown("HelpPanel"));

        Engine.Frame();
        // After another frame the skybox rotation equals twice Time.time.
        Assert.Equal(Time.time * 2, RenderSettings.skybox.GetFloat("_Rotation"));
        Assert.True(Shown("RemoveADS"));
        // The button is checked every frame, so setting the pref hides it on the next frame.
        PlayerPrefs.SetInt("RemoveADS", 1);
        Engine.Frame();
        Assert.False(Shown("RemoveADS"));
    }

    [Fact]
    public void MenuStart_LaterLaunchAppliesTheSavedVolumes()
    {
        // SettingFlag marks a later launch, so the saved 70 coins and volumes are kept and
        // applied.
        PlayerPrefs.SetInt("SettingFlag", 1);
        PlayerPrefs.SetInt("Score", 70);
        PlayerPrefs.SetFloat("MusicVol", 0.2f);
        PlayerPrefs.SetFloat("SoundVol", 0.6f);
        Open(1);
        Assert.Equal(70, PlayerPrefs.GetInt("Score"));
        // Music volume goes to the music object's source, sound volume to the global
        // AudioListener.
        Assert.Equal(0.2f, Get<AudioSource>("SoundManager").volume);
        Assert.Equal(0.6f, AudioListener.volume);
    }

    [Fact]
    public void Settings_PreviewLiveAndOkSavesBothVolumesToTheFile()
    {
        // The file is deleted first, so the final check can pass only because of this OK.
        File.Delete("PlayerPrefs.txt");
        Open(1);
        Menu.Setting();
        // The slider opens at the 1.0 seeded on first launch.
        Assert.Equal(1, Get<Slider>("MusicSlider").value);
        // Opening settings sets Exit on the settings panel and the buttons bar but not on the exit
        // panel.
        Assert.True(Get<Animator>("SettingPanel").GetBool("Exit"));
        Assert.False(Get<Animator>("ExitPanel").GetBool("Exit"));
        Assert.True(Get<Animator>("ButtonsBar").GetBool("Exit"));

        Get<Slider>("MusicSlider").value = 0.3f;
        // The slider value is set, then its handler is called; the volume applies at once but is
        // not saved.
        Menu.MusicVolumeChange();
        Get<Slider>("SoundSlider").value = 0.5f;
        Menu.SoundVolumeChange();
        Assert.Equal(0.3f, Get<AudioSource>("SoundManager").volume);
        Assert.Equal(0.5f, AudioListener.volume);

        Menu.OK();
        Assert.False(Get<Animator>("SettingPanel").GetBool("Exit"));
        Assert.Equal(0.3f, PlayerPrefs.GetFloat("MusicVol"));
        Assert.Equal(0.5f, PlayerPrefs.GetFloat("SoundVol"));
        // OK also writes the prefs file as key=value lines.
        Assert.Contains("MusicVol=0.3", File.ReadAllLines("PlayerPrefs.txt"));
    }

    [Fact]
    public void Settings_CancelLeavesTheSavedVolumes()
    {
        Open(1);
        Menu.Setting();
        Get<Slider>("MusicSlider").value = 0.3f;
        // The change is never applied, so Cancel keeps the saved 1, and reopening puts the slider
        // back to it.
        Menu.Cancel();
        Assert.False(Get<Animator>("SettingPanel").GetBool("Exit"));
        Assert.Equal(1, PlayerPrefs.GetFloat("MusicVol"));

        Menu.Setting();
        Assert.Equal(1, Get<Slider>("MusicSlider").value);
    }

    [Fact]
    public void ExitDialog_QuitAsksNoClosesYesQuits()
    {
        Open(1);
        // Quit prints a back-press call and opens the exit panel over the buttons bar.
        Menu.Quit();
        Assert.Contains("ADManager.BackPress()", output.ToString());
        Assert.True(Get<Animator>("ExitPanel").GetBool("Exit"));
        Assert.False(Get<Animator>("SettingPanel").GetBool("Exit"));
        Assert.True(Get<Animator>("ButtonsBar").GetBool("Exit"));

        // No clears both flags but does not quit.
        Menu.No();
        Assert.False(Get<Animator>("ExitPanel").GetBool("Exit"));
        Assert.False(Get<Animator>("ButtonsBar").GetBool("Exit"));

        Menu.Yes();
        Assert.Contains("Application.Quit()", output.ToString());
    }

    [Fact]
    public void Links_OpenTheirUrls()
    {
        Open(1);
        // Each handler prints one OpenURL line, and Lines(3) reads them in press order.
        Menu.More();
        Menu.Rate();
        Menu.PrivacyPolicy();
        Assert.Equal(new[]
        {
            "Application.OpenURL(https://play.google.com/store/apps/developer?id=Example+Studio)",
            "Application.OpenURL(https://play.google.com/store/apps/details?id=com.example.game)",
            "Application.OpenURL(https://studio.example/about/)",
        }, Lines(3));
    }

    [Fact]
    public void Share_SendsTheTextThroughAChooser()
    {
        Open(1);
        Menu.Share();
        // The intent lines appear only after a frame.
        Engine.Frame();
        Assert.Equal(new[]
        {
            "android.content.Intent.setAction(ACTION_SEND)",
            "android.content.Intent.setType(text/plain)",
            "android.content.Intent.putExtra(EXTRA_SUBJECT, Best Action Game)",
            "android.content.Intent.putExtra(EXTRA_TEXT, https://play.google.com/store/apps/details?id=com.example.game)",
            "android.content.Intent.createChooser(android.content.Intent, Share Via)",
            "currentActivity.startActivity(createChooser)",
        }, Lines(6));
    }

    [Fact]
    public void Help_WalksTheTutorialStepsThenCloses()
    {
        Open(1);
        Menu.Help();
        // Help hides both banners before showing the first step.
        Assert.Equal(new[] { "ADManager.HideBanner()", "ADManager.HideNativeBanner(Small)" }, Lines(2));
        Assert.True(Shown("HelpPanel"));
        Assert.True(Shown("Step1"));
        Assert.False(Shown("TutorialComplete"));

        // Each GOTIT hides its step and shows the next; the third one shows the completion panel.
        Get<Tutorials>("Step1").GOTIT();
        Assert.False(Shown("Step1"));
        Assert.True(Shown("Step2"));
        Get<Tutorials>("Step2").GOTIT();
        Get<Tutorials>("Step3").GOTIT();
        Assert.True(Shown("TutorialComplete"));

        Menu.TutorialDone();
        // Finishing shows both banners again and hides the help panel.
        Assert.Equal(new[] { "ADManager.ShowBanner(1)", "ADManager.ShowNativeBanner_Small(280, 80, 3, Small)" }, Lines(2));
        Assert.False(Shown("HelpPanel"));
    }

    [Fact]
    public void Pistol_NoAdThenAHeyzapAdOnALaterPress()
    {
        Open(1);
        // The base class starts with no ad ready, so the first press shows the no-ad panel.
        Menu.GetPistol();
        Assert.True(Shown("NoADReady"));
        Menu.OkNoADloaded();
        Assert.False(Shown("NoADReady"));

        Engine.Frame();
        // After a frame, a second press shows the incentivized ad and arms the player.
        Menu.GetPistol();
        Assert.Contains("HZIncentivizedAd.Show()", output.ToString());
        AssertArmed();

        Menu.GetPistolDone();
        Assert.False(Shown("CongPanel"));
    }

    [Fact]
    public void Pistol_UnityAdsRewardsOnlyAFinishedView()
    {
        Open(1);
        // An ad is ready but skipped: it is shown but grants nothing, and the offer stays.
        Advertisement.ready = true;
        Advertisement.result = ShowResult.Skipped;
        Menu.GetPistol();
        Assert.Contains("Advertisement.Show(rewardedVideo)", output.ToString());
        Assert.Equal(0, PlayerPrefs.GetInt("Pistol"));
        Assert.True(Shown("GetPistol"));
        Assert.False(Shown("CongPanel"));

        // A finished view grants the pistol.
        Advertisement.result = ShowResult.Finished;
        Menu.GetPistol();
        AssertArmed();
    }

    [Fact]
    public void Coins_AFinishedAdAdds2000()
    {
        Open(1);
        Advertisement.ready = true;
        Menu.Get2000Coins();
        // 500 seeded at first launch plus 2000 gives 2500.
        Assert.Equal(2500, PlayerPrefs.GetInt("Score"));
        Assert.False(Shown("GetCoins"));
        Assert.Equal("COMMANDO, YOU HAVE BEEN AWARDED WITH 2000 DOLLARS", Get<Text>("Message").text);
    }

    [Fact]
    public void Play_OpensTheGunStore()
    {
        Open(1);
        Menu.Play();
        Engine.Frame();
        Assert.Equal(2, Scene);
    }

    /// <summary>
    /// Shared checks that the pistol was granted, its offer hidden and the congratulation panel
    /// opened.
    /// </summary>
    void AssertArmed()
    {
        Assert.Equal(1, PlayerPrefs.GetInt("Pistol"));
        Assert.False(Shown("GetPistol"));
        Assert.True(Get<Animator>("CongPanel").GetBool("CongraPanel"));
        Assert.Equal("COMMANDO, NOW YOU ARE ARMED WITH M1911 PISTOL.", Get<Text>("Message").text);
    }
}
