/*
 * Draws an FPS readout over a bar graph with immediate-mode GUI. Update averages the frame rate
 * over each updateInterval and appends one EachBar per interval to a history capped at the widget
 * width. It then rebuilds the graph texture, and OnGUI draws that texture with the numeric rate on
 * top. OnEnable sizes the history and style from widgetRect.
 */
using UnityEngine;
using System.Collections.Generic;

//http://answers.unity3d.com/questions/183713/fps-graph-algorithm.html
public class HUDFPS : DevSingleton<HUDFPS>
{
    public float updateInterval = 0.5F;
    public Rect widgetRect = new Rect(10, 10, 50, 50);

    /// <summary>
    /// Colors per speed band; blend is the Lerp factor from the band color toward none, used for
    /// the filled part of a bar below its peak.
    /// </summary>
    [System.Serializable]
    public class ColorSet
    {
        public Color32 fast = new Color(0, 1, 0, 1);
        public Color32 normal = new Color(1, 1, 0, 1);
        public Color32 slow = new Color(1, 0, 0, 1);
        public Color32 none = new Color(0, 0, 0, 0.2f);
        public float blend = 0.5f;
    };
    

    private float accumulate = 0f;
    private int frames = 0;

    private float timeCount;

    private float fps;
    private List<EachBar> fpsHistory;
    private Texture2D fpsImg;

    private int fpsWidth;
    private int fpsHeight;

    private GUIStyle ImageStyle = new GUIStyle();

    public ColorSet colorSet;

    public class EachBar
    {
        public Color32[] bar { get; private set; }
        /// <summary>
        /// Builds one bar of _maxLength pixels, one pixel per frame per second: the blended color
        /// below the FPS, the band color at it and none above it. With length 50 and 45 FPS, pixels
        /// 0–44 are blended, 45 is full and 46–49 are none; 70 FPS clamps to pixel 49.
        /// </summary>
        public EachBar(int _fps, ColorSet _colorSet, int _maxLength)
        {
            bar = new Color32[_maxLength];

            // Bands: under 10 is slow, 10–29 is normal, and 30 and up is fast.
            var mainColor = _colorSet.fast;

            //-- get main color
            if (_fps < 30)
                mainColor = _colorSet.normal;

            if (_fps < 10)
                mainColor = _colorSet.slow;

            var blendColor = (Color32)Color.Lerp(mainColor, _colorSet.none, _colorSet.blend);
            var noneColor = _colorSet.none;

            var lengthNum = Mathf.Clamp(_fps, 0, _maxLength - 1);

            for (int i = 0; i < _maxLength; i++)
            {
                if (i == lengthNum)
                {
                    bar[i] = mainColor;
                }
                else if (i < lengthNum)
                {
                    bar[i] = blendColor;
                }
                else
                {
                    bar[i] = noneColor;
                }
            }         
        }
    }

    public void OnEnable()
    {
        fpsWidth = Mathf.FloorToInt(widgetRect.width);
        fpsHeight = Mathf.FloorToInt(widgetRect.height);
        
        // Starting the countdown at a full interval means the first sample lands after
        // updateInterval seconds.
        timeCount = updateInterval;
        fpsHistory = new List<EachBar>(fpsWidth);

        useGUILayout = false;

        //-- Image style setting
        ImageStyle.fixedWidth = fpsWidth;
        ImageStyle.fixedHeight = fpsHeight;
        ImageStyle.fontSize = 10;
        ImageStyle.padding.top = 5;
        ImageStyle.padding.bottom = 5;
        ImageStyle.padding.left = 5;
        ImageStyle.padding.right = 5;        
    }

    void Update()
    {
        FPSUpdate();
    }

    public void OnGUI()
    {
        FPSDisplay();
    }


    private void FPSUpdate()
    {
        timeCount -= Time.deltaTime;

        // Each frame adds its instantaneous rate scaled by timeScale, and the mean over the
        // interval is the reported FPS: 30 frames of 1/60 s each give 60, and at timeScale 0.5 the
        // same frames give 30.
        accumulate += Time.timeScale / Time.deltaTime;
        ++frames;

        if (timeCount <= 0)
        {
            fps = accumulate / frames;

            //-- timer reset
            timeCount = updateInterval;
            accumulate = 0f;
            frames = 0;            

            //-- Update fps Graph with Image
            fpsHistory.Add(new EachBar(Mathf.FloorToInt(fps), colorSet, fpsHeight));

            // Drops the oldest bars so the history holds at most fpsWidth entries.
            if (fpsHistory.Count >= fpsWidth)
            {
                fpsHistory.RemoveRange(0, (fpsHistory.Count - fpsWidth));
            }            
            
            fpsImg = FPSImage();

            Resources.UnloadUnusedAssets();
        }
    }

    /// <summary>
    /// Text color follows the same bands as the bars (red under 10, yellow under 30, green
    /// otherwise), and the texture is drawn first so the label sits on top.
    /// </summary>
    public void FPSDisplay()
    {
        //-- Set font color 
        if (fps < 10)
            ImageStyle.normal.textColor = Color.red;
        else if(fps < 30)
            ImageStyle.normal.textColor = Color.yellow;
        else            
            ImageStyle.normal.textColor = Color.green;

        string text = string.Format("{0:F2} FPS", fps);

        //-- Image is background     
        GUI.DrawTexture(widgetRect, fpsImg, ScaleMode.StretchToFill, true);

        //-- GUI.Lable is front         
        GUI.Label(widgetRect, text, ImageStyle);                
    }

    public Texture2D FPSImage()
    {
        // The texture is fpsHeight wide and fpsWidth tall, so each bar fills one pixel row, oldest
        // first; rows with no history get the none color. The texture is then passed to Rotate
        // with Rotation.Left.
        var _image = new Texture2D(fpsHeight, fpsWidth);
        
        var image = new List<Color32>(fpsWidth * fpsHeight);        
        var noneBar = new List<Color32>(fpsHeight);

        for (int i = 0; i < fpsHeight; ++i)
        {
            noneBar.Add(colorSet.none);
        }

        for (int i = 0; i < fpsWidth; ++i)
        {
            if (fpsHistory.Count > i)
            {
                image.AddRange(new List<Color32>(fpsHistory[i].bar));
            }
            else
            {
                image.AddRange(noneBar);
            }
        }

        _image.SetPixels32(image.ToArray());
        _image.Apply(false);
        _image.Rotate(Texture2DExtensions.Rotation.Left);

        return _image;
    }
}
