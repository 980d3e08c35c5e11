using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A console command: gets the words typed after the command name and returns the lines to print,
/// or null to print nothing.
/// </summary>
public delegate List<GUIContent> TheCommand( string[] _args );
