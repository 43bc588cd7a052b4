/*
 * Keeps the set of keyboard keys the key-mapping system accepts, each with the name shown for it
 * in the interface. A static constructor fills one shared dictionary before any member of
 * InputDefine is first used. IsValidKey, GetKeyName and GetOneKeyDown all read that same table, so
 * adding an entry there makes a key assignable, nameable and detectable at once. KeyCodeData is
 * the entry class of the table and holds only the display string.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Immutable entry: the name is set once in the constructor and has no setter.
/// </summary>
public class KeyCodeData
{
    private string mDisplayName;

    /// <summary>
    /// A null name is stored as given, and GetKeyName would then return null for that key.
    /// </summary>
    public KeyCodeData(string displayName)
    {
        mDisplayName = displayName;
    }

    public string GetDisplayName()
    {
        return mDisplayName;
    }

}
/*
This class is the main keytype class. While key mapping system working, it will
check KeyCode for some input. As we check some input device, such as keyboard, 
we want to get the exact input key name, so this class will record some accept keys
and we can get there displayname.

If you want to add more device input supporting, you can add more input device list here.
Use Dictionary to check the KeyCode input and return its display code.
 */
public class InputDefine
{
    //Define accept keycode
    public static Dictionary<KeyCode, KeyCodeData> ACCEPT_KEYCODE;

