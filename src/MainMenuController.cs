using UnityEngine;

/// <summary>
/// Its Start and Update have no body, so this component takes no action.
/// </summary>
public class MainMenuController : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
