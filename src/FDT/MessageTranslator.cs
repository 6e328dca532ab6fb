/*
 * Turns the container's DTM dialog enums into Windows Forms message box settings and bundles them,
 * with the text, into a MessageInformation that a caller passes straight to MessageBox.Show, as
 * DeviceManager.ShowDialog does. GetTranslatedMessage runs three independent private lookups, one
 * per enum, and none of them reads another's result. Each lookup starts from a fallback value and
 * overwrites it only for the cases it lists. An unlisted value therefore never throws; it yields
 * the OK button set, the Asterisk icon or the first default button. Nothing is cached or shared
 * between calls.
 */
using System;
using System.Windows.Forms;
using OEMFDTContainer.Runtime.Callbacks;

namespace PowerSuite.ApplicationBase.Module.FDT
{
    public sealed class MessageTranslator
    {

        /// <summary>
        /// Returns the translated message information from FDT message information
        /// </summary>
        public static MessageInformation GetTranslatedMessage(string message, DTMDialog.MessageButtonsEnum buttons, DTMDialog.MessageTypeEnum messageType, DTMDialog.DefaultMessageButtonsEnum defaultButton)
        {
            // The three translations are independent, so a default-button choice is not checked
            // against the button set; for example grftmDefaultButton3 with btnOk still yields
            // Button3.
            MessageBoxButtons translatedButtons = TranslateButtonsType(buttons);
            MessageBoxIcon translatedMessageType = TranslateMessageType(messageType);
            MessageBoxDefaultButton translatedDefaultButton = TranslateDefaultButton(defaultButton);

            // The text is passed through unchanged; only the three enum values are translated.
            return new MessageInformation(message, translatedButtons, translatedMessageType, translatedDefaultButton);
        }

        /// <summary>
        /// Translates a FDT button type to a Message box button type
        /// </summary>
        private static MessageBoxButtons TranslateButtonsType(DTMDialog.MessageButtonsEnum buttons)
        {
            // Fallback for any button value not listed below, so an unknown value shows a single
            // OK button instead of failing.
            MessageBoxButtons messageBoxButtons = MessageBoxButtons.OK;

            switch (buttons)
            {
                case DTMDialog.MessageButtonsEnum.btnAbortRetryIgnore:
                    messageBoxButtons = MessageBoxButtons.AbortRetryIgnore;
                    break;

                // Listed although it equals the fallback, so btnOk and unknown values look the
                // same to the caller.
                case DTMDialog.MessageButtonsEnum.btnOk:
                    messageBoxButtons = MessageBoxButtons.OK;
                    break;

                case DTMDialog.MessageButtonsEnum.btnOkCancel:
                    messageBoxButtons = MessageBoxButtons.OKCancel;
                    break;
                case DTMDialog.MessageButtonsEnum.btnRetryCancel:
                    messageBoxButtons = MessageBoxButtons.RetryCancel;
                    break;
                case DTMDialog.MessageButtonsEnum.btnYesNo:
                    messageBoxButtons = MessageBoxButtons.YesNo;
                    break;
                case DTMDialog.MessageButtonsEnum.btnYesNoCancel:
                    messageBoxButtons = MessageBoxButtons.YesNoCancel;
                    break;
                default:
                    break;
            }
            return messageBoxButtons;
        }

        /// <summary>
        /// Translates a FDT messagetype to a Windows.Forms messagebox type
        /// </summary>
        private static MessageBoxIcon TranslateMessageType(DTMDialog.MessageTypeEnum messageType)
        {
            // Fallback icon for unlisted types; Asterisk is the same Windows Forms value as
            // Information, so btnInfo and any unknown type show the same icon.
            MessageBoxIcon msgBoxIcon = MessageBoxIcon.Asterisk;

            switch (messageType)
            {
                case DTMDialog.MessageTypeEnum.btnExclame:
                    msgBoxIcon = MessageBoxIcon.Exclamation;
                    break;
                case DTMDialog.MessageTypeEnum.btnInfo:
                    msgBoxIcon = MessageBoxIcon.Asterisk;
                    break;
                case DTMDialog.MessageTypeEnum.btnQuestion:
                    msgBoxIcon = MessageBoxIcon.Question;
                    break;
                case DTMDialog.MessageTypeEnum.btnStop:
                    // Hand is the same Windows Forms value as Stop and Error.
                    msgBoxIcon = MessageBoxIcon.Hand;
                    break;
                default:
                    break;
            }

            return msgBoxIcon;
        }

