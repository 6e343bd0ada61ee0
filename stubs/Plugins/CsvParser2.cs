// Stand-in of the CSV2Table tool's CSV parser (CsvParser2.Parse) as the game's tables call it.
// Written from those callers. Rows of fields: commas separate fields, a quoted field may hold commas,
// doubled quotes and line breaks; lines end with LF, CRLF or CR; a final line break makes no row.
using System.Collections.Generic;
using System.Text;

public static class CsvParser2
{
	public static string[][] Parse(string text)
	{
		List<string[]> rows = new List<string[]>();
		if (string.IsNullOrEmpty(text))
		{
			return rows.ToArray();
		}
		int start = text[0] == '\uFEFF' ? 1 : 0;
		List<string> fields = new List<string>();
		StringBuilder field = new StringBuilder();
		bool quoted = false;
		for (int i = start; i < text.Length; i++)
		{
			char c = text[i];
			if (quoted)
			{
				if (c != '"')
				{
					field.Append(c);
				}
				else if (i + 1 < text.Length && text[i + 1] == '"')
				{
					field.Append('"');
					i++;
				}
				else
				{
					quoted = false;
				}
			}
			else if (c == '"')
			{
				quoted = true;
			}
			else if (c == ',')
			{
				fields.Add(field.ToString());
				field.Clear();
			}
			else if (c == '\r' || c == '\n')
			{
				if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n')
				{
					i++;
				}
				fields.Add(field.ToString());
				field.Clear();
				rows.Add(fields.ToArray());
				fields.Clear();
			}
			else
			{
				field.Append(c);
			}
		}
		// the last line, unless the text ended with a line break
		if (quoted || !EndsWithLineBreak(text))
		{
			fields.Add(field.ToString());
			rows.Add(fields.ToArray());
		}
		return rows.ToArray();
	}

	static bool EndsWithLineBreak(string text)
	{
		char last = text[text.Length - 1];
		return last == '\n' || last == '\r';
	}
}
