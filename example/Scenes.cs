/*
 * Builds each scene of the build list from code. Each builder makes GameObjects with their names,
 * parents and starting activity, adds components, and fills the fields those components expose.
 * Engine.Load runs List[index] while it is building, so activation during a build wakes nothing.
 * Once the builder returns, every new object that is active in the hierarchy gets Awake and
 * OnEnable in creation order. Objects made inactive stay asleep until something calls
 * SetActive(true) on them.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The build list, one builder per build index: the objects, names, components, parents and
/// inspector values that the scripts use. The scenes' art is not in the repository and none is made.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The position in this array is the build index that Engine.Load and SceneManager take, so
    /// Boot is 0 and Game is 4. Reordering the array shifts every scene's index.
    /// </summary>
    public static readonly Action[] List = { Boot, Menu, Store, Missions, Game };

    /// <summary>
    /// A new GameObject starts active, so SetActive(true) here returns at once. Only active: false
    /// changes anything, and it leaves the object's scripts unawoken after the build.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        var gameObject = new GameObject(name);
        // The parent is set before SetActive, so Engine.Tree already counts the object under its
        // parent and its activeInHierarchy follows the parent's.
        if (parent != null)
            gameObject.transform.parent = parent.transform;
        gameObject.SetActive(active);
        return gameObject;
    }

    static void Boot()
    {
        // Boot holds only this object. Its two scripts get Awake and OnEnable as soon as
        // Engine.Load(0) finishes building.
        var loading = Make("Loading");
        loading.AddComponent<Loading>();
        loading.AddComponent<VideoController>();
    }

    static void Menu()
    {
        Make("StartScene").AddComponent<StartScene>();

        var soundManager = Make("SoundManager");
        // With this tag, GameObject.FindGameObjectsWithTag("SM") returns this object while it is
        // active.
        soundManager.tag = "SM";
        soundManager.AddComponent<AudioSource>();
        var music = soundManager.AddComponent<MusicController>();
        // These clips carry only a name, because the stub AudioClip holds no sound data.
        music.mainScenes = new AudioClip { name = "MenuMusic" };
        music.gamePlay = new AudioClip { name = "GamePlayMusic" };

        Make("ExitPanel").AddComponent<Animator>();
        var settingPanel = Make("SettingPanel");
        settingPanel.AddComponent<Animator>();
        Make("MusicSlider", settingPanel).AddComponent<Slider>();
        Make("SoundSlider", settingPanel).AddComponent<Slider>();

        var buttonsBar = Make("ButtonsBar");
        buttonsBar.AddComponent<Animator>();
        // The four buttons are children of ButtonsBar, so deactivating the bar also hides them
        // from GameObject.Find and from look.
        foreach (var button in new[] { "Music", "GetPistol", "GetCoins", "RemoveADS" })
            Make(button, buttonsBar).AddComponent<Button>();

        var congPanel = Make("CongPanel");
        congPanel.AddComponent<Animator>();
        Make("Message", congPanel).AddComponent<Text>();
        // NoADReady is a bare object whose only component is its RectTransform.
        Make("NoADReady");

        var helpPanel = Make("HelpPanel");
        var tutorial = helpPanel.AddComponent<TutorialController>();
        var steps = new[] { "Step1", "Step2", "Step3" };
        // The three steps and TutorialComplete start inactive, so their Tutorials get no Awake or
        // OnEnable until one is switched on. Each step's next field names the following step, and
        // the third step's names completePanel.
        tutorial.firstObj = Make(steps[0], helpPanel, false);
        var second = Make(steps[1], helpPanel, false);
        var third = Make(steps[2], helpPanel, false);
        tutorial.completePanel = Make("TutorialComplete", helpPanel, false);
        tutorial.firstObj.AddComponent<Tutorials>().next = second;
        second.AddComponent<Tutorials>().next = third;
        third.AddComponent<Tutorials>().next = tutorial.completePanel;
    }

    static void Store()
    {
        var store = Make("GunStore");
        var gunStore = store.AddComponent<GunStore>();
        // The six sliders are children of GunStore and start at 0, the stub Slider's default
        // value.
        gunStore.Accuracy = Make("Accuracy", store).AddComponent<Slider>();
        gunStore.Damege = Make("Damege", store).AddComponent<Slider>();
        gunStore.FireRate = Make("FireRate", store).AddComponent<Slider>();
        gunStore.ClipSize = Make("ClipSize", store).AddComponent<Slider>();
        gunStore.FireRange = Make("FireRange", store).AddComponent<Slider>();
        gunStore.ZoomRange = Make("ZoomRange", store).AddComponent<Slider>();

        foreach (var name in new[] { "BuyAK47", "BuyMP5", "BuyShotgun", "BuySniper", "BuyPistol" })
        {
            var buy = Make(name);
            buy.AddComponent<Button>();
            // Each buy button gets a child named Text whose text starts as BUY, and look prints it
            // under the button.
            Make("Text", buy).AddComponent<Text>().text = "BUY";
        }
        foreach (var name in new[] { "MP5", "PISTOL", "SHOTGUN", "SNIPER", "AK47" })
            Make(name).AddComponent<Image>();

        Make("txtScore").AddComponent<Text>();
        Make("CongaPanel");
        // The inner Make runs first, so WarningPanel exists and becomes the parent of
        // txtCurrentScore.
        Make("txtCurrentScore", Make("WarningPanel")).AddComponent<Text>();
    }

    static void Missions()
    {
        Make("LevelController").AddComponent<LevelController>();
        Make("MissionBG");
        Make("UnLockLevels").AddComponent<Button>();
        Make("MissionDescription").AddComponent<Animator>();
        var description = Make("Description");
        description.AddComponent<Text>();
        description.AddComponent<AudioSource>().clip = new AudioClip { name = "Typing" };
        // This Loading object is a second one, made in this scene. If an earlier Loading survives
        // the load, GameObject.Find("Loading") returns that one instead, because it comes first in
        // creation order.
        Make("PlayerHealth", Make("Loading")).AddComponent<Image>();

        // The loop makes fifteen buttons named 1 to 15, and only level 1 starts interactable. Each
        // sits 100 units further along x; for example, level 3 is at (300, 0), which look prints.
        for (int level = 1; level <= 15; level++)
        {
            var button = Make(level.ToString());
            button.AddComponent<Button>().interactable = level == 1;
            button.GetComponent<RectTransform>().anchoredPosition = new Vector2(100 * level, 0);
        }
        Make("Flare");
    }

    static void Game()
    {
        var weapons = Make("WeaponHandler");
        var handler = weapons.AddComponent<WeaponHandler>();
        // PlayerWeapons shares the handler's object, while each weapon below is a child of it
        // holding a WeaponBehavior whose haveWeapon starts false.
        handler.pWeapons = weapons.AddComponent<PlayerWeapons>();
        handler.Knife = Weapon("Knife", weapons);
        handler.AK47 = Weapon("AK47", weapons);
        handler.Sniper = Weapon("Sniper", weapons);
        handler.Pistol = Weapon("Pistol", weapons);
        handler.Shotgun = Weapon("Shotgun", weapons);
        handler.MP5 = Weapon("MP5", weapons);
        handler.M4 = Weapon("M4", weapons);
        handler.Garnade = Weapon("Garnade", weapons);
        handler.knifePickup = Make("KnifePickup");

        var itemsStore = Make("ItemsStore");
        var store = itemsStore.AddComponent<UpdateItemsStore>();
        store.bulletsRefill = Make("Bullets", itemsStore).AddComponent<Image>();
        store.powerRefill = Make("Power", itemsStore).AddComponent<Image>();
        store.Garnade = Make("Garnades", itemsStore).AddComponent<Image>();
        var message = Make("Message", itemsStore);
        message.AddComponent<Text>();
        message.AddComponent<AudioSource>().clip = new AudioClip { name = "Typing" };
        // The Animators are stored in this order: index 0 is MoveControls and index 1 is
        // FireControls.
        store.controls = new[] { Make("MoveControls").AddComponent<Animator>(), Make("FireControls").AddComponent<Animator>() };

        store.congratulationPanel = Make("CongratulationPanel");
        store.congratulationMessage = Make("CongratulationMessage", store.congratulationPanel).AddComponent<Text>();
        // OOPS starts inactive, so its OOPSPanel is not awoken at load, and GameObject.Find cannot
        // see it or OOPSMessage below it.
        store.oopsPanel = Make("OOPS", active: false);
        store.oopsPanel.AddComponent<OOPSPanel>();
        store.oopsMessge = Make("OOPSMessage", store.oopsPanel).AddComponent<Text>();

        Make("MainRotor").AddComponent<MainRotorRotaion>();
        Make("Hostage").AddComponent<RescuesManager>();
    }

    static GameObject Weapon(string name, GameObject handler)
    {
        var weapon = Make(name, handler);
        weapon.AddComponent<WeaponBehavior>();
        return weapon;
    }
}
