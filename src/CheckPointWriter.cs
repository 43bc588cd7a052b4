/*
 * Writes a checkpoint array to a text file: a "CheckPointNum = n" header, then one line per
 * checkpoint with its index, name, position and previous and next link lists. The whole text is
 * built in a StringWriter, written to the StreamWriter in one call, and then both are closed.
 */
using System;
using UnityEngine;
using Boo.Lang;
using System.IO;

[System.Serializable]
public class CheckPointWriter
{
	private StreamWriter mStreamWriter;
	private StringWriter mStringWriter;
	public CheckPointWriter()
	{
	} 

	virtual public void Close()
	{
		if(mStringWriter != null)
		{
			mStringWriter.Close();
			mStringWriter = null;
		}
		
		if(mStreamWriter != null)
		{
			mStreamWriter.Close();
			mStreamWriter = null;
		}
	}
	
	virtual public bool Write(string filePath, CheckPoint[] checkpoint)
	{
		// Releases any writers left over from an earlier call before new ones are opened.
		Close();
		
		try
		{
			mStreamWriter = new StreamWriter(filePath);
		}
		catch(Exception e)
		{
			Debug.LogError(e.Message);
		}
		
		if(mStreamWriter == null)
		{
			Debug.LogError("CheckPointWriter: fail to write file:" + filePath);
			return false;
		}
		
		try
		{
			mStringWriter = new StringWriter();
		}
		catch(Exception e)
		{
			Debug.LogError(e.Message);
			return false;
		}
		
		WriteString("CheckPointNum = ");
		WriteInt(checkpoint.Length);
		WriteEndLine();
		
		for (var i = 0; i < checkpoint.Length; i++)
		{
			// The record's ID is written as the array index, not mID.
			WriteInt(i);
			WriteSpace();
			WriteString(checkpoint[i].mName);
			WriteSpace();
			WriteVector(checkpoint[i].mPoint);
			WriteSpace();
			WriteSpace();
			WriteIntArray(checkpoint[i].mPrevPoint);
			WriteSpace();
			WriteIntArray(checkpoint[i].mNextPoint);
			WriteEndLine();
		}

		mStreamWriter.Write(mStringWriter.ToString());
		Close();
		return true;
	}
	
	private void WriteEndLine()
	{
		mStringWriter.Write('\n');
	}
	
	private void WriteSpace()
	{
		WriteString(" ");
	}
	
	private void WriteInt(int val)
	{
		var strVal = default(string);
		
		try
		{
			strVal = Convert.ToString(val);
		}
		catch(Exception e)
		{
			Debug.LogError(e.Message);
			strVal = "0";
		}
		
		mStringWriter.Write(strVal);
	}
	
	/// <summary>
	/// The invariant culture keeps '.' as the decimal separator whatever the system locale,
	/// matching the invariant parsing on the reading side.
	/// </summary>
	private void WriteFloat(float val)
	{
		var strVal = default(string);
		
		try
		{
			strVal = Convert.ToString(val, System.Globalization.CultureInfo.InvariantCulture);
		}
		catch(Exception e)
		{
			Debug.LogError(e.Message);
			strVal = "0.0";
		}
		
		mStringWriter.Write(strVal);
	}
	
	private void WriteString(string str)
	{
		mStringWriter.Write(str);
	}
	
	private void WriteVector(Vector3 vec)
	{
		WriteString("{");
		WriteFloat(vec.x);
		WriteString(",");
		WriteFloat(vec.y);
		WriteString(",");
		WriteFloat(vec.z);
		WriteString("}");
	}
	
	/// <summary>
	/// Writes [3,5] as "{3,5}" and an empty array as "{}".
	/// </summary>
	private void WriteIntArray(int[] arr)
	{
		WriteString("{");
		for(int i = 0; i < arr.Length; i++)
		{
			if(i != 0)	WriteString(",");
			WriteInt(arr[i]);
		}
		WriteString("}");
	}
	public virtual void Main() {}
}
