/*
 * A WPF user control asks for a settled amount in a Save/Cancel window and turns it into a
 * "Settlement" XML element with one SettlementData row per report record, for day-end settlement.
 * The constructor puts the amount into a bound AmountSettlementData object. The three builder
 * methods read SettledAmount and Remarks from that object and write PendingAmount back into it, so
 * the object is state shared across calls. Each builder first asks the database for the server
 * time to fill RegNo. The list builders spread the entered amount over the records in order, while
 * the single-record builder sets the whole amount against one record.
 */
using GarlaRex.ControlFactory;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Xml.Linq;
using TalleTor.Helpers;
using PrivoLia;
using PrivoLia.CloakRoomAndLockerModel;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen.Luggage.Report
{
    /// <summary>
    /// Interaction logic for AmountSettlement.xaml
    /// </summary>
    public partial class AmountSettlement : UserControl
    {
        /// <summary>
        /// The window built around this control in the constructor, sized 200 by 150; it is public
        /// so the owner can reach it.
        /// </summary>
        public CustomWindow cwin;
        /// <summary>
        /// Shared by all builders: they read SettledAmount and Remarks at call time and overwrite
        /// PendingAmount, which keeps its last value between calls.
        /// </summary>
        private AmountSettlementData _data;
        /// <summary>
        /// The amount passed in becomes the starting settled amount, and the Save/Cancel window is
        /// built around this control.
        /// </summary>
        public AmountSettlement(decimal settledAmount)
        {
            InitializeComponent();
            _data = new AmountSettlementData();
            _data.SettledAmount = settledAmount;
            // Only the header panel gets this DataContext, so bindings to these amount fields work
            // only inside wpHeader.
            wpHeader.DataContext = _data;

            cwin = new CustomWindow(this, "Save",
                "Cancel", "Settlement Window");
            cwin.Width = 200;
            cwin.Height = 150;

            // Selecting all on focus lets typing replace the suggested amount at once.
            this.GotFocus += new RoutedEventHandler(AmountSettlementUC_GotFocus);
            // Focus is moved only once the control is loaded, since an element cannot take
            // keyboard focus before it is in a visual tree.
            this.Loaded += new RoutedEventHandler(AmountSettlementUC_Loaded);
        }

        void AmountSettlementUC_GotFocus(object sender, RoutedEventArgs e)
        {
            // GotFocus is a bubbling routed event, so focus landing on any child of this control
            // selects the whole amount text.
            txtSettledAmount.SelectAll();
        }

        void AmountSettlementUC_Loaded(object sender, RoutedEventArgs e)
        {
            // Focusing the text box raises GotFocus, which bubbles up to the handler above, so the
            // amount is already selected when the window opens.
            txtSettledAmount.Focus();
        }

        /// <summary>
        /// Builds one settlement row for a single record; PendingAmount changes only when the
        /// record amount is non-zero, otherwise the earlier value is sent.
        /// </summary>
        public XElement GetReportFilterXElement(LuggageBookingsReportData data)
        {
            // Example: Amount 500 with 320 settled gives pending 180; settling 600 against 500
            // gives pending -100, since nothing clamps it.
            if (data.Amount != 0)
                _data.PendingAmount = data.Amount - _data.SettledAmount;
            XElement dateElement = new XElement("ServerDate");
            string regNo = string.Empty;
            // One database round trip per call; RegNo depends on it, but the Date attribute below
            // uses the local client clock instead.
            string dateResult = new DataConnHelper().GetResultFromDataBase(SPName.USP_GetServerDate.ToString(),
                                        dateElement, TransType.Load.ToString());
            if (!string.IsNullOrEmpty(dateResult))
            {
                // RegNo carries only the server clock time (HH:mm:ss); when the server returns
                // nothing it is sent empty.
                regNo = string.Format("{0:HH:mm:ss}", Convert.ToDateTime(dateResult));
            }
            XElement settlementReportElement = new XElement("Settlement");
            // Attribute names are reused for other data. Height carries the record amount, Weight
            // the settled amount, BP the pending amount, ProblemDescription the remarks and
            // NextVisit the record date. DiseaseId carries the user and DoctorId the shift, while
            // TransId, VisitNo and PatientId are sent as 0.
            XElement settlementDataElement = new XElement("SettlementData",
                                                    new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.SettlementReportForDayEnd)),
                                                    new XAttribute("TransId", 0),
                                                    new XAttribute("VisitNo", 0),
                                                    new XAttribute("Height", data.Amount),
                                                    new XAttribute("Weight", _data.SettledAmount),
                                                    new XAttribute("BP", _data.PendingAmount),
                                                    new XAttribute("ProblemDescription", _data.Remarks),
                                                    new XAttribute("NextVisit", Convert.ToDateTime(data.Date)),
                                                    new XAttribute("RegNo", regNo),
                                                    new XAttribute("Date", DateTime.Now.ToString("yyyy-MM-dd")),
                                                    new XAttribute("DiseaseId", data.UserId),
                                                    new XAttribute("DoctorId", data.ShiftId),
                                                    new XAttribute("PatientId", 0));
            settlementReportElement.Add(settlementDataElement);
            return settlementReportElement;
        }

        /// <summary>
        /// Spreads the entered amount over the records in list order, filling each one in turn;
        /// totalBillColl is not read. An empty list gives an empty Settlement element.
        /// </summary>
        public XElement GetSettlementReportFilterXElement(decimal totalBillColl, List<LuggageBookingsReportData> settList)
        {
            // Both running values start at zero; settledAmount is assigned on every path through
            // the loop before it is written, so no value carries over from one record to the next.
            decimal totalSettledAmount = new decimal();
            decimal settledAmount = new decimal();
            XElement settlementReportElement = new XElement("Settlement");
            XElement dateElement = new XElement("ServerDate");
            string regNo = string.Empty;
            // Fetched once before the loop, so every row in this element shares the same RegNo.
            string dateResult = new DataConnHelper().GetResultFromDataBase(SPName.USP_GetServerDate.ToString(),
                                        dateElement, TransType.Load.ToString());
            if (!string.IsNullOrEmpty(dateResult))
            {
                regNo = string.Format("{0:HH:mm:ss}", Convert.ToDateTime(dateResult));
            }
            // The running remainder starts at the entered amount and drops by each record's full
            // amount.
            totalSettledAmount = _data.SettledAmount;
            int counter = 0;
            foreach (LuggageBookingsReportData data in settList)
            {
                // The counter is compared with settList.Count to find the final record, which is
                // the only one that may take an excess.
                counter++;
                bool isLastRecord = false;
                // On the last record any excess is put on it, so the total settled always adds up
                // to the entered amount; pending then goes negative, e.g. 100 left against 80
                // gives settled 100, pending -20.
                if (counter == settList.Count) {
                    // If the last record is larger than what is left, this branch is skipped and
                    // the normal rule applies: 50 left against 80 gives settled 50, pending 30.
                    if (totalSettledAmount >= data.Amount)
                    {
                        settledAmount = totalSettledAmount;
                        _data.PendingAmount = data.Amount - settledAmount;
                        isLastRecord = true;
                    }
                }
                if (!isLastRecord) {
                    if (totalSettledAmount >= data.Amount)
                    {
                        settledAmount = data.Amount;
                        // A fully covered record never shows a pending amount, even when a lot of
                        // the entered amount is still left.
                        _data.PendingAmount = 0;
                    }
                    else
                    {
                        // The running remainder goes negative once the amount runs out, so later
                        // records get 0 settled and their full amount pending. With 150 over 100,
                        // 80, 60: settled 100, 50, 0; pending 0, 30, 60.
                        if (totalSettledAmount > 0)
                        {
                            settledAmount = totalSettledAmount;
                        }
                        else
                        {
                            settledAmount = 0;
                        }
                        // Example: 30 left against 80 gives settled 30, pending 50; with nothing
                        // left the whole 80 is pending.
                        _data.PendingAmount = data.Amount - settledAmount;
                    }
                }
                // The record amount is subtracted even when it was settled only in part, so the
                // remainder can fall below zero.
                totalSettledAmount = totalSettledAmount - data.Amount;

                // The attribute mapping is the same as for a single record, but Weight is this
                // record's share rather than the whole entered amount.
                XElement settlementDataElement = new XElement("SettlementData",
                                                        new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.SettlementReportForDayEnd)),
                                                        new XAttribute("TransId", 0),
                                                        new XAttribute("VisitNo", 0),
                                                        new XAttribute("Height", data.Amount),
                                                        new XAttribute("Weight", settledAmount),
                                                        new XAttribute("BP", _data.PendingAmount),
                                                        new XAttribute("ProblemDescription", _data.Remarks),
                                                        new XAttribute("NextVisit", Convert.ToDateTime(data.Date)),
                                                        new XAttribute("RegNo", regNo),
                                                        new XAttribute("Date", DateTime.Now.ToString("yyyy-MM-dd")),
                                                        new XAttribute("DiseaseId", data.UserId),
                                                        new XAttribute("DoctorId", data.ShiftId),
                                                        new XAttribute("PatientId", 0));
                settlementReportElement.Add(settlementDataElement);
            }
            // After a non-empty list, _data.PendingAmount holds the pending value of the last row,
            // and any header bound to it shows that value.
            return settlementReportElement;
        }

        /// <summary>
        /// Same allocation as GetSettlementReportFilterXElement but for cloak-room and locker
        /// records, with their own menu item id and the record's TransId sent as PatientId.
        /// </summary>
        public XElement GetSettlementReportFilterXElementCRAndLR(decimal totalBillColl, List<CRAndLRReportData> settList)
        {
            decimal totalSettledAmount = new decimal();
            decimal settledAmount = new decimal();
            XElement settlementReportElement = new XElement("Settlement");
            XElement dateElement = new XElement("ServerDate");
            string regNo = string.Empty;
            string dateResult = new DataConnHelper().GetResultFromDataBase(SPName.USP_GetServerDate.ToString(),
                                        dateElement, TransType.Load.ToString());
            if (!string.IsNullOrEmpty(dateResult))
            {
                regNo = string.Format("{0:HH:mm:ss}", Convert.ToDateTime(dateResult));
            }
            // The allocation below matches the luggage version step for step, so a change to the
            // rule must be made in both methods.
            totalSettledAmount = _data.SettledAmount;
            int counter = 0;
            foreach (CRAndLRReportData data in settList)
            {
                counter++;
                bool isLastRecord = false;
                // Only the last record can absorb an excess; earlier records are capped at their
                // own amount.
                if (counter == settList.Count)
                {
                    if (totalSettledAmount >= data.Amount)
                    {
                        settledAmount = totalSettledAmount;
                        _data.PendingAmount = data.Amount - settledAmount;
                        isLastRecord = true;
                    }
                }
                if (!isLastRecord)
                {
                    if (totalSettledAmount >= data.Amount)
                    {
                        settledAmount = data.Amount;
                        _data.PendingAmount = 0;
                    }
                    else
                    {
                        if (totalSettledAmount > 0)
                        {
                            settledAmount = totalSettledAmount;
                        }
                        else
                        {
                            settledAmount = 0;
                        }
                        _data.PendingAmount = data.Amount - settledAmount;
                    }
                }
                // As in the luggage version, the full record amount is subtracted, so once the
                // amount runs out every later record gets 0 settled.
                totalSettledAmount = totalSettledAmount - data.Amount;

                // The only differences from the luggage rows are the menu item id and PatientId,
                // which carries the record's TransId instead of 0.
                XElement settlementDataElement = new XElement("SettlementData",
                                                        new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.SettlementReportForDayEndForCRAndLR)),
                                                        new XAttribute("TransId", 0),
                                                        new XAttribute("VisitNo", 0),
                                                        new XAttribute("Height", data.Amount),
                                                        new XAttribute("Weight", settledAmount),
                                                        new XAttribute("BP", _data.PendingAmount),
                                                        new XAttribute("ProblemDescription", _data.Remarks),
                                                        new XAttribute("NextVisit", Convert.ToDateTime(data.Date)),
                                                        new XAttribute("RegNo", regNo),
                                                        new XAttribute("Date", DateTime.Now.ToString("yyyy-MM-dd")),
                                                        new XAttribute("DiseaseId", data.UserId),
                                                        new XAttribute("DoctorId", data.ShiftId),
                                                        new XAttribute("PatientId", data.TransId));
                settlementReportElement.Add(settlementDataElement);
            }
            // An empty list yields an empty Settlement element and leaves _data.PendingAmount
            // untouched.
            return settlementReportElement;
        }


        /// <summary>
        /// Bound to the header panel; each setter raises PropertyChanged so the two-way bindings
        /// refresh.
        /// </summary>
        public class AmountSettlementData : System.ComponentModel.INotifyPropertyChanged
        {
            #region Events
            /// <summary>
            /// Raised from every property setter, including the PendingAmount writes the builders
            /// make for each row.
            /// </summary>
            public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
            /// <summary>
            /// Raises nothing when there are no subscribers or the property name is empty.
            /// </summary>
            private void FirePropertyChanged(String propertyName)
            {
                // Checking for subscribers first avoids invoking a null delegate when nothing is
                // bound yet.
                if (PropertyChanged != null)
                {
                    if (!String.IsNullOrEmpty(propertyName))
                    {
                        PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
                    }
                } 
            }
            #endregion

            #region Properties
            /// <summary>
            /// Written by the builders row by row, so during a list build it changes once per
            /// record and ends at the last record's value.
            /// </summary>
            public decimal PendingAmount
            {
                get { return pendingAmount; }
                set { pendingAmount = value; FirePropertyChanged("PendingAmount"); }
            }

            /// <summary>
            /// Sent unchanged as ProblemDescription on every row the builders produce.
            /// </summary>
            public string Remarks
            {
                get { return remarks; }
                set { remarks = value; FirePropertyChanged("Remarks"); }
            }

            /// <summary>
            /// Seeded by the constructor; the builders read it at call time, so any value changed
            /// through the binding before Save is the one allocated.
            /// </summary>
            public decimal SettledAmount
            {
                get { return settledAmount; }
                set { settledAmount = value; FirePropertyChanged("SettledAmount"); }
            }


            /// <summary>
            /// Backing fields start at zero and an empty string, so a fresh object builds rows with
            /// no remarks and nothing settled.
            /// </summary>
            private decimal settledAmount = new decimal();

            /// <summary>
            /// Remarks starts as String.Empty rather than null; XAttribute does not accept a null
            /// value, so the builders would throw if Remarks were ever set to null.
            /// </summary>
            private string remarks = String.Empty;
            private decimal pendingAmount = new decimal();
            #endregion
        }
    }
}
