using UnityEngine;
using System.Collections.Generic;
using System.Reflection;

/// <summary>
/// Collects the methods the dev components tag with DevGUICallBack and draws them in IMGUI windows,
/// one window per label. The toggle key shows or hides the whole dev GUI; a toolbar along the top
/// shows or hides each window.
/// </summary>
public class DevManager : DevSingleton<DevManager>
{
	public KeyCode toggleKey= KeyCode.BackQuote;
	public bool showGUI;
	public float toolbarHeight= 30.0f;
	
	private List<DevWindowTask> windows= new List<DevWindowTask>();
	private int nextWindowID= 1;
	
	public void OnEnable()
	{
		// Components enabled before this manager existed could not register; they are picked up
		// here. Register skips the ones already known.
		foreach( DevMonoBehaviour dev in FindObjectsOfType<DevMonoBehaviour>() )
		{
			if( dev.isActiveAndEnabled )
			{
				Register( dev );
			}
		}
	}
	
	/// <summary>
	/// Adds a draw task for each parameterless method of the target tagged DevGUICallBack (an
	/// override counts through its base method). Tasks with the same label share one window; an
	/// empty label is replaced by the target's type name.
	/// </summary>
	public void Register( DevMonoBehaviour _target )
	{
		if( _target == null || IsRegistered( _target ) )
		{
			return;
		}
		
		MethodInfo[] methods= _target.GetType().GetMethods( BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic );
		for( int pt= 0; pt < methods.Length; pt++ )
		{
			if( methods[ pt ].GetParameters().Length != 0 )
			{
				continue;
			}
			object[] attributes= methods[ pt ].GetCustomAttributes( typeof( DevGUICallBack ), true );
			if( attributes.Length == 0 )
			{
				continue;
			}
			var setting= (DevGUICallBack)attributes[ 0 ];
			string label= string.IsNullOrEmpty( setting.Label ) ? _target.GetType().Name : setting.Label;
			var task= new DevDrawTask( _target, label, methods[ pt ] );
			
			var window= windows.Find( delegate( DevWindowTask _obj ) { return _obj.label == label; } );
			if( window != null )
			{
				window.drawTask.Add( task );
				continue;
			}
			
			// A callback that gives no size gets the whole screen below the toolbar.
			bool autoFullScreen= setting.width <= 0.0f || setting.height <= 0.0f;
			Rect defaultPos= autoFullScreen ? FullScreenRect() : new Rect( setting.left, setting.top, setting.width, setting.height );
			window= new DevWindowTask( nextWindowID++, defaultPos, task, setting.visible );
			window.autoFullScreen= autoFullScreen;
			windows.Add( window );
		}
	}
	
	/// <summary>
	/// Removes every draw task of the target, and the windows left empty by that.
	/// </summary>
	public void UnRegister( DevMonoBehaviour _target )
	{
		for( int pt= windows.Count - 1; pt >= 0; pt-- )
		{
			windows[ pt ].drawTask.RemoveAll( delegate( DevDrawTask _obj ) { return ReferenceEquals( _obj.target, _target ); } );
			if( windows[ pt ].IsEmpty )
			{
				windows.RemoveAt( pt );
			}
		}
	}
	
	public bool IsRegistered( DevMonoBehaviour _target )
	{
		return windows.Exists( delegate( DevWindowTask _window )
			{
				return _window.drawTask.Exists( delegate( DevDrawTask _obj ) { return ReferenceEquals( _obj.target, _target ); } );
			}
		);
	}
	
	public void ToggleGUI()
	{
		showGUI= !showGUI;
	}
	
	/// <summary>
	/// Shows or hides the window with this label, as its toolbar toggle does. Returns false when no
	/// window has the label.
	/// </summary>
	public bool ToggleWindow( string _label )
	{
		var window= windows.Find( delegate( DevWindowTask _obj ) { return _obj.label == _label; } );
		if( window == null )
		{
			return false;
		}
		window.visible= !window.visible;
		return true;
	}
	
	void Update()
	{
		if( Input.GetKeyDown( toggleKey ) )
		{
			ToggleGUI();
		}
	}
	
	void OnGUI()
	{
		if( !showGUI )
		{
			return;
		}
		
		// A copy, because a draw task may enable or disable components and so change the list.
		var current= new List<DevWindowTask>( windows );
		
		GUILayout.BeginArea( new Rect( 0, 0, Screen.width, toolbarHeight ) );
		GUILayout.BeginHorizontal();
		for( int pt= 0; pt < current.Count; pt++ )
		{
			if( GUILayout.Toggle( current[ pt ].visible, current[ pt ].label, GUILayout.ExpandWidth( false ) ) != current[ pt ].visible )
			{
				ToggleWindow( current[ pt ].label );
			}
		}
		GUILayout.EndHorizontal();
		GUILayout.EndArea();
		
		for( int pt= 0; pt < current.Count; pt++ )
		{
			DevWindowTask window= current[ pt ];
			if( !window.visible )
			{
				continue;
			}
			// Full-screen windows follow the screen size, so a rotation or resize keeps them whole.
			if( window.autoFullScreen )
			{
				window.position= FullScreenRect();
			}
			window.position= GUILayout.Window( window.windowID, window.position, window.UpdateGUI, window.label );
		}
	}
	
	private Rect FullScreenRect()
	{
		return new Rect( 0, toolbarHeight, Screen.width, Screen.height - toolbarHeight );
	}
}
