/*
 * Configures the shared report control to list document status from the form reports procedure.
 */
using TalleTor.Constants;
using System;
using TalleTor.LandevelEnums;

namespace RalbeFen
{
    public class ECMDocumentStatusReport : ECMBaseReportUC
    {
        /// <summary>
        /// The procedure and type reach the base as enum names, while the menu id is converted to
        /// an int.
        /// </summary>
        public ECMDocumentStatusReport(LandevelMenuItemData fmData) :base( fmData, Convert.ToInt32(MenuItemId.ECMDocumentStatusReport),
                                SPName.Rpt_ECMFormReports.ToString(), TransType.DocStatus.ToString())
        {
        }
    }
}
