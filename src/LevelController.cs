/*
 * Drives a level-select screen: buttons call LoadLevel to pick a level, which plays a panel
 * animation and types that mission's text letter by letter. TryOther cancels this and clears the
 * text. LetsPlay stops the typing, shows a loading panel and loads scene 4 asynchronously. Start
 * finds the UI objects by name and places a marker near the button after the saved "CurrentLevel".
 * Every frame, Update fills the progress bar during loading and enables level buttons from the
 * "CurrentLevel" and "unlock_levels" PlayerPrefs keys.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelController : MonoBehaviour
{
	/// <summary>
	/// Its "Move" integer is set to 1 by LoadLevel, -1 by TryOther and 2 by LetsPlay.
	/// </summary>
	private Animator missionAnim;
	private string missionDescription;
	private Text missionDescriptionText;
	/// <summary>
	/// Assigned by Load; Update reads it only after levelFlag becomes true.
	/// </summary>
	private AsyncOperation asyn;
	private RectTransform flare;
	/// <summary>
	/// Gates the progress-bar update in Update, so asyn is not read before loading has begun.
	/// </summary>
	private bool levelFlag;
	private GameObject loading;
	private GameObject progressBar;
	private GameObject missionBG;

	/// <summary>
	/// Static, so the value outlives the scene change started by LetsPlay. Start resets it to 5 and
	/// LoadLevel overwrites it.
	/// </summary>
	public static int levelSelected;
	/// <summary>
	/// Buttons for levels 2 to 15, found by the GameObject names "2" to "15". Update only ever
	/// makes them interactable and never turns them back off.
	/// </summary>
	private Button Level2;
	private Button Level3;
	private Button Level4;
	private Button Level5;
	private Button Level6;
	private Button Level7;
	private Button Level8;
	private Button Level9;
	private Button Level10;
	private Button Level11;
	private Button Level12;
	private Button Level13;
	private Button Level14;
	private Button Level15;
	public GameObject unlockBtn;
	
	/// <summary>
	/// Descriptions exist for indices 0 to 8. For any other index, missionDescription keeps
	/// whatever value it held before, and typing still starts with it.
	/// </summary>
	public void LoadLevel (int levelToLoad)
	{
		missionAnim.SetInteger("Move", 1);

		if (levelToLoad == 0)
		{
			missionDescription = "START THE GAME AT BEACH & YOU FIND A KNIFE NEAR THE CABIN. USE IT TO KILL ENEMIES AND ACQUIRE MORE WEAPONS. OBJECTIVE OF THE MISSION IS TO FIND THE PEOPLE WHO HAVE BEEN TAKEN AS HOSTAGES AND GET THEM FREE.";
		}
		if(levelToLoad == 1)
		{
			missionDescription = "SOME MORE HOSTAGES HAVE BEEN TAKEN AND THIS TIME ENEMIES DID IT IN A PUBLIC PLACE. BE AWARE OF THE SURROUNDINGS AS THEY HAVE TRAPPED THE WHOLE BLOCK. DO NOT AIM BADLY AND KILL AN INNOCENT.";
		}
		if(levelToLoad == 2)
		{
			missionDescription = "AFTER ROBBING A BANK, LOOTERS DID NOT FIND AS MUCH MONEY AS THEY HAD EXPECTED SO THEY HAVE TAKEN AN EMPLOYEE AS HOSTAGE. FOLLOW THEM AND GET HIM RELEASED.";
		}
		if(levelToLoad == 3)
		{
			missionDescription = "IN DOWNTOWN AREA, AFTER KILLING SOME INNOCENTS, TERRORISTS HAVE TAKEN A MAN HOSTAGE TO STOP POLICE FROM CHASING THEM. START A COVERT OPERATION TO FIND THEM AND KILL THEM. ";
		}
		if(levelToLoad == 4)
		{
			missionDescription = "TERRORISTS TRIED TO MESS WITH POLICE AND AFTER BADLY FAILING THEY ARE HIDING IN A TRASH HOUSE. FIND THEM AND KILL THE THREAT. ";
		}
		if(levelToLoad == 5)
		{
			missionDescription = "AFTER A SAFE POINT OF TERRORISTS WAS COMPROMISED THEY ARE NOW RUNNING AWAY. STOMP AT THEIR HEADS TO KILL THE THREAT.";
		}
		if(levelToLoad == 6)
		{
			missionDescription = "TWO STREET GANGS HAVE STOOD UP AGAINST EACH OTHER AND NOW THEY ARE DESTROYING THE PEACE WITH HEAVY ARMS BATTLE IN THE CITY. FINISH THEM BEFORE THEY DO BIG DAMAGE.";
		}
		if(levelToLoad == 7)
		{
			missionDescription = "URBAN STREETS ARE FLOWING WITH BLOOD AND POLICE FORCE IS NOT ENOUGH TO CONTROL THE THUGS. THEY NEED A HAND TO CLEAN UP THE MESS SO HELP THEM IN THEIR CAUSE. ";
		}
		if(levelToLoad == 8)
		{
			missionDescription = "WORST JAILBREAK HAS HAPPENED IN THE CITY AND THE CRIMINALS ARE ALL OVER THE CITY. THEY ARE TURNING CITY INTO ASHES. STOP THEM BEFORE IT IS TOO LATE. ";
		}
		StartCoroutine(TypeText());
		levelSelected=levelToLoad;
	}

	/// <summary>
	/// Waits one second, shows the mission background, waits another second, then appends one
	/// letter at a time, each with a one-shot of the text object's own AudioSource clip.
	/// </summary>
	IEnumerator TypeText()
	{
		yield return new WaitForSeconds(1f);
		missionBG.gameObject.SetActive(true);
		yield return new WaitForSeconds(1f);
			
		// Letters are appended to the existing text, so the Description text must be cleared
		// between runs, as TryOther and LetsPlay do, or descriptions run together.
		foreach (char letter in missionDescription.ToCharArray())
		{
			missionDescriptionText.text += letter;
			missionDescriptionText.gameObject.GetComponent<AudioSource>().PlayOneShot(missionDescriptionText.gameObject.GetComponent<AudioSource>().clip);
			// Each letter costs one frame plus 0.05 s of scaled time. A 150-character description
			// therefore takes a little over 7.5 s after the 2 s lead-in.
			yield return 0;
			yield return new WaitForSeconds (0.05f);
		}
	}

	/// <summary>
	/// Reverses the panel animation, clears the typed text and stops typing, so that another level
	/// can be picked.
	/// </summary>
	public void TryOther ()
	{
		missionAnim.SetInteger("Move", -1);
		GameObject.Find("Description").GetComponent<Text>().text = string.Empty;
		StopAllCoroutines();
		missionBG.gameObject.SetActive(false);
	}

	public void LetsPlay ()
	{
		ADManager.showInterstitial = true;
		missionAnim.SetInteger("Move", 2);
		StopAllCoroutines ();
		loading.gameObject.SetActive (true);
		// levelFlag is set before Load starts. StartCoroutine runs Load up to its first yield
		// immediately, so asyn is already assigned when the next Update reads it.
		levelFlag = true;
		ADManager.HideNativeBanner ("Small");
		ADManager.ShowBanner (2);
		ADManager.ShowNativeBanner_Large (280, 80, 7, "Large");
		StopCoroutine (TypeText());
		StartCoroutine (Load());
		GameObject.Find("Description").GetComponent<Text>().text = string.Empty;
	}

	IEnumerator Load ()
	{
		// The scene is chosen by build index, not by name.
		asyn = SceneManager.LoadSceneAsync(4);
		yield return asyn;
	}
	void Awake()
	{
		// GameObject.Find returns only active objects. MissionBG is therefore located here, before
		// Start deactivates it; likewise Loading is found in Start before its own
		// SetActive(false).
		missionBG=GameObject.Find("MissionBG");
		AudioListener.volume = PlayerPrefs.GetFloat("SoundVol");

		unlockBtn=GameObject.Find("UnLockLevels");
	}
	void Start ()
	{
		ADManager.ShowNativeBanner_Small (280, 80, 3, "Small");
		ADManager.HideNativeBanner ("Large");
		missionBG.gameObject.SetActive(false);
		missionAnim=GameObject.Find("MissionDescription").GetComponent<Animator>();
		missionDescriptionText = GameObject.Find("Description").GetComponent<Text>();
		levelFlag = false;
		loading=GameObject.Find("Loading");
		progressBar=GameObject.Find("PlayerHealth");
		loading.gameObject.SetActive(false);
		AudioListener.volume = PlayerPrefs.GetFloat("SoundVol");
		// Time.timeScale is forced to 1 here and again every frame in Update, so the
		// WaitForSeconds delays in TypeText run at normal speed even if a previous scene paused
		// time.
		Time.timeScale=1;

		levelSelected=5;
		Level2=GameObject.Find("2").GetComponent<Button>();
		Level3=GameObject.Find("3").GetComponent<Button>();
		Level4=GameObject.Find("4").GetComponent<Button>();
		Level5=GameObject.Find("5").GetComponent<Button>();
		Level6=GameObject.Find("6").GetComponent<Button>();
		Level7=GameObject.Find("7").GetComponent<Button>();
		Level8=GameObject.Find("8").GetComponent<Button>();
		Level9=GameObject.Find("9").GetComponent<Button>();
		Level10=GameObject.Find("10").GetComponent<Button>();
		Level11=GameObject.Find("11").GetComponent<Button>();
		Level12=GameObject.Find("12").GetComponent<Button>();
		Level13=GameObject.Find("13").GetComponent<Button>();
		Level14=GameObject.Find("14").GetComponent<Button>();
		Level15=GameObject.Find("15").GetComponent<Button>();
		flare=GameObject.Find("Flare").GetComponent<RectTransform>();
		print(PlayerPrefs.GetInt("CurrentLevel"));
		// Places the flare 87 units below the button for the next level. With CurrentLevel 3,
		// button "4" is looked up, and Flare takes its x and its y minus 87. With the key unset,
		// GetInt returns 0 and button "1" is used.
		flare.anchoredPosition=new Vector2(GameObject.Find((PlayerPrefs.GetInt("CurrentLevel")+1)+string.Empty).GetComponent<RectTransform>().anchoredPosition.x,
											GameObject.Find((PlayerPrefs.GetInt("CurrentLevel")+1)+string.Empty).GetComponent<RectTransform>().anchoredPosition.y-87);
	}

	public void Back ()
	{
		// Goes back to the scene whose build index is one below the current one.
		ADManager.BackPress ();
		SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex-1);
	}

	void Update ()
	{
		if (levelFlag) 
		{
			// asyn.progress is a 0 to 1 value, used directly as the Image fill amount.
			progressBar.GetComponent<Image>().fillAmount = asyn.progress;
		}
		Time.timeScale=1f;
		// For CurrentLevel n from 1 to 9, buttons 2 through n+1 are enabled; for example, 4
		// enables 2 to 5. At 10 or more, buttons 2 to 11 are enabled, plus one more per step: 12
		// enables through 13, and 14 or higher through 15. Zero or less enables none.
		if(PlayerPrefs.GetInt("CurrentLevel")==1)
		{
			Level2.interactable=true;
		}
		else
		if(PlayerPrefs.GetInt("CurrentLevel")==2)
		{
			Level2.interactable=true;
			Level3.interactable=true;
		}
		else
		if(PlayerPrefs.GetInt("CurrentLevel")==3)
		{
			Level2.interactable=true;
			Level3.interactable=true;
			Level4.interactable=true;
		}
		else
			if(PlayerPrefs.GetInt("CurrentLevel")==4)
		{
			Level2.interactable=true;
			Level3.interactable=true;
			Level4.interactable=true;
			Level5.interactable=true;
		}
		else
			if(PlayerPrefs.GetInt("CurrentLevel")==5)
		{
			Level2.interactable=true;
			Level3.interactable=true;
			Level4.interactable=true;
			Level5.interactable=true;
			Level6.interactable=true;
		}
		else
			if(PlayerPrefs.GetInt("CurrentLevel")==6)
		{
			Level2.interactable=true;
			Level3.interactable=true;
			Level4.interactable=true;
			Level5.interactable=true;
			Level6.interactable=true;
			Level7.interactable=true;
		}
		else
			if(PlayerPrefs.GetInt("CurrentLevel")==7)
		{
			Level2.interactable=true;
			Level3.interactable=true;
			Level4.interactable=true;
			Level5.interactable=true;
			Level6.interactable=true;
			Level7.interactable=true;
			Level8.interactable=true;
		}
		else
		if(PlayerPrefs.GetInt("CurrentLevel")==8)
		{
			Level2.interactable=true;
			Level3.interactable=true;
			Level4.interactable=true;
			Level5.interactable=true;
			Level6.interactable=true;
			Level7.interactable=true;
			Level8.interactable=true;
			Level9.interactable=true;
		}
		else
		if(PlayerPrefs.GetInt("CurrentLevel")==9)
		{
			Level2.interactable=true;
			Level3.interactable=true;
			Level4.interactable=true;
			Level5.interactable=true;
			Level6.interactable=true;
			Level7.interactable=true;
			Level8.interactable=true;
			Level9.interactable=true;
			Level10.interactable=true;
		}
		else
		if(PlayerPrefs.GetInt("CurrentLevel")>=10)
		{
			Level2.interactable=true;
			Level3.interactable=true;
			Level4.interactable=true;
			Level5.interactable=true;
			Level6.interactable=true;
			Level7.interactable=true;
			Level8.interactable=true;
			Level9.interactable=true;
			Level10.interactable=true;
			Level11.interactable=true;
			if(PlayerPrefs.GetInt("CurrentLevel")>=11)
			{
				Level12.interactable=true;
			}
			if(PlayerPrefs.GetInt("CurrentLevel")>=12)
			{
				Level13.interactable=true;
			}
			if(PlayerPrefs.GetInt("CurrentLevel")>=13)
			{
				Level14.interactable=true;
			}
			if(PlayerPrefs.GetInt("CurrentLevel")>=14)
			{
				Level15.interactable=true;
			}
		}

		// The unlock button is shown unless "unlock_levels" equals 1. Because this runs every
		// frame, the button hides as soon as that key is set.
		if(PlayerPrefs.GetInt("unlock_levels")==1)
		{
			unlockBtn.gameObject.SetActive(false);
		}
		else
		{
			unlockBtn.gameObject.SetActive(true);
		}
	}
}
