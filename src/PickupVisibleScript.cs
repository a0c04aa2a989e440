/*
 * Each frame, pauses the object's Animator while it is outside the main camera's viewport and
 * resumes it once inside again.
 */
using UnityEngine;

public class PickupVisibleScript : MonoBehaviour
{
    void Update()
    {

        Vector3 viewPos = Camera.main.WorldToViewportPoint(transform.position);

        if (viewPos.x < 0 || viewPos.x > 1 || viewPos.y < 0 || viewPos.y > 1)
        {
            OnBecameInvisible();
        }
        else
        {
            OnBecameVisible();
        }

    }

    void OnBecameInvisible()
    {
        // The Animator is optional; objects without one are left as they are.
        if (gameObject.GetComponent<Animator>())
        {
            gameObject.GetComponent<Animator>().enabled = false;
        }
    }

    void OnBecameVisible()
    {
        if (gameObject.GetComponent<Animator>())
        {
            gameObject.GetComponent<Animator>().enabled = true;
        }
    }
}
