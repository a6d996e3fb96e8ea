/*
 * Loads saved sales vouchers back into the form for printing, builds header and summed footer data
 * for import printing, and runs the chain of checks that must pass before a transaction is
 * accepted. Reprint and multi-voucher printing share one path: query the database by series and
 * number, clear the form, refill it from the returned XML, then hand the view model's header,
 * collections and footer to NewPrintHelper. The fields _voucherSeries and voucherNo carry the
 * loaded voucher's identity from the loading step to the printing step, so they must be set before
 * printing starts. Validation stops at the first failing check.
 */
using PrivoLia;
using PrivoLia.HospitalManagementModel;
using PrivoLia.TransactionsModel;
using GarlaRex;
using GarlaRex.Helpers;
using GarlaRex.ControlFactory;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using TalleTor.Rules;
using System.Windows.Markup;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using TransType = TalleTor.LandevelEnums.TransType;


namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for HSPNewMedicineSalesUC.xaml
    /// </summary>
    public partial class HSPNewMedicineSalesUC : UserControl, ITransaction, HSPPatientCommonProperties
    {
        /// <summary>
        /// Copies the header values from the first row of the imported list, so the list must hold
        /// at least one row or data[0] throws. IsImportPrinting is true only while Date is
        /// assigned, so anything that reads the flag during that assignment sees true and every
        /// later assignment sees false.
        /// </summary>
        private void SetImportHeaderFeilds(List<HSPMedicinesSalesBodyData> data)
        {
            _viewModel._headerData.VoucherSeries = data[0].VoucherSeries;
            _viewModel._headerData.VoucherNo = data[0].VoucherNo;
            // Builds the combined series-and-number text from the two values just assigned, so it
            // must come after them.
            _viewModel._headerData.VoucherSeriesNo = vsd.GetVoucherSeriesNoWithCharacter(_viewModel._headerData.VoucherSeries, _viewModel._headerData.VoucherNo);
            _viewModel._headerData.IsImportPrinting = true;
            _viewModel._headerData.Date = data[0].Date;
            _viewModel._headerData.IsImportPrinting = false;
            _viewModel._headerData.Party = data[0].Party;
            _viewModel._headerData.Remarks = data[0].Remarks;
            _viewModel._headerData.VoucherType = data[0].VoucherType;
            _viewModel._headerData.RefBillNo = data[0].RefBillNo;
            _viewModel._headerData.RefBillDate = data[0].RefBillDate;
            _viewModel._headerData.Executive = data[0].Executive;
        }
        /// <summary>
        /// Builds a fresh footer by summing each numeric column over the given rows. For example,
        /// two rows with Net 100 and 50 give a footer Net of 150, and an empty list gives zero in
        /// every total. The live footer in the view model is not changed.
        /// </summary>
        public MedicinesSummaryData UpdateImportFooterDataForPrinting(List<HSPMedicinesSalesBodyData> list, int voucherCount)
        {
            // The new footer takes the view model, but only the sums below are filled in here.
            MedicinesSummaryData _footerData = new MedicinesSummaryData(_viewModel);
            _footerData.RowCount = list.Count();
            _footerData.AcceptedQty = list.Sum(x => x.AcceptedQty);
            _footerData.RejectedQty = list.Sum(x => x.RejectedQty);
            _footerData.Qty = list.Sum(x => x.Qty);
            _footerData.FreeQty = list.Sum(x => x.FreeQty);
            _footerData.UnitWeight =list.Sum(x => x.UnitWeight);
            _footerData.TotalWeight = list.Sum(x => x.TotalWeight);
            _footerData.QtyInBase = list.Sum(x => x.QtyInBase);
            _footerData.MRPAmount = list.Sum(x => x.MRPAmount);
            _footerData.MRPMinusRate = list.Sum(x => x.MRPMinusRate);
            _footerData.Gross = list.Sum(x => x.Gross);
            _footerData.InclGross = list.Sum(x => x.InclGross);
            _footerData.MRPAmountMinusGross = list.Sum(x => x.MRPAmountMinusGross);
            _footerData.Disc = list.Sum(x => x.Disc);
            _footerData.InclDisc = list.Sum(x => x.InclDisc);
            _footerData.AddlDiscBase = list.Sum(x => x.AddlDiscBase);
            _footerData.InclAddlDiscBase = list.Sum(x => x.InclAddlDiscBase);
            _footerData.AddlDisc = list.Sum(x => x.AddlDisc);
            _footerData.InclAddlDisc = list.Sum(x => x.InclAddlDisc);
            _footerData.TotalDisc = list.Sum(x => x.TotalDisc);
            _footerData.InclTotalDisc = list.Sum(x => x.InclTotalDisc);
            _footerData.GrossMinusDisc = list.Sum(x => x.GrossMinusDisc);
            _footerData.AssVal = list.Sum(x => x.AssVal);
            _footerData.ST = list.Sum(x => x.ST);
            _footerData.EdCess = list.Sum(x => x.EdCess);
            _footerData.SHEdCess = list.Sum(x => x.SHEdCess);
            _footerData.VAT = list.Sum(x => x.VAT);
            _footerData.CST = list.Sum(x => x.CST);
            _footerData.WHT = list.Sum(x => x.WHT);
            _footerData.Net = list.Sum(x => x.Net);
            _footerData.GrossInCC = list.Sum(x => x.GrossInCC);
            _footerData.DiscInCC = list.Sum(x => x.DiscInCC);
            _footerData.VATInCC = list.Sum(x => x.VATInCC);
            _footerData.WHTInCC = list.Sum(x => x.WHTInCC);
            _footerData.NetInCC = list.Sum(x => x.NetInCC);
            // Bill discount is a whole-bill value rather than a per-row one. It is copied from the
            // form's footer only when exactly one voucher is printed. With several vouchers it
            // keeps whatever default the new footer object has.
            if(voucherCount == 1)
                _footerData.BillDisc = _viewModel._footerData.BillDisc;
            return _footerData;
        }

        /// <summary>
        /// Prints each selected voucher in turn by loading it into the form and printing from
        /// there, so the form ends up showing the last voucher that loaded. A null or empty
        /// selection does nothing.
        /// </summary>
        public void DoMultiVoucherPrintMechanism(List<MultiVoucherPrintingData> selectedVoucherList, List<PrintOptionsData> list, ObservableCollection<PrintOptionsData> printOptionsDataSource)
        {
            // The try wraps the whole loop. An exception on one voucher, such as a VN that
            // Convert.ToInt32 cannot parse, shows its message and skips every voucher still
            // waiting in the list.
            try
            {
                if (selectedVoucherList != null && selectedVoucherList.Count > 0)
                {

                    foreach (var item in selectedVoucherList)
                    {
                        // The request XML names the menu item, so the lookup is scoped to this
                        // screen's vouchers.
                        XElement xm = new XElement("Voucher", new XElement("VoucherData",
                                                                new XAttribute("MenuItemId", _fmData.MenuItemId),
                                                                new XAttribute("VS", item.VS),
                                                                new XAttribute("VN", Convert.ToInt32(item.VN))));
                        string result = dch.GetResultFromDataBase(SPName.HSP_RS_FN_VOUCHER_GET_DBDETAILS_BY_VS.ToString(), xm, TransType.Select.ToString());
                        // An empty result means no matching voucher. That entry is skipped
                        // silently and the loop goes on.
                        if (!string.IsNullOrEmpty(result))
                        {
                            //Clearing The Transaction.
                            ClearingTheTransactionValues();
                            XElement voucherDetailsXML = XElement.Parse(result);
                            // Series and number are read back from the returned XML instead of the
                            // selection item. They go into _voucherSeries and voucherNo, which
                            // MultiVoucherPrintMechanism reads to fill the header.
                            string vs = tvh.GetEditedVoucherVS(voucherDetailsXML);
                            string[] vouchers = vsd.GetVoucherSeriesAndVoucherNoBySpliting(vs);
                            _voucherSeries = vouchers[0];
                            voucherNo = Convert.ToInt32(vouchers[1]);
                            // Loads header, body, payments and charges from the XML. The three
                            // calls that follow finish the form state in this order before
                            // printing.
                            FillValuesOfTheTransactionForTheEditedVoucherNo(voucherDetailsXML, true, true);
                            SelectionChangesOfNameAndRegId(1);
                            SetPendingDataForEdit();
                            // Variation 2 is the same value the single reprint path passes to
                            // PrintMechanism.
                            MultiVoucherPrintMechanism(2, list, printOptionsDataSource);
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }

        /// <summary>
        /// Prints whatever voucher is currently loaded in the view model, using the chosen designs
        /// and print options. It depends on _voucherSeries and voucherNo having been set by the
        /// caller.
        /// </summary>
        private void MultiVoucherPrintMechanism(int printVariation, List<PrintOptionsData> list, ObservableCollection<PrintOptionsData> printOptionsDataSource)
        {
            _viewModel._headerData.VoucherSeries = _voucherSeries;
            _viewModel._headerData.VoucherNo = voucherNo;
            _viewModel._headerData.VoucherSeriesNo = vsd.GetVoucherSeriesNoWithCharacter(_viewModel._headerData.VoucherSeries, voucherNo);
            
            NewPrintHelper tp = new NewPrintHelper(_fmData.MenuItemId);
            // When non-empty, the last item of the body, payments and charges collections is
            // removed before printing. Bills adjustments is passed whole. Each removal changes the
            // live collection, not a copy.
            if (_viewModel._bodyDataSource.Count > 0)
                _viewModel._bodyDataSource.RemoveAt(_viewModel._bodyDataSource.Count - 1);

            if (_viewModel._paymentsDataSource.Count > 0)
                _viewModel._paymentsDataSource.RemoveAt(_viewModel._paymentsDataSource.Count - 1);

            if (_viewModel._chargesDeductionDataSource.Count > 0)
                _viewModel._chargesDeductionDataSource.RemoveAt(_viewModel._chargesDeductionDataSource.Count - 1);

            // Row count is taken after the removal, so three body items before trimming print as a
            // row count of 2.
            _viewModel._footerData.RowCount = _viewModel._bodyDataSource.Count;
            SetPendingHeaderFieldsData();
            List<PrintingDataObjects> allList = new List<PrintingDataObjects>();
            // The same body collection is listed under two names, "Sales Invoices" and "Body1", so
            // a design can refer to it by either.
            allList.Add(new PrintingDataObjects() { Name = "Sales Invoices", ObjList = _viewModel._bodyDataSource });
            allList.Add(new PrintingDataObjects() { Name = "Body1", ObjList = _viewModel._bodyDataSource });
            allList.Add(new PrintingDataObjects() { Name = "Charges Deductions", ObjList = _viewModel._chargesDeductionDataSource });
            allList.Add(new PrintingDataObjects() { Name = "Payments", ObjList = _viewModel._paymentsDataSource });
            allList.Add(new PrintingDataObjects() { Name = "Bills Adjustments", ObjList = _viewModel._billsAdjustmentsDataSource});


            tp.PrintProcessForSelectedDesign(list, printOptionsDataSource, _viewModel._headerData, allList, _viewModel._footerData, printVariation);
        }

        /// <summary>
        /// Asks the user for a series and number in a modal dialog and reprints only when OK is
        /// clicked. It returns true whether or not anything was printed.
        /// </summary>
        private bool ReprintTransactionProcess()
        {
            ReprintWindow rp = new ReprintWindow(_fmData.MenuItemId);
            // Focus is set before ShowDialog so the series box is active when the dialog opens.
            rp.txtVoucherSeries.Focus();
            rp.cwin.ShowDialog();
            if (rp.cwin.OKClicked == true)
            {
                ReprintMechanism(rp.VoucherSeries, rp.VoucherNo);
            }
            return true;
        }
        /// <summary>
        /// Reprints only when both a positive number and a non-empty series were entered. A zero
        /// number or an empty series goes to ReprintTransaction instead.
        /// </summary>
        private void ReprintMechanism(string reprintVoucherSeries, int reprintVoucherNo)
        {
            if (reprintVoucherNo > 0 && !string.IsNullOrEmpty(reprintVoucherSeries))
            {
                string reprintVoucherSeries_ = reprintVoucherSeries;
                // voucherNo is assigned here because DoReprintMechanism sets only _voucherSeries
                // from the loaded XML, not the number.
                voucherNo = reprintVoucherNo;
                DoReprintMechanism(reprintVoucherSeries_, reprintVoucherNo);
                // Runs after printing whether or not it succeeded.
                RefreshTransaction();
            }
            else
            {
                ReprintTransaction();
            }
        }
        /// <summary>
        /// Loads one voucher by series and number and prints it. It returns PrintMechanism's result
        /// when the voucher was found, and false when nothing was found or an exception was shown.
        /// </summary>
        public bool DoReprintMechanism(string voucherSeries_Reprint, int voucherNo_Reprint)
        {
            try
            {
                XElement xm = new XElement("Voucher", new XElement("VoucherData",
                                                                new XAttribute("MenuItemId", _fmData.MenuItemId),
                                                                new XAttribute("VS", voucherSeries_Reprint),
                                                                new XAttribute("VN", voucherNo_Reprint)));
                // Uses a different stored procedure from the multi-voucher path: this one looks up
                // by both series and number.
                string result = dch.GetResultFromDataBase(SPName.HSP_PH_SP_VOUCHER_GET_DBDETAILS_BY_VS_VN.ToString(), xm, TransType.Select.ToString());
                // An empty result is reported to the user as an invalid number, and
                // ReprintTransaction is then called.
                if (!string.IsNullOrEmpty(result))
                {
                    //Clearing The Transaction.
                    ClearingTheTransactionValues();
                    XElement voucherDetailsXML = XElement.Parse(result);
                    string vs = tvh.GetEditedVoucherVS(voucherDetailsXML);
                    // Only the series part of the split is kept here. The number comes from the
                    // caller through voucherNo.
                    string[] vouchers = vsd.GetVoucherSeriesAndVoucherNoBySpliting(vs);
                    _voucherSeries = vouchers[0];
                    FillValuesOfTheTransactionForTheEditedVoucherNo(voucherDetailsXML, true, true);
                    SelectionChangesOfNameAndRegId(1);
                    SetPendingDataForEdit();
                    return PrintMechanism(2);
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Please enter valid Voucher No.");
                    ReprintTransaction();
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
            return false;
        }
        /// <summary>
        /// Hands this control and its menu data to the configuration helper for group filtering and
        /// returns that helper's answer.
        /// </summary>
        private bool ConfigureTransactionProcess()
        {
            ConfigHelperForTrans cht = new ConfigHelperForTrans();
            return cht.GetTransactionConfigurationForGroupFiltering(_fmData,this);
        }

        /// <summary>
        /// Returns exactly what DoTransactionValidation returns.
        /// </summary>
        private bool ValidTransactionProcess()
        {
            if (DoTransactionValidation())
            {
                return true;
            }
            else return false;
        }

        /// <summary>
        /// Runs the checks in a fixed order and stops at the first one that fails, returning false.
        /// Header checks come first, then body checks, then credit, account, rate, amount,
        /// reference, MRP, patient-payment and stock checks. It returns true only after the
        /// duplicate-product check passes.
        /// </summary>
        private bool DoTransactionValidation()
        {
            bool headerValidation = _viewModel.DoHeaderTransactionValidation();

            if (headerValidation)
            {
                // Required-field checks driven by the header panel and by userRequiredBodyDict run
                // only after the view model's own header and body checks pass.
                bool userHeaderValidation = ch.DoUserRequiredHeaderValidation(wpHeader);
                if (userHeaderValidation)
                {
                    bool bodyValidation = _viewModel.DoBodyTransactionValidation();
                    if (bodyValidation)
                    {
                        bool userBodyValidation = ch.DoUserRequiredBodyValidation(dgBody, _viewModel._bodyDataSource, _viewModel._bodyDataSource.Count, userRequiredBodyDict);
                           
                        if (userBodyValidation)
                        {
                            // When any of the credit limit, credit days, rate range or exchange
                            // amount checks fails, this method shows no message of its own and
                            // falls through to return false.
                            if (CreditLimtValidation())
                            {
                                if (CreditDaysValidation())
                                {
                                    if (ValidationForSalesAccountBalance())
                                    {
                                        if (ValidationForRateGreaterThanMaxRateAndRateSmallerThenMinRate())
                                        {
                                            if (_viewModel.BillValueValidation())
                                            {
                                                if (ValidationForExchangeAmount())
                                                {
                                                    if (_viewModel.AmountValidation())
                                                    {
                                                        if (RefBillNoValidation())
                                                        {
                                                            if (ValidateMRPOnSalesRate())
                                                            {
                                                                if (ValidationPatientAmount())
                                                                {
                                                                    // Collects the rows that would leave stock negative.
                                                                    // An empty list goes straight to the
                                                                    // duplicate-product check.
                                                                    List<NegativeBalancesData> NegativeBalancesList = _viewModel.DoNotAllowNegativeStockValidation();
                                                                    if (NegativeBalancesList.Count > 0)
                                                                    {
                                                                        // When negative stock is blocked, a true result from
                                                                        // the balances window rejects the save. When only
                                                                        // warnings are enabled, a true result from the
                                                                        // window lets the save go on to the duplicate check.
                                                                        if (LoginUserOptions.DoNotAllowNegativeStock)
                                                                        {
                                                                            if (new ConfigHelperForTrans().NegativeBalancesListWindow(NegativeBalancesList, true))
                                                                                return false;
                                                                            else if (_viewModel.DoNotAllowDuplicateProductsInSales())
                                                                                return true;
                                                                            else msh.MessageBox(MessageType.Information, "Duplicate Products exists in Body, please give another Products.");
                                                                        }
                                                                        else
                                                                        {
                                                                            if (LoginUserOptions.EnableNegativeStockWarnings)
                                                                            {
                                                                                if (new ConfigHelperForTrans().NegativeBalancesListWindow(NegativeBalancesList, false))
                                                                                {
                                                                                    if (_viewModel.DoNotAllowDuplicateProductsInSales())
                                                                                        return true;
                                                                                    else msh.MessageBox(MessageType.Information, "Duplicate Products exists in Body, please give another Products.");
                                                                                }
                                                                                else
                                                                                    return false;
                                                                            }
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        if (_viewModel.DoNotAllowDuplicateProductsInSales())
                                                                            return true;
                                                                        else msh.MessageBox(MessageType.Information, "Duplicate Products exists in Body, please give another Products.");
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    msh.MessageBox(MessageType.Information, "Please Pay The BillValue.");
                                                                }
                                                            }
                                                            else
                                                            {
                                                                msh.MessageBox(MessageType.Information, "Rate should be greater than or equal to MRP.");
                                                            }
                                                        }
                                                        else
                                                        {
                                                            msh.MessageBox(MessageType.Information, "Same Ref Bill Number exists for the party \nplease give another Ref Bill Number.");
                                                        }
                                                    }
                                                    else
                                                    {
                                                        msh.MessageBox(MessageType.Information, "Bill value should be greater than or equal to adjustments amount.");
                                                    }
                                                }
                                            }
                                            else
                                                msh.MessageBox(MessageType.Information, "Bill Value should be greater than zero.");
                                        }
                                    }
                                    else
                                    {
                                        msh.MessageBox(MessageType.Information, "Negative balance is not allowed for Sales A/C.");
                                    }
                            }
                        }
                    }
                    else
                    {
                     msh.MessageBox(MessageType.Information, "Please enter the required fields in Body.");
                    }
                }
                else
                    {
                        msh.MessageBox(MessageType.Information, "Please enter the required fields in Body or fixe the errors in Body");
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Please enter the required fields in Header.");
                }
            }
            else
            {
                // When header validation fails on a cash bill, a missing CashBill account, or one
                // whose Id is 0, gets its own message. Any other header failure gets the general
                // message.
                if (_viewModel._headerData.IsCashBill == 1 && (_viewModel._headerData.CashBillAccount == null || _viewModel._headerData.CashBillAccount.Id == 0))
                {
                    msh.MessageBox(MessageType.Information, "Please select the CashBill Account.");
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Please enter the required fields in Header.");
                }
            }
            // Every path that does not return true inside the chain reaches this line, including
            // all the failures that only show a message.
            return false;
        }
    }
}
