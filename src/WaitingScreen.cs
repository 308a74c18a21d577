/*
 * A waiting overlay. Init sets the label, can show a manual close button, and returns
 * DestroyWaitingPopup as the caller's close action. Closing plays the Hide animation, and OnHided
 * destroys the object.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;



public class WaitingScreen : MonoBehaviour {
    public Animator animator;
    public Text label;
    public GameObject allowToDestroy;

    public System.Action Init(string text, bool enableDestroyBtn = false) {
        label.text = text;

        if (enableDestroyBtn) {
            StartCoroutine("EnableDestroyBtnCorutine");
        }
        return DestroyWaitingPopup;
    }


    private IEnumerator EnableDestroyBtnCorutine() {
        // Real-time wait, so the button still appears when timeScale is zero.
        yield return new WaitForSecondsRealtime(4f);

        allowToDestroy.SetActive(true);
    }

    public void OnButtonManualDestroy() {
        DestroyWaitingPopup();
    }

    public void DestroyWaitingPopup() {
        if (animator != null) {
            animator.Play("Hide", 0, 0f);
        }
    }

    public void OnHided() {
        Destroy(this.gameObject);
    }
}
