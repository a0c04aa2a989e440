using UnityEngine;

public class TankScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Deactivates the tank as soon as it leaves the 0 to 1 viewport rectangle.
        Vector3 viewPos = Camera.main.WorldToViewportPoint(transform.position);

        if (viewPos.x < 0 || viewPos.x > 1 || viewPos.y < 0 || viewPos.y > 1)
        {
            OnBecameInvisible();
        }
	}

    void OnBecameInvisible()
    {
        gameObject.SetActive(false);
    }
}
