/*
 * One grid cell of a Block. It ignores collisions while its piece slides, becomes a solid
 * kinematic tile on the Block layer once the piece lands, and picks its sprite from which
 * neighbouring cells exist. RefreshSkin probes one unit up, left, right and down with small sphere
 * checks on mask, maps the result to a SptiteType, and turns top decoration on, returning true,
 * only when nothing is above. DestroySubBlock removes the cell once, with lava effects when asked,
 * and placed cells re-skin neighbours within two units so edges update.
 */
using UnityEngine;
using PribeNex;

public class SubBlock : MonoBehaviour
{
    private static int groundDecoCounter = 0;

    public GameObject burnFx;
    public DecoContainer decoManager;
    public LayerMask mask;
    public Rigidbody rigid;
    public Collider collider;
    public new SpriteRenderer renderer;

    public bool isPlaced = false;
    public GameObject groundDeco;

    /// <summary>
    /// Cleared by DestroySubBlock. After that, SetAsStatic, RefreshSkin and further destroy calls
    /// do nothing.
    /// </summary>
    public bool isWaitingToBeDestroyed = true;

    /// <summary>
    /// Only the collider is toggled; the renderer stays as it is.
    /// </summary>
    public void SetInvisible()
    {
        collider.enabled = false;
    }

    public void SetVisible()
    {
        collider.enabled = true;
    }

    /// <summary>
    /// Z is forced to 0 so tiles share one plane. Kinematic keeps physics from moving the tile, and
    /// a non-trigger collider makes it solid.
    /// </summary>
    public void SetAsStatic()
    {
        if (!isWaitingToBeDestroyed)
            return;

        gameObject.layer = LayerMask.NameToLayer("Block");
        isPlaced = true;
        rigid.isKinematic = true;
        collider.isTrigger = false;
        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, 0);
    }

    public void DestroySubBlock(FxType fxType = FxType.None)
    {
        if (!isWaitingToBeDestroyed)
            return;
        isWaitingToBeDestroyed = false;
        switch (fxType)
        {
            case FxType.None:
                break;
            case FxType.DestroyedByPlayer:
                break;
            case FxType.DestroyedByLava:
                MSingleton<SoundManager>.Instance.PlaySfxSeqence(Sfx_Sequence.Lava);
                Instantiate(burnFx, transform.position, Quaternion.identity);
                break;
            default:
                break;
        }
        // A disabled collider is ignored by physics queries, so neighbours re-skinning below
        // already treat this cell as empty even though Destroy is deferred.
        collider.enabled = false;
        Destroy(this.gameObject);
        // Only placed tiles affect neighbours' skins, because a falling cell is not part of the
        // map.
        if (isPlaced)
        {
            Collider[] area = Physics.OverlapSphere(transform.position, 2f, mask);
            foreach (var collider in area)
            {
                SubBlock block = collider.GetComponent<SubBlock>();
                if (block != null)
                {
                    block.RefreshSkin();
                }
            }
        }
    }

    public bool IsBlockOnBottom()
    {
        // A 0.2 radius at one unit down reaches only the centre of the cell directly below on the
        // unit grid.
        return Physics.CheckSphere(transform.position + Vector3.down, 0.2f, mask);
    }
    public bool RefreshSkin()
    {

        if (!isWaitingToBeDestroyed)
            return false;
        SptiteType type = SptiteType.Ground_Solid;

        bool c_Up = Physics.CheckSphere(transform.position + Vector3.up, 0.2f, mask);
        bool c_Left = Physics.CheckSphere(transform.position + Vector3.left, 0.2f, mask);
        bool c_Right = Physics.CheckSphere(transform.position + Vector3.right, 0.2f, mask);

        bool c_Bottom = Physics.CheckSphere(transform.position + Vector3.down, 0.2f, mask);

        // For example, with nothing above, a neighbour on the right and one below, the cell gets
        // Ground_Left. With something above plus both side neighbours, no branch assigns a value
        // and the cell keeps Ground_Solid.
        if (c_Up)
        {
            if (!c_Left)
            {
                if (!c_Right)
                {
                    if (c_Bottom)
                        type = SptiteType.Ground_Solid;
                    else
                        type = SptiteType.Ground_Solid_Both;
                }
                else
                {
                    if (c_Bottom)
                        type = SptiteType.Ground_Solid;
                    else
                        type = SptiteType.Ground_Solid_Left;
                }
            }
            else
            {
                if (!c_Right)
                {
                    if (c_Bottom)
                        type = SptiteType.Ground_Solid;
                    else
                    type = SptiteType.Ground_Solid_Right;

                }

            }
        }
        else
        {
            if (!c_Left)
            {

                if (c_Right) //Right
                {
                    if (c_Bottom)
                        type = SptiteType.Ground_Left;
                    else
                        type = SptiteType.Ground_Left_Left;

                }
                else // !Right
                {
                    if (c_Bottom)
                        type = SptiteType.Ground_SingleTopWithGround;
                    else
                        type = SptiteType.Ground_SingleTopNoGroundBelow;

                }

            }
            else //Left
            {
                if (c_Right)
                {
                    if (c_Bottom)
                        type = SptiteType.Ground_Middle;
                    else
                        type = SptiteType.Ground_Middle;

                }
                else// !Right
                {
                    if (c_Bottom)
                        type = SptiteType.Ground_Right;
                    else
                        type = SptiteType.Ground_Right_Right;

                }

            }

        }

        renderer.sprite = MSingleton<GameData>.Instance.GetSprite(type);

        // True marks a top-surface tile, which Block uses to place a princess.
        if (!c_Up)
        {
            decoManager.ActicvateTopDeco();
            return true;
        }
        decoManager.DeactivateTopDeco();
        return false;
    }


}
