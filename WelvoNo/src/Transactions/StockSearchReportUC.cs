/*
 * Hosts the stock search report on a DynamicUserReports base and adds barcode maintenance actions
 * to it. The constructor builds a five-entry context menu, attaches it to the grid and calls
 * EnableQtyToPrintToEditMode. ButtonProcess sends button clicks one of three ways: it checks the
 * filters before viewing, opens an updation control over every grid row, or hands the click to the
 * base class. Context menu clicks work on the single row held in the menu's Tag. Every updation
 * path except rename refreshes the grid summary afterwards.
 */
using GarlaRex.ControlFactory;
using GarlaRex.UserReports;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using ZendaVan.FusilDesigner;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace WelvoNo.Transactions
{
    public class StockSearchReportUC : DynamicUserReports
    {
        /// <summary>
        /// Kept so Validation can read the selected report options through _reportOptData. The same
        /// object is also passed to the base constructor.
        /// </summary>
        private FusilUserReportData _reportData;
        /// <summary>
        /// A single menu instance is used for the control's whole lifetime. Its Tag is what every
        /// click handler reads as the target row.
        /// </summary>
        private CustomContextMenu _contextMenu;

        /// <summary>
        /// The base constructor runs first with the same fmData and reportData. GetMenuItem then
        /// fills the menu, and the filled menu is handed to the grid under the name "Barcodes".
        /// </summary>
        public StockSearchReportUC(FusilMenuItemData fmData, FusilUserReportData reportData) : base(fmData, reportData)
        {
            _reportData = reportData;
            _contextMenu = new CustomContextMenu();
           
            GetMenuItem();

            _design.AddContextMenuToGrid(_contextMenu, "Barcodes");
             _design.EnableQtyToPrintToEditMode();
        }

        /// <summary>
        /// A null columnData is ignored, so nothing runs and nothing is forwarded. Otherwise the
        /// names handled here are View, UpdateRSP, UpdateToken, UpdateAttributes and UpdateWSP;
        /// every other name goes to the base handler.
        /// </summary>
        public override void ButtonProcess(object sender, RoutedEventArgs e, FusilReportColumnsData columnData, DynamicReportDataObject rowData)
        {
            if (columnData != null)
            {
                // Columns whose TabName starts with "B" always go to the base handler, even when
                // their ColumnName matches a case below.
                if (columnData.TabName.StartsWith("B"))
                {
                    base.ButtonProcess(sender, e, columnData, rowData);
                }
                else
                {
                    switch (columnData.ColumnName)
                    {
                        case "View":
                            // View reaches the base handler only when Validation passes. On
                            // failure Validation has already shown its message, and the click ends
                            // here.
                            if (Validation())
                                base.ButtonProcess(sender, e, columnData, rowData);
                            break;
                        // The four update cases ignore sender, e and rowData and work on all grid
                        // rows, not on the clicked row.
                        case "UpdateRSP":
                            UpdateRSPProcess();
                            break;
                        case "UpdateToken":
                            UpdateTokenProcess();
                            break;
                        case "UpdateAttributes":
                            UpdateAttributesProcess();
                            break;
                        case "UpdateWSP":
                            UpdateWSPProcess();
                            break;

                        default:
                            base.ButtonProcess(sender, e, columnData, rowData);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// When LoginUserOptions.EnableWSP is false, this returns without any message, even though
        /// the UpdateWSP button still routes here.
        /// </summary>
        private void UpdateWSPProcess()
        {
            if (LoginUserOptions.EnableWSP)
            {
                List<DynamicReportDataObject> rowData = _design.GetBodyDataSource();
                // Receives the whole body data source, so the control sees every grid row. The
                // summary refresh runs inside the using block, after the control is constructed
                // and before it is disposed.
                using (CYRARELBarcodesWSPUpdationUC uc = new CYRARELBarcodesWSPUpdationUC(rowData))
                {
                    _design.UpdateSummary();
                }
            }
        }

        /// <summary>
        /// Follows the UpdateWSPProcess pattern but with no option check. All grid rows go to the
        /// attributes control, and the summary is refreshed before disposal.
        /// </summary>
        private void UpdateAttributesProcess()
        {
            List<DynamicReportDataObject> rowData = _design.GetBodyDataSource();
            using (CYRARELBarcodeAttributesUpdationUC uc = new CYRARELBarcodeAttributesUpdationUC(rowData))
            {
                _design.UpdateSummary();
            }
        }

        /// <summary>
        /// Token updation over all grid rows; no option check applies.
        /// </summary>
        private void UpdateTokenProcess()
        {
            List<DynamicReportDataObject> rowData = _design.GetBodyDataSource();
            using (CYRARELBarcodesTokenUpdationUC uc = new CYRARELBarcodesTokenUpdationUC(rowData))
            {
                _design.UpdateSummary();
            }
        }

        /// <summary>
        /// Rates updation over all grid rows, reached from the "UpdateRSP" button.
        /// </summary>
        private void UpdateRSPProcess()
        {
            List<DynamicReportDataObject> rowData = _design.GetBodyDataSource();
            using (CYRARELBarcodesRatesUpdationUC uc = new CYRARELBarcodesRatesUpdationUC(rowData))
            {
                _design.UpdateSummary();
            }
        }

        /// <summary>
        /// Requires at least one narrowing filter: either one of seven master-data options with an
        /// Id above 0, or a non-empty PartNo or Barcode. The || chain stops at the first match.
        /// Example: with only FromDate and ToDate filled, every Id is 0 and both strings are empty,
        /// so the error box is shown and false is returned. The dates themselves are never checked.
        /// </summary>
        private bool Validation()
        {
            if (_reportData._reportOptData.GetCommonMstDataResultOfMember(FCols.Product.ToString()).Id > 0 ||
                _reportData._reportOptData.GetCommonMstDataResultOfMember(FCols.Brand.ToString()).Id > 0 ||
                _reportData._reportOptData.GetCommonMstDataResultOfMember(FCols.Category.ToString()).Id > 0 ||
                _reportData._reportOptData.GetCommonMstDataResultOfMember(FCols.SubCategory.ToString()).Id > 0 ||
                _reportData._reportOptData.GetCommonMstDataResultOfMember(FCols.OurBarcodeType.ToString()).Id > 0 ||
                _reportData._reportOptData.GetCommonMstDataResultOfMember(FCols.Colour.ToString()).Id > 0 ||
                _reportData._reportOptData.GetCommonMstDataResultOfMember(FCols.Size.ToString()).Id > 0 ||
                !string.IsNullOrEmpty(_reportData._reportOptData.GetStringResultOfMember(FCols.PartNo.ToString())) ||
                !string.IsNullOrEmpty(_reportData._reportOptData.GetStringResultOfMember(FCols.Barcode.ToString())))
                return true;
            else
            {
                // The message is shown here before false is returned, so callers do not report the
                // failure themselves.
                CustomMessageBox mBox = new CustomMessageBox(TalleTor.LandevelEnums.MessageType.Error, "Please select atleast one Attribute.");
                mBox.ShowDialog();
                return false;
            }
        }

        /// <summary>
        /// Clears the items first so a repeat call does not add the five entries twice. They appear
        /// in Add order: Rename, Rates, Attributes, Token, WSP. The WSP entry is added whatever
        /// EnableWSP is set to; its handler makes that check.
        /// </summary>
        private void GetMenuItem()
        {
            _contextMenu.Items.Clear();
            MenuItem renameBarcone = new MenuItem();
            renameBarcone.Header = "Barcode Rename";
            renameBarcone.Click += rgfbarRenameMi_Click;

            MenuItem ratesUpdation = new MenuItem();
            ratesUpdation.Header = "Barcode Rates Updation";
            ratesUpdation.Click += rgfbarRatesUpdationMi_Click;
            
            MenuItem AttributesUpdation = new MenuItem();
            AttributesUpdation.Header = "Barcode Attributes Updation";
            AttributesUpdation.Click += rgfbarAttributesUpdationMi_Click;

            MenuItem tokenUpdation = new MenuItem();
            tokenUpdation.Header = "Barcode Token Updation";
            tokenUpdation.Click += rgfbarTokenUpdationMi_Click;
            
            MenuItem wspUpdation = new MenuItem();
            wspUpdation.Header = "Barcode WSP Updation";
            wspUpdation.Click += rgfbarWSPUpdationMi_Click;

            _contextMenu.Items.Add(renameBarcone);
            _contextMenu.Items.Add(ratesUpdation);
            _contextMenu.Items.Add(AttributesUpdation);
            _contextMenu.Items.Add(tokenUpdation);
            _contextMenu.Items.Add(wspUpdation);


        }

        /// <summary>
        /// Menu handlers act on a single row, and only when _contextMenu.Tag holds a
        /// DynamicReportDataObject; otherwise the click does nothing. Here the EnableWSP check
        /// comes first, so with it off the click has no effect even when Tag holds a row.
        /// </summary>
        private void rgfbarWSPUpdationMi_Click(object sender, RoutedEventArgs e)
        {
            if (LoginUserOptions.EnableWSP)
            {
                MenuItem mi = sender as MenuItem;
                if (mi != null)
                {
                    if (_contextMenu.Tag != null && _contextMenu.Tag is DynamicReportDataObject)
                    {
                        DynamicReportDataObject rowData = _contextMenu.Tag as DynamicReportDataObject;
                        if (rowData != null)
                        {
                            // Passes one row, whereas UpdateWSPProcess passes the whole row list
                            // to the same control type.
                            using (CYRARELBarcodesWSPUpdationUC uc = new CYRARELBarcodesWSPUpdationUC(rowData))
                            {
                                _design.UpdateSummary();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same Tag checks as the WSP handler but without the EnableWSP gate. Only the
        /// selected row goes to the token control.
        /// </summary>
        private void rgfbarTokenUpdationMi_Click(object sender, RoutedEventArgs e)
        {
            MenuItem mi = sender as MenuItem;
            if (mi != null)
            {
                if (_contextMenu.Tag != null && _contextMenu.Tag is DynamicReportDataObject)
                {
                    DynamicReportDataObject rowData = _contextMenu.Tag as DynamicReportDataObject;
                    if (rowData != null)
                    {
                        using (CYRARELBarcodesTokenUpdationUC uc = new CYRARELBarcodesTokenUpdationUC(rowData))
                        {
                            _design.UpdateSummary();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same checks as the token handler. The single Tag row goes to the attributes control,
        /// followed by a summary refresh.
        /// </summary>
        private void rgfbarAttributesUpdationMi_Click(object sender, RoutedEventArgs e)
        {
            MenuItem mi = sender as MenuItem;
            if (mi != null)
            {
                if (_contextMenu.Tag != null && _contextMenu.Tag is DynamicReportDataObject)
                {
                    DynamicReportDataObject rowData = _contextMenu.Tag as DynamicReportDataObject;
                    if (rowData != null)
                    {
                        using (CYRARELBarcodeAttributesUpdationUC uc = new CYRARELBarcodeAttributesUpdationUC(rowData))
                        {
                            _design.UpdateSummary();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same checks again. The single Tag row goes to the rates control, the same type that
        /// UpdateRSPProcess fills with all rows.
        /// </summary>
        private void rgfbarRatesUpdationMi_Click(object sender, RoutedEventArgs e)
        {
            MenuItem mi = sender as MenuItem;
            if (mi != null)
            {
                if (_contextMenu.Tag != null && _contextMenu.Tag is DynamicReportDataObject)
                {
                    DynamicReportDataObject rowData = _contextMenu.Tag as DynamicReportDataObject;
                    if (rowData != null)
                    {
                        using (CYRARELBarcodesRatesUpdationUC uc = new CYRARELBarcodesRatesUpdationUC(rowData))
                        {
                            _design.UpdateSummary();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Unlike the other handlers, rename does not call UpdateSummary. The control is only
        /// constructed and then disposed.
        /// </summary>
        private void rgfbarRenameMi_Click(object sender, RoutedEventArgs e)
        {
            MenuItem mi = sender as MenuItem;
            if (mi != null)
            {
                if (_contextMenu.Tag != null && _contextMenu.Tag is DynamicReportDataObject)
                {
                    DynamicReportDataObject rowData = _contextMenu.Tag as DynamicReportDataObject;
                    if (rowData != null)
                    {
                        using (CYRARELBarcodeRenameUC uc = new CYRARELBarcodeRenameUC(rowData))
                        {

                        }
                    }
                }
            }
        }
    }
}
