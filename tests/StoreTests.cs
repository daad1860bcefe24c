/*
 * Checks the gun store, scene 2: each weapon's stat sliders and button tint, buying at the exact
 * price or one coin short, closing the congratulation panel, and navigation back to the menu and
 * on to the missions. Handlers are called by name through PressAll.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The gun store.</summary>
public class StoreTests : GameTest
{
    GunStore Store => Get<GunStore>("GunStore");

    [Theory]
    [InlineData("KNIKESelected", 5, 10, 4, 100, 1, 0, null)]
    [InlineData("PISTOLSelected", 20, 35, 10, 30, 10, 14, "PISTOL")]
    [InlineData("AK47Selected", 50, 75, 75, 70, 70, 33, "AK47")]
    [InlineData("MP5Selected", 55, 70, 50, 60, 70, 25, "MP5")]
    [InlineData("SHOTGUNSelected", 40, 60, 35, 20, 40, 17, "SHOTGUN")]
    [InlineData("SNIPERSelected", 100, 100, 1, 10, 100, 95, "SNIPER")]
    public void WeaponStats_FillTheSlidersAndTintOnlyItsButton(string select, float accuracy, float damage,
        float fireRate, float clipSize, float fireRange, float zoomRange, string tinted)
    {
        Open(2);
        // The pistol and sniper are picked first, so the last pick must overwrite their values and
        // tint.
        PressAll("PISTOLSelected", "SNIPERSelected", select);
        Assert.Equal(new[] { accuracy, damage, fireRate, clipSize, fireRange, zoomRange }, new[]
        {
            Store.Accuracy.value, Store.Damege.value, Store.FireRate.value,
            Store.ClipSize.value, Store.FireRange.value, Store.ZoomRange.value,
        });
        foreach (var button in new[] { "MP5", "PISTOL", "SHOTGUN", "SNIPER", "AK47" })
        {
            // Only the picked weapon's button is orange; the rest are white.
            var expected = button == tinted ? new Color32(188, 120, 0, 255) : new Color32(255, 255, 255, 255);
            Assert.Equal(expected, Get<Image>(button).color);
        }
    }

    [Theory]
    [InlineData("buyPistol", 100, "Pistol", "BuyPistol")]
    [InlineData("buyAK47", 800, "AK47", "BuyAK47")]
    [InlineData("buyShotGun", 1000, "Shotgun", "BuyShotgun")]
    [InlineData("buyMP5", 1000, "MP5", "BuyMP5")]
    [InlineData("buySniper", 2500, "Sniper", "BuySniper")]
    public void Buy_TheExactPriceBuysAndOneLessWarns(string buy, int price, string key, string button)
    {
        // Marks the save as set up, so the store reads the score set on the next line.
        PlayerPrefs.SetInt("SettingFlag", 1);
        PlayerPrefs.SetInt("Score", price - 1);
        Open(2);
        PressAll(buy);
        Assert.True(Shown("WarningPanel"));
        // For example, the AK47 at 800 shows 799 in red.
        Assert.Equal($"YOU HAVE <color=red>${price - 1}</color> COINS", Get<Text>("txtCurrentScore").text);
        Assert.Equal(0, PlayerPrefs.GetInt(key));
        Store.WarnCancel();
        Assert.False(Shown("WarningPanel"));

        // Exactly the price buys: the score falls to 0 and the weapon key becomes 1.
        PlayerPrefs.SetInt("Score", price);
        PressAll(buy);
        Assert.Equal(0, PlayerPrefs.GetInt("Score"));
        Assert.Equal(1, PlayerPrefs.GetInt(key));
        Assert.True(Shown("CongaPanel"));
        Assert.False(Shown("WarningPanel"));
        // The OWNED label, the disabled button and the $0 score show after a frame.
        Engine.Frame();
        Assert.Equal("OWNED", Get<Button>(button).GetComponentInChildren<Text>().text);
        Assert.False(Get<Button>(button).interactable);
        Assert.Equal("$0", Get<Text>("txtScore").text);
    }

    [Fact]
    public void Buy_BothCongratulationButtonsClose()
    {
        // 200 covers two pistol buys at 100 each.
        PlayerPrefs.SetInt("Score", 200);
        Open(2);
        foreach (var close in new[] { "CongDone", "CongraPanelDone" })
        {
            Store.buyPistol();
            Assert.True(Shown("CongaPanel"));
            PressAll(close);
            Assert.False(Shown("CongaPanel"));
        }
    }

    [Fact]
    public void Navigation_BackToTheMenuAndOnToTheMissions()
    {
        Open(2);
        Store.Back();
        Engine.Frame();
        Assert.Equal(1, Scene);
        Assert.Contains("ADManager.BackPress()", output.ToString());

        Open(2);
        Store.ProceedNext();
        Engine.Frame();
        Assert.Equal(3, Scene);
    }

    /// <summary>
    /// Each name must be a public instance method with no parameters.
    /// </summary>
    void PressAll(params string[] handlers)
    {
        foreach (var handler in handlers)
            typeof(GunStore).GetMethod(handler).Invoke(Store, null);
    }
}
