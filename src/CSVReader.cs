// 把 CSV 切成 [欄, 列] 的表格，多出一欄一列（留空）；引號裡可以有逗號、換行和 ""
using System.Collections.Generic;
using System.Text;

public class CSVReader
{
    /// <summary>
    /// The grid is indexed [column, row] and is one larger each way than the data. For example,
    /// "a,b\nc" gives a 3×3 grid where grid[1,1] and column 2 stay null.
    /// </summary>
    public static string[,] SplitCsvGrid(string csvText)
    {
        List<List<string>> lines = SplitCsvLines(csvText);

        int width = 0;
        foreach (List<string> line in lines)
        {
            if (line.Count > width)
            {
                width = line.Count;
            }
        }

        string[,] grid = new string[width + 1, lines.Count + 1];
        for (int y = 0; y < lines.Count; y++)
        {
            for (int x = 0; x < lines[y].Count; x++)
            {
                grid[x, y] = lines[y][x];
            }
        }
        return grid;
    }

    /// <summary>
    /// A one-pass state machine. '\r' is dropped everywhere, even inside quotes. A quote in the
    /// middle of an unquoted cell also toggles quoting, so ab"c,d"e becomes the single cell abc,de.
    /// </summary>
    private static List<List<string>> SplitCsvLines(string text)
    {
        List<List<string>> lines = new List<List<string>>();
        List<string> line = new List<string>();
        StringBuilder cell = new StringBuilder();
        bool inQuotes = false;

        for (int i = 0; i < text.Length; i++)
        {
            char c = text[i];
            if (c == '\r')
            {
                continue;
            }
            if (inQuotes)
            {
                if (c == '"')
                {
                    // Inside quotes, a doubled quote gives one literal quote, so "say ""hi"""
                    // reads as say "hi".
                    if (i + 1 < text.Length && text[i + 1] == '"')
                    {
                        cell.Append('"');
                        i++;
                    }
                    else
                    {
                        inQuotes = false;
                    }
                }
                else
                {
                    cell.Append(c);
                }
            }
            else if (c == '"')
            {
                inQuotes = true;
            }
            else if (c == ',')
            {
                line.Add(cell.ToString());
                cell.Length = 0;
            }
            else if (c == '\n')
            {
                line.Add(cell.ToString());
                cell.Length = 0;
                lines.Add(line);
                line = new List<string>();
            }
            else
            {
                cell.Append(c);
            }
        }
        // The last cell and row are always added, so text without a final newline keeps its last
        // row. Empty text gives one blank row, which is then removed, leaving a 1×1 grid.
        line.Add(cell.ToString());
        lines.Add(line);

        // 去掉最後的空行
        while (lines.Count > 0 && IsBlank(lines[lines.Count - 1]))
        {
            lines.RemoveAt(lines.Count - 1);
        }
        return lines;
    }

    private static bool IsBlank(List<string> line)
    {
        // Only a row holding a single empty cell counts as blank. A row like "," has two empty
        // cells and is kept.
        return line.Count == 1 && line[0] == string.Empty;
    }
}