    //Some Keyboard input
    static InputDefine()
    {
        // Entries are added through the indexer, so listing the same KeyCode twice keeps the later
        // name instead of throwing.
        ACCEPT_KEYCODE = new Dictionary<KeyCode, KeyCodeData>();
        // KeyCode.None is kept so an unmapped slot still shows a name, "(None)", but GetOneKeyDown
        // skips it because it is not a physical key.
        ACCEPT_KEYCODE[KeyCode.None] = new KeyCodeData("(None)");
        ACCEPT_KEYCODE[KeyCode.A] = new KeyCodeData("A");
        ACCEPT_KEYCODE[KeyCode.B] = new KeyCodeData("B");
        ACCEPT_KEYCODE[KeyCode.C] = new KeyCodeData("C");
        ACCEPT_KEYCODE[KeyCode.D] = new KeyCodeData("D");
        ACCEPT_KEYCODE[KeyCode.E] = new KeyCodeData("E");
        ACCEPT_KEYCODE[KeyCode.F] = new KeyCodeData("F");
        ACCEPT_KEYCODE[KeyCode.G] = new KeyCodeData("G");
        ACCEPT_KEYCODE[KeyCode.H] = new KeyCodeData("H");
        ACCEPT_KEYCODE[KeyCode.I] = new KeyCodeData("I");
        ACCEPT_KEYCODE[KeyCode.J] = new KeyCodeData("J");
        ACCEPT_KEYCODE[KeyCode.K] = new KeyCodeData("K");
        ACCEPT_KEYCODE[KeyCode.L] = new KeyCodeData("L");
        ACCEPT_KEYCODE[KeyCode.M] = new KeyCodeData("M");
        ACCEPT_KEYCODE[KeyCode.N] = new KeyCodeData("N");
        ACCEPT_KEYCODE[KeyCode.O] = new KeyCodeData("O");
        ACCEPT_KEYCODE[KeyCode.P] = new KeyCodeData("P");
        ACCEPT_KEYCODE[KeyCode.Q] = new KeyCodeData("Q");
        ACCEPT_KEYCODE[KeyCode.R] = new KeyCodeData("R");
        ACCEPT_KEYCODE[KeyCode.S] = new KeyCodeData("S");
        ACCEPT_KEYCODE[KeyCode.T] = new KeyCodeData("T");
        ACCEPT_KEYCODE[KeyCode.U] = new KeyCodeData("U");
        ACCEPT_KEYCODE[KeyCode.V] = new KeyCodeData("V");
        ACCEPT_KEYCODE[KeyCode.W] = new KeyCodeData("W");
        ACCEPT_KEYCODE[KeyCode.X] = new KeyCodeData("X");
        ACCEPT_KEYCODE[KeyCode.Y] = new KeyCodeData("Y");
        ACCEPT_KEYCODE[KeyCode.Z] = new KeyCodeData("Z");
        ACCEPT_KEYCODE[KeyCode.Tab] = new KeyCodeData("Tab");
        ACCEPT_KEYCODE[KeyCode.CapsLock] = new KeyCodeData("Caps Lock");
        // Left and right modifiers are separate KeyCodes, so each side has to be assigned on its
        // own.
        ACCEPT_KEYCODE[KeyCode.LeftShift] = new KeyCodeData("L Shift");
        ACCEPT_KEYCODE[KeyCode.RightShift] = new KeyCodeData("R Shift");
        ACCEPT_KEYCODE[KeyCode.LeftControl] = new KeyCodeData("L Ctrl");
        ACCEPT_KEYCODE[KeyCode.RightControl] = new KeyCodeData("R Ctrl");
        ACCEPT_KEYCODE[KeyCode.LeftAlt] = new KeyCodeData("L Alt");
        ACCEPT_KEYCODE[KeyCode.RightAlt] = new KeyCodeData("R Alt");
        ACCEPT_KEYCODE[KeyCode.LeftBracket] = new KeyCodeData("[");
        ACCEPT_KEYCODE[KeyCode.RightBracket] = new KeyCodeData("]");
        ACCEPT_KEYCODE[KeyCode.Semicolon] = new KeyCodeData(";");
        ACCEPT_KEYCODE[KeyCode.Quote] = new KeyCodeData("'");
        ACCEPT_KEYCODE[KeyCode.Comma] = new KeyCodeData(",");
        ACCEPT_KEYCODE[KeyCode.Period] = new KeyCodeData(".");
        ACCEPT_KEYCODE[KeyCode.Slash] = new KeyCodeData("/");
        // The backslash is escaped in the literal, so it displays as a single character.
        ACCEPT_KEYCODE[KeyCode.Backslash] = new KeyCodeData("\\");
        ACCEPT_KEYCODE[KeyCode.Space] = new KeyCodeData("Space");
        ACCEPT_KEYCODE[KeyCode.F1] = new KeyCodeData("F1");
        ACCEPT_KEYCODE[KeyCode.F2] = new KeyCodeData("F2");
        ACCEPT_KEYCODE[KeyCode.F3] = new KeyCodeData("F3");
        ACCEPT_KEYCODE[KeyCode.F4] = new KeyCodeData("F4");
        ACCEPT_KEYCODE[KeyCode.F5] = new KeyCodeData("F5");
        ACCEPT_KEYCODE[KeyCode.F6] = new KeyCodeData("F6");
        ACCEPT_KEYCODE[KeyCode.F7] = new KeyCodeData("F7");
        ACCEPT_KEYCODE[KeyCode.F8] = new KeyCodeData("F8");
        ACCEPT_KEYCODE[KeyCode.F9] = new KeyCodeData("F9");
        ACCEPT_KEYCODE[KeyCode.F10] = new KeyCodeData("F10");
        ACCEPT_KEYCODE[KeyCode.F11] = new KeyCodeData("F11");
        ACCEPT_KEYCODE[KeyCode.F12] = new KeyCodeData("F12");
        // The back-quote key is displayed by its shifted symbol.
        ACCEPT_KEYCODE[KeyCode.BackQuote] = new KeyCodeData("~");
        // Alpha keys are the number row; the numeric keypad is listed separately below under
        // Keypad names.
        ACCEPT_KEYCODE[KeyCode.Alpha1] = new KeyCodeData("1");
        ACCEPT_KEYCODE[KeyCode.Alpha2] = new KeyCodeData("2");
        ACCEPT_KEYCODE[KeyCode.Alpha3] = new KeyCodeData("3");
        ACCEPT_KEYCODE[KeyCode.Alpha4] = new KeyCodeData("4");
        ACCEPT_KEYCODE[KeyCode.Alpha5] = new KeyCodeData("5");
        ACCEPT_KEYCODE[KeyCode.Alpha6] = new KeyCodeData("6");
        ACCEPT_KEYCODE[KeyCode.Alpha7] = new KeyCodeData("7");
        ACCEPT_KEYCODE[KeyCode.Alpha8] = new KeyCodeData("8");
        ACCEPT_KEYCODE[KeyCode.Alpha9] = new KeyCodeData("9");
        ACCEPT_KEYCODE[KeyCode.Alpha0] = new KeyCodeData("0");
        ACCEPT_KEYCODE[KeyCode.Minus] = new KeyCodeData("-");
        ACCEPT_KEYCODE[KeyCode.Equals] = new KeyCodeData("=");
        ACCEPT_KEYCODE[KeyCode.Backspace] = new KeyCodeData("Backspace");
        ACCEPT_KEYCODE[KeyCode.ScrollLock] = new KeyCodeData("Scroll");
        ACCEPT_KEYCODE[KeyCode.Insert] = new KeyCodeData("Insert");
        ACCEPT_KEYCODE[KeyCode.Delete] = new KeyCodeData("Delete");
        ACCEPT_KEYCODE[KeyCode.PageUp] = new KeyCodeData("PageUp");
        ACCEPT_KEYCODE[KeyCode.PageDown] = new KeyCodeData("PageDown");
        ACCEPT_KEYCODE[KeyCode.Home] = new KeyCodeData("Home");
        ACCEPT_KEYCODE[KeyCode.End] = new KeyCodeData("End");
        ACCEPT_KEYCODE[KeyCode.LeftArrow] = new KeyCodeData("Left");
        ACCEPT_KEYCODE[KeyCode.RightArrow] = new KeyCodeData("Right");
        ACCEPT_KEYCODE[KeyCode.UpArrow] = new KeyCodeData("Up");
        ACCEPT_KEYCODE[KeyCode.DownArrow] = new KeyCodeData("Down");
        ACCEPT_KEYCODE[KeyCode.Keypad0] = new KeyCodeData("Keypad0");
        ACCEPT_KEYCODE[KeyCode.Keypad1] = new KeyCodeData("Keypad1");
        ACCEPT_KEYCODE[KeyCode.Keypad2] = new KeyCodeData("Keypad2");
        ACCEPT_KEYCODE[KeyCode.Keypad3] = new KeyCodeData("Keypad3");
        ACCEPT_KEYCODE[KeyCode.Keypad4] = new KeyCodeData("Keypad4");
        ACCEPT_KEYCODE[KeyCode.Keypad5] = new KeyCodeData("Keypad5");
        ACCEPT_KEYCODE[KeyCode.Keypad6] = new KeyCodeData("Keypad6");
        ACCEPT_KEYCODE[KeyCode.Keypad7] = new KeyCodeData("Keypad7");
        ACCEPT_KEYCODE[KeyCode.Keypad8] = new KeyCodeData("Keypad8");
        ACCEPT_KEYCODE[KeyCode.Keypad9] = new KeyCodeData("Keypad9");
        // Of the keypad's non-digit keys only the period is listed, so keys such as keypad Enter
        // or Plus are not accepted.
        ACCEPT_KEYCODE[KeyCode.KeypadPeriod] = new KeyCodeData("Keypad.");
    }