        /// <summary>
        /// Translates the FDT's message box default button type to Windows.Forms message box defaultButton type
        /// </summary>
        private static MessageBoxDefaultButton TranslateDefaultButton(DTMDialog.DefaultMessageButtonsEnum defaultButton)
        {
            // Fallback for unlisted values: the first button gets the focus.
            MessageBoxDefaultButton msgBoxDefBtn = MessageBoxDefaultButton.Button1;

            switch (defaultButton)
            {
                case DTMDialog.DefaultMessageButtonsEnum.grftmDefaultButton1:
                    msgBoxDefBtn = MessageBoxDefaultButton.Button1;
                    break;
                case DTMDialog.DefaultMessageButtonsEnum.grftmDefaultButton2:
                    msgBoxDefBtn = MessageBoxDefaultButton.Button2;
                    break;
                case DTMDialog.DefaultMessageButtonsEnum.grftmDefaultButton3:
                    msgBoxDefBtn = MessageBoxDefaultButton.Button3;
                    break;
                // Values 4 to 7 fold back onto the three positions Windows Forms offers: 4 and 6
                // become Button2, and 5 and 7 become Button1. Example: grftmDefaultButton6 with
                // btnRetryCancel gives Button2, the Cancel button.
                case DTMDialog.DefaultMessageButtonsEnum.grftmDefaultButton4:
                    msgBoxDefBtn = MessageBoxDefaultButton.Button2;
                    break;
                case DTMDialog.DefaultMessageButtonsEnum.grftmDefaultButton5:
                    msgBoxDefBtn = MessageBoxDefaultButton.Button1;
                    break;
                case DTMDialog.DefaultMessageButtonsEnum.grftmDefaultButton6:
                    msgBoxDefBtn = MessageBoxDefaultButton.Button2;
                    break;
                case DTMDialog.DefaultMessageButtonsEnum.grftmDefaultButton7:
                    msgBoxDefBtn = MessageBoxDefaultButton.Button1;
                    break;
                default:
                    break;
            }


            return msgBoxDefBtn;
        }
    }

    /// <summary>
    /// Plain holder for the translated settings, which the caller reads back property by property;
    /// the parameterless constructor leaves the text null and the enum fields at their default
    /// values.
    /// </summary>
    public class MessageInformation
    {
        private System.String messageString;
        private MessageBoxButtons messageBoxButtons;
        private MessageBoxIcon messageBoxIcon;
        private MessageBoxDefaultButton messageBoxDefaultButton;

        public System.String Message
        {
            get { return messageString; }
            set { messageString = value; }
        }

        public MessageBoxButtons Buttons
        {
            set { messageBoxButtons = value; }
            get { return messageBoxButtons; }
        }

        public MessageBoxIcon Icon
        {
            set { messageBoxIcon = value; }
            get { return messageBoxIcon; }
        }

        public MessageBoxDefaultButton DefaultButton
        {
            set { messageBoxDefaultButton = value; }
            get { return messageBoxDefaultButton; }
        }

        public MessageInformation() { }

        /// <summary>
        /// Stores the values exactly as given; no check that the default button exists in the
        /// chosen button set.
        /// </summary>
        public MessageInformation(string messageString, MessageBoxButtons messageBoxButtons, MessageBoxIcon messageBoxIcon, MessageBoxDefaultButton messageBoxDefaultButton)
        {
            this.messageString = messageString;
            this.messageBoxButtons = messageBoxButtons;
            this.messageBoxIcon = messageBoxIcon;
            this.messageBoxDefaultButton = messageBoxDefaultButton;
        }
    }
}
