/*
 * Serializable pair of a GUISkin and a label text, holding data only.
 */
using UnityEngine;


[System.Serializable]
public class UiSkinButton
{
	public GUISkin _useGuiSkin;
	public string _text;
}
