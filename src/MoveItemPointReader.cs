/*
 * Parses moving-item path definitions from a text asset in Resources. Load first finds a header
 * line "FishPos = N", then reads space-separated records whose leading index must match the next
 * expected slot. Each record is consumed token by token through ReadItem, and the typed read
 * helpers turn each token into a value. The StringReader stays open after Load until Close is
 * called.
 */
using UnityEngine;
using System;
using System.IO;
using System.Globalization;

[System.Serializable]
public class MoveItemPointReader 
{
    protected StringReader mStringReader;
    /// <summary>
    /// Unconsumed remainder of the current line; each read helper removes one token from its front.
    /// </summary>
    protected string mCurReadString;
    /// <summary>
    /// The most recent token extracted by ReadItem.
    /// </summary>
    protected string mItemString;
    public MoveItemPointReader()
	{
    }

    public virtual void Close()
    {
        if ( mStringReader != null )
        {
            mStringReader.Close();
            mStringReader = null;
        }
    }

    public virtual MoveItemPoint[] Load( string path )
    {
		TextAsset text = (TextAsset)Resources.Load(path, typeof(TextAsset)) as TextAsset;
		if (text == null)
            return null;
        try
        {
			// Load returns null when the asset is missing, when the header is absent or when N is
			// 0 or less.
			mStringReader = new StringReader(text.text);
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
            return null;
        }
		int mCount = 0;
		string mStr = null;
		while ( mStringReader.Peek() != -1 )
        {
            mStr = mStringReader.ReadLine();
            if (mStr == null)
                break;            
            if ( mStr.StartsWith("FishPos") )
            {
                int pos = mStr.IndexOf('=');
                if (pos == -1)
                    continue;
                mStr = mStr.Remove(0, pos+1);
                mStr = mStr.Trim();
                // Example: the line "FishPos = 3" leaves " 3", which is trimmed to "3" and gives 3
                // slots.
                mCount = Convert.ToInt32(mStr, 10);
                break;
            }
        }
		if (mCount <= 0)
            return null;
		MoveItemPoint[] mSW = new MoveItemPoint[mCount];
        int index = 0;
		while ( mStringReader.Peek() != -1 )
        {
            mCurReadString = mStringReader.ReadLine();
            if (mCurReadString == null)
                break;
            
            // Example record: "0 Fish {0,0,0} {10,0,0} {1,0,0} 5 2" holds index 0, name Fish,
            // start, end and direction vectors, reborn 5 and speed 2.
            int mi = ReadInt();

            // Records must arrive in index order 0,1,2,...; any other index, including a comment
            // line parsed as 0, is skipped. When fewer records match than the header count,
            // trailing slots stay null.
            if (index != mi)
                continue;

            mSW[index] = new MoveItemPoint();
			mSW[index].mIndex = mi;
			mSW[index].mName = String.Copy(ReadString());
            mSW[index].mStartPos = ReadVector();
			mSW[index].mEndPos = ReadVector();
			mSW[index].mDirection = ReadVector();
            mSW[index].mReborn = ReadFloat();
            mSW[index].mSpeed = ReadFloat();
            ++index;
        }
        return mSW;
    }

    /// <summary>
    /// Splits off the text before the first space and drops that space. A leading space yields an
    /// empty token and consumes only that space. With no space left, the whole remainder becomes
    /// the token and mCurReadString is left unchanged.
    /// </summary>
    protected virtual void ReadItem()
    {
        int pos = mCurReadString.IndexOf(' ');

        if (pos == -1)
        {
            mItemString = mCurReadString;
        }
        else if (pos == 0)
        {
            mCurReadString = mCurReadString.Remove(0,1);
            mItemString = string.Empty;
        }
        else
        {
            char[] buf = new char[pos];
            mCurReadString.CopyTo(0, buf, 0, pos);
            mItemString = new String(buf);
            mCurReadString = mCurReadString.Remove(0, pos + 1);
        }
    }

    protected virtual float ReadFloat()
    {
        ReadItem();
        // An empty token reads as 0, and so does a parse failure below.
        if (mItemString.Length <= 0)
            return 0;
        float f = 0;
        try
        {
            // Convert.ToSingle uses the invariant culture's number format.
            f = Convert.ToSingle(mItemString, CultureInfo.InvariantCulture);
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
            return 0;
        }
        return f;
    }

    protected virtual int ReadInt()
    {
        ReadItem();
        if (mItemString.Length <= 0)
            return 0;
        int i = 0;
        try
        {
            // Parsed as base 10; an empty token or a parse failure gives 0.
            i = Convert.ToInt32(mItemString, 10);
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
            return 0;
        }
        return i;
    }
	
	protected virtual string ReadString()
    {
        ReadItem();
		return mItemString;
    }
	
	/// <summary>
	/// Expects one token such as "{1.5,0,-2}", which gives (1.5, 0, -2). Spaces inside the braces
	/// would split it into several tokens.
	/// </summary>
	protected virtual Vector3 ReadVector()
	{
		ReadItem();
		Vector3 v = new Vector3( 0, 0, 0 );
        mItemString = mItemString.TrimStart( new char[] { '{' } );
		mItemString = mItemString.TrimEnd( new char[] { '}' } );
		string[] strArray = mItemString.Split( new char[] { ',' }, StringSplitOptions.None );
		// Anything other than exactly three comma-separated parts yields the zero vector.
		if ( strArray.Length != 3 )
			return v;
			
		try 
		{
			v.x = Convert.ToSingle( strArray[0], CultureInfo.InvariantCulture );
			v.y = Convert.ToSingle( strArray[1], CultureInfo.InvariantCulture );
			v.z = Convert.ToSingle( strArray[2], CultureInfo.InvariantCulture );
		} 
		catch ( Exception e )
		{ 
			// Components parsed before a failure keep their values, and the rest stay 0.
			Debug.LogError( e.Message );
		}
		return v;
	}
	
	/// <summary>
	/// Parses "{1,2,3}" into {1,2,3}. A part that fails to parse logs an error and leaves that
	/// entry and every later entry at 0.
	/// </summary>
	protected virtual int[] ReadIntArray()
	{
		ReadItem();
		mItemString = mItemString.TrimStart( new char[] { '{' } );
		mItemString = mItemString.TrimEnd( new char[] { '}' } );
		int[] result = null;
		string[] strArray = mItemString.Split( new char[] { ',' }, StringSplitOptions.None );
		if ( strArray.Length <= 0 )
			return result;
		result = new int[strArray.Length];
        try
        {
            for (int i = 0; i < strArray.Length; ++i)
                result[i] = Convert.ToInt32(strArray[i], 10);
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
        }
        return result;
	}
}
