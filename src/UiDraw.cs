/*
 * Static texture-drawing helpers for immediate-mode GUI. Initialize looks up two hidden GUI
 * shaders and builds a blit material and a blend material. The bool overload of
 * Atom_DrawTextureFast picks one of them, so both stay null until Initialize runs, or for good if
 * a shader is missing. DrawNineSlicingTexture paints a texture with fixed borders through one
 * shared GUIStyle. Atom_DrawTextureFast maps a scale mode onto a destination rectangle and a UV
 * rectangle for Graphics.DrawTexture.
 */
using UnityEngine;
using System;

[Serializable]
public class UiDraw
{				
	static 	string		BLIT_SHADER_PATH    = "Hidden/GUI/GUITextureBlit";
	static 	string		BLEND_SHADER_PATH  = "Hidden/GUI/GUITextureBlend";
	
	static Material s_BlitMaterial  = null;
	static Material s_BlendMaterial = null;		

	static UiDraw()
	{
	}
	
	public static void Initialize()
	{
		// Find the shaders
		Shader shader = Shader.Find(BLIT_SHADER_PATH);
		if(shader)
			s_BlitMaterial = new Material(shader);
		else
			DebugLog.Error(typeof(UiDraw), "Can not find shader:" + BLIT_SHADER_PATH);
		
		shader = Shader.Find(BLEND_SHADER_PATH);
		if(shader)
			s_BlendMaterial = new Material(shader);
		else
			DebugLog.Error(typeof(UiDraw), "Can not find shader:" + BLEND_SHADER_PATH);		
	}
	
	/// <summary>
	/// One style is shared by every call. Its borders and background are overwritten before each
	/// draw.
	/// </summary>
	static GUIStyle mNiceStyle = new GUIStyle();
	public static void DrawNineSlicingTexture(Rect rect,Texture2D tex,NineSlicing nineSlicing)
	{
		if(!tex||nineSlicing ==null)
				return;
	
		// GUIStyle.Draw paints only on Repaint, so all other event types return early.
		if( Event.current.type != EventType.Repaint)
			return;
		
		mNiceStyle.border.left = nineSlicing.mLeft;
		mNiceStyle.border.right = nineSlicing.mRight;
		mNiceStyle.border.top = nineSlicing.mTop;
		mNiceStyle.border.bottom = nineSlicing.mBot;
		
		mNiceStyle.normal.background = tex;
		mNiceStyle.Draw(rect, String.Empty, false, false, false, false);	
	}
	
	public static void Atom_DrawTextureFast( Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend )
	{
		if (!image) return;

		Material mat = alphaBlend ? s_BlendMaterial : s_BlitMaterial;
		Atom_DrawTextureFast( position, image, scaleMode, mat);
	}

	public static void Atom_DrawTextureFast( Rect position, Texture image, ScaleMode scaleMode, Material material)
	{
    if (!image) 
			return;

		Texture	finalTexture = image;				
		Rect 	realPos = new Rect();
		Rect 	uvRect = new Rect();
		// Borders are zero, so the texture is drawn without nine-slice edges and tinted by the
		// current GUI color.
		int leftBorder = 0, rightBorder = 0, topBorder = 0, bottomBorder = 0;
		Color leftTopColor = GUI.color;
		Material mat = material;	//texture material		
		
		switch(scaleMode)
		{
			case ScaleMode.StretchToFill:
			{
				realPos = position;
				uvRect = new Rect(0,0,1,1);
				Graphics.DrawTexture(realPos,finalTexture,uvRect,leftBorder, rightBorder, topBorder, bottomBorder,
																leftTopColor, mat);
			}break;
			default:
			{
				float dx = image.width;
				float dy = image.height;
				// Aspect ratios, as width over height, for the image and for the target.
				float fDevRt = dx/dy;
				float fTgRt	=	position.width/position.height;
				switch(scaleMode){
					case ScaleMode.ScaleAndCrop:{
						// The target is wider than the image, so the image spans the full width
						// and the UV height shrinks to crop top and bottom. For example, 100x100
						// into 200x100 gives ratio 0.5 and UV (0, 0.25, 1, 0.5), the middle half.
						if(fTgRt>fDevRt)
						{
							float ratio = fDevRt/fTgRt;
							realPos = position;
							uvRect = new Rect(0,(1-ratio)*0.5f ,1, ratio);
							Graphics.DrawTexture(realPos,finalTexture,uvRect,leftBorder, rightBorder, topBorder, bottomBorder,
																			leftTopColor, mat);
						}
						else
						{
							// The target is narrower or equal, so the image spans the full height
							// and the UV width shrinks, centered, to crop the sides.
							float ratio = fTgRt/fDevRt;
							realPos = position;
							uvRect = new Rect(0.5f-ratio*0.5f,0,ratio,1);
							Graphics.DrawTexture(realPos,finalTexture,uvRect,leftBorder, rightBorder, topBorder, bottomBorder,
																			leftTopColor, mat);
						}
					}break;
					case ScaleMode.ScaleToFit:{
						// The target is wider, so the image keeps full height inside a narrower
						// rect centered horizontally. For example, 100x100 into a 200x100 rect at
						// x 0 gives a 100-wide rect at x 50.
						if(fTgRt>fDevRt)
						{					
							float ratio = fDevRt/fTgRt;
							realPos		= 		new Rect(position.xMin + position.width*(1-ratio)*0.5f, position.yMin,
															ratio*position.width, position.height);
							uvRect 	= 		new Rect(0,0,1,1);
							Graphics.DrawTexture(realPos,
													finalTexture,
													uvRect,
													leftBorder, rightBorder, topBorder, bottomBorder,
													leftTopColor, mat);
						}
						else
						{
							// Otherwise the image keeps full width inside a shorter rect centered
							// vertically, which leaves empty bands above and below.
							float ratio = fTgRt/fDevRt;
							realPos		=		new Rect(position.xMin, position.yMin + position.height*(1.0f-ratio)*0.5f,
																															position.width, 	ratio*position.height);
							uvRect 	= 		new Rect(0,0,1,1);
							Graphics.DrawTexture(realPos,finalTexture,uvRect,leftBorder, rightBorder, topBorder, bottomBorder,
																			leftTopColor, mat);
						}
					}break;					
				}
			}break;				
		}		
	}			
	
	#region Member Message
	public virtual void Main() {}	// override me
	#endregion
};
