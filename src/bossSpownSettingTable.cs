/*
 * Keeps boss spawn settings read from a CSV TextAsset as rows of strings. Load parses the text
 * with CsvParser2, skips the header row, copies columns 0 to 6 into each Row and then marks the
 * table loaded. Find_ methods return the first row whose field exactly equals the argument, or
 * null; FindAll_ methods return every match in file order.
 */
using System.Collections.Generic;
using UnityEngine;

public class bossSpownSettingTable
{
	private bool isLoaded = false;
	
	private List<Row> rowList = new List<Row>();

	public class Row
	{
		public string boss_id;

		public string spown_distance;

		public string boss_name;

		public string boss_prefub_name;

		public string y_position;

		public string description;

		public string biome_unlock_no;

	}

	public bool IsLoaded()
	{
		return isLoaded;
	}


	/// <summary>
	/// Returns the list object that Load refills, not a copy, so caller edits change the table and
	/// a later Load clears what callers hold.
	/// </summary>
	public List<Row> GetRowList()
	{
		return rowList;
	}

	public void Load(TextAsset csv)
	{
		rowList.Clear ();
		string[][] grid = CsvParser2.Parse(csv.text);
		// Starts at 1 to skip the header: a file with a header and three data lines gives three
		// rows. A row with fewer than seven cells throws IndexOutOfRangeException.
		for(int i = 1 ; i < grid.Length ; i++) {
			Row row = new Row();
			  row.boss_id = grid[i][0];
			  row.spown_distance = grid[i][1];
			  row.boss_name = grid[i][2];
			  row.boss_prefub_name = grid[i][3];
			  row.y_position = grid[i][4];
			  row.description = grid[i][5];
			  row.biome_unlock_no = grid[i][6];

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
		if(rowList.Count <= i) return null;
		return rowList[i];
	}

	public Row Find_boss_id(string find)
	{
		return rowList.Find(x => x.boss_id == find);
	}
	
	public List<Row> FindAll_boss_id(string find)
	{
		return rowList.FindAll(x => x.boss_id == find);
	}



	public Row Find_spown_distance(string find)
	{
		// Values stay text, so the match is ordinal string equality: a stored 100 does not match
		// 100.0 or a padded " 100".
		return rowList.Find(x => x.spown_distance == find);
	}
	
	public List<Row> FindAll_spown_distance(string find)
	{
		return rowList.FindAll(x => x.spown_distance == find);
	}



	public Row Find_boss_name(string find)
	{
		return rowList.Find(x => x.boss_name == find);
	}
	
	public List<Row> FindAll_boss_name(string find)
	{
		return rowList.FindAll(x => x.boss_name == find);
	}



	public Row Find_boss_prefub_name(string find)
	{
		return rowList.Find(x => x.boss_prefub_name == find);
	}
	
	public List<Row> FindAll_boss_prefub_name(string find)
	{
		return rowList.FindAll(x => x.boss_prefub_name == find);
	}



	public Row Find_y_position(string find)
	{
		return rowList.Find(x => x.y_position == find);
	}
	
	public List<Row> FindAll_y_position(string find)
	{
		return rowList.FindAll(x => x.y_position == find);
	}



	public Row Find_description(string find)
	{
		return rowList.Find(x => x.description == find);
	}
	
	public List<Row> FindAll_description(string find)
	{
		return rowList.FindAll(x => x.description == find);
	}



	public Row Find_biome_unlock_no(string find)
	{
		return rowList.Find(x => x.biome_unlock_no == find);
	}
	
	public List<Row> FindAll_biome_unlock_no(string find)
	{
		return rowList.FindAll(x => x.biome_unlock_no == find);
	}



}
