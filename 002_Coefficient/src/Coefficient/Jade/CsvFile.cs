using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Coefficient.Jade
{
   public class CsvFile
   {
      private List<CsvRow> memberRows = new List<CsvRow>();
      private Dictionary<string, int> memberColumns = new Dictionary<string, int>();

      public CsvFile(string fileName)
      {
         ParseFile(fileName);
      }

      public List<CsvRow> Rows
      {
         get
         {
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

      private void ParseFile(string fileName)
      {
         memberRows.Clear();
         memberColumns.Clear();

         using (StreamReader sr = new StreamReader(fileName))
         {
            char[] content = sr.ReadToEnd().ToCharArray();

            // Execution state.
            bool quoted = false;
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
                  continue;
               }
               quotedPart = false;
               if (c == '"')
               {
                  if (cell.Length > 0)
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
                  continue;
               }
               else if (c == '\n')
               {
                  if (!quoted)
                  {
                     // End of row.
                     row.Add(cell.ToString());
                     cell = new StringBuilder(16);
                     memberRows.Add(new CsvRow(row, this));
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
         }
      }
   }
}
