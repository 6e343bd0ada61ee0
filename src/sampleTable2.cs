using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// Holds the rows of the sample CSV that TestCsv reads (header Year,Make,Model,Description,Price).
/// </summary>
public class sampleTable2
{
	private List<Row> rowList = new List<Row>();

	/// <summary>
	/// The header row is skipped, and each row needs 5 cells.
	/// </summary>
	public void Load(TextAsset csv)
	{
		rowList.Clear();

		string[][] map = CsvParser2.Parse(csv.text);

		for (int i = 1; i < map.Length; ++i)
		{
			Row row = new Row ();
			
			row.Year = map[i][0];
			
			row.Make = map[i][1];
			
			row.Model = map[i][2];
			
			row.Description = map[i][3];
			
			row.Price = map[i][4];

			rowList.Add(row);
		}
	}

	public List<Row> FindAll_Year (string find)
	{
		return rowList.FindAll (x => x.Year == find);
	}

	public class Row
	{
			
		public string Year;
			
		public string Make;
			
		public string Model;
			
		public string Description;
			
		public string Price;

	}
}
