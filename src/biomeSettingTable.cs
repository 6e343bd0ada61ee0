/*
 * Keeps biome rows read from CSV, one Row per data line with six string columns. Load clears the
 * list, skips the header row, and fills rows in file order before marking itself loaded. The
 * search methods scan that list with exact string comparison.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


public class biomeSettingTable
{
	/// <summary>
	/// True after the first finished Load and stays true; NumRows, not this flag, tells whether any
	/// rows exist.
	/// </summary>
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
			
			row.biome = map[i][0];
			
			row.gimicPrefub = map[i][1];
			
			// randomYstart and randomYend stay as text, and turning them into numbers is left to
			// callers.
			row.randomYstart = map[i][2];
			
			row.randomYend = map[i][3];
			
			row.occurrenceRate = map[i][4];
			
			row.countMax = map[i][5];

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

	public Row Find_biome (string find)
	{
		return rowList.Find (x => x.biome == find);
	}

	/// <summary>
	/// Returns every row whose biome equals the argument exactly, in file order; with no match the
	/// result is empty, not null.
	/// </summary>
	public List<Row> FindAll_biome (string find)
	{
		return rowList.FindAll (x => x.biome == find);
	}

	public Row Find_gimicPrefub (string find)
	{
		return rowList.Find (x => x.gimicPrefub == find);
	}

	public List<Row> FindAll_gimicPrefub (string find)
	{
		return rowList.FindAll (x => x.gimicPrefub == find);
	}

	public Row Find_randomYstart (string find)
	{
		return rowList.Find (x => x.randomYstart == find);
	}

	public List<Row> FindAll_randomYstart (string find)
	{
		return rowList.FindAll (x => x.randomYstart == find);
	}

	public Row Find_randomYend (string find)
	{
		return rowList.Find (x => x.randomYend == find);
	}

	public List<Row> FindAll_randomYend (string find)
	{
		return rowList.FindAll (x => x.randomYend == find);
	}

	public Row Find_occurrenceRate (string find)
	{
		return rowList.Find (x => x.occurrenceRate == find);
	}

	public List<Row> FindAll_occurrenceRate (string find)
	{
		return rowList.FindAll (x => x.occurrenceRate == find);
	}

	public Row Find_countMax (string find)
	{
		return rowList.Find (x => x.countMax == find);
	}

	public List<Row> FindAll_countMax (string find)
	{
		return rowList.FindAll (x => x.countMax == find);
	}

	public class Row
	{
			
		public string biome;
			
		public string gimicPrefub;
			
		public string randomYstart;
			
		public string randomYend;
			
		public string occurrenceRate;
			
		public string countMax;

	}
}
