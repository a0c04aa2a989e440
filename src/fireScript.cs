/*
 * Enemy plane that drifts toward the player's height and, while active, fires pooled missiles from
 * a launch transform. The first missile comes after one second, then missiles follow two seconds
 * apart while a free one exists. The pool is a static list of ten missiles shared by all
 * instances; the first to wake builds it, and destroying any instance drops it. Each enable puts
 * the plane back at its waking position and restarts firing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class fireScript : MonoBehaviour
{

    private Rigidbody2D rb2d;
    public IxdalioPSPlayer Player;
    private float posY;


    public Transform missileTransform;
    public GameObject Missile;
    public static List<GameObject> missiles;
    public Vector3 startPos;

    void Awake()
    {
        // Recorded once, so each later enable returns the plane to where it first stood in the
        // scene.
        startPos = gameObject.transform.position;
        if (missiles == null)
        {

            missiles = new List<GameObject>();
            createMissile();

        }

    }

    void OnEnable()
    {
        rb2d = gameObject.GetComponent<Rigidbody2D>();
        gameObject.transform.position = startPos;
        Player = IxdalioPSPlayer.instance;
        // Deactivating stops coroutines, so firing starts afresh on each enable.
        StartCoroutine(FireMissile());

    }

    // Use this for initialization
    void Start()
    {

    }

    void createMissile()
    {
        for (int i = 0; i < 10; i++)
        {
            //create a new object
            GameObject objectCopy = (GameObject)GameObject.Instantiate(Missile, missileTransform.position, missileTransform.rotation);

            // disable it
            objectCopy.SetActive(false);
            //add it to the list
            missiles.Add(objectCopy);
        }

    }

    IEnumerator FireMissile()
    {
        yield return new WaitForSeconds(1);


        while (gameObject.activeSelf)
        {
            GameObject missile = getMissile();
            if (missile == null)
            {
                // No free missile: wait one frame and retry instead of pausing two seconds.
                yield return null;
                continue;
            }
            missile.transform.position = missileTransform.position;
            missile.transform.rotation = missileTransform.rotation;
            missile.SetActive(true);

            MissileScript moving = missile.GetComponent<MissileScript>();
            
            // Zeroing first keeps leftover motion from the missile's last flight from carrying
            // over.
            moving.ResetVelocity();
            moving.FireSpeed();

            yield return new WaitForSeconds(2f);
        }


    }


    // Update is called once per frame
    void Update()
    {
        // A new random target height near the player's is drawn each frame.
        posY = Random.Range(Player.transform.position.y + 1, Player.transform.position.y - 1);
        Vector3 newPos = new Vector3(transform.position.x, posY, 0);
        // Lerping by deltaTime closes only a fraction of the gap each frame, about 1/60 at 60 fps,
        // so the plane drifts instead of jumping.
        transform.position = Vector3.Lerp(transform.position, newPos, Time.deltaTime);


    }


    GameObject getMissile()
    {
        // Returns the first missile that is not active in the hierarchy, or null when all ten are
        // in flight.
        for (int i = 0; i < missiles.Count; i++)
        {
            //if the object is currently active
            if (missiles[i].activeInHierarchy)
            {
                //continue go to the next iteration
                continue;
            }
            else
            {

                //must be reusable, take this one
                return missiles[i];
            }
        }

        //no reusables,return null

        return null;
    }

    void OnDestroy()
    {
        // The next instance to wake then builds a new pool.
        missiles = null;
    }
}
