/*
 * Loads achievement rows from CSV text and answers lookups over them. Load clears the list, skips
 * the first parsed row, and copies six columns by position into Row objects before setting the
 * loaded flag. The Find and FindAll methods scan that same list in file order and match exact
 * strings.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


public class AchievementTable
{
	private bool isLoaded;

	private List<Row> rowList = new List<Row>();

	public bool IsLoaded(){
		return isLoaded;
	}

	public List<Row> GetRowList ()
	{
		return rowList;
	}

	public void Load(TextAsset csv)
	{
		rowList.Clear();

		// Columns are read by index, so a row with fewer than six cells throws
		// IndexOutOfRangeException partway through, and the rows before it stay added.
		string[][] map = CsvParser2.Parse(csv.text);

		for (int i = 1; i < map.Length; ++i)
		{
			Row row = new Row ();
			
			row.achievement_id = map[i][0];
			
			row.title = map[i][1];
			
			row.value = map[i][2];
			
			row.item = map[i][3];
			
			row.reward = map[i][4];
			
			row.achievement_code = map[i][5];

			rowList.Add(row);
		}
		     // Set only after every row is copied, so an exception above leaves the flag as it
		     // was.
		     isLoaded = true;
	}

	public int NumRows ()
	{
		return rowList.Count;
	}

	public Row GetAt (int i)
	{
		// An index past the end gives null, but a negative index still reaches the list indexer
		// and throws.
		if( rowList.Count <= i )
			return null;

		return rowList[i];
	}

	public Row Find_achievement_id (string find)
	{
		return rowList.Find (x => x.achievement_id == find);
	}

	public List<Row> FindAll_achievement_id (string find)
	{
		return rowList.FindAll (x => x.achievement_id == find);
	}

	public Row Find_title (string find)
	{
		return rowList.Find (x => x.title == find);
	}

	public List<Row> FindAll_title (string find)
	{
		return rowList.FindAll (x => x.title == find);
	}

	public Row Find_value (string find)
	{
		return rowList.Find (x => x.value == find);
	}

	public List<Row> FindAll_value (string find)
	{
		return rowList.FindAll (x => x.value == find);
	}

	public Row Find_item (string find)
	{
		return rowList.Find (x => x.item == find);
	}

	public List<Row> FindAll_item (string find)
	{
		return rowList.FindAll (x => x.item == find);
	}

	public Row Find_reward (string find)
	{
		return rowList.Find (x => x.reward == find);
	}

	public List<Row> FindAll_reward (string find)
	{
		return rowList.FindAll (x => x.reward == find);
	}

	public Row Find_achievement_code (string find)
	{
		return rowList.Find (x => x.achievement_code == find);
	}

	public List<Row> FindAll_achievement_code (string find)
	{
		return rowList.FindAll (x => x.achievement_code == find);
	}

	public class Row
	{
			
		public string achievement_id;
			
		public string title;
			
		public string value;
			
		public string item;
			
		public string reward;
			
		public string achievement_code;

	}
}
