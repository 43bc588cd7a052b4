/*
 * Declares the callbacks by which UI controls report input and changes to their owner: page and
 * control mouse and touch messages, slider, selection and task changes, item-list data and custom
 * drawing, and message-dialog button results. No member has a body, so behaviour comes entirely
 * from implementers.
 */
using UnityEngine;

public interface IMapScroll {
	void ScrollEnd();
}

public interface ISliderNotify {
	/// <summary>
	/// IUiLRSelection also declares OnChange but with a different parameter type, so one class can
	/// implement both as overloads.
	/// </summary>
	void OnChange(UiSlider slider);
}

public interface IUiCtrlMsg {
	void OnMouseMove(Vector2 mousePos);
	void OnMouseEnter();
	void OnMouseLeave();
	bool OnMouseButtonDown(EUM_MouseButton button, Vector2 mousePos);
	bool OnMouseButtonUp(EUM_MouseButton button, Vector2 mousePos);
	bool OnShowTips(UiTipsInfo tipsInfo);
}

public interface IUiLRSelection {
	void OnChange(UiLRSelection lrs);
}

public interface IUiMsg {
	void OnPageResolutionChanged(UiSize resolution, UiSize deltaSize);
	void OnPageSize(UiSize size);
	void OnPageMouseMove(Vector2 mousePos);
	bool OnPageMouseDown(int type);
	bool OnPageMouseUp(int type);
	void OnBoxPress(UiBox box, int type);
	void OnButtonClick(UiButton button, int type);
	void OnButtonDown(UiButton button, int type);
	void OnButtonUp(UiButton button, int type);
	void OnButtonExClick(UiButtonEx button, int type);
	void OnCheckBoxChanged(UiCheckBox checkbox);
	void OnComboBoxChanged(UiComboBox combobox);
	void OnMsgItemClick(MsgItem msgitem, int type);
	void OnMsgItemDoubleClick(MsgItem msgitem, int type);
	bool OnControlShowTips(UiControl ctrl, UiTipsInfo tipsInfo);
	void OnDisableChatBox(UiChatBox chatbox);
	void OnEnableChatBox(UiChatBox chatbox);
	void OnTouchCtrlDown(UiControl ctrl);
	void OnTouchCtrlUp(UiControl ctrl);
}

public interface IUiTaskSelectNotify {
	void OnTaskSelectChanged(UiTaskSelect taskSelect);
}

public interface IUiTouchItemListCustomView {
	UiSize GetItemSize(int index);
	void DrawItem(int index, UiTouchItemList.ItemState itemState, UiRenderState renderState);
}

public interface IUiTouchItemListData {
	int GetCount();
}

public interface IUiTouchItemNotify {
	void OnSelectChanged();
	void OnClickItem();
}

public interface IUipMsgDlgCallback {
	/// <summary>
	/// userData arrives as object, so implementers must cast it back to whatever type was supplied.
	/// </summary>
	bool OnMsgDlgCallback(UipMsgDialog msgDlg, int msgId, EMsgDlgBtn btnId, object userData);
}
