using System;
using UnityEngine;

/// <summary>
/// Uno strato di nuvole e le quote tra cui sta
/// </summary>
[Serializable]
public class CloudsSetting
{
    public GameObject Clouds;
    public float HeightMin, HeightMax;
}
