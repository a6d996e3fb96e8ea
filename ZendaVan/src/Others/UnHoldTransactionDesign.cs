/*
 * Builds the screen layout for reopening held transactions as an FTransFeaturesData value.
 * GetUnHolTransactionCols creates four header groups addressed H1 to H4 and appends each group's
 * controls to one shared HeaderColsList, tagging every control with its group's address. GetBFD
 * separately adds the single body grid B1 to a config passed in. Every private getter returns one
 * TransColumnPropertiesData whose column name comes from an enum member name, whose DataType is
 * the name of an FDataTypes member, and whose Position and Address are supplied by the caller.
 */
using GarlaRex.Rules;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Helpers;
using System.Linq;

namespace ZendaVan.Others
{
    public struct UnHoldTransactionDesign
    {
        /// <summary>
        /// Header controls are appended in group order H1, H2, H3, H4, and the four HFD records are
        /// added to HfdList only at the end; the body grid is not built here but by GetBFD.
        /// </summary>
        public FTransFeaturesData GetUnHolTransactionCols()
        {
            FTransFeaturesData configData = new FTransFeaturesData(0);
            configData.DefaultVS = "POS Hold";
            //H1
            HFD HFD1 = new HFD(0);
            HFD1.MaxHeaderHeight = 100;
            HFD1.GridLength = 100;
            HFD1.GBName = "All bills within the date range";
            HFD1.address = FTabs.H1.ToString();
            // Each group gets a different RowDefinitions value, 0 through 3 for H1 to H4, while
            // ColumnDefinitions stays 0 for all of them.
            HFD1.RowDefinitions = 0;
            HFD1.ColumnDefinitions = 0;
            // indx serves both H1 and H2, so it keeps counting after H1's from date, to date and
            // button take positions 1, 2 and 3.
            int indx = 0;
            configData.HeaderColsList.Add(GetFromDate(++indx, HFD1.address));
            configData.HeaderColsList.Add(GetToDate(++indx, HFD1.address));
            configData.HeaderColsList.Add(GetBtn(++indx, HFD1.address));

            //H2
            HFD HFD2 = new HFD(0);
            HFD2.MaxHeaderHeight = 100;
            HFD2.GridLength = 100;
            HFD2.GBName = "By bill number";
            HFD2.address = FTabs.H2.ToString();
            HFD2.RowDefinitions = 1;
            HFD2.ColumnDefinitions = 0;
            // The bill number takes the list count as its position, which is 3 after H1's three
            // controls; the two buttons then get 4 and 5 from indx, so H2's positions run 3, 4, 5
            // instead of restarting at 1.
            configData.HeaderColsList.Add(GetBillNo(configData.HeaderColsList.Count(), HFD2.address));
            configData.HeaderColsList.Add(GetBillNoBtn(++indx, HFD2.address));
            configData.HeaderColsList.Add(GetClearHeaderBtn(++indx, HFD2.address));

            //H3
            HFD HFD3 = new HFD(0);
            HFD3.MaxHeaderHeight = 100;
            HFD3.GridLength = 100;
            HFD3.GBName = "All bills of the customer";
            HFD3.address = FTabs.H3.ToString();
            HFD3.RowDefinitions = 2;
            HFD3.ColumnDefinitions = 0;
            // H3 and H4 use their own counters, so their positions restart at 1: H3 runs 1 to 5
            // and H4 holds a single control at 1.
            int indx1 = 0;
            configData.HeaderColsList.Add(GetCustomerId(++indx1, HFD3.address));
            configData.HeaderColsList.Add(GetOrLabel(++indx1, HFD3.address));
            configData.HeaderColsList.Add(GetCustomerName(++indx1, HFD3.address));
            configData.HeaderColsList.Add(GetCustomerIdBtn(++indx1, HFD3.address));
            configData.HeaderColsList.Add(GetNote(++indx1, HFD3.address));

            // H4
            HFD HFD4 = new HFD(0);
            HFD4.MaxHeaderHeight = 100;
            HFD4.GridLength = 100;
            HFD4.GBName = "Apply all Users";
            HFD4.address = FTabs.H4.ToString();
            HFD4.RowDefinitions = 3;
            HFD4.ColumnDefinitions = 0;
            int idx = 0;
            configData.HeaderColsList.Add(GetApplyAllUsers(++idx, HFD4.address));

            configData.HfdList.Add(HFD1);
            configData.HfdList.Add(HFD2);
            configData.HfdList.Add(HFD3);
            configData.HfdList.Add(HFD4);

            return configData;
        }

        /// <summary>
        /// Required GBox for the customer name, third in H3 after the customer id and the Or label.
        /// </summary>
        private TransColumnPropertiesData GetCustomerName(int position, string address)
        {
            TransColumnPropertiesData cols = new TransColumnPropertiesData()
            {
                 ColumnName = UnHoldEnum.CustomerName.ToString()
                 ,DataType = FDataTypes.GBox.ToString()
                 ,Position = position
                 ,Address = address
                 , IsRequired = true
                 , Caption = "Cust Name"
            };
            return cols;
        }

