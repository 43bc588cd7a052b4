/*
 * Serializable text shadow settings: a flag and a shadow color that defaults to black, copyable
 * field by field.
 */
using UnityEngine;
using System;

[Serializable]
public class TextShadow
{
	public 		bool	_isShadow;		
	public		Color	_shadowColor = Color.black;
	
	public TextShadow()
	{
	}
	
	public TextShadow(TextShadow other)
	{
		_isShadow = other._isShadow;
		_shadowColor = other._shadowColor;
	}
};
