/*
 * Resets time scale and volume from PlayerPrefs; Loader opens scene 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Loading : MonoBehaviour
{
	void Start ()
	{
		Time.timeScale=1;
		AudioListener.volume = PlayerPrefs.GetFloat("SoundVol");
	}
	public void Loader ()
	{
		SceneManager.LoadScene(1);
	}
}