        /// <summary>
        /// Required text box for the customer id, the first control of H3.
        /// </summary>
        private TransColumnPropertiesData GetCustomerId(int position, string address)
        {
            TransColumnPropertiesData cols = new TransColumnPropertiesData()
            {
                ColumnName = UnHoldEnum.CustomerId.ToString()
                 , DataType = FDataTypes.TextBox.ToString()
                 , Position = position
                 , Address = address
                 , IsRequired = true
                 , Caption = "Cust Id"
            };
            return cols;
        }
        /// <summary>
        /// Label captioned Or between the customer id and name fields; it is not marked required.
        /// </summary>
        private TransColumnPropertiesData GetOrLabel(int position, string address)
        {
            TransColumnPropertiesData cols = new TransColumnPropertiesData()
            {
                ColumnName = UnHoldEnum.Or.ToString()
                , DataType = FDataTypes.Lable.ToString()
                , Position = position
                , Address = address
                , Caption = "Or"
            };
            return cols;
        }

        /// <summary>
        /// Label 450 wide whose caption tells the user to wrap a partial customer name in percent
        /// signs, as in %name%; its column name is the literal Note rather than an enum name.
        /// </summary>
        private TransColumnPropertiesData GetNote(int position, string address)
        {
            TransColumnPropertiesData cols = new TransColumnPropertiesData()
            {
                ColumnName = "Note"
                , DataType = FDataTypes.Lable.ToString()
                , Position = position
                , Address = address
                , Width = 450
                , Caption = "If customer name does not know exactly then give name like %name%."
            };
            return cols;
        }

        /// <summary>
        /// Button captioned Get that follows the customer name in H3, with column name GetCID.
        /// </summary>
        private TransColumnPropertiesData GetCustomerIdBtn(int position, string address)
        {
            TransColumnPropertiesData cols = new TransColumnPropertiesData()
            {
                ColumnName = UnHoldEnum.GetCID.ToString()
                , DataType = FDataTypes.Button.ToString()
                , Position = position
                , Address = address
                , Caption = "Get"
            };
            return cols;
        }
        /// <summary>
        /// Adds one body grid, tab B1, with a select column, voucher number, voucher date and a
        /// hidden transaction id at positions 1 to 4; RequiredFooter and DontRequiredDefaultRow are
        /// set to 1 as integer flags, and the grid goes into the BfdList of the config passed in.
        /// </summary>
        internal void GetBFD(FTransFeaturesData configData)
        {

            BFD configBfdData = new BFD(1);
            configBfdData.TabName = "Un Hold Transactions";
            configBfdData.RequiredFooter = 1;
            configBfdData.address = FTabs.B1.ToString();
            configBfdData.DontRequiredDefaultRow = 1;
            int indx = 0;
            configBfdData.bodyColsList.Add(GetSelect(++indx, configBfdData.address));
            configBfdData.bodyColsList.Add(GetVoucherNo(++indx, configBfdData.address));
            configBfdData.bodyColsList.Add(GetVoucherDate(++indx, configBfdData.address));
            configBfdData.bodyColsList.Add(GetTransId(++indx, configBfdData.address));
            configData.BfdList.Add(configBfdData);
        }
        /// <summary>
        /// Builds the same AllUsers radio column as GetApplyAllUsers but with IsRequired set.
        /// </summary>
        private TransColumnPropertiesData GetAllUsers(int position, string address)
        {
            TransColumnPropertiesData cols = new TransColumnPropertiesData()
            {
                ColumnName = UnHoldEnum.AllUsers.ToString()
                 , DataType = FDataTypes.RadioBtn.ToString()
                 , Position = position
                 , Address = address
                 , IsRequired = true
                 , Caption = "All Users"
            };
            return cols;
        }

        /// <summary>
        /// Required date-time field that opens the H1 date range.
        /// </summary>
        private TransColumnPropertiesData GetFromDate(int position, string address)
        {
            TransColumnPropertiesData cols = new TransColumnPropertiesData()
            {
                ColumnName = UnHoldEnum.FromDate.ToString()
                 , DataType = FDataTypes.DateTime.ToString()
                 , Position = position
                 , Address = address
                 , IsRequired = true
                 , Caption = "From Date"
            };
            return cols;
        }
        /// <summary>
        /// AllUsers radio column for H4, not marked required.
        /// </summary>
        private TransColumnPropertiesData GetApplyAllUsers(int position, string address)
        {
            TransColumnPropertiesData cols = new TransColumnPropertiesData()
            {
                ColumnName = UnHoldEnum.AllUsers.ToString()
                , DataType = FDataTypes.RadioBtn.ToString()
                , Position = position
                , Address = address
                , Caption = "All Users"
            };
            return cols;
        }

