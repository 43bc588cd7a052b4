/*
 * Reads a source camera name and an animation name from the effect config into its two string
 * fields when initialized, and does nothing on update, activation or deactivation.
 */
using System;
using CGameEncode;
using UnityEngine;

[System.Serializable]
public class CEECameraAnimation : CoEffectElement
{
	protected string mSource ;
	protected string mAnimation ;

	protected GameObject mAnimator;
	
	protected GameObject mCameraObject;
	
	public CEECameraAnimation(CoEffect owner) : base(owner) 
	{
		mSource=string.Empty;
		mAnimation = string.Empty;
	}
	
	public override bool InternalInitialize(CDTable cfg,CoEffectDesc desc)
	{
		// Both values come straight from the config table under the keys "Camera" and "Animation";
		// initialization always reports success.
		mSource = cfg.GetString("Camera");
		mAnimation = cfg.GetString("Animation");
		
		return true;
	}

	public override void InternalUpdate(float deltaTime)
	{
	}

	public override void Activate()
	{
	}

	public override void Deactivate()
	{
	}
}
