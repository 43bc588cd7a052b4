/*
 * Keeps child controls in a list and passes the panel's lifecycle calls on to them. Init runs
 * CreateChild and then starts each child with the panel's page. Draw renders the children inside a
 * GUI group set to the panel rect. Tick forwards the frame delta to each child. Adding a control
 * sets its parent control and parent page, and deleting a control clears both.
 */
using System;
using UnityEngine;
using System.Collections.Generic;


[Serializable]
public class UiPanel : UiControl
{
	protected List<UiControl> _ControlList;

	public UiPanel()
	{
		_ControlList = new List<UiControl>();
	}


	public virtual void AddControl(UiControl ctrl)
	{
		ctrl.SetParent((UiControl)this);
		// The page passed here is whatever GetParentPage returns at the moment of adding.
		ctrl.SetParent(GetParentPage());
		_ControlList.Add(ctrl);
	}


	public virtual void AddControl(UiControl[] ctrlList)
	{
		int i = 0;
		while (i < ctrlList.Length)
		{
			AddControl(ctrlList[i]);
			i = checked(i + 1);
		}
	}


	public virtual void DelControl(UiControl ctrl)
	{
		UiPage nullPage = null;
		ctrl.SetParent(nullPage);
		UiControl nullCtrl = null;
		ctrl.SetParent(nullCtrl);
		_ControlList.Remove(ctrl);
	}


	public override void CreateChild()
	{
	}


	public override void Init()
	{
		CreateChild();
		int i = 0;
		while (i < _ControlList.Count)
		{
			_ControlList[i].Startup(GetParentPage());
			i = checked(i + 1);
		}
	}


	protected override void Draw(UiRenderState renderState)
	{
		// Inside the group, children draw in coordinates relative to the panel's top-left corner.
		GUI.BeginGroup(GetRect());
		int i = 0;
		while (i < _ControlList.Count)
		{
			_ControlList[i].Render(renderState);
			i = checked(i + 1);
		}
		GUI.EndGroup();
	}


	public override void Tick(float deltaTime)
	{
		int i = 0;
		while (i < _ControlList.Count)
		{
			_ControlList[i].Tick(deltaTime);
			i = checked(i + 1);
		}
	}


	public override void Main()
	{
	}

}
