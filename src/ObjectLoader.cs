/*
 * Static loader that caches Unity prefabs, textures and UI prefabs in fields shared by all
 * callers. Initialize must run first: it creates a persistent root object, reads one CSV show list
 * per EShowType and fills six name-keyed UI prefab dictionaries from Resources. PreLoadStatic
 * moves the children of a scene object named PreLoad under that root, inactive and keyed by
 * lowercased path, records their local positions and gathers preloaded textures. ShowPreLoad and
 * HidePreLoad toggle those templates by bit mask. LoadGameObject clones a template or falls back
 * to a cached Resources.Load, and ObjectPreCreator instantiates a fixed set through it and
 * destroys them on Clear.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


[Serializable]
public sealed class ObjectLoader
{
	[Serializable]
	public enum EShowType
	{
		/// <summary>
		/// Values run from 0 without gaps, so Common through Task index mShowPreObjectList
		/// directly, and Max (4) is both its length and the loop bound in LoadShowTable.
		/// </summary>
		Common = 0,
		Speed,
		Prop,
		Task,
		Max
	}

	/// <summary>
	/// One list of resource paths per EShowType, indexed by the enum value; the entries stay null
	/// until LoadShowTable fills them, so AddShowObject needs Initialize to have run.
	/// </summary>
	static List<string>[] mShowPreObjectList = new List<string>[(int)EShowType.Max];

	/// <summary>
	/// Preloaded template transforms keyed by lowercased category prefix plus child name, for
	/// example "Effect/Craft/" and a child named Fire give "effect/craft/fire"; only
	/// PushChildToPreLoad writes here, and it keeps the first entry for a duplicate key.
	/// </summary>
	static Dictionary<string, Transform> mPreLoadLibMap = new Dictionary<string, Transform>();
	/// <summary>
	/// Local position each template had under its scene node when harvested, under the same key, so
	/// HidePreLoad can put it back after ShowPreLoad moved it.
	/// </summary>
	static Dictionary<string, Vector3> mPreLoadLibPos = new Dictionary<string, Vector3>();
	/// <summary>
	/// Preloaded textures keyed by lowercased path; LoadTexture2D and LoadTexture check this map
	/// before calling Resources.Load.
	/// </summary>
	static Dictionary<string, Texture2D> mPreLoadTexMap = new Dictionary<string, Texture2D>();	

	//组件路径
	const string PL_EFFECT_NODE = "Effect";			//预加载的效果子节点
	const string EFF_OBJECT_CRAFT = "Craft";			//车效果
	const string EFF_OBJECT_PROP = "Prop";			//道具效果
	const string EFF_OBJECT_TASK = "Task";			//任务效果
	const string EFF_OBJECT_RACE = "Race";			//关卡效果
	const string UI_NODE = "Ui";					//ui路径
	const string ITEM_NODE = "Item"; 				//道具路径
	const string CAR_EFFECT_NODE = "CarEffect";		//车体效果
	const string PL_CRAFT_NODE = "Craft";			//预加载的Craft节点
	const string PL_PET_NODE = "Pet";				//预加载的Pet节点
	const string PL_CHARACTER_NODE = "Character";	//预加载的Character节点
	const string PL_ITEMS_NODE = "Items";			//预加载的Item节点
	
	const string CRAFT_PATH = "Craft/";
	const string PET_PATH = "Pet/";
	const string CHARACTER_PATH = "Character/";
	const string ITEMS_PATH = "Items/";
	
	//Texture
	const string PL_UITEXTURE_NODE = "UiTexture";	//预加载的贴图节点
	
	//资源路径
	const string RESOURCE_PATH_UIPAGE = "UiPage";
	const string RESOURCE_PATH_UIPAGE_STATIC = "UiPageStatic";
	const string RESOURCE_PATH_UIMENU = "UiMenu";
	const string RESOURCE_PATH_UIMENU_STATIC = "UiMenuStatic";
	const string RESOURCE_PATH_UITIPS = "UiTips";
	const string RESOURCE_PATH_UITIPS_STATIC = "UiTipsStatic";
	
	
	/// <summary>
	/// These prefixes form the front of every key in mPreLoadLibMap, so a lookup path must start
	/// with the same text, in any letter case since both sides are lowercased, to hit a template.
	/// </summary>
	static string mUiPath = "Ui/";
	static string mItemPath = "Item/";
	static string mCarEffectPath = "CarEffect/";
	static string mEffectCraftPath = "Effect/Craft/";
	static string mEffectPropPath = "Effect/Prop/";
	static string mEffectTaskPath = "Effect/Task/";
	static string mEffectRacePath = "Effect/Race/";
	static string mEffectScreenPath = "Effect/Screen/";

	const string PRELOAD_PARENT_OBJECT_NAME = "Sys_PreLoad";			//预加载父节点名称
	const string PRELOAD_OBJECT_NAME = "PreLoad";						//预加载节点名称
	/// <summary>
	/// Created by Initialize and kept across scene loads; PreLoadStatic reparents templates here,
	/// so it must exist before PreLoadStatic runs.
	/// </summary>
	static GameObject mPreLoadParent = null;							//预加载的父节点
	/// <summary>
	/// Set after the first complete harvest; PreLoad objects found in later scenes are destroyed
	/// without being read.
	/// </summary>
	static bool mLoaded = false;

	/// <summary>
	/// Filled by ShowPreLoad through AddShowObject and grows with every call; only UnLoad empties
	/// it, and HidePreLoad walks the same list.
	/// </summary>
	static List<string> mPreLoadResourcePath = new List<string>();		//需要预加载的资源相对路径

																		//所有从磁盘中读取出来的资源
	static Dictionary<string, UnityEngine.Object> mRuntimeLoadGameObject = new Dictionary<string, UnityEngine.Object>();
	/// <summary>
	/// Name-to-prefab maps filled by LoadUiPage; the Static maps are cloned on demand by the
	/// LoadUi*Static methods, and a duplicate name keeps the first prefab found.
	/// </summary>
	static Dictionary<string, UnityEngine.Object> mUiPageList = new Dictionary<string, UnityEngine.Object>();
	static Dictionary<string, UnityEngine.Object> mUiPageStaticList = new Dictionary<string, UnityEngine.Object>();
	static Dictionary<string, UnityEngine.Object> mUiMenuList = new Dictionary<string, UnityEngine.Object>();
	static Dictionary<string, UnityEngine.Object> mUiMenuStaticList = new Dictionary<string, UnityEngine.Object>();
	static Dictionary<string, UnityEngine.Object> mUiTipsList = new Dictionary<string, UnityEngine.Object>();
	static Dictionary<string, UnityEngine.Object> mUiTipsStaticList = new Dictionary<string, UnityEngine.Object>();

	/// <summary>
	/// The root must exist before any PreLoadStatic call, and the show lists must be built before
	/// ShowPreLoad indexes them. A second call creates another root and logs every UI prefab name
	/// as a duplicate.
	/// </summary>
	public static void Initialize()
    {
		//创建预加载父节点
		mPreLoadParent = new GameObject(PRELOAD_PARENT_OBJECT_NAME);
		mPreLoadParent.transform.position = Vector3.zero;
		GameObject.DontDestroyOnLoad(mPreLoadParent);

		LoadShowTable();
        LoadUiPage();
	}

	static void LoadShowTable()
	{
		// Enum names come back in declaration order, so index i names the same EShowType value;
		// the loop stops before Max, so no file is read for it.
		string[] showTable = Enum.GetNames(typeof(EShowType));		
		for (int i = 0; i < (int)EShowType.Max; ++i)
		{
			mShowPreObjectList[i] = new List<string>();
			// For example i = 2 reads "config/ShowPreload/Prop.csv"; each line contributes its
			// first string field as one resource path.
			string file = "config/ShowPreload/" + showTable[i] + ".csv";
			Csv csv = new Csv(file);
			while (csv.CanRead())
			{
				mShowPreObjectList[i].Add(csv.ReadString());
				csv.NextLine();
			}
			csv.Close();
		}
	}

	static void LoadUiPage()
	{
        int i;
        UnityEngine.Object[] list = null;
        // LoadAll returns every GameObject asset under the folder, so assets with the same name in
        // different subfolders collide on the name key below.
        list = Resources.LoadAll(RESOURCE_PATH_UIPAGE, typeof(GameObject));
        if (list != null && list.Length > 0)
        {
            for (i = 0; i < list.Length; ++i )
            {
                // Duplicate names in the page folder are logged as errors showing only the name,
                // while the other five folders log warnings; in every case the first asset stays
                // in the map.
                if (mUiPageList.ContainsKey(list[i].name))
					Debug.LogError(list[i].name);
				else
                    mUiPageList.Add(list[i].name, list[i]);
            }
                
        }
        list = Resources.LoadAll(RESOURCE_PATH_UIMENU, typeof(GameObject));
        if (list != null && list.Length > 0)
        {
            for (i = 0; i < list.Length; ++i)
            {
                if (mUiMenuList.ContainsKey(list[i].name))
                    Debug.LogWarning("UiMenuList 里已经包含" + list[i].name );
				else
                	mUiMenuList.Add(list[i].name, list[i]);
            }
                
        }
        list = Resources.LoadAll(RESOURCE_PATH_UITIPS, typeof(GameObject));
        if (list != null && list.Length > 0)
        {
            for (i = 0; i < list.Length; ++i)
            {
                if (mUiTipsList.ContainsKey(list[i].name))
                    Debug.LogWarning("RESOURCE_PATH_UITIPS 里已经包含" + list[i].name );
				else
                	mUiTipsList.Add(list[i].name, list[i]);
			}
		}
		
        list = Resources.LoadAll(RESOURCE_PATH_UIPAGE_STATIC, typeof(GameObject));
        if ( list != null && list.Length > 0 )
        {
            for (i = 0; i < list.Length; ++i )
            {
                if (mUiPageStaticList.ContainsKey(list[i].name))
                    Debug.LogWarning("UiPageStaticList 里已经包含" + list[i].name );
				else
                	mUiPageStaticList.Add(list[i].name, list[i]);
            }
        }
		
        list = Resources.LoadAll(RESOURCE_PATH_UIMENU_STATIC, typeof(GameObject));
        if ( list != null && list.Length > 0 )
        {
            for (i = 0; i < list.Length; ++i )
            {
                if (mUiMenuStaticList.ContainsKey(list[i].name))
                    Debug.LogWarning("UiMenuStaticList 里已经包含" + list[i].name );
				else
                	mUiMenuStaticList.Add(list[i].name, list[i]);
            }
        }
		
        list = Resources.LoadAll(RESOURCE_PATH_UITIPS_STATIC, typeof(GameObject));
        if ( list != null && list.Length > 0 )
        {
            for (i = 0; i < list.Length; ++i )
            {
                if ( mUiTipsStaticList.ContainsKey( list[i].name ))
                    Debug.LogWarning("UiTipsStaticList 里已经包含" + list[i].name );
				else
                	mUiTipsStaticList.Add(list[i].name, list[i]);
            }
        }
	}
	
	/// <summary>
	/// 预加载（场景中）
	/// </summary>
	public static void PreLoadStatic()
	{
		//根据名称从场景中找到预加载节点
		GameObject preLoadRoot = GameObject.Find("/" + PRELOAD_OBJECT_NAME);
		// The leading slash limits Find to root objects; if none is found nothing is harvested and
		// mLoaded stays unchanged, so a later scene can still supply it.
		if (!preLoadRoot)			
			return;
		
		// After the first harvest the templates already live under the persistent root, so a
		// PreLoad object in a later scene is simply removed and no second copy is kept.
		if (mLoaded)
		{
			GameObject.DestroyImmediate(preLoadRoot);
			return;	
		}

		Transform temp;
		Transform subCraft = null;
		Transform subUi = null;
		Transform subItem = null;
		Transform subCarEffect = null;
		Transform subCraftRoot = null;
		Transform subPetRoot = null;
		Transform subCharacterRoot = null;
		Transform subItemsRoot = null;
		Transform subEffectRoot = null;
		//子节点
		subEffectRoot = preLoadRoot.transform.FindChild(PL_EFFECT_NODE);
		if (subEffectRoot)
		{
			subCraft = subEffectRoot.FindChild(EFF_OBJECT_CRAFT);
			if (subCraft)
			{
				PushChildToPreLoad(subCraft, mEffectCraftPath);
			}

			subCraft = subEffectRoot.FindChild(EFF_OBJECT_PROP);
			if (subCraft)
			{
				PushChildToPreLoad(subCraft, mEffectPropPath);
			}

			subCraft = subEffectRoot.FindChild(EFF_OBJECT_TASK);
			if (subCraft)
			{
				PushChildToPreLoad(subCraft, mEffectTaskPath);
			}

			subCraft = subEffectRoot.FindChild(EFF_OBJECT_RACE);
			if (subCraft)
			{
				PushChildToPreLoad(subCraft, mEffectRacePath);
			}
		}

		// Each remaining top-level category node is optional; a child name appearing under two
		// nodes gets two different keys because the prefixes differ.
		subUi = preLoadRoot.transform.FindChild(UI_NODE);
		if (subUi)
		{
			PushChildToPreLoad(subUi, mUiPath);
		}
		subItem = preLoadRoot.transform.FindChild(ITEM_NODE);
		if (subItem)
		{
			PushChildToPreLoad(subItem, mItemPath);
		}
		subCarEffect = preLoadRoot.transform.FindChild(CAR_EFFECT_NODE);
		if (subCarEffect)
		{
			PushChildToPreLoad(subCarEffect, mCarEffectPath);
		}
		subCraftRoot = preLoadRoot.transform.FindChild(PL_CRAFT_NODE);
		if (subCraftRoot)
		{
			PushChildToPreLoad(subCraftRoot, CRAFT_PATH);
		}
		subPetRoot = preLoadRoot.transform.FindChild(PL_PET_NODE);
		if (subPetRoot)
		{
			PushChildToPreLoad(subPetRoot, PET_PATH);
		}
		subCharacterRoot = preLoadRoot.transform.FindChild(PL_CHARACTER_NODE);
		if (subCharacterRoot)
		{
			PushChildToPreLoad(subCharacterRoot, CHARACTER_PATH);
		}
		subItemsRoot = preLoadRoot.transform.FindChild(PL_ITEMS_NODE);
		if (subItemsRoot)
		{
			PushChildToPreLoad(subItemsRoot, ITEMS_PATH);
		}

		//将所有子节点添加到预加载父节点
		foreach (KeyValuePair<string, Transform> item in mPreLoadLibMap)
		{
			// Reparenting must happen before the DestroyImmediate below, or the templates would be
			// destroyed along with preLoadRoot; the persistent root keeps them across scene loads.
			temp = item.Value;
			temp.parent = mPreLoadParent.transform;
			// Templates stay inactive until ShowPreLoad activates them; LoadGameObject activates
			// only its clones.
			temp.gameObject.SetActiveRecursively(false);
		}

		//贴图预加载
		Transform uiTextureRoot = preLoadRoot.transform.FindChild(PL_UITEXTURE_NODE);
		if (uiTextureRoot)
		{
			// Gathers the TexturePreLoader components found under the UiTexture node; each one
			// supplies path and texture pairs.
			TexturePreLoader[] loaders = uiTextureRoot.GetComponentsInChildren<TexturePreLoader>();
			if (loaders != null)
			{
				for (int i = 0; i < loaders.Length; ++i)
				{
					List<TextureLoaderInfo> list = loaders[i].GetTextures();
					if (list != null)
					{
						for (int j = 0; j < list.Count; ++j)
						{
							// Dictionary.Add throws ArgumentException when two entries share a
							// path after lowercasing, which would end the method before mLoaded is
							// set and before preLoadRoot is destroyed.
							mPreLoadTexMap.Add(list[j].mPath.ToLower(), list[j].mTexture);
						}
					}
				}
			}
		}



		// Set only after all harvesting steps have finished.
		mLoaded = true;
		//整个删除预加载对象
		GameObject.DestroyImmediate(preLoadRoot);
	}

	/// <summary>
	/// Iterating a Transform yields only its direct children, so grandchildren are never
	/// registered. Example: path "Pet/" and child "Cat01" give key "pet/cat01". An existing key
	/// keeps its first transform and position, and both maps are written together, so they always
	/// share keys.
	/// </summary>
	public static void PushChildToPreLoad(Transform parent, string path)
	{
		string fullpath;
		foreach (Transform sub in parent)
		{
			fullpath = path + sub.name;
			fullpath = fullpath.ToLower();
			if (!mPreLoadLibMap.ContainsKey(fullpath))
			{
				mPreLoadLibMap.Add(fullpath, sub);
				mPreLoadLibPos.Add(fullpath, sub.localPosition);
			}
		}
	}


	/// <summary>
	/// 根据类型来进行预加载（动态）
	/// </summary>
	/// <param name="type">类型</param>
	public static void ShowPreLoad(Vector3 pos, int preLoadType)
	{
		// Each call tests one EPreLoadType bit of preLoadType; several bits can be set, so one
		// call can append several show lists, in this fixed order.
		AddShowObject(preLoadType, EPreLoadType.Common, EShowType.Common);
		AddShowObject(preLoadType, EPreLoadType.Speed, EShowType.Speed);
		AddShowObject(preLoadType, EPreLoadType.Prop, EShowType.Prop);
		AddShowObject(preLoadType, EPreLoadType.Task, EShowType.Task);

		// Paths without a harvested template are skipped silently, so nothing becomes visible
		// before PreLoadStatic has run.
		for (int i = 0; i < mPreLoadResourcePath.Count; ++i)
		{
			string path = mPreLoadResourcePath[i];
			path = path.ToLower();
			if (mPreLoadLibMap.ContainsKey(path))
			{ 
				Transform trans = mPreLoadLibMap[path];
				// The root was created at the origin with default rotation and scale, so this
				// local position places the template at pos in world space.
				trans.localPosition = pos;
				trans.gameObject.SetActiveRecursively(true);	
			}		
		}
	}

	/// <summary>
	/// Example: if curType has the bit of EPreLoadType.Prop set, the whole Prop show list is
	/// appended; empty lists are skipped. Nothing removes duplicates, so calling ShowPreLoad twice
	/// lists each path twice until UnLoad.
	/// </summary>
	static void AddShowObject(int curType, EPreLoadType loadType, EShowType showType)
	{
		int t = ((int)loadType);
		if ((curType & t) != 0 && mShowPreObjectList[(int)showType].Count > 0 )
			mPreLoadResourcePath.AddRange(mShowPreObjectList[(int)showType]);
	}

	/// <summary>
	/// Reverses ShowPreLoad for every path still listed, restoring the recorded local position and
	/// deactivating it; the list itself is kept.
	/// </summary>
	public static void HidePreLoad()
	{
		for (int i = 0; i < mPreLoadResourcePath.Count; ++i)
		{
			string path = mPreLoadResourcePath[i];
			path = path.ToLower();
			if (mPreLoadLibMap.ContainsKey(path) && mPreLoadLibPos.ContainsKey(path))
			{
				Vector3 pos = mPreLoadLibPos[path];
				Transform trans = mPreLoadLibMap[path];
				trans.localPosition = pos;
				trans.gameObject.SetActiveRecursively(false);				
			}		
		}
	}
	
	/// <summary>
	/// 卸载
	/// </summary>
	public static void UnLoad()
	{
		// Only forgets which paths were shown; templates, caches and active states remain, so
		// HidePreLoad has to run first if shown templates should be put back.
		mPreLoadResourcePath.Clear();
	}

	/// <summary>
	/// Lookup ignores case because the path is lowercased before either cache is searched; a null
	/// path returns null.
	/// </summary>
	public static GameObject LoadGameObject(string path)
	{
		if (path != null)
		{
			path = path.ToLower();
			
			if (mPreLoadLibMap.ContainsKey(path))
			{
				// Clones the template and activates only the clone, leaving the inactive template
				// untouched for later calls.
				GameObject obj = GameObject.Instantiate(mPreLoadLibMap[path].gameObject) as GameObject;
				obj.SetActiveRecursively(true);			
				return obj;
			}
			else
			{								
				// The lowercased path is passed on, so Resources.Load and the runtime cache both
				// use the lowercased form.
				return InternalLoadGameObject(path);							
			}
		}
		else
			return null;
	}

	/// <summary>
	/// The first load of a path caches the prefab asset and later calls only instantiate it; a path
	/// Resources.Load cannot find returns null and is not cached, so it is retried on every call.
	/// </summary>
	private static GameObject InternalLoadGameObject(string path)
	{
		if (mRuntimeLoadGameObject.ContainsKey(path))
		{
			return GameObject.Instantiate(mRuntimeLoadGameObject[path]) as GameObject;
		}
		else
		{			
			GameObject prefab = Resources.Load(path, typeof(GameObject)) as GameObject;			
			if (!prefab)
				return null;
			mRuntimeLoadGameObject.Add(path, prefab);			
			return GameObject.Instantiate(prefab) as GameObject;
		}
	}
	
	
	//加载Texture2D
	public static Texture2D LoadTexture2D(string path)
	{
		// There is no null check here, so a null path throws on ToLower; a preloaded texture is
		// returned before Resources is consulted.
		path = path.ToLower();
		if (mPreLoadTexMap.ContainsKey(path))
			return mPreLoadTexMap[path];

		Texture2D tex = Resources.Load(path, typeof(Texture2D)) as Texture2D;
		return tex;
	}
	//加载Texture
	public static Texture LoadTexture(string path)
	{
		// Same lookup as LoadTexture2D but for any Texture type; a preloaded Texture2D is returned
		// as a Texture.
		path = path.ToLower();
		if (mPreLoadTexMap.ContainsKey(path))
			return mPreLoadTexMap[path];
		
		Texture tex = Resources.Load(path, typeof(Texture)) as Texture;
		return tex;
	}
	//加载指定config下的配置文件 tolua_out
	public static TextAsset LoadConfig(string path)
	{
		UnityEngine.Object prefab = null;
		// The path is used as given, without lowercasing, and a missing asset yields null.
		prefab = Resources.Load(path, typeof(TextAsset)) as TextAsset;
		if (prefab)
			return (prefab as TextAsset);
		else       
			return null;
	}
    //加载指定UiPage下的预制件 tolua_out
    public static GameObject LoadUiPage(string pageName)
    {
		return UiPathManager.Instance().GetUiObject(pageName);
	}
	//加载指定UiPage下的预制件不进行缓存 tolua_out
	public static GameObject LoadUiPageStatic(string pageName)
	{
		// Each call instantiates a new clone of the prefab loaded in Initialize; an unknown name
		// returns null.
		if (mUiPageStaticList.ContainsKey(pageName))
		{
			UnityEngine.Object obj = mUiPageStaticList[pageName];
			GameObject p = GameObject.Instantiate(obj) as GameObject;
			// Instantiate adds a "(Clone)" suffix to the name, so the prefab name is copied back
			// for code that finds objects by name.
			p.name = obj.name;
			return p;
		}
		else
			return null;
	}
	//加载指定UiMenu下的预制件 tolua_out
	public static GameObject LoadUiMenu(string pageName)
	{
		return UiPathManager.Instance().GetUiObject(pageName);
	}
	//加载指定UiMenu下的预制件不进行缓存 tolua_out
	public static GameObject LoadUiMenuStatic(string pageName)
	{
		if (mUiMenuStaticList.ContainsKey(pageName))
        {
			UnityEngine.Object obj = mUiMenuStaticList[pageName];	
			GameObject menu = GameObject.Instantiate(obj) as GameObject;
			menu.name = obj.name;
			return menu;
        }	
		else
			return null;
	}
	//加载指定UiTips下的预制件 tolua_out
	public static GameObject LoadUiTips(string pageName)
	{
		return UiPathManager.Instance().GetUiObject(pageName);
	}
	//加载指定UiTips下的预制件不进行缓存 tolua_out
	public static GameObject LoadUiTipsStatic(string pageName)
	{
		if (mUiTipsStaticList.ContainsKey(pageName))
        {
			UnityEngine.Object obj = mUiTipsStaticList[pageName];	
			GameObject tip = GameObject.Instantiate(obj) as GameObject;
			tip.name = obj.name;
			return tip;
        }
    	else
           	return null;
	}
}

//预创建
[Serializable]
public class ObjectPreCreator
{
	/// <summary>
	/// Holds the clones created by PreCreateObject so that Clear can destroy them.
	/// </summary>
	static List<GameObject> mPrecreateList = new List<GameObject>();

	public static void Clear()
	{
		for( int i=0; i<mPrecreateList.Count; i++ )
		{
			// Unity's bool check skips entries already destroyed elsewhere; the rest are destroyed
			// after a one-second delay, and the list is emptied either way.
			if( mPrecreateList[i] )
				GameObject.Destroy( mPrecreateList[i], 1.0f);
		}
		mPrecreateList.Clear();
	}
    public static void PreCreateObject()
	{
        // Each path goes through LoadGameObject, so a harvested template is cloned when one
        // exists, otherwise the Resources prefab; a null result is skipped. Calling twice without
        // Clear adds a second set.
        GameObject obj = ObjectLoader.LoadGameObject("Effect/Prop/DunPai/DunPai");
        if (obj)
        {
            mPrecreateList.Add(obj);
        }

        obj = ObjectLoader.LoadGameObject("Effect/Prop/FeiDan/FeiDan");
        if (obj)
        {
            mPrecreateList.Add(obj);
        }

        obj = ObjectLoader.LoadGameObject("Effect/Prop/FeiDanBaoZha/FeiDanBaoZha");
        if (obj)
        {
            mPrecreateList.Add(obj);
        }

        obj = ObjectLoader.LoadGameObject("Effect/Race/getMoney");
        if (obj)
        {
            mPrecreateList.Add(obj);
        }

        obj = ObjectLoader.LoadGameObject("Effect/Race/JiaSu");
        if (obj)
        {
            mPrecreateList.Add(obj);
        }

        obj = ObjectLoader.LoadGameObject("CarEffect/chepengzhuang");
        if (obj)
        {
            mPrecreateList.Add(obj);
        }
	}
}
