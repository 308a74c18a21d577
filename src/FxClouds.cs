/*
 * Scrolls the object left in local space at speed units per second and, once x reaches minX, jumps
 * it back to startX to loop.
 */
using UnityEngine;

public class FxClouds : MonoBehaviour {
    public float minX;
    public float startX;
    public float speed = 1;

    private void Update() {
        transform.localPosition = Vector3.MoveTowards(transform.localPosition, transform.localPosition + Vector3.left, Time.deltaTime * speed);

        if (transform.localPosition.x <= minX) {
            transform.localPosition = new Vector3(startX, transform.localPosition.y, transform.localPosition.z);
        }
    }
}
