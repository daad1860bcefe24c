/*
 * Panel actions: Store loads build index 2, and Cancel hides the panel itself.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public class OOPSPanel : MonoBehaviour {


	public void BuyMore()
    {
    }

    public void Store()
    {
        SceneManager.LoadScene(2);
    }

    public void Cancel()
    {
        gameObject.SetActive(false);
    }
}
