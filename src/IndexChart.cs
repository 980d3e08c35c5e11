using System.Collections.Generic;
using IXNETEC.Business;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Draws a line chart of prices inside ChartArea from copies of LineImage, one per segment, with the
/// points spread evenly across the width. The green line marks one price (a target or the current
/// rate), the yellow line marks the current point, and the shade covers the side of the green line
/// that an owned High or Low lot bets on. All positions are local to ChartArea.
/// </summary>
public class IndexChart : MonoBehaviour
{
    public RectTransform ChartArea;
    public Image LineImage;
    public Image GreenLineImage;
    public GameObject YellowLineContainer;
    public Text YellowLineText;
    public Image ShadeImage;
    public Text MessageText;

    private int _pointCount;
    private float _max;
    private float _min;
    private readonly List<Image> _lines = new List<Image>();
    private long _greenLineValue;
    private string _shadeType;
    private string _yellowLineMessage;

    public string YellowLineMessage
    {
        get { return _yellowLineMessage; }
        set
        {
            _yellowLineMessage = value;
            YellowLineText.text = value;
        }
    }

    /// <summary>
    /// Sets the number of points and the price range, and keeps one segment per pair of neighbouring
    /// points. The range is widened outward to whole units, so max 5400 and min 1200 with unit 1000
    /// draw from 1000 to 6000. May be called again to change the point count.
    /// </summary>
    public void Init(int pointCount, long max, long min, float unit)
    {
        _pointCount = pointCount;
        _min = unit > 0 ? Mathf.Floor(min / unit) * unit : min;
        _max = unit > 0 ? Mathf.Ceil(max / unit) * unit : max;
        if (_max <= _min)
        {
            _max = _min + (unit > 0 ? unit : 1f);
        }

        // LineImage is only the template; the copies are the drawn segments.
        LineImage.gameObject.SetActive(false);
        while (_lines.Count < pointCount - 1)
        {
            _lines.Add(Instantiate(LineImage, ChartArea));
        }
        foreach (Image line in _lines)
        {
            line.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Plots the points. The last forecastCount of them are a forecast: their segments are drawn at
    /// half opacity, and the yellow line stays on the current point just before them. color is a
    /// rich-text colour name ("white", "lime", "red") used for the segments and the message; a
    /// message, when given, is shown at the last point.
    /// </summary>
    public void RefreshChart(long[] points, int forecastCount = 0, string color = "white", string message = null)
    {
        Color lineColor;
        if (!ColorUtility.TryParseHtmlString(color, out lineColor))
        {
            lineColor = Color.white;
        }

        int count = Mathf.Min(points.Length, _pointCount);
        int current = Mathf.Max(0, count - 1 - forecastCount);
        for (int i = 0; i < _lines.Count; i++)
        {
            // Segment i joins point i and point i + 1.
            bool used = i + 1 < count;
            _lines[i].gameObject.SetActive(used);
            if (!used)
            {
                continue;
            }
            SetLine(_lines[i], GetPointPosition(i, points[i]), GetPointPosition(i + 1, points[i + 1]));
            _lines[i].color = i >= current ? new Color(lineColor.r, lineColor.g, lineColor.b, lineColor.a * 0.5f) : lineColor;
        }

        if (count > 0)
        {
            YellowLineContainer.transform.localPosition = GetPointPosition(current, points[current]);
        }

        MessageText.gameObject.SetActive(message != null && count > 0);
        if (message != null && count > 0)
        {
            MessageText.text = "<color=" + color + ">" + message + "</color>";
            MessageText.transform.localPosition = GetPointPosition(count - 1, points[count - 1]);
        }
    }

    /// <summary>
    /// Moves the green line to the height of value; a shade already set follows it.
    /// </summary>
    public void SetGreenLine(long value)
    {
        _greenLineValue = value;
        Vector3 position = GreenLineImage.transform.localPosition;
        GreenLineImage.transform.localPosition = new Vector3(position.x, ValueToY(value), position.z);
        UpdateShade();
    }

    /// <summary>
    /// "High" shades from the green line up, "Low" from the green line down; null, or any other
    /// value, hides the shade.
    /// </summary>
    public void SetShade(string ownedLotType)
    {
        _shadeType = ownedLotType;
        UpdateShade();
    }

    private void UpdateShade()
    {
        bool isHigh = _shadeType == IndexCompanyOwnedLotType.High;
        bool isLow = _shadeType == IndexCompanyOwnedLotType.Low;
        ShadeImage.gameObject.SetActive(isHigh || isLow);
        if (!isHigh && !isLow)
        {
            return;
        }

        Rect area = ChartArea.rect;
        float y = ValueToY(_greenLineValue);
        float bottom = isHigh ? y : area.yMin;
        float top = isHigh ? area.yMax : y;
        RectTransform shade = ShadeImage.rectTransform;
        shade.pivot = new Vector2(0.5f, 0f);
        shade.sizeDelta = new Vector2(area.width, top - bottom);
        shade.localPosition = new Vector3(area.center.x, bottom, 0);
    }

    private Vector3 GetPointPosition(int index, long value)
    {
        Rect area = ChartArea.rect;
        float x = _pointCount > 1 ? area.xMin + area.width * index / (_pointCount - 1) : area.center.x;
        return new Vector3(x, ValueToY(value), 0);
    }

    /// <summary>
    /// Prices outside the range are drawn on its edge.
    /// </summary>
    private float ValueToY(long value)
    {
        Rect area = ChartArea.rect;
        return area.yMin + area.height * Mathf.Clamp01((value - _min) / (_max - _min));
    }

    /// <summary>
    /// Stretches line from pointA to pointB: width is the distance, pivot at the left end, turned to
    /// the segment's angle; the template's thickness is kept.
    /// </summary>
    private void SetLine(Image line, Vector3 pointA, Vector3 pointB)
    {
        Vector3 v3 = pointB - pointA;
        RectTransform rectTransform = line.rectTransform;
        rectTransform.sizeDelta = new Vector2(v3.magnitude, rectTransform.sizeDelta.y);
        rectTransform.pivot = new Vector2(0f, 0.5f);
        rectTransform.localPosition = pointA;
        float angle = Mathf.Atan2(v3.y, v3.x) * Mathf.Rad2Deg;
        rectTransform.localRotation = Quaternion.Euler(0, 0, angle);
    }
}
