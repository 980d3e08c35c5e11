/*
 * Fits the main orthographic camera to the device screen on Awake, in edit mode as well as at
 * runtime. DoAdjust first picks a reference width and height from the screen's aspect ratio and
 * pixel width. It then sizes the camera to the screen height scaled to that width and sets the
 * EventSystem drag threshold in proportion. Last, it shifts the camera vertically against the
 * reference height. It needs Camera.main and a scene object named EventSystem to exist.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

[ExecuteInEditMode]
public class AdjustCamera : MonoBehaviour
{
    /// <summary>
    /// 原始寬度
    /// </summary>
    private float _originalWidth = 320;
    /// <summary>
    /// 原始高度
    /// </summary>
    private float _orginalHeight = 480;
    //===========================================================================================
    // Cycle
    //===========================================================================================
    private void Awake()
    {
        this.DoAdjust();
    }

    /// <summary>
    /// 畫面適應
    /// </summary>
    public void DoAdjust()
    {
        // Height is cast to float first so this is a float division; 1080x1920 gives 0.5625, which
        // takes the middle branch.
        float ratio = ((float)Screen.width) / Screen.height;
        if(ratio <= 0.5f)
        {
            // 1080P(18:9)

            this._originalWidth = 270;
            this._orginalHeight = 585;
        }
        else if (ratio < 0.63f)
        {
            // 15:10

            if (Screen.width % 320 == 0)
            {
                this._originalWidth = 320;
                this._orginalHeight = 528;
            }
            else if (Screen.width % 750 == 0)
            {
                this._originalWidth = 375;
                this._orginalHeight = 568;
            }
            else
            {
                // A 1080-wide screen leaves a remainder with both 320 and 750, so it ends up here
                // with 320x528.
                this._originalWidth = 320;
                this._orginalHeight = 528;
            }
        }
        else
        {
            // 4:3

            if (Screen.width % 250 == 0)
            {
                this._originalWidth = 250;
                this._orginalHeight = 375;
            }
            else if (Screen.width % 270 == 0)
            {
                this._originalWidth = 270;
                this._orginalHeight = 405;
            }
            else if (Screen.width == 768)
            {
                this._originalWidth = 384;
                this._orginalHeight = 576;
            }
            else
            {
                this._originalWidth = 384;
                this._orginalHeight = 576;
            }
        }

        // Visible world height is the screen height scaled to the reference width: 1920 / 1080 *
        // 320 is about 568.9, so the orthographic size (half of it) becomes about 284.4.
        float height = ((float)Screen.height) / (Screen.width) * _originalWidth;
        // 設最大高度
        if (height > 670.0f)
        {
            // Heights over 670 are set to 600, not clamped to 670.
            height = 600.0f;
        }
        Camera.main.orthographicSize = height / 2;

        // 設定拖曳容忍長度
        GameObject.Find("EventSystem").GetComponent<EventSystem>().pixelDragThreshold = (int)(10 * Screen.width / this._originalWidth);

        // This tests Camera.main.aspect rather than the ratio above; for 1080x1920 (0.5625) the
        // camera sits at y = (528 - 568.9) / 2, about -20.4, while other aspects sit a further 45
        // units lower.
        if (Camera.main.aspect < 0.6f && Camera.main.aspect > 0.5f)
        {
            // 18:9
            Camera.main.transform.position = new Vector3(0, (this._orginalHeight - height) / 2, -5);
        }
        else
        {
            Camera.main.transform.position = new Vector3(0, (this._orginalHeight - height) / 2 - 45, -5);
        }
    }
}
