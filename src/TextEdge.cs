/*
 * Serializable text outline settings: a flag and a color that defaults to black, copyable field by
 * field.
 */
using UnityEngine;
using System;

[Serializable]
public class TextEdge
{
	public 		bool	_isEdge;	
	public			Color	_edgeColor = Color.black;
	
	public TextEdge()
	{
	}
	
	public TextEdge(TextEdge other)
	{
		_isEdge = other._isEdge;
		_edgeColor = other._edgeColor;
	}
};
