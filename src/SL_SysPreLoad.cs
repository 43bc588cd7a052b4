/*
 * Startup behaviour that initialises ObjectLoader, preloads static objects and loads the
 * "MainMenu" scene, drawing a full-screen loading texture meanwhile.
 */
using UnityEngine;
using System;

[System.SerializableAttribute]
public class SL_SysPreLoad : MonoBehaviour 
{
	public Texture2D		mLoadingTexture;
	
	public virtual void Start ()
	{
		ObjectLoader.Initialize();
		ObjectLoader.PreLoadStatic();
		Application.LoadLevel("MainMenu");
	}

	public virtual void OnGUI ()
	{
		if(mLoadingTexture)
		{ 
			GUI.DrawTexture(new Rect(0,0,800.0f,480.0f),mLoadingTexture);
		}
	}

	public virtual void Main()
	{
	}
}
