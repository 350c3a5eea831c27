/*
 * Parses a comma-separated text file into rows of cell strings as soon as it is constructed,
 * reading the whole file and walking it one character at a time. ParseFile builds each cell in a
 * StringBuilder and each row in a list, then hands every finished row to AddRow. AddRow turns the
 * first row into a map from header text to column index and wraps every row, the header included,
 * in a CsvRow that is given this file.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Coefficient.Jade
{
   public class CsvFile
   {
      /// <summary>
      /// Rows in file order; index 0 is the header row, because AddRow stores it like any other
      /// row.
      /// </summary>
      private List<CsvRow> memberRows = new List<CsvRow>();
      /// <summary>
      /// Maps header text to a zero-based column index; if a header name repeats, the later
      /// column's index wins.
      /// </summary>
      private Dictionary<string, int> memberColumns = new Dictionary<string, int>();

      public CsvFile(string fileName)
      {
         ParseFile(fileName);
      }

      public List<CsvRow> Rows
      {
         get
         {
            // Returns the live list, not a copy, so changes made by callers show in this file.
            return memberRows;
         }
      }

      public Dictionary<string, int> Columns
      {
         get
         {
            return memberColumns;
         }
      }

      /// <summary>
      /// What a row returns for a named column that its line does not reach.
      /// </summary>
      public MissingFieldAction MissingFieldAction { get; set; }

      private void ParseFile(string fileName)
      {
         memberRows.Clear();
         memberColumns.Clear();

         using (StreamReader sr = new StreamReader(fileName))
         {
            char[] content = sr.ReadToEnd().ToCharArray();

            // Execution state.
            bool quoted = false;
            // Set by the quote that closes a quoted section, so a quote right after it is taken as
            // an escaped quote and does not reopen quoting. Example: the line "a""b",c gives the
            // cells a"b and c.
            bool quotedPart = false;
            List<string> row = new List<string>();
            StringBuilder cell = new StringBuilder(16);

            foreach (char c in content)
            {
               // Escaping.
               if (c == '"' && quotedPart == true)
               {
                  cell.Append(c);
                  quotedPart = false;
                  quoted = true;
                  continue;
               }
               quotedPart = false;
               if (c == '"')
               {
                  if (quoted)
                     quotedPart = true;
                  quoted = !quoted;
               }
               else if (c == ',' && !quoted)
               {
                  // End of cell.
                  row.Add(cell.ToString());
                  cell = new StringBuilder(16);
               }
               else if (c == '\r')
               {
                  // Carriage returns are dropped everywhere, even inside quotes, so CRLF and LF
                  // files parse alike.
                  continue;
               }
               else if (c == '\n')
               {
                  // An empty line still yields a row holding one empty cell.
                  if (!quoted)
                  {
                     // End of row.
                     row.Add(cell.ToString());
                     cell = new StringBuilder(16);
                     AddRow(row);
                     row = new List<string>();
                  }
                  else
                  {
                     // Linebreak in value between quotes.
                     cell.AppendLine();
                  }
               }
               else
               {
                  cell.Append(c);
               }
            }

            // The last line needs no line break.
            if (cell.Length > 0 || row.Count > 0)
            {
               // A file that ends in a line break leaves both the cell and the row empty, so no
               // extra blank row is added.
               row.Add(cell.ToString());
               AddRow(row);
            }
         }
      }

      private void AddRow(List<string> row)
      {
         // The first line is the header: it names the columns.
         if (memberRows.Count == 0)
         {
            for (int i = 0; i < row.Count; i++)
               memberColumns[row[i]] = i;
         }

         memberRows.Add(new CsvRow(row, this));
      }
   }
}
