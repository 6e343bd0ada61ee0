/*
 * Holds information entries read from a CSV TextAsset, with one Row of ten string fields per data
 * line. Load clears the list, parses the text with CsvParser2, skips row 0 as the header, maps
 * columns 0 to 9 in field order and sets the loaded flag last. Lookups scan the list in file
 * order: each Find_ method returns the first exact match or null, and each FindAll_ method returns
 * a new list that is empty when nothing matches.
 */
using System.Collections.Generic;
using UnityEngine;

public class informationTable
{
	/// <summary>
	/// Set only at the end of Load and never cleared, so once true it stays true even if a later
	/// Load throws partway through after clearing the list.
	/// </summary>
	private bool isLoaded = false;
	
	private List<Row> rowList = new List<Row>();

	public class Row
	{
		public string Info_id;

		public string count;

		public string title;

		public string value;

		public string item;

		public string reward;

		public string url_title;

		public string url;

		public string delete_flg;

		public string memo;

	}

	public bool IsLoaded()
	{
		return isLoaded;
	}


	public List<Row> GetRowList()
	{
		return rowList;
	}

	public void Load(TextAsset csv)
	{
		rowList.Clear ();
		string[][] grid = CsvParser2.Parse(csv.text);
		for(int i = 1 ; i < grid.Length ; i++) {
			Row row = new Row();
			  row.Info_id = grid[i][0];
			  row.count = grid[i][1];
			  row.title = grid[i][2];
			  row.value = grid[i][3];
			  row.item = grid[i][4];
			  row.reward = grid[i][5];
			  row.url_title = grid[i][6];
			  row.url = grid[i][7];
			  row.delete_flg = grid[i][8];
			  row.memo = grid[i][9];

			rowList.Add(row);
		}
		isLoaded = true;
	}

	public int NumRows()
	{
		return rowList.Count;
	}

	public Row GetAt(int i)
	{
		// Only the upper bound is checked: an index at or past the count returns null, while a
		// negative index reaches the List indexer and throws ArgumentOutOfRangeException.
		if(rowList.Count <= i) return null;
		return rowList[i];
	}

	public Row Find_Info_id(string find)
	{
		return rowList.Find(x => x.Info_id == find);
	}
	
	public List<Row> FindAll_Info_id(string find)
	{
		return rowList.FindAll(x => x.Info_id == find);
	}



	public Row Find_count(string find)
	{
		return rowList.Find(x => x.count == find);
	}
	
	public List<Row> FindAll_count(string find)
	{
		return rowList.FindAll(x => x.count == find);
	}



	public Row Find_title(string find)
	{
		return rowList.Find(x => x.title == find);
	}
	
	public List<Row> FindAll_title(string find)
	{
		return rowList.FindAll(x => x.title == find);
	}



	public Row Find_value(string find)
	{
		return rowList.Find(x => x.value == find);
	}
	
	public List<Row> FindAll_value(string find)
	{
		return rowList.FindAll(x => x.value == find);
	}



	public Row Find_item(string find)
	{
		return rowList.Find(x => x.item == find);
	}
	
	public List<Row> FindAll_item(string find)
	{
		return rowList.FindAll(x => x.item == find);
	}



	public Row Find_reward(string find)
	{
		return rowList.Find(x => x.reward == find);
	}
	
	public List<Row> FindAll_reward(string find)
	{
		return rowList.FindAll(x => x.reward == find);
	}



	public Row Find_url_title(string find)
	{
		return rowList.Find(x => x.url_title == find);
	}
	
	public List<Row> FindAll_url_title(string find)
	{
		return rowList.FindAll(x => x.url_title == find);
	}



	public Row Find_url(string find)
	{
		return rowList.Find(x => x.url == find);
	}
	
	public List<Row> FindAll_url(string find)
	{
		return rowList.FindAll(x => x.url == find);
	}



	public Row Find_delete_flg(string find)
	{
		// delete_flg is compared as text, so a lookup for 1 matches only cells holding exactly 1,
		// not true or 01.
		return rowList.Find(x => x.delete_flg == find);
	}
	
	public List<Row> FindAll_delete_flg(string find)
	{
		return rowList.FindAll(x => x.delete_flg == find);
	}



	public Row Find_memo(string find)
	{
		return rowList.Find(x => x.memo == find);
	}
	
	public List<Row> FindAll_memo(string find)
	{
		return rowList.FindAll(x => x.memo == find);
	}



}
