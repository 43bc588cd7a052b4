/*
 * Saves and loads values as raw binary, with a BinaryWriter for booleans, ints, floats, strings,
 * Vector3 and Quaternion values and a BinaryReader to read them back. The file holds no tags or
 * field names, so a reader must call the Read methods in exactly the order and types the writer
 * used. Each side is used as Open, then any number of reads or writes, then Close, which releases
 * the file handle. Reads do not throw once the reader is open: at end of stream or on an error
 * they log and return a fallback such as false, null, 0, Vector3.zero or Quaternion.identity.
 */
using UnityEngine;
using System.IO;

[System.Serializable]
public class BinaryFileReader
{
	/// <summary>
	/// Null until Open succeeds and again after Close; every Read method checks it first and
	/// returns its fallback while it is null.
	/// </summary>
	protected BinaryReader mFileReader = null;
	
	public virtual bool Open(string fileName)
	{
		// A missing file returns false without throwing, but an existing file that cannot be
		// opened still makes File.Open throw, because this call sits outside any try block.
		if (!File.Exists(fileName))
			return false;
		
		mFileReader = new BinaryReader(File.Open(fileName, FileMode.Open));
		if (mFileReader == null)
			return false;
		
		return true;
	}
	
	public virtual bool ReadBoolean()
	{
		if (mFileReader == null)
			return false;
		
		try
		{
			// Checking the position first turns a read at the end of the file into the fallback
			// result without an exception; other I/O errors are caught below.
			if (mFileReader.BaseStream.Position >= mFileReader.BaseStream.Length)
				return false;
			
			return mFileReader.ReadBoolean();
		}
		catch(System.Exception e)
		{
			Debug.Log("BinaryFileReader : EndOfStream");
		}
		
		return false;
	}
	
	public virtual string ReadString()
	{
		if (mFileReader == null)
			return null;
		
		try
		{
			if (mFileReader.BaseStream.Position >= mFileReader.BaseStream.Length)
				return null;
			
			return mFileReader.ReadString();
		}
		catch(System.Exception e)
		{
			Debug.Log("BinaryFileReader : EndOfStream");
		}
		
		return null;	
	}
	
	public virtual int ReadInt()
	{
		if (mFileReader == null)
			return 0;

		try
		{
			if (mFileReader.BaseStream.Position >= mFileReader.BaseStream.Length)
				return 0;
			
			return mFileReader.ReadInt32();
		}
		catch(System.Exception e)
		{
			Debug.Log("BinaryFileReader : EndOfStream");
		}
		
		return 0;
	}
	
	public virtual float ReadSingle()
	{
		if (mFileReader == null)
			return 0;
		
		try
		{
			if (mFileReader.BaseStream.Position >= mFileReader.BaseStream.Length)
				return 0;
			
			return mFileReader.ReadSingle();
		}
		catch(System.Exception e)
		{
			Debug.Log("BinaryFileReader : EndOfStream");
		}
		
		return 0;
	}
	
	public virtual Vector3 ReadVector3()
	{
		if (mFileReader == null)
			return Vector3.zero;
		
		try
		{
			Vector3 v = Vector3.zero;
			// Only the start is checked: if fewer than 12 bytes remain, a later ReadSingle throws,
			// the catch logs it and the whole vector comes back as zero rather than partly filled.
			if (mFileReader.BaseStream.Position >= mFileReader.BaseStream.Length)
				return v;
			
			v.x = mFileReader.ReadSingle();
			v.y = mFileReader.ReadSingle();
			v.z = mFileReader.ReadSingle();
			
			return v;
		}
		catch(System.Exception e)
		{
			Debug.Log("BinaryFileReader : EndOfStream");
		}
		
		return Vector3.zero;
	}
	
	public virtual Quaternion ReadQuaternion()
	{
		if (mFileReader == null)
			return Quaternion.identity;
		
		try
		{
			Quaternion q = Quaternion.identity;
			if (mFileReader.BaseStream.Position >= mFileReader.BaseStream.Length)
				return q;
			
			q.x = mFileReader.ReadSingle();
			q.y = mFileReader.ReadSingle();
			q.z = mFileReader.ReadSingle();
			q.w = mFileReader.ReadSingle();
			
			return q;
		}
		catch(System.Exception e)
		{
			Debug.Log("BinaryFileReader : EndOfStream");
		}
		
		return new Quaternion();
	}
	
	public virtual void Close()
	{
		if (mFileReader != null)
		{
			mFileReader.Close();
			mFileReader = null;
		}
	}
}

[System.Serializable]
public class BinaryFileWriter
{
	protected BinaryWriter mFileWriter = null;
	
	public virtual bool Open(string fileName)
	{
		// FileMode.Create truncates an existing file, so opening the writer discards its previous
		// contents.
		mFileWriter = new BinaryWriter(File.Open(fileName, FileMode.Create));
		if (mFileWriter == null)
			return false;
		
		return true;
	}
	
	public virtual void WriteBoolean(bool v)
	{
		if (mFileWriter == null)
			return;
		
		mFileWriter.Write(v);
	}
	
	public virtual void WriteString(string v)
	{
		if (mFileWriter == null)
			return;
		
		// BinaryWriter prefixes the string with its encoded length, which is the layout ReadString
		// on the reader expects.
		mFileWriter.Write(v);
	}
	
	public virtual void WriteInt(int v)
	{
		if (mFileWriter == null)
			return;
		
		mFileWriter.Write(v);
	}
	
	public virtual void WriteSingle(float v)
	{
		if (mFileWriter == null)
			return;
		
		mFileWriter.Write(v);
	}
	
	public virtual void WriteVector3(Vector3 v)
	{
		if (mFileWriter == null)
			return;
		
		mFileWriter.Write(v.x);
		mFileWriter.Write(v.y);
		mFileWriter.Write(v.z);
	}
	
	public virtual void WriteQuaternion(Quaternion v)
	{
		if (mFileWriter == null)
			return;
		
		// The order x, y, z, w must match the order ReadQuaternion reads them in.
		mFileWriter.Write(v.x);
		mFileWriter.Write(v.y);
		mFileWriter.Write(v.z);
		mFileWriter.Write(v.w);
	}
	
	public virtual void Close()
	{
		if (mFileWriter != null)
		{
			mFileWriter.Close();
			mFileWriter = null;
		}
	}
}

[System.Serializable]
public class BinaryFile : MonoBehaviour 
{
	public void Main() {}
}
