/*
 * Drives printing, reprinting, multi-voucher printing, validation, cancelling, deleting and Excel
 * import for the medicines opening stock screen. These steps share the view model's header, body
 * and summary data and the _voucherSeries and voucherNo fields. A save or update runs first. When
 * it succeeds, PrintMechanism stamps the voucher identity on the header, removes the last body
 * row, prints, and clears the screen if printing succeeded. Reprints and multi-voucher prints
 * first load a stored voucher from the billing procedure into the view model, then prepare it the
 * same way. Validation is a chain that stops at the first failing check, and cancel and delete
 * reopen their voucher prompt when the entry is not usable. For edited barcode rows, the code
 * records each serial's earlier quantity and locks every cell except QtyToPrint.
 */
using PrivoLia;
using PrivoLia.HospitalManagementModel;
using PrivoLia.TransactionsModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using BrivaVio;
using FensaLia;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using FenlaTra;
using ZendaVan;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Media;
using System.Xml.Linq;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MessageType = TalleTor.LandevelEnums.MessageType;
using TransType = TalleTor.LandevelEnums.TransType;


namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for HSPMedicinesOpeningStockUC.xaml
    /// </summary>
    public partial class HSPMedicinesOpeningStockUC : UserControl, ITransaction
    {
        /// <summary>
        /// For every serial (RMA) entry of every body row, sets PreviousQty to the summed quantity
        /// of all body rows of the same product that carry that serial number. Each row's quantity
        /// comes from GetRMAQty, and a row adds it once for each of its entries with that serial.
        /// EditModeValidations later compares PreviousQty with ValidAvailableQty to work out how
        /// much was sold.
        /// </summary>
        private void SetBarcodePreviousQtyAtEditing()
        {
            foreach (var data in _viewModel._bodyDataSource)
            {
                foreach (RMAData rData in data.RMADataSource)
                {
                    // With the SM, garments or footwear option on, rows are pooled only when they
                    // also match margin, MRP, purchase rate, sales rate, sale discount and the
                    // date part of the expiry. Example: two rows of one product holding serial A,
                    // with RMA quantities 2 and 3 and equal rates, both get PreviousQty 5. If
                    // their MRPs differ, they get 2 and 3.
                    if (LoginUserOptions.EnableSM || LoginUserOptions.EnableGarments || LoginUserOptions.EnableFootwear)
                    {
                        rData.PreviousQty = _viewModel._bodyDataSource.Where(x => x.Product.Id.Equals(data.Product.Id) &&
                                x.MarginPercentage.Equals(data.MarginPercentage) && x.MRP.Equals(data.MRP) &&
                                x.PRate.Equals(data.PRate) && x.SalesRate.Equals(data.SalesRate) &&
                                x.SaleDiscPercentage.Equals(data.SaleDiscPercentage) &&
                                x.ExpiryDate.Date.Equals(data.ExpiryDate.Date) && x.RMADataSource.Where(y => y.SerialNo.Equals(rData.SerialNo)).ToList() != null &&
                                x.RMADataSource.Where(y => y.SerialNo.Equals(rData.SerialNo)).ToList().Count > 0).Sum(x =>
                                                x.RMADataSource.Where(y => y.SerialNo.Equals(rData.SerialNo)).ToList().Sum(y => _viewModel.GetRMAQty(x.IsUnique, x.Qty, x.Product)));
                    }
                    else
                    {
                        // Without those options, product id and serial number alone decide which
                        // rows are summed.
                        rData.PreviousQty = _viewModel._bodyDataSource.Where(x => x.Product.Id.Equals(data.Product.Id) && x.RMADataSource.Where(y => y.SerialNo.Equals(rData.SerialNo)).ToList() != null &&
                                x.RMADataSource.Where(y => y.SerialNo.Equals(rData.SerialNo)).ToList().Count > 0).Sum(x =>
                                                x.RMADataSource.Where(y => y.SerialNo.Equals(rData.SerialNo)).ToList().Sum(y => _viewModel.GetRMAQty(x.IsUnique, x.Qty, x.Product)));
                    }
                }
            }
        }
        /// <summary>
        /// Sets the non editable fields in body.
        /// </summary>
        /// <param name="_bodyDataSource">The body data source.</param>
        /// <param name="dgBody">The dg body.</param>
        public void SetNonEditableFieldsInBody(ObservableCollection<MedicinesOpeningStockBodyData> _bodyDataSource, DataGrid dgBody)
        {
            // i is the grid row index matching bodyData's position in the collection. It advances
            // for every item, locked or not, so ContainerFromIndex(i) refers to the same item as
            // long as the grid shows the items in collection order.
            int i = 0;
            foreach(MedicinesOpeningStockBodyData bodyData in _bodyDataSource)
            {
                // A row is locked only when bvh.ValidationForAllBarcodeTypes returns true for the
                // product's serial-number flag, which is read from the product master by id.
                MstBaseUnitData productData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(bodyData.Product.Id);
                if (_viewModel.bvh.ValidationForAllBarcodeTypes(productData.IsSerialNoProduct))
                {
                    var row = (DataGridRow)dgBody.ItemContainerGenerator.ContainerFromIndex(i);
                    // The row container can be null when the row has not been generated, for
                    // example an off-screen row under WPF virtualization. Updating the layout and
                    // scrolling the item into view gives the generator a chance to create it
                    // before the retry.
                    if (row == null)
                    {
                        dgBody.UpdateLayout();
                        dgBody.ScrollIntoView(dgBody.Items[i]);
                        row = (DataGridRow)dgBody.ItemContainerGenerator.ContainerFromIndex(i);
                    }

                    if (row != null)
                    {
                        DataGridCellsPresenter presenter = GetVisualChild<DataGridCellsPresenter>(row);
                        // The cells presenter may not be in the row's visual tree yet, so the row
                        // is scrolled into view at its first column and searched again. A row that
                        // still has no container or presenter is left fully editable, including
                        // IsBarcodeEditable.
                        if (presenter == null)
                        {
                            dgBody.ScrollIntoView(dgBody.Items[i], dgBody.Columns[0]);
                            presenter = GetVisualChild<DataGridCellsPresenter>(row);
                        }

                        if (presenter != null)
                        {
                            // Every cell is disabled except the one whose column SortMemberPath is
                            // QtyToPrint, so only the print quantity can change on a locked row.
                            // Cells that have no container are skipped.
                            for (int t = 0; t <= dgBody.Columns.Count() - 1; t++)
                            {
                                DataGridCell dataGridCell = (DataGridCell)presenter.ItemContainerGenerator.ContainerFromIndex(t);

                                if (dataGridCell != null)
                                {
                                    if (dataGridCell.Column.SortMemberPath.Equals("QtyToPrint"))
                                    {
                                        dataGridCell.IsEnabled = true;
                                    }
                                    else
                                    {
                                        dataGridCell.IsEnabled = false;
                                    }
                                }
                            }

                            // IsBarcodeEditable is cleared only when the row's cells could be
                            // reached.
                            bodyData.IsBarcodeEditable = false;
                        }
                    }
                }
                i++;
            }
        }

        /// <summary>
        /// Gets the visual child.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="parent">The parent.</param>
        /// <returns>T.</returns>
        public static T GetVisualChild<T>(System.Windows.Media.Visual parent) where T : System.Windows.Media.Visual
        {
            // Depth-first search: each child is tested before its own descendants, and the first
            // match in child order ends the loop. The parent itself is never tested. The result is
            // null when no descendant is of type T, including when the parent has no children.
            T child = default(T);

            int numVisuals = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < numVisuals; i++)
            {
                Visual v = (Visual)VisualTreeHelper.GetChild(parent, i);
                child = v as T;
                if (child == null)
                {
                    child = GetVisualChild<T>(v);
                }
                if (child != null)
                {
                    break;
                }
            }
            return child;
        }
        #region Print
        /// <summary>
        /// Prints the design transaction process.
        /// </summary>
        void PrintDesignTransactionProcess()
        {
            // Opens the print design process for this menu item in transaction mode, passing
            // freshly built empty header, body and summary objects rather than the screen's data.
            var npdh = new NewPrintDesignHelper(_fmData.MenuItemId, PrintMode.Transaction.ToString());
            npdh.PrintDesignProcess(new OpeningStockAdvanceHeaderData(null), new OpeningStockAdvanceBodyData(null),
                new OpeningStockAdvanceSummaryData(), PrintMode.Transaction.ToString());
        }
        /// <summary>
        /// Prints the transaction process.
        /// </summary>
        /// <returns>Boolean.</returns>
        bool PrintTransactionProcess()
        {
            // New entries are saved and edited entries are updated, and printing happens only when
            // that result converts to true. A failed save or update returns false and leaves the
            // screen as it is.
            bool validTransaction = false;
            if (!editMode)
            {
                //Transaction Save Process.
                if (Convert.ToBoolean(TransSaveProcess()))
                {
                    validTransaction = PrintMechanism(Convert.ToInt32(PrintVariations.DoTransactionPrint));   //Print Mechanism.
                }
            }
            else
            {
                //Transaction Update Process.
                if (Convert.ToBoolean(TransUpdateProcess(true)))
                {
                    // editMode is reset before printing, so any clearing after this point runs as
                    // for a new entry, which includes focusing the body grid.
                    SetColorToTheLastVoucherNo();   //Color will paint to Newly Saved Voucher No in Records Data Card.
                    editMode = false;
                    validTransaction = PrintMechanism(Convert.ToInt32(PrintVariations.DoTransactionPrint));   //Print Mechanism.
                    // PrintMechanism clears the screen only after a successful print, so this
                    // branch also clears it on a failed print. After an update, the screen always
                    // ends cleared. After a new save, a failed print keeps the values on screen.
                    if (!validTransaction)
                    {
                        ClearingTheTransactionValues();
                        _viewModel.UpdateFooterData();
                    }
                }
            }
            return validTransaction;
        }
        /// <summary>
        /// Print Mechanism.
        /// </summary>
        /// <param name="printVariation">Print Variation IntValue 1 - DoTransactionPrint, 2 - DoReprint, 3 - PrintOptionSelection</param>
        /// <returns>Boolean.</returns>
        bool PrintMechanism(int printVariation)
        {
            bool validTransaction = false;
            // The header takes its voucher identity from the shared fields, so callers must set
            // _voucherSeries and voucherNo first. VoucherSeriesNo is the two combined by vsd.
            _viewModel._headerData.VoucherSeries = _voucherSeries;
            _viewModel._headerData.VoucherNo = voucherNo;
            _viewModel._headerData.VoucherSeriesNo = vsd.GetVoucherSeriesNoWithCharacter(_viewModel._headerData.VoucherSeries, _viewModel._headerData.VoucherNo);
            NewPrintHelper nph = new NewPrintHelper(_fmData.MenuItemId);
            // The last row is removed from the view model's collection itself before printing, and
            // RowCount is taken afterwards. Example: 4 rows become 3 printed rows with RowCount 3.
            // EditModeValidations likewise leaves the last row out of its checks.
            if (_viewModel._bodyDataSource.Count > 0) _viewModel._bodyDataSource.RemoveAt(_viewModel._bodyDataSource.Count - 1);
            _viewModel._summaryData.RowCount = _viewModel._bodyDataSource.Count;

            // The print helper's result decides whether the transaction counts as done and whether
            // the screen is cleared.
            validTransaction = nph.PrintProcess(_viewModel._headerData, _viewModel._bodyDataSource, _viewModel._summaryData, true, printVariation);

            if (validTransaction)
            {
                ClearingTheTransactionValues();
                _viewModel.UpdateFooterData();
            }
            return validTransaction;
        }
        /// <summary>
        /// Reprints the transaction process.
        /// </summary>
        /// <returns>Boolean - If it returns true then it is Reprint Done Successfully. Otherwise not.</returns>
        bool ReprintTransactionProcess()
        {
            // Returns true whether or not OK was clicked, because the outcome of ReprintMechanism
            // is not used.
            ReprintWindow rpWindow = new ReprintWindow(_fmData.MenuItemId);
            rpWindow.txtVoucherSeries.Focus();
            rpWindow.cwin.ShowDialog();
            if (rpWindow.cwin.OKClicked)
            {
                ReprintMechanism(rpWindow.VoucherSeries, rpWindow.VoucherNo);
            }
            return true;
        }
        /// <summary>
        /// Reprint Mechanism.
        /// </summary>
        /// <param name="reprintVoucherSeries">The reprint voucher series.</param>
        /// <param name="reprintVoucherNo">The reprint voucher no.</param>
        void ReprintMechanism(string reprintVoucherSeries, int reprintVoucherNo)
        {
            // The assignment inside the call stores the requested number in voucherNo, which
            // PrintMechanism later stamps on the header. RefreshTransaction runs after the reprint
            // whatever the print result. An empty series or a number of zero or less calls
            // ReprintTransaction instead.
            if (reprintVoucherNo > 0 && !string.IsNullOrEmpty(reprintVoucherSeries))
            {
                DoReprintMechanism(reprintVoucherSeries, voucherNo = reprintVoucherNo);      //Used for Reprint
                RefreshTransaction();
            }
            else
            {
                ReprintTransaction();
            }
        }
        /// <summary>
        /// Does the reprint mechanism.
        /// </summary>
        /// <param name="voucherSeries_Reprint">The voucher series_ reprint.</param>
        /// <param name="voucherNo_Reprint">The voucher no_ reprint.</param>
        /// <returns>Boolean - If it returns true then it is Reprint Done Successfully. Otherwise not.</returns>
        public bool DoReprintMechanism(string voucherSeries_Reprint, int voucherNo_Reprint)
        {
            try
            {
                //Data for Reprinted.
                XElement voucherElementData = new XElement("Voucher",
                    new XElement("VoucherData",
                        new XAttribute("MenuItemId", _fmData.MenuItemId),
                        new XAttribute("VS", voucherSeries_Reprint),
                        new XAttribute("VN", voucherNo_Reprint)));
                // Retrieves the stored voucher from USP_BILLING with the Retrieve type, sending
                // <Voucher><VoucherData MenuItemId VS VN/></Voucher>.
                string resultData = dch.GetResultFromDataBase(SPName.USP_BILLING.ToString(), voucherElementData, TransType.Retrieve.ToString());
                if (!string.IsNullOrEmpty(resultData))
                {
                    // The screen is cleared before the result is parsed, so a non-empty result
                    // that yields no elements leaves the screen empty and returns false without a
                    // message.
                    ClearingTheTransactionValues();
                    XElement resultXML = cmh.ConvertStringToXElement(resultData);
                    if (resultXML != null && resultXML.HasElements)
                    {
                        string getEditedVoucherVS = tvh.GetEditedVoucherVS(resultXML);
                        // Only the series is taken from the split voucher text here. voucherNo
                        // keeps the value it had on entry, which ReprintMechanism sets to the
                        // requested number.
                        string[] vsAndVnoSplit = vsd.GetVoucherSeriesAndVoucherNoBySpliting(getEditedVoucherVS);
                        _voucherSeries = vsAndVnoSplit[0];
                        _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNo(resultXML, true, true);
                        // The branch combo is bound again after the fill so it shows the view
                        // model's current BranchList.
                        comboBranch.ItemsSource = _viewModel.BranchList;
                        return PrintMechanism(Convert.ToInt32(PrintVariations.DoReprint));
                    }
                }
                else
                {
                    // An empty result is treated as an unknown voucher. After the message,
                    // ReprintTransaction is called. Any exception is shown as a message, and the
                    // method returns false.
                    msh.MessageBox(MessageType.Error, "Please enter valid Voucher No.");
                    ReprintTransaction();
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Exception, ex.Message);
            }
            return false;
        }

        /// <summary>
        /// Multis the voucher print mechanism.
        /// </summary>
        /// <param name="selectedVoucherList">The selected voucher list.</param>
        /// <param name="list">The list.</param>
        /// <param name="printOptionsDataSource">The print options data source.</param>
        public void DoMultiVoucherPrintMechanism(List<MultiVoucherPrintingData> selectedVoucherList, List<PrintOptionsData> list, ObservableCollection<PrintOptionsData> printOptionsDataSource)
        {
            try
            {
                // Each selected voucher is retrieved, loaded into the shared view model and
                // printed in turn, so each one overwrites the previous one's screen data. Vouchers
                // whose result is empty or has no elements are skipped without a message. The try
                // block wraps the whole loop, so an exception stops the remaining vouchers.
                if (selectedVoucherList != null && selectedVoucherList.Count > 0)
                {
                    foreach (var selectedVoucherData in selectedVoucherList)
                    {
                        //Data for Reprinted.
                        XElement voucherElementData = new XElement("Voucher",
                            new XElement("VoucherData",
                                new XAttribute("MenuItemId", _fmData.MenuItemId),
                                new XAttribute("VS", selectedVoucherData.VS),
                                new XAttribute("VN", Convert.ToInt32(selectedVoucherData.VN))));
                        string resultData = dch.GetResultFromDataBase(SPName.USP_BILLING.ToString(), voucherElementData, TransType.Retrieve.ToString());
                        if (!string.IsNullOrEmpty(resultData))
                        {
                            ClearingTheTransactionValues();
                            XElement resultXML = cmh.ConvertStringToXElement(resultData);
                            if (resultXML != null && resultXML.HasElements)
                            {
                                string getEditedVoucherVS = tvh.GetEditedVoucherVS(resultXML);
                                string[] vsAndVnoSplit = vsd.GetVoucherSeriesAndVoucherNoBySpliting(getEditedVoucherVS);
                                _voucherSeries = vsAndVnoSplit[0];
                                // Unlike the single reprint, both series and number come from
                                // splitting the stored voucher's edited series text.
                                voucherNo = Convert.ToInt32(vsAndVnoSplit[1]);
                                _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNo(resultXML, true, true);
                                MultiVoucherPrintMechanism(Convert.ToInt32(PrintVariations.DoReprint), list, printOptionsDataSource);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Exception, ex.Message);
            }
        }

        /// <summary>
        /// Multis the voucher print mechanism.
        /// </summary>
        /// <param name="printVariation">The print variation.</param>
        /// <param name="list">The list.</param>
        /// <param name="printOptionsDataSource">The print options data source.</param>
        private void MultiVoucherPrintMechanism(int printVariation, List<PrintOptionsData> list, ObservableCollection<PrintOptionsData> printOptionsDataSource)
        {
            // Prepares the header and body like PrintMechanism but prints through the chosen
            // designs. It returns no result and does not clear the screen afterwards.
            _viewModel._headerData.VoucherSeries = _voucherSeries;
            _viewModel._headerData.VoucherNo = voucherNo;
            _viewModel._headerData.VoucherSeriesNo = vsd.GetVoucherSeriesNoWithCharacter(_viewModel._headerData.VoucherSeries, _viewModel._headerData.VoucherNo);
            NewPrintHelper nph = new NewPrintHelper(_fmData.MenuItemId);
            if (_viewModel._bodyDataSource.Count > 0) _viewModel._bodyDataSource.RemoveAt(_viewModel._bodyDataSource.Count - 1);
            _viewModel._summaryData.RowCount = _viewModel._bodyDataSource.Count;

            nph.PrintProcessForSelectedDesign(list, printOptionsDataSource, _viewModel._headerData, _viewModel._bodyDataSource, _viewModel._summaryData, printVariation);
        }
        #endregion

        #region Transaction
        /// <summary>
        /// Configures the transaction process.
        /// </summary>
        /// <returns>Boolean.</returns>
        bool ConfigureTransactionProcess()
        {
            // A positive BaseMenuItemId selects the two-argument configuration call, and otherwise
            // 1 is passed as an extra argument. Either way the method returns true.
            if (_fmData.BaseMenuItemId > 0)
            {
                ch.ConfigurationInTransactions(_fmData, this);
            }
            else
            {
                ch.ConfigurationInTransactions(_fmData, this, 1);
            }

            return true;
        }
        /// <summary>
        /// Valids the transaction process.
        /// </summary>
        /// <returns>Boolean.</returns>
        bool ValidTransactionProcess()
        {
            // Passes the result of DoTransactionValidation straight through.
            if (DoTransactionValidation())
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Does the transaction validation.
        /// </summary>
        /// <returns>Boolean.</returns>
        bool DoTransactionValidation()
        {
            // Checks run in a fixed order: view model header, user-required header fields,
            // integrated inventory accounts, view model body, user-required body fields, then
            // edit-mode quantities. InteratedInventoryValidation and EditModeValidations show
            // their own messages. The other failures get the generic header or body message here.
            bool headerTransaction = _viewModel.DoHeaderTransactionValidation();
            if (headerTransaction)
            {
                bool userRequiredHeaderValidation = ch.DoUserRequiredHeaderValidation(wpHeader);
                if (userRequiredHeaderValidation)
                {
                    if (InteratedInventoryValidation())
                    {
                        bool bodyTransaction = _viewModel.DoBodyTransactionValidationForOpeningStock();
                        if (bodyTransaction)
                        {
                            bool userRequiredBody = ch.DoUserRequiredBodyValidation(dgBody, _viewModel._bodyDataSource, _viewModel._bodyDataSource.Count, userRequiredBodyDict);
                            if (userRequiredBody)
                            {
                                if (EditModeValidations())
                                {
                                    return true;
                                }
                            }
                            else
                            {
                                msh.MessageBox(MessageType.Error, "Please enter the required fields in Body.");
                            }
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Error, "Please enter the required fields in Body.");
                        }
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Error, "Please enter the required fields in Header.");
                }
            }
            else
            {
                msh.MessageBox(MessageType.Error, "Please enter the required fields in Header.");
            }
            return false;
        }

        /// <summary>
        /// New entries always pass. In edit mode, every body row except the last is checked, and
        /// the first failing row returns false with a message. result starts false and only a
        /// checked row can set it. Example: a body with one row gives count 1, which is not below
        /// Count 1, so nothing is checked and the method returns false with no message.
        /// </summary>
        private bool EditModeValidations()
        {
            bool result = false;
            if(editMode)
            {
                int count = 0;
                foreach (var data in _viewModel._bodyDataSource)
                {
                    count = count + 1;
                    if (count < _viewModel._bodyDataSource.Count)
                    {
                        if (data.RMADataSource != null && data.RMADataSource.Count > 0)
                        {
                            foreach (RMAData rmaData in data.RMADataSource)
                            {
                                // A serial passes when ValidAvailableQty exceeds PreviousQty.
                                // Otherwise the sold part, PreviousQty minus ValidAvailableQty,
                                // must not exceed the row's RMA quantity. Example: PreviousQty 10
                                // and ValidAvailableQty 4 mean 6 were sold, so GetRMAQty must be
                                // at least 6.
                                if(rmaData.ValidAvailableQty > rmaData.PreviousQty)
                                {
                                    result = true;
                                }
                                else
                                {
                                    if (_viewModel.GetRMAQty(data.IsUnique, data.Qty, data.Product) >= rmaData.PreviousQty - rmaData.ValidAvailableQty)
                                    {
                                        result = true;
                                    }
                                    else
                                    {
                                        msh.MessageBox(MessageType.Error, "Some of the Qty of the Barcode " + rmaData.SerialNo + " in the Row No" + count.ToString() + " was sold .So the barcode qty should be greater than or equal to " + (rmaData.PreviousQty - rmaData.ValidAvailableQty).ToString() + ".");
                                        return false;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Rows without serial entries are checked only when negative stock is
                            // disallowed, with the same rule applied to the row's Qty. Example:
                            // PreviousQty 12.5 and ValidAvailableQty 2.25 require Qty of at least
                            // 10.25, and the message rounds that figure to 2 decimals.
                            if (LoginUserOptions.DoNotAllowNegativeStock)
                            {
                                if (data.ValidAvailableQty > data.PreviousQty)
                                {
                                    result = true;
                                }
                                else
                                {
                                    if (data.Qty >= data.PreviousQty - data.ValidAvailableQty)
                                    {
                                        result = true;
                                    }
                                    else
                                    {
                                        msh.MessageBox(MessageType.Error, "Some of the Qty of the product " + data.Product.Name + " in the Row No" + count.ToString() + " was sold .So the qty should be greater than or equal to " + Math.Round(data.PreviousQty - data.ValidAvailableQty,2).ToString() + ".");
                                        return false;
                                    }
                                }                                
                            }
                            else
                            {
                                result = true;
                            }
                        }                        
                    }
                }
            }
            else
            {
                return true;
            }            
            return result;
        }
        /// <summary>
        /// With integrated inventory on, both Account and ContraAccount must be set and have
        /// positive ids. With it off, this check always passes.
        /// </summary>
        bool InteratedInventoryValidation()
        {
            if (LoginUserOptions.EnableIntegratedInventory)
            {
                if (_viewModel._headerData.Account != null && _viewModel._headerData.Account.Id > 0
                && _viewModel._headerData.ContraAccount != null && _viewModel._headerData.ContraAccount.Id > 0)
                {
                    return true;
                }
                else
                {
                    msh.MessageBox(MessageType.Error, "Account or Contra Account should not be empty.");
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Clearing The Transaction Values
        /// </summary>
        void ClearingTheTransactionValues()
        {

            // Header values are cleared first, then body values.
            ClearingHeaderValues();
            ClearingProductsBodyValues();
        }
        /// <summary>
        /// Clearing Header Values
        /// </summary>
        void ClearingHeaderValues()
        {
            // Both date pickers are cleared, the header ExpiryDate goes back to the session
            // default date, and the view model clears its text fields.
            dpDate.ClearSelDate();
            _viewModel._headerData.ExpiryDate = LoginUserSession._defaultDate;
            dpRefBillDate.ClearSelDate();
            _viewModel.ClearingTextFields();
        }
        /// <summary>
        /// Clearing Product Body Values
        /// </summary>
        void ClearingProductsBodyValues()
        {
            _viewModel.ClearingProductsBodyValues();
            // The grid is bound again to the collection the view model holds after clearing. Focus
            // moves to the grid only outside edit mode.
            dgBody.ItemsSource = _viewModel._bodyDataSource;
            if(!editMode)
                ch.GotFocusToBodyDataGrid(dgBody);
        }

        /// <summary>
        /// Cancel Mechanism.
        /// </summary>
        void CancelMechanism()
        {
            // On OK with a positive number and a non-empty series, CheckForVoucherCancellation
            // must pass first, or an 'Already Cancelled' message is shown. VoucherDeleteValidation
            // must pass next, or a 'products were sold' message is shown. An unusable entry
            // reopens this prompt recursively, and closing without OK ends the process.
            NewEditTransactionWindow editWindow = new NewEditTransactionWindow(_fmData, "Cancel Transaction");
            editWindow.txtVoucherNo.Focus();
            editWindow.cwin.ShowDialog();
            if (editWindow.cwin.OKClicked)
            {
                if (editWindow.VoucherNo > 0 && !string.IsNullOrEmpty(editWindow.VoucherSeries))
                {
                    if (ch.CheckForVoucherCancellation(editWindow.VoucherSeries, editWindow.VoucherNo, _fmData.MenuItemId))
                    {
                        if (new VoucherDataHelper().VoucherDeleteValidation(editWindow.VoucherSeries, editWindow.VoucherNo, _fmData.MenuItemId))
                        {
                            CancelMechanism(editWindow.VoucherSeries, editWindow.VoucherNo);
                        }
                        else
                        {
                            string voucherSeriesNo_Read = vsd.GetVoucherSeriesNoWithCharacter(editWindow.VoucherSeries, editWindow.VoucherNo);
                            msh.MessageBox(MessageType.Error, "Transaction '" + voucherSeriesNo_Read + "' can not be deleted \n because of some of the products were sold.");
                        }
                    }
                    else
                    {
                        string voucherSeriesNo_Read = vsd.GetVoucherSeriesNoWithCharacter(editWindow.VoucherSeries, editWindow.VoucherNo);
                        msh.MessageBox(MessageType.Error, "Transaction '" + voucherSeriesNo_Read + "' Already Cancelled");
                    }
                }
                else
                {
                    CancelMechanism();
                }
            }
        }
        /// <summary>
        /// Cancel Mechanism.
        /// </summary>
        /// <param name="cancelVoucherSeries">Cancel Voucher Series</param>
        /// <param name="cancelVoucherNo">Cancel Voucher No.</param>
        void CancelMechanism(string cancelVoucherSeries, int cancelVoucherNo)
        {
            if (cancelVoucherNo > 0 && !string.IsNullOrEmpty(cancelVoucherSeries))
            {
               
                // A result of 3 reopens the prompt. A result of 1 fetches the cancelled voucher
                // XML and, when it is present, posts it to USP_BILLING with the
                // CancelOpenStockQtyUpdation type. Any other result does nothing more here.
                int result = ch.TransactionsCancellationProcess(_fmData, cancelVoucherSeries, cancelVoucherNo, SPName.USP_TRANSACTIONS.ToString());
                if (result == 3)
                {
                    CancelMechanism();
                }
                else if (result == 1)
                {
                    XElement xelm = ch.GetCancelledXelementForUpdate(_fmData, cancelVoucherSeries, cancelVoucherNo);
                    if (xelm != null)
                    {
                    ch.GetCancelVoucherDataInsertionAndVoucherStatusUpdation(xelm, SPName.USP_BILLING.ToString(), TransType.CancelOpenStockQtyUpdation.ToString(), _fmData);
                    }
                }
            }
            else
            {
                CancelMechanism();
            }
        }
        /// <summary>
        /// Delete Mechanism.
        /// </summary>
        void DeleteMechanism()
        {
            // The prompt receives the header's date string. After OK, the stored-usage check runs
            // with "delete" as the message wording, and a failure ends the process without
            // reopening the prompt.
            NewDeleteTransactionWindow deleteWindow = new NewDeleteTransactionWindow(_viewModel._headerData.DateAsString, _fmData);
            deleteWindow.txtVoucherNo.Focus();
            deleteWindow.cwin.ShowDialog();
            if (deleteWindow.cwin.OKClicked)
            {
                if(ValidationForAccountingInputQtyEditAndDelete(deleteWindow.VoucherSeries, deleteWindow.VoucherNo, "delete"))
                {
                    DeleteMechanism(deleteWindow.VoucherSeries, deleteWindow.VoucherNo);
                }
            }
        }
        /// <summary>
        /// Delete Mechanism.
        /// </summary>
        /// <param name="deleteVoucherSeries">Delete Voucher Series</param>
        /// <param name="deleteVoucherNo">Delete Voucher No.</param>
        void DeleteMechanism(string deleteVoucherSeries, int deleteVoucherNo)
        {
            if (deleteVoucherNo > 0 && !string.IsNullOrEmpty(deleteVoucherSeries))
            {
                // VoucherDeleteValidation is a second usage check before deletion. A deletion
                // result of 3 reopens the prompt, and any other result refreshes the screen.
                if (new VoucherDataHelper().VoucherDeleteValidation(deleteVoucherSeries, deleteVoucherNo, _fmData.MenuItemId))
                {
                    int result = ch.TransactionsDeletionProcessForAccounting(_fmData, deleteVoucherSeries, deleteVoucherNo, SPName.USP_TRANSACTIONS.ToString());

                    if(result == 3)
                    {
                        DeleteMechanism();
                    }
                    else
                    {
                        RefreshTransaction();
                    }
                }
                else
                {
                    string voucherSeriesNo_Read = vsd.GetVoucherSeriesNoWithCharacter(deleteVoucherSeries, deleteVoucherNo);
                    msh.MessageBox(MessageType.Error, "Transaction '" + voucherSeriesNo_Read + "' can not be deleted \n because of some of the products were sold.");
                }
            }
            else
            {
                DeleteMechanism();
            }
        }

        /// <summary>
        /// Sends the menu item id and the combined series-and-number text to a usage check. The RMA
        /// option chooses the RMA procedure, and otherwise the barcode operations procedure is
        /// used. In both branches "1" blocks the action with a message using delOredit, any other
        /// non-empty result passes, and an empty result fails without a message.
        /// </summary>
        private bool ValidationForAccountingInputQtyEditAndDelete(string vs, int vn, string delOredit)
        {
            string voucherSeriesNo_Read = vsd.GetVoucherSeriesNoWithCharacter(vs, vn);
            XElement deleteData = new XElement("Voucher",
                    new XElement("VoucherData",
                        new XAttribute("MenuItemId", _fmData.MenuItemId),
                        new XAttribute("VoucherNo", voucherSeriesNo_Read)));

            string resultData = string.Empty;
            if (LoginUserOptions.EnableRMA)
            {
                resultData = dch.GetResultFromDataBase(SPName.USP_TransRefParent_FetchMaxUpdatedQty.ToString(), deleteData, TransType.RMADataValidationForTransDelete.ToString());

                if (!string.IsNullOrEmpty(resultData))
                {
                    if (resultData == "1")
                    {
                        msh.MessageBox(MessageType.Error, "You can't " + delOredit + " this transaction " + voucherSeriesNo_Read + " because some of the barcodes were sold or used.");
                        return false;
                    }
                    return true;
                }
                return false;
            }
            else
            {
                resultData = dch.GetResultFromDataBase(SPName.Ecom_SP_Supp_BarcodeOperations.ToString(), deleteData, TransType.OpeningStockQtyValidation.ToString());

                if (!string.IsNullOrEmpty(resultData))
                {
                    if (resultData == "1")
                    {
                        msh.MessageBox(MessageType.Error, "You can't " + delOredit + " this transaction " + voucherSeriesNo_Read + " because some of the products were sold or used.");
                        return false;
                    }
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Imports the excel process.
        /// </summary>
        void ImportFromExcelProcess()
        {
            try
            {
                // The path comes from a file dialog, and Excel is started through COM interop. The
                // first worksheet whose name equals the body grid's Name has its used range passed
                // to FillingValuesToBody. The workbook is then closed with its save flag set to
                // true, and Excel quits. Errors are shown as an exception message.
                string _path = ih.OpenDialogBox();
                if (!string.IsNullOrEmpty(_path))
                {
                    var excelApp = new Microsoft.Office.Interop.Excel.Application();
                    Microsoft.Office.Interop.Excel.Workbook xlWorkBook = excelApp.Workbooks.Open(_path);
                    foreach (Microsoft.Office.Interop.Excel.Worksheet worksheet in xlWorkBook.Worksheets)
                    {
                        if (worksheet.Name == dgBody.Name.ToString())
                        {
                            Microsoft.Office.Interop.Excel.Worksheet workSheet = (Microsoft.Office.Interop.Excel.Worksheet)xlWorkBook.Sheets[dgBody.Name.ToString()];
                            Microsoft.Office.Interop.Excel.Range range = workSheet.UsedRange;
                            FillingValuesToBody(range, _path, worksheet.Name);
                            xlWorkBook.Close(true, Type.Missing, Type.Missing);
                            excelApp.Quit();
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Exception, ex.Message);
            }
        }
        #endregion
    }
}
