/*
 * Advances a chain of steps: hides this object and shows the next.
 */
using UnityEngine;

public class Tutorials : MonoBehaviour {

    public GameObject next;
	

    public void GOTIT()
    {
        gameObject.SetActive(false);
        next.gameObject.SetActive(true);
    }
}
