/*
 * Accepts text when every character code lies within an inclusive minimum-to-maximum range or
 * appears in a list of exception codes. The messages report the range, and MessageWithField keeps
 * a {0} slot for a field name.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
namespace Coefficient.Jade.StringValidation
{
	public class AsciiRangeValidator : IStringPolicyValidator
	{
		private int memberMaximumValue;
		private int memberMinimumValue;
		private List<int> memberExceptions;
		public AsciiRangeValidator(int minimumValue, int maximumValue, params int[] chars)
		{
			this.memberMinimumValue = minimumValue;
			this.memberMaximumValue = maximumValue;
			this.memberExceptions = new List<int>(chars);
		}
		public int MaximumValue
		{
			get
			{
				return this.memberMaximumValue;
			}
			set
			{
				this.memberMaximumValue = value;
			}
		}
		public int MinimumValue
		{
			get
			{
				return this.memberMinimumValue;
			}
			set
			{
				this.memberMinimumValue = value;
			}
		}
		public List<int> Exceptions
		{
			get
			{
				return this.memberExceptions;
			}
			set
			{
				this.memberExceptions = value;
			}
		}
		public virtual string Message
		{
			get
			{
				return "The text contains characters outside the ascii range: " + this.memberMinimumValue.ToString() + "-" + this.memberMaximumValue.ToString() + ".";
			}
		}
		public string MessageWithField
		{
			get
			{
				return "The field '{0}' contains characters outside the ascii range: " + this.memberMinimumValue.ToString() + "-" + this.memberMaximumValue.ToString() + ".";
			}
		}
		public virtual bool Validate(char[] text)
		{
			// Null text passes, and so does empty text, since the loop never runs.
			if (text == null)
			{
				return true;
			}

			for (int i = 0; i < text.Length; i++)
			{
				int code = text[i];
				// The exception list is searched only for codes outside the range. With 32-126 and
				// exceptions 10 and 13, a line feed (10) passes while a tab (9) fails.
				if ((code < this.memberMinimumValue || code > this.memberMaximumValue) && !this.memberExceptions.Contains(code))
				{
					return false;
				}
			}
			return true;
		}
	}
}
