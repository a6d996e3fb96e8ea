using GarlaRex.ControlFactory;
using TalleTor.LandevelEnums;

namespace GarlaRex
{
    /// <summary>
    /// Shows the program's messages in CustomMessageBox; the confirming forms return whether OK
    /// closed the box.
    /// </summary>
    public struct MSGHelper
    {
        public bool MessageBox(MessageType msgType, string content)
        {
            new CustomMessageBox(msgType, content).ShowDialog();
            return true;
        }

        public bool MessageBox(MessageType msgType, string content, bool checkCancel)
        {
            if (!checkCancel)
                return MessageBox(msgType, content);
            CustomMessageBox box = new CustomMessageBox(msgType, content, true);
            box.ShowDialog();
            return box.OKClicked;
        }

        public bool MessageBox(MessageType msgType, string content, string Yes, string No)
        {
            CustomMessageBox box = new CustomMessageBox(msgType, content, Yes, No);
            box.ShowDialog();
            return box.OKClicked;
        }

        /// <summary>
        /// The message with the line that tells whom to contact.
        /// </summary>
        public string LandevelContactsNo(string message)
        {
            return message + " Please Contact Landevel Solutions.";
        }

        /// <summary>
        /// The message shown when a login is refused, naming only the error code.
        /// </summary>
        public string RandomErrorMessagesForLoginFail(int errorCode)
        {
            return LandevelContactsNo("Login failed (error " + errorCode + ").");
        }
    }
}
