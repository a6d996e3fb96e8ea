/*
 * Builds the layout of the exchange screen as configuration data, not controls.
 * GetCYRARELExchangeCols returns an FTransFeaturesData with three header groups, each a way to
 * find bills: by a date range, by voucher number or barcode, or by customer details. GetBFD and
 * GetExchangeBFD each append a grid body to a configuration passed in. One body lists vouchers;
 * the other holds product, quantity, rate and tax columns. Every field comes from a small private
 * factory that takes a position and an address string; fields belong to a group by carrying that
 * group's address, and Position orders them within it.
 */
using TalleTor;
using TalleTor.DataModel;
using GarlaRex;
using GarlaRex.Rules;
using ZendaVan.BriroRen.Helpers;
using System.Linq;
using ZendaVan.Others;
using TalleTor.FusilEnums;
using ZendaVan.FusilDesigner;

namespace WelvoNo.Transactions
{
    /// <summary>
    /// The struct has no fields, so any instance, including default(CYRARELExchangeDesign), behaves
    /// the same and each call builds new objects.
    /// </summary>
    public struct CYRARELExchangeDesign
    {
        /// <summary>
        /// Fills only the header columns and HfdList of a new configuration; nothing is added to
        /// BfdList here, because the grid bodies come from GetBFD and GetExchangeBFD.
        /// </summary>
        public FTransFeaturesData GetCYRARELExchangeCols()
        {
            FTransFeaturesData _cyrarel = new FTransFeaturesData();
            _cyrarel.DefaultVS = "POS Hold";
            #region Header Fields

            // First group, Tab1, searches all bills between two dates; the three fields below
            // carry its address.
            HFD createData = new HFD();
            createData.MaxHeaderHeight = 100;
            createData.GridLength = 100;
            createData.GBName = "All bills within the date range";
            createData.address = FTabs.Tab1.ToString();
            createData.RowDefinitions = 0; // 0 in this context means 2(rows) management have to set in library code.
            createData.ColumnDefinitions = 0; // 0 in this context means 3(column) management have to set in library code.
            // The Tab1 dates and button take positions 1 to 3. The same counter then continues
            // into the Tab2 fields after the voucher-number box.
            int cnt = 0;
            _cyrarel.HeaderColsList.Add(GetFromDate(++cnt, createData.address));
            _cyrarel.HeaderColsList.Add(GetToDate(++cnt, createData.address));
            _cyrarel.HeaderColsList.Add(GetBtn(++cnt, createData.address));

            // Second group, Tab2, finds a single bill by voucher number or barcode, with a "Get"
            // button and a button that clears the header fields.
            HFD addData = new HFD();
            addData.MaxHeaderHeight = 100;
            addData.GridLength = 100;
            addData.GBName = "By bill number";
            addData.address = FTabs.Tab2.ToString();
            addData.RowDefinitions = 1;
            addData.ColumnDefinitions = 0;
            // Count() is 3 at this point, so the voucher-number field gets position 3. The next
            // ++cnt gives 4, so the Tab2 fields run 3, 4, 5, 6, 7.
            _cyrarel.HeaderColsList.Add(GetBillNo(_cyrarel.HeaderColsList.Count(), addData.address));
            _cyrarel.HeaderColsList.Add(GetOrLabel(++cnt, addData.address));
            _cyrarel.HeaderColsList.Add(GetBarcode(++cnt, addData.address));
            _cyrarel.HeaderColsList.Add(GetBillNoBtn(++cnt, addData.address));
            _cyrarel.HeaderColsList.Add(GetClearHeaderBtn(++cnt, addData.address));

            // Third group, Tab3, finds a customer's bills by id, name or mobile number, and ends
            // with a note on partial-name search.
            HFD modifyData = new HFD();
            modifyData.MaxHeaderHeight = 100;
            modifyData.GridLength = 100;
            modifyData.GBName = "All bills of the customer";
            modifyData.address = FTabs.Tab3.ToString();
            modifyData.RowDefinitions = 2;
            modifyData.ColumnDefinitions = 0; // 0 in this context means 3(column) management have to set in library code.
            // A separate counter restarts for Tab3, so its seven fields take positions 1 through
            // 7.
            int cntH1 = 0;
            _cyrarel.HeaderColsList.Add(GetCustomerId(++cntH1, modifyData.address));
            _cyrarel.HeaderColsList.Add(GetOrLabel(++cntH1, modifyData.address));
            _cyrarel.HeaderColsList.Add(GetCustomerName(++cntH1, modifyData.address));
            _cyrarel.HeaderColsList.Add(GetOrLabel(++cntH1, modifyData.address));
            // Here the mobile number is required and editable (true, false); the grid bodies pass
            // false, true, which makes it optional and read-only.
            _cyrarel.HeaderColsList.Add(GetCustMobileNo(++cntH1, modifyData.address,true,false));
            _cyrarel.HeaderColsList.Add(GetCustomerIdBtn(++cntH1, modifyData.address));
            _cyrarel.HeaderColsList.Add(GetNote(++cntH1, modifyData.address));
            // The groups are added in Tab1, Tab2, Tab3 order after all their fields, and each
            // field already carries its group's address string.
            _cyrarel.HfdList.Add(createData);
            _cyrarel.HfdList.Add(addData);
            _cyrarel.HfdList.Add(modifyData);
            #endregion
            return _cyrarel;
        }

