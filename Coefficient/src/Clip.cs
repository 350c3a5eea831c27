using System;
using System.Windows.Forms;

/// <summary>
/// Bindings for cut, copy, and paste operations.
/// </summary>
public static class Clip
{
  /// <summary>
  /// Puts a serializable object into the clipboard.
  /// </summary>
  /// <param name="obj">Object to put into the clipboard.</param>
  public static void ToClipboard(this object obj)
  {
    // The format is named after the object's full type name, so FromClipboard<T> with the same
    // type looks up the same entry.
    DataFormats.Format format = DataFormats.GetFormat(obj.GetType().FullName);
    IDataObject dataobj = new DataObject();
    dataobj.SetData(format.Name, true, obj);
    // false: the data is not kept on the clipboard after the application exits.
    Clipboard.SetDataObject(dataobj, false);
  }

  /// <summary>
  /// Attempts to retrieve a serializable item from the clipboard.
  /// </summary>
  /// <typeparam name="T">Type of item to retrieve.</typeparam>
  /// <returns>Requested object.</returns>
  public static T FromClipboard<T>()
  {
    DataFormats.Format format = DataFormats.GetFormat(typeof(T).FullName);
    IDataObject data = Clipboard.GetDataObject();

    if (data.GetDataPresent(format.Name))
    {
      T value = (T)data.GetData(format.Name);
      if (value != null)
      {
        return value;
      }
    }

    // Reached when no entry of this type is present or it holds null.
    return default(T);
  }
}
