/*
 * Two-page menu that starts on the main screen and swaps it for the world page when asked.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectWorldScript : MonoBehaviour {
    public GameObject mainScreen;
    public GameObject worldPage;
	// Use this for initialization
	void Start () 
    {
	    mainScreen.SetActive(true);
        worldPage.SetActive(false);
	}

    public void GoToWorldPage()
    {
        mainScreen.SetActive(false);
        worldPage.SetActive(true);
    }

}
