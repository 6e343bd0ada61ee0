/*
 * Reads gimmick setting rows from CSV into a list and offers first-match and all-match searches on
 * each of its six columns. Before Load the list is empty, so Find gives null and FindAll gives an
 * empty list.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


public class GimicSettingTable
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
			// Cells map by position, from gimicId in column 0 through bikou in column 5.
			Row row = new Row ();
			
			row.gimicId = map[i][0];
			
			row.slotId = map[i][1];
			
			row.biomeId = map[i][2];
			
			row.gimicPrefub = map[i][3];
			
			row.occurrenceRate = map[i][4];
			
			row.bikou = map[i][5];

			rowList.Add(row);
		}
		     // Only records that a Load finished; nothing here resets it, so after one success it
		     // stays true.
		     isLoaded = true;
	}

	public int NumRows ()
	{
		return rowList.Count;
	}

	/// <summary>
	/// Guards only the upper end: with 3 rows, GetAt(3) returns null and GetAt(2) returns the last
	/// row.
	/// </summary>
	public Row GetAt (int i)
	{
		if( rowList.Count <= i )
			return null;

		return rowList[i];
	}

	public Row Find_gimicId (string find)
	{
		// List.Find stops at the first match in file order, so when two rows share a gimicId the
		// earlier one wins.
		return rowList.Find (x => x.gimicId == find);
	}

	public List<Row> FindAll_gimicId (string find)
	{
		return rowList.FindAll (x => x.gimicId == find);
	}

	public Row Find_slotId (string find)
	{
		return rowList.Find (x => x.slotId == find);
	}

	public List<Row> FindAll_slotId (string find)
	{
		return rowList.FindAll (x => x.slotId == find);
	}

	public Row Find_biomeId (string find)
	{
		return rowList.Find (x => x.biomeId == find);
	}

	public List<Row> FindAll_biomeId (string find)
	{
		return rowList.FindAll (x => x.biomeId == find);
	}

	public Row Find_gimicPrefub (string find)
	{
		return rowList.Find (x => x.gimicPrefub == find);
	}

	public List<Row> FindAll_gimicPrefub (string find)
	{
		return rowList.FindAll (x => x.gimicPrefub == find);
	}

	public Row Find_occurrenceRate (string find)
	{
		return rowList.Find (x => x.occurrenceRate == find);
	}

	public List<Row> FindAll_occurrenceRate (string find)
	{
		return rowList.FindAll (x => x.occurrenceRate == find);
	}

	public Row Find_bikou (string find)
	{
		return rowList.Find (x => x.bikou == find);
	}

	public List<Row> FindAll_bikou (string find)
	{
		return rowList.FindAll (x => x.bikou == find);
	}

	public class Row
	{
			
		public string gimicId;
			
		public string slotId;
			
		public string biomeId;
			
		public string gimicPrefub;
			
		public string occurrenceRate;
			
		public string bikou;

	}
}
