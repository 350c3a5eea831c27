/*
 * Passes any text of one or more characters, whitespace included; null text throws at text.Length.
 */
namespace Coefficient.Jade.StringValidation
{
	public class IsNotEmptyValidator : IStringPolicyValidator
	{
		public string Message
		{
			get
			{
				return "The text must not be empty.";
			}
		}

		public string MessageWithField
		{
			get { return "The field '{0}' must not be empty."; }
		}

		public bool Validate(char[] text)
		{
			return text.Length > 0;
		}
	}
}
