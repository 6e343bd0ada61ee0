/*
 * Holds mail rows parsed from a CSV TextAsset. Load clears the list, lets CsvParser2 split the
 * text, skips the header row and copies columns 0 to 5 into mail_id, title, value, item, reward
 * and memo. Find_ and FindAll_ methods compare one field with ordinal string equality; Find_
 * returns the first match or null, and FindAll_ returns every match.
 */
using System.Collections.Generic;
using UnityEngine;

public class mailTable
{
	private bool isLoaded = false;
	
	private List<Row> rowList = new List<Row>();

	public class Row
	{
		public string mail_id;

		public string title;

		public string value;

		public string item;

		public string reward;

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
		// Clearing first makes a second Load replace the rows instead of appending duplicates of
		// every mail.
		rowList.Clear ();
		string[][] grid = CsvParser2.Parse(csv.text);
		// Each data line must have at least six cells; e.g. a line with five throws when
		// grid[i][5] is read, and the rows added so far stay in the list.
		for(int i = 1 ; i < grid.Length ; i++) {
			Row row = new Row();
			  row.mail_id = grid[i][0];
			  row.title = grid[i][1];
			  row.value = grid[i][2];
			  row.item = grid[i][3];
			  row.reward = grid[i][4];
			  row.memo = grid[i][5];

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

	public Row Find_mail_id(string find)
	{
		return rowList.Find(x => x.mail_id == find);
	}
	
	public List<Row> FindAll_mail_id(string find)
	{
		return rowList.FindAll(x => x.mail_id == find);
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



	public Row Find_memo(string find)
	{
		return rowList.Find(x => x.memo == find);
	}
	
	public List<Row> FindAll_memo(string find)
	{
		return rowList.FindAll(x => x.memo == find);
	}



}
