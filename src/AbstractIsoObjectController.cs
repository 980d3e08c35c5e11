using UnityEngine;

/// <summary>
/// Base of the components that move an IsoObject: isoObj is the one on this object, found in Awake.
/// </summary>
[RequireComponent(typeof(IsoObject))]
public abstract class AbstractIsoObjectController : MonoBehaviour {
    protected IsoObject isoObj;

    void Awake() {
        isoObj = GetComponent<IsoObject>();
    }
}
