using Talrenix.Cfm.Protocol;
using Talrenix.Utilities;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using System.Text;
using System.Windows.Forms;

namespace Talrenix.Cfm.Library
{
  /// <summary>
  /// Exports log entries to CSV on a background thread. With splitting on, each file holds at most
  /// MaxExcelRows entries.
  /// </summary>
  public class CfmLogExporter : LogExporter
  {
    public const int MaxExcelRows = 100;
    public const int MaxExcelColumns = 100;

    private List<CfmLogEntry> _entries;
    private bool _split;
    private int _startindex, _count;

    public CfmLogExporter(string path, List<CfmLogEntry> entries, Control c) : base(path, c)
    {
      _entries = entries;
    }

    public void Start(bool logdata, bool split)
    {
      _startindex = 0;
      _count = _entries.Count;
      _split = split;
      Thread thread;

      if (logdata)
      {
        thread = new Thread(ExportLogData);
        thread.Name = "CfmLogExporter.ExportLogData";
      }
      else
      {
        thread = new Thread(ExportCurveData);
        thread.Name = "CfmLogExporter.ExportCurveData";
      }

      // Make this thread nice and low, so it doesn't impact the app.
      thread.Priority = ThreadPriority.BelowNormal;
      // A background thread does not keep the process alive, so closing the app abandons an
      // unfinished export.
      thread.IsBackground = true;
      thread.Start();
    }

    public override void Start()
    {
      throw new InvalidOperationException("Call the other Start method.");
    }

    public override void Cancel()
    {
      // ExportLogData checks this flag before each entry and closes its file without raising the
      // finished event.
      running = false;
    }

    private static void IgnoreSomeProperties(Dictionary<string, string> curve)
    {
      //There are some curve properties that are in here, but undesireable in an excel export
      curve.Remove("TargHrNorm");
      curve.Remove("TargVrNorm");
      curve.Remove("ActA1CDALwr");
    }

    /// <summary>
    /// Every file is built in memory and then written transposed. Each CSV line is one column of
    /// the matrix, so every entry becomes a column and the headings form the first column.
    /// </summary>
    private void ExportCurveData()
    {
      var fileLst = new List<List<List<string>>>();
      running = true;

      var matrix = new List<List<string>>(); //[row,column]
      fileLst.Add(matrix);

      bool add_props_flag = true;
      current = _startindex;
      while (current < _count)
      {
        CfmLogEntry cle = _entries[current];
        var curveProps = Protocol.Reflector.Extract(cle.RunCurve, false);

        IgnoreSomeProperties(curveProps);

        if (add_props_flag)
        {
          List<string> headings = new List<string>();
          matrix.Add(headings);

          headings.Add("\"Date/Time\"");
          headings.Add("\"Comment\"");
          foreach (string s in curveProps.Keys)
          {
            string name = Protocol.Reflector.ConvertName(s, cle);
            // Keys containing "Data" share one "Data" heading at the end. Rows still keep every
            // key in dictionary order, so the headings line up only while those keys come last.
            if (s.IndexOf("Data") > -1)
              continue;
            headings.Add("\"" + name + "\"");
          }
          //Put data header in the very end, which is how it's exported
          headings.Add("\"Data\"");

          add_props_flag = false;
        }

        List<string> row = new List<string>();
        row.Add("\"" + cle.DateTime.ToString() + "\"");
        row.Add(string.IsNullOrEmpty(cle.Comment) ? "\"\"" : "\"" + cle.Comment + "\"");
        foreach (string key in curveProps.Keys)
          row.Add("\"" + curveProps[key] + "\"");
        matrix.Add(row);

        ThrowEntryParsedEvent();

        // After entries 100, 200 and so on, a new chunk starts with its own headings.
        if (_split && (current + 1) % MaxExcelRows == 0)
        {
          matrix = new List<List<string>>();
          fileLst.Add(matrix);
          add_props_flag = true;
        }

        current++;
      }

      // The first chunk uses the given path, and later chunks step it on: "out.csv", then
      // "out(1).csv", then "out(2).csv".
      try
      {
        for (int i = 0; i < fileLst.Count; i++)
        {
          //If it's splited files, where we are given a base path, but need to increment it as we generate new chunks
          if (_split && i > 0)
            path = IncrementPath(path);

          List<List<string>> file = fileLst[i];
          using (var stream = new StreamWriter(path))
          {
            int ptr = 0;
            bool hasData;
            //iterate through collumn and stop when there are no more rows with data (with indices from 0 to size-1/row.Count-1)
            do
            {
              hasData = false;
              var sb = new StringBuilder();
              //iterate through rows
              for (int k = 0; k < file.Count; k++)
              {
                // Shorter rows are padded with an empty quoted cell so that each line keeps one cell
                // per entry. The loop stops after a line with no data, so the final line is all
                // padding.
                if (ptr < file[k].Count)
                {
                  sb.Append(file[k][ptr]);
                  sb.Append(",");
                  hasData = true;
                }
                else
                  sb.Append("\"\",");
              }
              ptr++;
              stream.WriteLine(sb.ToString());
            }
            while (hasData);
          }
        }
      }
      catch (Exception)
      {
        // A failed export ends like a cancelled one, without the finished event.
        running = false;
        return;
      }

      running = false;
      ThrowFinishedEvent();
    }

