/*
 * Sets a RectTransform's height to its width times the screen's height-to-width ratio, then scales
 * it uniformly so it spans ORIGINAL_HEIGHT units.
 */
using UnityEngine;

[ExecuteInEditMode]
public class WorldAlign : MonoBehaviour {
    // Use this for initialization
    void Awake () {
	    UpdateScale();
    }
	
    private void UpdateScale()
    {
	    var rect = GetComponent<RectTransform>();
	    var width = rect.sizeDelta.x;
	    // Example: width 240 on a 1080x1920 screen gives 1920*240/1080 ≈ 426.7, so scale ≈ 0.998.
	    var realHeight = Screen.height * width/ Screen.width;
	    if(_currentHeight != realHeight)
	    {
		    _currentHeight = realHeight;
		    var scale = ORIGINAL_HEIGHT / realHeight;
		    rect.sizeDelta = new Vector3(width, realHeight);
		    rect.localScale = new Vector3(scale, scale, scale);
	    }
    }

    private const float ORIGINAL_HEIGHT = 426;

    private float _currentHeight;
}
