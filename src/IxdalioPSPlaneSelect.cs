/*
 * Cycles one index through parallel arrays of plane sprites and animator controllers. It shows the
 * chosen sprite on this object's Image and gives the chosen controller to the player's Animator.
 */
using UnityEngine;

public class IxdalioPSPlaneSelect : MonoBehaviour {

    public RuntimeAnimatorController[] planeAnimators;
    public Sprite[] planeImages;
    public int iterator;


	public void NextPlane(){
		// Wraps forward, so index 2 of 3 becomes 0.
		iterator = (iterator + 1) % planeAnimators.Length;
		ChangePlane();
	}

	public void PrevPlane(){
		iterator--;
		if (iterator < 0)
			iterator = planeAnimators.Length - 1;
		ChangePlane();
	}

	public void ChangePlane(){
		GetComponent<UnityEngine.UI.Image>().sprite = planeImages[iterator];
		IxdalioPSPlayer.instance.gameObject.GetComponent<Animator>().runtimeAnimatorController = planeAnimators[iterator];
	}
	
	
}
