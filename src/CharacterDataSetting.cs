/*
 * Holds the character list set in the Inspector and erases saved data at Start when initSaveData
 * is ticked.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharacterDataSetting : MonoBehaviour {

    public List<CharacterData> characterDatas;

	//データリセットやるかどうか
	public bool initSaveData;

	// Use this for initialization
	void Start () {
		if(initSaveData){
			// Wipes every PlayerPrefs key, including those written by AchievementManager and
			// CacheDataStorage.
			PlayerPrefs.DeleteAll();
		}
	}
}
