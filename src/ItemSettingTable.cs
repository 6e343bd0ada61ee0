/*
 * Stores item settings loaded from CSV, seven positional columns from item_id to description, and
 * lets callers fetch rows by index or by exact field value. Load skips the first parsed row,
 * builds one Row for each remaining row, then flags the table as loaded. All lookups read the one
 * shared list.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


public class ItemSettingTable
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

		// The text is read from the asset after the list is already cleared, so a null asset
		// throws here and leaves the table empty.
		string[][] map = CsvParser2.Parse(csv.text);

		for (int i = 1; i < map.Length; ++i)
		{
			Row row = new Row ();
			
			row.item_id = map[i][0];
			
			row.name = map[i][1];
			
			row.item_type = map[i][2];
			
			row.reality = map[i][3];
			
			row.lot = map[i][4];
			
			row.max_level = map[i][5];
			
			// Read from position 6, so every data row needs at least seven cells or the indexing
			// throws.
			row.description = map[i][6];

			rowList.Add(row);
		}
		     isLoaded = true;
	}

	public int NumRows ()
	{
		return rowList.Count;
	}

	public Row GetAt (int i)
	{
		if( rowList.Count <= i )
			return null;

		return rowList[i];
	}

	public Row Find_item_id (string find)
	{
		return rowList.Find (x => x.item_id == find);
	}

	public List<Row> FindAll_item_id (string find)
	{
		return rowList.FindAll (x => x.item_id == find);
	}

	public Row Find_name (string find)
	{
		return rowList.Find (x => x.name == find);
	}

	public List<Row> FindAll_name (string find)
	{
		return rowList.FindAll (x => x.name == find);
	}

	public Row Find_item_type (string find)
	{
		// Values are strings, so item_type, lot or max_level must be searched in the exact text
		// form the CSV holds, such as "10" and not "10.0".
		return rowList.Find (x => x.item_type == find);
	}

	public List<Row> FindAll_item_type (string find)
	{
		return rowList.FindAll (x => x.item_type == find);
	}

	public Row Find_reality (string find)
	{
		return rowList.Find (x => x.reality == find);
	}

	public List<Row> FindAll_reality (string find)
	{
		return rowList.FindAll (x => x.reality == find);
	}

	public Row Find_lot (string find)
	{
		return rowList.Find (x => x.lot == find);
	}

	public List<Row> FindAll_lot (string find)
	{
		return rowList.FindAll (x => x.lot == find);
	}

	public Row Find_max_level (string find)
	{
		return rowList.Find (x => x.max_level == find);
	}

	public List<Row> FindAll_max_level (string find)
	{
		return rowList.FindAll (x => x.max_level == find);
	}

	public Row Find_description (string find)
	{
		return rowList.Find (x => x.description == find);
	}

	public List<Row> FindAll_description (string find)
	{
		return rowList.FindAll (x => x.description == find);
	}

	public class Row
	{
			
		public string item_id;
			
		public string name;
			
		public string item_type;
			
		public string reality;
			
		public string lot;
			
		public string max_level;
			
		public string description;

	}
}
