/*
 * Builds the XML "Trans" document that saves an accounting POS voucher, and loads an existing
 * voucher back into the form for editing. Save starts from GetXElementForSave: it resolves the
 * voucher series, then gathers one child element per section (header, products, ledger, stock,
 * charges, summary, collection, loyalty and so on) from the view model. A second overload does the
 * same for a single imported bill, limited to the rows passed in. Editing runs TransactionEdit,
 * then EditMechanism's checks (validity, cancellation, pending use, barcode use, OTP), then
 * DoEditMechanism, which fetches the voucher, refills the view model and sets editMode,
 * editedVoucherNo and editedVoucherSeries. Those fields then shape the next save.
 */
using DevExpress.Utils;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml.Linq;
using PrivoLia;
using System.Windows;
using System.Windows.Controls;
using GarlaRex;
using GarlaRex.ControlFactory;
using PrivoLia.TransactionsModel;
using ValdaVio;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for AccountingPosUC.xaml
    /// </summary>
    public partial class AccountingPosUC : UserControl, ITransaction
    {
        #region Accounting POS XElement Part

        /// <summary>
        /// Assembles the full save document from the current form state. The order of the Add calls
        /// sets the order of the children under "Trans". In edit mode the VoucherData element is
        /// left out.
        /// </summary>
        private XElement GetXElementForSave()
        {
            // Root element; every section element below is added as a direct child of it.
            XElement xele = new XElement("Trans");
            //HeaderData
            if (!editMode)
                _viewModel._headerData.TransactedUser = LoginUserSession._userName;
            // Resolves the voucher series from the menu item, date and the series texts of branch,
            // party, executive and voucher type. The current _voucherSeries is passed in and the
            // field is overwritten with the result. This must run before the next line, which
            // builds the voucher data from the updated series.
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, _viewModel._headerData.Date, _viewModel._headerData.Branch.VoucherSeriesText, _viewModel._headerData.Party.VoucherSeriesText, _viewModel._headerData.Executive.VoucherSeriesText, _viewModel._headerData.VoucherType.VoucherSeriesText, string.Empty, string.Empty, _viewModel._headerData.ManualVoucher, _voucherSeries);
            // Built in both modes because CreatedTime is read from it below, even though edit mode
            // does not add it to the document.
            XElement voucherDataXElement = ch.GetAdvancedVoucherDataXElement(_fmData.MenuItemId, _voucherSeries, voucherNo, editedVoucherNo, editMode, _viewModel._transId, _viewModel._headerData.ManualVoucher);
            // Reduces the created timestamp to a six-digit time string, for example a CreatedTime
            // of 14:05:09 becomes "140509". This has to be set before GetHeaderDataXElement so the
            // header carries it.
            _viewModel._headerData.CreatedTime = string.Format("{0:HHmmss}", Convert.ToDateTime(voucherDataXElement.Element("VoucherData").Attribute("CreatedTime").Value));
            XElement headerDataXElement = _viewModel.GetHeaderDataXElement();
            XElement productsDataXElement;
            // With barcodes allowed in accounting sales, product rows come from the barcode-aware
            // builder; otherwise the plain row-wise builder is used. Either way a single products
            // element is produced.
            if (LoginUserOptions.AllowBarcodesInAccountingSales)
                productsDataXElement = _viewModel.GetProductsDataXElementRowWiseForSMBarcodes();
            else
                productsDataXElement = _viewModel.GetProductsDataXElementRowWise();
            XElement pendingDataXElement = new XElement("Pending");
            XElement summaryLevelExchange = _viewModel.GetPendingBalanceDataXElementForExchange();
            XElement PendingSetoffDataXElement = _viewModel.GetPendingSetoffDataXElement();

            // Added unchanged at the end of the document as an empty "Pending" element.
            XElement pendingSetoff = new XElement("Pending");
            XElement ledgerDataXElement = new XElement("Ledger");
            ledgerDataXElement = _viewModel.GetLedgerDataXElementRowWise();
            pendingDataXElement = _viewModel.GetPendingBalanceDataXElement();

            XElement stockLedgerDataXElement = _viewModel.GetStockLedgerDataXElementRowWise();
            XElement stockValuationDataXElement = _viewModel.GetStockValuationDataXElementRowWise();
            // Charges and deductions are serialised by the shared voucher helper from every row in
            // the charges grid, keyed by menu item and the current transaction id.
            XElement chargesDeductionsDataXElement = new VoucherDataHelper().GetChargesDeductionXElement(_fmData.MenuItemId, _viewModel._transId, _viewModel._chargesDeductionDataSource.ToList());
            XElement summaryDataXElement = _viewModel.GetSummaryDataXElement();
            XElement collectionDataXElement = _viewModel.GetCollectionDataXElement();
            XElement UpidataXElement = _viewModel.GetUPIDataXElement();
            XElement ExchangeDataXElement = _viewModel.GetExchangeXElementData();
            XElement bodyTaxDataXElement = _viewModel.GetBodyTaxAccountsDataXElement();

            XElement LoyalityDetails = _viewModel.GetLoyalityPointsXElement();
            XElement LoyalityRedemption = _viewModel.GetRedemptionLoyalityPointsXElement();
            XElement CouponDetails = _viewModel.GetCouponsDataXElement();

            XElement billsAdj = _viewModel.GetBillsAdjustmentDataXElement();
            XElement copyVoucherNo = _viewModel.GetCopyVNoDataXElement();

            XElement xElement = _viewModel.GetGiftVoucherBarcodesSalesDataXElementRowWise();
            // In edit mode the voucher number already exists, so only the data sections are sent.
            // For a new voucher the voucher data element goes first.
            if (editMode)
            {
                xele.Add(headerDataXElement, productsDataXElement, pendingDataXElement, summaryLevelExchange, PendingSetoffDataXElement,
                    ledgerDataXElement, stockLedgerDataXElement, stockValuationDataXElement, chargesDeductionsDataXElement,
                    summaryDataXElement, collectionDataXElement, UpidataXElement, ExchangeDataXElement, bodyTaxDataXElement, LoyalityDetails, LoyalityRedemption,
                    CouponDetails, billsAdj, copyVoucherNo, xElement, pendingSetoff);
            }
            else
            {
                xele.Add(voucherDataXElement, headerDataXElement, productsDataXElement, pendingDataXElement, summaryLevelExchange, PendingSetoffDataXElement,
                    ledgerDataXElement, stockLedgerDataXElement, stockValuationDataXElement, chargesDeductionsDataXElement,
                    summaryDataXElement, collectionDataXElement, UpidataXElement, ExchangeDataXElement, bodyTaxDataXElement, LoyalityDetails, LoyalityRedemption,
                    CouponDetails, billsAdj, copyVoucherNo, xElement, pendingSetoff);
            }

            // RMA adds barcode sections after the main sections, so these always come last in the
            // document.
            if (LoginUserOptions.EnableRMA)
            {
                // Starts as an empty "AccountingSchemeBarcodes" element. It is added as-is unless
                // schemes are enabled, in which case the scheme builder's element replaces it.
                XElement productsBarcodesDataXElement = new XElement("AccountingSchemeBarcodes");
                XElement productsBarcodeDataXElement;
                // Picks the barcode builder that matches the products builder chosen above, so
                // product rows and barcode rows come from the same source.
                if (LoginUserOptions.AllowBarcodesInAccountingSales)
                    productsBarcodeDataXElement = _viewModel.GetSMProductsBarcodeDataXElementRowWise();
                else
                    productsBarcodeDataXElement = _viewModel.GetProductsBarcodeSalesDataXElementRowWise();
                if (LoginUserOptions.EnableSchemes)
                    productsBarcodesDataXElement = _viewModel.GetSchemeProductsBarcodeSalesDataXElementRowWise();
                XElement ExchangeproductsBarcodeDataXElement = _viewModel.GetExchangeProductsBarcodeSalesDataXElementRowWise();

                xele.Add(productsBarcodeDataXElement, productsBarcodesDataXElement, ExchangeproductsBarcodeDataXElement);
            }
            
            return xele;
        }

        /// <summary>
        /// Import variant: builds one voucher from the rows of a single imported bill in
        /// filterList, not from the on-screen grid. filterList must hold at least one row, because
        /// its first row supplies the date, party, executive and RefBillNo; an empty list throws
        /// ArgumentOutOfRangeException at filterList[0].
        /// </summary>
        private XElement GetXElementForSave(List<AccountingPOSBodyData> filterList)
        {
            XElement xele = new XElement("Trans");
            //HeaderData
            if (!editMode)
                _viewModel._headerData.TransactedUser = LoginUserSession._userName;
            // Unlike the main overload, date, party and executive series come from the first
            // imported row, not the header. Branch and voucher type still come from the header.
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, filterList[0].Date, _viewModel._headerData.Branch.VoucherSeriesText, filterList[0].Party.VoucherSeriesText, filterList[0].Executive.VoucherSeriesText, _viewModel._headerData.VoucherType.VoucherSeriesText, string.Empty, string.Empty, _viewModel._headerData.ManualVoucher, _voucherSeries);
            XElement voucherDataXElement = ch.GetAdvancedVoucherDataXElement(_fmData.MenuItemId, _voucherSeries, voucherNo, editedVoucherNo, editMode, _viewModel._transId, _viewModel._headerData.ManualVoucher);
            XElement headerDataXElement = _viewModel.GetHeaderDataXElementForImportSave(filterList);
            XElement productsDataXElement = _viewModel.GetProductsDataXElementRowWiseForImporting(filterList);
            // Only charges whose RefBillNo equals the bill being imported are kept. Exchanges on
            // the next line are filtered the same way, so each imported voucher carries only its
            // own bill's charges and exchanges.
            List<ChargesDeductionData> chargesDeductions = _viewModel._chargesDeductionDataSource.Where(x => x.RefBillNo.Equals(filterList[0].RefBillNo)).ToList();
            List<AccountingExchangeData> exchanges = _viewModel._exchangebodyDataSource.Where(x => x.RefBillNo.Equals(filterList[0].RefBillNo)).ToList();
            // The ledger needs the filtered charges and exchanges as well as the product rows, so
            // those filters must run before it.
            XElement ledgerDataXElement = _viewModel.GetLedgerDataXElementRowWiseForImporting(filterList, chargesDeductions, exchanges);

            XElement stockLedgerDataXElement = _viewModel.GetStockLedgerDataXElementRowWiseForImporting(filterList);
            XElement stockValuationDataXElement = _viewModel.GetStockValuationDataXElementRowWise(filterList);

            XElement summaryDataXElement = _viewModel.GetSummaryDataXElementForImporting(filterList);
            XElement collectionDataXElement = _viewModel.GetCollectionDataXElement(filterList);
            XElement bodyTaxDataXElement = _viewModel.GetBodyTaxAccountsDataXElementForImporting(filterList);
            // When more than one charge row matched this bill, one more entry is appended before
            // serialising. It has zero amount, the header date, the header tax class and the code
            // "2". With a single matching row or none, nothing is appended.
            if (chargesDeductions.Count > 1)
                chargesDeductions.Add(new ChargesDeductionData(_viewModel._headerData.Date, 0m, _viewModel._headerData.TaxClass, "2"));
            XElement chargesDeductionsDataXElement = new VoucherDataHelper().GetChargesDeductionXElement(_fmData.MenuItemId, _viewModel._transId, chargesDeductions);
            XElement ExchangeDataXElement = _viewModel.GetExchangeXElementDataForImporting(exchanges);
            XElement xElement = _viewModel.GetGiftVoucherBarcodesSalesDataXElementRowWise();

            // Same edit and new split as the main overload, with fewer sections. There are no
            // pending, loyalty, coupon, UPI, bills-adjustment or copy-voucher elements for
            // imported bills.
            if (editMode)
            {
                xele.Add(headerDataXElement, productsDataXElement, ledgerDataXElement, stockLedgerDataXElement, stockValuationDataXElement, bodyTaxDataXElement, summaryDataXElement, collectionDataXElement, chargesDeductionsDataXElement, ExchangeDataXElement, xElement);
            }
            else
            {
                xele.Add(voucherDataXElement, headerDataXElement, productsDataXElement, ledgerDataXElement, stockLedgerDataXElement, stockValuationDataXElement, bodyTaxDataXElement, summaryDataXElement, collectionDataXElement, chargesDeductionsDataXElement, ExchangeDataXElement, xElement);
            }

            // Under RMA, only the product barcode rows of the imported bill are added. There are
            // no scheme or exchange barcode sections here.
            if (TalleTor.Constants.LoginUserOptions.EnableRMA)
            {
                XElement productsBarcodeDataXElement = _viewModel.GetProductsBarcodeSalesDataXElementRowWiseForImporting(filterList);
                xele.Add(productsBarcodeDataXElement);
            }

            return xele;
        }
        #endregion

        #region Edit Delete Mechanism
        /// <summary>
        /// Opens the voucher picker as a modal dialog with focus already on the voucher number box.
        /// Only when the user confirms with OK are the chosen series and number passed on to the
        /// edit checks.
        /// </summary>
        private void TransactionEdit()
        {
            NewEditTransactionWindow editWindow = new NewEditTransactionWindow(_fmData);
            editWindow.txtVoucherNo.Focus();
            editWindow.cwin.ShowDialog();
            if (editWindow.cwin.OKClicked)
            {
                EditMechanism(editWindow.VoucherSeries, editWindow.VoucherNo);
            }
        }

        /// <summary>
        /// Runs the edit gate in order, and each step runs only if the one before it passes. The
        /// steps are: voucher valid for this menu item, not cancelled, no pendings used, barcodes
        /// not sold or exchanged, OTP confirmed. Only then is the voucher loaded. A number that is
        /// zero or less, or an empty series, skips all checks and goes to EditTransaction.
        /// </summary>
        private void EditMechanism(string editVoucherSeries, int editVoucherNo)
        {
            if (editVoucherNo > 0 && !string.IsNullOrEmpty(editVoucherSeries))
            {
                // If the voucher does not belong to this menu item, the same checks are retried
                // further down against BaseMenuItemId when that id is positive.
                if (ch.GivenIdIsValidAgainstInvoice(editVoucherSeries, editVoucherNo, _fmData.MenuItemId))
                {
                    // A true result lets the edit continue; a false result leads to the "is
                    // Cancelled" message below.
                    if (ch.CheckForVoucherCancellation(editVoucherSeries, editVoucherNo, _fmData.MenuItemId))
                    {
                        // A count other than zero means other vouchers have already used this
                        // voucher's pendings. The edit is then stopped, and the linked-transaction
                        // control is built with the combined series and number instead.
                        int pendingsExecuted = ch.CheckPendingsExecuted(editVoucherSeries, editVoucherNo, _fmData.MenuItemId);
                        if (pendingsExecuted == 0)
                        {
                            // The && stops at the first failing check, so the user sees at most
                            // one refusal message. OTP generation is reached only after both
                            // barcode checks return true. The last argument false to
                            // DoEditMechanism keeps the load on this menu item.
                            if (ValidationForAccountingSalesInvoiceEditAndDelete(editVoucherSeries, editVoucherNo, "edit") && ValidationForAccountingPOSAndPOSExchangeEditAndDelete(editVoucherSeries, editVoucherNo, "edit"))
                                if (ch.GenerateOTPForDeletionOrEditionProcess(editVoucherSeries, editVoucherNo, _fmData, false, _viewModel._headerData, _viewModel._summaryData))
                                    DoEditMechanism(editVoucherSeries, editVoucherNo, false);
                        }
                        else
                        {
                            // Joins the series and number into the single voucher number string
                            // that the linked-transaction control takes.
                            string voucherSeriesWithVoucherNo = vsd.GetVoucherSeriesNoWithCharacter(editVoucherSeries, editVoucherNo);
                            GetLinkedTransactionWindowUC transactions = new GetLinkedTransactionWindowUC(voucherSeriesWithVoucherNo, true, _fmData.MenuItemId);
                        }
                    }
                    else
                    {
                        string _voucherSeries = vsd.GetVoucherSeriesNoWithCharacter(editVoucherSeries, editVoucherNo);
                        msh.MessageBox(MessageType.Info, "Transaction '" + _voucherSeries + "' is Cancelled");
                    }
                }
                else
                {
                    // Fallback for vouchers saved under the base menu item. Each check here uses
                    // BaseMenuItemId, and DoEditMechanism gets true so it loads under that id too.
                    if (_fmData.BaseMenuItemId > 0)
                    {
                        // If the voucher is also invalid for the base menu item, this branch ends
                        // without any message.
                        if (ch.GivenIdIsValidAgainstInvoice(editVoucherSeries, editVoucherNo, _fmData.BaseMenuItemId))
                        {
                            if (ch.CheckForVoucherCancellation(editVoucherSeries, editVoucherNo, _fmData.BaseMenuItemId))
                            {
                                int pendingsExecuted = ch.CheckPendingsExecuted(editVoucherSeries, editVoucherNo, _fmData.BaseMenuItemId);
                                if (pendingsExecuted == 0)
                                {
                                    // Same pair of barcode checks as the own-menu path, in the
                                    // base-menu versions, which send BaseMenuItemId.
                                    if (ValidationForAccountingSalesInvoiceEditAndDeleteForBaseMenu(editVoucherSeries, editVoucherNo, "edit") && ValidationForAccountingPOSAndPOSExchangeEditAndDeleteForBaseMenu(editVoucherSeries, editVoucherNo, "edit"))
                                        if (ch.GenerateOTPForDeletionOrEditionProcess(editVoucherSeries, editVoucherNo, _fmData, false, _viewModel._headerData, _viewModel._summaryData))
                                            DoEditMechanism(editVoucherSeries, editVoucherNo, true);
                                }
                                else
                                {
                                    string voucherSeriesWithVoucherNo = vsd.GetVoucherSeriesNoWithCharacter(editVoucherSeries, editVoucherNo);
                                    GetLinkedTransactionWindowUC transactions = new GetLinkedTransactionWindowUC(voucherSeriesWithVoucherNo, true, _fmData.MenuItemId);
                                }
                            }
                            else
                            {
                                string _voucherSeries = vsd.GetVoucherSeriesNoWithCharacter(editVoucherSeries, editVoucherNo);
                                msh.MessageBox(MessageType.Info, "Transaction '" + _voucherSeries + "' is Cancelled");
                            }
                        }

                    }
                    else
                    {
                        // Reached when the voucher is not valid for this menu item and there is no
                        // base menu item.
                        string voucherSeriesWithVoucherNo = vsd.GetVoucherSeriesNoWithCharacter(editVoucherSeries, editVoucherNo);
                        GetLinkedTransactionWindowUC transactions = new GetLinkedTransactionWindowUC(voucherSeriesWithVoucherNo, true, _fmData.MenuItemId);
                    }

                }
            }
            else
                EditTransaction();
        }

        /// <summary>
        /// Refuses edit or delete when RMA is on and the database reports that barcodes of this
        /// voucher were exchanged in another voucher. With RMA off it always returns true and makes
        /// no database call. delOredit is compared with "delete" exactly; any other value, such as
        /// "edit", runs the edit query.
        /// </summary>
        private bool ValidationForAccountingPOSAndPOSExchangeEditAndDelete(string vs, int vn, string delOredit)
        {
            if (TalleTor.Constants.LoginUserOptions.EnableRMA)
            {
                string vo_No = vsd.GetVoucherSeriesNoWithCharacter(vs, vn);
                // The request carries the menu item and the combined voucher number as attributes
                // on a single "Voucher" element.
                XElement vouc_ele = new XElement("Voucher", new XAttribute("MenuItemId", _fmData.MenuItemId), new XAttribute("VoucherNo", vo_No));
                string retDTForPOSAndPOSExchange = string.Empty;
                if (delOredit == "delete")
                {
                    retDTForPOSAndPOSExchange = dch.GetResultFromDataBase(SPName.spIsPOSBarcodeExchangeDone.ToString(), vouc_ele, TransType.spIsPOSBarcodeExchangeDoneForSMDelete.ToString());
                }
                else
                {
                    retDTForPOSAndPOSExchange = dch.GetResultFromDataBase(SPName.spIsPOSBarcodeExchangeDone.ToString(), vouc_ele, TransType.spIsPOSBarcodeExchangeDoneForSMEdit.ToString());
                }

                // Result rules: "1" shows a refusal message and returns false. Any other non-empty
                // value returns true. An empty result returns false with no message.
                if (!string.IsNullOrEmpty(retDTForPOSAndPOSExchange))
                {
                    if (retDTForPOSAndPOSExchange == "1")
                    {
                        msh.MessageBox(MessageType.Info, "You can't " + delOredit + " this transaction " + vo_No + " because some of the barcodes were already exchanged in another voucher.");
                        return false;
                    }
                    else
                        return true;
                }
                else
                    return false;
            }
            else
                return true;
        }

        /// <summary>
        /// Refuses edit or delete when the database reports that barcodes of this voucher were sold
        /// or used. The query is built and run whether or not RMA is on. Only the transaction type
        /// differs between the two branches; the result rules are the same as in the exchange
        /// check.
        /// </summary>
        private bool ValidationForAccountingSalesInvoiceEditAndDelete(string vs, int vn, string delOredit)
        {
            string vo_No = vsd.GetVoucherSeriesNoWithCharacter(vs, vn);
            // Wraps the menu item, the POS menu item id as ReturnMenuItemId, and the combined
            // voucher number in Voucher/VoucherData. The POS id is taken from the MenuItemId enum
            // value converted to int.
            XElement saleInvoice_ele = new XElement("Voucher", new XElement("VoucherData", new XAttribute("MenuItemId", _fmData.MenuItemId), new XAttribute("ReturnMenuItemId", Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.Pos)), new XAttribute("VoucherNo", vo_No)));
            string retDTForSalesInvoice = string.Empty;
            if (TalleTor.Constants.LoginUserOptions.EnableRMA)
            {
                retDTForSalesInvoice = dch.GetResultFromDataBase(SPName.spIsPOSBarcodeRedeemedSM.ToString(), saleInvoice_ele, TransType.spIsPOSBarcodeRedeemed.ToString());
                // "1" means barcodes were sold or used: refuse with a message. Any other non-empty
                // value allows the action. Empty returns false without telling the user.
                if (!string.IsNullOrEmpty(retDTForSalesInvoice))
                {
                    if (retDTForSalesInvoice == "1")
                    {
                        msh.MessageBox(MessageType.Info, "You can't " + delOredit + " this transaction " + vo_No + " because some of the barcodes were sold or used.");
                        return false;
                    }
                    else
                        return true;
                }
                else
                    return false;
            }
            else
            {
                retDTForSalesInvoice = dch.GetResultFromDataBase(SPName.spIsPOSBarcodeRedeemedSM.ToString(), saleInvoice_ele, TransType.spIsPOSBarcodeRedeemedNoRMA.ToString());
                if (!string.IsNullOrEmpty(retDTForSalesInvoice))
                {
                    if (retDTForSalesInvoice == "1")
                    {
                        msh.MessageBox(MessageType.Info, "You can't " + delOredit + " this transaction " + vo_No + " because some of the barcodes were sold or used.");
                        return false;
                    }
                    else
                        return true;
                }
                else
                    return false;
            }
        }

        /// <summary>
        /// Base-menu copy of the exchange check. It differs only in sending BaseMenuItemId as the
        /// MenuItemId attribute.
        /// </summary>
        private bool ValidationForAccountingPOSAndPOSExchangeEditAndDeleteForBaseMenu(string vs, int vn, string delOredit)
        {
            if (TalleTor.Constants.LoginUserOptions.EnableRMA)
            {
                string vo_No = vsd.GetVoucherSeriesNoWithCharacter(vs, vn);
                XElement vouc_ele = new XElement("Voucher", new XAttribute("MenuItemId", _fmData.BaseMenuItemId), new XAttribute("VoucherNo", vo_No));
                string retDTForPOSAndPOSExchange = string.Empty;
                if (delOredit == "delete")
                {
                    retDTForPOSAndPOSExchange = dch.GetResultFromDataBase(SPName.spIsPOSBarcodeExchangeDone.ToString(), vouc_ele, TransType.spIsPOSBarcodeExchangeDoneForSMDelete.ToString());
                }
                else
                {
                    retDTForPOSAndPOSExchange = dch.GetResultFromDataBase(SPName.spIsPOSBarcodeExchangeDone.ToString(), vouc_ele, TransType.spIsPOSBarcodeExchangeDoneForSMEdit.ToString());
                }

                if (!string.IsNullOrEmpty(retDTForPOSAndPOSExchange))
                {
                    if (retDTForPOSAndPOSExchange == "1")
                    {
                        msh.MessageBox(MessageType.Info, "You can't " + delOredit + " this transaction " + vo_No + " because some of the barcodes were already exchanged in another voucher.");
                        return false;
                    }
                    else
                        return true;
                }
                else
                    return false;
            }
            else
                return true;
        }

        /// <summary>
        /// Base-menu copy of the sold-or-used barcode check. It differs only in sending
        /// BaseMenuItemId inside VoucherData.
        /// </summary>
        private bool ValidationForAccountingSalesInvoiceEditAndDeleteForBaseMenu(string vs, int vn, string delOredit)
        {
            string vo_No = vsd.GetVoucherSeriesNoWithCharacter(vs, vn);
            XElement saleInvoice_ele = new XElement("Voucher", new XElement("VoucherData", new XAttribute("MenuItemId", _fmData.BaseMenuItemId), new XAttribute("ReturnMenuItemId", Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.Pos)), new XAttribute("VoucherNo", vo_No)));
            string retDTForSalesInvoice = string.Empty;
            if (TalleTor.Constants.LoginUserOptions.EnableRMA)
            {
                retDTForSalesInvoice = dch.GetResultFromDataBase(SPName.spIsPOSBarcodeRedeemedSM.ToString(), saleInvoice_ele, TransType.spIsPOSBarcodeRedeemed.ToString());
                if (!string.IsNullOrEmpty(retDTForSalesInvoice))
                {
                    if (retDTForSalesInvoice == "1")
                    {
                        msh.MessageBox(MessageType.Info, "You can't " + delOredit + " this transaction " + vo_No + " because some of the barcodes were sold or used.");
                        return false;
                    }
                    else
                        return true;
                }
                else
                    return false;
            }
            else
            {
                retDTForSalesInvoice = dch.GetResultFromDataBase(SPName.spIsPOSBarcodeRedeemedSM.ToString(), saleInvoice_ele, TransType.spIsPOSBarcodeRedeemedNoRMA.ToString());
                if (!string.IsNullOrEmpty(retDTForSalesInvoice))
                {
                    if (retDTForSalesInvoice == "1")
                    {
                        msh.MessageBox(MessageType.Info, "You can't " + delOredit + " this transaction " + vo_No + " because some of the barcodes were sold or used.");
                        return false;
                    }
                    else
                        return true;
                }
                else
                    return false;
            }
        }

        /// <summary>
        /// Fetches a saved voucher and fills the form with it. On success editMode is true, and
        /// editedVoucherNo and editedVoucherSeries are set. Those values are what
        /// GetXElementForSave later uses to update instead of create. It returns the raw XML
        /// result, or an empty string when nothing is found or an exception is caught.
        /// </summary>
        public string DoEditMechanism(string voucherSeries_Edit, int voucherNo_Edit, bool isBaseMenu)
        {
            try
            {
                XElement inputDT = new XElement("Voucher");
                XElement edit_ele;
                // isBaseMenu picks which menu item id the fetch is keyed on. Series, number and
                // the POS return menu item id are sent the same way in both cases.
                if (isBaseMenu)
                    edit_ele = new XElement("VoucherData", new XAttribute("POSReturnMenuItemId", Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.Pos)), new XAttribute("VS", voucherSeries_Edit), new XAttribute("VN", voucherNo_Edit), new XAttribute("MenuItemId", _fmData.BaseMenuItemId));
                else
                    edit_ele = new XElement("VoucherData", new XAttribute("POSReturnMenuItemId", Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.Pos)), new XAttribute("VS", voucherSeries_Edit), new XAttribute("VN", voucherNo_Edit), new XAttribute("MenuItemId", _fmData.MenuItemId));
                inputDT.Add(edit_ele);
                string result = dch.GetResultFromDataBase(SPName.spFSGetVoucherForEdit.ToString(), inputDT, TransType.spFSGetVoucher_Accounting.ToString());
                if (!string.IsNullOrEmpty(result))
                {
                    // The view model's menu item id is switched before it is cleared and refilled,
                    // so the fill runs under the menu item the voucher was fetched for.
                    if (isBaseMenu)
                    {
                        _viewModel._menuItemId = _fmData.BaseMenuItemId;
                    }
                    else
                    {
                        _viewModel._menuItemId = _fmData.MenuItemId;
                    }
                    _viewModel.ClearingTheTransactionValues();
                    XElement userDetails = XElement.Parse(result);
                    // Set before the fill call, which receives it as an argument, and left true
                    // for the following save.
                    editMode = true;
                    _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNoForPOS(userDetails, editMode);
                    if (_viewModel._headerData.StorageBin != null)
                        _viewModel._headerData.StorageBin = _viewModel._headerData.StorageBin;
                    // With loyalty points on, the party combo is locked when the loaded voucher
                    // has a card number. It is unlocked when the card number is empty.
                    if (LoginUserOptions.EnableLoyalityPoints)
                    {
                        GetCustomerLoyalityPointsDef();
                        if (_viewModel._headerData.CardNo != string.Empty)
                        {
                            comboParty.IsEnabled = false;
                        }
                        else
                        {
                            comboParty.IsEnabled = true;
                        }
                    }
                    DisableFieldsWhenSchemeEnabledAtEditMode();
                    // Remembered so the next save passes this number as the edited voucher number.
                    editedVoucherNo = voucherNo_Edit;
                    // Needs the freshly filled body rows, so it must follow the fill call.
                    SetPendingDataForEdit();
                    // Reads the VoucherNo attribute of the "Voucher" child of the result. If that
                    // element or attribute is absent, the exception is caught below and an empty
                    // string is returned.
                    string voucherNumber = userDetails.Element("Voucher").Attribute("VoucherNo").Value.ToString();
                    _viewModel._summaryData.LastVno = voucherNumber;
                    vsd.VoucherSeriesDisplay(_viewModel._summaryData.LastVno, 1);
                    // Element 0 of the split is taken as the series; the number part is not used
                    // here.
                    string[] vSplit = vsd.GetVoucherSeriesAndVoucherNoBySpliting(voucherNumber);
                    editedVoucherSeries = vSplit[0];
                    _viewModel.DoNotAllowDuplicateProductsInSales();
                    TaxClassReFilling();
                }
                else
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Info, "Please enter valid Voucher No");
                    editMode = false;
                    EditTransaction();
                }
                return result;
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
                return string.Empty;
            }
        }

        /// <summary>
        /// Asks the report procedure for details of every copy voucher in the copy-voucher grid,
        /// one MCPVoucherData element per row's TransId. It sends the request even when the grid is
        /// empty.
        /// </summary>
        private void GetCopyVoucherDetailedDataForReprint()
        {
            XElement vouc_ele = new XElement("MCPVoucher");
            foreach (MultipleCopyVNoBodyData item in _viewModel._copyVNoDataSource)
            {
                XElement voucherNo_Data_ele = new XElement("MCPVoucherData", new XAttribute("TransId", item.TransId));
                vouc_ele.Add(voucherNo_Data_ele);
            }
            string retDT = dch.GetResultFromDataBase(SPName.spInvGenDetailsReportData.ToString(), vouc_ele, TransType.spInvGenDataForMCPVNo.ToString());
            // The copy details list is cleared only when a non-empty result comes back. An empty
            // result leaves the earlier rows in place.
            if (!string.IsNullOrEmpty(retDT))
            {
                _viewModel._mCPVNObodyDataSource.Clear();
                XElement userDetails = XElement.Parse(retDT);

                // Each child element of the result becomes one row in the copy details list.
                foreach (XElement xItem in userDetails.Elements())
                {
                    FillingForMultipleCopyVoucherDetails(xItem);
                }
            }
        }

        /// <summary>
        /// Maps one result element to a row. VoucherNo, Qty and Net are each copied only if the
        /// attribute is present, so a missing attribute leaves the new object's default value.
        /// </summary>
        private void FillingForMultipleCopyVoucherDetails(XElement xele)
        {
            AccountingPOSMCPVNOBodyData mCPVNOData = new AccountingPOSMCPVNOBodyData();
            if (xele.Attribute("VoucherNo") != null)
                mCPVNOData.VoucherNo = xele.Attribute("VoucherNo").Value;
            if (xele.Attribute("Qty") != null)
                mCPVNOData.Qty = Convert.ToDecimal(xele.Attribute("Qty").Value);
            if (xele.Attribute("Net") != null)
                mCPVNOData.Net = Convert.ToDecimal(xele.Attribute("Net").Value);

            _viewModel._mCPVNObodyDataSource.Add(mCPVNOData);
        }
        /// <summary>
        /// Lists the deliveries behind the current bill. It collects the distinct TransIds of body
        /// rows that have both a positive TransId and a positive PendingId and asks the report
        /// procedure for their details. For example, rows with TransIds 5, 5 and 7, all
        /// pending-linked, send two MCPVoucherData elements (5 and 7).
        /// </summary>
        private void GetMultipleDeliveriesDetailedDataForReprint()
        {
            XElement vouc_ele = new XElement("MCPVoucher");
            List<long> trans_Ids = (from c in _viewModel._bodyDataSource where c.TransId > 0 && c.PendingId > 0 select c.TransId).Distinct().ToList();
            // With no qualifying rows, no database call is made and the deliveries list is left as
            // it was.
            if (trans_Ids != null && trans_Ids.Count > 0)
            {
                foreach (long item in trans_Ids)
                {
                    XElement voucherNo_Data_ele = new XElement("MCPVoucherData", new XAttribute("TransId", item));
                    vouc_ele.Add(voucherNo_Data_ele);
                }

                string retDT = dch.GetResultFromDataBase(SPName.spInvGenDetailsReportData.ToString(), vouc_ele, TransType.spInvGenDataForMCPVNo.ToString());
                if (!string.IsNullOrEmpty(retDT))
                {
                    // This clears the delivery list before the rows are added to
                    // _multipleDeliveriesDataSource, so repeated calls replace the earlier
                    // delivery rows.
                    _viewModel._multipleDeliveriesDataSource.Clear();
                    XElement userDetails = XElement.Parse(retDT);

                    foreach (XElement xItem in userDetails.Elements())
                    {
                        FillingForMultipleDeliveriesVoucherDetails(xItem);
                    }
                }
            }
        }

        /// <summary>
        /// Same attribute mapping as the copy-voucher filler, but rows go into the
        /// multiple-deliveries list.
        /// </summary>
        private void FillingForMultipleDeliveriesVoucherDetails(XElement xele)
        {
            AccountingPOSMCPVNOBodyData mCPVNOData = new AccountingPOSMCPVNOBodyData();
            if (xele.Attribute("VoucherNo") != null)
                mCPVNOData.VoucherNo = xele.Attribute("VoucherNo").Value;
            if (xele.Attribute("Qty") != null)
                mCPVNOData.Qty = Convert.ToDecimal(xele.Attribute("Qty").Value);
            if (xele.Attribute("Net") != null)
                mCPVNOData.Net = Convert.ToDecimal(xele.Attribute("Net").Value);

            _viewModel._multipleDeliveriesDataSource.Add(mCPVNOData);
        }

        /// <summary>
        /// Ad hoc POS variant of DoEditMechanism. It always fetches under this form's MenuItemId
        /// and does not change the view model's menu item id. It fills through the ad hoc POS
        /// loader. It skips the party combo locking, the scheme field disabling and the
        /// duplicate-product setting. Return values and failure handling match DoEditMechanism.
        /// </summary>
        public string DoEditMechanismForAdhocPOS(string voucherSeries_Edit, int voucherNo_Edit)
        {
            try
            {
                XElement inputDT = new XElement("Voucher");
                XElement edit_ele = new XElement("VoucherData", new XAttribute("POSReturnMenuItemId", Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.Pos)), new XAttribute("VS", voucherSeries_Edit), new XAttribute("VN", voucherNo_Edit));
                // MenuItemId is added as a separate attribute after construction. The resulting
                // VoucherData has the same attributes as the non-base-menu request in
                // DoEditMechanism.
                edit_ele.Add(new XAttribute("MenuItemId", _fmData.MenuItemId));
                inputDT.Add(edit_ele);
                string result = dch.GetResultFromDataBase(SPName.spFSGetVoucherForEdit.ToString(), inputDT, TransType.spFSGetVoucher_Accounting.ToString());
                if (!string.IsNullOrEmpty(result))
                {
                    _viewModel.ClearingTheTransactionValues();
                    XElement userDetails = XElement.Parse(result);
                    editMode = true;
                    _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNoForAdhocPOS(userDetails, editMode);
                    if (_viewModel._headerData.StorageBin != null)
                        _viewModel._headerData.StorageBin = _viewModel._headerData.StorageBin;
                    // Loyalty definitions are reloaded, but here the party combo's enabled state
                    // is left unchanged.
                    if (LoginUserOptions.EnableLoyalityPoints)
                    {
                        GetCustomerLoyalityPointsDef();
                    }
                    editedVoucherNo = voucherNo_Edit;
                    SetPendingDataForEdit();
                    string voucherNumber = userDetails.Element("Voucher").Attribute("VoucherNo").Value.ToString();
                    _viewModel._summaryData.LastVno = voucherNumber;
                    vsd.VoucherSeriesDisplay(_viewModel._summaryData.LastVno, 1);
                    string[] vSplit = vsd.GetVoucherSeriesAndVoucherNoBySpliting(voucherNumber);
                    editedVoucherSeries = vSplit[0];
                    TaxClassReFilling();
                }
                else
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Info, "Please enter valid Voucher No");
                    editMode = false;
                    EditTransaction();
                }
                return result;
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
                return string.Empty;
            }
        }

        /// <summary>
        /// Reapplies pending details to each loaded body row that is linked to a pending entry,
        /// matched by its PendingId. Rows with a PendingId of zero or less are skipped.
        /// </summary>
        private void SetPendingDataForEdit()
        {
            foreach (AccountingPOSBodyData item in _viewModel._bodyDataSource)
            {
                if (item.PendingId > 0)
                    SetRowPendingDataByPendingId(item.PendingId, item);
            }
        }
        #endregion Edit Delete Mechanism
    }
}
