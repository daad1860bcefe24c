/*
 * Runs an in-game item shop panel. Choosing bullets, armour or grenade highlights that icon, saves
 * a buy flag in PlayerPrefs and types a description one letter at a time. Buy then checks the
 * flag, the current selection and a Score of at least 500. If all pass, it takes 500 off the Score
 * and shows the congratulation panel; otherwise it shows the oops panel. itemSelected and
 * typingRoutine are shared by the selection methods, Buy and the coroutine, so a selection must
 * come before Buy for a purchase to go through.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UpdateItemsStore : MonoBehaviour {

    //-----------------Reference to out side Script or Component-------------------
    public Image bulletsRefill;
    public Image powerRefill;
    public Image Garnade;

    public Animator[] controls;
    public GameObject congratulationPanel;
    public GameObject oopsPanel;

    public Text congratulationMessage;
    public Text oopsMessge;

    //----------------------private varibale -------------------------------------    
    private Text typingMessage;
    private string Message = string.Empty;
    /// <summary>
    /// 0 means nothing is chosen; 1 is bullets, 2 armour and 3 grenade, matching the branches in
    /// Buy.
    /// </summary>
    private int itemSelected;
    /// <summary>
    /// Handle to the running TypeText coroutine, kept so the next selection can stop it.
    /// </summary>
    private Coroutine typingRoutine;

    void Awake()
    {
        itemSelected = 0;

        // Looks up a scene object named Message at startup; if no active object has that name,
        // calling GetComponent on the null result throws.
        typingMessage = GameObject.Find("Message").GetComponent<Text>();
        congratulationPanel.gameObject.SetActive(false);
        congratulationMessage.text = string.Empty;

        oopsMessge.text = string.Empty;
    }

    // Update is called once per frame
    void Update ()
    {

    }


    //--------------------------Item Selction Functions------------------------
    public void SelectBullets()
    {
        itemSelected = 1;

        // Stopping the old coroutine and clearing the text first stops two typing loops from
        // adding letters to the same Text at once.
        StopTyping();
        typingMessage.text = string.Empty;
        PlayerPrefs.SetInt("buyAmmo",1);
        
        // Grey (122) marks the chosen icon, and white resets the other two, so only one icon looks
        // selected.
        bulletsRefill.color = new Color32(122, 122, 122, 255);
        powerRefill.color = new Color32(255, 255, 255, 255);
        Garnade.color = new Color32(255, 255, 255, 255);

        Message = "REFILL CURRENT GUN WITH STANDARD AMMO.";
        typingRoutine = StartCoroutine(TypeText());
    }

    public void SelectPower()
    {
        itemSelected = 2;

        StopTyping();
        typingMessage.text = string.Empty;
        PlayerPrefs.SetInt("buyArmour",1);

        bulletsRefill.color = new Color32(255, 255, 255, 255);
        powerRefill.color = new Color32(122, 122, 122, 255);
        Garnade.color = new Color32(255, 255, 255, 255);

        Message = "USE ARMOUR TO INCREASE PROTECTION UP TO 50%.";
        typingRoutine = StartCoroutine(TypeText());
    }

    public void SelectGarnade()
    {
        itemSelected = 3;

        StopTyping();
        typingMessage.text = string.Empty;
        PlayerPrefs.SetInt ("buyGarnade",1);

        bulletsRefill.color = new Color32(255, 255, 255, 255);
        powerRefill.color = new Color32(255, 255, 255, 255);
        Garnade.color = new Color32(122, 122, 122, 255);

        Message = "GET 5 GARNADE FOR MASSIVE EXPLOSION.";
        typingRoutine = StartCoroutine(TypeText());
    }

    private void StopTyping()
    {
        if (typingRoutine != null)
        {
            StopCoroutine(typingRoutine);
            typingRoutine = null;
        }
    }

    //-------------------------Event button--------------------------------

    public void Buy()
    {
        gameObject.SetActive(false);
        // Each branch needs its buy flag, a Score of at least 500 and a matching itemSelected. For
        // example, a Score of 620 with bullets selected leaves 120, while a Score of 499 falls
        // through to the not-enough-credit branch.
        if (PlayerPrefs.GetInt("buyAmmo") == 1 && PlayerPrefs.GetInt("Score") >= 500 && itemSelected == 1)
        {
            ADManager.ShowNativeBanner_Large(280, 250 , 7, "Large");
            ADManager.ShowBanner(1);
            ADManager.ShowNativeBanner_Small(280,80, 3, "Small");

            PlayerPrefs.SetInt ("Score", PlayerPrefs.GetInt ("Score") - 500);

            congratulationMessage.text = "TRANSITION COMPLETE SUCCESSFULLY";
            congratulationPanel.gameObject.SetActive(true);
        }
        else if (PlayerPrefs.GetInt("buyArmour") == 1 && PlayerPrefs.GetInt("Score") >= 500 && itemSelected == 2)
        {
            ADManager.ShowNativeBanner_Large(280, 250, 7, "Large");
            ADManager.ShowBanner(1);
            ADManager.ShowNativeBanner_Small(280,80, 3, "Small");

            PlayerPrefs.SetInt ("Score", PlayerPrefs.GetInt ("Score") - 500);
            congratulationMessage.text = "TRANSITION COMPLETE SUCCESSFULLY";
            congratulationPanel.gameObject.SetActive(true);
        }
        else if (PlayerPrefs.GetInt("buyGarnade") == 1 && PlayerPrefs.GetInt("Score") >= 500 && itemSelected == 3)
        {
            ADManager.ShowNativeBanner_Large(280, 250, 7, "Large");
            ADManager.ShowBanner(1);
            ADManager.ShowNativeBanner_Small(280,80, 3, "Small");

            PlayerPrefs.SetInt ("Score", PlayerPrefs.GetInt ("Score") - 500);
            // Only the grenade purchase also writes an owned flag, which WeaponHandler polls every
            // frame to give the player the grenade.
            PlayerPrefs.SetInt ("Garnade",1);
            congratulationMessage.text = "TRANSITION COMPLETE SUCCESSFULLY";
            congratulationPanel.gameObject.SetActive(true);
        }
        else if (itemSelected == 0)
        {
            oopsMessge.text = "YOU DON'T SELECT ANY ITEM.";
            gameObject.SetActive(false);
            oopsPanel.gameObject.SetActive(true);
        }
        else
        {
            ADManager.ShowNativeBanner_Large(280, 250, 7, "Large");
            ADManager.ShowBanner(1);
            ADManager.ShowNativeBanner_Small(280,80, 3, "Small");
            oopsMessge.text = "DON'T HAVE ENOUGH CREDIT";
            gameObject.SetActive(false);
            oopsPanel.gameObject.SetActive(true);
        }
    }

    public void MainStore()
    {
        SceneManager.LoadScene(2);
    }

    public void Cancel()
    {
        ADManager.HideNativeBanner("Large");
        ADManager.ShowBanner(2);
        ADManager.HideNativeBanner("Small");
        // Clears the Controls bool on every Animator in the array before the shop closes.
        foreach (Animator x in controls)
        {
            x.SetBool("Controls", false);
        }
        gameObject.SetActive(false);
    }

    //--------------Coroutines------------------
    IEnumerator TypeText()
    {
        // Each letter waits one frame plus 0.05 s. The 38-character bullets text therefore takes
        // about 1.9 s plus 38 frames, after the first 0.05 s delay.
        yield return new WaitForSeconds(.05f);
        foreach (char letter in Message.ToCharArray())
        {
            typingMessage.text += letter;
            // Plays the AudioSource's own clip as a one-shot for each letter, so the sounds
            // overlap instead of restarting; the Message object must have an AudioSource.
            typingMessage.gameObject.GetComponent<AudioSource>().PlayOneShot(typingMessage.gameObject.GetComponent<AudioSource>().clip);
            yield return 0;
            yield return new WaitForSeconds(.05f);
        }
    }


    //--------------------Cancel buttons------------------------

    public void OOPSCancel()
    {
        // Reopens the shop and hides the oops panel so another item can be chosen.
        gameObject.SetActive(true);
        oopsPanel.gameObject.SetActive(false);
    }

    public void CongraResume()
    {
        // Returns to play by switching the banner, hiding both native banners and closing the
        // panel and the shop.
        ADManager.ShowBanner(2);
        ADManager.HideNativeBanner("Large");
        ADManager.HideNativeBanner("Small");
        congratulationPanel.gameObject.SetActive(false);
        gameObject.SetActive(false);
    }

    public void CongraStore()
    {
        ADManager.ShowBanner(1);
        ADManager.HideNativeBanner("Small");
        // Loads scene index 2, the same scene that MainStore loads.
        SceneManager.LoadScene(2);
    }
}
