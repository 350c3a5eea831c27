/*
 * Allows codes 32 to 126, space through tilde, plus line feed (10) and carriage return (13), so
 * tabs fail.
 */
namespace Coefficient.Jade.StringValidation
{
	public class PrintableAsciiCharacterValidator : AsciiRangeValidator
	{
		public PrintableAsciiCharacterValidator()
			: base(32, 126, new[] { 10, 13 })
		{
		}
		public override string Message
		{
			get
			{
				return "The text contained unprintable characters.";
			}
		}
	}
}
