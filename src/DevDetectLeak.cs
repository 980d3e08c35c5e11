using UnityEngine;
using System.Collections.Generic;

public class DevDetectLeak : DevMonoBehaviour
{
	private bool sorting= false;
	
	public override void OnEnable()
	{
		base.OnEnable();
		useGUILayout = false;
	}
	public override void HandleDebugGUI()
	{
		// This function used for on mobile debugging for memory leaked.
		Object[] _list= Object.FindObjectsOfType ( typeof( Object ) );
		Dictionary<string, int> _countTable= new Dictionary<string, int>();
		// Spy all types int in objects, and then record it;
		for( int pt= 0; pt < _list.Length; pt++ )
		{
			string _name= _list[ pt ].GetType().ToString();
			if( _countTable.ContainsKey( _name ) )
			{
				_countTable[ _name ]++;
			}
			else
			{
				_countTable[ _name ]= 1;
			}
		}
		// then, translate into list object. because of sorting.
		List<KeyValuePair<string,int>> _orderTable= new List<KeyValuePair<string, int>>( _countTable );
		// Display GUI layout.
		GUILayout.Box( "Object Watcher :" );
		sorting= GUILayout.Toggle( sorting, "Sorting" );
		if( sorting )// sorting by count value.
		{
			// Descending by count, largest first.
			_orderTable.Sort(
				delegate( KeyValuePair< string, int > firstPair, KeyValuePair< string, int > nextPair )
				{
					return nextPair.Value.CompareTo( firstPair.Value );
				}
			);
		}
		for( int pt= 0; pt < _orderTable.Count; pt++ )
		{
			GUILayout.Label( _orderTable[ pt ].Key + ": " + _orderTable[ pt ].Value );
		}
	}
}
