/*
 * Exercises the Coefficient.Jade extension methods on strings, numbers, sizes, rectangles,
 * streams, assemblies and the clipboard, pairing each input with the exact result expected.
 * Parsers are checked on both good and bad input, where they fall back to the default given, or to
 * 0 for a bad part of a number list. LongStream reports a length past the range of int. The
 * resource test reads a text file embedded in this test assembly.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Coefficient.Jade;
using Xunit;

namespace TrayScript.Tests.Coefficient
{
    /// <summary>
    /// Marked Serializable so an instance can go out through ToClipboard and come back through
    /// Clip.FromClipboard.
    /// </summary>
    [Serializable]
    public class ClipNote
    {
        public string Text;
    }

    public class ExtensionsTests
    {
        [Fact]
        public void StringHelpers()
        {
            // Shorten keeps three characters and appends the ellipsis. With the last flag set, a
            // tab becomes a space even when the text is short enough.
            Assert.Equal("abc...", "abcdef".Shorten(3, "...", false, false));
            Assert.Equal("a b", "a\tb".Shorten(10, "...", false, true));
            // A part that is not a number becomes 0 instead of failing the whole array. A
            // rectangle needs all four parts, otherwise the default comes back.
            Assert.Equal(new[] { 1, 0, 3 }, "1,x,3".ToIntArray());
            Assert.Equal(new Rectangle(1, 2, 3, 4), "1,2,3,4".ToRectangle(Rectangle.Empty));
            Assert.Equal(Rectangle.Empty, "1,2,3".ToRectangle(Rectangle.Empty));
            Assert.Equal("Name: tray", "Name: {0}".Modify("tray"));
            Assert.Equal("tray", "tray".ToBase64().FromBase64());
            // An unknown colour name gives White.
            Assert.Equal(Color.White, "no such colour".ToColor());
            Assert.True("tray".Available());
            Assert.False("  ".Available());
            // ToInt32 returns its second argument when the text does not parse.
            Assert.Equal(7, "7".ToInt32(0));
            Assert.Equal(5, "seven".ToInt32(5));
            Assert.Equal("b", "a=>b".After("=>"));
            // After splits at the first separator, while AfterLast splits at the last one.
            Assert.Equal("c", "a=>b=>c".AfterLast("=>"));
            Assert.Equal(Color.FromArgb(255, 128, 0).ToArgb(), "#FF8000".HexToColor().ToArgb());
        }

        [Fact]
        public void NumberSizeAndRectangleHelpers()
        {
            // Sizes below a megabyte are shown in KB with one decimal: 1536 / 1024 = 1.5. The true
            // argument adds a space before the unit, and small values stay in bytes.
            Assert.Equal("1.5KB", 1536.ToFriendlyFilesize());
            Assert.Equal("2 MB", (2L * 1024 * 1024).ToFriendlyFilesize(true));
            Assert.Equal("12bytes", 12.ToFriendlyFilesize());
            // EnsureBetween clamps to the given bounds from both above and below.
            Assert.Equal(10, 12.EnsureBetween(0, 10));
            Assert.Equal(0, (-3).EnsureBetween(0, 10));
            // Adds 10 to the width and -5 to the height: 100 + 10 = 110 and 50 - 5 = 45.
            Assert.Equal(new Size(110, 45), new Size(100, 50).Modify(10, -5));
            Assert.Equal("10,20,300,200", new Rectangle(10, 20, 300, 200).ToDelimitedString());
            // The points may come in either order, and the rectangle runs from the smaller corner
            // to the larger.
            Assert.Equal(new Rectangle(0, 0, 4, 4), RectangleExtensions.NormalizeRectangleFromPoints(new Point(4, 4), new Point(0, 0)));
        }

        /// <summary>
        /// Reports 3 &lt;&lt; 30 = 3221225472 bytes, past int.MaxValue, while holding only ten
        /// bytes.
        /// </summary>
        private class LongStream : MemoryStream
        {
            public LongStream(byte[] data) : base(data) { }

            public override long Length { get { return 3L << 30; } }
        }

        [Fact]
        public void StreamCopiesOnlyTheAskedLength()
        {
            var output = new MemoryStream();
            var input = new MemoryStream(Encoding.ASCII.GetBytes("0123456789"));
            // Copies six bytes, the last argument, from the start of the input, so the output
            // holds 012345.
            input.ToStream(output, 4, 6);
            Assert.Equal("012345", Encoding.ASCII.GetString(output.ToArray()));
            // The bytes after the length stay in the input for the next reader.
            Assert.Equal(6, input.Position);

            // A stream longer than an int can count is copied to its end.
            var whole = new MemoryStream();
            new LongStream(Encoding.ASCII.GetBytes("0123456789")).ToStream(whole);
            Assert.Equal("0123456789", Encoding.ASCII.GetString(whole.ToArray()));
        }

        [Fact]
        public void EmbeddedResourcesAreRead()
        {
            Assembly assembly = typeof(ExtensionsTests).Assembly;
            // The 13 characters of text plus the final \n make the 14 bytes read as a raw
            // resource.
            Assert.Equal("embedded text\n", assembly.GetEmbeddedDocumentString("TrayScript.Tests.Embedded.txt"));
            Assert.Equal(14, assembly.GetEmbeddedResource("TrayScript.Tests.Embedded.txt").Length);
            // The resource is text, not an image, so asking for an image throws
            // InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => assembly.GetEmbeddedImage("TrayScript.Tests.Embedded.txt"));
            // GetClasses with null lists classes of the assembly, this one among them.
            Assert.Contains(typeof(ExtensionsTests), assembly.GetClasses(null));

            using (var folder = new TempFolder())
            {
                // The target starts at 200 characters, longer than the resource, so the check
                // below shows the old content is replaced with no tail left over.
                File.WriteAllText(folder.File("out.txt"), new string('x', 200));
                assembly.ExtractEmbeddedResource("TrayScript.Tests.Embedded.txt", folder.File("out.txt"));
                Assert.Equal("embedded text\n", File.ReadAllText(folder.File("out.txt")));
            }
        }

        [Fact]
        public void ValidationHelpers()
        {
            Assert.True("-12.5".IsNumeric());
            Assert.False("12a".IsNumeric());
            // Length 3 is inside 1..3 while length 4 is past it. Null passes only when both flags
            // are set, and an empty string fails with only the first flag set.
            Assert.True("abc".ValidateField(false, false, 1, 3));
            Assert.False("".ValidateField(true, false, 0, 3));
            Assert.False(((string)null).ValidateField(false, true, 0, 3));
            Assert.True(((string)null).ValidateField(true, true, 1, 3));
            Assert.False("abcd".ValidateField(false, false, 1, 3));
            // A zero width means no area. ValidateRectangle turns the size -2 by 0 into 1 by 1.
            Assert.False(new Rectangle(0, 0, 0, 5).HasArea());
            Assert.Equal(new Rectangle(0, 0, 1, 1), new Rectangle(0, 0, -2, 0).ValidateRectangle());
        }

        [Fact]
        public void ClipboardHoldsASerializableObject()
        {
            new ClipNote { Text = "copied" }.ToClipboard();
            Assert.Equal("copied", Clip.FromClipboard<ClipNote>().Text);
        }
    }
}
