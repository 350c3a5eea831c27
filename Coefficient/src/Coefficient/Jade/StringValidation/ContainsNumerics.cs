/*
 * Requires the text to hold at least HowMany characters that char.IsNumber accepts.
 */
namespace Coefficient.Jade.StringValidation
{
	public class ContainsNumerics : IStringPolicyValidator
	{
		private int memberHowMany;

		public ContainsNumerics(int howMany)
		{
			this.memberHowMany = howMany;
		}

		public int HowMany
		{
			get
			{
				return this.memberHowMany;
			}
			set
			{
				this.memberHowMany = value;
			}
		}

		public virtual string Message
		{
			get
			{
				return "The text does not contain enough numeric characters. " + this.memberHowMany.ToString() + " numeric characters are required.";
			}
		}

		public string MessageWithField
		{
			get
			{
				return "The field '{0}' does not contain enough numeric characters. " + this.memberHowMany.ToString() + " numeric characters are required.";
			}
		}

		public virtual bool Validate(char[] text)
		{
			// Null text fails, but any non-null text, even empty, passes when HowMany is zero or
			// less.
			if (text == null)
			{
				return false;
			}

			int numericCharacters = 0;
			for (int i = 0; i < text.Length; i++)
			{
				// char.IsNumber also accepts Unicode numerics beyond 0-9. Counting stops once the
				// target is met, so "a1b2c3" with HowMany 2 stops at the '2'.
				if (char.IsNumber(text[i]))
				{
					numericCharacters++;
					if (numericCharacters >= this.memberHowMany)
					{
						break;
					}
				}
			}
			return numericCharacters >= this.memberHowMany;
		}
	}
}
