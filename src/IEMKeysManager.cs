/*
 * Lazily creates one shared instance. Its constructor loads an id-to-string table through Csv from
 * KEY_CONFIG, and GetKeys then serves lookups by id from that table.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[System.Serializable]
public class IEMKeysManager {
	private static IEMKeysManager mInstance;

	private readonly string KEY_CONFIG;
	private Dictionary<int, string> mDictKeys;
	
	public IEMKeysManager()
	{
		KEY_CONFIG = "config/KeyStone/KeyStone.csv";
		mDictKeys = new Dictionary<int, string>();
		LoadTable();
	}
		
	public static IEMKeysManager Instance() {
		if(mInstance == null)
			mInstance = new IEMKeysManager();
		return mInstance;
	}
	
	#region function
	/// <summary>
	/// Returns string.Empty for an unknown id, and so for every id when the CSV could not be read.
	/// </summary>
	public virtual string GetKeys( int id ) 
	{
		if( mDictKeys.ContainsKey(id) )
			return mDictKeys[id];
		return string.Empty;
	}


	private void LoadTable()
	{
		Csv csv = new Csv(KEY_CONFIG);
		if (!csv.CanRead())
			return;
		
		while (csv.CanRead())
		{
			int id = csv.ReadInt();
			string content = csv.ReadString();
			// When an id repeats, the first row wins and later rows are skipped.
			if (!mDictKeys.ContainsKey(id))
				mDictKeys.Add(id, content);
			csv.NextLine();
		}
		csv.Close();
		csv = null;
	}

	#endregion
	
	#region interface
	#endregion
	
	#region tools
	#endregion

	public virtual void Main () {
	
	}
}
