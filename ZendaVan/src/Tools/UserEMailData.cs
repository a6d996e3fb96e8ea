using System.ComponentModel;
using TalleTor.Constants;

namespace ZendaVan.Tools
{
    /// <summary>
    /// One e-mail setting: the report (and its module) it sends, or every report when no module
    /// is given; the mail server and the message's addresses and text.
    /// </summary>
    public class EMailData
    {
        public string Module { get; set; }
        public LandevelMenuItemData Report { get; set; }
        public string SMTP { get; set; }
        public int PortNo { get; set; }
        public string From { get; set; }
        public string Password { get; set; }
        public string To { get; set; }
        public string Cc { get; set; }
        public string Bcc { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
        public int UserId { get; set; }
        public bool IsBulkEmail { get; set; }
    }

    /// <summary>
    /// A row of the user's e-mail settings grid: the setting with the report name shown and the
    /// row's tick.
    /// </summary>
    public class UserEMailData : EMailData, INotifyPropertyChanged
    {
        public string MailReport { get; set; }

        private bool select;
        public bool Select { get { return select; } set { select = value; OnPropertyChanged("Select"); } }

        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