        /// <summary>
        /// Required date-time field that closes the H1 date range.
        /// </summary>
        private TransColumnPropertiesData GetToDate(int position, string address)
        {
            TransColumnPropertiesData cols = new TransColumnPropertiesData()
            {
                ColumnName = UnHoldEnum.ToDate.ToString()
                , DataType = FDataTypes.DateTime.ToString()
                , Position = position
                , Address = address
                ,
                IsRequired = true
                , Caption = "To Date"
            };
            return cols;
        }


        /// <summary>
        /// Button with column name Get and no caption, unlike the other buttons built here.
        /// </summary>
        private TransColumnPropertiesData GetBtn(int position, string address)
        {
            TransColumnPropertiesData cols = new TransColumnPropertiesData()
            {
                ColumnName = UnHoldEnum.Get.ToString()
                 , DataType = FDataTypes.Button.ToString()
                 , Position = position
                 , Address = address
            };
            
            return cols;
        }

        /// <summary>
        /// Button captioned Clear Fields that follows the bill-number Get button in H2.
        /// </summary>
        private TransColumnPropertiesData GetClearHeaderBtn(int position, string address)
        {
            TransColumnPropertiesData cols = new TransColumnPropertiesData()
            {
                ColumnName = UnHoldEnum.Clear.ToString()
                 , DataType = FDataTypes.Button.ToString()
                 , Position = position
                 , Address = address
                 , Caption = "Clear Fields"
            };
            return cols;
        }
        /// <summary>
        /// Get button for the bill-number search; its column name GetBillNo differs from H3's
        /// GetCID button even though both are captioned Get.
        /// </summary>
        private TransColumnPropertiesData GetBillNoBtn(int position, string address)
        {
            TransColumnPropertiesData cols = new TransColumnPropertiesData()
            {
               ColumnName = UnHoldEnum.GetBillNo.ToString()
                 , DataType = FDataTypes.Button.ToString()
                 , Position = position
                 , Address = address
                 , Caption = "Get"
            };
            return cols;
        }
        /// <summary>
        /// Required GBox for the bill number, captioned Voucher No like the body's voucher column.
        /// </summary>
        private TransColumnPropertiesData GetBillNo(int position, string address)
        {
            TransColumnPropertiesData cols = new TransColumnPropertiesData()
            {
                ColumnName = UnHoldEnum.BillNo.ToString()
                 , DataType = FDataTypes.GBox.ToString()
                 , Position = position
                 , Address = address
                 , Caption = "Voucher No"
                 ,IsRequired = true
            };
            return cols;
        }
        /// <summary>
        /// Radio column for picking a row in the body grid, with DoNotEnableHeaderCheckBox set.
        /// </summary>
        private TransColumnPropertiesData GetSelect(int position, string address)
        {
            TransColumnPropertiesData cols = new TransColumnPropertiesData()
            {
                ColumnName = UnHoldEnum.Select.ToString()
                 , DataType = FDataTypes.RadioBtn.ToString()
                 , Position = position
                 , Address = address
                 , Caption = "Select"
                 , DoNotEnableHeaderCheckBox =true
            };
            return cols;
        }
        /// <summary>
        /// Read-only voucher number column whose name comes from FCols.VouNo rather than
        /// UnHoldEnum.
        /// </summary>
        private TransColumnPropertiesData GetVoucherNo(int position, string address)
        {
            TransColumnPropertiesData cols = new TransColumnPropertiesData()
            {
                ColumnName = FCols.VouNo.ToString()
                 , DataType = FDataTypes.GBox.ToString()
                 , Position = position
                 , Address = address
                 , Caption = "Voucher No"
                 , IsReadOnly =true
            };
            return cols;
        }
        private TransColumnPropertiesData GetVoucherDate(int position, string address)
        {
            TransColumnPropertiesData cols = new TransColumnPropertiesData()
            {
                ColumnName = UnHoldEnum.VoucherDate.ToString()
                 , DataType = FDataTypes.GBox.ToString()
                 , Position = position
                 , Address = address
                 , Caption = "Voucher Date"
                 , IsReadOnly = true
            };
            return cols;
        }
        /// <summary>
        /// Transaction id column set both read-only and hidden.
        /// </summary>
        private TransColumnPropertiesData GetTransId(int position, string address)
        {
            TransColumnPropertiesData cols = new TransColumnPropertiesData()
            {
                ColumnName = UnHoldEnum.TransId.ToString()
                 , DataType = FDataTypes.GBox.ToString()
                 , Position = position
                 , Address = address
                 , Caption = "TransId"
                 , IsReadOnly = true
                 ,IsHidden = true
            };
            return cols;
        }
    }
}
