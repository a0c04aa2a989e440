using UnityEngine;

/// <summary>
/// Marker type; checkpoint resets look it up and deactivate its active children.
/// </summary>
public class TankerShotsContainerScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