        /// <summary>
        /// Required customer-name text box with the Enter key disabled. Its column name is the
        /// Customer enum text, the same one GetCustName uses for the read-only grid column.
        /// </summary>
        private TransColumnPropertiesData GetCustomerName(int position, string address)
        {
            TransColumnPropertiesData _headerCols = new TransColumnPropertiesData()
            {
                ColumnName = UnHoldEnum.Customer.ToString(),
                DataType = FDataTypes.FMDataGridTextbox.ToString(),
                Position = position,
                Address = address,
                IsRequired = true,
                Caption = "Cust Name",
                DisableEnterKey = true
            };

            return _headerCols;
        }
        /// <summary>
        /// The customer id uses the IDSearch data type instead of a plain text box; like the name
        /// field, it is required and has Enter disabled.
        /// </summary>
        private TransColumnPropertiesData GetCustomerId(int position, string address)
        {
            TransColumnPropertiesData _headerCols = new TransColumnPropertiesData()
            {
                ColumnName = UnHoldEnum.CustomerId.ToString(),
                DataType = FDataTypes.IDSearch.ToString(),
                Position = position,
                Address = address,
                IsRequired = true,
                Caption = "Cust Id",
                DisableEnterKey = true
            };
            return _headerCols;
        }
        /// <summary>
        /// A 25-wide "Or" label placed between alternative inputs. Every use shares the column name
        /// Label2, so the two labels in Tab3 differ only by Position.
        /// </summary>
        private TransColumnPropertiesData GetOrLabel(int position, string address)
        {
            TransColumnPropertiesData _headerCols = new TransColumnPropertiesData()
            {
                ColumnName = UnHoldEnum.Label2.ToString(),
                DataType = FDataTypes.Labels.ToString(),
                Position = position,
                Address = address,
                Caption = "Or",
                Width = 25
            };
            return _headerCols;
        }
        /// <summary>
        /// A 450-wide label whose caption tells users to wrap an inexact customer name in percent
        /// signs. Its column name is a literal string, not an enum value.
        /// </summary>
        private TransColumnPropertiesData GetNote(int position, string address)
        {
            TransColumnPropertiesData _headerCols = new TransColumnPropertiesData()
            {
                ColumnName = "Note",
                DataType = FDataTypes.Labels.ToString(),
                Position = position,
                Address = address,
                Width = 450,
                Caption = "If customer name does not know exactly then give name like %name%."
            };
            return _headerCols;
        }
        /// <summary>
        /// This "Get" button has the same caption as the other "Get" buttons; only its column name,
        /// CustomerIdBtn, tells it apart from them.
        /// </summary>
        private TransColumnPropertiesData GetCustomerIdBtn(int position, string address)
        {
            TransColumnPropertiesData _headerCols = new TransColumnPropertiesData()
            {
                ColumnName = UnHoldEnum.CustomerIdBtn.ToString(),
                DataType = FDataTypes.Buttons.ToString(),
                Position = position,
                Address = address,
                Caption = "Get"
            };
            return _headerCols;
        }

