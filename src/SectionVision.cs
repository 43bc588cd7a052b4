using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// On a track section's trigger: the other sections shown while the watched car is inside this one
/// (TOTSectionVision).
/// </summary>
public class SectionVision : MonoBehaviour
{
	public List<GameObject> VisibleSections = new List<GameObject>();
}
