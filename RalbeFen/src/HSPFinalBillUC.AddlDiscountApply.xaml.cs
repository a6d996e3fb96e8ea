/*
 * Loads the doctor's prescription pendings and visit fees for the selected in-patient into the
 * final-bill grids. It also spreads each section's additional discount across that section's rows
 * and pushes the result back to the database. Every database call goes through
 * dch.GetResultFromDataBase with the same stored procedure name; a TransType string selects the
 * operation and an XElement carries the request. For investigations, other services and
 * operations, the flow is the same: split the discount over the rows, group the rows by VoucherNo,
 * build one Trans element per voucher, send it, then call TotalPaidAmountOfPatient and
 * UpdateSummary. Room charges only recompute their footer and the summary, and the remaining
 * handlers fill the card amount and open a room-charge breakdown dialog.
 */
using DevExpress.Xpf.Core;
using PrivoLia;
using PrivoLia.HospitalManagementModel;
using GarlaRex;
using TalleTor;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using System.Data;
using BrivaVio;
using System.Data.SqlClient;
using PendingType = TalleTor.LandevelEnums.PendingType;
using TaxType = TalleTor.LandevelEnums.TaxType;
using TransType = TalleTor.LandevelEnums.TransType;


namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for HSPFinalBillUC.xaml
    /// </summary>
    public partial class HSPFinalBillUC : UserControl, TalleTor.Rules.ITransaction
    {
        /// <summary>
        /// Requests pending prescription vouchers using the prescription menu item id, the current
        /// header Id and the in-patient transaction id read from patientsSearchWin. It fills the
        /// prescription grid from the reply and then reloads the visit fees, so both lists are
        /// refreshed together.
        /// </summary>
        private void DoctorsPrescriptionPendingsBodyFilling()
        {
            // The grid is cleared before the query, so an empty reply leaves no rows rather than
            // the rows from the previous load.
            this._viewModel._doctorsPrescriptionbodyDataSource.Clear();
            XElement pendingXElement = new XElement("Pending",
                                                        new XElement("PendingVouchersData",
                                                                       new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.HSPDoctorsPrescription)),
                                                                       new XAttribute("MstId", this._viewModel._headerData.BaseData.Id),

                                                                       new XAttribute("INPatientTransId", patientsSearchWin._viewModel.BasicInfoMstData.InPatientTransId)));



            // The reply is XML text. If it is null or empty, the parse below is skipped, because
            // XElement.Parse would throw on an empty string.
            string pendingResultData = dch.GetResultFromDataBase(SPName.spTransactionsData.ToString(), pendingXElement, TransType.GetHSPDoctorsPrescriptionPendingList.ToString());

            if (!string.IsNullOrEmpty(pendingResultData))
            {
                var xElementOfPending = XElement.Parse(pendingResultData);
                this._viewModel.BodyFillingValuesDoctorsPrescriptionData(xElementOfPending, PendingType.DoctorsPrescription);
            }
            // This runs whether or not any prescription pendings came back, so the visit-fee grid
            // is reloaded on every call.
            GetDoctorVisitFeeData();
        }

        /// <summary>
        /// Builds a request unlike the pending one: a MenuItem root carries the branch, the header
        /// Id and the in-patient transaction id, and a MenuItemData child carries the prescription
        /// menu item id. The reply fills the doctors' visit grid.
        /// </summary>
        private void GetDoctorVisitFeeData()
        {
            // Clearing first means a failed or empty lookup shows an empty grid instead of stale
            // fees.
            _viewModel._doctorsVisitbodyDataSource.Clear();
            XElement menuItem = new XElement("MenuItem",
                                                            new XAttribute("BranchId", _viewModel._headerData.Branch.Id),
                                                            new XAttribute("MstId", _viewModel._headerData.BaseData.Id),
                                                            new XAttribute("INPatientTransId", patientsSearchWin._viewModel.BasicInfoMstData.InPatientTransId)
                                                            );
            XElement menuItemData = new XElement("MenuItemData",
                                                                new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.HSPDoctorsPrescription))
                                                                );

            // The child must be attached before the call, or the request would go out without the
            // menu item id.
            menuItem.Add(menuItemData);
            string pendingResultData = dch.GetResultFromDataBase(SPName.spTransactionsData.ToString(), menuItem, TransType.GetHospitalFinalBillDoctorVisitFeeList.ToString());

            // Only a non-empty reply is parsed and handed to the view model; otherwise the grid
            // stays empty after the clear above.
            if (!string.IsNullOrEmpty(pendingResultData))
            {
                var xElementOfPending = XElement.Parse(pendingResultData);
                this._viewModel.BodyFillingValuesDoctorsVisitData(xElementOfPending);
            }
        }

        /// <summary>
        /// Spreads RmChargesAddDiscount over the room-charge rows in proportion to each row's share
        /// of the footer Net. Each row gets AddlDisc and FinalNet = Net - AddlDisc. For example,
        /// with a footer Net of 1000, rows of 600 and 400 and a discount of 100, AddlDisc is 60 and
        /// 40 and FinalNet is 540 and 360. No database write happens here.
        /// </summary>
        private void btnApply_Click(object sender, RoutedEventArgs e)
        {
            if (this._viewModel._roomChargesBodyDatasource != null && this._viewModel._roomChargesBodyDatasource.Count > 0)
            {
                foreach (HSPFinalBillRoomChargesData item in this._viewModel._roomChargesBodyDatasource)
                {
                    
                    // The footer Net is the divisor, so a zero or negative total skips every row
                    // and leaves its earlier AddlDisc and FinalNet untouched.
                    if (this._viewModel._roomchargesfooterData.Net > 0)
                    {
                        item.AddlDisc = (item.Net / this._viewModel._roomchargesfooterData.Net) * this._viewModel._roomChargebodyData.RmChargesAddDiscount;
                        item.FinalNet = item.Net - item.AddlDisc;


                    }

                }
                // The footer is recomputed after all rows change, then the summary, so the summary
                // sees the new room totals.
                this._viewModel.UpdateRoomChargesFooterData();
                this._viewModel.UpdateSummary();
            }
        }
        /// <summary>
        /// Spreads InvAddDiscount over the investigation rows into BillDiscAfterNet by share of the
        /// footer Net. For example, a footer Net of 500, rows of 300 and 200 and a discount of 50
        /// give 30 and 20. It then writes the discount to each voucher in the database before
        /// refreshing the paid total and the summary.
        /// </summary>
        private void btnInvestigationsApply_Click(object sender, RoutedEventArgs e)
        {
            if (this._viewModel._InvestigationsbodyDataSource != null && this._viewModel._InvestigationsbodyDataSource.Count > 0)
            {
                foreach (HSPFinalBillInvestigationsBodyData item in this._viewModel._InvestigationsbodyDataSource)
                {
                    
                    // The guard protects the division. With a footer Net of zero or less, no row
                    // is changed, but the voucher update below still sends the existing values.
                    if (this._viewModel._InvestigationsfooterData.Net > 0)
                        item.BillDiscAfterNet = (item.Net / this._viewModel._InvestigationsfooterData.Net) * this._viewModel._InvestigationsbodyData.InvAddDiscount;

                }
                // Runs after every row has its new share, because each voucher request sums
                // BillDiscAfterNet over its rows.
                UpdateAddlDiscInInvestigationsReceiptsTransaction();
                TotalPaidAmountOfPatient();
                this._viewModel.UpdateSummary();
            }
        }

        /// <summary>
        /// Sends one HSPFinalBillUpdateBillDiscount request per distinct voucher number among the
        /// investigation rows. The reply string is not inspected.
        /// </summary>
        private void UpdateAddlDiscInInvestigationsReceiptsTransaction()
        {
            if (this._viewModel._InvestigationsbodyDataSource.Count() > 0)
            {
                // Distinct ensures a voucher with several rows is sent once, with all of its rows
                // inside a single request.
                List<string> vouchers = this._viewModel._InvestigationsbodyDataSource.Select(x => x.VoucherNo).Distinct().ToList();
                if(vouchers != null && vouchers.Count() > 0)
                {
                    foreach (var item in vouchers)
                    {
                        XElement updateBillDiscInTheVouchers = GetXElementForUpdateBillDiscInTheVouchers(item);
                        string resultData = dch.GetResultFromDataBase(SPName.spTransactionsData.ToString(), updateBillDiscInTheVouchers, TransType.HSPFinalBillUpdateBillDiscount.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Builds the Trans request for one voucher. Products holds one ProductsData per matching
        /// row, with that row's BillDiscAfterNet as AddlDuty. Collection holds the summed discount
        /// as BillDiscount, and Ledger is keyed by the transaction id. The transaction id, date,
        /// branch, party and sales account are all taken from the first matching row, so they stand
        /// for the whole voucher.
        /// </summary>
        private XElement GetXElementForUpdateBillDiscInTheVouchers(string voucherNo)
        {
            List<HSPFinalBillInvestigationsBodyData> updatedBillDiscount = this._viewModel._InvestigationsbodyDataSource.Where(x => x.VoucherNo.Equals(voucherNo)).
                Select(x => x).ToList();

            decimal totalBillDiscount = new decimal();
            XElement Voucher = new XElement("Trans");
            // If no row matches, Trans is returned with no children and is still sent by the
            // caller.
            if (updatedBillDiscount != null && updatedBillDiscount.Count() > 0)
            {
                // The voucher total is the sum of the row shares. For example, rows of 30 and 20
                // give a BillDiscount of 50.
                totalBillDiscount = updatedBillDiscount.Sum(x => x.BillDiscAfterNet);
                var _productsElement = new XElement("Products");
               
                foreach (var item in updatedBillDiscount)
                {
                    var _productsData = new XElement("ProductsData",
                                                                 new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.HSPInvestigations)),
                                                                 new XAttribute("TransId", item.againestTransId),
                                                                 new XAttribute("RNo",item.RNo),
                                                                 new XAttribute("AddlDuty", item.BillDiscAfterNet)
                                                                );
                    _productsElement.Add(_productsData);
                }



                var _billDiscountCollectionElement = new XElement("Collection");
                var _collectionData = new XElement("CollectionData",
                                                            new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.HSPInvestigations)),
                                                            new XAttribute("TransId", updatedBillDiscount[0].againestTransId),
                                                            new XAttribute("BillDiscount", totalBillDiscount));
                _billDiscountCollectionElement.Add(_collectionData);



                // The Ledger element is always added to Trans, but it only receives ledger data
                // when the summed discount is non-zero.
                var _ledgerElement = new XElement("Ledger",
                                                      new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.HSPInvestigations)),
                                                      new XAttribute("TransId", updatedBillDiscount[0].againestTransId)
                                                      );

                // To update the Ledger
                if (totalBillDiscount != decimal.Zero)
                {
                    VoucherDataHelper helper = new VoucherDataHelper();
                    // Passes the pending date as yyyy-MM-dd, zero and then the voucher total in
                    // the two amount positions, an empty string and the NoTax type with two zero
                    // amounts.
                    helper.AddLedgerDataXElement(_ledgerElement, 
                                                        Convert.ToInt32(MenuItemId.HSPInvestigations),
                                                        updatedBillDiscount[0].againestTransId,
                                                        0,
                                                        updatedBillDiscount[0].PendingDate.ToString("yyyy-MM-dd"),
                                                        updatedBillDiscount[0].pendingBranchId,
                                                        updatedBillDiscount[0].pendingPartyId,
                                                        updatedBillDiscount[0].pendingSalesAccountId,
                                                        decimal.Zero, 
                                                        totalBillDiscount,
                                                        string.Empty,
                                                        Convert.ToInt32(TaxType.NoTax),
                                                        decimal.Zero,
                                                        decimal.Zero);

                }

                // Trans children are added in the order Products, Collection, Ledger.
                Voucher.Add(_productsElement, _billDiscountCollectionElement, _ledgerElement);
            }


            return Voucher;
        }
        
        /// <summary>
        /// Same proportional split as for investigations, but it uses ServicesAddDiscount and the
        /// services footer Net. For example, a footer Net of 800, rows of 600 and 200 and a
        /// discount of 40 give 30 and 10.
        /// </summary>
        private void btnServicesApply_Click(object sender, RoutedEventArgs e)
        {
            if (this._viewModel._servicesbodyDataSource != null && this._viewModel._servicesbodyDataSource.Count > 0)
            {
                foreach (HSPFinalBillOtherServicesBodyData item in this._viewModel._servicesbodyDataSource)
                {
                    // A footer Net of zero or less leaves each row's BillDiscAfterNet unchanged,
                    // while the voucher update still runs.
                    if (this._viewModel._servicesfooterData.Net > 0)
                        item.BillDiscAfterNet = (item.Net / this._viewModel._servicesfooterData.Net) * this._viewModel._servicesbodyData.ServicesAddDiscount;

                }
                // The database update comes before the paid-total and summary refresh, as in the
                // investigations handler.
                UpdateAddlDiscInOtherServiceReceiptsTransaction();
                TotalPaidAmountOfPatient();
                this._viewModel.UpdateSummary();
            }
        }

        /// <summary>
        /// Groups the other-service rows by VoucherNo and sends one bill-discount update per
        /// voucher. The result is discarded.
        /// </summary>
        private void UpdateAddlDiscInOtherServiceReceiptsTransaction()
        {
            if (this._viewModel._servicesbodyDataSource.Count() > 0)
            {
                List<string> vouchers = this._viewModel._servicesbodyDataSource.Select(x => x.VoucherNo).Distinct().ToList();
                if (vouchers != null && vouchers.Count() > 0)
                {
                    foreach (var item in vouchers)
                    {
                        XElement updateBillDiscInTheVouchers = GetXElementForUpdateBillDiscForOtherServicesInTheVouchers(item);
                        string resultData = dch.GetResultFromDataBase(SPName.spTransactionsData.ToString(), updateBillDiscInTheVouchers, TransType.HSPFinalBillUpdateBillDiscount.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Same request layout as the investigations builder, but it uses the HSPOtherServices menu
        /// item id and the Pascal-cased AgainestTransId and Pending* properties of the
        /// other-services row type.
        /// </summary>
        private XElement GetXElementForUpdateBillDiscForOtherServicesInTheVouchers(string voucherNo)
        {
            List<HSPFinalBillOtherServicesBodyData> updatedBillDiscount = this._viewModel._servicesbodyDataSource.Where(x => x.VoucherNo.Equals(voucherNo)).
                Select(x => x).ToList();

            decimal totalBillDiscount = new decimal();
            XElement Voucher = new XElement("Trans");
            // A voucher number with no matching rows yields an empty Trans element.
            if (updatedBillDiscount != null && updatedBillDiscount.Count() > 0)
            {
                // BillDiscount is the sum of every matching row's share, so it matches the
                // AddlDuty values listed under Products.
                totalBillDiscount = updatedBillDiscount.Sum(x => x.BillDiscAfterNet);
                var _productsElement = new XElement("Products");

                foreach (var item in updatedBillDiscount)
                {
                    var _productsData = new XElement("ProductsData",
                                                                 new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.HSPOtherServices)),
                                                                 new XAttribute("TransId", item.AgainestTransId),
                                                                 new XAttribute("RNo", item.RNo),
                                                                 new XAttribute("AddlDuty", item.BillDiscAfterNet)
                                                                );
                    _productsElement.Add(_productsData);
                }


                var _billDiscountCollectionElement = new XElement("Collection");
                var _collectionData = new XElement("CollectionData",
                                                            new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.HSPOtherServices)),
                                                            new XAttribute("TransId", updatedBillDiscount[0].AgainestTransId),
                                                            new XAttribute("BillDiscount", totalBillDiscount));
                _billDiscountCollectionElement.Add(_collectionData);



                // The ledger entry is keyed by the first row's transaction id, and each row of the
                // voucher is taken to share it.
                var _ledgerElement = new XElement("Ledger",
                                                      new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.HSPOtherServices)),
                                                      new XAttribute("TransId", updatedBillDiscount[0].AgainestTransId)
                                                      );

                        // To update the Ledger
                        if (totalBillDiscount != decimal.Zero)
                        {
                            VoucherDataHelper helper = new VoucherDataHelper();
                            // Adds ledger data only when the voucher total is non-zero. It uses
                            // the first row's date, branch, party and sales account, zero and the
                            // total as the amounts, and NoTax.
                            helper.AddLedgerDataXElement(  _ledgerElement, 
                                                                Convert.ToInt32(MenuItemId.HSPOtherServices),
                                                                updatedBillDiscount[0].AgainestTransId,
                                                                0,
                                                                updatedBillDiscount[0].PendingDate.ToString("yyyy-MM-dd"),
                                                                updatedBillDiscount[0].PendingBranchId,
                                                                updatedBillDiscount[0].PendingPartyId,
                                                                updatedBillDiscount[0].PendingSalesAccountId,
                                                                decimal.Zero, 
                                                                totalBillDiscount,
                                                                string.Empty,
                                                                Convert.ToInt32(TaxType.NoTax),
                                                                decimal.Zero,
                                                                decimal.Zero);

                        }


                // Products, Collection and Ledger are attached only when rows matched; otherwise
                // Trans stays empty.
                Voucher.Add(_productsElement, _billDiscountCollectionElement, _ledgerElement);
            }


            return Voucher;
        }

        /// <summary>
        /// Operations reuse the other-services row type, and their discount comes from
        /// ServicesAddDiscount on the operations body data. The split follows the same rule: row
        /// Net over footer Net, times the discount.
        /// </summary>
        private void btnOperationsApply_Click(object sender, RoutedEventArgs e)
        {
            if (this._viewModel._operationsbodyDataSource != null && this._viewModel._operationsbodyDataSource.Count > 0)
            {
                foreach (HSPFinalBillOtherServicesBodyData item in this._viewModel._operationsbodyDataSource)
                {
                    // The footer Net guard is checked for each row; with a total of zero or less
                    // every row keeps its previous BillDiscAfterNet.
                    if (this._viewModel._operationsfooterData.Net > 0)
                        item.BillDiscAfterNet = (item.Net / this._viewModel._operationsfooterData.Net) * this._viewModel._operationsbodyData.ServicesAddDiscount;

                }
                // Vouchers are updated before TotalPaidAmountOfPatient and UpdateSummary, matching
                // the other discount handlers.
                UpdateAddlDiscInOperationsReceiptsTransaction();
                TotalPaidAmountOfPatient();
                this._viewModel.UpdateSummary();
            }
        }

        /// <summary>
        /// Sends one HSPFinalBillUpdateBillDiscount request per distinct VoucherNo among the
        /// operation rows. The returned string is not used.
        /// </summary>
        private void UpdateAddlDiscInOperationsReceiptsTransaction()
        {
            if (this._viewModel._operationsbodyDataSource.Count() > 0)
            {
                List<string> vouchers = this._viewModel._operationsbodyDataSource.Select(x => x.VoucherNo).Distinct().ToList();
                if (vouchers != null && vouchers.Count() > 0)
                {
                    foreach (var item in vouchers)
                    {
                        XElement updateBillDiscInTheVouchers = GetXElementForUpdateBillDiscForOperationsInTheVouchers(item);
                        string resultData = dch.GetResultFromDataBase(SPName.spTransactionsData.ToString(), updateBillDiscInTheVouchers, TransType.HSPFinalBillUpdateBillDiscount.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Same request layout as the other-services builder, but tagged with the HSPOperations
        /// menu item id in Products, Collection and Ledger.
        /// </summary>
        private XElement GetXElementForUpdateBillDiscForOperationsInTheVouchers(string voucherNo)
        {
            List<HSPFinalBillOtherServicesBodyData> updatedBillDiscount = this._viewModel._operationsbodyDataSource.Where(x => x.VoucherNo.Equals(voucherNo)).
                Select(x => x).ToList();

            decimal totalBillDiscount = new decimal();
            XElement Voucher = new XElement("Trans");
            // A voucher with no matching operation rows returns an empty Trans.
            if (updatedBillDiscount != null && updatedBillDiscount.Count() > 0)
            {
                // For example, operation rows of 25 and 15 on one voucher give a BillDiscount of
                // 40.
                totalBillDiscount = updatedBillDiscount.Sum(x => x.BillDiscAfterNet);
                var _productsElement = new XElement("Products");

                foreach (var item in updatedBillDiscount)
                {
                    var _productsData = new XElement("ProductsData",
                                                                 new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.HSPOperations)),
                                                                 new XAttribute("TransId", item.AgainestTransId),
                                                                 new XAttribute("RNo", item.RNo),
                                                                 new XAttribute("AddlDuty", item.BillDiscAfterNet)
                                                                );
                    _productsElement.Add(_productsData);
                }


                var _billDiscountCollectionElement = new XElement("Collection");
                var _collectionData = new XElement("CollectionData",
                                                            new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.HSPOperations)),
                                                            new XAttribute("TransId", updatedBillDiscount[0].AgainestTransId),
                                                            new XAttribute("BillDiscount", totalBillDiscount));
                _billDiscountCollectionElement.Add(_collectionData);



                var _ledgerElement = new XElement("Ledger",
                                                      new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.HSPOperations)),
                                                      new XAttribute("TransId", updatedBillDiscount[0].AgainestTransId)
                                                      );

                        // To update the Ledger
                        if (totalBillDiscount != decimal.Zero)
                        {
                            VoucherDataHelper helper = new VoucherDataHelper();
                            // Ledger data is added only for a non-zero total. It uses the first
                            // operation row's details, with zero and the total as the amounts and
                            // NoTax.
                            helper.AddLedgerDataXElement(  _ledgerElement, 
                                                                Convert.ToInt32(MenuItemId.HSPOperations),
                                                                updatedBillDiscount[0].AgainestTransId,
                                                                0,
                                                                updatedBillDiscount[0].PendingDate.ToString("yyyy-MM-dd"),
                                                                updatedBillDiscount[0].PendingBranchId,
                                                                updatedBillDiscount[0].PendingPartyId,
                                                                updatedBillDiscount[0].PendingSalesAccountId,
                                                                decimal.Zero, 
                                                                totalBillDiscount,
                                                                string.Empty,
                                                                Convert.ToInt32(TaxType.NoTax),
                                                                decimal.Zero,
                                                                decimal.Zero);

                        }


                // All three children are attached only after the ledger step, so the Ledger
                // element holds any added data when Trans is sent.
                Voucher.Add(_productsElement, _billDiscountCollectionElement, _ledgerElement);
            }


            return Voucher;
        }
      
        /// <summary>
        /// Assigns the whole outstanding balance to card and zeroes cash. For example, a final bill
        /// of 5000 with 2000 paid sets Card to 3000 and Cash to 0. Unchecking is not handled here,
        /// so the values stay until changed elsewhere.
        /// </summary>
        private void chbxCard_Checked(object sender, RoutedEventArgs e)
        {
            this._viewModel._summaryData.Card = this._viewModel._summaryData.FinalBillAmount - this._viewModel._summaryData.PaidAmount;
            this._viewModel._summaryData.Cash = 0;
         }

    
        /// <summary>
        /// Opens the room-type charge breakdown for the room-charge row under dgBody3's current
        /// cell. It does nothing unless the sender is a Button and that row is room-charge data.
        /// </summary>
        private void btnRCOverView_Click_2(object sender, RoutedEventArgs e)
        {


            var clickedButton = sender as Button;

            if (clickedButton != null)
            {
                // The row comes from the grid's current cell rather than from the button, so the
                // focused row decides which charges are shown.
                var _roomCharges = dgBody3.CurrentCell.Item as HSPFinalBillRoomChargesData;

                if (_roomCharges != null)
                {
                    var _roomChargeOverview = new HSPFinalBillRoomChargesOverViewUC(_roomCharges.RoomTypeChargesList);
                    // ShowDialog blocks until the dialog returns. The window is closed explicitly
                    // only when OKClicked is set afterwards.
                    _roomChargeOverview.cwin.ShowDialog();
                    if (_roomChargeOverview.cwin.OKClicked)
                    {
                        _roomChargeOverview.cwin.Close();
                    }
                }
            }
        }
    }
}
