/*
 * Settings for a text edit control: text, color, font, password masking, read-only and length
 * options, alignment and wrapping, with plain setters and a copy constructor. Init gives an
 * unnamed control a generated name and takes its style font from the manager's skin.
 */
using UnityEngine;
using System;

[Serializable]
public class UiEdit : UiControl
{
	public		string		_text;
	public 	Color	    	_textColor = Color.black;
	public		Font			 _Font;				
	public 	int					_fontSize;				
	public 	FontStyle 	_fontStyle = FontStyle.Normal;
	public		bool	   		_readOnly;		
	public 	int 				_maxLength = -1;		
	public		bool				_isPassword;
	public 	char				_maskChar = '*';
	public		bool				_IsNumber;	
	public		TextAnchor	_textAlignment = TextAnchor.UpperLeft;
	public 	EDIT_TYPE		_editType = EDIT_TYPE.Normal;
	public		bool				_WordWrap;

	/// <summary>
	/// A private style whose font Init sets from the current skin.
	/// </summary>
	GUIStyle			_guiStyle = new GUIStyle();
	
	bool _IsFocus;

	public UiEdit(): base(){}
	public UiEdit( UiEdit other ){
		_text 			= other._text;
		_textColor		= other._textColor;
		_Font				= other._Font;
		_fontSize		=	other._fontSize;
		_fontStyle		=	other._fontStyle;
		_readOnly		= other._readOnly;
		_maxLength		= other._maxLength;
		_isPassword		=	other._isPassword;
		_maskChar		= other._maskChar			;
		_IsNumber		= other._IsNumber;
		_textAlignment	= other._textAlignment	;
		_WordWrap	= other._WordWrap;
	}

	#region Base
	public override void Init ()
	{
		// An unnamed control gets a generated ID. When it has a parent page, the ID is prefixed
		// with the page name and an underscore; for example, page Login and ID X give Login_X.
		if( String.IsNullOrEmpty(GetName()) ){
				string 	autoName = UiManager.GenerateCtrlID();
			if(GetParentPage()){
				string pageName = GetParentPage().GetName();
					   pageName += "_";
					   pageName += autoName;
					   SetName(pageName);
			}else
				SetName(autoName);
		}
		
		_guiStyle.font = G.UiMgr.GetSkin().font;		
	}
	
	public virtual void SetText( string text ) { _text = text; }
	public virtual string GetText( ) { return _text; }
	
	public virtual void SetPassword( bool isPassword) { _isPassword = isPassword; }	
	public virtual void SetPasswordMask( char maskChar ) { _maskChar = maskChar; }
	
	public virtual void SetReadOnly( bool readOnly ) { _readOnly = readOnly; }
	public virtual void SetMaxLength( int length ) { _maxLength = length; }
	
	public virtual void SetFocus( ) { _IsFocus = true; }	
	#endregion

	public override void Main (){}	//override me
};
