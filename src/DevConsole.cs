using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Dev console.
/// </summary>
public class DevConsole : DevMonoBehaviour
{
	#region Debug
	private const string INPUTTEXT= "CommandInputArea";
	private Vector2 mScroll= Vector2.zero;
	private string commandInput= string.Empty;
	private bool runCommand;
	public int maxHistory= 3;
	private List<string> history= new List<string>();
	public int maxOutput= 100;
	private List<GUIContent> output= new List<GUIContent>();
	#endregion
	
	private List<EachCommand> magicBook= new List<EachCommand>();
	
	/// <summary>
	/// Raises the enable event.
	/// </summary>
	public override void OnEnable()
	{
		base.OnEnable();
		
		// Layout pass off; drawing is expected from the base class's debug window.
		useGUILayout = false;
		// Cleared first so re-enabling does not make the built-in commands fail as duplicates.
		magicBook.Clear();
		PreloadCommand();
	}
	
	public override void OnDisable()
	{
		base.OnDisable();
		
		// Passes an empty argument array because ClearOutput doubles as the "clear" command.
		ClearOutput( new string[0] );
	}
	
	#region Debug
	/// <summary>
	/// Handles the debug GUI.
	/// </summary>
	public override void HandleDebugGUI()
	{
		base.HandleDebugGUI ();
		
		GUI.SetNextControlName( INPUTTEXT );
		commandInput = GUILayout.TextField( commandInput );
		mScroll = GUILayout.BeginScrollView( mScroll );
		// Newest output is drawn first.
		for( int _pt= output.Count - 1; _pt >= 0; _pt-- )
		{
			GUILayout.Label( output[ _pt ], GUILayout.ExpandWidth( false ) );
		}
		GUILayout.EndScrollView();
		if( GUI.GetNameOfFocusedControl() == INPUTTEXT )
		{
			// Enter only flags the command; it runs in LateUpdate, outside the GUI event passes.
			if( Event.current.keyCode == KeyCode.Return || Event.current.keyCode == KeyCode.KeypadEnter )
			{
				runCommand= true;
			}
		}
	}
	#endregion
	
	#region Core
	public void LateUpdate()
	{
		// ring buffer for history list..
		if( history.Count > maxHistory )
		{
			// Keeps only the newest maxHistory entries, e.g. 5 entries with max 3 drops the first
			// 2.
			history.RemoveRange( 0, history.Count - maxHistory );// remove first part.
		}
		// ring buffer for output list..
		if( output.Count > maxOutput )
		{
			output.RemoveRange( 0, output.Count - maxOutput );// remove first part.
		}
		
		#region console
		if( !runCommand )
		{
			return;
		}
		runCommand= false;
		// Input is cleared whether or not the command did anything.
		CommandInputed( commandInput.Trim() );// trim will remove useless space in the commandInput.
		commandInput= string.Empty;
		#endregion
	}
	
	private void CommandInputed( string _cmd )
	{
		if( _cmd.Length > 0 )
		{
			// Blank input is ignored and never recorded or echoed.
			history.Add( _cmd );// first, record all command.
			output.Add( new GUIContent( "> " + _cmd ) );// echo command.
			var result= Eval( _cmd );
			if( result != null )// if command return someting.
			{
				output.AddRange( result );// add command outout.
			}
		}
	}

	// string will like :
	// help arg0 arg1 arg2 ...
	// <- CmdName Arguments ->
	private List<GUIContent> Eval( string _cmd )
	{
		// First word is command name.
		string _firstWord= _cmd.Split( ' ' )[ 0 ].ToLower();// to lower for case-insensitive
		// Last are Arguments. args0 arg1 ...
		string [] args= _cmd.Substring( _firstWord.Length ).Trim().Split( ' ' );
		// find command matched CmdName.
		var found= magicBook.Find( delegate( EachCommand _obj )
			{
				// A null result from a callback adds no output lines.
				return _obj.name.Equals( _firstWord );
			}
		);
		if( found == null )// if cant find match cmdname.
		{
			return new List<GUIContent>()
			{
				new GUIContent( "Undefined Command, please type \"help\" for more information." )
			};
		}
		else
		{
			// pass argumetns for usage.
			return found.callback( args );
		}
	}
	/// <summary>
	/// Names must be unique; a second registration with the same name is refused and returns false.
	/// </summary>
	public bool AddCommand( string _name, string _description, TheCommand _callback )
	{
		if( magicBook.Exists( delegate( EachCommand _obj )
			{
				return _obj.name == _name;
			}
		) )
		{
			Debug.LogWarning( "DevConsole : command [" + _name + "] already existed." );
			return false;
		}
		
		// create a command for use.
		var command= new EachCommand( _name, _description, _callback );
		if( command == null )
		{
			Debug.LogWarning( "DevConsole : command[" + _name + "] create fail." );
			return false;
		}
		magicBook.Add( command );
		
		return true;
	}
	public bool DelCommand( string _name )
	{
		if( magicBook.Exists( delegate( EachCommand _obj )
			{
				return _obj.name == _name;
			}
		) )
		{
			magicBook.RemoveAll( delegate( EachCommand _obj )
			{
				return _obj.name == _name;
			} );
			return true;
		}
		return false;
	}
	#endregion
	
	#region Each Command
	private void PreloadCommand()
	{
		AddCommand( "help", "list all command registe.", new TheCommand( ListCommand ) );
		AddCommand( "clear", "clear console result.", new TheCommand( ClearOutput ) );
	}
	/// <summary>
	/// List all the commands. Into output List.
	/// </summary>
	private List<GUIContent> ListCommand( string[] _args )
	{
		var _strBlock= new List<GUIContent>();
		_strBlock.Add( new GUIContent( "===========================" ) );
		for( int _pt= 0; _pt < magicBook.Count; _pt++ )
		{
			_strBlock.Add( new GUIContent( "[" + magicBook[ _pt ].name + "] = " + magicBook[ _pt ].description ) );
		}
		_strBlock.Add( new GUIContent( "===========================" ) );
		return _strBlock;
	}
	
	/// <summary>
	/// Clear output.
	/// </summary>
	private List<GUIContent> ClearOutput( string[] _args )
	{
		// New lists rather than Clear, and null is returned so nothing is added to the fresh
		// output.
		history= new List<string>();
		output= new List<GUIContent>();
		return null;
	}
	#endregion
}
