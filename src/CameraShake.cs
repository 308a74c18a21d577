/*
 * Restarts the animator's "Small" state from its first frame on each call.
 */
using UnityEngine;

public class CameraShake : MSingleton<CameraShake> {
    public Animator animator;


    /// <summary>
    /// Shake Small
    /// </summary>
    public void ShakeSmall() {
        animator.Play("Small", 0, 0);
    }
}
