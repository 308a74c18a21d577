/*
 * On start, sets its local position to z -0.01 and enables one randomly chosen renderer from deco.
 */
using UnityEngine;

public class GroundDeco : MonoBehaviour
{
    [SerializeField]
    public SpriteRenderer[] deco;

    private void Start()
    {
        transform.localPosition = new Vector3(0, 0, -0.01f);
         deco[Random.Range(0, deco.Length)].enabled = true; 
    }
}
