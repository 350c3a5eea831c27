/*
 * Drives the modal dialogs through ModalDriver, which runs a callback when a form of the given
 * name is shown. That lets the dialog be filled in and closed without a user. Controls are found
 * by name, and results are checked only after the modal call returns.
 */
using System.Windows.Forms;
using Coefficient.Jade;
using Coefficient.Jade.StringValidation;
using Xunit;

namespace TrayScript.Tests.Coefficient
{
    public class MessageBoxesTests
    {
        [Fact]
        public void RequestInputRefusesInvalidTextAndReturnsValidText()
        {
            string refusal = null, information = null;
            // The callback first clicks OK on an empty box, which the policy refuses, showing its
            // text in validatorText while the dialog stays open. It then enters a valid name and
            // clicks OK again.
            ModalDriver.WhenShown("RequestInput", form =>
            {
                information = ModalDriver.Find<Label>(form, "informationText").Text;
                ModalDriver.Find<TextBox>(form, "valueBox").Text = "";
                ModalDriver.Find<Button>(form, "ok").PerformClick();
                refusal = ModalDriver.Find<Label>(form, "validatorText").Text;

                ModalDriver.Find<TextBox>(form, "valueBox").Text = "Ann";
                ModalDriver.Find<Button>(form, "ok").PerformClick();
            });

            string entered = MessageBoxes.RequestInput("Your name?", new StringPolicy(new IsNotEmptyValidator()), "initial");

            Assert.Equal("Your name?", information);
            Assert.Equal("Ann", entered);
            Assert.Equal("Error: The text must not be empty.", refusal);
        }

        [Fact]
        public void TextsAreFormattedOnlyWithArguments()
        {
            var texts = new System.Collections.Generic.List<string>();
            using (ModalDriver.WhenShown("MessageBoxForm", box => { texts.Add(ModalDriver.MessageText(box)); ModalDriver.Answer(box, DialogResult.Yes); }))
                Assert.True(MessageBoxes.AskYesNoQuestion("Run", "Run {{user}}?"));
            using (ModalDriver.WhenShown("MessageBoxForm", box => { texts.Add(ModalDriver.MessageText(box)); box.Close(); }))
                MessageBoxes.AlertInformation("Hi", "Hello {0}", "Ann");
            Assert.Equal(new[] { "Run {{user}}?", "Hello Ann" }, texts);
        }

        [Fact]
        public void RequestInputCancelledGivesNull()
        {
            ModalDriver.WhenShown("RequestInput", form => ModalDriver.Find<Button>(form, "cancel").PerformClick());
            // Cancelling gives null, not the initial text and not an empty string.
            Assert.Null(MessageBoxes.RequestInput("Anything?"));
        }
    }
}
