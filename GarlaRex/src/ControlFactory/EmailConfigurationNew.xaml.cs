using System.Windows.Controls;

namespace GarlaRex.ControlFactory
{
    /// <summary>
    /// The dialog of a transaction's e-mail settings. It edits a copy (_mailData), so the caller
    /// takes the copy only when cwin.OKClicked.
    /// </summary>
    public partial class EmailConfigurationNew : UserControl
    {
        public CustomWindow cwin;
        public EmailDataNew _mailData;

        public EmailConfigurationNew(EmailDataNew mailData)
        {
            InitializeComponent();
            _mailData = new EmailDataNew { To = mailData.To, Cc = mailData.Cc, Bcc = mailData.Bcc, Subject = mailData.Subject, Body = mailData.Body };
            DataContext = _mailData;
            cwin = new CustomWindow(this, "OK", "Cancel", "Email Configuration");
        }
    }
}
