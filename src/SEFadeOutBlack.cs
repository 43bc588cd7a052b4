/*
 * Full-screen black overlay that fades from opaque to transparent over 0.5 seconds, then deletes
 * itself. The constructor calls DoUpdate(0), so an opaque quad is in place before the first frame.
 */
using UnityEngine;
using System;

/// 全黑渐出的屏幕特效
[System.SerializableAttribute]
public class SEFadeOutBlack : ScreenEffect
{
	/// 生命期
	readonly float LIFE_TIME;
	/// 内部计时器
	float mTickTime;
	
	public SEFadeOutBlack()
	{
		LIFE_TIME = 0.5f;
		mTickTime = 0;
		SetLifeType(EScreenEffectLife.LimitTime);
		SetLifeTime(LIFE_TIME);
		SetAutoDelete(true);
		// 提前刷新
		DoUpdate(0);
	}
	
	/** @brief 更新屏幕特效
	 * @param deltaTime 刷新时间
	 */ 
	public override void DoUpdate(float deltaTime) 
	{
		mTickTime+=deltaTime;
		
		// After the life time ends nothing is redrawn, so the last quad stays as it is.
		if( mTickTime > LIFE_TIME )
			return;
		mRenderer.ClearRenderList();
		
		// Alpha eases from 1 to 0 over the elapsed fraction. At 0.25 seconds the fraction is 0.5.
		float alpha =  MathExf.EaseInQuad(1.0f,0.0f,mTickTime/LIFE_TIME);
		
		Color color = Color.black;
		color.a = alpha;
		
		mRenderer.AddQuad(new Rect(0.0f,0.0f,800.0f,480.0f),color);
	}
	
	public override void Main()
	{
	}
}
