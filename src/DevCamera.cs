/*
 * A debug fly camera that can be driven from the keyboard and mouse. Awake puts it in a small
 * corner viewport, freezes Rigidbody rotation and jumps it to another camera's pose. Each frame,
 * Update reads the function keys through GlobalHandler. When control is on, held keys push the
 * Rigidbody with relative forces and the mouse turns the transform. cameraPt persists between
 * NextCamera calls, so repeated F4 presses cycle through the scene's cameras.
 */
using UnityEngine;

[ RequireComponent( typeof( Camera ) ) ]
[ RequireComponent( typeof( Rigidbody ) ) ]
public class DevCamera : MonoBehaviour
{
	/// <summary>
	/// Viewport rects are normalized 0..1, so x 0.75 with width and height 0.25 is the bottom-right
	/// quarter; ToggleFullscreen swaps between this and fullScreen.
	/// </summary>
	public Rect defaultScreen= new Rect( 0.75f, 0.0f, 0.25f, 0.25f );
	public Rect fullScreen= new Rect( 0, 0, 1, 1 );
	
	public bool IsFull;
	public bool showHints= true;
	public bool takeControl;
	
	/// <summary>
	/// Index into the FindObjectsOfType camera array, kept across NextCamera calls and wrapped to 0
	/// once it passes the end.
	/// </summary>
	private int cameraPt;
	
	public MouseLook mouseLook;
	
	public Movement movement;
	
	public enum RotationAxes { MouseXAndY = 0, MouseX = 1, MouseY = 2 }
	
	[System.Serializable]
	public class MouseLook
	{
		/// <summary>
		/// rotationY accumulates pitch across frames so it can be clamped to minimumY..maximumY;
		/// yaw is instead re-read from localEulerAngles every frame.
		/// </summary>
		public RotationAxes axes= RotationAxes.MouseXAndY;
		public float sensitivityX= 15F;
		public float sensitivityY= 15F;
		public float minimumX= -360F;
		public float maximumX= 360F;
		public float minimumY= -60F;
		public float maximumY= 60F;
		[ HideInInspector ]
		public float rotationY= 0F;
	}
	
	[System.Serializable]
	public class Movement
	{
		public float speed= 5.0f;
		public float multiply= 10.0f;
		/// <summary>
		/// VelocityChange adds directly to velocity regardless of mass, and it is added again on
		/// every frame a key is held.
		/// </summary>
		public ForceMode forceMode= ForceMode.VelocityChange;
	}
	
	void Awake()
	{
		GetComponent<Camera>().rect= defaultScreen;// set start screen pos at bottom-right screen.
		if( GetComponent<Rigidbody>() )
		{
			// Stops physics from spinning the camera; Update also requires this flag before it
			// accepts movement or mouse input.
			GetComponent<Rigidbody>().freezeRotation= true;
		}
		NextCamera();
	}
	
	void Update()
	{
		GlobalHandler();
		
		if( GetComponent<Rigidbody>().freezeRotation && takeControl )
		{
			MoveDirection();
			MouseLookUpdate();
		}
	}
	
	void OnGUI()
	{
		if( showHints )
		{
			GUILayout.BeginVertical( GUI.skin.box );
			GUILayout.Label( "DevCamera Hits :" );
			GUILayout.Label( "F1 : Show/Hide this Hits." );
			GUILayout.Label( "F2 : Enable/Disable control." );
			GUILayout.Label( "F3 : Toggle fullscreen." );
			GUILayout.Label( "F4 : Jump to next camera position." );
			GUILayout.Label( "W/A/S/D : move direction." );
			GUILayout.Label( "E : move up." );
			GUILayout.Label( "Q : move down." );
			GUILayout.Label( "Shift : speed multiply." );
			GUILayout.EndVertical();
		}
	}
	
	void GlobalHandler()
	{
		if( Input.GetKeyDown( KeyCode.F1 ) )
		{
			showHints= !showHints;
		}
		if( Input.GetKeyDown( KeyCode.F2 ) )
		{
			ToggleDevCameraControl();
		}
		if( Input.GetKeyDown( KeyCode.F3 ) )
		{
			ToggleFullscreen();
		}
		// F4 acts on key release, while the other keys act on press.
		if( Input.GetKeyUp( KeyCode.F4 ) )
		{
			NextCamera();
		}
	}
	
