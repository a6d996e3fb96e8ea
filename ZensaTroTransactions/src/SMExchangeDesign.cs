/*
 * Describes the layout of a screen for exchanging items from earlier bills. GetSMExchangeCols
 * returns feature data with three header groups on tabs 1 to 3, offering a search by date range,
 * by bill number, or by customer id, name or mobile number. GetBFD and GetExchangeBFD each append
 * one body grid to feature data they are given: a voucher list on Tab10 and an item-level exchange
 * grid on Tab11. Every column comes from a private builder that fills a TransColumnPropertiesData
 * with a column name, control type, caption and flags. The caller supplies the position and
 * address, so the calling method decides the order.
 */
using System;
using System.Linq;
using ZendaVan.BriroRen.Helpers;
using TalleTor.FusilEnums;
using TalleTor.DataModel;
using GarlaRex.Rules;
using GarlaRex.ControlFactory;
using System.Windows;
using ZendaVan.FusilDesigner;
using ZendaVan.Others;

namespace ZensaTro.Transactions
{
    /// <summary>
    /// The struct holds no fields, so its methods depend only on their arguments and each call
    /// builds new column and group objects.
    /// </summary>
    public struct SMExchangeDesign
    {
        public FTransFeaturesData GetSMExchangeCols()
        {
            FTransFeaturesData data = new FTransFeaturesData(0);
            data.DefaultVS = "POS Hold";

            // Header 
            HFD hfd1 = new HFD(0);
            // Each group sets MaxHeaderHeight and GridLength to 100. The three groups differ in
            // title, tab and RowDefinitions (0, 1 and 2).
            hfd1.MaxHeaderHeight = 100;
            hfd1.GridLength = 100;
            hfd1.GBName = "All bills within the date range";
            hfd1.address = FTabs.Tab1.ToString();
            hfd1.RowDefinitions = 0;
            hfd1.ColumnDefinitions = 0;
            // The first two groups share one counter, so the date-range columns get positions 1, 2
            // and 3.
            int position = 0;
            data.HeaderColsList.Add(GetFromDate(++position, hfd1.address));
            data.HeaderColsList.Add(GetToDate(++position, hfd1.address));
            data.HeaderColsList.Add(GetBtn(++position, hfd1.address));
            HFD hfd2 = new HFD(0);
            hfd2.MaxHeaderHeight = 100;
            hfd2.GridLength = 100;
            hfd2.GBName = "By bill number";
            hfd2.address = FTabs.Tab2.ToString();
            hfd2.RowDefinitions = 1;
            hfd2.ColumnDefinitions = 0;
            // This position comes from the list count, not the counter. With three columns already
            // added, Bill No gets 3, and the two buttons after it continue the counter as 4 and 5.
            data.HeaderColsList.Add(GetBillNo(data.HeaderColsList.Count(), hfd2.address));
            data.HeaderColsList.Add(GetBillNoBtn(++position, hfd2.address));
            data.HeaderColsList.Add(GetClearHeaderBtn(++position, hfd2.address));
            HFD hfd3 = new HFD(0);
            hfd3.MaxHeaderHeight = 100;
            hfd3.GridLength = 100;
            hfd3.GBName = "All bills of the customer";
            hfd3.address = FTabs.Tab3.ToString();
            hfd3.RowDefinitions = 2;
            hfd3.ColumnDefinitions = 0;
            // The counter restarts, so the customer group numbers its seven columns 1 to 7.
            position = 0;
            data.HeaderColsList.Add(GetCustomerId(++position, hfd3.address));
            // Both Or labels share the column name OrLabel and differ only in position, 2 and 4.
            data.HeaderColsList.Add(GetOrLabel(++position, hfd3.address));
            data.HeaderColsList.Add(GetCustomerName(++position, hfd3.address));
            data.HeaderColsList.Add(GetOrLabel(++position, hfd3.address));
            // Here the mobile field is required and editable, as a search field. The body grids
            // call the same builder with the opposite flags to get a read-only display.
            data.HeaderColsList.Add(GetCustMobileNo(++position, hfd3.address, true, false));
            data.HeaderColsList.Add(GetCustomerIdBtn(++position, hfd3.address));
            data.HeaderColsList.Add(GetNote(++position, hfd3.address));
            // Groups are registered after all columns are added, in tab order 1, 2, 3.
            data.HfdList.Add(hfd1);
            data.HfdList.Add(hfd2);
            data.HfdList.Add(hfd3);
            return data;
        }

