using UnityEngine;

/// <summary>
/// Turns 1000 degrees per second about local Y, independent of frame rate.
/// </summary>
public class MainRotorRotaion : MonoBehaviour {


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        transform.Rotate(0, 1000 * Time.deltaTime, 0);
    }
}
