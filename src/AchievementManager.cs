/*
 * Supplies the achievement definitions, unlock rule and storage hooks that the Casual.GameCenter
 * base class asks for through its overrides. Definitions come from the achievement CSV table
 * loaded by CSVManager. The numbers of released achievements are kept in PlayerPrefs as one
 * comma-separated string.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Casual.GameCenter;

public class AchievementManager : AbstractAchievementManager
{
	private const string ACHIEVE_SAVE_KEY = "achieve_data";
		
	private static AchievementManager instance;
	/// <summary>
	/// Finds the scene's instance once and caches it; returns null if none exists.
	/// </summary>
	public static AchievementManager Instance {
		get {
			if (instance == null) {
				instance = (AchievementManager)FindObjectOfType (typeof(AchievementManager));
			}
			
			return instance;
		}
	}

	public class AchievementData : AbstractAchievementData {
		private const string NewLineCharacter = "<br>";

		//ダイアログに表示するデータ群
		public string title;

		public AchievementData(){
		}

		public AchievementData(int no,string achievement_code, string title){
			this.no = no;
			this.googlePlayAchievemenId = achievement_code;
			this.title = title;
		}
	}

	public override AbstractAchievementManager.AbstractAchievementData[] GetAchievementDatas()
	{
		List<AchievementTable.Row> rowList = CSVManager.Instance.achievement.GetRowList ();

		AchievementManager.AchievementData[] achievementDatas = new AchievementManager.AchievementData[rowList.Count];

		for (int i = 0; i < rowList.Count; i++) {
			// The row index becomes the achievement number, so numbers run from 0 to Count-1 in
			// CSV row order.
			achievementDatas[i] = new AchievementManager.AchievementData(i,rowList[i].achievement_code, rowList[i].title);		
		}
		
		return achievementDatas;
	}

	protected override bool CheckReleaceAchivementCondition (int no)
	{
		// Only numbers 1, 2 and 3 pass, so with the indices from GetAchievementDatas, row 0 and
		// rows from 4 onward never unlock.
		if (no >= 1 && no <= 3) {
			return true;
		}
		return false;
	}

	protected override void SaveReleaseAchievementList (List<int> releaseAchievementList)
	{
		// For example, the list [1,3] is stored as "1,3".
		string intArrayString = IntArrayToString (releaseAchievementList.ToArray ());
		PlayerPrefs.SetString (ACHIEVE_SAVE_KEY, intArrayString);
	}
		
	protected override List<int> LoadReleaseAchievementList()
	{
		string intArrayString = PlayerPrefs.GetString (ACHIEVE_SAVE_KEY,string.Empty);

		// A missing or empty key gives an empty list instead of parsing an empty string, which
		// int.Parse would reject.
		if (!string.IsNullOrEmpty (intArrayString)) {
			// The result is also kept in releaseAchievementList as well as being returned.
			releaseAchievementList = new List<int> (StringToIntArray (intArrayString));
		} else {
			releaseAchievementList = new List<int>();
		}
		
		return releaseAchievementList;
	}
		
	protected override void DeleteReleaseAchievementList()
	{
		PlayerPrefs.DeleteKey (ACHIEVE_SAVE_KEY);
	}
		
	private string IntArrayToString(int[] val)
	{
		return string.Join (",", Array.ConvertAll (val, value => value.ToString ()));
	}
		
	private int[] StringToIntArray(string str)
	{
		// Any empty or non-numeric entry makes int.Parse throw, so the stored string must be in
		// the form IntArrayToString writes.
		return Array.ConvertAll (str.Split (','), value => int.Parse (value));
	}
		
}
