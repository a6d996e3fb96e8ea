/*
 * Shows a modal message that a transaction cannot be deleted or edited, with a numbered grid of
 * the transactions linked to it. Each constructor picks the message text, loads linked rows from
 * the GetExcessAdv query into headerDataSource, binds the grid and then opens the CustomWindow
 * with ShowDialog. Construction therefore does not return until the dialog closes.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Xml.Linq;
using GarlaRex.ControlFactory;
using TalleTor.DataModel;
using TalleTor.Helpers;

namespace GarlaRex.ControlFactory
{
    /// <summary>
    /// Interaction logic for GetLinkedTransactionWindowUC.xaml
    /// </summary>
    public partial class GetLinkedTransactionWindowUC : UserControl
    {
        /// <summary>
        /// Bound to dgBody; filled once per constructor by GetLinkedTransactionData.
        /// </summary>
        ObservableCollection<ExcessAdvHeaderData> headerDataSource = new ObservableCollection<ExcessAdvHeaderData>();
        DataConnHelper dch;
        public CustomWindow cwin;

        /// <summary>
        /// For Recruitment and Performance Evaluation, the edit case is worded as a question about
        /// editing a partially executed transaction. For every other menu item, both edit and
        /// delete are refused. The delete text is the same in both branches.
        /// </summary>
        public GetLinkedTransactionWindowUC(string voucher,bool isedited,int menuItemId)
        {
            InitializeComponent();            
            dch = new DataConnHelper();
            if (menuItemId == Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.Recruitment) ||
                menuItemId == Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.PerformanceEvaluation))
            {
                if (!(isedited))
                {                    
                    lblText.Text = "Transaction '" + voucher + "' can not be deleted \n" +
                        "because of pendings executed.";
                }                
                else
                {                    
                    lblText.Text = "Pendings of the Transaction '" + voucher + "' are partially executed. \n" +
                        " Are you sure want to edit this transaction.";
                }
            }
            else
            {
                if (!(isedited))
                {                    
                    lblText.Text = "Transaction '" + voucher + "' can not be deleted \n" +
                        "because of pendings executed.";
                }                
                else
                {                    
                    lblText.Text = "Transaction '" + voucher + "' can not be edited \n" +
                        "because of pendings executed.";
                }
            }
            GetLinkedTransactionData(voucher);
            dgBody.ItemsSource = headerDataSource;
            dgBody.LoadingRow += new EventHandler<DataGridRowEventArgs>(dgBody_LoadingRow);
            
            cwin = new CustomWindow(this, "Ok", "Cancel", "Message");
            cwin.Height = 445;
            cwin.Width = 520;
            cwin.ShowDialog();
        }
        /// <summary>
        /// The text blames an updated cheque status instead of executed pendings; loading, binding
        /// and showing the dialog match the other constructor.
        /// </summary>
        public GetLinkedTransactionWindowUC(string voucher, bool isedited,string s)
        {
            InitializeComponent();
            dch = new DataConnHelper();
           
                if (!(isedited))
                {                    
                    lblText.Text = "Transaction '" + voucher + "' can not be deleted \n" +
                        " because of Cheques Status Updated.";
                }                
                else
                {                    
                    lblText.Text = "Transaction '" + voucher + "' can not be edited \n" +
                        " because of Cheques Status Updated.";
                }            
            GetLinkedTransactionData(voucher);
            dgBody.ItemsSource = headerDataSource;
            dgBody.LoadingRow += new EventHandler<DataGridRowEventArgs>(dgBody_LoadingRow);

            cwin = new CustomWindow(this, "Ok", "Cancel", "Message");
            cwin.Height = 445;
            cwin.Width = 520;
            cwin.ShowDialog();
        }
        /// <summary>
        /// Row headers show a 1-based number, so row index 0 shows '1'.
        /// </summary>
        private void dgBody_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// Sends the voucher number as Voucher/VoucherData and turns each child element of the
        /// result into a row. A missing attribute leaves that field at its default, and an empty
        /// result leaves the grid empty.
        /// </summary>
        private void GetLinkedTransactionData(String voucherNo)
        {
            XElement xEle = new XElement
                (
                    "Voucher",
                    new XElement("VoucherData",
                    new XAttribute("VoucherNo", voucherNo))
                );
            string dchRes = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.GetCommonData.ToString(), xEle, TalleTor.LandevelEnums.TransType.GetExcessAdv.ToString());
            if (!string.IsNullOrEmpty(dchRes))
            {
                XElement dataXele = XElement.Parse(dchRes);
                foreach (XElement xe1 in dataXele.Elements())
                {
                    ExcessAdvHeaderData exData = new ExcessAdvHeaderData();
                    if (xe1.Attribute("VoucherNo") != null) exData.VoucherNo = xe1.Attribute("VoucherNo").Value;
                    if (xe1.Attribute("CreatedDate") != null) exData.CreatedDate = xe1.Attribute("CreatedDate").Value;
                    if (xe1.Attribute("MenuItemName") != null) exData.MenuItemName = xe1.Attribute("MenuItemName").Value;
                    headerDataSource.Add(exData);
                }

            }
        }
    }
}
