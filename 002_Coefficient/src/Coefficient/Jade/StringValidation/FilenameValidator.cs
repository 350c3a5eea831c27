namespace Coefficient.Jade.StringValidation
{
	/// <summary>
	/// Applies the printable check first, then the filename lookup.
	/// </summary>
	public class FilenameValidator : PrintableAsciiCharacterValidator
	{
		private bool memberAllowUnprintableCharacters;
		private bool memberAllowPeriod;

		public FilenameValidator(bool allowPeriod, bool allowUnprintableCharacters)
		{
			memberAllowPeriod = allowPeriod;
			memberAllowUnprintableCharacters = allowUnprintableCharacters;
		}

		public bool AllowUnprintableCharacters
		{
			get
			{
				return memberAllowUnprintableCharacters;
			}
		}

		public bool AllowPeriod
		{
			get
			{
				return memberAllowPeriod;
			}
			set
			{
				memberAllowPeriod = value;
			}
		}

		public override string Message
		{
			get
			{
				return "The text contains invalid filename character(s).";
			}
		}

		/// <summary>
		/// Null text passes the base check and then throws at text.Length unless unprintable
		/// characters are allowed.
		/// </summary>
		public override bool Validate(char[] text)
		{
			if (!base.Validate(text))
				return false;

			// Despite the name, this flag skips only the lookup and period checks; characters
			// outside the printable range have already failed.
			if (memberAllowUnprintableCharacters)
				return true;

			int length = text.Length;

			for (int i = 0; i < length; i++)
			{
				char _char = text[i];

				// Indexes invalidCharsLookup by character code; characters here are at most 126
				// because the base check passed.
				if (Paths.invalidCharsLookup[_char] == true
					|| (!memberAllowPeriod
					&& _char == '.'))
				{
					return false;
				}
			}

			return true;
		}
	}
}
