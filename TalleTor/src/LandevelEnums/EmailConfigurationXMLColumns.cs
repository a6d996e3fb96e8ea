namespace TalleTor.LandevelEnums
{
    /// <summary>
    /// Attribute names of the e-mail configuration element of a transaction configuration XML (the
    /// member name is the attribute name).
    /// </summary>
    public enum EmailConfigurationXMLColumns
    {
        ToEmail,
        Cc,
        Bcc,
        Subject,
        Body
    }
}
