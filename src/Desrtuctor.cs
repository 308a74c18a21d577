/*
 * A trigger that breaks each collider tagged block that enters it, using the player effect type.
 * It also gives medium haptics and a small camera shake, cancels the controller's jump, and plays
 * particles and the break sound.
 */
using UnityEngine;
using PribeNex;

public class Desrtuctor : MonoBehaviour
{
    public PlayerController controlelr;
    public ParticleSystem fx;

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "block")
        {
            HapticManager.Impact(ImpactFeedback.Medium);
            MSingleton<CameraShake>.Instance.ShakeSmall();
            other.GetComponent<SubBlock>().DestroySubBlock(FxType.DestroyedByPlayer);
            controlelr.CancelJump();
            fx.Play(true);

            MSingleton<SoundManager>.Instance.PlaySingleSfx(Sfx_Single.BreakBlock);
        }

    }
}
