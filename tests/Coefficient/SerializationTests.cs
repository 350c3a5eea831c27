/*
 * Tests SerializableObject and the Serialize helpers across XML, binary, compressed and encrypted
 * files. Binary data of an unexpected type must be refused, and a failed save must leave the old
 * file in place. TryLoad falls back to a new object, and colours and XmlTransformer elements must
 * read back the same across locales. Settings is the round-trip type and remembers its file name.
 * Unsaveable and Unmarked cannot be serialized, and Unexpected records in a static flag whether
 * deserialization ever built it. Failure messages appear as MessageBoxForm dialogs that
 * ModalDriver closes.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Xml;
using Coefficient.Jade;
using Xunit;

namespace TrayScript.Tests.Coefficient
{
    [Serializable]
    public class Settings : SerializableObject
    {
        public string Name = "default";
        public int Count;
        /// <summary>
        /// NonSerialized only affects binary formatting, so the XML round trip below still carries
        /// this colour, alpha included.
        /// </summary>
        [NonSerialized] public SerializableColor Colour = new SerializableColor(Color.Black);
    }

    /// <summary>
    /// A concrete list type, so Load and TryLoad can be called with a named type.
    /// </summary>
    public class SettingsList : SerializableList<Settings> { }

    [Serializable]
    public class Unsaveable : SerializableObject
    {
        /// <summary>
        /// A Windows Forms Timer is not serializable, so binary saving of this object fails.
        /// </summary>
        public object Part = new System.Windows.Forms.Timer();
    }

    [Serializable]
    public class Unexpected
    {
        /// <summary>
        /// Static, so it stays false unless a deserialization runs Done; it is read after the
        /// refused load.
        /// </summary>
        public static bool Created;

        [System.Runtime.Serialization.OnDeserialized]
        private void Done(System.Runtime.Serialization.StreamingContext context) { Created = true; }
    }

    public class SerializationTests
    {
        private class Unmarked { }

        [Fact]
        public void ObjectsSaveAndLoadAsXmlAndBinary()
        {
            using (var folder = new TempFolder())
            {
                // Alpha 40 must survive the XML round trip along with the colour channels.
                var settings = new Settings { Name = "tray", Count = 3, Colour = new SerializableColor(Color.FromArgb(40, 10, 20, 30)) };
                Assert.True(settings.Save(folder.File("settings.xml")));

                Settings loaded = SerializableObject.Load<Settings>(folder.File("settings.xml"));
                Assert.Equal("tray", loaded.Name);
                Assert.Equal(3, loaded.Count);
                Assert.Equal(Color.FromArgb(40, 10, 20, 30).ToArgb(), loaded.Colour.Color.ToArgb());

                Assert.True(settings.SaveBinary(folder.File("settings.bin")));
                Assert.Equal("tray", SerializableObject.TryLoadBinary<Settings>(folder.File("settings.bin")).Name);
                Assert.Equal(3, Serialize.DeserializeFromXmlString<Settings>(settings.SerializeToXmlString()).Count);
            }
        }

        [Fact]
        public void BinaryDataOfOtherTypesIsRefusedAndAFailedSaveKeepsTheFile()
        {
            // A message of another type is refused before any of it is created.
            Assert.Null(Serialize.DeserializeFromBinaryBase64<string[]>(Serialize.SerializeToBinaryBase64(new Unexpected())));
            Assert.False(Unexpected.Created);

            using (var folder = new TempFolder())
            {
                // Writes a good encrypted file first, so the failing save that follows has
                // something to keep.
                new Settings { Name = "kept" }.SaveBinaryEncrypted(folder.File("settings.bin"), SymmetricAlgorithmType.Rijndael, "pass");
                string message = null;
                // Unmarked is not serializable, so the save shows an error box instead of
                // throwing. The box text is captured before the box is closed.
                using (ModalDriver.WhenShown("MessageBoxForm", box => { message = ModalDriver.MessageText(box); box.Close(); }))
                    Serialize.SerializeToBinaryFileEncrypted(folder.File("settings.bin"), new Unmarked(), SymmetricAlgorithmType.Rijndael, "pass");

                Assert.StartsWith("Unable to serialize object:", message);
                // The file still holds the earlier Settings, so the failed save neither truncated
                // nor replaced it.
                Assert.Equal("kept", SerializableObject.LoadBinaryEncrypted<Settings>(folder.File("settings.bin"), SymmetricAlgorithmType.Rijndael, "pass").Name);

                new Settings { Name = "kept" }.SaveBinary(folder.File("settings.txt"));
                using (ModalDriver.WhenShown("MessageBoxForm", box => box.Close()))
                    Assert.False(new Unsaveable().SaveBinary(folder.File("settings.txt")));
                Assert.Equal("kept", SerializableObject.LoadBinary<Settings>(folder.File("settings.txt")).Name);
            }
        }

        [Fact]
        public void TryLoadGivesANewObjectForAMissingOrBrokenFile()
        {
            using (var folder = new TempFolder())
            {
                // A missing file gives a new Settings with field defaults that still remembers the
                // requested file name.
                Settings missing = SerializableObject.TryLoad<Settings>(folder.File("none.xml"));
                Assert.Equal("default", missing.Name);
                Assert.Equal(folder.File("none.xml"), missing.Filename);

                File.WriteAllText(folder.File("broken.xml"), "<Settings><Name>");
                // Truncated XML, and text read as binary, also fall back to a new object instead
                // of throwing.
                Assert.Equal("default", SerializableObject.TryLoad<Settings>(folder.File("broken.xml")).Name);
                Assert.Equal("default", SerializableObject.TryLoadBinary<Settings>(folder.File("broken.xml")).Name);
                Settings encrypted = SerializableObject.TryLoadBinaryEncrypted<Settings>(folder.File("none.bin"), SymmetricAlgorithmType.Rijndael, "pass");
                Assert.Equal(new[] { "default", folder.File("none.bin") }, new[] { encrypted.Name, encrypted.Filename });

                // Loads that find no object in the file give null.
                File.WriteAllBytes(folder.File("broken.gz"), Compress.GZipCompressBytes(System.Text.Encoding.UTF8.GetBytes("<Settings><Name>")));
                // The truncated XML is gzip-wrapped, so decompressing works but parsing fails.
                // Unlike TryLoad, this load gives null.
                Assert.Null(SerializableObject.LoadCompressedXml<Settings>(folder.File("broken.gz")));
                // The file holds a string rather than a Settings, so the typed load below gives
                // null.
                Serialize.SerializeToBinaryCompressedEncryptedFile(folder.File("text.bin"), "text", SymmetricAlgorithmType.Rijndael, "pass");
                Assert.Null(SerializableObject.LoadBinaryEncryptedCompressedFile<Settings>(folder.File("text.bin"), SymmetricAlgorithmType.Rijndael, "pass"));

                // The file name is kept, so Save writes the file that was asked for.
                missing.Count = 7;
                // Save with no argument writes to the remembered name, so the missing file now
                // exists with Count 7.
                Assert.True(missing.Save());
                Assert.Equal(7, SerializableObject.Load<Settings>(folder.File("none.xml")).Count);
            }
        }

        [Fact]
        public void ListsSaveAndTryLoad()
        {
            using (var folder = new TempFolder())
            {
                // A missing list file gives an empty list whose file name is kept for the Save
                // below.
                var list = SettingsList.TryLoad<SettingsList>(folder.File("list.xml"));
                Assert.Empty(list);
                list.Add(new Settings { Name = "a" });
                list.Add(new Settings { Name = "b" });
                Assert.True(list.Save());

                var loaded = SettingsList.Load<SettingsList>(folder.File("list.xml"));
                Assert.Equal(new[] { "a", "b" }, loaded.ConvertAll(s => s.Name));
            }
        }

        [Fact]
        public void ColoursWrittenAsTextReadBackTheSame()
        {
            // Transparent and a fully clear black check that alpha 0 survives both the name form
            // and the number form.
            foreach (Color colour in new[] { Color.Red, Color.Transparent, Color.FromArgb(128, 255, 0, 7), Color.FromArgb(0, 0, 0, 0) })
            {
                Assert.Equal(colour.ToArgb(), colour.ToDelimitedString(false).ToColor().ToArgb());
                Assert.Equal(colour.ToArgb(), colour.ToDelimitedString(true).ToColor().ToArgb());
            }

            Assert.Equal("Red", Color.Red.ToDelimitedString(true));
            // Numbers come as red, green, blue and then alpha, while true writes a known colour by
            // its name.
            Assert.Equal("255,0,0,255", Color.Red.ToDelimitedString(false));
        }

        [Fact]
        public void XmlTransformerWritesAndReadsElements()
        {
            var document = new XmlDocument();
            XmlElement root = document.CreateElement("root");
            document.AppendChild(root);

            XmlElement colour = XmlTransformer.AddElement(root, "colour", Color.FromArgb(100, 1, 2, 3));
            XmlElement rectangle = XmlTransformer.AddElement(root, "bounds", new Rectangle(1, 2, 30, 40));
            XmlElement number = XmlTransformer.AddElement(root, "count", 12);
            XmlElement flag = XmlTransformer.AddElement(root, "flag", true);

            Assert.Equal(Color.FromArgb(100, 1, 2, 3).ToArgb(), XmlTransformer.ReadElementColor(colour).ToArgb());
            Assert.Equal(new Rectangle(1, 2, 30, 40), XmlTransformer.ReadElementRectangle(rectangle));
            Assert.Equal(12, XmlTransformer.ReadElementInt32(number, 0));
            Assert.True(XmlTransformer.ReadElementBoolean(flag, false));
            // An element with no text gives the default, 5.
            Assert.Equal(5, XmlTransformer.ReadElementInt32(XmlTransformer.AddElement(root, "empty"), 5));

            // Written on one locale and read on another, a time and a number read back the same.
            var when = new DateTime(2026, 3, 4, 5, 6, 7, 890, DateTimeKind.Utc);
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            try
            {
                // Writing under German formatting, which uses a decimal comma, and reading under
                // US formatting shows that values are stored in a culture-independent form.
                Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
                XmlElement time = XmlTransformer.AddElement(root, "time", when);
                XmlElement half = XmlTransformer.AddElement(root, "half", 1.5f);
                Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
                DateTime read = XmlTransformer.ReadElementDateTime(time, DateTime.MinValue);
                Assert.Equal(when, read);
                // The UTC kind is kept, so the time is not read back as local time.
                Assert.Equal(DateTimeKind.Utc, read.Kind);
                Assert.Equal(1.5f, XmlTransformer.ReadElementFloat(half, 0));
            }
            finally
            {
                // Restores the thread's culture even when an assertion fails, so later tests on
                // this thread are unaffected.
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
