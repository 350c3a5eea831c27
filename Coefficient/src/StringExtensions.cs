/*
 * Extension methods on string, plus a few on Color and object, that parse text into numbers,
 * colours, rectangles, enums and other structs, split, wrap and indent text, find the line around
 * a character index, and run simple wildcard and regex matches. The methods are static and
 * independent; the only shared state is one static Random used by RandomString and a static array
 * of reserved file-name fragments. Several build on one another: PatternMatch calls Like,
 * HexToColor checks IsHexColor, which calls MatchExpression, SplitEscaped calls Unescape,
 * FileHasReservedChars calls ContainsAny, and the To<T> overloads all funnel into the one that
 * takes an IFormatProvider. Many parsing helpers return a fallback such as 0, false, null, White
 * or a supplied default instead of throwing, but ToEnum<T> without a default and the Base64
 * decoder do throw.
 */
using System;
using Coefficient.Jade;

public static class StringExtensions {
    public static int[] ToIntArray(this string text) {
        return StringToIntArrayInternal(text, ',');
    }

    public static int[] ToIntArray(this string text, char delimiter) {
        return StringToIntArrayInternal(text, delimiter);
    }

    /// <summary>
    /// Splits on the delimiter and parses each piece with int.Parse in the current culture. A piece
    /// that fails to parse (empty, non-numeric or outside the int range) is left at 0, so the
    /// result has one entry per piece. Example: "4,x,,7" gives [4, 0, 0, 7]. A null text throws
    /// from Split.
    /// </summary>
    private static int[] StringToIntArrayInternal(string text, char delimiter) {
        string[] strings = text.Split(delimiter);
        int[] ints = new int[strings.Length];
        for (int i = 0; i <= strings.Length - 1; i++) {
            try {
                ints[i] = int.Parse(strings[i]);
            } catch {

            }
        }
        return ints;
    }

    /// <summary>
    /// Needs exactly four comma-separated integers, read as x, y, width and height. Any other
    /// count, any parse failure, or a null string (whose exception lands in the catch) returns
    /// defaultRectangle. Example: "10,20,300,40" gives a rectangle at (10,20) sized 300 by 40,
    /// while "10,20,300" returns the default.
    /// </summary>
    public static System.Drawing.Rectangle ToRectangle(this string rectangle, System.Drawing.Rectangle defaultRectangle) {
        try {
            string[] rects = rectangle.Split(',');
            if (rects != null && rects.Length == 4) {
                return new System.Drawing.Rectangle(int.Parse(rects[0]), int.Parse(rects[1]), int.Parse(rects[2]), int.Parse(rects[3]));
            }
        } catch {
        }
        return defaultRectangle;
    }

    public static System.Drawing.Color ToColor(this string textColor) {
        // Checked first, so "Transparent" in any casing maps to the system colour before the
        // numeric and name lookups run.
        if (textColor.ToLower() == "transparent") {
            return System.Drawing.Color.Transparent;
        }

        // The text form is red,green,blue,alpha, as ToDelimitedString writes it, but FromArgb
        // takes alpha first, hence the reordering below. Example: "255,128,0,200" gives A=200,
        // R=255, G=128, B=0. A component such as 300 fits \d{1,3} and FromArgb then throws
        // ArgumentException. The pattern is unanchored, so it also matches four numbers inside
        // longer text.
        System.Text.RegularExpressions.Regex matchNumericColor = new System.Text.RegularExpressions.Regex(@"\b(?<red>\d{1,3})\,(?<green>\d{1,3})\,(?<blue>\d{1,3}),(?<alpha>\d{1,3})\b");
        System.Text.RegularExpressions.Match result = matchNumericColor.Match(textColor);
        if (result.Success) {
            return System.Drawing.Color.FromArgb(int.Parse(result.Groups["alpha"].ToString()), int.Parse(result.Groups["red"].ToString()), int.Parse(result.Groups["green"].ToString()),
          int.Parse(result.Groups["blue"].ToString()));
        }

        // Color.FromName gives a colour with all four components zero for an unknown name, and
        // that case is turned into White. Example: "NoSuchColour" returns White, "Red" returns
        // Red.
        System.Drawing.Color actualColor = System.Drawing.Color.FromName(textColor);
        if ((actualColor.A == 0) & (actualColor.R == 0) & (actualColor.G == 0) & (actualColor.B == 0)) {
            return System.Drawing.Color.White;
        } else {
            return actualColor;
        }
    }

    /// <summary>
    /// The text that ToColor reads back as the same colour: the colour's name when preferName is
    /// set and it has one, else "red,green,blue,alpha".
    /// </summary>
    public static string ToDelimitedString(this System.Drawing.Color color, bool preferName) {
        // IsNamedColor is true for colours from FromName or the Color properties, not for FromArgb
        // values that happen to equal a named colour; those take the numeric form.
        if (preferName && color.IsNamedColor) {
            return color.Name;
        }
        return color.R + "," + color.G + "," + color.B + "," + color.A;
    }

    /// <summary>
    /// Accepts an optional leading '#' and one to six hex digits.
    /// </summary>
    public static bool IsHexColor(this string color) {
        // The lazy {1,6}? is pinned by ^ and $, so the whole string must still be the hex run:
        // "#12G" fails, "abc" passes.
        return MatchExpression(color, "^#?([a-f]|[A-F]|[0-9]){1,6}?$");
    }

    public static System.Drawing.Color HexToColor(this string color) {
        if (IsHexColor(color)) {
            // Removes every '#', not only a leading one; IsHexColor has already allowed at most
            // one.
            color = color.Replace("#", "");
            int[] vals = new int[3];
            
            // Chunks are written from the blue slot downward, so the first chunk returned becomes
            // blue, the next green and the next red; slots that get no chunk stay 0.
            int val = 2;
            // Break array splash into RTL array
            StringCollection strings = StringCollection.FromStringCountSplitRTL(color, 2);
            
            for (int i = 0; i <= strings.Count - 1; i++) {
                string split = strings[i];
                vals[val] = int.Parse(split, System.Globalization.NumberStyles.HexNumber);
                val += -1;
            }
            // FromArgb with three values gives full alpha of 255.
            return System.Drawing.Color.FromArgb(vals[0], vals[1], vals[2]);
        } else {
            // Color.Empty, not White as ToColor uses, marks text that is not hex; callers can test
            // IsEmpty.
            return System.Drawing.Color.Empty;
        }
    }

