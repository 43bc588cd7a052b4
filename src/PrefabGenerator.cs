using UnityEngine;
using System;

/// <summary>
/// Marker on effect prefabs; CoEffect actors switch it with enabled when their animation is frozen
/// or resumed. It holds no behaviour of its own.
/// </summary>
public class PrefabGenerator : MonoBehaviour
{
}
