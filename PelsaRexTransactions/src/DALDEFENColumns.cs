/*
 * Builds the column definitions for a transaction screen whose columns are keyed by DALDEFEN
 * names. Each struct here holds a single public colData field, a TransColumnPropertiesData that
 * its constructor fills from fixed settings plus the caller's position and address. Enum members
 * become strings through ToString, so column names, data types, table names and edit categories
 * are stored as the enum member names. Columns that set TableName and TableColumnName are mapped
 * to a header table column; columns without them carry no such mapping here. Only
 * DALDEFENIsFinance builds other structs, nesting their colData in its linked list, and nothing is
 * shared between instances.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using ZendaVan.BriroRen.Helpers;
using System;
using System.Collections.Generic;

namespace PelsaRex.Transactions
{
    /// <summary>
    /// A hidden boolean column mapped to the sales header's WOI column, with WOI also used as its
    /// grid name and tooltip.
    /// </summary>
    public struct DALDEFENWithoutInverntory
    {
        /// <summary>
        /// Only the two-argument constructor fills this field. Creating the struct with new
        /// DALDEFENWithoutInverntory() or default skips it and leaves colData null, and the same
        /// holds for every struct in this file.
        /// </summary>
        public TransColumnPropertiesData colData;

        public DALDEFENWithoutInverntory(int position, string address)
        {
            // Position and address are copied in unchecked, so a negative position or a null
            // address is stored as given, as in every constructor below.
            colData = new TransColumnPropertiesData()
            {
                ColumnName = DALDEFENColNames.WOI.ToString(),
                DataType = FDataTypes.Boolean.ToString(),
                TableName = DALDEFENTables.DALDEFENSalesHeader.ToString(),
                TableColumnName = DALDEFENTableColumns.WOI.ToString(),
                Position = position,
                Address = address,
                ToolTip = "WOI",
                IsHidden = true
            };
        }
    }

    /// <summary>
    /// The grid name comes from the shared FCols set, while the mapped table column is the sales
    /// header's CB column. The name used on screen and the name of the stored column therefore
    /// differ, and lookups must use whichever one their side expects.
    /// </summary>
    public struct DALDEFENCreditBill
    {
        public TransColumnPropertiesData colData;

        public DALDEFENCreditBill(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FCols.Transfer.ToString(),
                DataType = FDataTypes.Boolean.ToString(),
                TableName = DALDEFENTables.DALDEFENSalesHeader.ToString(),
                TableColumnName = DALDEFENTableColumns.CB.ToString(),
                Position = position,
                Address = address,
                ToolTip = "Credit Bill",
                IsHidden = true
            };
        }
    }

    /// <summary>
    /// Unlike the two hidden flags above, this boolean has no TableName or TableColumnName, so this
    /// code maps it to no header column.
    /// </summary>
    public struct DALDEFENDoNotAppendQty
    {
        public TransColumnPropertiesData colData;

        public DALDEFENDoNotAppendQty(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = DALDEFENColNames.DNAQWS.ToString(),
                DataType = FDataTypes.Boolean.ToString(),
                Position = position,
                Address = address,
                IsHidden = true,
                ToolTip = "DoNot Append Qty While Scanning"
            };
        }
    }

    /// <summary>
    /// The only one of the four tab-linked numeric columns left visible. DALDEFENBuyBack,
    /// DALDEFENExchange and DALDEFENBillsAdjustment set IsHidden.
    /// </summary>
    public struct DALDEFENPay
    {
        public TransColumnPropertiesData colData;

        /// <summary>
        /// OtherTabId connects the column to the Payments tab. DALDEFENBuyBack, DALDEFENExchange and
        /// DALDEFENBillsAdjustment follow the same pattern with their own tabs.
        /// </summary>
        public DALDEFENPay(int position, string address)
        {
            // Convert.ToInt32 on an enum yields its underlying integer, so OtherTabId holds the
            // number of the Payments member, not its name.
            colData = new TransColumnPropertiesData()
            {
                ColumnName = DALDEFENColNames.Pay.ToString(),
                DataType = FDataTypes.Numeric.ToString(),
                OtherTabId = Convert.ToInt32(FOtherTabs.Payments),
                Position = position,
                Address = address,
                ToolTip = "Payments"
            };
        }
    }

    /// <summary>
    /// Hidden numeric column linked to the BuyBack tab. Its value is not mapped to a table here,
    /// unlike EHABBAmt, which maps the buy back amount to the sales header.
    /// </summary>
    public struct DALDEFENBuyBack
    {
        public TransColumnPropertiesData colData;

        public DALDEFENBuyBack(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = DALDEFENColNames.BB.ToString(),
                DataType = FDataTypes.Numeric.ToString(),
                OtherTabId = Convert.ToInt32(FOtherTabs.BuyBack),
                Position = position,
                Address = address,
                ToolTip = "Buy Back",
                IsHidden = true
            };
        }
    }

    /// <summary>
    /// Hidden numeric column linked to the Exchange tab. DALDEFENExchangeAmount is the visible
    /// read-only amount that is mapped to the sales header.
    /// </summary>
    public struct DALDEFENExchange
    {
        public TransColumnPropertiesData colData;

        public DALDEFENExchange(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = DALDEFENColNames.Ex.ToString(),
                DataType = FDataTypes.Numeric.ToString(),
                OtherTabId = Convert.ToInt32(FOtherTabs.Exchange),
                Position = position,
                Address = address,
                ToolTip = "Exchange",
                IsHidden = true
            };
        }
    }

    /// <summary>
    /// Hidden numeric column linked to the BillsAdjustment tab, set up the same way as the exchange
    /// and buy back columns.
    /// </summary>
    public struct DALDEFENBillsAdjustment
    {
        public TransColumnPropertiesData colData;

        public DALDEFENBillsAdjustment(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = DALDEFENColNames.BA.ToString(),
                DataType = FDataTypes.Numeric.ToString(),
                OtherTabId = Convert.ToInt32(FOtherTabs.BillsAdjustment),
                Position = position,
                Address = address,
                ToolTip = "Bills Adjustment",
                IsHidden = true
            };
        }
    }

    /// <summary>
    /// Numeric column 80 wide with no caption, so its heading falls back to whatever the column
    /// name yields.
    /// </summary>
    public struct DALDEFENAdd
    {
        public TransColumnPropertiesData colData;

        /// <summary>
        /// Display only. The value can be shown but not typed, unlike DALDEFENInAdd and DALDEFENOutAdd, which
        /// share the caption but are editable.
        /// </summary>
        public DALDEFENAdd(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = DALDEFENColNames.Add.ToString(),
                DataType = FDataTypes.Numeric.ToString(),
                Position = position,
                Address = address,
                Width = 80,
                EditCatogery = EditCatogery.DisplayTextOnly.ToString()
            };
        }
    }

    /// <summary>
    /// Shares width 80, the Editable category and the caption "Add" with DALDEFENOutAdd. Only the
    /// name InAdd and the Enter key setting differ.
    /// </summary>
    public struct DALDEFENInAdd
    {
        public TransColumnPropertiesData colData;

        /// <summary>
        /// Enter is disabled on this cell, so pressing it here does not move focus the way it does
        /// on DALDEFENOutAdd.
        /// </summary>
        public DALDEFENInAdd(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = DALDEFENColNames.InAdd.ToString(),
                Caption = "Add",
                DataType = FDataTypes.Numeric.ToString(),
                Position = position,
                Address = address,
                Width = 80,
                EditCatogery = EditCatogery.Editable.ToString(),
                DisableEnterKey = true
            };
        }
    }

    /// <summary>
    /// Editable "Add" column that leaves DisableEnterKey unset, so Enter handling follows the
    /// default of TransColumnPropertiesData.
    /// </summary>
    public struct DALDEFENOutAdd
    {
        public TransColumnPropertiesData colData;

        public DALDEFENOutAdd(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = DALDEFENColNames.OutAdd.ToString(),
                Caption = "Add",
                DataType = FDataTypes.Numeric.ToString(),
                Position = position,
                Address = address,
                Width = 80,
                EditCatogery = EditCatogery.Editable.ToString()
            };
        }
    }

    /// <summary>
    /// The data type is the literal string "Label" and is not taken from FDataTypes. Any code that
    /// compares DataType against FDataTypes names will find no match for this column.
    /// </summary>
    public struct DALDEFENNoOfItems
    {
        public TransColumnPropertiesData colData;

        public DALDEFENNoOfItems(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = DALDEFENColNames.NoOfItems.ToString(),
                Caption = "No Of Items",
                DataType = "Label",
                Position = position,
                Address = address,
                Width = 200
            };
        }
    }

    /// <summary>
    /// Editable numeric column 50 wide named after the DALDEFEN member, with no caption.
    /// </summary>
    public struct EHAEHA
    {
        public TransColumnPropertiesData colData;

        public EHAEHA(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = DALDEFENColNames.DALDEFEN.ToString(),
                DataType = FDataTypes.Numeric.ToString(),
                Position = position,
                Address = address,
                Width = 50,
                EditCatogery = EditCatogery.Editable.ToString()
            };
        }
    }

    public struct EHADLEHA
    {
        public TransColumnPropertiesData colData;

        /// <summary>
        /// EHADLEHA, EHASREHA, DALDEFENInDALDEFEN and DALDEFENOutDALDEFEN all carry the caption "DALDEFEN". Only ColumnName
        /// tells them apart, so lookups must use the name and not the caption.
        /// </summary>
        public EHADLEHA(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = DALDEFENColNames.DLEHA.ToString(),
                DataType = FDataTypes.Numeric.ToString(),
                Caption = "DALDEFEN",
                Position = position,
                Address = address,
                EditCatogery = EditCatogery.Editable.ToString()
            };
        }
    }

    /// <summary>
    /// Matches EHADLEHA in every setting except ColumnName, which is the SREHA member.
    /// </summary>
    public struct EHASREHA
    {
        public TransColumnPropertiesData colData;

        public EHASREHA(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = DALDEFENColNames.SREHA.ToString(),
                DataType = FDataTypes.Numeric.ToString(),
                Caption = "DALDEFEN",
                Position = position,
                Address = address,
                EditCatogery = EditCatogery.Editable.ToString()
            };
        }
    }

    /// <summary>
    /// Matches EHADLEHA except that ColumnName is the InDALDEFEN member.
    /// </summary>
    public struct DALDEFENInDALDEFEN
    {
        public TransColumnPropertiesData colData;

        public DALDEFENInDALDEFEN(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = DALDEFENColNames.InDALDEFEN.ToString(),
                DataType = FDataTypes.Numeric.ToString(),
                Caption = "DALDEFEN",
                Position = position,
                Address = address,
                EditCatogery = EditCatogery.Editable.ToString()
            };
        }
    }

    /// <summary>
    /// Matches EHADLEHA except that ColumnName is the OutDALDEFEN member.
    /// </summary>
    public struct DALDEFENOutDALDEFEN
    {
        public TransColumnPropertiesData colData;

        public DALDEFENOutDALDEFEN(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = DALDEFENColNames.OutDALDEFEN.ToString(),
                DataType = FDataTypes.Numeric.ToString(),
                Caption = "DALDEFEN",
                Position = position,
                Address = address,
                EditCatogery = EditCatogery.Editable.ToString()
            };
        }
    }

    /// <summary>
    /// Required master-data picker for the LOCATION type group, mapped to the header's LocationId.
    /// Both constructors route through GetColData, so the settings exist in a single place.
    /// </summary>
    public struct DALDEFENLocation
    {
        public TransColumnPropertiesData colData;

        public DALDEFENLocation(int position, string address, bool isReadonly)
        {
            // The null is replaced at once by GetColData. It only satisfies the struct rule that
            // every field has a value before a method on this instance runs.
            colData = null;
            GetColData(position, address, isReadonly);
        }

        /// <summary>
        /// Passes false, so a location built with this overload is never read-only.
        /// </summary>
        public DALDEFENLocation(int position, string address)
        {
            colData = null;
            GetColData(position, address, false);
        }

        /// <summary>
        /// Assigns colData rather than returning it. Inside a struct constructor, this refers to
        /// the instance being built, so the assignment is what the constructor leaves behind.
        /// IsRequired stays true even when isReadonly is true, so a read-only location still counts
        /// as required.
        /// </summary>
        private void GetColData(int position, string address, bool isReadonly)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = DALDEFENColNames.LocationId.ToString(),
                Caption = "Location",
                DataType = FDataTypes.MstTypeData.ToString(),
                IsRequired = true,
                MstTypeGroup = new MstType { Id = Convert.ToInt64(MstTypeGroups.LOCATION) },
                TableName = DALDEFENTables.DALDEFENHeader.ToString(),
                TableColumnName = DALDEFENTableColumns.LocationId.ToString(),
                Position = position,
                Address = address,
                IsReadOnly = isReadonly,
                EditCatogery = EditCatogery.Editable.ToString()
            };
        }
    }

    /// <summary>
    /// Like DALDEFENLocation but for the BIN type group and the header's BinId column. It has a
    /// single constructor, so a storage bin is always editable and required.
    /// </summary>
    public struct DALDEFENStorageBin
    {
        public TransColumnPropertiesData colData;

        public DALDEFENStorageBin(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = DALDEFENColNames.BinId.ToString(),
                Caption = "Storage Bin",
                DataType = FDataTypes.MstTypeData.ToString(),
                IsRequired = true,
                MstTypeGroup = new MstType { Id = Convert.ToInt64(MstTypeGroups.BIN) },
                TableName = DALDEFENTables.DALDEFENHeader.ToString(),
                TableColumnName = DALDEFENTableColumns.BinId.ToString(),
                Position = position,
                Address = address,
                EditCatogery = EditCatogery.Editable.ToString()
            };
        }
    }

    /// <summary>
    /// Master-data picker for the PRICELIST type group, mapped to the header's PriceListId. It has
    /// the same two-overload shape as DALDEFENLocation, with the parameter order matching.
    /// </summary>
    public struct DALDEFENPriceList
    {
        public TransColumnPropertiesData colData;

        public DALDEFENPriceList(int position, string address)
        {
            // As in DALDEFENLocation, the field must be assigned before the instance method call is
            // allowed inside a struct constructor.
            colData = null;
            GetColData(position, address, false);
        }

        public DALDEFENPriceList(int position, string address, bool isReadOnly)
        {
            colData = null;
            GetColData(position, address, isReadOnly);
        }

        /// <summary>
        /// Unlike DALDEFENLocation, IsRequired is left unset and the edit category is Zero instead
        /// of Editable.
        /// </summary>
        private void GetColData(int position, string address, bool isReadOnly)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = DALDEFENColNames.PriceListId.ToString(),
                DataType = FDataTypes.MstTypeData.ToString(),
                Caption = "Price List",
                MstTypeGroup = new MstType { Id = Convert.ToInt64(MstTypeGroups.PRICELIST) },
                TableName = DALDEFENTables.DALDEFENHeader.ToString(),
                TableColumnName = DALDEFENTableColumns.PriceListId.ToString(),
                Position = position,
                Address = address,
                IsReadOnly = isReadOnly,
                EditCatogery = EditCatogery.Zero.ToString()
            };
        }

    }

    /// <summary>
    /// The only account column whose caption, required flag and type group are all chosen by the
    /// caller, so one struct can serve different account kinds. For example, new
    /// DALDEFENContraAccount(3, addr, true, "Bank A/C", 5) gives a required picker captioned "Bank
    /// A/C" over group 5.
    /// </summary>
    public struct DALDEFENContraAccount
    {
        public TransColumnPropertiesData colData;

        public DALDEFENContraAccount(int position, string address, bool isRequired,string caption,int typeId)
        {
            // typeId is an int and widens to the long Id without a check. Its value is not
            // compared against MstTypeGroups, so any number is accepted.
            colData = new TransColumnPropertiesData()
            {
                ColumnName = DALDEFENColNames.ContraAccId.ToString(),
                DataType = FDataTypes.MstGroupData.ToString(),
                Caption = caption,
                MstTypeGroup = new MstType { Id = typeId },
                TableName = DALDEFENTables.DALDEFENHeader.ToString(),
                TableColumnName = DALDEFENTableColumns.ContraAccId.ToString(),
                Position = position,
                Address = address,
                IsRequired = isRequired,
                EditCatogery = EditCatogery.Zero.ToString()
            };
        }
    }

    /// <summary>
    /// Account picker over the SALESACCOUNT group that sets both Id and Name of the group. It is
    /// the only account column here in the sales header that is not required.
    /// </summary>
    public struct DALDEFENExSalesAccount
    {
        public TransColumnPropertiesData colData;

        public DALDEFENExSalesAccount(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = DALDEFENColNames.ExchangeAccId.ToString(),
                DataType = FDataTypes.MstGroupData.ToString(),
                Caption = "Exchange A/C",
                MstTypeGroup = new MstType { Id = Convert.ToInt64(MstTypeGroups.SALESACCOUNT), Name = MstTypeGroups.SALESACCOUNT.ToString() },
                TableName = DALDEFENTables.DALDEFENSalesHeader.ToString(),
                TableColumnName = DALDEFENTableColumns.ExchangeAccId.ToString(),
                Position = position,
                Address = address,
                EditCatogery = EditCatogery.Zero.ToString()
            };
        }
    }

    /// <summary>
    /// Required cash account picker over the CASH group, mapped to the sales header's CashAccId. It
    /// pairs with the DALDEFENCash amount column.
    /// </summary>
    public struct DALDEFENCashAccount
    {
        public TransColumnPropertiesData colData;

        public DALDEFENCashAccount(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = DALDEFENColNames.CashAccId.ToString(),
                DataType = FDataTypes.MstGroupData.ToString(),
                Caption = "Cash A/C",
                MstTypeGroup = new MstType { Id = Convert.ToInt64(MstTypeGroups.CASH), Name = MstTypeGroups.SALESACCOUNT.ToString() },
                TableName = DALDEFENTables.DALDEFENSalesHeader.ToString(),
                TableColumnName = DALDEFENTableColumns.CashAccId.ToString(),
                Position = position,
                Address = address,
                IsRequired = true,
                EditCatogery = EditCatogery.Zero.ToString()
            };
        }
    }

    /// <summary>
    /// Required picker over the BANK group for the card account, mapped to CardAccId. It pairs with
    /// the DALDEFENCard amount.
    /// </summary>
    public struct DALDEFENCardAccount
    {
        public TransColumnPropertiesData colData;

        public DALDEFENCardAccount(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = DALDEFENColNames.CardAccId.ToString(),
                DataType = FDataTypes.MstGroupData.ToString(),
                Caption = "Card A/C",
                MstTypeGroup = new MstType { Id = Convert.ToInt64(MstTypeGroups.BANK), Name = MstTypeGroups.BANK.ToString() },
                TableName = DALDEFENTables.DALDEFENSalesHeader.ToString(),
                TableColumnName = DALDEFENTableColumns.CardAccId.ToString(),
                Position = position,
                Address = address,
                IsRequired = true,
                EditCatogery = EditCatogery.Zero.ToString()
            };
        }
    }

    /// <summary>
    /// Required picker over the same BANK group as the card account, mapped to UPIAccId. It pairs
    /// with the EHAUPI amount column.
    /// </summary>
    public struct EHAUPIAccount
    {
        public TransColumnPropertiesData colData;

        public EHAUPIAccount(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = DALDEFENColNames.UPIAccId.ToString(),
                DataType = FDataTypes.MstGroupData.ToString(),
                IsRequired = true,
                Caption = "UPI A/C",
                MstTypeGroup = new MstType { Id = Convert.ToInt64(MstTypeGroups.BANK), Name = MstTypeGroups.BANK.ToString() },
                TableName = DALDEFENTables.DALDEFENSalesHeader.ToString(),
                TableColumnName = DALDEFENTableColumns.UPIAccId.ToString(),
                Position = position,
                Address = address,
                EditCatogery = EditCatogery.Zero.ToString()
            };
        }
    }

    public struct DALDEFENBuyBackAccount
    {
        public TransColumnPropertiesData colData;

        /// <summary>
        /// Required and picked from the CASH group. BB stands for buy back, as the tooltip on
        /// DALDEFENBuyBack shows.
        /// </summary>
        public DALDEFENBuyBackAccount(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = DALDEFENColNames.BuyBackAccId.ToString(),
                DataType = FDataTypes.MstGroupData.ToString(),
                Caption = "BB A/C",
                MstTypeGroup = new MstType { Id = Convert.ToInt64(MstTypeGroups.CASH), Name = MstTypeGroups.CASH.ToString() },
                TableName = DALDEFENTables.DALDEFENSalesHeader.ToString(),
                TableColumnName = DALDEFENTableColumns.BuyBackAccId.ToString(),
                Position = position,
                Address = address,
                IsRequired = true,
                EditCatogery = EditCatogery.Zero.ToString()
            };
        }
    }

    /// <summary>
    /// Visible boolean, 230 wide, mapped to the sales header's IsFinance. It carries two dependent
    /// column definitions in LinkedColumnsList.
    /// </summary>
    public struct DALDEFENIsFinance
    {
        public TransColumnPropertiesData colData;

        public DALDEFENIsFinance(int position, string address)
        {
            // A new list is built on every construction, so two DALDEFENIsFinance instances never
            // share linked entries.
            var lst = new List<TransColumnPropertiesData>();
            // DALDEFENFinancier and DALDEFENAuthCode are both created hidden, so they stay out of view until
            // the screen acts on the linked list.
            lst.Add(new DALDEFENFinancier(position, address).colData);
            // Both linked columns receive the same position and address as the flag itself. Any
            // code that places linked columns must take that into account.
            lst.Add(new DALDEFENAuthCode(position, address).colData);
            // The list must be filled before this initializer runs, since LinkedColumnsList takes
            // the list as it stands.
            colData = new TransColumnPropertiesData()
            {
                ColumnName = DALDEFENColNames.IsFinance.ToString(),
                DataType = FDataTypes.Boolean.ToString(),
                Caption = "Is Finance",
                TableName = DALDEFENTables.DALDEFENSalesHeader.ToString(),
                TableColumnName = DALDEFENTableColumns.IsFinance.ToString(),
                Position = position,
                Address = address,
                Width = 230,
                LinkedColumnsList = lst
            };
        }
    }

    /// <summary>
    /// Hidden picker over the FINANCIER group, mapped to FinancierId. Its grid name is the shared
    /// FCols AcId member, not a DALDEFEN name.
    /// </summary>
    public struct DALDEFENFinancier
    {
        public TransColumnPropertiesData colData;

        public DALDEFENFinancier(int position,string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FCols.AcId.ToString(),
                DataType = FDataTypes.MstGroupData.ToString(),
                Caption = "Financier",
                TableName = DALDEFENTables.DALDEFENSalesHeader.ToString(),
                TableColumnName = DALDEFENTableColumns.FinancierId.ToString(),
                MstTypeGroup = new MstType { Id = Convert.ToInt64(MstTypeGroups.FINANCIER), Name = MstTypeGroups.FINANCIER.ToString() },
                Position = position,
                Address = address,
                IsHidden = true
            };
        }
    }

    /// <summary>
    /// Hidden free-text column mapped to the sales header's AuthCode. It is created with
    /// DALDEFENFinancier as a linked column of DALDEFENIsFinance.
    /// </summary>
    public struct DALDEFENAuthCode
    {
        public TransColumnPropertiesData colData;

        public DALDEFENAuthCode(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = DALDEFENColNames.AuthCode.ToString(),
                DataType = FDataTypes.String.ToString(),
                Caption = "Auth Code",
                TableName = DALDEFENTables.DALDEFENSalesHeader.ToString(),
                TableColumnName = DALDEFENTableColumns.AuthCode.ToString(),
                Position = position,
                Address = address,
                IsHidden = true
            };
        }
    }

    /// <summary>
    /// Required string column 90 wide captioned "Inv No". It has no table mapping here.
    /// </summary>
    public struct DALDEFENInvoiceNo
    {
        public TransColumnPropertiesData colData;

        public DALDEFENInvoiceNo(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = DALDEFENColNames.InvoiceNo.ToString(),
                Caption = "Inv No",
                DataType = FDataTypes.String.ToString(),
                Width = 90,
                IsRequired = true,
                Position = position,
                Address = address,
            };
        }
    }

    /// <summary>
    /// Numeric column 50 wide captioned "Fill", with no table mapping and no edit category set.
    /// </summary>
    public struct EHASRFill
    {
        public TransColumnPropertiesData colData;

        public EHASRFill(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = DALDEFENColNames.SRFill.ToString(),
                Caption = "Fill",
                DataType = FDataTypes.Numeric.ToString(),
                Width = 50,
                Position = position,
                Address = address,
            };
        }
    }

    /// <summary>
    /// Hidden, read-only string column mapped to TRANSID of the shared TRNHEAD table rather than a
    /// DALDEFEN table. It is the only column in this file that is mapped outside the DALDEFEN
    /// tables.
    /// </summary>
    public struct DALDEFENAgainstTransId
    {
        public TransColumnPropertiesData colData;

        public DALDEFENAgainstTransId(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = DALDEFENColNames.AgainstTransId.ToString(),
                DataType = FDataTypes.String.ToString(),
                TableName = FTables.TRNHEAD.ToString(),
                TableColumnName = FTableColumns.TRANSID.ToString(),
                Position = position,
                Address = address,
                IsHidden = true,
                IsReadOnly = true
            };
        }
    }

    /// <summary>
    /// Hidden string captioned "Against Inv No" whose grid name is the shared FCols EwayBill
    /// member. It has no table mapping.
    /// </summary>
    public struct DALDEFENAgainstInvNo
    {
        public TransColumnPropertiesData colData;

        public DALDEFENAgainstInvNo(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FCols.EwayBill.ToString(),
                DataType = FDataTypes.String.ToString(),
                Position = position,
                Address = address,
                IsHidden = true,
                Caption = "Against Inv No",
                ToolTip = "Against Invoice No"
            };
        }
    }

    /// <summary>
    /// Hidden, read-only Money column with no table mapping. It differs from DALDEFENPay, which is
    /// numeric, visible and opens the Payments tab.
    /// </summary>
    public struct DALDEFENPayments
    {
        public TransColumnPropertiesData colData;

        public DALDEFENPayments(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = DALDEFENColNames.Payments.ToString(),
                DataType = FDataTypes.Money.ToString(),
                Position = position,
                Address = address,
                Caption = "Payments",
                IsHidden = true,
                IsReadOnly = true
            };
        }
    }

    /// <summary>
    /// Visible, read-only Money column mapped to the sales header's Balance, so users see it but
    /// cannot type into it.
    /// </summary>
    public struct DALDEFENBalance
    {
        public TransColumnPropertiesData colData;

        public DALDEFENBalance(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = DALDEFENColNames.Balance.ToString(),
                Caption = "Balance",
                DataType = FDataTypes.Money.ToString(),
                TableName = DALDEFENTables.DALDEFENSalesHeader.ToString(),
                TableColumnName = DALDEFENTableColumns.Balance.ToString(),
                Position = position,
                Address = address,
                IsReadOnly = true
            };
        }
    }

    /// <summary>
    /// Quantity column 60 wide, both required and read-only. Its value can only come from code, not
    /// from typing.
    /// </summary>
    public struct EHAROQty
    {
        public TransColumnPropertiesData colData;

        public EHAROQty(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FCols.ROQty.ToString(),
                DataType = FDataTypes.Quantity.ToString(),
                Position = position,
                Address = address,
                IsRequired = true,
                IsReadOnly = true,
                Width = 60
            };
        }
    }
    /// <summary>
    /// Hidden, read-only column mapped to the sales header's CustomerId, while the name, mobile and
    /// other customer fields below carry no table mapping.
    /// </summary>
    public struct DALDEFENCustomerId
    {
        public TransColumnPropertiesData colData;

        public DALDEFENCustomerId(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = DALDEFENColNames.CustomerId.ToString(),
                DataType = FDataTypes.Currency.ToString(),
                Position = position,
                Address = address,
                IsReadOnly = true,
                IsHidden = true,
                TableName = DALDEFENTables.DALDEFENSalesHeader.ToString(),
                TableColumnName = DALDEFENTableColumns.CustomerId.ToString()
            };
        }
    }

    /// <summary>
    /// Visible read-only customer name with no table mapping.
    /// </summary>
    public struct DALDEFENCustName
    {
        public TransColumnPropertiesData colData;

        public DALDEFENCustName(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = DALDEFENColNames.CustName.ToString(),
                DataType = FDataTypes.String.ToString(),
                Caption = "Customer",
                Position = position,
                Address = address,
                IsReadOnly = true
            };
        }
    }
    /// <summary>
    /// Visible read-only mobile number, set up like DALDEFENCustName.
    /// </summary>
    public struct DALDEFENCustMobileNo
    {
        public TransColumnPropertiesData colData;

        public DALDEFENCustMobileNo(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = DALDEFENColNames.CustMobileNo.ToString(),
                DataType = FDataTypes.String.ToString(),
                Caption = "Mobile No",
                Position = position,
                Address = address,
                IsReadOnly = true
            };
        }
    }

    /// <summary>
    /// Hidden but not read-only, unlike the visible name and mobile columns. Email and the address
    /// and GSTN columns that follow share this setup.
    /// </summary>
    public struct DALDEFENCustEmail
    {
        public TransColumnPropertiesData colData;

        public DALDEFENCustEmail(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = DALDEFENColNames.CustEmail.ToString(),
                DataType = FDataTypes.String.ToString(),
                Caption = "Email",
                Position = position,
                Address = address,
                IsHidden = true
            };
        }
    }

    /// <summary>
    /// First of three hidden address lines that differ only in name and caption.
    /// </summary>
    public struct DALDEFENCustAddress1
    {
        public TransColumnPropertiesData colData;

        public DALDEFENCustAddress1(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = DALDEFENColNames.CustAddress1.ToString(),
                DataType = FDataTypes.String.ToString(),
                Caption = "Address1",
                Position = position,
                Address = address,
                IsHidden = true
            };
        }
    }

    /// <summary>
    /// Second hidden address line.
    /// </summary>
    public struct DALDEFENCustAddress2
    {
        public TransColumnPropertiesData colData;

        public DALDEFENCustAddress2(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = DALDEFENColNames.CustAddress2.ToString(),
                DataType = FDataTypes.String.ToString(),
                Caption = "Address2",
                Position = position,
                Address = address,
                IsHidden = true
            };
        }
    }

    /// <summary>
    /// Third hidden address line.
    /// </summary>
    public struct DALDEFENCustAddress3
    {
        public TransColumnPropertiesData colData;

        public DALDEFENCustAddress3(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = DALDEFENColNames.CustAddress3.ToString(),
                DataType = FDataTypes.String.ToString(),
                Caption = "Address3",
                Position = position,
                Address = address,
                IsHidden = true
            };
        }
    }

    /// <summary>
    /// Hidden GSTN string with no table mapping.
    /// </summary>
    public struct DALDEFENCustGSTN
    {
        public TransColumnPropertiesData colData;

        public DALDEFENCustGSTN(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = DALDEFENColNames.CustGSTN.ToString(),
                DataType = FDataTypes.String.ToString(),
                Caption = "GSTN",
                Position = position,
                Address = address,
                IsHidden = true
            };
        }
    }

    /// <summary>
    /// Bold, size 14 Money column for the cash amount, mapped to the sales header's CashAmt with
    /// edit category Zero. DALDEFENCard and EHAUPI use the same styling.
    /// </summary>
    public struct DALDEFENCash
    {
        public TransColumnPropertiesData colData;

        public DALDEFENCash(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = DALDEFENColNames.CashAmt.ToString(),
                DataType = FDataTypes.Money.ToString(),
                Position = position,
                Address = address,
                Caption = "Cash",
                FontWeight = "Bold",
                FontSize = 14,
                TableName = DALDEFENTables.DALDEFENSalesHeader.ToString(),
                TableColumnName = DALDEFENTableColumns.CashAmt.ToString(),
                EditCatogery = EditCatogery.Zero.ToString(),
            };
        }
    }

    /// <summary>
    /// Card amount, styled and mapped like DALDEFENCash but to CardAmt.
    /// </summary>
    public struct DALDEFENCard
    {
        public TransColumnPropertiesData colData;

        public DALDEFENCard(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = DALDEFENColNames.CardAmt.ToString(),
                DataType = FDataTypes.Money.ToString(),
                Position = position,
                Address = address,
                Caption = "Card",
                FontWeight = "Bold",
                FontSize = 14,
                TableName = DALDEFENTables.DALDEFENSalesHeader.ToString(),
                TableColumnName = DALDEFENTableColumns.CardAmt.ToString(),
                EditCatogery = EditCatogery.Zero.ToString(),
            };
        }
    }

    /// <summary>
    /// UPI amount, mapped to the sales header's UPI column, with the same bold size 14 style.
    /// </summary>
    public struct EHAUPI
    {
        public TransColumnPropertiesData colData;

        public EHAUPI(int position, string address)
        {
            // No caption is set, unlike DALDEFENCash and DALDEFENCard, so the display uses whatever default
            // the column name produces.
            colData = new TransColumnPropertiesData()
            {
                ColumnName = DALDEFENColNames.UPI.ToString(),
                DataType = FDataTypes.Money.ToString(),
                Position = position,
                Address = address,
                FontWeight = "Bold",
                FontSize = 14,
                TableName = DALDEFENTables.DALDEFENSalesHeader.ToString(),
                TableColumnName = DALDEFENTableColumns.UPI.ToString(),
                EditCatogery = EditCatogery.Zero.ToString(),
            };
        }
    }

    /// <summary>
    /// Visible read-only Money column mapped to ExchangeAmt. It is the visible counterpart of the
    /// hidden tab-linked DALDEFENExchange.
    /// </summary>
    public struct DALDEFENExchangeAmount
    {
        public TransColumnPropertiesData colData;

        public DALDEFENExchangeAmount(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = DALDEFENColNames.ExchangeAmt.ToString(),
                DataType = FDataTypes.Money.ToString(),
                Position = position,
                Address = address,
                Caption = "Exchange",
                IsReadOnly = true,
                TableName = DALDEFENTables.DALDEFENSalesHeader.ToString(),
                TableColumnName = DALDEFENTableColumns.ExchangeAmt.ToString(),
            };
        }
    }

    /// <summary>
    /// Hidden read-only buy back amount mapped to BuyBackAmt. Its data type is Decimal, not Money
    /// as with the cash, card and exchange amounts.
    /// </summary>
    public struct EHABBAmt
    {
        public TransColumnPropertiesData colData;

        public EHABBAmt(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = DALDEFENColNames.BuyBackAmt.ToString(),
                Caption = "BB Amt",
                IsHidden = true,
                DataType = FDataTypes.Decimal.ToString(),
                IsReadOnly = true,
                TableName = DALDEFENTables.DALDEFENSalesHeader.ToString(),
                TableColumnName = DALDEFENTableColumns.BuyBackAmt.ToString(),
                Position = position,
                Address = address
            };
        }
    }

    /// <summary>
    /// Hidden Money column captioned "Bill Disc Rate". It is not read-only, unlike
    /// DALDEFENBillDisc.
    /// </summary>
    public struct DALDEFENBillDiscRate
    {
        public TransColumnPropertiesData colData;

        public DALDEFENBillDiscRate(int position, string address)
        {
            // Holds the rate and is not stored on its own. DALDEFENBillDisc holds the resulting amount
            // and is saved to the sales header.
            colData = new TransColumnPropertiesData()
            {
                ColumnName = DALDEFENColNames.BillDiscRate.ToString(),
                DataType = FDataTypes.Money.ToString(),
                IsHidden = true,
                Caption = "Bill Disc Rate",
                Position = position,
                Address = address
            };
        }
    }

    /// <summary>
    /// Hidden and read-only, so its value comes from code and is mapped to the sales header's
    /// BillDisc column.
    /// </summary>
    public struct DALDEFENBillDisc
    {
        public TransColumnPropertiesData colData;

        public DALDEFENBillDisc(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = DALDEFENColNames.BillDisc.ToString(),
                DataType = FDataTypes.Money.ToString(),
                IsHidden = true,
                Caption = "Bill Disc",
                Position = position,
                Address = address,
                IsReadOnly = true,
                TableName = DALDEFENTables.DALDEFENSalesHeader.ToString(),
                TableColumnName = DALDEFENTableColumns.BillDisc.ToString(),
            };
        }
    }

    /// <summary>
    /// Hidden boolean with no table mapping, captioned "Apply Total Bill Disc".
    /// </summary>
    public struct DALDEFENApplyTotalBillDisc
    {
        public TransColumnPropertiesData colData;

        public DALDEFENApplyTotalBillDisc(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = DALDEFENColNames.ApplyTotalBillDisc.ToString(),
                DataType = FDataTypes.Boolean.ToString(),
                Caption = "Apply Total Bill Disc",
                Position = position,
                Address = address,
                IsHidden = true
            };
        }
    }
}
