/*
 * Two plain holders of string fields; Data adds an interval, a click limit and act.
 */
using UnityEngine;

public class AdsState{
    public string id;
    public string state;
}
public class Data
{
    public string id;
    public string state;
    public string timeInterval; //每次间隔
    public string totalClickTime;//最大次数
    public string act;
}
