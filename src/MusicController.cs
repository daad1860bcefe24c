/*
 * Keeps one music player alive across scene loads, playing the menu clip only while the active
 * scene's build index is below 4.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MusicController : MonoBehaviour {

    public AudioClip mainScenes;
    public AudioClip gamePlay;

    GameObject[] music;

    // Use this for initialization
    void Awake () {

        music = GameObject.FindGameObjectsWithTag("SM");
        DontDestroyOnLoad(gameObject);
        
        // More than one match means a copy from an earlier scene already survives, so this newer
        // one removes itself.
        if(music.Length > 1)
        {
            Destroy(gameObject);
        }
        
        
    }
	
	// Update is called once per frame
	void Update () {
        if(SceneManager.GetActiveScene().buildIndex<4)
        {
            gameObject.GetComponent<AudioSource>().enabled = true;
            gameObject.GetComponent<AudioSource>().clip = mainScenes;
        }
        else
        {
            gameObject.GetComponent<AudioSource>().enabled = false;
        }
	}
}
