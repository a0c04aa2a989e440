/*
 * Menu navigation between the start screen, the world screen and three level screens, done by
 * switching their GameObjects on and off. Start shows the world screen with every level screen
 * hidden. SelectWorld swaps the world screen for whichever level screen is assigned as active.
 */
using UnityEngine;
using UnityEngine.UI;

public class WorldSelectScript : MonoBehaviour
{
    public GameObject WorldScreen;
    IxdalioPSGameController game;
    int world_no;
    public GameObject Active_level_Screen;
    public GameObject level_Screen1;
    public GameObject level_Screen2;
    public GameObject level_Screen3;
    public GameObject HomeScreen;
    public GameObject startScreen;



    void Start()
    {
        game = IxdalioPSGameController.instance;
        WorldScreen.SetActive(true);
        level_Screen1.SetActive(false);
        level_Screen2.SetActive(false);
        level_Screen3.SetActive(false);

    }

    public void SelectWorld()
    {
        WorldScreen.SetActive(false);
        // Active_level_Screen is one of the level screens hidden in Start and in the back actions.
        Active_level_Screen.SetActive(true);
    }

    public void GoHome()
    {
        HomeScreen.SetActive(true);
        WorldScreen.SetActive(false);
        level_Screen1.SetActive(false);
        level_Screen2.SetActive(false);
        level_Screen3.SetActive(false);
    }

    public void FromLevelGoBack()
    {
        WorldScreen.SetActive(true);
        level_Screen1.SetActive(false);
        level_Screen2.SetActive(false);
        level_Screen3.SetActive(false);
    }


    public void FromWorldGoBack()
    {
        // Uses the controller singleton taken in Start, so Start must have run before this is
        // called.
        game.Mode("Main");
        WorldScreen.SetActive(false);
        startScreen.SetActive(true);

    }
}
