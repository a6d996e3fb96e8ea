namespace PrivoLia.TransactionsModel
{
    /// <summary>
    /// The up to three documents attached to a voucher: the full path of each file
    /// (DocumentPath), the path kept in the database (DocPath), the picked file and the copy
    /// under the application folder (ImagePath, DestinationPath) and the photo as text.
    /// </summary>
    public class DocumentAttachment
    {
        public string DocumentPath1 { get; set; } = string.Empty;
        public string DocumentPath2 { get; set; } = string.Empty;
        public string DocumentPath3 { get; set; } = string.Empty;
        public string DocPath1 { get; set; } = string.Empty;
        public string DocPath2 { get; set; } = string.Empty;
        public string DocPath3 { get; set; } = string.Empty;
        public string ImagePath1 { get; set; } = string.Empty;
        public string ImagePath2 { get; set; } = string.Empty;
        public string ImagePath3 { get; set; } = string.Empty;
        public string DestinationPath1 { get; set; } = string.Empty;
        public string DestinationPath2 { get; set; } = string.Empty;
        public string DestinationPath3 { get; set; } = string.Empty;
        public string DocumentPhoto1Str { get; set; } = string.Empty;
        public string DocumentPhoto2Str { get; set; } = string.Empty;
        public string DocumentPhoto3Str { get; set; } = string.Empty;
    }
}
