/*
 * Builds the bill-format view of a room checkout, turning each checked-in room's data into one row
 * per stayed day plus restaurant, bar, laundry and other charges, and copies the column totals
 * into two summary objects. It also toggles the cash and card panels for credit bills, loads the
 * receipts for the check-in voucher into _rrcList, shows them in a dialog and formats
 * days-times-rent and receipt strings for printing. FillingVoucherDataForAdhoc reloads a saved
 * voucher into edit mode. Requests go to dch.GetResultFromDataBase as XElement parameters, and the
 * XML text that comes back is read attribute by attribute into body rows held in _viewModel
 * collections. The receipts button and PrintingProcessForRoomReceiptsSTR both read _rrcList, which
 * here is filled only by RoomReceiptsDetailsFillingProcess.
 */
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.Rules;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Xml.Linq;
using DevExpress.Xpf.Grid;
using System.Windows.Threading;
using DevExpress.Xpf.Editors;
using System.Net.NetworkInformation;
using System.Net.Http;
using Newtonsoft.Json;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for RoomCheckOutUC.xaml
    /// </summary>
    public partial class RoomCheckOutUC : UserControl, ITransaction
    {
        /// <summary>
        /// For each check-in row, fetches day-wise rate rows, expands each one to every day of the
        /// stay, then overlays other charges onto rows with a matching date. Nothing here clears
        /// _roomCheckOutBillFormatDataSource, so each call appends to whatever it already holds.
        /// </summary>
        private void IfBillFormatEnabled()
        {
            // With no check-in rows nothing runs, not even the footer update.
            if (_viewModel._roomCheckOutDataSource.Count > 0)
            {
                foreach (RoomCheckOutBodyData data in _viewModel._roomCheckOutDataSource)
                {
                    List<XElement> screenSettings_OtherCharges = ApplyingScreenConfigurationForLV();

                    DateTime dtCheckInDate = Convert.ToDateTime(data.CheckInDate);

                    // The same request element is reused for the other-charges query below, so
                    // both queries get identical room, date and menu parameters; the check-in date
                    // is sent as yyyy-MM-dd.
                    XElement xele = new XElement("Room",
                                    new XElement("RoomData",
                                    new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.RoomCheckOut_2782)),
                                    new XAttribute("KOTMenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.KOT_2755)),
                                    new XAttribute("LaundryMenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.LaundryBillEntry_2791)),
                                    new XAttribute("CheckInDate", dtCheckInDate.ToString("yyyy-MM-dd")),
                                    new XAttribute("CheckInTransId", data.CheckinTransId),
                                    new XAttribute("CheckOutDate", _viewModel._headerData.CheckOutDateAsString)));

                    // An empty or null result skips this room's rows and other charges, but the
                    // footer is still recalculated below.
                    string strRooms = dch.GetResultFromDataBase(LandevelEnums.SPName.God_USP_RoomServices_Transactions_Fill.ToString(),
                                               xele, LandevelEnums.TransType.FillRoomRatesForBillFormat.ToString());

                    if (!string.IsNullOrEmpty(strRooms))
                    {
                        XElement xElemRoom = XElement.Parse(strRooms);
                        if (xElemRoom != null && xElemRoom.HasElements)
                        {
                            foreach (var xele1 in xElemRoom.Elements())
                            {
                                RoomCheckOutBillFormatBodyData bodyData = new RoomCheckOutBillFormatBodyData();

                                // Each attribute is optional and a missing one leaves the property
                                // at its default; Convert.ToDecimal throws on text that isn't a
                                // number, and nothing in this method catches it.
                                if (xele1.Attribute("Date") != null)
                                {
                                    bodyData.Date = xele1.Attribute("Date").Value;
                                }

                                if (xele1.Attribute("RoomNo") != null)
                                {
                                    bodyData.RoomNo = xele1.Attribute("RoomNo").Value;
                                }

                                if (xele1.Attribute("RoomRent") != null)
                                {
                                    bodyData.RoomRent = Convert.ToDecimal(xele1.Attribute("RoomRent").Value);
                                }

                                if (xele1.Attribute("Disc") != null)
                                {
                                    bodyData.Disc = Convert.ToDecimal(xele1.Attribute("Disc").Value);
                                }

                                if (xele1.Attribute("STax") != null)
                                {
                                    bodyData.ServiceTax = Convert.ToDecimal(xele1.Attribute("STax").Value);
                                }

                                if (xele1.Attribute("ExBED") != null)
                                {
                                    bodyData.ExBED = Convert.ToDecimal(xele1.Attribute("ExBED").Value);
                                }

                                // First-day total before other charges: RoomRent 1000 + ServiceTax
                                // 90 + ExBED 10 - Disc 50 gives DayTotal 1050.
                                bodyData.DayTotal = bodyData.RoomRent + bodyData.ServiceTax + bodyData.ExBED - bodyData.Disc;

                                _viewModel._roomCheckOutBillFormatDataSource.Add(bodyData);

                                if (_viewModel._roomCheckOutDataSource != null && _viewModel._roomCheckOutDataSource.Count() > 0)
                                {
                                    // Each returned row is copied for days 1 to CheckIndays - 1
                                    // after the current check-in row's date. With CheckIndays = 3
                                    // and check-in on 10-05, rows for 11-05 and 12-05 are added,
                                    // giving three rows. Copies carry the first day's rent,
                                    // discount, taxes and DayTotal.
                                    for (int i = 1; i < data.CheckIndays; i++)
                                    {
                                        // The check-in date text is parsed again on each pass and
                                        // i days are added; copies store the date as dd-MM-yyyy.
                                        DateTime chkInDatePlus1 = Convert.ToDateTime(data.CheckInDate).AddDays(i);

                                        RoomCheckOutBillFormatBodyData rcoForReportsViewer = new RoomCheckOutBillFormatBodyData();
                                        rcoForReportsViewer.Date = chkInDatePlus1.ToString("dd-MM-yyyy");
                                        rcoForReportsViewer.RoomNo = bodyData.RoomNo;
                                        rcoForReportsViewer.RoomRent = bodyData.RoomRent;
                                        rcoForReportsViewer.Disc = bodyData.Disc;
                                        rcoForReportsViewer.ServiceTax = bodyData.ServiceTax;
                                        rcoForReportsViewer.ExBED = bodyData.ExBED;
                                        rcoForReportsViewer.DayTotal = bodyData.DayTotal;

                                        _viewModel._roomCheckOutBillFormatDataSource.Add(rcoForReportsViewer);
                                    }
                                }
                            }

                            #region Filling Bar, Restaurant, Laundry Charges

                            // Second query on the same procedure with a different trans type
                            // returns the per-date restaurant, bar, laundry and other amounts.
                            string roomOtherCharges = dch.GetResultFromDataBase(LandevelEnums.SPName.God_USP_RoomServices_Transactions_Fill.ToString(),
                                                               xele, LandevelEnums.TransType.FillRoomOtherCharges.ToString());

                            if (!string.IsNullOrEmpty(roomOtherCharges))
                            {
                                XElement xElemRoomOtherChrgs = XElement.Parse(roomOtherCharges);
                                if (xElemRoomOtherChrgs != null && xElemRoomOtherChrgs.HasElements)
                                {
                                    foreach (var xele1 in xElemRoomOtherChrgs.Elements())
                                    {
                                        if (xele1.Attribute("Date") != null)
                                        {
                                            List<RoomCheckOutBillFormatBodyData> listfinal = new List<RoomCheckOutBillFormatBodyData>();
                                            // Matching is by exact string equality of the Date
                                            // text, so a charge row only lands on a bill row whose
                                            // Date uses the same text form.
                                            listfinal = _viewModel._roomCheckOutBillFormatDataSource.Where(x => x.Date.Equals(xele1.Attribute("Date").Value)).ToList();
                                            if (listfinal != null && listfinal.Count() > 0)
                                            {
                                                // Only the first matching row receives the charges,
                                                // and each present attribute replaces that row's
                                                // value instead of adding to it.
                                                if (xele1.Attribute("Restaurant") != null)
                                                {
                                                    listfinal[0].Restaurant = Convert.ToDecimal(xele1.Attribute("Restaurant").Value);
                                                }
                                                if (xele1.Attribute("BAR") != null)
                                                {
                                                    listfinal[0].Bar = Convert.ToDecimal(xele1.Attribute("BAR").Value);

                                                }
                                                if (xele1.Attribute("Laundry") != null)
                                                {
                                                    listfinal[0].Laundry = Convert.ToDecimal(xele1.Attribute("Laundry").Value);
                                                }
                                                if (xele1.Attribute("Others") != null)
                                                {
                                                    listfinal[0].Others = Convert.ToDecimal(xele1.Attribute("Others").Value);
                                                }
                                                // DayTotal is rebuilt from all columns rather than
                                                // adjusted; continuing the example, Restaurant 200
                                                // and Laundry 50 turn 1050 into 1300.
                                                listfinal[0].DayTotal = listfinal[0].RoomRent + listfinal[0].ServiceTax + listfinal[0].ExBED +
                                                    listfinal[0].Restaurant + listfinal[0].Bar + listfinal[0].Laundry + listfinal[0].Others - listfinal[0].Disc;
                                            }
                                        }
                                    }
                                }
                            }

                            #endregion

                            // The grid shows the shared collection itself, so rows added later are
                            // in the same source.
                            dgBody2.ItemsSource = _viewModel._roomCheckOutBillFormatDataSource;
                        }
                    }

                    // Runs once per check-in row, each time summing every bill row gathered so
                    // far; the last call gives the totals for all rooms.
                    UpdateFooterDataForBillFormatTab();
                }
            }
        }

        /// <summary>
        /// Sums each column over all bill-format rows and writes the same value into both
        /// _summaryBillFormatData and _summaryLVData, so both views show equal totals; an empty
        /// collection gives zeros.
        /// </summary>
        public void UpdateFooterDataForBillFormatTab()
        {
            _viewModel._summaryBillFormatData.RoomRent = _viewModel._roomCheckOutBillFormatDataSource.Sum(x => x.RoomRent);
            _viewModel._summaryLVData.RoomRent = _viewModel._summaryBillFormatData.RoomRent;

            _viewModel._summaryBillFormatData.Disc = _viewModel._roomCheckOutBillFormatDataSource.Sum(x => x.Disc);
            _viewModel._summaryLVData.Disc = _viewModel._summaryBillFormatData.Disc;

            _viewModel._summaryBillFormatData.ServiceTax = _viewModel._roomCheckOutBillFormatDataSource.Sum(x => x.ServiceTax);
            _viewModel._summaryLVData.ServiceTax = _viewModel._summaryBillFormatData.ServiceTax;

            _viewModel._summaryBillFormatData.ExBED = _viewModel._roomCheckOutBillFormatDataSource.Sum(x => x.ExBED);
            _viewModel._summaryLVData.ExBED = _viewModel._summaryBillFormatData.ExBED;

            _viewModel._summaryBillFormatData.Restaurant = _viewModel._roomCheckOutBillFormatDataSource.Sum(x => x.Restaurant);
            _viewModel._summaryLVData.Restaurant = _viewModel._summaryBillFormatData.Restaurant;

            _viewModel._summaryBillFormatData.Bar = _viewModel._roomCheckOutBillFormatDataSource.Sum(x => x.Bar);
            _viewModel._summaryLVData.Bar = _viewModel._summaryBillFormatData.Bar;

            _viewModel._summaryBillFormatData.Laundry = _viewModel._roomCheckOutBillFormatDataSource.Sum(x => x.Laundry);
            _viewModel._summaryLVData.Laundry = _viewModel._summaryBillFormatData.Laundry;

            _viewModel._summaryBillFormatData.Others = _viewModel._roomCheckOutBillFormatDataSource.Sum(x => x.Others);
            _viewModel._summaryLVData.Others = _viewModel._summaryBillFormatData.Others;

            _viewModel._summaryBillFormatData.DayTotal = _viewModel._roomCheckOutBillFormatDataSource.Sum(x => x.DayTotal);
            _viewModel._summaryLVData.DayTotal = _viewModel._summaryBillFormatData.DayTotal;
        }

        /// <summary>
        /// A credit bill takes no payment now: the cash and card panels are locked and both amounts
        /// are reset to zero.
        /// </summary>
        private void chbxCreditBill_Checked(object sender, RoutedEventArgs e)
        {
            spCash.IsEnabled = false;
            spCard.IsEnabled = false;

            _viewModel._headerData.Card = 0;
            _viewModel._headerData.Cash = 0;
        }

        /// <summary>
        /// Unlocking the panels pre-fills Cash with the whole balance when it is positive; Card
        /// stays as it is.
        /// </summary>
        private void chbxCreditBill_Unchecked(object sender, RoutedEventArgs e)
        {
            spCash.IsEnabled = true;
            spCard.IsEnabled = true;
            if (_viewModel._headerData.Balance > 0)
                _viewModel._headerData.Cash = _viewModel._headerData.Balance;
        }

        /// <summary>
        /// Joins days and rent per check-in row; rows with 2 days at 1500 and 3 days at 1200 give
        /// "2 * 1500.00, 3 * 1200.00". With no rows the header string keeps its earlier value.
        /// </summary>
        public void PrintingProcessForNoOfDaysWithRoomRent()
        {
            if (_viewModel._roomCheckOutDataSource != null && _viewModel._roomCheckOutDataSource.Count > 0)
            {
                string str = string.Empty;
                string symbol = ", ";
                int rc = 0;
                foreach (RoomCheckOutBodyData data in _viewModel._roomCheckOutDataSource)
                {
                    rc++;
                    // Rows with zero days are left out of the string.
                    if (data.CheckIndays > 0)
                    {
                        // The separator is dropped when the counter reaches the count of all rows,
                        // counted whether or not a row was written.
                        if (rc == _viewModel._roomCheckOutDataSource.Count)
                        {
                            symbol = "";
                        }
                        str = str + (data.CheckIndays.ToString() + " * " + data.RoomRent.ToString("0.00") + symbol);
                    }
                }
                _viewModel._headerData.NoOfDaysWithRoomRent = str;
            }
        }

        /// <summary>
        /// Loads the receipts recorded against the check-in voucher into _rrcList and totals them
        /// into TotalReceipts.
        /// </summary>
        void RoomReceiptsDetailsFillingProcess()
        {
            // Cleared first so an earlier voucher's receipts don't carry over; with no
            // RCIVoucherNo the list stays empty and TotalReceipts is not touched.
            _rrcList.Clear();
            if (!string.IsNullOrEmpty(_viewModel._headerData.RCIVoucherNo))
            {
                // When the helper does not return exactly two parts, the voucher number is split
                // on spaces instead, and the first two parts are sent as series and number.
                string[] vsnvn = vsd.GetVoucherSeriesAndVoucherNoBySpliting(_viewModel._headerData.RCIVoucherNo);
                if (vsnvn.Length != 2)
                {
                    vsnvn = _viewModel._headerData.RCIVoucherNo.Split(' ');
                }

                XElement xele = new XElement("Room", new XElement("RoomData",
                                    new XAttribute("VS", vsnvn[0]),
                                    new XAttribute("VN", vsnvn[1]),
                                    new XAttribute("ReceiptMenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.RoomReceipts_2784)),
                                    new XAttribute("RoomCheckInMenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.RoomCheckIn_2772))));

                string resultString = dch.GetResultFromDataBase(LandevelEnums.SPName.USP_RoomReceipts_ListView_FillingProcess.ToString(),
                                           xele, LandevelEnums.TransType.FillingRoomReceiptsDetails.ToString());

                // An empty result leaves _rrcList empty, which sets TotalReceipts to 0 below.
                if (!string.IsNullOrEmpty(resultString))
                {
                    XElement xElem = XElement.Parse(resultString);
                    foreach (var xele1 in xElem.Elements())
                    {
                        RoomReceiptsDetailsBodyData rrc = new RoomReceiptsDetailsBodyData();

                        // Missing attributes leave the property at its default; Amount must parse
                        // as a decimal.
                        if (xele1.Attribute("RNo") != null)
                        {
                            rrc.RNo = xele1.Attribute("RNo").Value;
                        }
                        if (xele1.Attribute("VoucherNo") != null)
                        {
                            rrc.VoucherNo = xele1.Attribute("VoucherNo").Value;
                        }
                        if (xele1.Attribute("Date") != null)
                        {
                            rrc.Date = xele1.Attribute("Date").Value;
                        }
                        if (xele1.Attribute("Amount") != null)
                        {
                            rrc.Amount = Convert.ToDecimal(xele1.Attribute("Amount").Value);
                        }
                        _rrcList.Add(rrc);
                    }
                }

                if (_rrcList != null && _rrcList.Count > 0)
                {
                    // Receipts of 500 and 250 give TotalReceipts 750.
                    _viewModel._headerData.TotalReceipts = _rrcList.Sum(x => x.Amount);
                }
                else
                {
                    _viewModel._headerData.TotalReceipts = 0;
                }
            }
        }

        /// <summary>
        /// Does nothing when there are no receipts; otherwise shows them in a modal 450 by 300
        /// window, keeping the control in ucrr.
        /// </summary>
        private void btnRoomReceiptsDetails_Click(object sender, RoutedEventArgs e)
        {
            if (_rrcList != null && _rrcList.Count > 0)
            {
                ucrr = new RoomReceiptsDetailsUC(_rrcList);
                CustomWindow WinCheckIn = new CustomWindow(ucrr, "OK", "Close", "Room Receipts Details");
                WinCheckIn.Height = 300;
                WinCheckIn.Width = 450;
                WinCheckIn.ShowDialog();
            }
        }

        /// <summary>
        /// Joins voucher number and amount with two spaces, for example "A 12  500.00, A 13
        /// 250.00"; with no receipts RoomReceiptsSTR keeps its earlier value.
        /// </summary>
        public void PrintingProcessForRoomReceiptsSTR()
        {
            if (_rrcList != null && _rrcList.Count > 0)
            {
                string str = string.Empty;
                string symbol = ", ";
                int rc = 0;
                foreach (RoomReceiptsDetailsBodyData data in _rrcList)
                {
                    rc++;
                    if (rc == _rrcList.Count)
                    {
                        symbol = "";
                    }
                    str = str + (data.VoucherNo + "  " + data.Amount.ToString("0.00") + symbol);
                }
                _viewModel._headerData.RoomReceiptsSTR = str;
            }
        }

        /// <summary>
        /// Reloads a saved voucher for editing, with the first room's rent replaced by roomRent.
        /// Returns true only when the voucher query returns data and the OTP check passes; any
        /// exception is shown as an alert and gives false.
        /// </summary>
        internal bool FillingVoucherDataForAdhoc(string voucherSeries_Edit, int voucherNo_Edit, decimal roomRent)
        {
            try
            {
                XElement xeleVoucher = (new XElement("Voucher",
                                        new XElement("VoucherData",
                                            new XAttribute("MenuItemId", _fmData.MenuItemId),
                                            new XAttribute("VS", voucherSeries_Edit),
                                            new XAttribute("VN", voucherNo_Edit))));

                string resultString = dch.GetResultFromDataBase(LandevelEnums.SPName.God_USP_Voucher_Fill.ToString(),
                                           xeleVoucher, LandevelEnums.TransType.FillSpecificVoucher.ToString());

                if (!string.IsNullOrEmpty(resultString))
                {
                    // Only a true result from this call lets the edit load go ahead; otherwise the
                    // method falls through and returns false.
                    if (ch.GenerateOTPForDeletionOrEditionProcess(voucherSeries_Edit,
                                                                    voucherNo_Edit,
                                                                    _fmData,
                                                                    false,
                                                                    _viewModel._headerData,
                                                                    _viewModel._summaryData))
                    {
                        // Transaction values, the selected room and both check-out sources are
                        // cleared before parsing, so the voucher's values fill empty collections.
                        ClearingTheTransactionValues();
                        modifyMode = false;
                        // _isEditModeFilling stays true only while the voucher is being loaded and
                        // is reset to false further down.
                        _viewModel._isEditModeFilling = true;

                        _viewModel._headerData.Room = new CommonMstData();

                        _viewModel._roomCheckOutDataSource.Clear();
                        _viewModel._roomCheckOutModifyDataSource.Clear();

                        XElement xElemVoucher = XElement.Parse(resultString);
                        _viewModel._editMode = true;

                        //Fetching The Chekined Room Nos
                        _viewModel._roomsList = new List<CommonMstData>();
                        // The checked-in room list is reloaded before the voucher values are
                        // applied.
                        _viewModel._roomsList = GetCheckinRooms();

                        // editFillBody is true only across the fill call and is set back to false
                        // right after it.
                        this.editFillBody = true;
                        _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNo(
                            xElemVoucher, true, _viewModel._editMode);
                        this.editFillBody = false;

                        if (_viewModel._roomCheckOutDataSource != null)
                        {
                            // The first row is marked selected and given the passed rent, and its
                            // service and luxury tax rates are looked up for that rent on the
                            // row's check-in date.
                            _viewModel._roomCheckOutDataSource[0].Select = 1;
                            _viewModel._roomCheckOutDataSource[0].RoomRentPerDay = roomRent;
                            _viewModel._roomCheckOutDataSource[0].STRate = _viewModel.GetServiceTaxRatesForAdhoc(roomRent, Convert.ToDateTime(_viewModel._roomCheckOutDataSource[0].CheckInDate));
                            _viewModel._roomCheckOutDataSource[0].LuxuryTaxRate = _viewModel.GetLuxuryTaxRatesForAdhoc(roomRent, Convert.ToDateTime(_viewModel._roomCheckOutDataSource[0].CheckInDate));
                        }

                        ReassigningPartyMstDataItemSources();

                        // Room id, voucher number and voucher series are kept in fields for the
                        // later edit.
                        editedRoomId = _viewModel._headerData.Room.Id;

                        editedVoucherNo = voucherNo_Edit;
                        // The full voucher number is read from the VoucherNo attribute of the
                        // Voucher child and split to get the series.
                        string lastVoucherNo = xElemVoucher.Element("Voucher").Attribute("VoucherNo").Value.ToString();

                        _viewModel._headerData.LastVNo = lastVoucherNo;

                        string[] arr = vsd.GetVoucherSeriesAndVoucherNoBySpliting(lastVoucherNo);
                        editedVoucherSeries = arr[0];

                        _viewModel._isEditModeFilling = false;

                        // Service and company-service details are loaded after the edit values and
                        // rates are in place.
                        LoadSevicesAndCompanyServicesDetailsDataSource();

                        return true;
                    }
                }
            }
            catch (Exception Ex)
            {
                // Any failure in the query, the parsing or the fill shows the exception message
                // and the method returns false.
                msh.MessageBox(LandevelEnums.MessageType.AlertMessage, Ex.Message);
            }
            return false;
        }
    }
}
