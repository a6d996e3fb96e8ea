/*
 * Builds the column layout for an un-hold screen. GetUnHolTransactionCols returns a new
 * FTransFeaturesData with four header groups of search fields and buttons, and GetBFD appends a
 * grid of bill rows to a configuration passed in by the caller. Each column comes from a private
 * factory that fills a TransColumnPropertiesData with a name, data type, position, caption and the
 * address of its group, and that address ties the column to its HFD or BFD. Column names are enum
 * members turned into strings with ToString, so each string equals the member name. The struct has
 * no fields, so its methods share no state.
 */
using System.Linq;
using GarlaRex.Rules;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using ZendaVan.BriroRen.Helpers;

namespace ZensaTro.Transactions
{
    public struct SMUnHoldTransactionDesign
    {
        /// <summary>
        /// Columns are added to HeaderColsList first, each carrying the address of its group, and
        /// the four HFD group definitions go into HfdList only at the end, in this order: date
        /// range, bill number, customer, all users.
        /// </summary>
        public FTransFeaturesData GetUnHolTransactionCols()
        {
            FTransFeaturesData configData = new FTransFeaturesData(0);
            configData.DefaultVS = "POS Hold";
            #region HeaderCols
            // The four groups get RowDefinitions 0, 1, 2 and 3 in the order they are built, and
            // ColumnDefinitions 0 for all of them.
            HFD hfdDateRange = new HFD(0) { MaxHeaderHeight = 100, GridLength = 100, GBName = "All bills within the date range", address = FTabs.Header.ToString(), RowDefinitions = 0, ColumnDefinitions = 0 };
            // Pre-increment makes the first position 1, so From Date, To Date and the Get button
            // get positions 1, 2 and 3.
            int hsDefaultPosition = 0;
            configData.HeaderColsList.Add(GetFromDate(++hsDefaultPosition, hfdDateRange.address));
            configData.HeaderColsList.Add(GetToDate(++hsDefaultPosition, hfdDateRange.address));
            configData.HeaderColsList.Add(GetBtn(++hsDefaultPosition, hfdDateRange.address));

            HFD hfdAllBills = new HFD(0) { MaxHeaderHeight = 100, GridLength = 100, GBName = "By bill number", address = FTabs.Header2.ToString(), RowDefinitions = 1, ColumnDefinitions = 0 };
            // HeaderColsList.Count() from LINQ is 3 at this point, so Voucher No gets position 3.
            // The next two buttons continue hsDefaultPosition, which is still 3, so they get
            // positions 4 and 5.
            configData.HeaderColsList.Add(GetBillNo(configData.HeaderColsList.Count(), hfdAllBills.address));
            configData.HeaderColsList.Add(GetBillNoBtn(++hsDefaultPosition, hfdAllBills.address));
            configData.HeaderColsList.Add(GetClearHeaderBtn(++hsDefaultPosition, hfdAllBills.address));

            HFD hfdCustBills = new HFD(0) { MaxHeaderHeight = 100, GridLength = 100, GBName = "All bills of the customer", address = FTabs.Header4.ToString(), RowDefinitions = 2, ColumnDefinitions = 0 };
            // A new counter restarts the numbering at 1 for the customer group, so Cust Id through
            // the note get positions 1 to 5. The all-users group below restarts at 1 again.
            int hs2DefaultPosition = 0;
            configData.HeaderColsList.Add(GetCustomerId(++hs2DefaultPosition, hfdCustBills.address));
            configData.HeaderColsList.Add(GetOrLabel(++hs2DefaultPosition, hfdCustBills.address));
            configData.HeaderColsList.Add(GetCustomerName(++hs2DefaultPosition, hfdCustBills.address));
            configData.HeaderColsList.Add(GetCustomerIdBtn(++hs2DefaultPosition, hfdCustBills.address));
            configData.HeaderColsList.Add(GetNote(++hs2DefaultPosition, hfdCustBills.address));

            HFD hfdAll = new HFD(0) { MaxHeaderHeight = 100, GridLength = 100, GBName = "Apply all Users", address = FTabs.Header6.ToString(), RowDefinitions = 3, ColumnDefinitions = 0 };
            int hs3DefaultPosition = 0;
            configData.HeaderColsList.Add(GetApplyAllUsers(++hs3DefaultPosition, hfdAll.address));

            configData.HfdList.Add(hfdDateRange);
            configData.HfdList.Add(hfdAllBills);
            configData.HfdList.Add(hfdCustBills);
            configData.HfdList.Add(hfdAll);
            #endregion
            return configData;
        }

