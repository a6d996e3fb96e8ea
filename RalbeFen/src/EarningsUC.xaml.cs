/*
 * Shows pay-component earnings in a grid, with a one-row footer that totals Amount and Earnings,
 * inside a CustomWindow that opens modally from either constructor. One constructor binds the
 * collections of an already-built payslip body directly. The other asks the database for one
 * employee's month and year and builds its rows from the returned XML. Both paths set Amount to
 * zero on rows whose IsOverTimeAttendance is 1 before summing, so those amounts never reach the
 * footer. Because ShowDialog runs inside the constructor, construction does not return until the
 * window closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Animation;
using System.Collections.ObjectModel;
using DevExpress.Xpf.Grid;
using TalleTor.Constants;
using GarlaRex.ControlFactory;
using TalleTor.Helpers;
using PrivoLia;
using TalleTor.LandevelEnums;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using TransType = TalleTor.LandevelEnums.TransType;
using PayRollModel = PrivoLia.PayRollModel;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for EarningsUC.xaml
    /// </summary>
    public partial class EarningsUC : UserControl
    {
        ListHelper lh = new ListHelper();
        public CustomWindow cwin;

        private ObservableCollection<PayStructureComponentsData> PayStructureComponentsDataSource { get; set; }
        private ObservableCollection<PayStructureComponentsData> PayeFooterDataSource { get; set; }
        private PayStructureComponentsData PayFooterData { get; set; }
        public List<CommonMstData> PayComponentList;
        public EarningsUC(GeneratePaySlipBodyData data)
        {
            InitializeComponent();

            PayStructureComponentsDataSource = new ObservableCollection<PayStructureComponentsData>();
           

            dgEarningPayComponents.ItemsSource = null;           
            // ToList forces the deferred Where/Select to run, so the zeroing side effect happens.
            // For example, rows with Amount 100 (flag 0) and 50 (flag 1) give a footer Amount of
            // 100.
            data.PayStructureComponentsDataSource.Where(x => x.IsOverTimeAttendance.Equals(1)).Select(x => { x.Amount = 0; return x; }).ToList();
            dgEarningPayComponents.ItemsSource= data.PayStructureComponentsDataSource;
            dgEarningFooter.ItemsSource = null;

            // The totals are taken after the zeroing above, so overtime rows add nothing to Amount
            // but still add to Earnings.
            data.PayFooterData.Amount = data.PayStructureComponentsDataSource.Sum(x => x.Amount);
            data.PayFooterData.Earnings = data.PayStructureComponentsDataSource.Sum(x => x.Earnings);

            // Clearing first keeps the caller's footer collection at exactly one row, even if it
            // already held entries.
            data.PayeFooterDataSource.Clear();
            data.PayeFooterDataSource.Add(data.PayFooterData);
            dgEarningFooter.ItemsSource = data.PayeFooterDataSource;

            cwin = new CustomWindow(this, "OK", "Cancel", "Earnings");
            cwin.Width = 600;
            cwin.Height = 400;

            // The handler is attached before the blocking ShowDialog, so it is in place when the
            // grid loads rows for display.
            this.dgEarningPayComponents.LoadingRow += new EventHandler<DataGridRowEventArgs>(dgEarningPayComponents_LoadingRow);

            cwin.ShowDialog();

        }

        public EarningsUC(PayRollModel.EmployeeInfoListingData data)
        {
            InitializeComponent();

            PayStructureComponentsDataSource = new ObservableCollection<PayStructureComponentsData>();
            // The footer grid is bound to a collection holding this single PayFooterData instance,
            // and UpdateFooterData later changes that instance in place.
            PayeFooterDataSource = new ObservableCollection<PayStructureComponentsData>();
            PayFooterData = new PayStructureComponentsData();

            PayeFooterDataSource.Clear();
            PayeFooterDataSource.Add(PayFooterData);

            dgEarningPayComponents.ItemsSource = PayStructureComponentsDataSource;
            dgEarningFooter.ItemsSource = PayeFooterDataSource;
            PayComponentList = new List<CommonMstData>();
            // The list must be filled before AddingValuesTotheDataSource, which matches each row's
            // finance type against it.
            PayComponentList = lh.GetCommonMstDataList(MstTypeId.PayComponent);
            AddingValuesTotheDataSource(data);

            cwin = new CustomWindow(this, "OK", "Cancel", "Earnings");
            cwin.Width = 600;
            cwin.Height = 400;

            this.dgEarningPayComponents.LoadingRow += new EventHandler<DataGridRowEventArgs>(dgEarningPayComponents_LoadingRow);

            cwin.ShowDialog();

        }

        /// <summary>
        /// Sends the employee, month, year and pay-slip menu id as an XML element to a stored
        /// procedure. A null or empty reply leaves the rows and footer untouched. Any attribute
        /// missing from a child element leaves that property at its default.
        /// </summary>
        private void AddingValuesTotheDataSource(PayRollModel.EmployeeInfoListingData reportdata)
        {
            XElement xelem = new XElement("EmployeeInfo",
                    new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.PaySlip)),
                    new XAttribute("EmployeeId", reportdata.EmployeeId),
                    new XAttribute("Month", reportdata.Month),
                    new XAttribute("Year", reportdata.EYear));

            string res = new DataConnHelper().GetResultFromDataBase(SPName.GetPayStructureComponents.ToString(), xelem, TransType.Select.ToString());

            if (!string.IsNullOrEmpty(res))
            {
                // Existing rows are dropped only once a non-empty reply has arrived.
                PayStructureComponentsDataSource.Clear();

                // Parse throws if the reply is not well-formed XML, and nothing here catches it.
                XElement xelem1 = XElement.Parse(res);

                if (xelem1 != null)
                {
                    foreach (var item in xelem1.Elements())
                    {
                        // Only entries whose AgreementTransId is present and equal to 0 become
                        // rows. The null test runs first through short-circuiting, and a
                        // non-numeric value makes Convert.ToInt32 throw.
                        if (item.Attribute("AgreementTransId") != null && Convert.ToInt32(item.Attribute("AgreementTransId").Value) == 0 )
                        {
                            var tempPayStructureComponentsData = new PayStructureComponentsData();

                            if (item.Attribute("FinanceTypeId") != null)
                            {
                                var tempMstData = lh.GetMasterDataFromDataBaseUsingMstId(item.Attribute("FinanceTypeId").Value);
                                // The master record found from FinanceTypeId is checked against
                                // PayComponentList to set the row's component.
                                tempPayStructureComponentsData.PayComponent = lh.ValidateWithGivenIdAndList(tempMstData, PayComponentList);
                            }
                            if (item.Attribute("PrincipalAmount") != null)
                                tempPayStructureComponentsData.Amount = Convert.ToDecimal(item.Attribute("PrincipalAmount").Value);

                            if (item.Attribute("AmountPaid") != null)
                                tempPayStructureComponentsData.Earnings = Convert.ToDecimal(item.Attribute("AmountPaid").Value);

                            // HirerNameId is stored as the overtime flag, and a value of 1 later
                            // zeroes the row's Amount.
                            if (item.Attribute("HirerNameId") != null)
                                tempPayStructureComponentsData.IsOverTimeAttendance = Convert.ToInt32(item.Attribute("HirerNameId").Value);


                            PayStructureComponentsDataSource.Add(tempPayStructureComponentsData);
                        }
                    }
                    UpdateFooterData();
                }
            }
        }


        /// <summary>
        /// Recomputes the footer from the current rows. Rows with Earnings 30 and 20 give a footer
        /// Earnings of 50.
        /// </summary>
        public void UpdateFooterData()
        {
            PayStructureComponentsDataSource.Where(x => x.IsOverTimeAttendance.Equals(1)).Select(x => { x.Amount = 0; return x; }).ToList();

            PayFooterData.Amount = PayStructureComponentsDataSource.Sum(x => x.Amount);
            PayFooterData.Earnings = PayStructureComponentsDataSource.Sum(x => x.Earnings);
        }

        private void dgEarningPayComponents_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // GetIndex is zero-based, so the first row shows "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }
    }
}