    private void ExportLogData()
    {
      running = true;
      StreamWriter stream = null;
      try
      {
        stream = new StreamWriter(path);
        bool first = true;
        current = _startindex;

        while (current < _count)
        {
          if (!running)
            return;

          CfmLogEntry cle = _entries[current];

          var valueorder = Protocol.Reflector.Extract(cle.RunCurve, true);
          //There are some curve properties that are in here, but undesireable in an excel export
          IgnoreSomeProperties(valueorder);

          int i = 0;
          if (first)
          {
            stream.Write("\"Date/Time\",");
            stream.Write("\"Comment\",");
            foreach (string key in valueorder.Keys)
            {
              string new_key = Protocol.Reflector.ConvertName(key, cle);
              stream.Write("\"" + new_key + "\"");
              // Commas go only between cells, never after the last one.
              if (++i != valueorder.Count)
                stream.Write(',');
            }
            stream.WriteLine();
            first = false;
          }

          i = 0;
          stream.Write("\"" + cle.DateTime.ToString() + "\","); //not stored in the curve.
          stream.Write((string.IsNullOrEmpty(cle.Comment) ? "\"\"," : "\"" + cle.Comment + "\"," )); //not stored in the curve.
          foreach (string key in valueorder.Keys)
          {
            stream.Write("\"" + valueorder[key] + "\"");
            if (++i != valueorder.Count)
              stream.Write(',');
          }
          stream.WriteLine();

          ThrowEntryParsedEvent();

          //When it's splitted and we're on every 100th entry
          if (_split && (current + 1) % MaxExcelRows == 0)
          {
            // Every 100th entry closes this file and opens the next numbered one, which gets its own
            // header row.
            stream.Close();
            path = IncrementPath(path);
            stream = new StreamWriter(path);
            first = true;
          }

          current++;
        }
      }
      catch (Exception)
      {
        // A failed export ends like a cancelled one, without the finished event.
        running = false;
        return;
      }
      finally
      {
        if (stream != null)
          stream.Close();
      }

      running = false;
      ThrowFinishedEvent();
    }

    /*
     * Increments the filename by a tag: "(num)".
     * Example:  path is IncrementPath("..\test.jpg")
     * OUTPUTS -> "..\test(1).jpg"
     * 
     * Example:  path is IncrementPath("..\test(4).jpg")
     * OUPUTS -> "..\test(5).jpg"
     */
    private static string IncrementPath(string path)
    {
      string new_path;
      // The match needs a bracketed number directly before ".csv".
      if (Regex.IsMatch(path, @".*\([0-9]+\)\.csv"))
      {
        string name = Regex.Split(path, @"\([0-9]+\)")[0];
        // Stripping the name, ".csv" and the brackets leaves the number. For example, "log(9).csv"
        // yields 9 and becomes "log(10).csv".
        int count = int.Parse(path.Replace(name, "").Replace(".csv", "").Replace("(", "").Replace(")", ""));
        new_path = string.Format("{0}({1}).csv", name, count + 1);
      }
      else
      {
        string ext = Path.GetExtension(path);
        new_path = path.Substring(0, path.Length - ext.Length) + "(1)" + ext;
      }
      return new_path;
    }
  }
}
