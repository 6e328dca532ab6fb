/*
 * Holds a DTM message box request as its raw container values: the text, the button set, the icon
 * type and the default button, each readable and writable through a property. Nothing here
 * converts them; MessageTranslator takes the same four values as separate arguments instead of
 * this object.
 */
using OEMFDTContainer.Runtime.Callbacks;
using Jigfdt.Fdt100;

namespace PowerSuite.ApplicationBase.Module.FDT
{
    public class FDTMessageInformation
    {
        private string message;
        private DTMDialog.MessageButtonsEnum messageButtons;
        private DTMDialog.MessageTypeEnum messageType;
        private DTMDialog.DefaultMessageButtonsEnum defaultButton;

        /// <summary>
        /// The message
        /// </summary>
        public string Message
        {
            set { message = value; }
            get { return message; }
        }
        /// <summary>
        /// The buttons values are available in Message Box Buttons
        /// </summary>
        public DTMDialog.MessageButtonsEnum MessageButtons
        {
            set { messageButtons = value; }
            get { return messageButtons; }
        }
        /// <summary>
        /// MessageType
        /// </summary>
        public DTMDialog.MessageTypeEnum MessageType
        {
            set { messageType = value; }
            get { return messageType; }
        }

        public DTMDialog.DefaultMessageButtonsEnum DefaultButton
        {
            set { defaultButton = value; }
            get { return defaultButton; }
        }

        /// <summary>
        /// Leaves the message null and the three enum fields at their default values until the
        /// setters fill them.
        /// </summary>
        public FDTMessageInformation() { }

        /// <summary>
        /// Constructor 
        /// </summary>
        public FDTMessageInformation(DTMDialog.MessageButtonsEnum messageButtons, DTMDialog.MessageTypeEnum messageType, DTMDialog.DefaultMessageButtonsEnum defaultButton)
        {
            this.messageButtons = messageButtons;
            this.messageType = messageType;
            // Goes through the DefaultButton setter, which stores into the same field a direct
            // assignment would.
            this.DefaultButton = defaultButton;
        }

        /// <summary>
        /// Constructor 
        /// </summary>
        public FDTMessageInformation(string message, DTMDialog.MessageButtonsEnum messageButtons, DTMDialog.MessageTypeEnum messageType, DTMDialog.DefaultMessageButtonsEnum defaultButton)
        {
            // Same as the three-value constructor, plus the message text; without it Message stays
            // null.
            this.message = message;
            this.messageButtons = messageButtons;
            this.messageType = messageType;
            this.DefaultButton = defaultButton;
        }
    }
}