        /// <summary>
        /// Appends the "Vouchers" grid at Tab10 to the given configuration instead of returning it,
        /// so a second call adds a second body with the same address. Its seven columns start with
        /// a "Get" button, followed by voucher number, date, hidden TransId, bill value, customer
        /// name and mobile number.
        /// </summary>
        internal void GetBFD(FTransFeaturesData configData)
        { 
            BFD body = new BFD(1);
            body.TabName = "Vouchers";
            body.RequiredFooter = 1;
            body.address = FTabs.Tab10.ToString();
            body.DontRequiredDefaultRow = 1;
            int cnt = 0;
            body.bodyColsList.Add(GetExchangeBtn(++cnt,body.address));
            body.bodyColsList.Add(GetVoucherNo(++cnt, body.address));
            body.bodyColsList.Add(GetVoucherDate(++cnt, body.address));
            body.bodyColsList.Add(GetTransId(++cnt, body.address));
            body.bodyColsList.Add(GetBillValue(++cnt, body.address));
            body.bodyColsList.Add(GetCustName(++cnt, body.address));
            // Passing false, true makes the mobile number optional and read-only in this grid.
            body.bodyColsList.Add(GetCustMobileNo(++cnt, body.address, false, true));
            configData.BfdList.Add(body);
        }
        /// <summary>
        /// Appends the "Exchange" grid at Tab11 with 33 columns. Positions 1 to 6 are a Select
        /// checkbox and the read-only voucher fields; unlike the Vouchers grid, there is no bill
        /// value or "Get" button. The item columns follow from position 7.
        /// </summary>
        internal void GetExchangeBFD(FTransFeaturesData configData)
        {
            BFD body = new BFD(1);
            body.TabName = "Exchange";
            body.RequiredFooter = 1;
            body.address = FTabs.Tab11.ToString();
            body.DontRequiredDefaultRow = 1;
            int cnt = 0;
            body.bodyColsList.Add(GetSelect(++cnt, body.address));
            body.bodyColsList.Add(GetVoucherNo(++cnt, body.address));
            body.bodyColsList.Add(GetVoucherDate(++cnt, body.address));
            body.bodyColsList.Add(GetTransId(++cnt, body.address));
            body.bodyColsList.Add(GetCustName(++cnt, body.address));
            body.bodyColsList.Add(GetCustMobileNo(++cnt, body.address, false, true));

            // From here on, each FI* class builds its own column from the position and address and
            // exposes it through colData. The bool arguments differ per column and are read by
            // those classes.
            body.bodyColsList.Add(new FIProduct(++cnt, body.address).colData);
            body.bodyColsList.Add(new FIBrand(++cnt, body.address,true,true).colData);
            body.bodyColsList.Add(new FICategory(++cnt, body.address,true,true).colData);
            body.bodyColsList.Add(new FISubCategory(++cnt, body.address,true,true).colData);
            body.bodyColsList.Add(new FIType(++cnt, body.address,true,true).colData);
            body.bodyColsList.Add(new FIColour(++cnt, body.address, true, true).colData);
            body.bodyColsList.Add(new FISize(++cnt, body.address, true, true).colData);
            body.bodyColsList.Add(new FIPartNo(++cnt, body.address, true, true).colData);
            // ExQty lands at position 15, just before FIQty at 16.
            body.bodyColsList.Add(GetExQty(++cnt, body.address));
            body.bodyColsList.Add(new FIQty(++cnt, body.address).colData);
            body.bodyColsList.Add(new FINLC(++cnt, body.address, true).colData);
            body.bodyColsList.Add(new FIRate(++cnt, body.address, true).colData);
            body.bodyColsList.Add(new FIGross(++cnt, body.address).colData);
            body.bodyColsList.Add(new FIMRP(++cnt, body.address, true).colData);
            body.bodyColsList.Add(new FIDiscRate(++cnt, body.address, true).colData);
            body.bodyColsList.Add(new FIDisc(++cnt, body.address, true).colData);
            body.bodyColsList.Add(new FIGMD(++cnt, body.address).colData);
            body.bodyColsList.Add(new FIAV(++cnt, body.address).colData);
            body.bodyColsList.Add(new FICGSTRate(++cnt, body.address).colData);
            body.bodyColsList.Add(new FICGST(++cnt, body.address).colData);
            body.bodyColsList.Add(new FISGSTRate(++cnt, body.address).colData);
            body.bodyColsList.Add(new FISGST(++cnt, body.address).colData);
            body.bodyColsList.Add(new FIIGSTRate(++cnt, body.address).colData);
            body.bodyColsList.Add(new FIIGST(++cnt, body.address).colData);
            // Net is at position 31; barcodes at 32 and narration at 33 end the row.
            body.bodyColsList.Add(new FINet(++cnt, body.address).colData);
            body.bodyColsList.Add(new FIBarcodes(++cnt, body.address).colData);
            body.bodyColsList.Add(new FINarration(++cnt, body.address).colData);
            configData.BfdList.Add(body);
        }
        /// <summary>
        /// A decimal column keyed by CYRARELExEnums.ExQty instead of UnHoldEnum. It is required but
        /// read-only, so the user cannot type it, and it is also captioned "Qty".
        /// </summary>
        private TransColumnPropertiesData GetExQty(int position, string address)
        {
            TransColumnPropertiesData _bodyCols = new TransColumnPropertiesData()
            {
                ColumnName = CYRARELExEnums.ExQty.ToString(),
                DataType = FDataTypes.FMDecimal.ToString(),
                Position = position,
                Address = address,
                IsRequired = true,
                Caption = "Qty",
                IsReadOnly = true
            };
            return _bodyCols;

        }
        /// <summary>
        /// First column of the Vouchers grid: a required "Get" button keyed by
        /// CYRARELExEnums.GetExData.
        /// </summary>
        private TransColumnPropertiesData GetExchangeBtn(int position, string address)
        {
            TransColumnPropertiesData _headerCols = new TransColumnPropertiesData()
            {
                ColumnName = CYRARELExEnums.GetExData.ToString(),
                DataType = FDataTypes.Buttons.ToString(),
                Position = position,
                Address = address,
                IsRequired = true,
                Caption = "Get"
            };
            return _headerCols;
        }

        
        /// <summary>
        /// Required date picker for the start of the Tab1 range; GetToDate builds the end.
        /// </summary>
        private TransColumnPropertiesData GetFromDate(int position, string address)
        {
            TransColumnPropertiesData _headerCols = new TransColumnPropertiesData()
            {
                ColumnName = UnHoldEnum.FromDate.ToString(),
                DataType = FDataTypes.FMDateTimePicker.ToString(),
                Position = position,
                Address = address,
                IsRequired = true,
                Caption = "From Date"
            };
            return _headerCols;
        }
        private TransColumnPropertiesData GetToDate(int position, string address)
        {
            TransColumnPropertiesData _headerCols = new TransColumnPropertiesData()
            {
                ColumnName = UnHoldEnum.ToDate.ToString(),
                DataType = FDataTypes.FMDateTimePicker.ToString(),
                Position = position,
                Address = address,
                IsRequired = true,
                Caption = "To Date"
            };
            return _headerCols;
        }
        /// <summary>
        /// Tab1's search button. It has no caption and is keyed by UnHoldEnum.Date.
        /// </summary>
        private TransColumnPropertiesData GetBtn(int position, string address)
        {
            TransColumnPropertiesData _headerCols = new TransColumnPropertiesData()
            {
                ColumnName = UnHoldEnum.Date.ToString(),
                DataType = FDataTypes.Buttons.ToString(),
                Position = position,
                Address = address
            };
            return _headerCols;
        }
        /// <summary>
        /// "Clear Fields" button in Tab2, keyed by UnHoldEnum.CH.
        /// </summary>
        private TransColumnPropertiesData GetClearHeaderBtn(int position, string address)
        {
            TransColumnPropertiesData _headerCols = new TransColumnPropertiesData()
            {
                ColumnName = UnHoldEnum.CH.ToString(),
                DataType = FDataTypes.Buttons.ToString(),
                Position = position,
                Address = address,
                Caption = "Clear Fields"
            };
            return _headerCols;
        }

