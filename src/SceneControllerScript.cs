/*
 * Each frame, switches pooled enemies on and off by their horizontal distance from the player, so
 * only those near the player are active. Plain planes wake 0 to 8 units ahead and sleep more than
 * 8 behind, and tankers use 7 for both. Firing planes wake 0 to 10 units ahead, start climbing
 * once within 5 units, and are switched off with gravity cleared once above a height of 10. The
 * player comes from its singleton, which must exist before this object wakes.
 */
using UnityEngine;
using System.Collections.Generic;

public class SceneControllerScript : MonoBehaviour
{

    public List<GameObject> enemyAeroplanes;
    private List<Vector3> enemyStartPos = new List<Vector3>();
    public List<GameObject> fireEnemyAeroplane;
    public List<GameObject> Tankers;
    public static SceneControllerScript instance;
    public IxdalioPSPlayer player;
    private IxdalioPSGameController game;

    void Awake()
    {
        // HandleEnemy reads the player's position every frame, so the singleton must already be
        // set here.
        player = IxdalioPSPlayer.instance;
    }

    void OnEnable()
    {
        // Fetched again on each enable, so the reference follows the current singleton.
        player = IxdalioPSPlayer.instance;
    }


    void Update()
    {
        HandleEnemy();
    }
    void HandleEnemy()
    {

        for (int x = 0; x < enemyAeroplanes.Count; x++)
        {
            if (enemyAeroplanes[x].activeSelf == false)
            {
                // Example: a plane at x=20 with the player at x=14 gives distX=6; that is ahead
                // and under 8, so the plane is switched on.
                float distX = enemyAeroplanes[x].transform.position.x - player.transform.position.x;
                if (distX > 0)
                {
                    if (distX < 8f)
                    {
                        enemyAeroplanes[x].SetActive(true);
                    }
                }
            }

            // This runs after the wake step, so a plane switched on above is also tested in the
            // same pass; a distX below -8 means more than 8 units behind.
            if (enemyAeroplanes[x].activeSelf == true)
            {
                float distX = enemyAeroplanes[x].transform.position.x - player.transform.position.x;
                if (distX < -8)
                {
                    enemyAeroplanes[x].SetActive(false);

                }
            }
        }

        for (int x = 0; x < fireEnemyAeroplane.Count; x++)
        {
            if (fireEnemyAeroplane[x].activeSelf == false)
            {
                float distX = fireEnemyAeroplane[x].transform.position.x - player.transform.position.x;
                // distY has only an upper bound, so a plane below the player still wakes when it
                // is 0 to 10 units ahead.
                float distY = fireEnemyAeroplane[x].transform.position.y - player.transform.position.y;
                if (distX > 0)
                {
                    if (distX < 10f && distY < 4f)
                    {
                        fireEnemyAeroplane[x].SetActive(true);
                    }
                }
            }
            if (fireEnemyAeroplane[x].activeSelf == true)
            {
                if (fireEnemyAeroplane[x].activeSelf == true)
                {
                    float distX = fireEnemyAeroplane[x].transform.position.x - player.transform.position.x;
                    // A negative gravity scale makes the body rise once the player is within 5
                    // units horizontally, including after the player has passed it.
                    if (distX < 5f)
                    {
                        fireEnemyAeroplane[x].GetComponent<Rigidbody2D>().gravityScale = -1;
                    }
                }
            }

            if (fireEnemyAeroplane[x].activeSelf == true)
            {
                if (fireEnemyAeroplane[x].transform.position.y > 10f)
                {
                    // Gravity is cleared before the plane is switched off, so a plane woken again
                    // does not start out climbing.
                    fireEnemyAeroplane[x].GetComponent<Rigidbody2D>().gravityScale = 0;
                    fireEnemyAeroplane[x].SetActive(false);
                }
            }
        }

        for (int x = 0; x < Tankers.Count; x++)
        {
            if (Tankers[x].activeSelf == false)
            {
                // Tankers use a 7 unit window: they wake 0 to 7 units ahead and sleep more than 7
                // units behind.
                float distX = Tankers[x].transform.position.x - player.transform.position.x;
                if (distX > 0)
                {
                    if (distX < 7f)
                    {
                        Tankers[x].SetActive(true);
                    }
                }
            }

            if (Tankers[x].activeSelf == true)
            {
                float distX = Tankers[x].transform.position.x - player.transform.position.x;
                if (distX < -7)
                {
                    Tankers[x].SetActive(false);

                }
            }
        }
    }

}
