/*
 * Plots five values as dots spaced 10 units apart on a 48-unit-high UI chart and joins
 * neighbouring dots with four rotated line images. RefreshChart places the dots, then SetLine
 * stretches each line between two of them.
 */
using UnityEngine;
using UnityEngine.UI;
public class Chart : MonoBehaviour
{
    const float MIN_Y = 0;
    const float MAX_Y = 48;

    public Image Line1;
    public Image Line2;
    public Image Line3;
    public Image Line4;
    public Image Dot1;
    public Image Dot2;
    public Image Dot3;
    public Image Dot4;
    public Image Dot5;
    /// <summary>
    /// Bundles RefreshChart's arguments for UpdateChartData.
    /// </summary>
    public struct ChartData
    {
        public float max;
        public float min;
        public float unit;
        public float point1;
        public float point2;
        public float point3;
        public float point4;
        public float point5;
    }

    /// <summary>
    /// The height works out to 48 × (point − min) / (max − min). With max 100, min 0 and unit 10,
    /// per is 4.8, so point 50 sits at y 24. max must differ from min and unit must be non-zero, or
    /// the positions are not finite.
    /// </summary>
    public void RefreshChart(float max,float min,float unit,float point1,float point2,float point3,float point4,float point5)
    {
        float allUnit = (max - min) / unit;
        float per = MAX_Y / allUnit;
        Dot1.rectTransform.localPosition =new Vector3( 0, per * ( (point1 - min) / unit), 0);
        Dot2.rectTransform.localPosition = new Vector3(10, per * ((point2 - min) / unit), 0);
        Dot3.rectTransform.localPosition = new Vector3(20, per * ((point3 - min) / unit), 0);
        Dot4.rectTransform.localPosition = new Vector3(30, per * ((point4 - min) / unit), 0);
        Dot5.rectTransform.localPosition = new Vector3(40, per * ((point5 - min) / unit), 0);

        SetLine(Line1, Dot1.rectTransform.localPosition, Dot2.rectTransform.localPosition);
        SetLine(Line2, Dot2.rectTransform.localPosition, Dot3.rectTransform.localPosition);
        SetLine(Line3, Dot3.rectTransform.localPosition, Dot4.rectTransform.localPosition);
        SetLine(Line4, Dot4.rectTransform.localPosition, Dot5.rectTransform.localPosition);

    }

    public void UpdateChartData(ChartData chartData)
    {
        RefreshChart(chartData.max, chartData.min, chartData.unit, chartData.point1, chartData.point2, chartData.point3, chartData.point4, chartData.point5);
    }

    public void SetLine(Image Line,Vector3 pointA, Vector3 pointB)
    {
        Vector3 v3 = pointB - pointA;
        //取得物体方向
        RectTransform rectTransform = Line.rectTransform;
        // A left-middle pivot makes the 3-unit-thick line start at pointA. From (0,10) to (10,20)
        // it is about 14.14 long and rotated 45°.
        rectTransform.sizeDelta = new Vector2(v3.magnitude, 3f);
        rectTransform.pivot = new Vector2(0f, 0.5f);
        rectTransform.localPosition = pointA;
        float angle = Mathf.Atan2(v3.y, v3.x) * Mathf.Rad2Deg;
        rectTransform.rotation = Quaternion.Euler(0, 0, angle);
    }
}
