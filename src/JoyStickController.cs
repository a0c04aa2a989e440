/*
 * Tints the joystick image gray when a touch begins and white again once no finger is on the
 * screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class JoyStickController : MonoBehaviour
{

    public Transform Joystick;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.touchCount == 0)
        {
            Joystick.GetComponent<Image>().color = Color.white;
        }

        if (Input.touchCount > 0)
        {
            // Gray is set only on the frame touch 0 begins; a held touch leaves the color as it
            // is.
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {

                Joystick.GetComponent<Image>().color = Color.gray;
            }
        }
    }
}
