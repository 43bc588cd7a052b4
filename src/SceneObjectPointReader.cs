/*
 * Parses a text resource of scene object points into an array. Load scans for a header line
 * "SceneObjectPointNum = N", allocates N slots, then reads one record per line. ReadItem cuts each
 * field off the front of mCurReadString, so the Read methods must be called in the record's field
 * order. The StringReader stays open in mStringReader until Close is called.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

[Serializable]
public class SceneObjectPointReader
{
	protected StringReader mStringReader;

	protected string mCurReadString;

	protected string mItemString;

	public SceneObjectPointReader()
	{
	}

	public virtual void Close()
	{
		if (mStringReader != null)
		{
			mStringReader.Close();
			mStringReader = null;
		}
	}

	/// <summary>
	/// Returns null, without logging, when the resource is missing or no positive count is found. A
	/// header line without '=' is skipped. A count that is not an integer throws out of this
	/// method.
	/// </summary>
	public virtual SceneObjectPoint[] Load(string filePath)
	{
		TextAsset textAsset = Resources.Load(filePath, typeof(TextAsset)) as TextAsset;
		SceneObjectPoint[] result;
		if (!textAsset)
		{
			result = null;
		}
		else
		{
			try
			{
				mStringReader = new StringReader(textAsset.text);
			}
			catch (Exception ex)
			{
				Debug.LogError(ex.Message);
			}
			string text = null;
			int num = 0;
			int start = 0;
			while (mStringReader.Peek() != -1)
			{
				text = mStringReader.ReadLine();
				if (text == null)
				{
					break;
				}
				if (text.StartsWith("SceneObjectPointNum"))
				{
					start = text.IndexOf('=');
					if (start == -1)
					{
						continue;
					}
					text = text.Remove(0, start + 1);
					text = text.Trim();
					num = Convert.ToInt32(text, 10);
					break;
				}
			}
			if (num <= 0)
			{
				result = null;
			}
			else
			{
				SceneObjectPoint[] array = new SceneObjectPoint[num];
				int i = 0;
				while (mStringReader.Peek() != -1)
				{
					mCurReadString = mStringReader.ReadLine();
					if (mCurReadString == null)
					{
						break;
					}
					// A record is taken only when its first field equals the next expected index,
					// so records must appear with ids 0, 1, 2 and so on, in order. Other lines are
					// skipped, and slots left unfilled stay null.
					int id = ReadInt();
					if (id != i)
					{
						continue;
					}
					// Record layout: id name {x,y,z} {x,y,z,w} {x,y,z} templateId, separated by
					// single spaces.
					array[i] = new SceneObjectPoint();
					array[i].mID = id;
					array[i].mName = string.Copy(ReadString());
					array[i].mPoint = ReadVector();
					array[i].mRotation = ReadQuaternion();
					array[i].mTerrainNormal = ReadVector();
					array[i].mTemplateID = ReadInt();
					i++;
				}
				result = array;
			}
		}
		return result;
	}

	/// <summary>
	/// Moves the text before the first space into mItemString, and removes that text and the space.
	/// Example: "3 gate {1,2,3}" yields "3" and leaves "gate {1,2,3}". With no space, the whole
	/// remainder becomes the item and mCurReadString is left unchanged. A leading space yields an
	/// empty item. So fields cannot contain spaces.
	/// </summary>
	protected virtual void ReadItem()
	{
		int num = mCurReadString.IndexOf(' ');
		if (num == -1)
		{
			mItemString = mCurReadString;
			return;
		}
		if (num == 0)
		{
			mCurReadString = mCurReadString.Remove(0, 1);
			mItemString = string.Empty;
			return;
		}
		char[] array = new char[num];
		mCurReadString.CopyTo(0, array, 0, num);
		mItemString = new string(array);
		mCurReadString = mCurReadString.Remove(0, num + 1);
	}

	protected virtual int ReadInt()
	{
		ReadItem();
		int result;
		// An empty field reads as 0; a field that cannot be parsed is logged and also reads as 0.
		if (mItemString.Length <= 0)
		{
			result = 0;
		}
		else
		{
			int num;
			try
			{
				num = Convert.ToInt32(mItemString, 10);
			}
			catch (Exception ex)
			{
				Debug.LogError(ex.Message);
				num = 0;
			}
			result = num;
		}
		return result;
	}

	protected virtual string ReadString()
	{
		ReadItem();
		string result = mItemString;
		return result;
	}

	protected virtual Vector3 ReadVector()
	{
		ReadItem();
		Vector3 zero = Vector3.zero;
		// Braces are stripped and the parts split on commas; any count other than three gives the
		// zero vector. Invariant culture makes '.' the decimal separator. A part that fails to
		// parse leaves itself and the later components at zero.
		mItemString = mItemString.TrimStart('{');
		mItemString = mItemString.TrimEnd('}');
		char[] separator = new char[1] { ',' };
		string[] array = mItemString.Split(separator);
		Vector3 result;
		if (array.Length != 3)
		{
			result = zero;
		}
		else
		{
			try
			{
				zero.x = Convert.ToSingle(array[0], CultureInfo.InvariantCulture);
				zero.y = Convert.ToSingle(array[1], CultureInfo.InvariantCulture);
				zero.z = Convert.ToSingle(array[2], CultureInfo.InvariantCulture);
			}
			catch (Exception ex)
			{
				Debug.LogError(ex.Message);
			}
			result = zero;
		}
		return result;
	}

	protected virtual Quaternion ReadQuaternion()
	{
		ReadItem();
		Quaternion identity = Quaternion.identity;
		mItemString = mItemString.TrimStart('{');
		mItemString = mItemString.TrimEnd('}');
		char[] separator = new char[1] { ',' };
		string[] array = mItemString.Split(separator);
		Quaternion result;
		// Anything but four parts yields identity; parsed values are not normalized.
		if (array.Length != 4)
		{
			result = identity;
		}
		else
		{
			try
			{
				identity.x = Convert.ToSingle(array[0], CultureInfo.InvariantCulture);
				identity.y = Convert.ToSingle(array[1], CultureInfo.InvariantCulture);
				identity.z = Convert.ToSingle(array[2], CultureInfo.InvariantCulture);
				identity.w = Convert.ToSingle(array[3], CultureInfo.InvariantCulture);
			}
			catch (Exception ex)
			{
				DebugLog.Error(ex.Message);
			}
			result = identity;
		}
		return result;
	}

	protected virtual int[] ReadIntArray()
	{
		ReadItem();
		mItemString = mItemString.TrimStart('{');
		mItemString = mItemString.TrimEnd('}');
		int[] result = null;
		char[] separator = new char[1] { ',' };
		string[] array = mItemString.Split(separator);
		int[] result2;
		if (array.Length <= 0)
		{
			result2 = result;
		}
		else
		{
			// A part that fails to parse stops the loop, leaving it and the later entries at 0.
			result = new int[array.Length];
			try
			{
				for (int i = 0; i < array.Length; i++)
				{
					result[i] = Convert.ToInt32(array[i], 10);
				}
			}
			catch (Exception ex)
			{
				Debug.LogError(ex.Message);
			}
			result2 = result;
		}
		return result2;
	}

	public virtual void Main()
	{
	}
}
