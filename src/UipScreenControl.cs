/*
 * An on-screen touch steering page. Two pairs of touch controls set the Left or Right screen key
 * while held and clear it on release. Tick requests Accelerate on every frame. Hit tests count a
 * point as on the page only if it lies on one of its child controls. When gravity is off, sign
 * boxes appear after two seconds without a touch and hide again on any touch.
 */
using UnityEngine;
using System;

[System.Serializable]
public class UipScreenControl : UiPage
{
	public UiTouchButton mLeftTouch = new UiTouchButton();
	public UiTouchButton mRightTouch = new UiTouchButton();
	public UiTouchButton mLeft2Touch;
	public UiTouchButton mRight2Touch;
	public UiBox mLeftSign;
	public UiBox mRightSign;
	private float mNoTouchTime;
	
	public override void CreateChild()
	{
		AddControl(mLeftTouch);
		AddControl(mRightTouch);
		AddControl(mLeft2Touch);
		AddControl(mRight2Touch);
		AddControl(mLeftSign);
		AddControl(mRightSign);
	}
	
	public override void OnShow()
	{	
		
	}
	
	public override void OnHide()
	{
		base.OnHide();
	}
	
	/// <summary>
	/// The mouse must be inside the page bounds and over a child control; empty space inside the
	/// page returns false.
	/// </summary>
	public override bool IsMouseInPage()
	{
		if (base.IsMouseInPage() == false)
			return false;
		
		if (_ControlList != null)
		{
			for (int i = 0; i < _ControlList.Count; i++)
			{	
				if (_ControlList[i].PointOnThis(Event.current.mousePosition))
					return true;
			}
		}
		return false;
	}
	
	public override bool PointOnThis(Vector2 point)
	{	
		if (base.PointOnThis(point) == false)
			return false;
		
		if (_ControlList != null)
		{
			for (int i = 0; i < _ControlList.Count; i++)
			{	
				if (_ControlList[i].PointOnThis(point))
					return true;
			}
		}
		return false;
	}
	
	public override void Tick(float deltaTime)
	{	
		base.Tick(deltaTime);
		if (GravityManager.Instance().GetGravity() == false)
		{
			// Any touch resets this counter through SetHideSign, so the signs return only after a
			// full 2 s with no touch.
			mNoTouchTime += deltaTime;
			if (mNoTouchTime >= 2.0f)
				SetShowSign();
			if (InputManager.Instance().IsAnyTouch())
				SetHideSign();
		}
			
		
		// This sits outside the gravity check, so Accelerate is set every tick in either mode.
		InputManager.Instance().SetScreenInput(EScreenKey.Accelerate, true);
	}
	
	private void SetHideSign()
	{
		mNoTouchTime = 0;
		mLeftSign.Hide();
		mRightSign.Hide();
	}
	
	private void SetShowSign()
	{
		mLeftSign.Show();
		mRightSign.Show();
	}
	
	/// <summary>
	/// Both left controls map to Left and both right controls to Right. The method returns true
	/// only for one of these four controls.
	/// </summary>
	private bool DoButtonDown(UiControl button)
	{
		if (button == mLeftTouch)
		{
			InputManager.Instance().SetScreenInput(EScreenKey.Left, true);
			return true;
		}
		if (button == mLeft2Touch)
		{
			InputManager.Instance().SetScreenInput(EScreenKey.Left, true);
			return true;
		}
		if (button == mRight2Touch)
		{
			InputManager.Instance().SetScreenInput(EScreenKey.Right, true);
			return true;
		}
		if (button == mRightTouch)
		{
			InputManager.Instance().SetScreenInput(EScreenKey.Right, true);
			return true;
		}
		return false;
	}
	
	private bool DoButtonUp(UiControl button)
	{
		if (button == mLeftTouch)
		{
			InputManager.Instance().SetScreenInput(EScreenKey.Left, false);
			return true;
		}
		if (button == mLeft2Touch)
		{
			InputManager.Instance().SetScreenInput(EScreenKey.Left, false);
			return true;
		}
		if (button == mRight2Touch)
		{
			InputManager.Instance().SetScreenInput(EScreenKey.Right, false);
			return true;
		}
		if (button == mRightTouch)
		{
			InputManager.Instance().SetScreenInput(EScreenKey.Right, false);
			return true;
		}
		return false;
	}
	
	public override void OnTouchCtrlDown(UiControl button)
	{
		DoButtonDown(button);
	}
	
	public override void OnTouchCtrlUp(UiControl button)
	{
		DoButtonUp(button);
	}
}
//End of class UipScreenControl
