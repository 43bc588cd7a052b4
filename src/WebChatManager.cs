/*
 * Keeps the last 50 chat lines as pairs of player id and text, and notifies every registered
 * listener after each new line. GetChatList returns the live list itself, so callers see later
 * changes and can also alter it.
 */
using System;
using System.Collections.Generic;
using Boo.Lang.Runtime;

[Serializable]
public class WebChatManager
{
    [Serializable]
    public class ChatPlayer
    {
        public int mPlayerId;
        public string mText;
    }
    private List<INotifyChat> mNotifyList;
    private List<ChatPlayer> mChatList;

    public WebChatManager()
    {
        mNotifyList = new List<INotifyChat>();
        mChatList = new List<ChatPlayer>();
    }

    /// <summary>
    /// The same listener can be added more than once, and it is then notified once per
    /// registration.
    /// </summary>
    public virtual void Reg(INotifyChat notify)
    {
        mNotifyList.Add(notify);
    }

    public virtual void UnReg(INotifyChat notify)
    {
        // List.Remove drops only the first matching entry.
        mNotifyList.Remove(notify);
    }

    public virtual List<ChatPlayer> GetChatList()
    {
        return mChatList;
    }

    public virtual void AddChat(int id,string text)
    {
        ChatPlayer chatp=new ChatPlayer();
        chatp.mPlayerId=id;
        chatp.mText=text;
        mChatList.Add(chatp);
        // The trim runs right after the add, so the count never stays above 50: the 51st line
        // pushes out the oldest.
        if (mChatList.Count > 50)
        {
            mChatList.RemoveAt(0);
        }
        for(int i = 0;i < mNotifyList.Count;++i)
        {
            mNotifyList[i].OnNewChat();
        }
    }

    public virtual string GetChatText()
    {
        string ss = string.Empty;
        for(int i = 0;i < mChatList.Count;++i)
        {
            // Each line is written as "id: text" plus a newline; id 7 with text "hi" gives "7:
            // hi\n".
            ss = RuntimeServices.op_Addition(ss,Convert.ToString(mChatList[i].mPlayerId));
            ss = RuntimeServices.op_Addition(ss,": ");
            ss = RuntimeServices.op_Addition(ss,mChatList[i].mText);
            ss = RuntimeServices.op_Addition(ss,"\n");
        }
        return ss;
    }

    public virtual void Main()
    {
    }
}
