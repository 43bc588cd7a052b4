using UnityEngine;
using System;

/// <summary>
/// Per-page drawing state for one GUI pass. mFocus is set by DrawPage for the selected control;
/// mRenderBackModal is set by UiManager.IsSkipEvent when the page lies behind a modal page, so its
/// controls draw but take no input.
/// </summary>
[Serializable]
public class UiRenderState
{
	public bool mFocus;
	public bool mRenderBackModal;

	private UiGuiState mGuiState;

	public UiRenderState(UiGuiState guiState)
	{
		mGuiState = guiState;
		mFocus = false;
		mRenderBackModal = false;
	}

	public virtual EventType GetCurEvent()
	{
		return mGuiState != null ? mGuiState.mCurEvent : Event.current.type;
	}

	public virtual bool IsFocus()
	{
		return mFocus;
	}

	public virtual void Main() {}
}