        /// <summary>
        /// "Get" button for the voucher or barcode lookup, keyed by UnHoldEnum.SELF.
        /// </summary>
        private TransColumnPropertiesData GetBillNoBtn(int position, string address)
        {
            TransColumnPropertiesData _headerCols = new TransColumnPropertiesData()
            {
                ColumnName = UnHoldEnum.SELF.ToString(),
                DataType = FDataTypes.Buttons.ToString(),
                Position = position,
                Address = address,
                Caption = "Get"
            };
            return _headerCols;
        }
        /// <summary>
        /// Required voucher-number text box. Its column name is the text of UnHoldEnum.CASH, so any
        /// lookup by ColumnName must use that name, not the caption.
        /// </summary>
        private TransColumnPropertiesData GetBillNo(int position, string address)
        {
            TransColumnPropertiesData _headerCols = new TransColumnPropertiesData()
            {
                ColumnName = UnHoldEnum.CASH.ToString(),
                DataType = FDataTypes.FMDataGridTextbox.ToString(),
                Position = position,
                Address = address,
                Caption = "Voucher No",
                IsRequired = true,
                DisableEnterKey = true
            };
            return _headerCols;
        }
        /// <summary>
        /// Barcode text box keyed by UnHoldEnum.BANK; it is required, with Enter disabled like the
        /// voucher field.
        /// </summary>
        private TransColumnPropertiesData GetBarcode(int position, string address)
        {
            TransColumnPropertiesData _headerCols = new TransColumnPropertiesData()
            {
                ColumnName = UnHoldEnum.BANK.ToString(),
                DataType = FDataTypes.FMDataGridTextbox.ToString(),
                Position = position,
                Address = address,
                Caption = "Barcode",
                IsRequired = true,
                DisableEnterKey = true
            };
            return _headerCols;
        }

        
        /// <summary>
        /// Per-row checkbox for the Exchange grid, with DoNotEnableHeaderCheckBox set.
        /// </summary>
        private TransColumnPropertiesData GetSelect(int position, string address)
        {
            TransColumnPropertiesData _headerCols = new TransColumnPropertiesData()
            {
                ColumnName = UnHoldEnum.Select.ToString(),
                DataType = FDataTypes.CheckBox.ToString(),
                Position = position,
                Address = address,
                Caption = "Select",
                DoNotEnableHeaderCheckBox=true
            };
            return _headerCols;
        }

