/*
 * Holds biome slot settings read from CSV. Load empties the list, treats the first parsed row as a
 * header, and builds one Row from nine positional columns for each later row. Every field stays a
 * string, so callers that need numbers, such as the Y range or counts, must parse them themselves.
 * The lookup methods use exact, case-sensitive string equality.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


public class BiomeSlotSettingTable
{
	private bool isLoaded;

	/// <summary>
	/// GetRowList returns this list itself, so edits made through that reference change what
	/// NumRows, GetAt and every Find method see.
	/// </summary>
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
		// Clearing first means a second Load replaces the rows instead of appending to them.
		rowList.Clear();

		string[][] map = CsvParser2.Parse(csv.text);

		// Starts at 1 to skip the header row; when the parse yields only one row, the list ends up
		// empty but still counts as loaded.
		for (int i = 1; i < map.Length; ++i)
		{
			Row row = new Row ();
			
			row.biomeId = map[i][0];
			
			row.biome = map[i][1];
			
			row.slotId = map[i][2];
			
			row.slotName = map[i][3];
			
			row.KoteiGimicId = map[i][4];
			
			row.randomYstart = map[i][5];
			
			row.randomYend = map[i][6];
			
			row.occurrenceRate = map[i][7];
			
			row.count = map[i][8];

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

	public Row Find_biomeId (string find)
	{
		// This is a text match, so searching for "1" does not find a row whose biomeId is "01".
		return rowList.Find (x => x.biomeId == find);
	}

	public List<Row> FindAll_biomeId (string find)
	{
		// Returns a new list, which is empty rather than null when nothing matches.
		return rowList.FindAll (x => x.biomeId == find);
	}

	public Row Find_biome (string find)
	{
		return rowList.Find (x => x.biome == find);
	}

	public List<Row> FindAll_biome (string find)
	{
		return rowList.FindAll (x => x.biome == find);
	}

	public Row Find_slotId (string find)
	{
		return rowList.Find (x => x.slotId == find);
	}

	public List<Row> FindAll_slotId (string find)
	{
		return rowList.FindAll (x => x.slotId == find);
	}

	public Row Find_slotName (string find)
	{
		return rowList.Find (x => x.slotName == find);
	}

	public List<Row> FindAll_slotName (string find)
	{
		return rowList.FindAll (x => x.slotName == find);
	}

	public Row Find_KoteiGimicId (string find)
	{
		return rowList.Find (x => x.KoteiGimicId == find);
	}

	public List<Row> FindAll_KoteiGimicId (string find)
	{
		return rowList.FindAll (x => x.KoteiGimicId == find);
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

	public Row Find_count (string find)
	{
		return rowList.Find (x => x.count == find);
	}

	public List<Row> FindAll_count (string find)
	{
		return rowList.FindAll (x => x.count == find);
	}

	public class Row
	{
			
		public string biomeId;
			
		public string biome;
			
		public string slotId;
			
		public string slotName;
			
		public string KoteiGimicId;
			
		public string randomYstart;
			
		public string randomYend;
			
		public string occurrenceRate;
			
		public string count;

	}
}
