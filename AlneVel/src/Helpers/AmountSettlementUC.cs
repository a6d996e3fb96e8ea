/*
 * Presents a settled amount for editing in a small Save/Cancel window and turns it into
 * "Settlement" XML for saving. The constructor creates the shared _data object and binds the
 * header panel to it; the three Get methods then read the server time through a stored procedure,
 * compute pending amounts into _data, and emit one or more SettlementData children. Since each Get
 * method overwrites _data.PendingAmount, after a call it holds the pending value of the last row
 * written. Remarks are read from _data as they stand when a Get method runs.
 */
using GarlaRex.ControlFactory;
using TalleTor;
using CalneRio;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using TalleTor.Helpers;
using TalleTor.LandevelEnums;
using GarlaRex.Helpers;

namespace AlneVel.Helpers
{
    public partial class AmountSettlementUC : UserControl
    {
        /// <summary>
        /// Public so code outside the control can reach the window built around it.
        /// </summary>
        public CustomWindow cwin;
        /// <summary>
        /// Holds the settled amount, remarks and pending amount that the header panel binds to and
        /// that every Get method reads and updates.
        /// </summary>
        protected AmountSettlementData _data;
        public AmountSettlementUC(decimal settledAmount)
        {
            InitializeComponent();

            _data = new AmountSettlementData();
            this._data.SettledAmount = settledAmount;
            // Binding the header to _data makes property-change events from its setters refresh
            // the displayed values.
            this.wpHeader.DataContext = this._data;

            // The control becomes the window's content, with Save and Cancel captions and a fixed
            // 200 by 150 size.
            this.cwin = new CustomWindow(this, "Save", "Cancel", "Settlement Window");
            cwin.Width = 200;
            cwin.Height = 150;
            // GotFocus is a routed event, so focus entering any child of the control selects the
            // amount text and typing replaces it; Loaded puts the caret there first.
            this.GotFocus += new RoutedEventHandler(AmountSettlementUC_GotFocus);
            this.Loaded += new RoutedEventHandler(AmountSettlementUC_Loaded);
        }

        void AmountSettlementUC_GotFocus(object sender, RoutedEventArgs e)
        {
            this.txtSettledAmount.SelectAll();
        }

        void AmountSettlementUC_Loaded(object sender, RoutedEventArgs e)
        {
            this.txtSettledAmount.Focus();
        }

        #region Helpers

        /// <summary>
        /// Builds a single SettlementData row from one report record; the pending amount is
        /// recalculated only when the record total is non-zero, otherwise PendingAmount keeps
        /// whatever value it already had. For example, total 500 and settled 300 gives BP 200.
        /// </summary>
        public XElement GetReportFilterXElement(TokenListingReportData data)
        {
            if (data.TotalAmount != 0)
            {
                this._data.PendingAmount = data.TotalAmount - this._data.SettledAmount;
            }

            XElement xSrvrDate = new XElement("ServerDate");
            string strRegDate = string.Empty;
            // Only the time part of the server date is kept, as HH:mm:ss, in RegNo; an empty
            // result leaves RegNo as an empty string, and a non-date result makes
            // Convert.ToDateTime throw.
            string strSrvrDate = new DataConnHelper().GetResultFromDataBase(SPName.WEBgfn_GetServerDate_WE.ToString(), xSrvrDate, TransType.Select.ToString());
            if (!string.IsNullOrEmpty(strSrvrDate))
            {
                strRegDate = string.Format("{0:HH:mm:ss}", Convert.ToDateTime(strSrvrDate));
            }

            XElement Filter = new XElement("Settlement");

            // Field mapping used by all three methods: Height is the record total, Weight the
            // settled amount, BP the pending amount, ProblemDescription the remarks, NextVisit the
            // record date, RegNo the server time, Date the client's local date, DiseaseId the user
            // and DoctorId the shift.
            XElement FilterData = new XElement("SettlementData",
                                        new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.OP_Token_Buck_1_Sales)),
                                        new XAttribute("TransId", 0),
                                        new XAttribute("VisitNo", 0),
                                        new XAttribute("Height", data.TotalAmount),
                                        new XAttribute("Weight", this._data.SettledAmount),
                                        new XAttribute("BP", this._data.PendingAmount),
                                        new XAttribute("ProblemDescription", this._data.Remarks),
                                        new XAttribute("NextVisit", Convert.ToDateTime(data.Date)),
                                        new XAttribute("RegNo", strRegDate),
                                        new XAttribute("Date", DateTime.Now.ToString("yyyy-MM-dd")),
                                        new XAttribute("DiseaseId", data.UserId),
                                        new XAttribute("DoctorId", data.ShiftId),
                                        new XAttribute("PatientId", 0)
                                        );