        private TransColumnPropertiesData GetCustomerName(int position, string address)
        {
            return new TransColumnPropertiesData { ColumnName = SMUnHoldEnum.CustomerName.ToString(), DataType = FDataTypes.AutoComplete.ToString(), Position = position, Address = address, IsRequired = true, Caption = "Cust Name" };
        }

        /// <summary>
        /// Typed Int and marked IsRequired. The name field in the same group is also marked
        /// IsRequired.
        /// </summary>
        private TransColumnPropertiesData GetCustomerId(int position, string address)
        {
            return new TransColumnPropertiesData { ColumnName = SMUnHoldEnum.CustomerId.ToString(), DataType = FDataTypes.Int.ToString(), Position = position, Address = address, IsRequired = true, Caption = "Cust Id" };
        }

        private TransColumnPropertiesData GetOrLabel(int position, string address)
        {
            return new TransColumnPropertiesData { ColumnName = SMUnHoldEnum.Or.ToString(), DataType = FDataTypes.Label.ToString(), Position = position, Address = address, Caption = "Or" };
        }

        private TransColumnPropertiesData GetNote(int position, string address)
        {
            // Uses the literal column name Note instead of an SMUnHoldEnum member, with a fixed
            // Width of 450. It is a Label whose caption is the instruction text for partial
            // customer names.
            return new TransColumnPropertiesData { ColumnName = "Note", DataType = FDataTypes.Label.ToString(), Position = position, Address = address, Width = 450, Caption = "If customer name does not know exactly then give name like %name%." };
        }

        private TransColumnPropertiesData GetCustomerIdBtn(int position, string address)
        {
            return new TransColumnPropertiesData { ColumnName = SMUnHoldEnum.GetCID.ToString(), DataType = FDataTypes.Button.ToString(), Position = position, Address = address, Caption = "Get" };
        }

        /// <summary>
        /// Changes the BfdList of the given configuration instead of returning a new one, so each
        /// call appends another grid. Its four columns are numbered 1 to 4 with the same
        /// pre-increment pattern.
        /// </summary>
        internal void GetBFD(FTransFeaturesData configData)
        {

            BFD bfdDeliveryDetails = new BFD(1) { TabName = "Un Hold Transactions", RequiredFooter = 1, address = FTabs.UnHoldBill.ToString(), DontRequiredDefaultRow = 1 };
            #region Un Hold Bill Details
            int spos = 0;
            bfdDeliveryDetails.bodyColsList.Add(GetSelect(++spos, bfdDeliveryDetails.address));
            bfdDeliveryDetails.bodyColsList.Add(GetVoucherNo(++spos, bfdDeliveryDetails.address));
            bfdDeliveryDetails.bodyColsList.Add(GetVoucherDate(++spos, bfdDeliveryDetails.address));
            bfdDeliveryDetails.bodyColsList.Add(GetTransId(++spos, bfdDeliveryDetails.address));
            #endregion
            configData.BfdList.Add(bfdDeliveryDetails);
        }

        private TransColumnPropertiesData GetAllUsers(int position, string address)
        {
            return new TransColumnPropertiesData { ColumnName = SMUnHoldEnum.AllUsers.ToString(), DataType = FDataTypes.Check.ToString(), Position = position, Address = address, IsRequired = true, Caption = "All Users" };
        }

        private TransColumnPropertiesData GetFromDate(int position, string address)
        {
            return new TransColumnPropertiesData { ColumnName = SMUnHoldEnum.FromDate.ToString(), DataType = FDataTypes.Date.ToString(), Position = position, Address = address, IsRequired = true, Caption = "From Date" };
        }

