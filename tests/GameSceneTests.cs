/*
 * Checks the in-game scene, build index 4: which weapons are granted from saved prefs, the items
 * store's pick, buy, cancel and failure panels, the rotor's spin and the hostage trigger. Each
 * case seeds prefs before loading, so the scene reads them on load. It then calls handlers
 * directly or by reflection and advances frames with Engine.Frame or Run, because several effects
 * appear only after a frame. Objects that a handler hides are kept in locals, since Get and Shown
 * rely on GameObject.Find and no longer reach them.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The game scene's helpers.</summary>
public class GameSceneTests : GameTest
{
    /// <summary>
    /// Looked up by name on every access, so it works only while the store is shown; the cases that
    /// hide it keep a local copy instead.
    /// </summary>
    UpdateItemsStore Store => Get<UpdateItemsStore>("ItemsStore");

    [Fact]
    public void Weapons_OwnedOnesAndThePistolAreGrantedAndTheKnifePickupHides()
    {
        PlayerPrefs.SetInt("AK47", 1);
        PlayerPrefs.SetInt("Pistol", 1);
        // Load without a frame, so the next assertion shows that loading alone already stores the
        // knife as 1.
        Engine.Load(4);
        Assert.Equal(1, PlayerPrefs.GetInt("Knife"));
        // Ownership flags are read only after one frame has run.
        Engine.Frame();
        Assert.True(Owns("Knife"));
        Assert.True(Owns("AK47"));
        Assert.True(Owns("Pistol"));
        // Sniper has no saved pref, so it stays unowned beside the knife, the pistol and the saved
        // AK47.
        Assert.False(Owns("Sniper"));
        Assert.False(Shown("KnifePickup"));
    }

    [Fact]
    public void ItemsStore_APickTintsItsImageAndTypesItsMessage()
    {
        Open(4);
        Store.SelectBullets();
        // The second pick replaces the first: Bullets returns to white and Power takes the grey
        // tint.
        Store.SelectPower();
        Assert.Equal(new Color32(255, 255, 255, 255), Get<Image>("Bullets").color);
        Assert.Equal(new Color32(122, 122, 122, 255), Get<Image>("Power").color);
        // Run(4) is round(4 / 0.02) = 200 frames, enough for the message to finish typing.
        Run(4);
        Assert.Equal("USE ARMOUR TO INCREASE PROTECTION UP TO 50%.", Get<Text>("Message").text);
    }

    [Fact]
    public void ItemsStore_BuyTakes500AndTheGrenadeIsGranted()
    {
        // 620 less the 500 price leaves the 120 asserted below.
        PlayerPrefs.SetInt("Score", 620);
        Open(4);
        // Kept because Buy hides the store, after which the Store property would no longer find
        // it.
        var store = Store;
        store.SelectGarnade();
        store.Buy();
        Assert.Equal(120, PlayerPrefs.GetInt("Score"));
        Assert.Equal("TRANSITION COMPLETE SUCCESSFULLY", Get<Text>("CongratulationMessage").text);
        Assert.False(Shown("ItemsStore"));
        // The grenade is granted only after the next frame.
        Engine.Frame();
        Assert.True(Owns("Garnade"));

        store.CongraResume();
        Assert.False(Shown("CongratulationPanel"));
    }

    [Fact]
    public void ItemsStore_NoPickOrTooFewCoinsShowOopsAndItsCancelReturns()
    {
        // 499 is one under the 500 price, so the later Bullets purchase fails on credit.
        PlayerPrefs.SetInt("Score", 499);
        Open(4);
        var store = Store;
        // With nothing picked, Buy reports the missing pick before it checks coins.
        store.Buy();
        Assert.Equal("YOU DON'T SELECT ANY ITEM.", Get<Text>("OOPSMessage").text);
        // Cancelling the panel brings the store back, so Store resolves again below.
        store.OOPSCancel();
        Assert.True(Shown("ItemsStore"));
        Assert.False(Shown("OOPS"));

        Store.SelectBullets();
        Store.Buy();
        Assert.Equal("DON'T HAVE ENOUGH CREDIT", Get<Text>("OOPSMessage").text);
        // A failed buy leaves the score alone but still hides the store behind the panel.
        Assert.Equal(499, PlayerPrefs.GetInt("Score"));
        Assert.False(Shown("ItemsStore"));
    }

    [Fact]
    public void ItemsStore_CancelClearsTheControlsAndHidesTheStore()
    {
        Open(4);
        var controls = new[] { Get<Animator>("MoveControls"), Get<Animator>("FireControls") };
        foreach (var control in controls)
            control.SetBool("Controls", true);
        Store.Cancel();
        Assert.All(controls, control => Assert.False(control.GetBool("Controls")));
        Assert.False(Shown("ItemsStore"));
    }

    [Theory]
    [InlineData("CongraStore")]
    [InlineData("MainStore")]
    public void ItemsStore_StoreButtonsOpenTheGunStore(string handler)
    {
        Open(4);
        // Both handlers are public and take no arguments, so GetMethod without binding flags finds
        // them and null is passed for the arguments.
        typeof(UpdateItemsStore).GetMethod(handler).Invoke(Store, null);
        Engine.Frame();
        Assert.Equal(2, Scene);
    }

    [Fact]
    public void OopsPanel_CancelHidesItAndStoreOpensTheGunStore()
    {
        Open(4);
        // An empty Buy is used only to bring up the panel.
        Store.Buy();
        // Kept because Cancel hides the panel, and Find would then miss it for the Store call.
        var oops = Get<OOPSPanel>("OOPS");
        oops.Cancel();
        Assert.False(Shown("OOPS"));

        oops.Store();
        Engine.Frame();
        Assert.Equal(2, Scene);
    }

    [Fact]
    public void Rotor_Turns1000DegreesASecondAboutY()
    {
        Open(4);
        Run(1);
        var angles = GameObject.Find("MainRotor").transform.eulerAngles;
        // After Run(1), which is 50 frames, the Y angle matches 1000 times Time.time within 0.1
        // degrees, and X stays at zero.
        Assert.Equal(1000 * Time.time, angles.y, 0.1f);
        Assert.Equal(0, angles.x);
    }

    [Fact]
    public void Hostage_TriggerPrintsBlaBla()
    {
        Open(4);
        var rescues = Get<RescuesManager>("Hostage");
        // The handler is a non-public instance method, so the lookup needs both flags; it is
        // invoked with a null argument.
        typeof(RescuesManager).GetMethod("OnTriggerEnter", BindingFlags.Instance | BindingFlags.NonPublic)
            .Invoke(rescues, new object[] { null });
        Assert.Equal("bla bla", Lines(1).Single());
    }

    /// <summary>
    /// The named weapon must be shown, or Find returns null and GetComponent throws.
    /// </summary>
    static bool Owns(string weapon) => Get<WeaponBehavior>(weapon).haveWeapon;
}
