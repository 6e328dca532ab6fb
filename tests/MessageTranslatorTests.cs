/*
 * Tests that MessageTranslator.GetTranslatedMessage turns the DTM dialog's button set, message
 * kind and default-button enums into Windows Forms message box values, and passes the text through
 * unchanged. Each assertion feeds one combination of the three inputs and checks all four fields
 * of the result together.
 */
using System.Windows.Forms;
using PowerSuite.ApplicationBase.Module.FDT;
using Xunit;
using Buttons = OEMFDTContainer.Runtime.Callbacks.DTMDialog.MessageButtonsEnum;
using Default = OEMFDTContainer.Runtime.Callbacks.DTMDialog.DefaultMessageButtonsEnum;
using Kind = OEMFDTContainer.Runtime.Callbacks.DTMDialog.MessageTypeEnum;

namespace PowerSuite.ApplicationBase.Module.Tests
{
    public class MessageTranslatorTests
    {
        /// <summary>
        /// The expected and actual fields go into two object arrays compared in one Assert.Equal,
        /// so a failure shows the message, buttons, icon and default button side by side rather
        /// than stopping at the first mismatch.
        /// </summary>
        private static void Check(MessageBoxButtons expectedButtons, MessageBoxIcon expectedIcon, MessageBoxDefaultButton expectedDefault,
            Buttons buttons, Kind kind, Default defaultButton)
        {
            MessageInformation info = MessageTranslator.GetTranslatedMessage("text", buttons, kind, defaultButton);
            Assert.Equal(new object[] { "text", expectedButtons, expectedIcon, expectedDefault },
                new object[] { info.Message, info.Buttons, info.Icon, info.DefaultButton });
        }

        [Fact]
        public void EachOptionIsTranslatedOnItsOwn()
        {
            // Each call changes the button set, kind and default button together, so every call
            // checks all three mappings at once.
            Check(MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button3,
                Buttons.btnAbortRetryIgnore, Kind.btnExclame, Default.grftmDefaultButton3);
            Check(MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button2, Buttons.btnOk, Kind.btnInfo, Default.grftmDefaultButton2);
            Check(MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1,
                Buttons.btnOkCancel, Kind.btnQuestion, Default.grftmDefaultButton1);
            // The expected default button does not simply follow the DTM number:
            // grftmDefaultButton4 through grftmDefaultButton7 are expected as Button2, Button1,
            // Button2 and Button1.
            Check(MessageBoxButtons.RetryCancel, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button2,
                Buttons.btnRetryCancel, Kind.btnStop, Default.grftmDefaultButton4);
            Check(MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, Buttons.btnYesNo, Kind.btnQuestion, Default.grftmDefaultButton5);
            Check(MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2,
                Buttons.btnYesNoCancel, Kind.btnExclame, Default.grftmDefaultButton6);
            Check(MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, Buttons.btnOk, Kind.btnStop, Default.grftmDefaultButton7);
        }

        [Fact]
        public void UnlistedValuesFallBackToOkAsteriskAndButton1()
        {
            // Casting 99 gives values that need not be declared members of the enums; the
            // translator must still return a result, with OK, Asterisk and Button1, and keep the
            // text.
            Check(MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, (Buttons)99, (Kind)99, (Default)99);
        }
    }
}
