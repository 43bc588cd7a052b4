/*
 * Maps UI page names to resource paths read from a CSV file and instantiates the matching prefab
 * on request. The single shared instance is created lazily, and its constructor reads the whole
 * table once, so later changes to the file are not picked up.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class UiPathManager
{
    private readonly string UI_CONFIG_PATH = "config/UiPath/uipath.csv";
    private static UiPathManager mInstance;
    private Dictionary<string, string> mDictUiPath;

    public UiPathManager()
    {
        mDictUiPath = new Dictionary<string, string>();
        LoadTable();
    }

    /// <summary>
    /// The first call builds the instance and pays for reading the CSV; every later call returns
    /// that same object.
    /// </summary>
    public static UiPathManager Instance()
    {
        if (mInstance == null)
        {
            mInstance = new UiPathManager();
        }

        return mInstance;
    }

    public virtual GameObject GetUiObject(string pageName)
    {
        if (string.IsNullOrEmpty(pageName))
        {
            return null;
        }

        if (mDictUiPath.ContainsKey(pageName))
        {
            // The stored path goes to Resources.Load, so it is relative to a Resources folder and
            // carries no file extension.
            UnityEngine.Object obj = Resources.Load(mDictUiPath[pageName], typeof (GameObject));
            GameObject go = UnityEngine.Object.Instantiate(obj)as GameObject;
            if (go)
            {
                // Instantiate names the copy after the prefab with a "(Clone)" suffix; setting the
                // name again makes it match the prefab's name.
                go.name = obj.name;
                return go;
            }
        }

        return null;
    }

    private void LoadTable()
    {
        Csv reader = new Csv(UI_CONFIG_PATH);
        // Each row holds a page name in its first column and a resource path in its second; rows
        // whose first column is empty are passed over.
        while (reader.CanRead())
        {
            string uiName = reader.ReadString();

            if (string.IsNullOrEmpty(uiName))
            {
                reader.NextLine();
                continue;
            }

            // When a name repeats, the first mapping is kept and an error is logged.
            if(mDictUiPath.ContainsKey(uiName))
            {
                Debug.LogError(RuntimeServices.op_Addition("Erro-Ui Object had Same Name-",uiName));
                continue;
            }
            mDictUiPath.Add(uiName,reader.ReadString());
            reader.NextLine();
        }
        reader.Close();
        reader = null;
    }

    public virtual void Main()
    {
    }
}
