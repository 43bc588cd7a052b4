/*
 * A lazily created singleton that holds the current EGameMode, starting at None.
 * GameCtrlManager.BeginLoadScene uses IsOnline to decide whether to show the loading page.
 * DeleteInstance drops the instance, so the next Instance call creates a fresh one reset to None.
 */
using System;
using UnityEngine;

[Serializable]
public class GameModeManager
{
	private static GameModeManager mInstance_;
	private EGameMode mGameMode;

	public GameModeManager()
	{
		mGameMode = EGameMode.None;	
	}

	public static GameModeManager Instance()
    {   
        if (mInstance_ == null)
       	{
            mInstance_= new GameModeManager();
       	}

      	return mInstance_;
    }

    public static void DeleteInstance() 
    {   
        if (mInstance_ != null) 
        {
            mInstance_ = null;
        }
    }

    public static bool IsLoadInstance()
    {
        return mInstance_ != null;
    }
	
	public virtual void ChangeMode(EGameMode mode)
	{
		mGameMode = mode;
	}


	public virtual EGameMode GetMode()
	{
		return mGameMode;
	}
	
	/// <summary>
	/// Only Online counts as online; None and Standalone both return false.
	/// </summary>
	public virtual bool IsOnline()
	{
		return mGameMode == EGameMode.Online;
	}
	
	public virtual bool IsStandalone()
	{
		return mGameMode == EGameMode.Standalone;
	}

	public virtual void Main(){}
}
