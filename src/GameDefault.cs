/*
 * Builds fixed input tables once in the static constructor: two keyboard layouts and three tables
 * from screen keys to game keys. The getters return the entry at an index, or null when the index
 * is out of range. Keyboard set 0 uses the arrow keys and set 1 uses W, A, S and D. Screen set 0
 * maps Left, Right and Accelerate to the matching screen keys. Sets 1 and 2 map their keys to
 * EScreenKey.None.
 */
using System;
using UnityEngine;

[Serializable]
public class GameDefault
{
	public static GameKeyMapping[] GAME_KEY_SET;
	public static ScreenToGameKeyMapping[] SCREEN_TO_GAME_KEY_SET;

	static GameDefault()
	{
		// Only two layouts exist, so GetGameKeySet(2) returns null.
		GAME_KEY_SET = new GameKeyMapping[2]; 

		GameKeyMapping key = null;

		key = new GameKeyMapping();
		key.SetKey(EGameKey.None, KeyCode.None);
		key.SetKey(EGameKey.Left, KeyCode.LeftArrow);
		key.SetKey(EGameKey.Right, KeyCode.RightArrow);
		key.SetKey(EGameKey.Accelerate, KeyCode.UpArrow);
		key.SetKey(EGameKey.Back, KeyCode.DownArrow);
		GAME_KEY_SET[0] = key;

		key = new GameKeyMapping();
		key.SetKey(EGameKey.None, KeyCode.None);
		key.SetKey(EGameKey.Left, KeyCode.A);
		key.SetKey(EGameKey.Right, KeyCode.D);
		key.SetKey(EGameKey.Accelerate, KeyCode.W);
		key.SetKey(EGameKey.Back, KeyCode.S);
		GAME_KEY_SET[1] = key;

		SCREEN_TO_GAME_KEY_SET = new ScreenToGameKeyMapping[3];

		ScreenToGameKeyMapping conv = null;
		
		// template
		conv = new ScreenToGameKeyMapping();
		conv.SetKey(EGameKey.None, EScreenKey.None);
		conv.SetKey(EGameKey.Left, EScreenKey.Left);
		conv.SetKey(EGameKey.Right, EScreenKey.Right);
		conv.SetKey(EGameKey.Accelerate, EScreenKey.Accelerate);
		SCREEN_TO_GAME_KEY_SET[0] = conv; 

		// touch - right
		conv = new ScreenToGameKeyMapping();
		conv.SetKey(EGameKey.None, EScreenKey.None);
		conv.SetKey(EGameKey.Right, EScreenKey.None);
		conv.SetKey(EGameKey.Accelerate, EScreenKey.None);
		SCREEN_TO_GAME_KEY_SET[1] = conv; 

		// touch - left
		conv = new ScreenToGameKeyMapping();
		conv.SetKey(EGameKey.None, EScreenKey.None);
		conv.SetKey(EGameKey.Left, EScreenKey.None);
		conv.SetKey(EGameKey.Accelerate, EScreenKey.None);
		SCREEN_TO_GAME_KEY_SET[2] = conv; 
	}

	public static GameKeyMapping GetGameKeySet(int index)
	{
		if (GAME_KEY_SET == null)
			return null;
			
		// An out-of-range index such as -1 or 2 returns null instead of throwing.
		if (index < 0 || index >= GAME_KEY_SET.Length)
			return null;
			
		return GAME_KEY_SET[index];
	}

	public static ScreenToGameKeyMapping GetScreenToGameKeySet(int index)
	{
		if (SCREEN_TO_GAME_KEY_SET == null)
			return null;
			
		if (index < 0 || index >= SCREEN_TO_GAME_KEY_SET.Length)
			return null;
			
		return SCREEN_TO_GAME_KEY_SET[index];
	}
	
	public virtual void Main(){}
}
