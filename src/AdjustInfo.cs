/*
 * Serializable holder for a single app token string.
 */
using UnityEngine;
using System.Xml.Serialization;

[System.Serializable]
public class AdjustInfo
{
    public string AppToken;
}
