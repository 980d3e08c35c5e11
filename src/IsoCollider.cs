using UnityEngine;

/// <summary>
/// Gives an IsoObject a body in physics: the ghost, a separate object in iso space with a box
/// collider of the object's size and a Rigidbody. Forces and moves go to the ghost, and the
/// IsoObject follows the ghost's position every frame.
/// </summary>
[RequireComponent(typeof(IsoObject))]
public class IsoCollider : MonoBehaviour
{
    /// <summary>
    /// Made in Awake, not set in the inspector; destroyed with this component.
    /// </summary>
    [System.NonSerialized]
    public GameObject ghost;

    private IsoObject _isoObject;

    void Awake()
    {
        _isoObject = GetComponent<IsoObject>();

        ghost = new GameObject(name + " Ghost");
        ghost.transform.position = _isoObject.Position;
        var boxCollider = ghost.AddComponent<BoxCollider>();
        boxCollider.size = _isoObject.Size;
        // Position is the box's corner, so the collider is centred half a size from it.
        boxCollider.center = _isoObject.Size * 0.5f;
        var body = ghost.AddComponent<Rigidbody>();
        // Only the ghost's position maps back to the IsoObject, so it must not turn.
        body.freezeRotation = true;
    }

    void LateUpdate()
    {
        _isoObject.Position = ghost.transform.position;
    }

    void OnDestroy()
    {
        Destroy(ghost);
    }
}
