/*
 * Turns CSV text into parameter rows with five string columns and searches them by exact value.
 * Load replaces any earlier contents and marks the table loaded. The lookups then scan the list
 * linearly, so each call's cost grows with the row count.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


public class ItemParamSettingTable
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

		string[][] map = CsvParser2.Parse(csv.text);

		for (int i = 1; i < map.Length; ++i)
		{
			Row row = new Row ();
			
			row.item_id = map[i][0];
			
			row.name = map[i][1];
			
			row.param_category = map[i][2];
			
			row.param = map[i][3];
			
			row.lu_length = map[i][4];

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
		// Null for any index at or beyond the row count.
		if( rowList.Count <= i )
			return null;

		return rowList[i];
	}

	public Row Find_item_id (string find)
	{
		// Returns only the first row with this item_id; FindAll_item_id collects every one in file
		// order.
		return rowList.Find (x => x.item_id == find);
	}

	public List<Row> FindAll_item_id (string find)
	{
		// If item_id "5" sits at list positions 2 and 7, this returns both rows in that order.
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

	public Row Find_param_category (string find)
	{
		return rowList.Find (x => x.param_category == find);
	}

	public List<Row> FindAll_param_category (string find)
	{
		return rowList.FindAll (x => x.param_category == find);
	}

	public Row Find_param (string find)
	{
		return rowList.Find (x => x.param == find);
	}

	public List<Row> FindAll_param (string find)
	{
		return rowList.FindAll (x => x.param == find);
	}

	public Row Find_lu_length (string find)
	{
		return rowList.Find (x => x.lu_length == find);
	}

	public List<Row> FindAll_lu_length (string find)
	{
		return rowList.FindAll (x => x.lu_length == find);
	}

	public class Row
	{
			
		public string item_id;
			
		public string name;
			
		public string param_category;
			
		public string param;
			
		public string lu_length;

	}
}
