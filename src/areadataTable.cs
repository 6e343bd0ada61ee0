/*
 * Loads area rows from CSV with four text columns and looks them up by index or by exact column
 * value. Load discards old rows, skips the first parsed row, and sets the loaded flag once the
 * loop ends.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


public class areadataTable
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
			
			row.area_id = map[i][0];
			
			row.name = map[i][1];
			
			row.description = map[i][2];
			
			// unlock_item is the last column read, so each data row needs at least four cells.
			row.unlock_item = map[i][3];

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

	public Row Find_area_id (string find)
	{
		return rowList.Find (x => x.area_id == find);
	}

	public List<Row> FindAll_area_id (string find)
	{
		// Each call returns a new list, so changing it leaves the table alone, though the Row
		// objects inside are shared.
		return rowList.FindAll (x => x.area_id == find);
	}

	public Row Find_name (string find)
	{
		return rowList.Find (x => x.name == find);
	}

	public List<Row> FindAll_name (string find)
	{
		return rowList.FindAll (x => x.name == find);
	}

	public Row Find_description (string find)
	{
		return rowList.Find (x => x.description == find);
	}

	public List<Row> FindAll_description (string find)
	{
		return rowList.FindAll (x => x.description == find);
	}

	public Row Find_unlock_item (string find)
	{
		// Returns the first area in file order whose unlock_item equals the text exactly, or null
		// when none does.
		return rowList.Find (x => x.unlock_item == find);
	}

	public List<Row> FindAll_unlock_item (string find)
	{
		return rowList.FindAll (x => x.unlock_item == find);
	}

	public class Row
	{
			
		public string area_id;
			
		public string name;
			
		public string description;
			
		public string unlock_item;

	}
}
