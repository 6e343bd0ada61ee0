// Stand-in of the CSV2Table tool's code generator (TableCodeGen.Generate) as the game calls it.
// Written from that caller. From a CSV's header row it writes the C# of a table class in the shape of the
// game's tables (see src/ItemSettingTable.cs): a Row of string columns, Load, IsLoaded, GetRowList,
// NumRows, GetAt, and Find_/FindAll_ for each column.
using System.Text;

public static class TableCodeGen
{
	public static string Generate(string csvText, string className)
	{
		string[][] grid = CsvParser2.Parse(csvText);
		string[] columns = grid.Length > 0 ? grid[0] : new string[0];
		for (int i = 0; i < columns.Length; i++)
		{
			columns[i] = Identifier(columns[i].Trim(), i);
		}

		StringBuilder code = new StringBuilder();
		code.Append("using UnityEngine;\nusing System.Collections.Generic;\nusing System;\n\n\n");
		code.Append("public class " + className + "\n{\n");
		code.Append("\tprivate bool isLoaded;\n\n");
		code.Append("\tprivate List<Row> rowList = new List<Row>();\n\n");
		code.Append("\tpublic bool IsLoaded(){\n\t\treturn isLoaded;\n\t}\n\n");
		code.Append("\tpublic List<Row> GetRowList ()\n\t{\n\t\treturn rowList;\n\t}\n\n");
		code.Append("\tpublic void Load(TextAsset csv)\n\t{\n\t\trowList.Clear();\n\n");
		code.Append("\t\tstring[][] map = CsvParser2.Parse(csv.text);\n\n");
		code.Append("\t\tfor (int i = 1; i < map.Length; ++i)\n\t\t{\n\t\t\tRow row = new Row ();\n");
		for (int i = 0; i < columns.Length; i++)
		{
			code.Append("\t\t\t\n\t\t\trow." + columns[i] + " = map[i][" + i + "];\n");
		}
		code.Append("\n\t\t\trowList.Add(row);\n\t\t}\n\t\tisLoaded = true;\n\t}\n\n");
		code.Append("\tpublic int NumRows ()\n\t{\n\t\treturn rowList.Count;\n\t}\n\n");
		code.Append("\tpublic Row GetAt (int i)\n\t{\n\t\tif( rowList.Count <= i )\n\t\t\treturn null;\n\n\t\treturn rowList[i];\n\t}\n\n");
		foreach (string column in columns)
		{
			code.Append("\tpublic Row Find_" + column + " (string find)\n\t{\n\t\treturn rowList.Find (x => x." + column + " == find);\n\t}\n\n");
			code.Append("\tpublic List<Row> FindAll_" + column + " (string find)\n\t{\n\t\treturn rowList.FindAll (x => x." + column + " == find);\n\t}\n\n");
		}
		code.Append("\tpublic class Row\n\t{\n");
		foreach (string column in columns)
		{
			code.Append("\t\t\t\n\t\tpublic string " + column + ";\n");
		}
		code.Append("\n\t}\n}\n");
		return code.ToString();
	}

	// A column name as a C# identifier: other characters become '_', a leading digit gets a '_' in
	// front, an empty name becomes column<index>.
	static string Identifier(string name, int index)
	{
		StringBuilder id = new StringBuilder();
		foreach (char c in name)
		{
			id.Append(char.IsLetterOrDigit(c) || c == '_' ? c : '_');
		}
		if (id.Length == 0)
		{
			id.Append("column" + index);
		}
		if (char.IsDigit(id[0]))
		{
			id.Insert(0, '_');
		}
		return id.ToString();
	}
}
