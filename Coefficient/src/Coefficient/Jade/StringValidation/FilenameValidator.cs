namespace Coefficient.Jade.StringValidation
{
	/// <summary>
	/// Applies the printable check first, unless unprintable characters are allowed, then the
	/// filename lookup.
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
		/// Null text throws at text.Length.
		/// </summary>
		public override bool Validate(char[] text)
		{
			// The flag skips only the printable check; the lookup and period checks still apply.
			if (!memberAllowUnprintableCharacters && !base.Validate(text))
				return false;

			int length = text.Length;

			for (int i = 0; i < length; i++)
			{
				char character = text[i];

				// Looks the character up in invalidCharsLookup, a hash check per character.
				if (Paths.invalidCharsLookup[character]
					|| (!memberAllowPeriod
					&& character == '.'))
				{
					return false;
				}
			}

			return true;
		}
	}
}
