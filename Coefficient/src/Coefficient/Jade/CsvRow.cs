/*
 * Holds one parsed line's fields and reads them either by position or by column name. A name is
 * turned into a position through the owning CsvFile's Columns. When the line is shorter than that
 * position, the file's MissingFieldAction decides the result.
 */
using System;
using System.Collections.Generic;

namespace Coefficient.Jade
{
   /// <summary>
   /// One line of a CsvFile: its cells by position, or by the column names of the file's header line.
   /// </summary>
   public class CsvRow
   {
      private List<string> memberCells;
      private CsvFile memberFile;

      public CsvRow(List<string> cells, CsvFile file)
      {
         memberCells = cells;
         memberFile = file;
      }

      public List<string> Cells
      {
         get
         {
            return memberCells;
         }
      }

      public string this[int index]
      {
         get
         {
            return memberCells[index];
         }
      }

      public string this[string column]
      {
         get
         {
            int index = memberFile.Columns[column];
            // A line with fewer fields than the header falls through to MissingFieldAction instead
            // of going out of range: for example, 3 cells with the column at index 4.
            if (index < memberCells.Count)
               return memberCells[index];

            switch (memberFile.MissingFieldAction)
            {
               case MissingFieldAction.ReplaceByEmpty:
                  return string.Empty;
               case MissingFieldAction.ReplaceByNull:
                  return null;
               default:
                  // Any other action throws. The reported line number is the row's index in the
                  // file's Rows plus one.
                  throw new FormatException("Line " + (memberFile.Rows.IndexOf(this) + 1) + " has no field '" + column + "'.");
            }
         }
      }
   }
}
