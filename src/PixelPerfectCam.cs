using UnityEngine;

/// <summary>
/// Pixel-perfect camera to use with pixel-perfect rendering.
/// 
/// Works by calculating the ideal orthographic size, and then snapping
/// the camera to whole pixels to prevent choppy sub-pixel movement.
/// 
/// NOTE: Make sure to have "Pixels Per Unit" set the same across all your 
/// pixel-based sprites, and make sure to have "Filter Mode" set to "Point" when importing sprites.
/// </summary>
public class PixelPerfectCam : MonoBehaviour {
	//**************************************
	//Variables
	//**************************************
	

	public Vector2 targetViewportSizeInPixels = new Vector2(480, 320);
	public bool lockToPixels = true;
	public float pixelsPerUnit = 32;
	/// <summary>
	/// Effective pixels per unit after scaling, used to snap the camera position.
	/// </summary>
	private float _pixelLockedPPU = 32;


	private Camera _camera;
	private int _currentScreenWidth;
	private int _currentScreenHeight;
	private Vector2 _winSize;


	public GameObject followTarget;


	//**************************************
	//Unity Methods
	//**************************************


	protected void Start() { //bare bones pixel perfect camera
		_camera = GetComponent<Camera>();
		if (!_camera) 
		{
			Debug.LogWarning("No camera for pixel perfect cam to use");
			return;
		}
		_camera.orthographic = true;
		ResizeCamToTargetSize();
		
	}


	
	//Resizes the camera based on the current target viewport size
	public void ResizeCamToTargetSize()
	{
		// Recomputes size only when the screen size has changed since the last resize; both fields
		// start at 0, so the first call always resizes.
		if (_currentScreenWidth != Screen.width || _currentScreenHeight != Screen.height)
		{
			//Multipliers on both axes
			float xScale = Screen.width / targetViewportSizeInPixels.x;
			float yScale = Screen.height / targetViewportSizeInPixels.y;

			float minAxisMultiplier;

			//Choose the smaller multiplier so that unity will always scale it up and never down
			if (xScale > yScale)
				minAxisMultiplier = yScale;
			else
				minAxisMultiplier = xScale;

			//Floor it to an integer
			int floorAxisMultiplier = Mathf.FloorToInt(minAxisMultiplier);

			// Screens smaller than the target viewport still get a scale of 1 rather than 0, which
			// would divide by zero below.
			if (floorAxisMultiplier < 1)
			{
				floorAxisMultiplier = 1;
			}

			// Screen.height / 2 is integer division, so odd heights lose half a pixel. Example:
			// 1080 high, multiplier 3, 32 PPU gives 540 / 3 / 32 = 5.625.
			float orthographicSize = ((Screen.height / 2)) / floorAxisMultiplier / pixelsPerUnit;
			_camera.orthographicSize = orthographicSize;
			_pixelLockedPPU = floorAxisMultiplier * pixelsPerUnit;
		}

		// _winSize is what Update compares against to trigger the next resize.
		_winSize = new Vector2(Screen.width, Screen.height);
	}

	public void Update() {
		if (_winSize.x != Screen.width || _winSize.y !=  Screen.height)
			ResizeCamToTargetSize();

		// Also guards the case where Start found no Camera and returned early.
		if (_camera && followTarget) {
			Vector2 target = new Vector2(followTarget.transform.position.x, followTarget.transform.position.y);

			// Rounds to whole screen pixels: with _pixelLockedPPU 96, x = 1.013 becomes 97 / 96.
			float x = Mathf.Round(_pixelLockedPPU * target.x);
			float y = Mathf.Round(_pixelLockedPPU * target.y);
			_camera.transform.position = new Vector3(x / _pixelLockedPPU, y / _pixelLockedPPU, _camera.transform.position.z);
		}
	}
}
