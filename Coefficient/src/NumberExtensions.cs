using System;
using System.Linq;
using System.Globalization;

public static class NumberExtensions
{
    #region Methods
    private const Int64 KILOBYTE = 1024;
    private const Int64 MEGABYTE = 1024 * 1024;
    private const Int64 GIGABYTE = 1024 * 1024 * 1024;
    /// <summary>
    /// The cast to Int64 is needed to avoid int overflow at compile time, since 1024^4 is greater
    /// than int.MaxValue.
    /// </summary>
    private const Int64 TERABYTE = (Int64)1024 * 1024 * 1024 * 1024;
    /// <summary>
    /// Returns a filesize of a given size in the most readable format, to display in programs.
    /// </summary>
    /// <param name="includeSpace">Flag that indicates whether a space will be used for a space in the suffix, EG 102 KB or 102KB.</param>
    /// <param name="decimalPlaces">Decimal places of accuracy to stop at, EG 102KB or 102.45 KB.</param>
    public static string ToFriendlyFilesize(this Int32 bytes, bool includeSpace = false, int decimalPlaces = 2)
    {
        string spaceChar = " ";
        if (!includeSpace)
            spaceChar = "";

        // Widening to Int64 lets the comparisons with TERABYTE work; an Int32 can never get past
        // the GB branch.
        Int64 i = bytes;

        // Negative sizes fall into this branch and print as bytes.
        if (i < KILOBYTE)
            return (i) + spaceChar + "bytes";

        if (i < MEGABYTE)
            return (Math.Round(i / (double)KILOBYTE, decimalPlaces)) + spaceChar + "KB";
        if (i < GIGABYTE)
        {
            return (Math.Round(i / (double)(MEGABYTE), decimalPlaces) + spaceChar + "MB");
        }
        if (i < TERABYTE)
            return (Math.Round(i / (double)(GIGABYTE), decimalPlaces) + spaceChar + "GB");

        return (Math.Round(i / (double)(TERABYTE), decimalPlaces) + spaceChar + "TB");

    }

    public static string ToFriendlyFilesize(this Int64 bytes, bool includeSpace = false, int decimalPlaces = 2)
    {
        string spaceChar = " ";
        if (!includeSpace)
            spaceChar = "";

        if (bytes < KILOBYTE)
            return (bytes) + spaceChar + "bytes";

        if (bytes < MEGABYTE)
            return (Math.Round(bytes / (double)KILOBYTE, decimalPlaces)) + spaceChar + "KB";
        if (bytes < GIGABYTE)
        {
            return (Math.Round(bytes / (double)(MEGABYTE), decimalPlaces) + spaceChar + "MB");
        }
        if (bytes < TERABYTE)
            return (Math.Round(bytes / (double)(GIGABYTE), decimalPlaces) + spaceChar + "GB");

        return (Math.Round(bytes / (double)(TERABYTE), decimalPlaces) + spaceChar + "TB");

    }

    /// <summary>
    /// Clamps an integer to the specified range (inclusive).
    /// </summary>
    /// <param name="value">The value to clamp.</param>
    /// <param name="lowerBound">The lower bound to use.</param>
    /// <param name="upperBound">The higher bound to use.</param>
    public static int EnsureBetween(this int value, int lowerBound, int upperBound)
    {
        // The upper bound is applied first, so when lowerBound is greater than upperBound the
        // result is lowerBound.
        if (value > upperBound)
            value = upperBound;
        if (value < lowerBound)
            value = lowerBound;
        return value;

    }

    /// <summary>
    /// Clamps a double to the specified range (inclusive).
    /// </summary>
    /// <param name="value">The value to clamp.</param>
    /// <param name="lowerBound">The lower bound to use.</param>
    /// <param name="upperBound">The higher bound to use.</param>
    public static double EnsureBetween(this double value, double lowerBound, double upperBound)
    {
        if (value > upperBound)
            value = upperBound;
        if (value < lowerBound)
            value = lowerBound;
        return value;

    }

    /// <summary>
    /// Clamps a float to the specified range (inclusive).
    /// </summary>
    /// <param name="value">The value to clamp.</param>
    /// <param name="lowerBound">The lower bound to use.</param>
    /// <param name="upperBound">The higher bound to use.</param>
    public static float EnsureBetween(this float value, float lowerBound, float upperBound)
    {
        if (value > upperBound)
            value = upperBound;
        if (value < lowerBound)
            value = lowerBound;
        return value;

    }

    /// <summary>
    /// Clamps an integer to the specified range (inclusive).
    /// </summary>
    /// <param name="value">The value to clamp.</param>
    /// <param name="lowerBound">The lower bound to use.</param>
    /// <param name="upperBound">The higher bound to use.</param>
    public static Int64 EnsureBetween(this Int64 value, Int64 lowerBound, Int64 upperBound)
    {
        if (value > upperBound)
            value = upperBound;
        if (value < lowerBound)
            value = lowerBound;
        return value;

    }
    /// <summary>
    /// Returns a double type as a string based on the current OS's monetary settings.
    /// </summary>
    public static string ToCurrencyString(this double amount)
    {
        string currencySymbol = CultureInfo.CurrentCulture.NumberFormat.CurrencySymbol;
        // Rounding keeps two decimals but does not pad them, so 3.5 shows as the currency symbol
        // followed by 3.5.
        return currencySymbol + Math.Round(amount, 2);
    }
    /// <summary>
    /// Returns whether a specified int has a bit flag high if set to the given bit flag match.
    /// A match cannot be zero (0, none match) due to the way zero works in flag logic.
    /// </summary>
    /// <param name="input">The bitmask to check for a specified flag.</param>
    /// <param name="matchTo">The matching bit flag to select, EG 4 = 0100.</param>
    public static bool IsBitSet(this int input, int matchTo)
    {
        if (matchTo == 0)
            throw new ArgumentException("Zero (None) is not a valid value to match.");
        // Every bit in matchTo must be set; for example input 6 with matchTo 4 gives true, and
        // with matchTo 5 gives false.
        return (input & matchTo) == matchTo;
    }

    public static float Lerp(this float from, float to, float amount)
    {
        float distance = to - from;
        // amount is not clamped, so values outside 0 to 1 extrapolate; for example from 0 to 10 at
        // 1.5 gives 15.
        float newDistance = distance * amount;

        return (from + newDistance);
    }
    public static double Lerp(this double from, double to, double amount)
    {
        double distance = to - from;
        double newDistance = distance * amount;

        return (from + newDistance);
    }

    #endregion

}
