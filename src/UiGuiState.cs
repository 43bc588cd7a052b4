using UnityEngine;
using System;

/// <summary>
/// The GUI pass shared by all pages: UiPage.OnGUI stores the current event type here before it
/// draws, and each UiRenderState made from it reads it back.
/// </summary>
[Serializable]
public class UiGuiState
{
	public EventType mCurEvent;

	public virtual void Main() {}
}
