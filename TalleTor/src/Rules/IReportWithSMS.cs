using System.Data.SqlClient;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;

namespace TalleTor.Rules
{
    /// <summary>
    /// Same members as IReport plus SMS and bulk email; it does not inherit IReport, so it is a
    /// separate type.
    /// </summary>
    public interface IReportWithSMS
    {
        int ReportOptions();
        /// <summary>
        /// To View Report..
        /// </summary>
        bool ViewReport();
        /// <summary>
        /// Identifies which report this screen shows.
        /// </summary>
        int ReportID { get; set;}
        void PrintDesign();
        /// <summary>
        /// To Print Report..
        /// </summary>
        bool PrintReport();
        /// <summary>
        /// To Advanced Print Report..
        /// </summary>
        bool AdvPrintReport();
        /// <summary>
        /// To Export Report..
        /// </summary>
        string ExportReport();
        /// <summary>
        /// To Email Report..
        /// </summary>
        bool EmailReport(XElement xele);
        /// <summary>
        /// To save the user settings for the Report
        /// </summary>
        bool SaveConfigSettings();
        /// <summary>
        /// To refresh the report..
        /// </summary>
        void RefreshReport();
        /// <summary>
        /// To clear the controls and contents from the report..
        /// </summary>
        void ClearReport();
        /// <summary>
        /// Send SMS from Report
        /// </summary>
        void SMSReport();
        /// <summary>
        /// Sends the report by email in bulk.
        /// </summary>
        void BulkEmailReport();

    }
}
