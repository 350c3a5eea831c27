/*
 * A List<string> with extra helpers: lookup with optional case sensitivity, joining, and static
 * builders that split text by a delimiter or into fixed-length chunks, plus a Clone that copies
 * into a new collection.
 */
using System;

using System.Collections.Generic;

namespace Coefficient.Jade {
public class StringCollection : List<string>, ICloneable { public StringCollection() {}
  public StringCollection(IEnumerable<string> copyFrom) {
    foreach(string item in copyFrom) {
      this.Add(item);
    }
  }
  
  // #################################################################

  public bool Contains(string item, bool caseSensitive) {
    if(caseSensitive) {
      foreach(string current in this) {
        if(current == item) {
          return true;
        }
      }
    }
    else {
      item = item.ToLower();
      foreach(string current in this) {
        if(current.ToLower() == item) {
          return true;
        }
      }
    }
    
    return false;
  }
  
  // #################################################################

  public string Join(string delimiter) {
    // The delimiter goes before every element except the first, so a, b, c with "," gives "a,b,c"
    // and an empty collection gives an empty string.
    System.Text.StringBuilder builder      = new System.Text.StringBuilder();
    bool                      flatBegining = true;

    foreach (string str in this) {
      if(!flatBegining) {
        builder.Append(delimiter);
      }

      builder.Append(str);
      flatBegining = false;
    }

    return builder.ToString();
  }
  
  // #################################################################

  /// <summary>
  /// Splits <paramref name="text"/> using <paramref name="delimiter"/> similarly to
  /// String.Split() but instead of returning a string[] array, a StringCollection is
  /// returned.
  /// </summary>
  public static StringCollection FromString(string text, char delimiter){
    // Empty parts are kept: "a,,b" gives a, an empty string and b, and empty text gives one empty
    // string.
    string[]         splitText = text.Split(new char[] {delimiter});
    StringCollection list      = new StringCollection();

    if (splitText != null) {
      foreach (string item in splitText) {
        list.Add(item);
      }
    }

    return list;
  }

  // #################################################################

  /// <summary>
  /// Works like FromString() but includes all the delimiter characters in the list as
  /// well alongside with the string parts. This is useful for parsing token streams
  /// e.g. in syntax highlighters.
  /// </summary>
  public static StringCollection FromStringInclusive(string text, char delimiter) {
    StringCollection list       = new StringCollection();
    char[]           charList   = text.ToCharArray();

    int partBeginning  = 0;
    int charCount      = charList.Length;
    int lastCharactrIx = charCount - 1;

    // Trace "a,b" with ',': 'a' is passed over, ',' adds "a" and ",", then the last character 'b'
    // adds "b". A trailing delimiter adds no empty part after it, and empty text yields an empty
    // list.
    for(int i = 0; i < charCount; i++) {
      char cur = charList[i];

      if(cur == delimiter) {
        list.Add(text.Substring(partBeginning, (i - partBeginning)));
        list.Add(delimiter.ToString());
        
        partBeginning = i + 1;
      }
      else if(i == lastCharactrIx) {
        list.Add(text.Substring(partBeginning));
      }
    }
    
    return list;
  }
  
  // #################################################################
  
  public static StringCollection FromStringCountSplit(string text, int splitCount) {
    // Cuts fixed-size pieces from the left, e.g. "abcde" by 2 gives ab, cd, e; null or empty text
    // gives an empty list, and splitCount must be positive for text to shrink.
    StringCollection retval = new StringCollection();

    while(text != null && text.Length > 0) {
      if(text.Length < splitCount) {
        splitCount = text.Length;
      }

      string current = text.Substring(0, splitCount);
      retval.Add(current);

      text = text.Remove(0, splitCount);
    }

    return retval;
  }

  // #################################################################

  public static StringCollection FromStringCountSplitRTL(string text, int splitCount) {
    StringCollection retval = new StringCollection();

    while(text != null && text.Length > 0) {
      if(text.Length < splitCount) {
        splitCount = text.Length;
      }
      
      // Cuts from the right end, so "abcde" by 2 gives de, bc, a: the short piece comes from the
      // left and is listed last.
      int startIndex = text.Length - splitCount;

      string current = text.Substring(startIndex, splitCount);
      retval.Add(current);
      
      text = text.Remove(startIndex, splitCount);
    }
    
    return retval;
  }
  
  // #################################################################

  #region Clonable interface members / implementation
  
  public object Clone() {
    // Copies the element references into a new collection; strings are immutable, so the two lists
    // are independent.
    StringCollection retVal = new StringCollection();
    
    foreach(string item in this) {
      retVal.Add(item);
    }
    
    return retVal;
  }
  
  #endregion

}
}
