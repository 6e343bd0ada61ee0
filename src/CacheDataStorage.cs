/*
 * Caches string values stored in PlayerPrefs by key. setData writes through to PlayerPrefs and
 * saves at once. getData reads PlayerPrefs the first time a key is requested and answers from
 * memory afterward. After a setData, the next getData for that key reads PlayerPrefs again.
 */
using UnityEngine;
using System.Collections;

public class CacheDataStorage : MonoBehaviour {

	static protected CacheDataStorage instance;
	static public CacheDataStorage Instance {
		get {
			if (instance == null) {
				instance = (CacheDataStorage)FindObjectOfType (typeof(CacheDataStorage));

				if (instance == null) {
					Debug.LogError ("CacheDataStorage Instance Error");
				}
			}
			
			return instance;
		}
	}

	Hashtable userDatas = new Hashtable();
	/// <summary>
	/// Marks, per key, whether userDatas holds a value read from PlayerPrefs: 1 means cached, while
	/// 0 or absent means read again.
	/// </summary>
	Hashtable diffDatas = new Hashtable();

	//----------------------------------------------------//
    // 保存
    //----------------------------------------------------//
    public void setData(string key,string value)
    {
    	userDatas[key] = value;
		diffDatas[key] = 0;
        
		PlayerPrefs.SetString(key,value);
		PlayerPrefs.Save();
    }

	public string getData(string key)
    {
		// A Hashtable returns null for a missing key, so the null test prevents unboxing null.
		if((diffDatas[key] != null) && ((int)diffDatas[key] == 1) )
		{
			return (string)userDatas[key];
		}

		string storedValue = PlayerPrefs.GetString(key);

		diffDatas[key] = 1;
		userDatas[key] = storedValue;
		return storedValue;
    }

}
