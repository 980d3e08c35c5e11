using UnityEngine;
using System.Reflection;

/// <summary>
/// Pairs an object with a parameterless method that draws its GUI.
/// </summary>
public class DevDrawTask
{
	public string label;
	public object target;
	private MethodInfo callback;// function.
	
	/// <summary>
	/// Initializes a new instance of the <see cref="DevDrawTask"/> class.
	/// </summary>
	/// <param name='_target'>
	/// Target.
	/// </param>
	/// <param name='_label'>
	/// _label.
	/// </param>
	/// <param name='_callback'>
	/// _callback.
	/// </param>
	public DevDrawTask( object _target, string _label, MethodInfo _callback )
	{
		target= _target;
		label= _label;
		callback= _callback;
	}
	
	public void OnGUI()
	{
		try
		{
			if( target != null )
			{
				// Only ArgumentException is caught below; an exception thrown inside the drawing
				// method arrives wrapped in TargetInvocationException and is not caught.
				callback.Invoke( target, null );
			}
			else
			{
				GUILayout.Label( "DrawTask [" + callback.Name + "] target null." );
			}
		}
		catch( System.ArgumentException )
		{
			GUILayout.Label( "DrawTask [" + callback.Name + "] exception." );
		}
	}
}

// use for tagging function.
[System.AttributeUsage( System.AttributeTargets.Method )]
public class DevGUICallBack : System.Attribute
{
	public string Label= System.String.Empty;
	public float width;
	public float height;
	public float top;
	public float left;
	public bool visible;
	public DevGUICallBack( string label= "", float width= 0, float height= 0, float top= 0, float left= 0, bool visible=false )
	{
		this.Label= label;
		this.width= width;
		this.height= height;
		this.top= top;
		this.left= left;
		this.visible= visible;
	}
}
