/*
 * Full-screen wind-line overlay that cycles the cells of a 2x2 sprite sheet, moving to the next
 * cell every 0.08 seconds. It picks one of three textures from the host player's craft: the shadow
 * texture when the craft cannot collide, the N2O texture while speeding up, and otherwise the
 * normal one. AnimShow and AnimHide start a 0.1-second alpha fade, which is applied through the
 * chosen texture's material colour.
 */
using UnityEngine;
using System;

[System.SerializableAttribute]
public class SEWindLine : ScreenEffect
{
	/// 贴图纹理路径
	readonly public string TEXTURE_PATH = "Effect/Screen/ZhenChanPinMo";
	readonly public string TEXTURE_N2O_PATH = "Effect/Screen/PinMo";
	readonly public string TEXTURE_SHADOW_PATH = "Effect/Screen/Shadow";
	/// 贴图纹理行列数
	readonly public int ROW = 2;
	readonly public int LINE = 2;
	
	/// 贴图纹理切换时间间隔
	readonly public float CHANGE_INV = 0.08f;
	
	/// 当前显示的贴图位置下标
	int mIndex;
	
	/// 贴图
	UnityTexture mPmTexture;
	UnityTexture mPmTextureN2o;
	/// 玩家处于撞车状态的时候显示这张风线
	UnityTexture mPmTextureShadow;
	/// 每个小块的真实尺寸
	float mBlockW;
	float mBlockH;

	/// 计时器
	float mTickTime;

	public readonly float ANIM_TIME = 0.1f;
	/// 渐隐渐出动画时间
	private float mAnimEscapedTime;
	/// 风线是否显示
	private bool mAnimShowEff;
	/// 动画透明度处理
	private float mAnimProcess;

	public SEWindLine()
	{
		mAnimShowEff = true;
		mAnimProcess = 1f;
		mIndex = 0;
		mPmTexture = mRenderer.CreateTexture(TEXTURE_PATH,EUnityTexShader.AlphaBlend);
		mPmTextureN2o = mRenderer.CreateTexture(TEXTURE_N2O_PATH,EUnityTexShader.AlphaBlend);
		mPmTextureShadow = mRenderer.CreateTexture(TEXTURE_SHADOW_PATH,EUnityTexShader.AlphaBlend);
		mBlockW = 1.0f / ROW;
		mBlockH = 1.0f / LINE;
		mTickTime = 0;
		SetLifeType(EScreenEffectLife.Alway);
		SetAutoDelete(false);
	}

	//风线渐变动画
	public virtual void AnimShow()
	{
		mAnimShowEff = true;
		// A new fade starts only if the last one has finished. A call mid-fade just flips the
		// direction, and progress continues from where it is.
		if(mAnimProcess >= 1f)
		{
			mAnimEscapedTime = 0;
			mAnimProcess = 0;
		}
	}
	public virtual void AnimHide()
	{
		// Hiding acts only while the lines are shown, so repeated calls do nothing.
		if(mAnimShowEff == true)
		{
			mAnimShowEff = false;
			if(mAnimProcess >= 1f)
			{
				mAnimEscapedTime = 0;
				mAnimProcess = 0;
			}
		}
	}

	/** @brief 更新屏幕特效
	 * @param deltaTime 刷新时间
	 */ 
	public override void DoUpdate (float deltaTime) 
	{
		mTickTime+=deltaTime;
		// 每处理完一张图片以后，再切换下一张
		if( mTickTime >= CHANGE_INV )
		{
			mTickTime-=CHANGE_INV;
			mIndex++;
		}
		else
			return;
		// 限制纹理下标的范围，超出范围下标返回到0点
		if( mIndex >= ROW*LINE || mIndex < 0 )
			mIndex = 0;
		// 计算当前显示图片在纹理中行、列位置
		int i = mIndex % ROW;
		int j = mIndex / LINE;
		mRenderer.ClearRenderList();
		float s = i*mBlockW;
		float t = j*mBlockH;

		UnityTexture tempTex = null;
		if(!G.PlayerMgr.GetHostPlayer().GetPlayerCraft().CanCollision())
		{
			tempTex = mPmTextureShadow;
		}
		else if( G.PlayerMgr.GetHostPlayer().GetPlayerCraft().GetCarAi().IsSpeedUp )
		{
			tempTex = mPmTextureN2o;
		}
		else
		{
			tempTex = mPmTexture;
		}

		// This block runs only on updates that switch cells, so the fade moves forward once per
		// cell change, not once per frame.
		if(mAnimProcess < 1f)
		{
			// Progress is the elapsed fade time plus this update's deltaTime over 0.1. With deltas
			// of 0.08 it goes 0.8, then 1 after clamping.
			mAnimProcess = Mathf.Clamp((mAnimEscapedTime + deltaTime)/ANIM_TIME, 0, 1.0f);
			const float ALPHA_MAX	=	1f;
			const float ALPHA_MIN	=	0f;

			float startAlpha, endAlpha;
			if(mAnimShowEff == true)
			{
				startAlpha = ALPHA_MIN;
				endAlpha = ALPHA_MAX;
			}
			else
			{
				startAlpha = ALPHA_MAX;
				endAlpha = ALPHA_MIN;
			}
			float currentAlpha = MathExf.EaseLinear(startAlpha, endAlpha,mAnimProcess);
			// The alpha is set on the chosen texture's material.
			tempTex.SetMatColor(new Color(1.0f, 1.0f, 1.0f, currentAlpha));
			mAnimEscapedTime += deltaTime;
		}
		else
		{
			if (mAnimShowEff)
			{
				tempTex.SetMatColor(new Color(1.0f, 1.0f, 1.0f, 1.0f));
			}
			else
			{
				tempTex.SetMatColor(new Color(1.0f, 1.0f, 1.0f, 0.0f));
			}

		}

		mRenderer.AddQuad(
			new Rect(0.0f,0.0f,800.0f,480.0f),
			new Rect(s,t,mBlockW,mBlockH),
			tempTex,
			true);
	}
	
	/*
	 * @brief 重置经过时间
	 */ 
	public override void ResetPassTime ()
	{
		base.ResetPassTime ();
		mIndex = 0;
		mTickTime = 0;
	}
	
	public override void Main()
	{
	}
	
}
