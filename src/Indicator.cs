using UnityEngine;
using System;

/// <summary>
/// A track's direction indicators, the root of the prefab IndicatorManager loads for a level.
/// </summary>
[Serializable]
public class Indicator : MonoBehaviour
{
}
