/*
 * Handles the two rate-prompt buttons: each hides the prompt and saves the rated flag, which is
 * true only after opening the store page.
 */
using UnityEngine;

public class RateScript : MonoBehaviour
{
    public Transform RateScreen;

    public void Later()
    {
        PlayerData.GetInstance().HasRatedGame = false;
        SaveData.SaveProgress();

        RateScreen.gameObject.SetActive(false);
    }

    public void Yes()
    {
        Application.OpenURL("market://details?id=com.example.skygame");
        RateScreen.gameObject.SetActive(false);

        PlayerData.GetInstance().HasRatedGame = true;
        SaveData.SaveProgress();
    }

    void Start()
    {

    }

    void Update()
    {

    }
}
