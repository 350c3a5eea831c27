using System;
using System.Windows.Forms;

namespace Coefficient.Diamond
{
    public delegate void CustomButtonClickEventHandler(object sender, CustomButtonClickEventArgs e);

    /// <summary>
    /// Specifies common filters that could be used during regular 
    /// file open and save dialogs.
    /// </summary>
    [Flags]
    public enum CommonFilter
    {
        /// <summary>
        /// Each value is a single bit, so filters combine with |. 8192 is unused, and AllFiles is
        /// 2^30, the highest bit below the int sign bit.
        /// </summary>
        None = 0, SupportedImages = 1, TextFiles = 2, CommaSeparatedValues = 4, 
        WordDocuments = 8, Icons = 16, Executables = 32,
        BatchFiles = 64, LogFiles = 128, ZipArchives = 256, XmlFiles = 512, 
        MovieFiles = 1024, DynamicLinkLibaries = 2048, RarArchives = 4096,
        Zip7Archives = 16384, ConfigFiles = 32768, IniFiles = 65536, DatFiles = 131072, 
        WaveFiles = 262144, Mp3Files = 524288, AllFiles = 1073741824
    };
}
