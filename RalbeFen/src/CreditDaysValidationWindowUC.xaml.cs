/*
 * Shows the vouchers behind a party's credit-days breach in a grid, with a message naming the
 * party, inside a CustomWindow offering Ok and Cancel. The constructor parses each XElement into a
 * CreditDaysValidationWindowData row, binds the list to the grid, hooks row numbering and then
 * builds the hosting window.
 */
namespace RalbeFen
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using TalleTor;
    using System.Xml.Linq;
    using GarlaRex.ControlFactory;
    using PrivoLia;

    /// <summary>
    /// Interaction logic for CreditDaysValidationWindowUC.xaml
    /// </summary>
    public partial class CreditDaysValidationWindowUC : UserControl
    {
        /// <summary>
        /// Filled once in the constructor and bound as the grid's ItemsSource; a plain List raises
        /// no change notifications, so later additions won't refresh the grid.
        /// </summary>
        public List<CreditDaysValidationWindowData> _bodyDataSource;
        /// <summary>
        /// Hosting window created around this control with Ok and Cancel buttons, sized 445 by
        /// 1000.
        /// </summary>
        public CustomWindow cwin;

        public CreditDaysValidationWindowUC(List<XElement> xeleList, string partyName)
        {
            InitializeComponent();
            _bodyDataSource = new List<CreditDaysValidationWindowData>();
            // The list must exist before this call because AssignBodyDataSource only appends to
            // it.
            this.AssignBodyDataSource(xeleList);
            string message = "You can't save this transaction because " + partyName + " exceeded credit days.";
            this.lblText.Text = message;
            this.dgBody.ItemsSource = _bodyDataSource;
            this.dgBody.LoadingRow += new EventHandler<DataGridRowEventArgs>(dgBody_LoadingRow);
            cwin = new CustomWindow(this, "Ok", "Cancel", "Message");
            cwin.Height = 445;
            cwin.Width = 1000;


        }

        void dgBody_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // GetIndex is zero-based, so the first row gets header "1", the second "2".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();//For Attaching Sl NO to DataGridRows
        }

        private void AssignBodyDataSource(List<XElement> xeleList)
        {
            //<ValidationResult VoucherNo="S00063" MenuItemName="Sales Invoice Normal" 
            //VoucherDate="2014-06-09T18:30:00" RefBillNo="S0006211401" Remarks="" 
            //Balance="7557940" BillValue="9965900"/>
            foreach (var ele in xeleList)
            {
                CreditDaysValidationWindowData bodyData = new CreditDaysValidationWindowData();
                // VoucherNo is read without a null check, so each element must carry it; the other
                // attributes are optional and leave their property at its default when absent.
                bodyData.VoucherNo = ele.Attribute("VoucherNo").Value;
                if (ele.Attribute("MenuItemName") != null)
                    bodyData.MenuItemName = ele.Attribute("MenuItemName").Value;
                if (ele.Attribute("VoucherDate") != null)
                    bodyData.VoucherDate = ele.Attribute("VoucherDate").Value;
                if (ele.Attribute("RefBillNo") != null)
                    bodyData.RefBillNo = ele.Attribute("RefBillNo").Value;
                if (ele.Attribute("Remarks") != null)
                    bodyData.Remarks = ele.Attribute("Remarks").Value;
                if (ele.Attribute("Balance") != null)
                    bodyData.Balance = Convert.ToDecimal(ele.Attribute("Balance").Value);
                if (ele.Attribute("BillValue") != null)
                    bodyData.BillValue = Convert.ToDecimal(ele.Attribute("BillValue").Value);
                // Rows keep the order of xeleList, which the grid's serial numbers follow.
                _bodyDataSource.Add(bodyData);


            }
        }
    }
}
