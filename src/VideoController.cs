/*
 * Plays an intro movie full screen only while the saved VideoPlayed flag is 0, which includes a
 * fresh install because a missing key reads as 0.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class VideoController : MonoBehaviour
{
    //-------------------Private Variable ------------------
    private string videoName = "Video.mp4";

    void Awake()
    {
        if (PlayerPrefs.GetInt("VideoPlayed") == 0)
        {
            StartCoroutine (StartVideo ());
        }
    }

    IEnumerator StartVideo()
    {
        Handheld.PlayFullScreenMovie(videoName, Color.white, FullScreenMovieControlMode.CancelOnInput, FullScreenMovieScalingMode.Fill);
        yield return new WaitForEndOfFrame ();
        // The flag is set once the frame ends, so later loads skip the video.
        PlayerPrefs.SetInt ("VideoPlayed", 1);
    }

    public void SkipVideo()
    {
        StopAllCoroutines ();
    }
}