        /// <summary>
        /// Uses the same AllUsers column name and caption as GetAllUsers but leaves IsRequired
        /// unset. This is the one placed in the Apply all Users group.
        /// </summary>
        private TransColumnPropertiesData GetApplyAllUsers(int position, string address)
        {
            return new TransColumnPropertiesData { ColumnName = SMUnHoldEnum.AllUsers.ToString(), DataType = FDataTypes.Check.ToString(), Position = position, Address = address, Caption = "All Users" };
        }

        private TransColumnPropertiesData GetToDate(int position, string address)
        {
            return new TransColumnPropertiesData { ColumnName = SMUnHoldEnum.ToDate.ToString(), DataType = FDataTypes.Date.ToString(), Position = position, Address = address, IsRequired = true, Caption = "To Date" };
        }

        private TransColumnPropertiesData GetBtn(int position, string address)
        {
            // Sets no Caption, unlike the other buttons built here.
            return new TransColumnPropertiesData { ColumnName = SMUnHoldEnum.Get.ToString(), DataType = FDataTypes.Button.ToString(), Position = position, Address = address };
        }

        /// <summary>
        /// The caller places this button in the bill number group, beside that group's Get button.
        /// </summary>
        private TransColumnPropertiesData GetClearHeaderBtn(int position, string address)
        {
            return new TransColumnPropertiesData { ColumnName = SMUnHoldEnum.Clear.ToString(), DataType = FDataTypes.Button.ToString(), Position = position, Address = address, Caption = "Clear Fields" };
        }

        private TransColumnPropertiesData GetBillNoBtn(int position, string address)
        {
            return new TransColumnPropertiesData { ColumnName = SMUnHoldEnum.GetBillNo.ToString(), DataType = FDataTypes.Button.ToString(), Position = position, Address = address, Caption = "Get" };
        }

        private TransColumnPropertiesData GetBillNo(int position, string address)
        {
            // AutoComplete and required, and typed the same way as the read-only Voucher No column
            // in the grid.
            return new TransColumnPropertiesData { ColumnName = SMUnHoldEnum.BillNo.ToString(), DataType = FDataTypes.AutoComplete.ToString(), Position = position, Address = address, Caption = "Voucher No",  IsRequired= true };
        }

        private TransColumnPropertiesData GetSelect(int position, string address)
        {
            // The row Select check box sets DoNotEnableHeaderCheckBox. It is the only grid column
            // not marked IsReadOnly.
            return new TransColumnPropertiesData { ColumnName = SMUnHoldEnum.Select.ToString(), DataType = FDataTypes.Check.ToString(), Position = position, Address = address, Caption = "Select", DoNotEnableHeaderCheckBox = true };
        }

        private TransColumnPropertiesData GetVoucherNo(int position, string address)
        {
            // FCols.BillNo and SMUnHoldEnum.BillNo both become the string BillNo through ToString,
            // so this grid column and the header Voucher No field carry the same column name.
            return new TransColumnPropertiesData { ColumnName = FCols.BillNo.ToString(), DataType = FDataTypes.AutoComplete.ToString(), Position = position, Address = address, Caption = "Voucher No", IsReadOnly = true };
        }

        private TransColumnPropertiesData GetVoucherDate(int position, string address)
        {
            // Typed AutoComplete rather than Date, unlike the From Date and To Date header fields.
            return new TransColumnPropertiesData { ColumnName = SMUnHoldEnum.VoucherDate.ToString(), DataType = FDataTypes.AutoComplete.ToString(), Position = position, Address = address, Caption = "Voucher Date", IsReadOnly = true };
        }

        private TransColumnPropertiesData GetTransId(int position, string address)
        {
            // Both IsHidden and IsReadOnly are set, so the TransId column is defined in the grid
            // but flagged as neither shown nor editable.
            return new TransColumnPropertiesData { ColumnName = SMUnHoldEnum.TransId.ToString(), DataType = FDataTypes.AutoComplete.ToString(), Position = position, Address = address, Caption = "TransId", IsReadOnly = true, IsHidden = true };
        }
    }
}
