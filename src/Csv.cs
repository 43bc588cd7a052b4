// The config loaders name this reader as plain `Csv` (ItemManager through an alias to CGameEncode.Csv),
// so the namespace is imported for every file here.
global using CGameEncode;

using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace CGameEncode
{
	/// <summary>
	/// Reads a table from a text asset under Resources, path given with or without ".csv".
	/// Format: plain UTF-8 text, one record per line, cells split by ',' (no quoting, so a cell cannot
	/// hold a comma), no header row; blank lines are skipped and cells are trimmed.
	/// The first record is current once constructed: read its cells left to right, then NextLine().
	/// CanRead() is false past the last record; a missing file has no records.
	/// An empty or unparsable cell, or one past the end of the record or table, reads as 0, "" or the given default.
	/// ReadVector2 takes two cells, x then y.
	/// </summary>
	[Serializable]
	public class Csv
	{
		List<string[]> mRows = new List<string[]>();
		int mRow;
		int mCell;

		public Csv(string path)
		{
			if (path.EndsWith(".csv", StringComparison.OrdinalIgnoreCase))
				path = path.Substring(0, path.Length - 4);
			TextAsset asset = Resources.Load(path, typeof(TextAsset)) as TextAsset;
			if (asset == null || asset.text == null)
				return;
			foreach (string line in asset.text.TrimStart('\uFEFF').Split('\n'))
			{
				if (line.Trim().Length == 0)
					continue;
				string[] cells = line.Split(',');
				for (int i = 0; i < cells.Length; ++i)
					cells[i] = cells[i].Trim();
				mRows.Add(cells);
			}
		}

		public virtual bool CanRead()
		{
			return mRow < mRows.Count;
		}

		public virtual void NextLine()
		{
			mRow++;
			mCell = 0;
		}

		string NextCell()
		{
			if (!CanRead() || mCell >= mRows[mRow].Length)
				return null;
			return mRows[mRow][mCell++];
		}

		public virtual string ReadString()
		{
			string s = NextCell();
			return s == null ? string.Empty : s;
		}

		public virtual int ReadInt()
		{
			int v;
			return int.TryParse(NextCell(), NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : 0;
		}

		public virtual float ReadFloat()
		{
			return ReadFloat(0f);
		}

		public virtual float ReadFloat(float def)
		{
			float v;
			return float.TryParse(NextCell(), NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : def;
		}

		public virtual Vector2 ReadVector2()
		{
			float x = ReadFloat();
			return new Vector2(x, ReadFloat());
		}

		public virtual void Close()
		{
			mRows.Clear();
			mRow = 0;
			mCell = 0;
		}
	}
}
