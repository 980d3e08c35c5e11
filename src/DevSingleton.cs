/*
 * Gives each subclass a static Instance, found lazily by scene search or set in Awake; a duplicate
 * only logs a warning, keeping the first.
 */
using UnityEngine;

public class DevSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
	static T instance;
	public static T Instance
	{
		get {
			if(instance == null)
			{
				instance = (T) FindObjectOfType(typeof(T));
			}

			return instance;
		}
	}

	public virtual void Awake()
	{
		if(instance != null && instance.GetInstanceID() != this.GetInstanceID())
		{
			Debug.LogWarning("Mutiple instances of singleton "+ name, this);
		}
		else
		{
			instance = this as T;
		}
	}
}
