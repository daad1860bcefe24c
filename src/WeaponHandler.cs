/*
 * Grants weapons from saved PlayerPrefs flags. Awake always marks the knife as owned. Every frame,
 * Update checks each weapon key and, for a value of 1, sets haveWeapon on that weapon's
 * WeaponBehavior. Flags written elsewhere, such as Garnade from the shop's grenade purchase, take
 * effect on the next frame.
 */
using UnityEngine;

public class WeaponHandler : MonoBehaviour {

    //---------------------Weapon Reference----------------------
    public GameObject Knife;
    public GameObject AK47;
    public GameObject Sniper;
    public GameObject Pistol;
    public GameObject Shotgun;
    public GameObject MP5;
    public GameObject M4;
    public GameObject Garnade;
    //-----------------------PickUp Positions--------------------
    public GameObject knifePickup;
    public PlayerWeapons pWeapons;

    void Awake()
    {
        // Written on every load, so the knife is owned even when no data has been saved.
        PlayerPrefs.SetInt ("Knife",1);
    }

    // Update is called once per frame
    void Update () {

        //activateknife
        if (PlayerPrefs.GetInt("Knife") == 1)
        {
            // Hides the knife pickup once the knife is owned.
            knifePickup.gameObject.SetActive(false);
            Knife.GetComponent<WeaponBehavior>().haveWeapon = true;
        }
        //activateAK47
        if (PlayerPrefs.GetInt("AK47") == 1)
        {
            // A missing key reads as 0, so weapons not yet bought are left alone; nothing here
            // ever sets haveWeapon back to false.
            AK47.GetComponent<WeaponBehavior>().haveWeapon = true;
        }
        //activateMP5
        if (PlayerPrefs.GetInt("MP5") == 1)
        {
            MP5.GetComponent<WeaponBehavior>().haveWeapon = true;
        }
        //activateShotgun
        if (PlayerPrefs.GetInt("Shotgun") == 1)
        {
            Shotgun.GetComponent<WeaponBehavior>().haveWeapon = true;
        }
        //activateSniper
        if (PlayerPrefs.GetInt("Sniper") == 1)
        {
            Sniper.GetComponent<WeaponBehavior>().haveWeapon = true;
        }
        //activateM4
        if (PlayerPrefs.GetInt("M4") == 1)
        {
            M4.GetComponent<WeaponBehavior>().haveWeapon = true;
        }
        //activatePistol
        if (PlayerPrefs.GetInt("Pistol") == 1)
        {
            // Prints every frame for as long as the Pistol flag is 1.
            print("pistol");
            Pistol.GetComponent<WeaponBehavior>().haveWeapon = true;
        }
        //Activate Garnade
        if (PlayerPrefs.GetInt("Garnade") == 1)
        {
            Garnade.GetComponent<WeaponBehavior>().haveWeapon = true;
        }

    }
}
