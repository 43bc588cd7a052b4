/*
 * Loads character definitions once, at construction, from config/character.csv into an array
 * sorted by id. Each row gives the id, name, display name, prefab and low-detail prefab paths,
 * three rotation and three position components and a uniform scale, in that order. GetData finds
 * an entry by binary search on the id, while GetDataByName scans the array and returns the first
 * entry whose name matches. The constructor also initialises CharAnimTranslate so animation names
 * are ready for character objects.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class CharacterData
{
	public int mID;
	public string mName;
	public string mDisplayName;
	public string mPrefabPath;
	public string mLowPrefabPath;
	public float mScale;
	public float mXRotation;
	public float mYRotation;
	public float mZRotation;
	//Position
	public float mXPosition;
	public float mYPosition;
	public float mZPosition;
	
	public CharacterData(int id, string name, string displayName, 
			string path, string lowPath,
			float Xrotation, float Yrotation, float Zrotation,
			float Xpos, float Ypos, float Zpos, 
			float scale)
	{
		mID = id;
		mName = name;
		mDisplayName = displayName;
		mPrefabPath = path;
		mLowPrefabPath = lowPath;
		mXRotation = Xrotation;
		mYRotation = Yrotation;
		mZRotation = Zrotation;
		mXPosition = Xpos;
		mYPosition = Ypos;
		mZPosition = Zpos;
		mScale = scale;
	}
	
	public virtual string GetName()
	{
		return mName;
	}
	
	public virtual float GetXRotation()
	{
		return mXRotation;
	}
	
	public virtual float GetYRotation()
	{
		return mYRotation;
	}
	
	public virtual float GetZRotation()
	{
		return mZRotation;
	}
	
	public virtual float GetXPosition()
	{
		return mXPosition;
	}
	
	public virtual float GetYPosition()
	{
		return mYPosition;
	}
	
	public virtual float GetZPosition()
	{
		return mZPosition;
	}
	
	public virtual Vector3 GetScale()
	{
		return new Vector3(mScale, mScale, mScale);
	}
	
	
	public virtual Vector3 GetPosition()
	{
		return new Vector3(mXPosition, mYPosition, mZPosition);
	}
	
	public virtual int GetID()
	{
		return mID;
	}

	public virtual string GetPrefabPath()
	{
		return mPrefabPath;
	}

	public virtual string GetLowPrefabPath()
	{
		return mLowPrefabPath;
	}

};

// Character data comparator
[Serializable]
public class CharacterDataComparer : IComparer<CharacterData>
{
	/// <summary>
	/// Orders entries by ascending id, the order GetData's binary search relies on.
	/// </summary>
	public virtual int Compare(CharacterData a, CharacterData b)
	{
		if (a.GetID() != b.GetID())
			return a.GetID() <= b.GetID() ? -1 : 1;
		return 0;
	}
};

[Serializable]
public class CharacterDataManager
{
	readonly string CONFIG_PATH = "config/character.csv";

	/// <summary>
	/// Starts empty so lookups return null when the table gives no rows.
	/// </summary>
	CharacterData[] mCharacterData = new CharacterData[0];

	public CharacterDataManager()
	{
		CharAnimTranslate.Init();
		LoadTable();
	}
	
	public virtual CharacterData GetData(int id)
	{
		int num = mCharacterData.Length;
		if (num > 0)
		{
			int left = 0;
			int mid = 0;
			int right = num - 1;
			while (left <= right)
			{
				// Shift binds more loosely than minus, so this is left + (right - left) / 2; with
				// left 0 and right 9 it gives mid 4 and never forms left + right.
				mid = left + (right - left >> 1);
				if (mCharacterData[mid].GetID() == id)
				{
					return mCharacterData[mid];
				}
				else if (mCharacterData[mid].GetID() > id)
				{
					right = mid - 1;
				}
				else
				{
					left = mid + 1;
				}
			}
		}
		
		return null;
	}
	
	
	public virtual CharacterData GetDataByName(string name)
	{
		for (int i = 0; i < mCharacterData.Length; i++)
		{
			if (mCharacterData[i].GetName() == name)
				return mCharacterData[i];
		}
		return null;
	}
	
	
	private void LoadTable()
	{	    
		Csv data = new Csv(CONFIG_PATH);	    
		List<CharacterData> characterDataList = new List<CharacterData>();
		
		// When the file cannot be read, the loop does not run and the array stays empty.
		while(data.CanRead())
		{
			int id = data.ReadInt();
			string name = data.ReadString();
			string displayName = data.ReadString();
			string path = data.ReadString();
			string lowPath = data.ReadString();
			float rotationX = data.ReadFloat();
			float rotationY = data.ReadFloat();
			float rotationZ = data.ReadFloat();
			float posX = data.ReadFloat();
			float posY = data.ReadFloat();
			float posZ = data.ReadFloat();
			float scale = data.ReadFloat();
			
			characterDataList.Add(new CharacterData(id, 
				name, displayName, path, lowPath,
				rotationX, rotationY, rotationZ,
				posX, posY, posZ, 
				scale));

			data.NextLine();
		}
		
		if (characterDataList.Count > 0)
		{
			// Sorting makes GetData's search valid; if two rows share an id, GetData can return
			// either of them.
			if (characterDataList.Count > 1)	
				characterDataList.Sort(new CharacterDataComparer());
			mCharacterData = characterDataList.ToArray();
		}
	}
	
	public virtual void Main()
	{
	}
}
