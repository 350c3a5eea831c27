/*
 * Checks how CsvFile reads a data.csv written into a TempFolder. Its first line acts as the header
 * that maps column names to indexes. Quoted cells keep commas, doubled quotes and line breaks. A
 * row that is too short is handled according to the file's MissingFieldAction.
 */
using System;
using System.IO;
using Coefficient.Jade;
using Xunit;

namespace TrayScript.Tests.Coefficient
{
    public class CsvTests
    {
        /// <summary>
        /// Writes the text to data.csv in the given folder and opens that same path, so the CsvFile
        /// reads exactly what the test wrote.
        /// </summary>
        private static CsvFile Read(string text, TempFolder folder)
        {
            File.WriteAllText(folder.File("data.csv"), text);
            return new CsvFile(folder.File("data.csv"));
        }

        [Fact]
        public void HeaderNamesTheColumns()
        {
            using (var folder = new TempFolder())
            {
                CsvFile csv = Read("Name,Age\r\nAnn,31\r\nBob,40", folder);

                // The header line counts as row 0, so two data lines give three rows, and row 0
                // can still be read by column index.
                Assert.Equal(3, csv.Rows.Count);
                Assert.Equal(1, csv.Columns["Age"]);
                Assert.Equal("Bob", csv.Rows[2]["Name"]);
                Assert.Equal("31", csv.Rows[1]["Age"]);
                Assert.Equal("Age", csv.Rows[0][1]);
            }
        }

        [Fact]
        public void QuotedCellsKeepCommasEscapedQuotesAndLineBreaks()
        {
            using (var folder = new TempFolder())
            {
                // In the last row the outer quote pair delimits the cell and each doubled quote
                // inside becomes one quote, so the cell reads as x wrapped in quotes.
                CsvFile csv = Read("A,B\n\"x, y\",\"say \"\"hi\"\"\"\n\"one\ntwo\",z\n\"a \"\"b, c\"\" d\",x\n\"\"\"x\"\"\",3\n", folder);

                Assert.Equal(5, csv.Rows.Count);
                Assert.Equal("x, y", csv.Rows[1]["A"]);
                Assert.Equal("say \"hi\"", csv.Rows[1]["B"]);
                // A line break inside quotes is read back as Environment.NewLine, even though the
                // file itself uses \n.
                Assert.Equal("one" + Environment.NewLine + "two", csv.Rows[2]["A"]);
                Assert.Equal("z", csv.Rows[2]["B"]);
                Assert.Equal(new[] { "a \"b, c\" d", "x" }, new[] { csv.Rows[3]["A"], csv.Rows[3]["B"] });
                Assert.Equal(new[] { "\"x\"", "3" }, new[] { csv.Rows[4]["A"], csv.Rows[4]["B"] });
            }
        }

        [Fact]
        public void MissingFieldFollowsTheFilesAction()
        {
            using (var folder = new TempFolder())
            {
                CsvFile csv = Read("A,B\n1\n", folder);

                // Row 1 holds one field, so column B throws under the action the file starts with.
                // The same lookup then changes its result as the action changes, so the action is
                // applied when a cell is read.
                Assert.Throws<FormatException>(() => csv.Rows[1]["B"]);
                csv.MissingFieldAction = MissingFieldAction.ReplaceByEmpty;
                Assert.Equal(string.Empty, csv.Rows[1]["B"]);
                csv.MissingFieldAction = MissingFieldAction.ReplaceByNull;
                Assert.Null(csv.Rows[1]["B"]);
            }
        }
    }
}
