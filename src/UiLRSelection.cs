using UnityEngine;
using System;

/// <summary>
/// A left/right selection control; a page that wants its changes implements IUiLRSelection.
/// </summary>
[Serializable]
public class UiLRSelection : UiControl
{
	public override void Main() {}
}