    public static string ToBase64(this string text) {
        // Null and empty both encode to an empty string, and FromBase64 decodes empty back to
        // empty, so the pair round-trips any text through UTF-8.
        if (text != null && text.Length > 0) {
            byte[] val = System.Text.Encoding.UTF8.GetBytes(text);
            return Convert.ToBase64String(val);
        } else {
            return string.Empty;
        }
    }

    public static string FromBase64(this string base64) {
        if (base64 != null && base64.Length > 0) {
            // Convert.FromBase64String throws FormatException for text that is not valid Base64;
            // it is not caught here.
            byte[] convert = Convert.FromBase64String(base64);
            return System.Text.Encoding.UTF8.GetString(convert);
        } else {
            return string.Empty;
        }

    }

    /// <summary>
    /// Wraps each input line separately at word boundaries, with wrapAt as the soft limit on
    /// characters per output line; a word longer than wrapAt is not split. Output lines end with
    /// Environment.NewLine and keep a trailing space after their last word. maxLines counts input
    /// lines read, not output lines produced; zero or less means no limit.
    /// </summary>
    public static string WordWrap(this string text, int wrapAt, string newLineChars, int maxLines) {

        if (wrapAt < 20)
            // really small wraps suck - make it reasonable at least
            wrapAt = 20;

        System.Text.StringBuilder sb = new System.Text.StringBuilder(255);
        if (text != null) {
            System.IO.StringReader reader = new System.IO.StringReader(text);
            string currentLine = reader.ReadLine();
            int lineCount = 0;

            while (currentLine != null) {
                string lineTruncated;
                bool skipOut = false;
                int curPos = 0;

                System.Text.StringBuilder singleLine = new System.Text.StringBuilder();

                while (!skipOut) {
                    // Reached when a line ends in a space or is empty: pending words are flushed
                    // here and singleLine is reset, so the flush after the loop adds nothing. An
                    // empty input line becomes an empty output line.
                    if (curPos >= currentLine.Length) {
                        skipOut = true;
                        sb.Append(singleLine);
                        sb.Append(Environment.NewLine);
                        singleLine = new System.Text.StringBuilder();
                        continue;
                    }

                    // Only the space character separates words; tabs stay inside words, and two
                    // spaces in a row produce an empty word that still adds a space.
                    int nextEndPos = currentLine.IndexOf(" ", curPos);
                    if (nextEndPos < 0) {
                        lineTruncated = currentLine.Substring(curPos);
                        skipOut = true;
                    } else {
                        lineTruncated = currentLine.Substring(curPos, nextEndPos - curPos);
                        curPos = nextEndPos + 1;
                    }

                    // carriage return needed
                    if (singleLine.Length + lineTruncated.Length > wrapAt) {
                        sb.Append(singleLine.ToString());
                        sb.Append(Environment.NewLine);
                        singleLine = new System.Text.StringBuilder();
                    }

                    singleLine.Append(lineTruncated);
                    singleLine.Append(" ");
                }

                // write out what's left
                if (singleLine.Length > 0) {
                    sb.Append(singleLine.ToString());
                    sb.Append(Environment.NewLine);
                }

                currentLine = reader.ReadLine();

                lineCount++;
                // Checked only after a whole input line has been emitted, so the output can hold
                // more than maxLines lines when lines wrap.
                if (maxLines > 0 && lineCount >= maxLines) {
                    break;
                }
            }
        }
        return sb.ToString();
    }

    /// <summary>
    /// Prefixes each line with inSetCount spaces and rejoins the lines with Environment.NewLine, so
    /// any \r\n, \r or \n in text becomes Environment.NewLine and a trailing break is dropped. With
    /// noFirstLineInSet the first line keeps no prefix. A null text throws from StringReader.
    /// </summary>
    public static string Indent(this string text, int inSetCount, bool noFirstLineInSet) {
        System.IO.StringReader reader = new System.IO.StringReader(text);
        System.Text.StringBuilder all = new System.Text.StringBuilder(256);
        string currentLine;
        int count = 0;

        string spacing = new string(' ', inSetCount);
        bool firstLine = true;


        currentLine = reader.ReadLine();
        while (currentLine != null) {
            count += 1;
            if (!firstLine) {
                all.Append(Environment.NewLine);
            }

            if (!(noFirstLineInSet & count == 1)) {
                all.Append(spacing);
            }
            all.Append(currentLine);

            currentLine = reader.ReadLine();

            firstLine = false;
        }
        return all.ToString();
    }

    /// <summary>
    /// Hard-splits every wrapAt characters regardless of words and ends every piece, the last one
    /// included, with newLineChars. Example: "abcdefg" with wrapAt 3 and "\n" gives
    /// "abc\ndef\ng\n".
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    public static string BreakTextExplicit(this string text, int wrapAt, string newLineChars) {
        string tLine = "";
        System.Text.StringBuilder output = new System.Text.StringBuilder();

        while (text.Length > wrapAt) {
            tLine = text.Substring(0, wrapAt);
            text = text.Substring(wrapAt);
            output.Append(tLine);
            output.Append(newLineChars);
        }
        output.Append(text);
        output.Append(newLineChars);
        return output.ToString();
    }

    /// <summary>
    /// Doubles every occurrence of character so that SplitEscaped can tell a literal from a
    /// separator; Unescape collapses the pairs again. Example with ',': "a,b" becomes "a,,b".
    /// </summary>
    public static string Escape(this string data, char character) {
        return data.Replace(character.ToString(), character.ToString() + character.ToString());
    }

    public static string Unescape(this string data, char character) {
        return data.Replace(character.ToString() + character.ToString(), character.ToString());
    }

