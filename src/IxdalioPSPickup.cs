/*
 * Collectible in a level: PickMeUp hides it at once and, for Star and Speed types, plays the
 * pickup sound with randomized arguments and effect 2 at its position.
 */
using UnityEngine;

public class IxdalioPSPickup : MonoBehaviour {

	/// <summary>
	/// IxdalioPSLevel counts pickups whose type is exactly Star toward the level's star total.
	/// </summary>
	public string type = "Star";
	public AudioClip goldPickupSound;
	
	public float boostPower = 500f;
	public float enginePower = 3f;
	
	private bool pickedUp;
	
	public Animator anim;
	
	private IxdalioPSFXController FX;
	
	private IxdalioPSGameController game;
	
	public void Start() {
		FX = IxdalioPSFXController.instance;
		game = IxdalioPSGameController.instance;
		anim = GetComponent<Animator>();
	}
	
	public void PickMeUp() {
		gameObject.SetActive(false);
		pickedUp = true;
		
		if (type == "Star") {
			SoundController.instance.Play(goldPickupSound, Random.Range (0.75f, 0.5f), Random.Range (1.1f, 0.9f));
			FX.Play(2, transform.position);
		} else if (type == "Speed") {
			SoundController.instance.Play(goldPickupSound, Random.Range (0.75f, 0.5f), Random.Range (1.1f, 0.9f));
			FX.Play(2, transform.position);
		}
	}
	
	public void Disable() {
		gameObject.SetActive(false);
	}
}
