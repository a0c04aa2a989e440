/*
 * Level button whose PlayerPrefs flag, stored under the level name, decides whether it is shown
 * faded and whether it loads its scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelButton : MonoBehaviour
{

    public string levelName;

    void Start()
    {
        // Level "1" is marked unlocked on every start.
        PlayerPrefs.SetInt("1", 1);

        if (PlayerPrefs.GetInt(levelName) == 0)
        {
            gameObject.GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,0.5f);
        }
        else
        {
            gameObject.GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,1f);
        }
        

       
    }

    public void LoadLevel()
    {
        // Only a flag of exactly 1 loads the scene "Level_" plus the name.
        if (PlayerPrefs.GetInt(levelName) == 1)
        {
            SceneManager.LoadScene("Level_" + levelName);
        }
    }

    void Update()
    {

    }
}
