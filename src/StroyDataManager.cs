/*
 * Loads the talk table once from a single CSV into a list and serves rows by level id. Each line
 * holds a level id, a character path, an opening text and an ending text.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class StroyDataManager
{
	private const string CONFIG_PATH = "config/Stroy/Talking.csv";
	
	private static StroyDataManager mInstance;
	
	private List<StroyData> mDataList = new List<StroyData>();
	
	public StroyDataManager()
	{
		LoadTable();
	}
	
	#region singleton
	public static StroyDataManager Instance()
	{
		if (mInstance == null)
			mInstance = new StroyDataManager();
		return mInstance;
	}
	#endregion
	
	/// <summary>
	/// This is a linear search: the first row with a matching level id wins, and null is returned
	/// if none matches.
	/// </summary>
	public virtual StroyData GetStroyDate(int id)
	{
		for(int i = 0; i < mDataList.Count; i++)
		{
			if(id == mDataList[i].mLevelId)
				return mDataList[i];
		}
		return null;
	}
	
	/// <summary>
	/// An unreadable file leaves the list empty, so every lookup returns null.
	/// </summary>
	private void LoadTable()
	{
		Csv csv = new Csv(CONFIG_PATH);
		if (!csv.CanRead())
			return;
		while (csv.CanRead())
		{
			int lvl = csv.ReadInt();
			string charactor = csv.ReadString();
			string start = csv.ReadString();
			string end = csv.ReadString();
			   
			StroyData data = new StroyData();
			data.mLevelId = lvl;
			data.mCharactorPath = charactor;
			data.mStroyText = start;
			data.mEndText = end;
			mDataList.Add(data);
			csv.NextLine();
		}
		
		csv.Close();
		csv = null;
	}

	public virtual void Main() {}
}
