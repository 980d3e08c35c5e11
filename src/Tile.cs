/*
 * Position and Size read and write the IsoObject on this object, adding one if it is missing;
 * canBeReached is a plain flag.
 */
using UnityEngine;

[RequireComponent(typeof (IsoObject))]
public class Tile : MonoBehaviour {
	public Vector3 Position{
		get{
			return this.GetOrAddComponent<IsoObject>().Position;
		}
		set{
			this.GetOrAddComponent<IsoObject>().Position = value;
		}
	}

	public Vector3 Size{
		get{
			return this.GetOrAddComponent<IsoObject>().Size;
		}
		set{
			this.GetOrAddComponent<IsoObject>().Size = value;
		}
	}

	public bool canBeReached = true;
}
