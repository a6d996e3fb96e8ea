using System.ComponentModel;

namespace IxneTor
{
    /// <summary>
    /// How a printed document is delivered; the design window lists the descriptions.
    /// </summary>
    public enum PrintMethods
    {
        [Description("Hard Copy")]
        HardCopy,
        [Description("Soft Copy (Email)")]
        SoftCopyEmail,
        [Description("Both")]
        Both
    }

    /// <summary>
    /// The stored procedure that reads and writes print designs.
    /// </summary>
    public enum SPNamePrintLib
    {
        USP_Printing
    }

    /// <summary>
    /// The job asked of SPNamePrintLib.USP_Printing.
    /// </summary>
    public enum TransTypePrintLib
    {
        GetPrintFormat,
        DeletePrintDesign
    }
}