        /// <summary>
        /// Read-only voucher number keyed by FCols.TransNo, while the neighbouring columns use
        /// UnHoldEnum names; both grids use it.
        /// </summary>
        private TransColumnPropertiesData GetVoucherNo(int position, string address)
        {
            TransColumnPropertiesData _bodyCols = new TransColumnPropertiesData()
            {
                ColumnName = FCols.TransNo.ToString(),
                DataType = FDataTypes.FMDataGridTextbox.ToString(),
                Position = position,
                Address = address,
                Caption = "Voucher No",
                IsReadOnly = true,
            };
            return _bodyCols;

        }
        /// <summary>
        /// The voucher date is shown in a read-only text box, not a date picker.
        /// </summary>
        private TransColumnPropertiesData GetVoucherDate(int position, string address)
        {
            TransColumnPropertiesData _bodyCols = new TransColumnPropertiesData()
            {
                ColumnName = UnHoldEnum.TransDate.ToString(),
                DataType = FDataTypes.FMDataGridTextbox.ToString(),
                Position = position,
                Address = address,
                Caption = "Voucher Date",
                IsReadOnly = true,
            };
            return _bodyCols;

        }
        /// <summary>
        /// Hidden and read-only, so the TransId travels with each row without being shown or
        /// edited.
        /// </summary>
        private TransColumnPropertiesData GetTransId(int position, string address)
        {
            TransColumnPropertiesData _bodyCols = new TransColumnPropertiesData()
            {
                ColumnName =  UnHoldEnum.TransId.ToString(),
                DataType = FDataTypes.FMDataGridTextbox.ToString(),
                Position = position,
                Address = address,
                Caption = "TransId",
                IsReadOnly = true,
                IsHidden = true,
            };
            return _bodyCols;

        }
        /// <summary>
        /// Currency-typed bill value keyed by NetValue; only the Vouchers grid uses it.
        /// </summary>
        private TransColumnPropertiesData GetBillValue(int position, string address)
        {
            TransColumnPropertiesData _bodyCols = new TransColumnPropertiesData()
            {
                ColumnName = UnHoldEnum.NetValue.ToString(),
                DataType = FDataTypes.FMCurrency.ToString(),
                Position = position,
                Address = address,
                Caption = "Bill Value",
                IsReadOnly = true,
            };
            return _bodyCols;

        }
        /// <summary>
        /// Read-only grid counterpart of GetCustomerName, with the same column name and the caption
        /// "Customer Name".
        /// </summary>
        private TransColumnPropertiesData GetCustName(int position, string address)
        {
            TransColumnPropertiesData _bodyCols = new TransColumnPropertiesData()
            {
                ColumnName = UnHoldEnum.Customer.ToString(),
                DataType = FDataTypes.FMDataGridTextbox.ToString(),
                Position = position,
                Address = address,
                Caption = "Customer Name",
                IsReadOnly = true,
            };
            return _bodyCols;

        }
        /// <summary>
        /// Used by the Tab3 header and by both grids. The two flags set IsRequired and IsReadOnly
        /// directly, and the column name is the text of UnHoldEnum.Transport.
        /// </summary>
        private TransColumnPropertiesData GetCustMobileNo(int position, string address, bool isRequred, bool isReadonly)
        {
            TransColumnPropertiesData _bodyCols = new TransColumnPropertiesData()
            {
                ColumnName = UnHoldEnum.Transport.ToString(),
                DataType = FDataTypes.FMDataGridTextbox.ToString(),
                Position = position,
                Address = address,
                Caption = "Mobile No",
                IsRequired = isRequred,
                IsReadOnly = isReadonly,
                DisableEnterKey = true
            };
            return _bodyCols;
        }

    }
}
