/*
 * Static helpers that treat plain numbers as degrees for trigonometry, convert between degrees and
 * radians, work out percentages, round to int, and measure direction and slope between two points.
 * Most of them are extension methods on double, float, int or long.
 */
using System;

namespace Coefficient.Jade
{
	public static class Mathematics
	{
		/// <summary>
		/// One shared Random instance, created when the class is first used and handed out by the
		/// Random property.
		/// </summary>
		static Random memberRandom = new Random();

		public static Random Random
		{
			get
			{
				return memberRandom;
			}
		}

		const double toDegrees = 180.0 / Math.PI;
		const double toRadians = Math.PI / 180D;

		/// <summary>
		/// Sin, Cos and Tan take the angle in degrees and convert it to radians before calling
		/// Math, so 90.0.Sin() gives 1.
		/// </summary>
		public static double Sin(this double angle)
		{
			return Math.Sin(angle * toRadians);
		}
		public static double Cos(this double angle)
		{
			return Math.Cos(angle * toRadians);
		}
		public static double Tan(this double angle)
		{
			return Math.Tan(angle * toRadians);
		}
		/// <summary>
		/// Both arguments are scaled by the same positive factor, which leaves their ratio and so
		/// the angle unchanged. The result comes back in degrees, from -180 to 180.
		/// </summary>
		public static double Atan2(this double y, double x)
		{
			return (Math.Atan2(y * toRadians, x * toRadians) * toDegrees);
		}
		public static double ToRadians(this int input)
		{
			return input * toRadians;
		}
		public static double ToDegrees(this int input)
		{
			return input * toDegrees;
		}
		/// <summary>
		/// A zero maximum yields 0 instead of dividing; otherwise a value of 3 with a maximum of 4
		/// gives 75.
		/// </summary>
		public static double Percentage(this int value, int maximum)
		{
			if (maximum == 0)
				return 0.0;

			return ((double)value / maximum) * 100D;
		}
		public static double Percentage(this long value, long maximum)
		{
			if (maximum == 0)
				return 0.0;

			return ((double)value / maximum) * 100D;
		}
		/// <summary>
		/// The inverse of Percentage: 25 percent of 80 gives 20.
		/// </summary>
		public static double PercentageOf(this int value, double percent)
		{
			return (percent / 100D) * value;
		}
		public static double PercentageOf(this double value, double percent)
		{
			return (percent / 100D) * value;
		}
		public static float PercentageOf(this float value, double percent)
		{
			return (float)((percent / 100D) * value);
		}

		public static int Floor(this double value)
		{
			return (int)System.Math.Floor(value);
		}
		public static int Floor(this float value)
		{
			return (int)System.Math.Floor(value);
		}
		public static int Ceil(this double value)
		{
			return (int)System.Math.Ceiling(value);
		}
		public static int Ceil(this float value)
		{
			return (int)System.Math.Ceiling(value);
		}

		public static double AngleBetweenPoints(int x1, int y1, int x2, int y2)
		{
			// The x difference goes in as the first Atan2 argument, so the angle is measured from
			// the y axis. (180 - angle) / 360 then maps it to a fraction of a turn: a point
			// straight along +y gives 0.5 and one along +x gives 0.25.
			double angle = Atan2((x2 - x1), (y2 - y1));
			return (180D - angle) / 360D;
		}
		public static double AngleBetweenPoints(float x1, float y1, float x2, float y2)
		{
			double angle = Atan2((x2 - x1), (y2 - y1));
			return (180D - angle) / 360D;
		}

		public static double GradientBetweenPoints(int x1, int y1, int x2, int y2)
		{
			// The division is done in double, so equal y values give infinity or NaN instead of
			// throwing.
			return (double)(x1 - x2) / (y1 - y2);
		}
	}
}