	void NextCamera()
	{
		Camera[] cam = UnityEngine.Object.FindObjectsOfType<Camera>();
		// Wraps the index, e.g. with 3 cameras a cameraPt of 3 becomes 0.
		if( cameraPt > ( cam.Length-1 ) )
		{
			cameraPt= 0;
		}
		if( cam.Length <= 1 )// if only one camera in the scene, then don't do anything.
		{
			return;
		}
		// Cameras [A, self, B] with cameraPt 1: self is hit, so the index becomes 2 and the method
		// recurses, copying B's pose and leaving cameraPt 3; the next call wraps to 0 and picks A.
		if( cam[ cameraPt ] != null && cam[ cameraPt ].gameObject != gameObject )
		{
			transform.position= cam[ cameraPt ].transform.position;
			transform.rotation= cam[ cameraPt ].transform.rotation;
			cameraPt++;
		}
		else// if found self, NextCamera* this is recursion.
		{
			cameraPt++;
			this.NextCamera();
		}
	}
	
	void MoveDirection()
	{
		// With Shift, speed 5 times multiply 10 gives 50; keys are checked independently, so W+D
		// move diagonally and W+S cancel out.
		float speed= movement.speed;
		if( Input.GetKey( KeyCode.LeftShift ) || Input.GetKey( KeyCode.RightShift ) )
		{
			speed*= movement.multiply;
		}
		
		if( Input.GetKey( KeyCode.W ) )
		{
			MoveForward( speed );
		}
		if( Input.GetKey( KeyCode.A ) )
		{
			MoveLeft( speed );
		}
		if( Input.GetKey( KeyCode.S ) )
		{
			MoveBackward( speed );
		}
		if( Input.GetKey( KeyCode.D ) )
		{
			MoveRight( speed );
		}
		if( Input.GetKey( KeyCode.E ) )
		{
			MoveUp( speed );
		}
		if( Input.GetKey( KeyCode.Q ) )
		{
			MoveDown( speed );
		}
	}
	
	void MoveForward( float speed )
	{
		// Relative force uses the camera's local axes, so forward follows the view direction.
		GetComponent<Rigidbody>().AddRelativeForce( Vector3.forward * speed, movement.forceMode );
	}
	
	void MoveBackward( float speed )
	{
		GetComponent<Rigidbody>().AddRelativeForce( Vector3.back * speed, movement.forceMode );
	}
	
	void MoveLeft( float speed )
	{
		GetComponent<Rigidbody>().AddRelativeForce( Vector3.left * speed, movement.forceMode );
	}
	
	void MoveRight( float speed )
	{
		GetComponent<Rigidbody>().AddRelativeForce( Vector3.right * speed, movement.forceMode );
	}
	
	void MoveUp( float speed )
	{
		GetComponent<Rigidbody>().AddRelativeForce( Vector3.up * speed, movement.forceMode );
	}
	
	void MoveDown( float speed )
	{
		GetComponent<Rigidbody>().AddRelativeForce( Vector3.down * speed, movement.forceMode );
	}
	
	void ToggleFullscreen()
	{
		if( IsFull )
		{
			ToggleFullscreen( false );
		}
		else
		{
			ToggleFullscreen( true );
		}
	}
	
	void ToggleFullscreen( bool full )
	{
		// Rect and IsFull are set together so the flag always matches the viewport in use.
		GetComponent<Camera>().rect = full ? fullScreen : defaultScreen;
		IsFull = full;
	}
	
	void ToggleDevCameraControl()
	{
		takeControl= !takeControl;
		// CursorLock is optional; when present, the cursor is hidden while control is on.
		var script= GetComponent<CursorLock>();
		if( script != null )
		{
			script.SetHidden( takeControl );
		}
	}
	
	void MouseLookUpdate()
	{
		// Example: rotationY 55, Mouse Y 0.5 and sensitivity 15 give 62.5, which is clamped to 60;
		// the negated value becomes the x Euler angle.
		if( mouseLook.axes == RotationAxes.MouseXAndY )
		{
			// Read the mouse input axis
			float rotationX= transform.localEulerAngles.y + Input.GetAxis( "Mouse X" ) * mouseLook.sensitivityX;
			
			mouseLook.rotationY += Input.GetAxis( "Mouse Y" ) * mouseLook.sensitivityY;
			mouseLook.rotationY = Mathf.Clamp( mouseLook.rotationY, mouseLook.minimumY, mouseLook.maximumY );
			
			transform.localEulerAngles = new Vector3( -mouseLook.rotationY, rotationX, 0 );
		}
		else if( mouseLook.axes == RotationAxes.MouseX )
		{
			// Yaw only, about local Y; pitch is left unchanged.
			transform.Rotate( 0, Input.GetAxis( "Mouse X" ) * mouseLook.sensitivityX, 0 );
		}
		else
		{
			mouseLook.rotationY += Input.GetAxis( "Mouse Y" ) * mouseLook.sensitivityY;
			mouseLook.rotationY = Mathf.Clamp( mouseLook.rotationY, mouseLook.minimumY, mouseLook.maximumY );
			
			// Pitch only; the current yaw is kept.
			transform.localEulerAngles = new Vector3( -mouseLook.rotationY, transform.localEulerAngles.y, 0 );
		}
	}
}
