using UnityEngine;
using System;

/// <summary>
/// A button the pages use for their toggled offers (buy or select, open chest, gift bags); it
/// behaves as a UiButton and is shown or hidden by its page.
/// </summary>
[Serializable]
public class UiToggleBox : UiButton
{
	public override void Main() {}
}
