/*
 * Plays its particle effect, including children, and the Burned sound whenever a collider tagged
 * Lava enters its trigger.
 */
using UnityEngine;

public class BurnFx : MonoBehaviour
{
    public ParticleSystem fx;
    public bool isActivated = true;

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Lava")
        {
            fx.Play(true);
            MSingleton<SoundManager>.Instance.PlaySingleSfx(Sfx_Single.Burned);
        }
    }
}
