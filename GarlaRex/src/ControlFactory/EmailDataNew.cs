namespace GarlaRex.ControlFactory
{
    /// <summary>
    /// The e-mail that a transaction sends when it is saved (recipients, subject and body), as
    /// the transaction configuration keeps it.
    /// </summary>
    public class EmailDataNew
    {
        public string To { get; set; } = string.Empty;
        public string Cc { get; set; } = string.Empty;
        public string Bcc { get; set; } = string.Empty;
        public string Subject { get; set; } = string.Empty;
        public string Body { get; set; } = string.Empty;
    }
}
