/*
 * A case-insensitive MayNotContainValidator preset with a fixed word list. Entries are matched as
 * substrings, so they also reject longer words that contain them.
 */
namespace Coefficient.Jade.StringValidation
{
	public class MayNotContainProfanitiesValidator : MayNotContainValidator
	{
		public MayNotContainProfanitiesValidator()
			: base(false, new[] {
													"fuck",
													"piss",
													"shit", "sh!t",
													"fvck",
													"cunt",
													"bastard",
													"twat",
													"fadge",
													"nigger", "nigga",
													"vagina", "penis",
													"n!gga", "n!gger",
													"anus",
													"motha",
													"peado",
													"urinat",
													"testicle", "breast",
													"cock", "licker",
													"bollocks", "bollox",
			})
		{
		}

		/// <summary>
		/// Only Message is replaced; the inherited MessageWithField still lists every word.
		/// </summary>
		public override string Message
		{
			get
			{
				return "The text must not contain profanities!";
			}
		}
	}
}
