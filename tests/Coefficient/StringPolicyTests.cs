/*
 * Tests StringPolicy, which runs its validators in the order given and reports the message of the
 * first that fails. ValidateWithMessage returns null for valid text, and an optional field name
 * changes the message wording. Length limits come from the first length validator in the list,
 * with -1 when there is none. The common filename policies and several content validators are
 * checked on sample inputs.
 */
using System;
using Coefficient.Jade.StringValidation;
using Xunit;

namespace TrayScript.Tests.Coefficient
{
    public class StringPolicyTests
    {
        [Fact]
        public void TheFirstFailingValidatorGivesTheMessage()
        {
            var policy = new StringPolicy(new IsNotNullValidator(), new IsNotEmptyValidator(), new MaximumLengthValidator(5), new HasNoWhitespacesValidator());

            // Validate is true when every validator passes, and "abcde" at the maximum of 5 is
            // still valid.
            Assert.True(policy.Validate("abc"));
            Assert.Null(policy.ValidateWithMessage("abcde"));
            Assert.Equal("The text must not be null.", policy.ValidateWithMessage(null));
            Assert.Equal("The text must not be empty.", policy.ValidateWithMessage(""));
            // "a b c d" is 7 characters and also holds spaces, but the length validator comes
            // earlier in the list, so its message wins.
            Assert.Equal("The text may not be longer than 5 characters in length.", policy.ValidateWithMessage("a b c d"));
            // With a field name, the message names the field.
            Assert.Equal("The field 'Name' must not contain any whitespace characters, EG space or tab.", policy.ValidateWithMessage("a b", "Name"));
        }

        [Fact]
        public void LengthLimitsAreReadFromTheFirstLengthValidator()
        {
            // MaximumLength comes from whichever length validator is listed first:
            // MaximumLengthValidator(5) in the first policy, LengthBoundsValidator(1, 9) in the
            // second.
            Assert.Equal(5, new StringPolicy(new IsNotNullValidator(), new MaximumLengthValidator(5), new LengthBoundsValidator(1, 9)).MaximumLength);
            Assert.Equal(9, new StringPolicy(new LengthBoundsValidator(1, 9), new MaximumLengthValidator(5)).MaximumLength);
            Assert.Equal(2, new StringPolicy(new MinimumLengthValidator(2)).MinimumLength);
            Assert.Equal(-1, new StringPolicy(new IsNotNullValidator()).MaximumLength);
            Assert.Equal(-1, new StringPolicy().MinimumLength);

            // Bounds 2..4 include both ends: "abcd" (4) passes, while "abcde" (5) fails and so
            // does null. A maximum-length validator alone lets null through.
            var bounds = new StringPolicy(new LengthBoundsValidator(2, 4));
            Assert.False(bounds.Validate("a"));
            Assert.True(bounds.Validate("abcd"));
            Assert.False(bounds.Validate("abcde"));
            Assert.False(bounds.Validate(null));
            Assert.True(new StringPolicy(new MaximumLengthValidator(3)).Validate(null));
        }

        [Fact]
        public void CommonFilenamePoliciesRefuseBadNames()
        {
            Assert.True(StringPolicy.CommonValidators.FilenameValidator.Validate("notes.txt"));
            // The filename policy refuses a slash with its own message and also refuses empty
            // text.
            Assert.Equal("The text contains invalid filename character(s).", StringPolicy.CommonValidators.FilenameValidator.ValidateWithMessage("a/b"));
            Assert.False(StringPolicy.CommonValidators.FilenameValidator.Validate(""));
            // The Unicode filename policy accepts accented letters but still refuses a slash.
            Assert.True(StringPolicy.CommonValidators.UnicodeFilenameValidator.Validate("r\u00e9sum\u00e9.txt"));
            Assert.False(StringPolicy.CommonValidators.UnicodeFilenameValidator.Validate("a/b"));
            Assert.False(StringPolicy.CommonValidators.NoPeriodsFilenameValidator.Validate("a.b"));
        }

        [Fact]
        public void FailuresCanThrowOrStayQuiet()
        {
            var policy = new StringPolicy(new MinimumLengthValidator(3));

            // ValidateWithException throws an ArgumentException naming the field, and with false
            // it returns false instead.
            var error = Assert.Throws<ArgumentException>(() => policy.ValidateWithException("ab", "Code"));
            Assert.StartsWith("The value you have entered for field: Code - is invalid: The text must be longer than 3", error.Message);
            Assert.False(policy.ValidateWithException("ab", "Code", false));
            // No dialog handler is set up here, so these calls must return without waiting on a
            // shown box.
            Assert.False(policy.ValidateWithMessageBox("ab", "Code", false));
            Assert.True(policy.ValidateWithMessageBox("abc", "Code"));
        }

        [Fact]
        public void ContentValidators()
        {
            // With false the word is found regardless of case; with true the upper-case DROP is
            // not a match.
            Assert.False(new MayNotContainValidator(false, "drop").Validate("DROP table".ToCharArray()));
            Assert.True(new MayNotContainValidator(true, "drop").Validate("DROP table".ToCharArray()));
            Assert.False(new MayNotStartWithNumericValidator().Validate("1abc".ToCharArray()));
            Assert.False(new MayNotStartWithWhitespaceValidator().Validate(" abc".ToCharArray()));
            // Only letters and digits pass, so a hyphen fails.
            Assert.False(new AlphaNumericsOnlyValidator().Validate("ab-c".ToCharArray()));
            Assert.True(new AlphaNumericsOnlyValidator().Validate("abC9".ToCharArray()));
            // A tab is not printable ASCII.
            Assert.False(new PrintableAsciiCharacterValidator().Validate("a\tb".ToCharArray()));
        }
    }
}
