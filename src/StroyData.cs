/*
 * Holds one row of story text: level id, character path, opening and ending text.
 */
using System;

[Serializable]
public class StroyData
{
	public int mLevelId;
	public string mCharactorPath;	
	public string mStroyText;	
	public string mEndText;
}