    //Check Key can be used.
    //如果没有对应的按键
    public static bool IsValidKey(KeyCode key)
    {
        // True for every table entry, KeyCode.None included, and false for keys such as Escape or
        // mouse buttons that are not listed.
        return ACCEPT_KEYCODE.ContainsKey(key);
    }

    //Get the given key, so we can display ui.
    public static string GetKeyName(KeyCode key)
    {
        KeyCodeData codeData = null;
        // A key missing from the table yields an empty string rather than an exception, e.g.
        // KeyCode.Escape gives "" while KeyCode.Tab gives "Tab".
        return ACCEPT_KEYCODE.TryGetValue(key, out codeData) == false ? string.Empty : codeData.GetDisplayName();
    }


    public void Main()
    {

    }
    //Check Keyboard Input here.
    //Check all keyboard input, reture first one if it be pushed.
    public static KeyCode GetOneKeyDown()
    {
        // Input.GetKeyDown is true only in the frame a key goes down, so this must be polled once
        // per frame, such as from an Update method, to catch a press.
        KeyCode code = KeyCode.None;
        // Only table keys are polled; if several go down in the same frame, the first one in the
        // dictionary's enumeration order is returned and the others are not reported.
        foreach (KeyValuePair<KeyCode, KeyCodeData> codeData in ACCEPT_KEYCODE)
        {
            code = codeData.Key;
            if (code == KeyCode.None)
                continue;
            if (Input.GetKeyDown(code))
                return code;
        }
        // Returned both when nothing listed was pressed and when the table holds only None, so
        // callers treat None as no input.
        return KeyCode.None;
    }
}
