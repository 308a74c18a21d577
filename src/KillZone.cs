/*
 * A lava trigger. A Player collider starts game-over preparation. A Princess gets the burn effect
 * placed one unit below her, the Burned sound, a decrement of princessCount so another can appear,
 * and destruction after one second.
 */
using UnityEngine;
using PribeNex;

public class KillZone : MonoBehaviour
{
    public ParticleSystem bFx;

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            MSingleton<GameManager>.Instance.PrepeareForGameOver();
        }
        else if (other.tag == "Princess")
        {
            bFx.transform.position = other.transform.position - Vector3.up;
            MSingleton<SoundManager>.Instance.PlaySingleSfx(Sfx_Single.Burned);
            bFx.Play();
            Block.princessCount--;
            Destroy(other.gameObject, 1);

        }

    }
}
