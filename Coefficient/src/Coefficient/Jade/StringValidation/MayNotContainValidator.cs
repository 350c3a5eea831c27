/*
 * Rejects text that contains any of a set of strings. When case is ignored, it lowercases both the
 * text and each entry before a substring check.
 */
using System;
using System.Windows.Forms;

namespace Coefficient.Jade.StringValidation
{
	public class MayNotContainValidator : IStringPolicyValidator
	{
		private bool memberCaseSensitive;
		private string[] memberStrings;

		public MayNotContainValidator(bool caseSensitive, params string[] strings)
		{
			this.memberCaseSensitive = caseSensitive;
			this.memberStrings = strings;
		}

		#region Properties

		public bool CaseSensitive
		{
			get
			{
				return this.memberCaseSensitive;
			}
			set
			{
				this.memberCaseSensitive = value;
			}
		}

		/// <summary>
		/// Returns the stored array itself, so changing its elements changes what Validate rejects.
		/// </summary>
		public string[] Strings
		{
			get
			{
				return this.memberStrings;
			}
		}

		public virtual string Message
		{
			get
			{
				return "The text must not contain any of the following texts: " + string.Join(", ", this.memberStrings) + ".";
			}
		}

		public string MessageWithField
		{
			get
			{
				return "The field '{0}' must not contain any of the following texts: " + string.Join(", ", this.memberStrings) + ".";
			}
		}

		#endregion

		#region Methods

		public bool Validate(Char[] text)
		{
			// A null array becomes an empty string, which passes unless an entry is empty. An
			// empty entry is contained in every text, so it rejects everything.
			string convertedText = new string(text);

			if(!memberCaseSensitive)
				convertedText = convertedText.ToLower();

			foreach(string s in memberStrings)
			{
				// With case ignored, "xFOOx" checked against "Foo" becomes "xfoox" against "foo"
				// and is rejected.
				if (convertedText.Contains(memberCaseSensitive ? s : s.ToLower()))
					return false; //contains a bad string. no good.
			}

			return true; //didn't contain any undesirable strings
		}
		#endregion
	}
}