        /// <summary>
        /// An editable, required header field. It shares the CustomerName column name with the
        /// read-only body column built by GetCustName.
        /// </summary>
        private TransColumnPropertiesData GetCustomerName(int position, string address)
        {
            TransColumnPropertiesData _data = new TransColumnPropertiesData()
            {
                ColumnName = UnHoldEnum.CustomerName.ToString(),
                DataType = FDataTypes.TEXTBOX_AUTO.ToString(),
                Position = position,
                Address = address,
                IsRequired = true,
                Caption = "Cust Name",
                DisableEnterKey = true
            };
            return _data;
        }
        /// <summary>
        /// Customer id is a fixed combo in the customer search group, with Enter disabled like the
        /// customer name and mobile fields.
        /// </summary>
        private TransColumnPropertiesData GetCustomerId(int position, string address)
        {
            TransColumnPropertiesData _data = new TransColumnPropertiesData()
            {
                ColumnName = UnHoldEnum.CustomerId.ToString(),
                DataType = FDataTypes.COMBO_FIXED.ToString(),
                Position = position,
                Address = address,
                IsRequired = true,
                Caption = "Cust Id",
                DisableEnterKey = true
            };
            return _data;
        }
        /// <summary>
        /// A plain label, 25 wide, placed between the customer search fields.
        /// </summary>
        private TransColumnPropertiesData GetOrLabel(int position, string address)
        {
            TransColumnPropertiesData _data = new TransColumnPropertiesData()
            {
                ColumnName = UnHoldEnum.OrLabel.ToString(),
                DataType = FDataTypes.LABEL.ToString(),
                Position = position,
                Address = address,
                Caption = "Or",
                Width = 25
            };
            return _data;
        }
        /// <summary>
        /// The column name is a literal string rather than an enum value. The caption tells users
        /// they may wrap a partial name in percent signs.
        /// </summary>
        private TransColumnPropertiesData GetNote(int position, string address)
        {
            TransColumnPropertiesData _data = new TransColumnPropertiesData()
            {
                ColumnName = "Note",
                DataType = FDataTypes.LABEL.ToString(),
                Position = position,
                Address = address,
                Width = 450,
                Caption = "If customer name does not know exactly then give name like %name%."
            };
            return _data;
        }
        /// <summary>
        /// The Get caption is shared with the bill-number button and the voucher-row button, so
        /// only the column name tells these apart.
        /// </summary>
        private TransColumnPropertiesData GetCustomerIdBtn(int position, string address)
        {
            TransColumnPropertiesData _data = new TransColumnPropertiesData()
            {
                ColumnName = UnHoldEnum.CustomerIdBtn.ToString(),
                DataType = FDataTypes.BUTTON.ToString(),
                Position = position,
                Address = address,
                Caption = "Get"
            };
            return _data;
        }
        /// <summary>
        /// Appends the voucher list grid on Tab10. It holds a Get button per row, then the
        /// read-only voucher number, date, hidden transaction id, bill value, customer name and
        /// mobile number, at positions 1 to 7. The method only adds to configData.BfdList, so
        /// calling it twice adds a second grid.
        /// </summary>
        internal void GetBFD(FTransFeaturesData configData)
        {
            // BFD is built with the argument 1. Both body builders set RequiredFooter and
            // DontRequiredDefaultRow to 1 on their own group.
            BFD bfd = new BFD(1);
            bfd.TabName = "Vouchers";
            bfd.RequiredFooter = 1;
            bfd.address = FTabs.Tab10.ToString();
            bfd.DontRequiredDefaultRow = 1;
            int position = 0;
            bfd.bodyColsList.Add(GetExchangeBtn(++position, bfd.address));
            bfd.bodyColsList.Add(GetVoucherNo(++position, bfd.address));
            bfd.bodyColsList.Add(GetVoucherDate(++position, bfd.address));
            bfd.bodyColsList.Add(GetTransId(++position, bfd.address));
            bfd.bodyColsList.Add(GetBillValue(++position, bfd.address));
            bfd.bodyColsList.Add(GetCustName(++position, bfd.address));
            // Called with false, true, so this grid shows mobile numbers read-only and not
            // required.
            bfd.bodyColsList.Add(GetCustMobileNo(++position, bfd.address, false, true));
            configData.BfdList.Add(bfd);
        }
        /// <summary>
        /// Appends the exchange grid on Tab11 with 33 columns: a select checkbox, the voucher and
        /// customer columns of the voucher list without bill value, and then the item columns. Most
        /// item columns come from helper classes whose colData property supplies the definition.
        /// The read-only exchange quantity from GetExQty sits at position 15, directly before the
        /// FIQty column at 16.
        /// </summary>
        internal void GetExchangeBFD(FTransFeaturesData configData)
        {
            BFD bfd = new BFD(1);
            bfd.TabName = "Exchange";
            bfd.RequiredFooter = 1;
            bfd.address = FTabs.Tab11.ToString();
            bfd.DontRequiredDefaultRow = 1;
            int position = 0;
            // These columns reuse the voucher list's builders, so both grids use the same column
            // names for number, date, transaction id, customer name and mobile.
            bfd.bodyColsList.Add(GetSelect(++position, bfd.address));
            bfd.bodyColsList.Add(GetVoucherNo(++position, bfd.address));
            bfd.bodyColsList.Add(GetVoucherDate(++position, bfd.address));
            bfd.bodyColsList.Add(GetTransId(++position, bfd.address));
            bfd.bodyColsList.Add(GetCustName(++position, bfd.address));
            bfd.bodyColsList.Add(GetCustMobileNo(++position, bfd.address, false, true));
            bfd.bodyColsList.Add(new FIProduct(++position, bfd.address).colData);
            // The boolean arguments are passed straight to these helper classes, and their effect
            // is set inside those classes.
            bfd.bodyColsList.Add(new FIBrand(++position, bfd.address, true, true).colData);
            bfd.bodyColsList.Add(new FICategory(++position, bfd.address, true, true).colData);
            bfd.bodyColsList.Add(new FISubCategory(++position, bfd.address, true, true).colData);
            bfd.bodyColsList.Add(new FIType(++position, bfd.address, true, true).colData);
            bfd.bodyColsList.Add(new FIColour(++position, bfd.address, true, true).colData);
            bfd.bodyColsList.Add(new FISize(++position, bfd.address, true, true).colData);
            bfd.bodyColsList.Add(new FIPartNo(++position, bfd.address, true, true).colData);
            bfd.bodyColsList.Add(GetExQty(++position, bfd.address));
            bfd.bodyColsList.Add(new FIQty(++position, bfd.address).colData);
            bfd.bodyColsList.Add(new FINLC(++position, bfd.address, true).colData);
            bfd.bodyColsList.Add(new FIRate(++position, bfd.address, true).colData);
            bfd.bodyColsList.Add(new FIGross(++position, bfd.address).colData);
            bfd.bodyColsList.Add(new FIMRP(++position, bfd.address, true).colData);
            bfd.bodyColsList.Add(new FIDiscRate(++position, bfd.address, true).colData);
            bfd.bodyColsList.Add(new FIDisc(++position, bfd.address, true).colData);
            bfd.bodyColsList.Add(new FIGMD(++position, bfd.address).colData);
            bfd.bodyColsList.Add(new FIAV(++position, bfd.address).colData);
            bfd.bodyColsList.Add(new FICGSTRate(++position, bfd.address).colData);
            bfd.bodyColsList.Add(new FICGST(++position, bfd.address).colData);
            bfd.bodyColsList.Add(new FISGSTRate(++position, bfd.address).colData);
            bfd.bodyColsList.Add(new FISGST(++position, bfd.address).colData);
            bfd.bodyColsList.Add(new FIIGSTRate(++position, bfd.address).colData);
            bfd.bodyColsList.Add(new FIIGST(++position, bfd.address).colData);
            bfd.bodyColsList.Add(new FINet(++position, bfd.address).colData);
            bfd.bodyColsList.Add(new FIBarcodes(++position, bfd.address).colData);
            bfd.bodyColsList.Add(new FINarration(++position, bfd.address).colData);

            configData.BfdList.Add(bfd);
        }

