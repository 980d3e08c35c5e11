/*
 * Moves an isometric object each frame by the Vertical and Horizontal input axes, scaled by frame
 * time and speed, and adds the result to its position.
 */
using UnityEngine;

public class SimpleIsoObjectController : AbstractIsoObjectController {
    public float speed = 10f;

    void Update() {
        translate(Isometric.vectorToIsoDirection(IsoDirection.North) * Input.GetAxis("Vertical") * Time.deltaTime * speed);
        translate(Isometric.vectorToIsoDirection(IsoDirection.East) * Input.GetAxis("Horizontal") * Time.deltaTime * speed);
    }

    public void translate(Vector3 direction) {
        isoObj.Position += direction;
    }
}