    /// <summary>
    /// Splits on single occurrences of escapeCharacter, treats a doubled one as a literal, and
    /// unescapes each piece. intPos is where the current piece starts and intLen its length so far;
    /// setting intLen to -1 after a split offsets the +1 at the end of that pass. Example with ',':
    /// "a,,b,c" gives ["a,b", "c"], ",a" gives ["", "a"], and "a," gives ["a", ""]. Null or empty
    /// text gives an empty list.
    /// </summary>
    public static System.Collections.Generic.List<string> SplitEscaped(this string text, char escapeCharacter) {
        if (text == null || text.Length == 0) {
            return new System.Collections.Generic.List<string>();
        }

        char[] charArray = text.ToCharArray();
        int intMax = text.Length - 1;
        System.Collections.Generic.List<string> strings = new System.Collections.Generic.List<string>(16);

        int intLen = 0;
        int intPos = 0;

        for (int index = 0; index <= intMax; index++) {
            char character = charArray[index];

            if (character == escapeCharacter) {
                if (index != intMax) {
                    // A doubled separator: skip its second character and count both toward the
                    // piece, so Unescape later turns them into one.
                    if (charArray[index + 1] == escapeCharacter) {
                        index = index + 1;
                        intLen = intLen + 1;
                    } else {
                        string escaped = text.Substring(intPos, intLen);
                        strings.Add(Unescape(escaped, escapeCharacter));
                        intPos = index + 1;
                        intLen = -1;
                    }
                } else {
                    // A separator in the last position closes the current piece and adds an empty
                    // final piece.
                    string e2 = text.Substring(intPos, intLen);
                    strings.Add(Unescape(e2, escapeCharacter));
                    strings.Add("");
                }
            } else if (index == intMax) {
                // The last character is ordinary text and belongs to the piece, hence intLen + 1.
                string e3 = text.Substring(intPos, intLen + 1);
                strings.Add(Unescape(e3, escapeCharacter));
            }
            intLen = intLen + 1;
        }
        return strings;
    }

    /// <summary>
    /// Cuts to toCharCount characters and then appends ellipsis, so the result can be up to
    /// toCharCount plus the ellipsis length. The line-break and tab replacements run after the cut
    /// and do not change which characters are kept; only Environment.NewLine is matched, so other
    /// break forms stay. Null or empty text gives an empty string.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    public static string Shorten(this string text, int toCharCount, string ellipsis, bool cRlFToSpaces, bool tabsToSpaces) {
        string returnVal = string.Empty;
        if (text != null && text.Length > 0) {
            if (text.Length > toCharCount) {
                returnVal = text.Substring(0, toCharCount) + ellipsis;
            }else{
                returnVal = text;
            }
        }

        if (cRlFToSpaces) {
            returnVal = returnVal.Replace(Environment.NewLine, " ");
        }

        if (tabsToSpaces) {
            returnVal = returnVal.Replace("\t", " ");
        }

