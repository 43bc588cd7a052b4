/*
 * A lazily created singleton whose constructor reads the version from config/version.csv. Phase,
 * major, minor and build are read in that order. If the file cannot be read, the version stays all
 * zeros, which displays as "unknow 0.0". The CSV is closed whether or not it was read.
 */
using System;
using UnityEngine;

[Serializable]
public class GameVersionManager
{
	private readonly string CONFIG_PATH;
		
	private static GameVersionManager mInstance_;
	public GameVersion VER;

	public GameVersionManager()
	{	
		CONFIG_PATH = "config/version.csv";

		LoadTable();
	}

	public static GameVersionManager Instance()
    {   
        if (mInstance_ == null)
       	{
            mInstance_= new GameVersionManager();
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
	
	/// <summary>
	/// Replaces VER with a new object, so references taken earlier from GetVER keep the old values.
	/// </summary>
	public virtual void LoadTable()
	{
		VER = new GameVersion(0, 0, 0, 0);

		Csv csv = new Csv(CONFIG_PATH);
		if (csv.CanRead())
		{
			VER.SetPhase(csv.ReadInt());
			VER.SetMajor(csv.ReadInt());
			VER.SetMinor(csv.ReadInt());
			VER.SetBuild(csv.ReadInt());
		}
		csv.Close();
	}

	public virtual GameVersion GetVER()
	{
		return VER;
	}
	
	public virtual void Main(){}
}