        /// <summary>
        /// A read-only, required integer stored under the SMExEnums.ExQty name, which keeps it
        /// separate from the quantity column built by FIQty, even though its caption is also Qty.
        /// </summary>
        private TransColumnPropertiesData GetExQty(int position, string address)
        {
            TransColumnPropertiesData _data = new TransColumnPropertiesData()
            {
                ColumnName = SMExEnums.ExQty.ToString(),
                DataType = FDataTypes.INTEGER.ToString(),
                Position = position,
                Address = address,
                IsRequired = true,
                Caption = "Qty",
                IsReadOnly = true
            };
            return _data;
        }
        /// <summary>
        /// The first column of each voucher row, named from SMExEnums.GetExData rather than from
        /// UnHoldEnum.
        /// </summary>
        private TransColumnPropertiesData GetExchangeBtn(int position, string address)
        {
            TransColumnPropertiesData _data = new TransColumnPropertiesData()
            {
                ColumnName = SMExEnums.GetExData.ToString(),
                DataType = FDataTypes.BUTTON.ToString(),
                Position = position,
                Address = address,
                IsRequired = true,
                Caption = "Get"
            };
            return _data;
        }
        /// <summary>
        /// A required DATE input that starts the date-range search; GetToDate builds the end of the
        /// range.
        /// </summary>
        private TransColumnPropertiesData GetFromDate(int position, string address)
        {
            TransColumnPropertiesData _data = new TransColumnPropertiesData()
            {
                ColumnName = UnHoldEnum.FromDate.ToString(),
                DataType = FDataTypes.DATE.ToString(),
                Position = position,
                Address = address,
                IsRequired = true,
                Caption = "From Date"
            };
            return _data;
        }
        private TransColumnPropertiesData GetToDate(int position, string address)
        {
            TransColumnPropertiesData _data = new TransColumnPropertiesData()
            {
                ColumnName = UnHoldEnum.ToDate.ToString(),
                DataType = FDataTypes.DATE.ToString(),
                Position = position,
                Address = address,
                IsRequired = true,
                Caption = "To Date"
            };
            return _data;
        }
        /// <summary>
        /// Unlike the other buttons, this one sets no caption.
        /// </summary>
        private TransColumnPropertiesData GetBtn(int position, string address)
        {
            TransColumnPropertiesData _data = new TransColumnPropertiesData()
            {
                ColumnName = UnHoldEnum.Btn.ToString(),
                DataType = FDataTypes.BUTTON.ToString(),
                Position = position,
                Address = address
            };
            return _data;
        }
        /// <summary>
        /// The Clear Fields button in the bill-number group, numbered 5 by the shared counter.
        /// </summary>
        private TransColumnPropertiesData GetClearHeaderBtn(int position, string address)
        {
            TransColumnPropertiesData _data = new TransColumnPropertiesData()
            {
                ColumnName = UnHoldEnum.ClearHeaderBtn.ToString(),
                DataType = FDataTypes.BUTTON.ToString(),
                Position = position,
                Address = address,
                Caption = "Clear Fields"
            };
            return _data;
        }
        private TransColumnPropertiesData GetBillNoBtn(int position, string address)
        {
            TransColumnPropertiesData _data = new TransColumnPropertiesData()
            {
                ColumnName = UnHoldEnum.BillNoBtn.ToString(),
                DataType = FDataTypes.BUTTON.ToString(),
                Position = position,
                Address = address,
                Caption = "Get"
            };
            return _data;
        }
        /// <summary>
        /// A required text box for the voucher number search, with DisableEnterKey set like the
        /// customer fields.
        /// </summary>
        private TransColumnPropertiesData GetBillNo(int position, string address)
        {
            TransColumnPropertiesData _data = new TransColumnPropertiesData()
            {
                ColumnName = UnHoldEnum.BillNo.ToString(),
                DataType = FDataTypes.TEXTBOX_AUTO.ToString(),
                Position = position,
                Address = address,
                Caption = "Voucher No",
                IsRequired = true,
                DisableEnterKey = true
            };
            return _data;
        }
        private TransColumnPropertiesData GetBarcode(int position, string address)
        {
            TransColumnPropertiesData _data = new TransColumnPropertiesData()
            {
                ColumnName = UnHoldEnum.Barcode.ToString(),
                DataType = FDataTypes.TEXTBOX_AUTO.ToString(),
                Position = position,
                Address = address,
                Caption = "Barcode",
                IsRequired = true,
                DisableEnterKey = true
            };
            return _data;
        }
        private TransColumnPropertiesData GetSelect(int position, string address)
        {
            TransColumnPropertiesData _data = new TransColumnPropertiesData()
            {
                ColumnName = UnHoldEnum.Select.ToString(),
                DataType = FDataTypes.CHECKBOX.ToString(),
                Position = position,
                Address = address,
                Caption = "Select",
                DoNotEnableHeaderCheckBox = true
            };
            return _data;
        }
        /// <summary>
        /// A read-only text box under FCols.FVNO. HoldTransDesign uses the same column name for an
        /// editable combo, each through its own private builder.
        /// </summary>
        private TransColumnPropertiesData GetVoucherNo(int position, string address)
        {
            TransColumnPropertiesData _data = new TransColumnPropertiesData()
            {
                ColumnName = FCols.FVNO.ToString(),
                DataType = FDataTypes.TEXTBOX_AUTO.ToString(),
                Position = position,
                Address = address,
                Caption = "Voucher No",
                IsReadOnly = true
            };
            return _data;
        }
        /// <summary>
        /// A read-only text box rather than a DATE control, stored under UnHoldEnum.Vdate.
        /// </summary>
        private TransColumnPropertiesData GetVoucherDate(int position, string address)
        {
            TransColumnPropertiesData _data = new TransColumnPropertiesData()
            {
                ColumnName = UnHoldEnum.Vdate.ToString(),
                DataType = FDataTypes.TEXTBOX_AUTO.ToString(),
                Position = position,
                Address = address,
                Caption = "Voucher Date",
                IsReadOnly = true
            };
            return _data;
        }
        /// <summary>
        /// Hidden and read-only, and placed at position 4 in both body grids, so each row carries
        /// its transaction id without showing it.
        /// </summary>
        private TransColumnPropertiesData GetTransId(int position, string address)
        {
            TransColumnPropertiesData _data = new TransColumnPropertiesData()
            {
                ColumnName = UnHoldEnum.TransId.ToString(),
                DataType = FDataTypes.TEXTBOX_AUTO.ToString(),
                Position = position,
                Address = address,
                Caption = "TransId",
                IsReadOnly = true,
                IsHidden = true
            };
            return _data;
        }
        /// <summary>
        /// A read-only DECIMAL3 value, used only by the voucher list grid.
        /// </summary>
        private TransColumnPropertiesData GetBillValue(int position, string address)
        {
            TransColumnPropertiesData _data = new TransColumnPropertiesData()
            {
                ColumnName = UnHoldEnum.BillValue.ToString(),
                DataType = FDataTypes.DECIMAL3.ToString(),
                Position = position,
                Address = address,
                Caption = "Bill Value",
                IsReadOnly = true
            };
            return _data;
        }
        /// <summary>
        /// The read-only display counterpart of GetCustomerName, using the same column name.
        /// </summary>
        private TransColumnPropertiesData GetCustName(int position, string address)
        {
            TransColumnPropertiesData _data = new TransColumnPropertiesData()
            {
                ColumnName = UnHoldEnum.CustomerName.ToString(),
                DataType = FDataTypes.TEXTBOX_AUTO.ToString(),
                Position = position,
                Address = address,
                Caption = "Customer Name",
                IsReadOnly = true
            };
            return _data;
        }
        /// <summary>
        /// The two flags let one builder serve the editable search field (true, false) and the
        /// read-only grid columns (false, true). Enter stays disabled in both cases.
        /// </summary>
        private TransColumnPropertiesData GetCustMobileNo(int position, string address, bool isRequred, bool isReadonly)
        {
            TransColumnPropertiesData _data = new TransColumnPropertiesData()
            {
                ColumnName = UnHoldEnum.MobileNo.ToString(),
                DataType = FDataTypes.TEXTBOX_AUTO.ToString(),
                Position = position,
                Address = address,
                Caption = "Mobile No",
                IsRequired = isRequred,
                IsReadOnly = isReadonly,
                DisableEnterKey = true
            };
            return _data;
        }
    }
}