        return returnVal;
    }

    /// <summary>
    /// Anything that is not upper case goes through ToUpper, which leaves digits and symbols as
    /// they are; both conversions use the current culture. Example: "aBc1" gives "AbC1".
    /// </summary>
    public static string InvertCase(this string text) {
        char[] textChars = text.ToCharArray();
        int length = textChars.Length - 1;

        System.Text.StringBuilder newText = new System.Text.StringBuilder(text.Length);
        for (int i = 0; i <= length; i++) {
            char chr = textChars[i];
            if (char.IsUpper(chr)) {
                newText.Append(char.ToLower(chr));
            } else {
                newText.Append(char.ToUpper(chr));
            }
        }
        return newText.ToString();
    }

    /// <summary>
    /// Upper-cases the first character and every character that follows a non-letter-or-digit, and
    /// lower-cases the rest, so capitals inside words are lost. Example: "hELLO o'neil-x" gives
    /// "Hello O'Neil-X".
    /// </summary>
    public static string Capitalize(this string text) {
        char[] chars = text.ToCharArray();
        int count = text.Length - 1;
        for (int i = 0; i <= count; i++) {
            if (i == 0 || char.IsWhiteSpace(chars[i - 1]) || !char.IsLetterOrDigit(chars[i - 1])) {
                chars[i] = char.ToUpper(chars[i]);
            } else {
                chars[i] = char.ToLower(chars[i]);
            }
        }
        return new string(chars);
    }

    /// <summary>
    /// Adds a space before every upper-case character except the first, including runs of capitals
    /// and capitals that already follow a space. Example: "HTMLPage" gives "H T M L Page", and "A
    /// B" gives "A  B". Null and texts shorter than two characters come back unchanged.
    /// </summary>
    public static string SpaceAtCapitals(this string text) {
        if (text == null || text.Length < 2) {
            return text;
        }

        char[] chars = text.ToCharArray();
        int len = text.Length - 1;
        System.Text.StringBuilder output = new System.Text.StringBuilder(chars[0].ToString());

        for (int i = 1; i <= len; i++) {
            if (char.IsUpper(chars[i])) {
                output.Append(' ');
            }
            output.Append(chars[i]);
        }
        return output.ToString();
    }

    /// <summary>
    /// Returns empty instead of throwing when start is negative or past the last character, and
    /// shortens length to what remains. Example: "hello" with start 3 and length 10 gives "lo";
    /// with start 5 it gives "".
    /// </summary>
    public static string SafeSubstring(this string text, int start, int length) {
        if (text == null || start < 0 || start > text.Length - 1) {
            return string.Empty;
        }

        if (start + length > text.Length) {
            length = text.Length - start;
        }
        return text.Substring(start, length);
    }

    public static int CountOccurrences(this string text, char find) {
        int count = 0;
        char[] testChars = text.ToCharArray();
        int textLen = text.Length - 1;

        for (int i = 0; i <= textLen; i++) {
            if (testChars[i] == find) {
                count++;
            }
        }
        return count;
    }

    /// <summary>
    /// Collects the whitespace at the start of text; uptoIndex caps how many characters are taken,
    /// and -1 means no cap. Example: "\t\t  x" gives "\t\t  ", or "\t\t" with uptoIndex 2.
    /// </summary>
    public static string GetLeadingWhitespaces(this string text, int uptoIndex) {
        System.Text.StringBuilder white = new System.Text.StringBuilder();
        int count = 0;
        foreach (char c in text) {
            if (!char.IsWhiteSpace(c) || (uptoIndex != -1 && uptoIndex == count)) {
                break;
            }
            white.Append(c);
            count++;
        }
        return white.ToString();
    }

    /// <summary>
    /// Keeps digits and '.', plus '-' when allowMinus is set, wherever they occur, so the result
    /// need not be a valid number. Example: "-1.5 kg, 2" gives "1.52", or "-1.52" with allowMinus.
    /// </summary>
    public static string RemoveNonNumbers(this string text, bool allowMinus) {
        System.Text.StringBuilder newstring = new System.Text.StringBuilder();
        if (!allowMinus) {
            foreach (char c in text) {
                if (char.IsDigit(c) | c == '.') {
                    newstring.Append(c);
                }
            }

        } else {
            foreach (char c in text) {
                if (char.IsDigit(c) | c == '-' | c == '.') {
                    newstring.Append(c);
                }
            }
        }
        return newstring.ToString();
    }

    /// <summary>
    /// Keeps letters, digits and underscores; Unicode letters and digits count too. Example:
    /// "my-var 2" gives "myvar2".
    /// </summary>
    public static string RemoveNonVariable(this string text) {
        System.Text.StringBuilder newstring = new System.Text.StringBuilder();

        foreach (char c in text) {
            if (char.IsLetterOrDigit(c) | c == '_') {
                newstring.Append(c);
            }
        }
        return newstring.ToString();
    }

    public static string RemoveLineBreaks(this string text, string replaceWith) {
        System.Text.StringBuilder newString = new System.Text.StringBuilder(text);

        // \r\n is replaced first so a Windows line break becomes one replaceWith rather than two.
        newString.Replace("\r\n", replaceWith);
        newString.Replace("\r", replaceWith);
        newString.Replace("\n", replaceWith);

        return newString.ToString();
    }

    /// <summary>
    /// If upto is absent the whole text comes back, whereas After and AfterLast below return null
    /// in that case.
    /// </summary>
    public static string Upto(this string text, string upto) {
        int index = text.IndexOf(upto);
        if (index > -1) {
            return text.Substring(0, index);
        }
        return text;
    }

    public static string UptoLast(this string text, string upto) {
        int index = text.LastIndexOf(upto);
        if (index > -1) {
            return text.Substring(0, index);
        }
        return text;
    }

    /// <summary>
    /// Example: "key=val=x" with "=" gives "val=x" here, and "x" from AfterLast.
    /// </summary>
    public static string After(this string text, string after) {
        int index = text.IndexOf(after);
        if (index > -1) {
            return text.Substring(index + after.Length);

        }
        return null;
    }

    public static string AfterLast(this string text, string after) {
        int index = text.LastIndexOf(after);
        if (index > -1) {
            return text.Substring(index + after.Length);
        }
        return null;
    }

	/// <summary>
	/// A count of zero, a negative count, or one past the length returns the whole text rather than
	/// an empty or clipped string; null gives empty.
	/// </summary>
	public static string Left(this string text, int count) {
		if (text == null) {
			return string.Empty;
		}

        if (count <= text.Length && count > 0) {
            return text.Substring(0, count);
        }
        return text;
    }

	/// <summary>
	/// Example: "abcdef" with 2 gives "ef"; with 0 or 10 it gives the whole text.
	/// </summary>
	public static string Right(this string text, int count) {
		if (text == null) {
			return string.Empty;
		}

		if (count <= text.Length && count > 0) {
			int index = text.Length - count;
			if (index < 0)
				index = 0;
			return text.Substring(index);
		}
		return text;
    }

	/// <summary>
	/// A negative count returns text unchanged, even a null, because it is tested before the null
	/// check; a count beyond the length gives empty. Example: "abcdef" with 2 gives "cdef".
	/// </summary>
	public static string StripLeft(this string text, int count) {
		if (count < 0) {
			return text;
		}

		if (text == null) {
			return string.Empty;
		}

		if (count <= text.Length) {
			return text.Substring(count);
		}
		return string.Empty;
    }

	/// <summary>
	/// Example: "abcdef" with 2 gives "abcd"; with 6 or more it gives empty.
	/// </summary>
	public static string StripRight(this string text, int count) {
		if (count < 0) {
			return text;
		}

		if (text == null) {
			return string.Empty;
		}

		if (count <= text.Length) {
			return text.Substring(0, text.Length - count);
		}
        return string.Empty;
    }

    /// <summary>
    /// Returns no elements for null input, one element (the whole text) when separator is absent,
    /// and otherwise two: the text before the first separator and everything after it. Example:
    /// "a=b=c" with "=" gives ["a", "b=c"]. A separator at the very end gives an empty second
    /// element, because SafeSubstring returns empty for a start past the last character.
    /// </summary>
    public static string[] SplitAtFirst(this string text, string separator) {
        if (text == null || separator == null) {
            return new string[0];
        }

        int sepIndex = text.IndexOf(separator);
        if (sepIndex < 0) {
            return new string[] {
                text
            };
        }
        return new string[] {
            text.SafeSubstring(0, sepIndex),
            text.SafeSubstring(sepIndex + separator.Length, text.Length - (sepIndex + separator.Length))
        };
    }

    /// <summary>
    /// StringReader accepts \r\n, \r and \n as breaks and reports no empty line after a trailing
    /// break, so "a\nb\n" gives two lines. Null text throws.
    /// </summary>
    public static System.Collections.Generic.List<string> SplitLines(this string text) {
        System.IO.StringReader reader = new System.IO.StringReader(text);
        System.Collections.Generic.List<string> lines = new System.Collections.Generic.List<string>();

        string line = reader.ReadLine();
        while ((line != null)) {
            lines.Add(line);
            line = reader.ReadLine();
        }
        return lines;
    }

    /// <summary>
    /// Counts '\n' from index back to the start, including the character at index itself, so the
    /// result is a zero-based line number. Example: in "a\nb", index 2 gives 1, and index 1 (the
    /// '\n') also gives 1. index must lie inside the text.
    /// </summary>
    public static int LineNumberAtIndex(this string text, int index) {
        char[] chars = text.ToCharArray();
        int lineCount = 0;

        // *** count line feeds up to the index
        for (int pos = index; pos >= 0; pos--) {
            char c = chars[pos];
            if (c == '\n') {
                lineCount = lineCount + 1;
            }
        }

        return lineCount;
    }

    /// <summary>
    /// Walks back from index - 1 to the previous '\n' and forward from index to the next one, so
    /// the returned line excludes both line feeds. Example: "ab\r\ncd" with index 1 gives "ab",
    /// with index 4 gives "cd".
    /// </summary>
    public static string LineExtract(this string text, int index) {
        char[] chars = text.ToCharArray();

        System.Text.StringBuilder sb = new System.Text.StringBuilder();

        // *** get start of line
        int pos;
        char c;
        for (pos = index - 1; pos >= 0; pos--) {
            c = chars[pos];

            // *** break at line feed
            if (c == '\n') {
                break;
            }

            // Inserting at position 0 keeps the characters in text order while the scan runs
            // backwards.
            sb.Insert(0, c);
        }

        bool lastWasCarriageReturn = false;

        // *** get end of line
        for (int charIndex = index; charIndex <= text.Length - 1; charIndex++) {
            char c2 = chars[charIndex];

            if (c2 == '\n') {
                break;
            }

            if (c2 == '\r') {
                lastWasCarriageReturn = true;
                sb.Append(c2);
            } else {
                lastWasCarriageReturn = false;
                sb.Append(c2);
            }
        }

        // *** Lose Carriage Return
        if (lastWasCarriageReturn) {
            return sb.ToString(0, sb.Length - 1);
        } else {
            return sb.ToString();
        }
    }

    /// <summary>
    /// Start and End are inclusive indexes of a line within the text, and Length is its character
    /// count without line breaks; only LineBounds sets memberLength.
    /// </summary>
    public class LineBoundsPoint {
        public int Start;
        public int End;
        internal int memberLength;
        public int Length {
            get { return memberLength; }
        }
    }

    /// <summary>
    /// Start is just after the previous '\n', or 0. The forward scan stops at the next '\n' and
    /// puts End on the last character before the break, stepping over a '\r' of a \r\n break.
    /// Example: "ab\r\ncd" with index 0 gives Start 0, End 1, Length 2; with index 4 it gives Start
    /// 4, End 5, Length 2. For an empty line End is Start - 1 and Length 0; with index equal to the
    /// text length End stays at index and Length is 0.
    /// </summary>
    public static LineBoundsPoint LineBounds(this string text, int index) {
        char[] chars = text.ToCharArray();

        LineBoundsPoint returnVal = new LineBoundsPoint();
        returnVal.End = index;
        returnVal.Start = 0;

        int pos;
        int charIndex;
        char c;
        for (pos = index - 1; pos >= 0; pos--) {
            c = chars[pos];

            // *** break at line feed
            if (c == '\n') {
                returnVal.Start = pos + 1;
                break;
            }
        }

        bool findFirstCarriageReturn = false;
        int max = text.Length - 1;
        for (charIndex = index; charIndex <= max; charIndex++) {
            char c2 = chars[charIndex];

            if (c2 == '\n') {
                // Line Breaks can be \r\n or \n
                // if the line break was \r\n 
                // we need to chop off the ending \n

                if (findFirstCarriageReturn) {
                    // For \r\n the '\r' sits at charIndex - 1, so the line ends one place further
                    // back and its length leaves out both break characters.
                    returnVal.End = charIndex - 2;

                    returnVal.memberLength = charIndex - 1 - returnVal.Start;
                    break;
                }

                returnVal.End = charIndex - 1;
                returnVal.memberLength = charIndex - returnVal.Start;
                break;
            }

            // always keep checking
            if (c2 == '\r') {
                findFirstCarriageReturn = true;
            } else {
                findFirstCarriageReturn = false;
            }

            // Always check, just incase
            if (charIndex == max) {
                returnVal.End = max;
                returnVal.memberLength = max + 1 - returnVal.Start;
            }
        }
        return returnVal;
    }

    /// <summary>
    /// Each Substring is guarded, so an out-of-range part becomes empty instead of throwing.
    /// Example: "hello" with at 1, length 3 and "X" gives "hXo"; with at 3 and length 10 it gives
    /// "helX".
    /// </summary>
    public static string ReplaceAt(this string text, int at, int length, string replaceWith) {
        string start = string.Empty;
        try {
            start = text.Substring(0, at);
        } catch {
        }

        string end = string.Empty;
        try {
            end = text.Substring(at + length);
        } catch {
        }

        return start + replaceWith + end;
    }

    /// <summary>
    /// Only these four spellings of &lt;br&gt; become line breaks; forms such as &lt;br/&gt; fall
    /// to the regex and become a space. Every tag is replaced by one space, so
    /// "a&lt;b&gt;bold&lt;/b&gt;c" gives "a bold c".
    /// </summary>
    public static string StripHTMLTags(this string html, bool breakToNewLine) {
        if (breakToNewLine) {
            html = html.Replace("<br>", Environment.NewLine).Replace("<bR>", Environment.NewLine).Replace("<Br>", Environment.NewLine).Replace("<BR>", Environment.NewLine);
        }
        return System.Text.RegularExpressions.Regex.Replace(html, @"<[^>]*>", " ");

    }

    /// <summary>
    /// Puts append in front of every line and rejoins the lines with '\n' whatever the original
    /// breaks were, with no trailing line feed. Example: "x\r\ny" with "&gt; " gives "&gt; x\n&gt;
    /// y".
    /// </summary>
    public static string AppendLineByLine(this string text, string append) {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        System.IO.StringReader read = new System.IO.StringReader(text);
        string t = read.ReadLine();
        while ((t != null)) {
            sb.Append(append);
            sb.Append(t);
            t = read.ReadLine();
            if (t != null)
                sb.Append('\n');
        }
        return sb.ToString();
    }

    /// <summary>
    /// expression holds wildcard patterns separated by '|', and data matches if any one of them
    /// matches it as a whole under Like. Example: "Report.TXT" matches "*.txt|*.csv". Null or empty
    /// data or expression gives false.
    /// </summary>
    public static bool PatternMatch(this string data, string expression) {
        if (expression != null && data != null && expression.Length > 0 && data.Length > 0) {
            data = data.ToLower();
            string[] splitted = expression.Split('|');
            if (splitted != null) {
                foreach (string pattern in splitted) {
                    if (Like(data, pattern)) {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Empty text counts as all whitespace; null throws.
    /// </summary>
    public static bool IsAllWhitespaces(this string text) {
        foreach (char c in text) {
            if (!char.IsWhiteSpace(c)) {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Finds the first upper-case GUID in the text and returns its five groups rejoined with
    /// hyphens, so surrounding braces are dropped. The pattern is case-sensitive, so a lower-case
    /// GUID gives null.
    /// </summary>
    public static string ValidateRegistryFormatGuid(this string guid) {
        System.Text.RegularExpressions.Regex matchGuid = new System.Text.RegularExpressions.Regex(@"\b(?<p1>[A-F0-9]{8})-(?<p2>[A-F0-9]{4})-(?<p3>[A-F0-9]{4})-(?<p4>[A-F0-9]{4})-(?<p5>[A-F0-9]{12})\b");
        System.Text.RegularExpressions.Match result = matchGuid.Match(guid);
        if (result.Success) {
            return result.Groups["p1"].ToString() + "-" + result.Groups["p2"].ToString() + "-" + result.Groups["p3"].ToString() + "-" + result.Groups["p4"].ToString() + "-" + result.Groups["p5"].ToString();
        }
        return null;
    }

    public static int CountWords(this string text) {
        if (text == null) {
            return 0;
        }

        // Only spaces and tabs separate words, so "a\nb" counts as one. Empty pieces from repeated
        // separators are skipped, as is any piece that is a single punctuation character. Example:
        // "Hello , world  !" gives 2.
        string[] split = text.Split('\t', ' ');
        if (split == null) {
            return 0;
        }

        int count = 0;
        foreach (string s in split) {
            if (s != null && s.Length > 0) {
                if (s.Length == 1 && char.IsPunctuation(Convert.ToChar(s))) {
                    continue;
                }
                count = count + 1;
            }
        }
        return count;
    }

    /// <summary>
    /// Peek returns -1 only at the end, so empty text gives 0 and a trailing break adds no line:
    /// "a\nb\n" gives 2.
    /// </summary>
    public static int CountLines(this string text) {
        if (text == null) {
            return 0;
        }

        int count = 0;
        System.IO.StringReader reader = new System.IO.StringReader(text);
        while (reader.Peek() > -1) {
            reader.ReadLine();
            count = count + 1;
        }

        reader.Dispose();
        return count;
    }

    /// <summary>
    /// Shared across calls, so each call continues one sequence instead of seeding a new generator.
    /// </summary>
    private static System.Random random = new System.Random();
    /// <summary>
    /// Picks length characters uniformly, with repeats, from pickCharacters; Next's upper bound is
    /// exclusive, so every index from 0 to Length - 1 can come up. Example: "01" with length 4
    /// might give "0110".
    /// </summary>
    public static string RandomString(this string pickCharacters, int length) {
        System.Text.StringBuilder output = new System.Text.StringBuilder();
        for (int i = 0; i < length; i++) {
            output.Append(pickCharacters[random.Next(0, pickCharacters.Length)]);
        }

        return output.ToString();
    }

    /// <summary>
    /// Splits on delimiter except inside a run opened and closed by escape, the way quoted fields
    /// work. A delimiter is appended to a copy of the text so the last field is emitted by the same
    /// branch as the others. Example with ',' and '"' and removeEscape: a,"b,c",d gives [a, b,c,
    /// d]. An unclosed escape leaves the appended delimiter inside it, so everything after the last
    /// split is dropped: a,"b gives only [a].
    /// </summary>
    public static System.Collections.Generic.List<string> ContextSensitiveSplit(this string text, char delimiter, char escape, bool trim, bool removeEscape) {
        System.Collections.Generic.List<string> output = new System.Collections.Generic.List<string>();
        char[] all = (text + delimiter.ToString()).ToCharArray();
        int max = all.Length;
        bool inEscape = false;
        int start = 0;

        for (int i = 0; i < max; i++) {
            char c = all[i];

            // maintain state
            if (c == delimiter && !inEscape) {
                // do the substring
                string tmp = text.Substring(start, i - start);

                if (trim) {
                    tmp = tmp.Trim();
                }

                if (removeEscape) {
                    // Trim(escape) removes escape characters only at the ends of the field; any in
                    // the middle stay.
                    tmp = tmp.Trim(escape);
                }

                output.Add(tmp);

                start = i + 1;
            } else if (c == escape) {
                inEscape = !inEscape;
            }
        }

        return output;
    }

    /// <summary>
    /// Doubles single quotes, as SQL string literals require.
    /// </summary>
    public static string SqlEscape(this string text) {
        return text.Replace("'", "''");
    }

    public static bool IsNullOrEmpty(this string text) {
        return string.IsNullOrEmpty(text);
    }

    /// <summary>
    /// Whitespace-only text counts as unavailable, the same answer HasContent gives. The overload
    /// is chosen by static type: a string held in an object variable goes to the object overload,
    /// where "" counts as available.
    /// </summary>
    public static bool Available(this string text) {
        return !string.IsNullOrWhiteSpace(text);
    }

    public static bool Available(this object obj) {
        return obj != null;
    }

    /// <summary>
    /// The Tag of a control, menu item or any other object with a Tag property; null otherwise.
    /// </summary>
    public static object GetTag(this object obj) {
        // The property is looked up by reflection on the runtime type; a null obj throws from
        // GetType.
        var tag = obj.GetType().GetProperty("Tag");
        return tag == null ? null : tag.GetValue(obj, null);
    }

    public static bool Unavailable(this string text) {
        return string.IsNullOrWhiteSpace(text);
    }

    public static bool Unavailable(this object obj) {
        return obj == null;
    }

    /// <summary>
    /// Replacements run in the order of replace, so a later character is also replaced inside text
    /// inserted for an earlier one. Example: "ab" with replaceWith "xy" and chars 'a', 'x' gives
    /// "xyb" and then "xyyb".
    /// </summary>
    public static string ReplaceChars(this string text, string replaceWith, params char[] replace) {
        foreach (char c in replace) {
            text = text.Replace(c.ToString(), replaceWith);
        }

        return text;
    }

    /// <summary>
    /// Example: "a-b_c" with '-' and '_' gives "abc".
    /// </summary>
    public static string RemoveChars(this string text, params char[] remove) {
        System.Text.StringBuilder buildResult = new System.Text.StringBuilder();
        System.Collections.Generic.List<char> removeVars = new System.Collections.Generic.List<char>(remove);

        foreach (char c in text) {
            if (!removeVars.Contains(c)) {
                buildResult.Append(c);
            }
        }
        return buildResult.ToString();
    }

    /// <summary>
    /// Case-insensitive mode upper-cases both sides with the current culture before the ordinal
    /// Contains. An empty term matches any text.
    /// </summary>
    public static bool ContainsAny(this string text, System.Collections.Generic.IEnumerable<string> terms, bool caseSensitive) {
        if (!caseSensitive) {
            text = text.ToUpper();
        }
        foreach (string term in terms) {
            if (caseSensitive) {
                if (text.Contains(term)) {
                    return true;
                }
            } else {
                if (text.Contains(term.ToUpper())) {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Fragments that make a name invalid for a file. '/' and '\' are included, so a full path with
    /// directories reports true, and ".." catches parent references.
    /// </summary>
    private static string[] reservedChars = new string[] { "<", ">", "|", "\"", @"\", "/", "?", "*", "$", ":", ".." };

    public static bool FileHasReservedChars(this string file) {
        return file.ContainsAny(reservedChars, false);
    }

    /// <summary>
    /// Needs a scheme of word characters, possibly empty, followed by "://". Multiline lets ^ and $
    /// match at each line, so text with one such line among others passes.
    /// </summary>
    public static bool IsWebAddress(this string text) {
        return System.Text.RegularExpressions.Regex.IsMatch(text, @"^(?:\w*)\://(?:.*)$", System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Multiline | System.Text.RegularExpressions.RegexOptions.IgnorePatternWhitespace);
    }

    /// <summary>
    /// The delimiter must occur exactly once; none or more than once, as in "a=b=c", gives a pair
    /// with null key and value, as does whitespace-only input. Either side may be empty: "=b" gives
    /// ("", "b").
    /// </summary>
    public static System.Collections.Generic.KeyValuePair<string, string> SplitKeyValuePair(this string input, char delimiter) {
        if (input.Available() && input.IndexOf(delimiter) >= 0) {
            string[] split = input.Split(delimiter);
            if (split.Length == 2) {
                return new System.Collections.Generic.KeyValuePair<string, string>(split[0], split[1]);
            }
        }
        return new System.Collections.Generic.KeyValuePair<string, string>(null, null);
    }

    /// <summary>
    /// Same as QFormat: string.Format with the current culture; a placeholder index beyond args
    /// throws FormatException.
    /// </summary>
    public static string Modify(this string format, params object[] args) {
        return string.Format(format, args);
    }

    public static string QFormat(this string format, params object[] args) {
        return string.Format(format, args);
    }

    /// <summary>
    /// Uses the current culture; null or unparsable text gives 0, which looks the same as a parsed
    /// "0", so the overload with a default is needed to tell them apart.
    /// </summary>
    public static int ToInt32(this string text) {
        int value;
        if (int.TryParse(text, out value)) {
            return value;
        }
        return 0;
    }

    public static int ToInt32(this string text, int defaultValue) {
        int value;
        if (int.TryParse(text, out value)) {
            return value;
        }
        return defaultValue;
    }

    /// <summary>
    /// Parsing follows the current culture's decimal separator, unlike the To&lt;T&gt; overloads,
    /// which use the invariant culture.
    /// </summary>
    public static float ToFloat(this string text) {
        float value;
        if (float.TryParse(text, out value)) {
            return value;
        }
        return 0;
    }

    public static float ToFloat(this string text, float defaultValue) {
        float value;
        if (float.TryParse(text, out value)) {
            return value;
        }
        return defaultValue;
    }

    public static double ToDouble(this string text) {
        double value;
        if (double.TryParse(text, out value)) {
            return value;
        }
        return 0;
    }

    public static double ToDouble(this string text, double defaultValue) {
        double value;
        if (double.TryParse(text, out value)) {
            return value;
        }
        return defaultValue;
    }

    /// <summary>
    /// The shortcut list is case-sensitive, while bool.TryParse accepts "true" and "false" in any
    /// case. So "True" gives true, while "Yes", "no" and "0" all end as false.
    /// </summary>
    public static bool ToBool(this string text) {
        if (text != null) {
            if ((text == "1") || (text == "true") || (text == "yes") || (text == "y")) {
                return true;
            }
        }

        bool value;
        if (bool.TryParse(text, out value)) {
            return value;
        }
        return false;
    }
    /// <summary>
    /// Anything not recognised, including "no" and "0", returns defaultValue instead of false; only
    /// text bool.TryParse reads as false gives false.
    /// </summary>
    public static bool ToBool(this string text, bool defaultValue) {
        if (text != null) {
            if ((text == "1") || (text == "true") || (text == "yes") || (text == "y")) {
                return true;
            }
        }

        bool value;
        if (bool.TryParse(text, out value)) {
            return value;
        }
        return defaultValue;
    }

    /// <summary>
    /// Compiles expression on every call and returns the named group of the first match, or null
    /// when nothing matches.
    /// </summary>
    public static string SingleEvaluation(this string evaluate, string expression, string group) {
        System.Text.RegularExpressions.Regex exp = new System.Text.RegularExpressions.Regex(expression);
        System.Text.RegularExpressions.Match match = exp.Match(evaluate);
        if (match.Success) {
            try {
                return match.Groups[group].ToString();
            } catch {
            }
        }
        return null;
    }

    /// <summary>
    /// Unanchored unless expression has ^ or $, so a match anywhere counts. An invalid pattern
    /// throws ArgumentException from the Regex constructor.
    /// </summary>
    public static bool MatchExpression(this string evaluate, string expression) {
        System.Text.RegularExpressions.Regex exp = new System.Text.RegularExpressions.Regex(expression);
        System.Text.RegularExpressions.Match match = exp.Match(evaluate);
        return match.Success;
    }

    public static bool Like(this string text, string pattern) {
        return Like(text, pattern, System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Multiline);
    }

    /// <summary>
    /// Regex.Escape turns * and ? into \* and \?, which are then swapped for .* and ., so every
    /// other character stays literal. Example: "*.tx?" becomes ^.*\.tx.$. With Multiline, ^ and $
    /// also match at line breaks, so multi-line text passes if any one line matches the whole
    /// pattern.
    /// </summary>
    public static bool Like(this string text, string pattern, System.Text.RegularExpressions.RegexOptions options) {
        // Turn the pattern into regex pattern, and match the whole string with ^$
        string regexPattern = "^" + System.Text.RegularExpressions.Regex.Escape(pattern)
                                        .Replace("\\*", ".*")
                                        .Replace("\\?", ".")
        + "$";
        return System.Text.RegularExpressions.Regex.Match(text, regexPattern, options).Success;
    }

    /// <summary>
    /// Case-insensitive; numeric text such as "2" is accepted too, and unknown names or null throw.
    /// </summary>
    public static T ToEnum<T>(this string value) {
        return (T)System.Enum.Parse(typeof(T), value, true);
    }

    /// <summary>
    /// Only ArgumentException is caught, which covers unknown names; a number too large for the
    /// enum's underlying type raises OverflowException, which passes through.
    /// </summary>
    public static T ToEnum<T>(this string value, T defaultValue) {
        if (string.IsNullOrEmpty(value)) {
            return defaultValue;
        }
        try {
            return (T)System.Enum.Parse(typeof(T), value, true);
        } catch (System.ArgumentException) {
            return defaultValue;
        }
    }

    /// <summary>
    /// Removes one leading copy of text only: "aab" with "a" gives "ab". StartsWith with a string
    /// argument compares using the current culture.
    /// </summary>
    public static string TrimStart(this string value, string text) {
        if (value.StartsWith(text)) {
            return value.Substring(text.Length);
        }
        return value;
    }

    /// <summary>
    /// Example: "report.txt" with ".txt" gives "report".
    /// </summary>
    public static string TrimEnd(this string value, string text) {
        if (value.EndsWith(text)) {
            return value.Substring(0, value.Length - text.Length);
        }
        return value;
    }

    public static bool HasContent(this string input) {
        return !string.IsNullOrEmpty((input ?? "").Trim());
    }

    /// <summary>
    /// Parses with the invariant culture and returns null instead of throwing for empty or
    /// unparsable text.
    /// </summary>
    public static T? To<T>(this string input) where T : struct {
        return To<T>(input, System.Globalization.CultureInfo.InvariantCulture);
    }

    public static T? ToWithCurrentCulture<T>(this string input) where T : struct {
        return To<T>(input, System.Globalization.CultureInfo.CurrentCulture);
    }

    /// <summary>
    /// Example: "abc" with default 5 gives 5, and "12" gives 12.
    /// </summary>
    public static T To<T>(this string input, T defaultValue) where T : struct {
        T? result = To<T>(input, System.Globalization.CultureInfo.InvariantCulture);
        if (!result.HasValue) {
            return defaultValue;
        }
        return result.Value;
    }

    /// <summary>
    /// Tests T against each supported type in turn and parses with that type's TryParse; the
    /// (T)(object) casts let a concrete value come back as the generic T. Numeric types use
    /// NumberStyles.Any, so group separators, currency symbols, exponents and parentheses are
    /// accepted: with the invariant culture "1,234" gives 1234 for int and "(5)" gives -5.
    /// </summary>
    public static T? To<T>(this string input, System.IFormatProvider format) where T : struct {
        if (string.IsNullOrEmpty(input)) {
            return default(T?);
        }
        var type = typeof(T);

        int iVal;
        if (type == typeof(int)) {
            if (int.TryParse(input, System.Globalization.NumberStyles.Any, format, out iVal)) {
                return (T)(object)iVal;
            }
            return default(T?);
        }

        bool bVal;
        if (type == typeof(bool)) {
            if (bool.TryParse(input, out bVal)) {
                return (T)(object)bVal;
            }

            // After the standard parse fails, a fixed list of tokens is tried regardless of case,
            // so "x", "yes" and "t" give true and "n" and "0" give false; anything else gives
            // null.
            switch (input.ToUpper()) {
                case "Y":
                case "X":
                case "1":
                case "TRUE":
                case "YES":
                case "T":
                    return (T)(object)true;
                case "NO":
                case "N":
                case "FALSE":
                case "F":
                case "0":
                    return (T)(object)false;
            }
            return default(T?);
        }

        float fVal;
        if (type == typeof(float)) {
            if (float.TryParse(input, System.Globalization.NumberStyles.Any, format, out fVal)) {
                return (T)(object)fVal;
            }
            return default(T?);
        }

        double dVal;
        if (type == typeof(double)) {
            if (double.TryParse(input, System.Globalization.NumberStyles.Any, format, out dVal)) {
                return (T)(object)dVal;
            }
            return default(T?);
        }

        byte bval;
        if (type == typeof(byte)) {
            if (byte.TryParse(input, System.Globalization.NumberStyles.Any, format, out bval)) {
                return (T)(object)bval;
            }
            return default(T?);
        }

        // Unlike the other branches, an unknown name throws here instead of giving null, because
        // ToEnum<T> without a default does not catch.
        if (type.IsEnum) {
            return input.ToEnum<T>();
        }

        System.DateTime dtVal;
        if (type == typeof(System.DateTime)) {
            // AssumeLocal treats a time without zone information as local time.
            if (System.DateTime.TryParse(input, format, System.Globalization.DateTimeStyles.AssumeLocal, out dtVal)) {
				return (T)(object)dtVal;
            }
            return default(T?);
        }

        long lval;
        if (type == typeof(long)) {
            if (long.TryParse(input, System.Globalization.NumberStyles.Any, format, out lval)) {
                return (T)(object)lval;
            }
            return default(T?);
        }

        short sval;
        if (type == typeof(short)) {
            if (short.TryParse(input, System.Globalization.NumberStyles.Any, format, out sval)) {
                return (T)(object)sval;
            }
            return default(T?);
        }

        decimal cval;
        if (type == typeof(decimal)) {
            if (decimal.TryParse(input, System.Globalization.NumberStyles.Any, format, out cval)) {
                return (T)(object)cval;
            }
            return default(T?);
        }

        uint uival;
        if (type == typeof(uint)) {
            if (uint.TryParse(input, System.Globalization.NumberStyles.Any, format, out uival)) {
                return (T)(object)uival;
            }
            return default(T?);
        }

        ulong ulval;
        if (type == typeof(ulong)) {
            if (ulong.TryParse(input, System.Globalization.NumberStyles.Any, format, out ulval)) {
                return (T)(object)ulval;
            }
            return default(T?);
        }

        ushort ushval;
        if (type == typeof(ushort)) {
            if (ushort.TryParse(input, System.Globalization.NumberStyles.Any, format, out ushval)) {
                return (T)(object)ushval;
            }
            return default(T?);
        }

        if (type == typeof(System.Guid)) {
            try {
                // The Guid constructor accepts several layouts, with or without braces and
                // hyphens; anything else throws and gives null.
                return (T)(object)new System.Guid(input);
            } catch {
                return default(T?);
            }
        }

        // Generic
        try {
            // Any other struct type goes to Convert.ChangeType, which is not given format; types
            // it cannot produce from a string give null.
            return (T)System.Convert.ChangeType(input, type);
        } catch {
            return default(T?);
        }
    }

    public static bool FileExists(this string file) {
        return (System.IO.File.Exists(file));
    }

    /// <summary>
    /// This and the directory helpers below forward to Paths from Coefficient.Jade.
    /// </summary>
    public static bool FileCanBeRead(this string file) {
        return Paths.CheckFileCanRead(file);
    }

    /// <summary>
    /// Path.Combine returns secondary alone when it is a rooted path.
    /// </summary>
    public static string PathCombine(this string file, string secondary) {
        return System.IO.Path.Combine(file, secondary);
    }

    public static string EnsureAppDataPath(this string productFolder) {
		return Paths.EnsureAppDataPath(productFolder);
    }

    public static string EnsureAppDataPath(this string productFolder, string secondary) {
		return Paths.EnsureAppDataPath(productFolder, secondary);
    }

    public static bool CreateDirectoryIfNotExists(this string directory) {
		return Paths.CreateDirectoryIfNotExists(directory);
    }
}
