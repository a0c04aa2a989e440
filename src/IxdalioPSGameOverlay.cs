/*
 * Fades a UI image's alpha up when the object is enabled and down when Disable is called, changing
 * it by 0.01 on each scheduled Invoke step and deactivating the object once alpha reaches zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class IxdalioPSGameOverlay : MonoBehaviour
{

    public Image fadeImage;

	public void OnEnable(){
	    CancelInvoke();
	    // The delay is 0.01 multiplied by Time.timeScale, so it is 0.01 seconds at a scale of 1.
	    Invoke("Fade", 0.01f * Time.timeScale);
    }

	public void Disable(){
	    CancelInvoke();
	    Invoke("FadeDown", 0.01f * Time.timeScale);
    }

	public void Fade(){

	    float currentA = fadeImage.color.a;

	    if (currentA < 0.25f)
		    currentA += 0.01f;
	    else
		    CancelInvoke();
	
	    ChangeColorAlpha(currentA);
	
	    Invoke("Fade", 0.01f * Time.timeScale);
    }

	public void FadeDown(){
	    float currentA = fadeImage.color.a;
	
	    if (currentA > 0f)
		    currentA -= 0.01f;
	    else{
		    gameObject.SetActive(false);
		    CancelInvoke();
	    }
	
	    ChangeColorAlpha(currentA);
	
	    Invoke("FadeDown", 0.01f * Time.timeScale);
    }

	public void ChangeColorAlpha(float a){
	    Color c = fadeImage.color;
	    c.a = a;
	    fadeImage.color = c;
    }

}
