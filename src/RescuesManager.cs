using UnityEngine;

public class RescuesManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	

    /// <summary>
    /// Fires only when one collider is a trigger and a Rigidbody is involved.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        print("bla bla");
    }
}
