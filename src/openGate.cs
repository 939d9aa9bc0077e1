/*
 * When a Player-tagged collider enters the trigger, this enables the gate's motion component and
 * shows a fill image. It also starts a once-a-second fill of the button image, and after five
 * seconds disables the motion and hides the fill image again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Utility;

public class openGate : MonoBehaviour
{
    public AutoMoveAndRotate Gate;
    public Image buttonFillImage;
    public GameObject FillImage;

    // Use this for initialization
    void Start ()
    {
        Gate.enabled = false;
        buttonFillImage.fillAmount = 0;
        FillImage.SetActive(false);
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            Gate.enabled = true;
            StartCoroutine("fill");
            FillImage.SetActive(true);
            // Five seconds is longer than the four fill steps, so the fill usually completes
            // first.
            Invoke("StopGate", 5);
        }
       
    }

    void StopGate ()
    {
        Gate.enabled = false;
        FillImage.SetActive(false);
    }

    IEnumerator fill()
    {
        yield return new WaitForSeconds(1);
        buttonFillImage.fillAmount += 0.25f;
        // The fill rises 0.25, 0.5, 0.75, then 1.0. The coroutine restarts itself only while the
        // amount is below 0.9, so it stops after the fourth step.
        if (buttonFillImage.fillAmount < 0.9f)
        {
            StartCoroutine("fill");
        }
       
    }
}
