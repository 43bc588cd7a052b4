using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// The UI string table, read once from config/GameMessage.csv (int id, str text).
/// </summary>
[Serializable]
public class GameMessageManager
{
	private readonly string CONFIG_PATH = "config/GameMessage.csv";
	private static GameMessageManager mInstance;
	private Dictionary<int, string> mDictMessage = new Dictionary<int, string>();

	public GameMessageManager()
	{
		LoadTable();
	}

	public static GameMessageManager Instance()
	{
		if(mInstance == null)
			mInstance = new GameMessageManager();
		return mInstance;
	}

	/// <summary>
	/// An unknown id gives an empty string.
	/// </summary>
	public virtual string GetString(int id)
	{
		string text;
		return mDictMessage.TryGetValue(id, out text) ? text : string.Empty;
	}

	private void LoadTable()
	{
		Csv csv = new Csv(CONFIG_PATH);
		while(csv.CanRead())
		{
			int id = csv.ReadInt();
			string text = csv.ReadString();
			if(!mDictMessage.ContainsKey(id))
				mDictMessage.Add(id, text);
			csv.NextLine();
		}
		csv.Close();
	}
}
