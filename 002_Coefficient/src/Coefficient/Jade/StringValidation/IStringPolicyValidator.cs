namespace Coefficient.Jade.StringValidation
{
	/// <summary>
	/// Validate returns true when text meets the policy; MessageWithField holds a {0} placeholder
	/// for the field name.
	/// </summary>
	public interface IStringPolicyValidator
	{
		string Message
		{
			get;
		}

		string MessageWithField
		{
			get;
		}

		bool Validate(char[] text);
	}
}
