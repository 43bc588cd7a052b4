/*
 * Draws a GUIText label that follows a world Transform, outlined by eight copies of a border text,
 * each shifted one pixel toward a neighbouring direction. The constructor loads both prefabs
 * through ObjectLoader and parents the border copies under the text. Update does nothing until
 * SetTarget is called. Each Update projects the target through the main camera, smooths the screen
 * position, hides the label when the target is behind the camera or at least 50 units from the
 * host player's craft, and writes pixel offsets to all nine texts.
 */
using UnityEngine;

[System.Serializable]
public class ObjectText
{
	/// <summary>
	/// Number of border copies; the switch in Update handles exactly indices 0 to 7.
	/// </summary>
	readonly int BORDER_SIZE;

	//文本对象和组件
    GameObject mTextGameObject;
    GUIText mTextComponent;
	
	//文本边框对象和组件
	GameObject[] mTextBorderGameObject;
	GUIText[] mTextBorderComponent;

	//目标 文本将跟随该目标移动
	Transform mTarget;
	//偏移
	Vector2 mOffset;

	bool mIsShow;

	Vector3 mCurrentPos;
    //							预制件路径    边框路径
    public ObjectText(string path, string borderPath)
    {		
		// If the text prefab fails to load, the constructor stops with the component left null,
		// and SetText, Update and Show then do nothing.
		BORDER_SIZE = 8;
		
		mOffset = Vector2.zero;
        mIsShow = true;

		mCurrentPos = Vector3.zero;

        mTextGameObject = ObjectLoader.LoadGameObject(path);
        if (!mTextGameObject)
            return;

		//设置文本对象位置
		mTextGameObject.transform.position = new Vector3(mTextGameObject.transform.position.x, mTextGameObject.transform.position.y, 1);
		
        mTextComponent = (GUIText)mTextGameObject.GetComponent(typeof(GUIText));

		//加载文本边框
		mTextBorderGameObject = null;
		mTextBorderComponent = null;
		
		GameObject borderGO = ObjectLoader.LoadGameObject(borderPath);
		if (borderGO)
		{
			// Without a border prefab the arrays stay null and every border step is skipped;
			// otherwise the loaded object is index 0 and seven clones fill the rest.
			mTextBorderGameObject = new GameObject[BORDER_SIZE];
			mTextBorderComponent = new GUIText[BORDER_SIZE];
			
			mTextBorderGameObject[0] = borderGO;
			// Border copies sit at z 0 while the text sits at z 1, which orders the main text in
			// front of its outline.
			mTextBorderGameObject[0].transform.position = new Vector3(mTextBorderGameObject[0].transform.position.x, mTextBorderGameObject[0].transform.position.y, 0);
			mTextBorderComponent[0] = (GUIText)mTextBorderGameObject[0].GetComponent(typeof(GUIText));
			
			for(int i = 1; i < BORDER_SIZE; i++)
			{
				mTextBorderGameObject[i] = (GameObject) GameObject.Instantiate(borderGO);
				mTextBorderGameObject[i].transform.position = new Vector3(mTextBorderGameObject[i].transform.position.x, mTextBorderGameObject[i].transform.position.y, 0);
				mTextBorderComponent[i] = (GUIText)mTextBorderGameObject[i].GetComponent(typeof(GUIText));
			}
		}
		
		//将边框对象设置为文本对象的子节点
		if (mTextBorderGameObject != null)
		for(int i = 0; i < BORDER_SIZE; i++)
			mTextBorderGameObject[i].transform.parent = mTextGameObject.transform;
    }

	//设置文本跟随目标　偏移
	//						       跟随目标    偏移值
	public virtual void SetTarget(Transform target, Vector2 offset)
	{
		mTarget = target;
		mOffset = offset;
	}

    //设置要显示的文本
    public virtual void SetText(string str)
    {
        if (mTextGameObject == null || mTextComponent == null)
            return;

        mTextComponent.text = str;

		//更新边框文本
		if (mTextBorderComponent != null)
		for(int i = 0; i < BORDER_SIZE; i++)
			mTextBorderComponent[i].text = str;
    }
	
