/*
 * Exposes an IsoObject's position and, in the editor, draws a yellow sphere gizmo at that position
 * after isometric projection.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(IsoObject))]
public class Node : MonoBehaviour {

    [SerializeField]
    private IsoObject obj;

    public Vector3 Position
    {
        get { return obj.Position; }
        private set { obj.Position = value; }
    }

    private void Start()
    {
        // Start overwrites the serialized reference with the IsoObject that RequireComponent
        // guarantees on the same GameObject.
        obj = GetComponent<IsoObject>();

    }

    private void OnDrawGizmos()
    {
        Gizmos.color = Color.yellow;
        Gizmos.DrawSphere(Isometric.isoProjection(obj.Position), 0.3f);
    }
}
