// Stand-in servers: reads the game's own tables (src/Assets/Resources/TableData/NNN_Name.txt: tab-separated, a header
// row of column names, the first column the row number), where a command needs the data the client also reads.
using System.Collections.Generic;
using System.IO;

namespace GameServer
{
	public static class Tables
	{
		static readonly Dictionary<string, Dictionary<int, Dictionary<string, string>>> _cache = new Dictionary<string, Dictionary<int, Dictionary<string, string>>>();

		/// <summary> the rows of a table by their number ("190_StartSetting") </summary>
		public static Dictionary<int, Dictionary<string, string>> Rows(string name)
		{
			lock (_cache)
			{
				Dictionary<int, Dictionary<string, string>> rows;
				if (_cache.TryGetValue(name, out rows))
				{
					return rows;
				}

				rows = new Dictionary<int, Dictionary<string, string>>();
				string[] lines = File.ReadAllLines(Path.Combine(Folders.TableData, name + ".txt"));
				string[] columns = lines[0].Split('\t');
				for (int i = 1; i < lines.Length; i++)
				{
					if (lines[i].Length == 0)
					{
						continue;
					}
					string[] cells = lines[i].Split('\t');
					Dictionary<string, string> row = new Dictionary<string, string>();
					for (int c = 0; c < columns.Length && c < cells.Length; c++)
					{
						row[columns[c]] = cells[c];
					}
					rows[int.Parse(cells[0])] = row;
				}
				_cache[name] = rows;
				return rows;
			}
		}

		/// <summary> one cell as a number; fallback where the row or the column is missing </summary>
		public static int Int(string name, int no, string column, int fallback = -1)
		{
			Dictionary<string, string> row;
			string cell;
			int value;
			if (Rows(name).TryGetValue(no, out row) && row.TryGetValue(column, out cell) && int.TryParse(cell, out value))
			{
				return value;
			}
			return fallback;
		}
	}
}