            Filter.Add(FilterData);
            return Filter;
        }
        /// <summary>
        /// Spreads the settled amount over the rows in list order, filling each row before moving
        /// on, and writes one SettlementData per row. An empty list returns a bare Settlement
        /// element and leaves PendingAmount unchanged.
        /// </summary>
        public XElement GetSettlementReportFilterXElement(decimal totalBillColl, List<TokenListingReportData> settList)
        {
            decimal stlAmt = 0;
            decimal amt = 0;

            XElement Filter = new XElement("Settlement");

            XElement xSrvrDate = new XElement("ServerDate");
            string strRegDate = string.Empty;
            string strSrvrDate = new DataConnHelper().GetResultFromDataBase(SPName.WEBgfn_GetServerDate_WE.ToString(), xSrvrDate, TransType.Select.ToString());
            if (!string.IsNullOrEmpty(strSrvrDate))
            {
                strRegDate = string.Format("{0:HH:mm:ss}", Convert.ToDateTime(strSrvrDate));
            }
            // stlAmt is the amount still left to allocate; it goes down by each row's total and
            // may become negative.
            stlAmt = this._data.SettledAmount;
            int i = 0;
            foreach (var s in settList)
            {
                i++;
                bool isOver = false;
                // On the last row, if the remainder covers its total, the whole remainder is put
                // on it, so any overpayment lands there and shows as a negative pending amount.
                // Rows 100 and 200 with 350 settled: row one gets 100, leaving 250; row two gets
                // 250 with BP -50.
                if (i == settList.Count)
                {
                    if (stlAmt >= s.TotalAmount)
                    {
                        amt = stlAmt;
                        this._data.PendingAmount = s.TotalAmount - amt;
                        isOver = true;
                    }
                }

                if (!isOver)
                {
                    // Earlier rows, or a last row that isn't fully covered: a covered row gets
                    // exactly its total with BP 0, a partly covered row gets the remainder, and
                    // once nothing is left the row gets 0 and its full total as BP. Rows 100 and
                    // 200 with 150 settled: 100 with BP 0, then 50 with BP 150.
                    if (stlAmt >= s.TotalAmount)
                    {
                        amt = s.TotalAmount;
                        this._data.PendingAmount = 0;
                    }
                    else
                    {
                        if (stlAmt > 0)
                        {
                            amt = stlAmt;
                        }
                        else
                        {
                            amt = 0;
                        }

                        this._data.PendingAmount = s.TotalAmount - amt;
                    }
                }

                // Subtracting even after the remainder is used up keeps stlAmt at or below zero,
                // which sends every later row to the amt = 0 branch.
                stlAmt = stlAmt - s.TotalAmount;
                XElement FilterData = new XElement("SettlementData",
                                        new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.OP_Token_Buck_1_Sales)),
                                        new XAttribute("TransId", 0),
                                        new XAttribute("VisitNo", 0),
                                        new XAttribute("Height", s.TotalAmount),
                                        new XAttribute("Weight", amt),
                                        new XAttribute("BP", this._data.PendingAmount),
                                        new XAttribute("ProblemDescription", this._data.Remarks),
                                        new XAttribute("NextVisit", Convert.ToDateTime(s.Date)),
                                        new XAttribute("RegNo", strRegDate),
                                        new XAttribute("Date", DateTime.Now.ToString("yyyy-MM-dd")),
                                        new XAttribute("DiseaseId", s.UserId),
                                        new XAttribute("DoctorId", s.ShiftId),
                                        new XAttribute("PatientId", 0)
                                        );

                Filter.Add(FilterData);
            }
            return Filter;
        }
        /// <summary>
        /// Same allocation as GetSettlementReportFilterXElement applied to hall rows; the
        /// SettlementData elements differ only in carrying the swimming booking menu item id.
        /// </summary>
        public XElement GetHallSettlementReportFilterXElement(decimal totalBillColl, List<HallReportData> settList)
        {
            decimal stlAmt = 0;
            decimal amt = 0;

            XElement Filter = new XElement("Settlement");

            XElement xSrvrDate = new XElement("ServerDate");
            string strRegDate = string.Empty;
            string strSrvrDate = new DataConnHelper().GetResultFromDataBase(SPName.WEBgfn_GetServerDate_WE.ToString(), xSrvrDate, TransType.Select.ToString());
            if (!string.IsNullOrEmpty(strSrvrDate))
            {
                strRegDate = string.Format("{0:HH:mm:ss}", Convert.ToDateTime(strSrvrDate));
            }
            stlAmt = this._data.SettledAmount;
            int i = 0;
            foreach (var s in settList)
            {
                i++;
                bool isOver = false;
                if (i == settList.Count)
                {
                    if (stlAmt >= s.TotalAmount)
                    {
                        amt = stlAmt;
                        this._data.PendingAmount = s.TotalAmount - amt;
                        isOver = true;
                    }
                }

                if (!isOver)
                {
                    if (stlAmt >= s.TotalAmount)
                    {
                        amt = s.TotalAmount;
                        this._data.PendingAmount = 0;
                    }
                    else
                    {
                        if (stlAmt > 0)
                        {
                            amt = stlAmt;
                        }
                        else
                        {
                            amt = 0;
                        }

                        this._data.PendingAmount = s.TotalAmount - amt;
                    }
                }

                stlAmt = stlAmt - s.TotalAmount;
                XElement FilterData = new XElement("SettlementData",
                                        new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.OP_Swimming_Booking)),
                                        new XAttribute("TransId", 0),
                                        new XAttribute("VisitNo", 0),
                                        new XAttribute("Height", s.TotalAmount),
                                        new XAttribute("Weight", amt),
                                        new XAttribute("BP", this._data.PendingAmount),
                                        new XAttribute("ProblemDescription", this._data.Remarks),
                                        new XAttribute("NextVisit", Convert.ToDateTime(s.Date)),
                                        new XAttribute("RegNo", strRegDate),
                                        new XAttribute("Date", DateTime.Now.ToString("yyyy-MM-dd")),
                                        new XAttribute("DiseaseId", s.UserId),
                                        new XAttribute("DoctorId", s.ShiftId),
                                        new XAttribute("PatientId", 0)
                                        );

                Filter.Add(FilterData);
            }
            return Filter;
        }

        #endregion

        #region Data 

        /// <summary>
        /// Change-notifying holder for the settlement fields; each setter raises PropertyChanged
        /// with its own name even when the value is unchanged.
        /// </summary>
        public class AmountSettlementData : INotifyPropertyChanged
        {
            private decimal settledAmount = 0;
            public decimal SettledAmount
            {
                get { return settledAmount; }
                set { settledAmount = value; FirePropertyChanged("SettledAmount"); }
            }

            private string remarks = string.Empty;
            public string Remarks
            {
                get { return remarks; }
                set { remarks = value; FirePropertyChanged("Remarks"); }
            }

            private decimal pendingAmount = 0;
            public decimal PendingAmount
            {
                get { return pendingAmount; }
                set { pendingAmount = value; FirePropertyChanged("PendingAmount"); }
            }

            public event PropertyChangedEventHandler PropertyChanged;

            /// <summary>
            /// Raises the event only when there are subscribers and a non-empty property name.
            /// </summary>
            private void FirePropertyChanged(string propertyName)
            {
                if (PropertyChanged != null)
                {
                    if (!string.IsNullOrEmpty(propertyName))
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    }
                }
            }
        }
        #endregion
    }
}
