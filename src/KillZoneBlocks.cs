/*
 * Destroys each SubBlock tagged block that enters this trigger, using the lava effect type.
 */
using UnityEngine;

public class KillZoneBlocks : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "block")
        {
            other.GetComponent<SubBlock>().DestroySubBlock(FxType.DestroyedByLava);
        }
    }
}
