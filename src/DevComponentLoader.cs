/*
 * Draws a debug panel with one row per prefab entry, each with Create and Delete All buttons and a
 * scrolling list of spawned instances that can be deleted one by one. Each ScriptSetting tracks
 * its own instances in createdObject, and that list limits how many may be created. OnDisable
 * destroys every tracked instance.
 */
using UnityEngine;
using System.Collections.Generic;

public class DevComponentLoader : DevMonoBehaviour
{
	/// <summary>
	/// Height of one instance row; the list's height is count times this, capped at 100.
	/// </summary>
	[ Range( 0.0f, 100.0f ) ]
	public float rowHeightFix= 20.0f;
	
	public List<ScriptSetting> prefabLoader= new List<ScriptSetting>();
	
	[System.Serializable]
	public class ScriptSetting
	{
		public Component prefab= null;
		public Transform parent= null;
		public Transform spawnPoint= null;
		/// <summary>
		/// Maximum number of tracked live instances; 0 means no limit.
		/// </summary>
		public int AllowCloned= 1;
		[ HideInInspector ]
		public Vector2 scroll= Vector2.zero;
		[ HideInInspector ]
		public List<GameObject> createdObject= new List<GameObject>();
	}
	
	public override void OnEnable()
	{
		base.OnEnable();
		
		useGUILayout= false;
	}
	
	public override void OnDisable()
	{
		base.OnDisable();
		// clean up every thing
		for( int sPt= 0; sPt < prefabLoader.Count; sPt++ )
		{
			for( int oPt= 0; oPt < prefabLoader[ sPt ].createdObject.Count; oPt++ )
			{
				// Exceptions are swallowed so the remaining instances are still destroyed before
				// the list is cleared.
				try
				{
					UnityEngine.Object.Destroy( prefabLoader[ sPt ].createdObject[ oPt ] );
				}
				catch
				{
					// because this will happen when re-compile code.
				}
			}
			prefabLoader[ sPt ].createdObject.Clear();
		}
	}
	
	public override void HandleDebugGUI()
	{
		for( int pt= 0; pt < prefabLoader.Count; pt++ )
		{
			if( prefabLoader[ pt ].prefab != null )
			{
				EachComponent( prefabLoader[ pt ] );
			}
		}
		GUILayout.FlexibleSpace();
	}
	void EachComponent( ScriptSetting _obj )
	{
		GUILayout.BeginHorizontal();
		
			GUILayout.Box( _obj.prefab.name );
		
			if( GUILayout.Button( "Create", GUILayout.ExpandWidth( false ) ) )
			{
				Vector3 position= Vector3.zero;
				Quaternion rotation= Quaternion.identity;
				if( _obj.spawnPoint != null )
				{
					position= _obj.spawnPoint.position;
					rotation= _obj.spawnPoint.rotation;
				}
				var assetBundle= _obj.prefab;
				// With AllowCloned 2: a count of 1 spawns another instance, and a count of 2
				// blocks it.
				if( ( _obj.AllowCloned == 0 ) || ( _obj.AllowCloned > _obj.createdObject.Count ) )
				{
					// instantiate.
					Component obj= Object.Instantiate( assetBundle, position, rotation );
					// The suffix is count+1, zero-padded, so the third instance gets "(Clone
					// 003)".
					string cloneName= string.Format( "(Clone {0:000})", _obj.createdObject.Count + 1 );
					obj.name= assetBundle.name + cloneName;
			 		if( _obj.parent != null )
					{
						obj.transform.parent= _obj.parent;
					}
					_obj.createdObject.Add( obj.gameObject );
				}
			}
			
			if( GUILayout.Button( "Delete All", GUILayout.ExpandWidth( false ) ) )
			{
				for( int pt= 0; pt < _obj.createdObject.Count; pt++ )
				{
					Object.DestroyImmediate( _obj.createdObject[ pt ] );
				}
				_obj.createdObject.Clear();
			}
			
		GUILayout.EndHorizontal();
		
		if( _obj.createdObject.Count > 0 )// if object existed.
		{
			// 3 instances at 20 give 60; 6 would give 120, capped to 100.
			float tHeight= Mathf.Min( _obj.createdObject.Count * rowHeightFix, 100.0f );
			
			_obj.scroll= GUILayout.BeginScrollView( _obj.scroll, GUILayout.MaxHeight( tHeight ) );
			
				// Reverse order shows the newest first, and RemoveAt(pt) never shifts indices not
				// yet visited.
				for( int pt= _obj.createdObject.Count - 1; pt >= 0; pt-- )// reverse show.
				{
					if( _obj.createdObject[ pt ] != null )
					{
						GUILayout.BeginHorizontal();
						
							GUILayout.Label( _obj.createdObject[ pt ].name, GUILayout.ExpandWidth( false ) );
						
							if( GUILayout.Button( "Delete", GUILayout.ExpandWidth( false ) ) )
							{
								Object.DestroyImmediate( _obj.createdObject[ pt ] );
								_obj.createdObject.RemoveAt( pt );
								// The horizontal group is closed before break so Begin/End calls
								// stay balanced.
								GUILayout.EndHorizontal();
								break;
							}
							
						GUILayout.EndHorizontal();
					}
					else// remove null instance.
					{
						// Instances destroyed elsewhere compare equal to null under Unity's
						// operator and are pruned here.
						_obj.createdObject.RemoveAt( pt );
					}
				}
				
			GUILayout.EndScrollView();
		}
		GUILayout.Space( 1 );
	}
}
