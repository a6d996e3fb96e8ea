/*
 * Defines the purchase indent report as a listing report that adds no logic of its own and only
 * hands its menu data and three fixed settings to the base class constructor.
 */
using System;
using PrivoLia;
using GarlaRex;
using DevExpress.Xpf.Editors;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor;
using DevExpress.Xpf.Editors.Settings;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using ValdaVio;
using System.Windows;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    public class PurchaseIndentReport: PurchaseBaseListingReportUC
    {
        /// <summary>
        /// The stored procedure named here is the one called GetPurchaseBillListingReport, and the
        /// transaction type string passed with it is PurchaseIndent; both enum values are turned
        /// into strings with ToString.
        /// </summary>
        public PurchaseIndentReport(LandevelMenuItemData fmData)
            : base(fmData, Convert.ToInt32(MenuItemId.PurchaseIndentReport), SPName.GetPurchaseBillListingReport.ToString(), TransType.PurchaseIndent.ToString())
        {
        }
    }
}
