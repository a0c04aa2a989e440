/*
 * Tanker turret that turns toward the player every frame and, while active, fires pooled shots
 * from a muzzle transform. The first shot comes after one second, then shots follow two seconds
 * apart while a free one exists. The pool is a static list of ten shots shared by all tankers; the
 * first tanker to wake builds it under a new container object. Destroying any tanker drops the
 * list, so the next tanker to wake builds a fresh pool.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TankerScript : MonoBehaviour
{

    private float aimSpeed = 0;
    private float orientTransform;
    private float orientAimTransform;
    Quaternion newRotation;

    public GameObject TankerShot;
    public Transform TankerShotTransform;
    /// <summary>
    /// Shared by every tanker; null means no pool exists yet.
    /// </summary>
    public static List<GameObject> tankerShots;
    private bool shoot = true;
    IxdalioPSPlayer Player;
    public Vector3 startPos;

    void Awake()
    {

        // Only a tanker that wakes while the list is null builds the pool; later tankers reuse it.
        if (tankerShots == null)
        {
            tankerShots = new List<GameObject>();
            createShots();

        }
    }

    void OnEnable()
    {
        // Set here because PointingAim reads the player's position every frame.
        Player = IxdalioPSPlayer.instance;
        // Deactivating the object stops its coroutines, so firing is restarted on each enable.
        StartCoroutine(FireTankerShots());

    }

    // Use this for initialization
    void Start()
    {
    }


    void createShots()
    {

        // Shots are parented here rather than under a tanker, so switching a tanker off does not
        // switch its shots off.
        GameObject objectParent = new GameObject("TankerMissileContainer");
        objectParent.AddComponent<TankerShotsContainerScript>();


        for (int i = 0; i < 10; i++)
        {
            //create a new object
            GameObject objectCopy = Instantiate(TankerShot, Vector3.zero, Quaternion.identity) as GameObject;
            //assign parent transform
            objectCopy.transform.parent = objectParent.transform;

            // disable it
            objectCopy.SetActive(false);
            //add it to the list
            tankerShots.Add(objectCopy);
        }

    }

    // Update is called once per frame
    void Update()
    {
        PointingAim();
    }



    void PointingAim()
    {
        Vector3 dirVector = Player.transform.position - transform.position;
        dirVector.Normalize();
        // Example: with the player straight above, the direction is (0,1) and the angle is 90, so
        // the rotation is 0 and the sprite's up axis faces the player.
        float angle = Mathf.Atan2(dirVector.y, dirVector.x) * Mathf.Rad2Deg;
        transform.rotation = Quaternion.Euler(new Vector3(0, 0, angle - 90));
    }

    IEnumerator FireTankerShots()
    {
        yield return new WaitForSeconds(1);




        while (gameObject.activeSelf)
        {
            // When all ten shots are in flight, the loop waits one frame and tries again instead
            // of pausing two seconds.
            GameObject shots = getShots();
            if (shots != null)
            {
                shots.transform.position = TankerShotTransform.position;
                shots.transform.rotation = TankerShotTransform.rotation;
                shots.SetActive(true);

                TankerShotScript moving = shots.GetComponent<TankerShotScript>();
                // Velocity is zeroed and then set from the new rotation, so motion left over from
                // the shot's last flight does not carry over.
                moving.ResetSpeed();
                moving.ShotsSpeed();
                yield return new WaitForSeconds(2f);

            }
            else
            {
                yield return null;
            }

        }


    }

    GameObject getShots()
    {
        // Returns the first shot that is not active in the hierarchy, or null when all ten are in
        // use.
        for (int i = 0; i < tankerShots.Count; i++)
        {
            //if the object is currently active
            if (tankerShots[i].activeInHierarchy)
            {
                //continue go to the next iteration
                continue;
            }
            else
            {

                //must be reusable, take this one
                return tankerShots[i];
            }
        }

        //no reusables,return null

        return null;
    }

    void OnDestroy()
    {
        // The next tanker to wake then builds a new pool.
        tankerShots = null;
    }
}