	//平滑
	Vector3 SmoothPos( Vector3 pos )
	{
		// Moves a fraction deltaTime * 8 of the remaining distance each frame, about 0.13 at 60
		// fps; below 8 fps Lerp clamps the fraction to 1 and the label snaps to the target.
		mCurrentPos = Vector3.Lerp( mCurrentPos, pos, Time.deltaTime * 8.0f );
		return mCurrentPos;
	}
    public virtual void Update()
    {
        if (mTextGameObject == null || mTextComponent == null || mTarget == null )
            return;
		
		// 目标点在摄像机中的位置
		Vector3 pos = Camera.main.WorldToScreenPoint(mTarget.position);
		
		//平滑
		pos = SmoothPos( pos );
        // Smoothing runs even while hidden, so mCurrentPos keeps following the target.
        if (!mIsShow)
        {
            if (mTextGameObject.active)
                mTextGameObject.SetActiveRecursively(false);
			return;
        }
		
        bool isVisible = false;
        Player player = G.PlayerMgr.GetHostPlayer();
        if (player != null)
        {				
			// Visible only within 50 world units of the host player's craft; without a host player
			// isVisible stays false and the active state is left unchanged.
			isVisible = (( mTarget.position - player.GetPlayerCraft().GetPosition() ).magnitude < 50.0f) ? true : false;			

			//本地方法规范：临时变量不能赋值两次，可以适当修改算法
			// 小于z分量为负这半部分正好是x分量翻转的另一部分
			if(isVisible)
				isVisible = (pos.z < 0) ? false : true;
			
			// The active state changes only on a transition; on becoming visible the smoothed
			// position is reset to the exact screen point, so the label does not slide in from
			// where it was hidden.
			if(isVisible != mTextGameObject.active)
			{
				if(isVisible)
				{
					//重新设置POS
					mCurrentPos = Camera.main.WorldToScreenPoint(mTarget.position);
					pos = mCurrentPos;
				}
				mTextGameObject.SetActiveRecursively(isVisible);
			}
        }

        if (!isVisible)//如果不与摄像机同一边或距离太远则隐藏
            return;
		
		//设置文本对象偏移量
		Vector2 pixelOffset = mOffset + new Vector2(pos.x, pos.y);
        mTextComponent.pixelOffset = pixelOffset;
		if (mTextBorderComponent == null)
			return;
		
		//设置边框文本偏移量
		Vector2 borderOffset = new Vector2();
		// Example: pixelOffset (100, 200) gives (100, 199), (100, 201), (99, 200) and (101, 200)
		// for cases 0 to 3, and diagonals such as (101, 201) for case 4.
		for(int i = 0; i < BORDER_SIZE; i++)
		{
			borderOffset = pixelOffset;
			
			switch(i)
			{
			case 0:
				borderOffset.y = borderOffset.y - 1;
				break;
			case 1:
				borderOffset.y = borderOffset.y + 1;
				break;
			case 2:
				borderOffset.x = borderOffset.x - 1;
				break;
			case 3:
				borderOffset.x = borderOffset.x + 1;
				break;
			case 4:
				borderOffset.x = borderOffset.x + 1;
				borderOffset.y = borderOffset.y + 1;
				break;
			case 5:
				borderOffset.x = borderOffset.x + 1;
				borderOffset.y = borderOffset.y - 1;
				break;
			case 6:
				borderOffset.x = borderOffset.x - 1;
				borderOffset.y = borderOffset.y + 1;
				break;
			case 7:
				borderOffset.x = borderOffset.x - 1;
				borderOffset.y = borderOffset.y - 1;
				break;
			default:
				break;
			}
			
			mTextBorderComponent[i].pixelOffset = borderOffset;
		}
    }
	
	//显示/关闭
	public virtual void Show(bool on)
	{
        // Only stores the flag; the next Update deactivates the label, or after true lets the
        // visibility test reactivate it.
        if (mTextGameObject == null)
            return;

        mIsShow = on;
	}
}
