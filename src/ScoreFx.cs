/*
 * Shows a message on the label, then destroys its object after one second.
 */
using UnityEngine;

public class ScoreFx : MonoBehaviour {
    public TextMesh label;

    public void Init(string msg) {
        label.text = msg;
        Destroy(this.gameObject, 1);
    }
}
