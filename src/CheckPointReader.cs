/*
 * Parses a checkpoint text resource into a CheckPoint array. Load first scans header lines for
 * "CheckPointNum = n" until the FinalCheckPointId line, then reads one record per line after it.
 * In each record, ReadItem cuts the next space-separated token into mItemString and the typed Read
 * methods convert it. LoadFinalCheckPoint rescans a text for the FinalCheckPointId value alone.
 * Reader and token state live in fields, so an instance parses one text at a time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang;
using System.IO;
using System.Globalization;

[System.Serializable]
public class CheckPointReader
{
	protected StringReader mStringReader;
	protected string mCurReadString;
	protected string mItemString;
	
	public CheckPointReader()
	{}

	virtual public void Close()
	{
		if(mStringReader != null)
		{
			mStringReader.Close();
			mStringReader = null;
		}
	}
	
	virtual public CheckPoint[] Load(string filePath)
	{
		var res = Resources.Load(filePath, typeof(TextAsset)) as TextAsset;
		if(!res)
		{
			Debug.LogError("CheckPointReader: fail to get resource \"" + filePath + "\"");
			return null;
		}
	
		try
		{
			mStringReader = new StringReader(res.text);
		}
		catch(Exception e)
		{
			Debug.LogError(e.Message);
		}
		
		var strLine = default(string);
		var cpNum = 0;
		var index = default(int);

		while(mStringReader.Peek() != -1)
		{
			strLine = mStringReader.ReadLine();
			if(strLine == null)
			{
				break;
			}
			// The value after '=' is parsed as base 10; a line without '=' is skipped, and a
			// non-numeric value throws out of Load.
			if(strLine.StartsWith("CheckPointNum"))
			{
				index = strLine.IndexOf('=');
				if(index == -1)
				{
					continue;
				}
				else
				{
					strLine = strLine.Remove(0, index + 1);
					strLine = strLine.Trim();
					cpNum = Convert.ToInt32(strLine, 10);
				}
			}
			
			// Record lines begin after this one, and the second loop continues from here.
			if(strLine.StartsWith("FinalCheckPointId"))
			{
				break;
			}
		}
		
		// A missing count, or one that is zero or negative, yields null instead of an array.
		if(cpNum <= 0)
		{
			return null;
		}
		
		var checkpoint = new CheckPoint[cpNum];
		var curCount = 0;
		var id = default(int);

		while(mStringReader.Peek() != -1)
		{
			mCurReadString = mStringReader.ReadLine();
			if(mCurReadString == null)
			{
				break;
			}
			
			// Each record line starts with its ID, and only a line whose ID equals the next
			// expected index is kept, so records must come in order 0, 1, 2 and so on. Array slots
			// that no line fills stay null. The remaining fields follow in order: name, position,
			// rotation, previous links, next links, terrain normal.
			id = ReadInt();
			if(id != curCount)
			{
				continue;
			}
			
			checkpoint[curCount] = new CheckPoint();
			checkpoint[curCount].mID = id;
			checkpoint[curCount].mName = string.Copy(ReadString());
			checkpoint[curCount].mPoint = ReadVector();
			checkpoint[curCount].mRotation = ReadQuaternion();
			checkpoint[curCount].mPrevPoint = ReadIntArray();
			checkpoint[curCount].mNextPoint = ReadIntArray();
			checkpoint[curCount].mTerrainNormal = ReadVector();
			
			curCount++;
		}
		
		return checkpoint;
	}
	
	virtual public int LoadFinalCheckPointFromResource(string filePath)
	{
		var res = Resources.Load(filePath, typeof(TextAsset)) as TextAsset;
		if(!res)
		{
			DebugLog.Error("CheckPointReader: fail to get resource \"" + filePath + "\"");
			return 0;
		}
		
		return LoadFinalCheckPoint(res.text);
	}
	
	/// <summary>
	/// Returns the integer after '=' on the first FinalCheckPointId line, or 0 if there is no such
	/// line.
	/// </summary>
	virtual public int LoadFinalCheckPoint(string text)
	{
		try
		{
			mStringReader = new StringReader(text);
		}
		catch(Exception e)
		{
			DebugLog.Error(e.Message);
		}

		var strLine = default(string);
		var ret = default(int);
		var index = default(int);
		
		while(mStringReader.Peek() != -1)
		{
			strLine = mStringReader.ReadLine();
			if(strLine == null)
			{
				break;
			}
			
			if(strLine.StartsWith("FinalCheckPointId"))
			{
				index = strLine.IndexOf('=');
				if(index == -1)
				{
					continue;
				}
				else
				{
					strLine = strLine.Remove(0, index + 1);
					strLine = strLine.Trim();
					ret = Convert.ToInt32(strLine, 10);
					break;
				}
			}
		}
		
		return ret;
	}
	
	/// <summary>
	/// Takes the text before the first space as mItemString and removes it, along with that space,
	/// from mCurReadString: "a b" gives item "a" and leaves "b". With no space left, the whole rest
	/// becomes the item but is not removed, so later reads return it again. A leading space gives
	/// an empty item and drops only that one space.
	/// </summary>
	protected virtual void ReadItem()
	{
		var index = mCurReadString.IndexOf(' ');
		if(index == -1)
		{
			mItemString = mCurReadString;
		}
		else if(index == 0)
		{
			mCurReadString = mCurReadString.Remove(0, 1);
			mItemString = string.Empty;
		}
		else
		{
			var val = new Char[index];
			mCurReadString.CopyTo(0, val, 0, index);
			mItemString = new String(val);
			mCurReadString = mCurReadString.Remove(0, index + 1);
		}
	}

	/// <summary>
	/// An empty token reads as 0; an unparsable one is logged and also gives 0.
	/// </summary>
	protected virtual int ReadInt()
	{
		ReadItem();
		if(mItemString.Length <= 0)
		{
			return 0;
		}

		var i32 = default(int);
		try
		{
			i32 = Convert.ToInt32(mItemString, 10);
		}
		catch(Exception e)
		{
			Debug.LogError(e.Message + "\r\nReadValue:" + mItemString);
			i32 = 0;
		}
		
		return i32;
	}

	protected virtual string ReadString()
	{
		ReadItem();
		return mItemString;
	}

	/// <summary>
	/// Expects "{x,y,z}"; any other component count gives Vector3.zero. Numbers are read with the
	/// invariant culture, as the writer writes them. A parse failure keeps the components set
	/// before it.
	/// </summary>
	protected virtual Vector3 ReadVector()
	{
		ReadItem();
		var val = Vector3.zero;

		mItemString = mItemString.TrimStart(new char[ 1]{'{'});
		mItemString = mItemString.TrimEnd(new char[ 1]{'}'});
		var val2 = new char[]{','};
		var strArr = mItemString.Split(val2);
		if(strArr.Length != 3)
		{
			return val;
		}
		
		try
		{
			val.x = Convert.ToSingle(strArr[0], CultureInfo.InvariantCulture);
			val.y = Convert.ToSingle(strArr[1], CultureInfo.InvariantCulture);
			val.z = Convert.ToSingle(strArr[2], CultureInfo.InvariantCulture);
		}
		catch(Exception e)
		{
			Debug.LogError(e.Message);
		}
		
		return val;
	}

	/// <summary>
	/// Works like ReadVector with four components in x, y, z, w order; any other count gives the
	/// identity rotation.
	/// </summary>
	protected virtual Quaternion ReadQuaternion()
	{
		ReadItem();
		var val = Quaternion.identity;

		mItemString = mItemString.TrimStart(new char[ 1]{'{'});
		mItemString = mItemString.TrimEnd(new char[ 1]{'}'});
		var val2 = new char[]{','};
		var strArr = mItemString.Split(val2);
		if(strArr.Length != 4)
		{
			return val;
		}
		
		try
		{
			val.x = Convert.ToSingle(strArr[0], CultureInfo.InvariantCulture);
			val.y = Convert.ToSingle(strArr[1], CultureInfo.InvariantCulture);
			val.z = Convert.ToSingle(strArr[2], CultureInfo.InvariantCulture);
			val.w = Convert.ToSingle(strArr[3], CultureInfo.InvariantCulture);
		}
		catch(Exception e)
		{
			DebugLog.Error(e.Message);
		}
		
		return val;
	}

	/// <summary>
	/// "{1,4}" reads as [1,4] and "{}" as an empty array. If an element fails to parse, it is
	/// logged, and that element and all later ones stay 0.
	/// </summary>
	protected virtual int[] ReadIntArray()
	{
		ReadItem();

		mItemString = mItemString.TrimStart(new char[ 1]{'{'});
		mItemString = mItemString.TrimEnd(new char[ 1]{'}'});
		var intList = default ( int[]);
		var val2 = new char[]{','};
		var strArr = mItemString.Length > 0 ? mItemString.Split(val2) : new string[0];
		if(strArr.Length <= 0)
		{
			return new int[0];
		}
		
		intList = new int[strArr.Length];
		
		try
		{
			for(int i = 0; i< strArr.Length; i++)
			{
				intList[i] = Convert.ToInt32(strArr[i], 10);
			}
		}
		catch(Exception e)
		{
			Debug.LogError(e.Message);
		}
		
		return intList;
	}
	public virtual void Main() {}
}
