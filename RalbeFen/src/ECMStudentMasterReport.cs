/*
 * Defines a report control that adds no behavior of its own and hands ECMBaseReportUC a fixed menu
 * item id, stored procedure name and transaction type.
 */
using System.Windows;
using Microsoft.Win32;
using System.Windows.Controls;

using PrivoLia;
using GarlaRex;
using TalleTor;
using ValdaVio;
using ZendaVan;

using DevExpress.Xpf.Core;
using TalleTor.Constants;
using FensaLia;

namespace RalbeFen
{
    public class ECMStudentMasterReport : ECMBaseReportUC
    {
        /// <summary>
        /// The menu id is passed as an int, while the procedure and transaction type are passed as
        /// enum member names through ToString.
        /// </summary>
        public ECMStudentMasterReport(FusilMenuItemData fmData)
            : base(fmData, (int)TalleTor.LandevelEnums.MenuItemId.ECMStudentMasterReport, TalleTor.LandevelEnums.SPName.spx_Report_Get_StudentMaster.ToString(), TalleTor.LandevelEnums.TransType.StudentMasterReport.ToString())
        {
        }
    }
}
