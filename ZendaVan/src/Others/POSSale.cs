/*
 * Describes the standard layout of a point-of-sale sale screen as data: one header group,
 * "Details", and one body grid. Both are built from column property records. GetStandardColumns
 * adds six header columns and ten body columns. Each getter returns a record whose Position is the
 * list count just before it is added, so positions follow call order. ConfigFunctionality
 * separately returns one screen-level validation entry tied to the quantity column for sales. The
 * layout sets default voucher series "POSSale" and printer type "POS".
 */
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using ZendaVan.BriroRen.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZendaVan.Others
{
    public struct POSSale
    {
        public FTransFeaturesData GetStandardColumns()
        {
            var trans = new FTransFeaturesData();

            // The header group uses address H1, maximum height 200 and grid length 100, with zero
            // row and column definitions; every header column below carries the same address.
            var H1 = new HFD();
            H1.address = FTabs.H1.ToString();
            H1.MaxHeaderHeight = 200;
            H1.GridLength = 100;
            H1.GBName = "Details";
            H1.ColumnDefinitions = 0;
            H1.RowDefinitions = 0;

            // Header positions come out as 0 to 5 in this order: voucher series, voucher number,
            // date, ledger, customer name, cash register.
            trans.HeaderColsList.Add(GetVoucherSeries(trans.HeaderColsList.Count(), H1.address));
            trans.HeaderColsList.Add(GetVoucherNo(trans.HeaderColsList.Count(), H1.address));
            trans.HeaderColsList.Add(GetVoucherDate(trans.HeaderColsList.Count(), H1.address));
            trans.HeaderColsList.Add(GetLedger(trans.HeaderColsList.Count(), H1.address));
            trans.HeaderColsList.Add(GetCustomerName(trans.HeaderColsList.Count(), H1.address));
            trans.HeaderColsList.Add(GetCashRegister(trans.HeaderColsList.Count(), H1.address));
            trans.HfdList.Add(H1);

            #region #. Body
            #region #. Layout Panel
            // The body group uses address B1 with zero row and column definitions; each body
            // column gets this address.
            var B1 = new BFD();
            B1.address = FTabs.B1.ToString();
            B1.RowDefinitions = 0;
            B1.ColumnDefinitions = 0;
            #endregion

            #region #. BFD1 Columns
            // Body positions follow this call order, from 0 for the serial number up to 9 for
            // godown. The VAT percent and VAT value columns come before Amount, so Amount gets
            // position 8.
            trans.BodyColsList.Add(GetSNo(trans.BodyColsList.Count(), B1.address));

            trans.BodyColsList.Add(GetStockItemName(trans.BodyColsList.Count(), B1.address));
            trans.BodyColsList.Add(GetBatch(trans.BodyColsList.Count(), B1.address));
            trans.BodyColsList.Add(GetItemPrice(trans.BodyColsList.Count(), B1.address));
            trans.BodyColsList.Add(GetDiscountPer(trans.BodyColsList.Count(), B1.address));
            trans.BodyColsList.Add(GetDiscount(trans.BodyColsList.Count(), B1.address));
            trans.BodyColsList.Add(GetVAT(trans.BodyColsList.Count(), B1.address));
            trans.BodyColsList.Add(GetVATAmount(trans.BodyColsList.Count(), B1.address));
            trans.BodyColsList.Add(GetAmount(trans.BodyColsList.Count(), B1.address));
            trans.BodyColsList.Add(GetGodown(trans.BodyColsList.Count(), B1.address));

            #endregion
            trans.BfdList.Add(B1);

            #endregion

            // These two values are set after both groups are added, and the order does not affect
            // the columns.
            trans.DefaultVS = "POSSale";
            trans.PrinterType = "POS";
            return trans;
        }

        /// <summary>
        /// One field is reused for each entry built. Each call assigns a new object to it, so
        /// entries in lists returned earlier are not changed by later calls.
        /// </summary>
        ScreenLevelFunctionalityData _funcData;
        public List<ScreenLevelFunctionalityData> ConfigFunctionality()
        {
            List<ScreenLevelFunctionalityData> screenFuncList = new List<ScreenLevelFunctionalityData>();

            #region #. Set Screen Level Functionality
            #region #. Balance Qty
            // Validates the Quantity column, which is not among the body columns above but is
            // named in the batch column's ColumnList.
            _funcData = new ScreenLevelFunctionalityData();
            _funcData.EnumValue = FCols.Quantity.ToString();
            _funcData.RANK = 100;
            // A new unique id is generated on every call, so two calls give entries with different
            // ids.
            _funcData.UniqueId = TalleTor.Constants.UIConstants.GenerateUniqueId().ToString();
            _funcData.FunctionName = FusilFunctionEnums.MValidation.ToString();
            _funcData.FunctionType = GarlaRex.Helpers.ControlFunctionType.Validation.ToString();
            _funcData.ConnectTo = GarlaRex.Helpers.ConnectToEnum.Columns;
            _funcData.TransactionType = GarlaRex.Helpers.TransactionTypeEnum.Sales;
            screenFuncList.Add(_funcData);
            #endregion
            #endregion

            return screenFuncList;
        }

        TransColumnPropertiesData GetVoucherSeries(int position, string address)
        {
            // Voucher series is a required search combo typed with FDataTypes, while ledger, stock
            // and godown use FSDataType.SearchCombo.
            TransColumnPropertiesData iTC = new TransColumnPropertiesData()
            {
                ColumnName = FCols.VoucherSeries.ToString(),
                DataType = FDataTypes.SearchCombo.ToString(),
                Position = position,
                Address = address,
                IsRequired = true
            };

            return iTC;
        }

        TransColumnPropertiesData GetVoucherNo(int position, string address)
        {
            TransColumnPropertiesData iTC = new TransColumnPropertiesData()
            {
                ColumnName = FCols.VoucherNo.ToString(),
                DataType = FDataTypes.Decimal.ToString(),
                Position = position,
                Address = address,
                IsRequired = true
            };

            return iTC;
        }

        TransColumnPropertiesData GetVoucherDate(int position, string address)
        {
            // The date column is named by FCols.Date and is required.
            TransColumnPropertiesData iTC = new TransColumnPropertiesData()
            {
                ColumnName = FCols.Date.ToString(),
                DataType = FDataTypes.Date.ToString(),
                Position = position,
                Address = address,
                IsRequired = true
            };

            return iTC;
        }

        TransColumnPropertiesData GetLedger(int position, string address)
        {
            TransColumnPropertiesData iTC = new TransColumnPropertiesData()
            {
                ColumnName = FCols.Ledger.ToString(),
                DataType = FSDataType.SearchCombo.ToString(),
                Position = position,
                Address = address,
                IsRequired = true,
            };

            return iTC;
        }

        TransColumnPropertiesData GetCustomerName(int position, string address)
        {
            // Customer name is the only header column not marked required.
            TransColumnPropertiesData iTC = new TransColumnPropertiesData()
            {
                ColumnName = FCols.CustomerName.ToString(),
                DataType = FDataTypes.String.ToString(),
                Position = position,
                Address = address,
            };

            return iTC;
        }

        TransColumnPropertiesData GetCashRegister(int position, string address)
        {
            TransColumnPropertiesData iTC = new TransColumnPropertiesData()
            {
                ColumnName = FCols.CashRegister.ToString(),
                DataType = FDataTypes.String.ToString(),
                Position = position,
                Address = address,
                IsRequired = true
            };

            return iTC;
        }

        TransColumnPropertiesData GetSNo(int position, string address)
        {
            // The serial number column is an integer, 80 wide and read-only.
            TransColumnPropertiesData iTC = new TransColumnPropertiesData()
            {
                ColumnName = FCols.SNo.ToString(),
                DataType = FDataTypes.Int.ToString(),
                Position = position,
                Address = address,
                Width = 80,
                IsReadOnly = true
            };
            return iTC;
        }

        #region #. Stock Details
        TransColumnPropertiesData GetStockItemName(int position, string address)
        {
            // The stock item is a required search combo, so a row needs a chosen item.
            TransColumnPropertiesData iTC = new TransColumnPropertiesData()
            {
                ColumnName = FCols.Stock.ToString(),
                DataType = FSDataType.SearchCombo.ToString(),
                Position = position,
                Address = address,
                IsRequired = true,
            };
            return iTC;
        }

        TransColumnPropertiesData GetBatch(int position, string address)
        {
            // Batch is a read-only button column 40 wide. ActionType holds the numeric value of
            // StockActionType.Batch as text, not its name, and ColumnList names Quantity, ModelNo
            // and Godown.
            TransColumnPropertiesData iTC = new TransColumnPropertiesData()
            {
                ColumnName = FCols.BatchTransDetails.ToString(),
                DataType = FSDataType.SButton.ToString(),
                Position = position,
                Address = address,
                BtnName = "BatchBtn",
                Width = 40,
                IsReadOnly = true,
                ActionType = ((int)StockActionType.Batch).ToString(),
                ColumnList = new List<string>() { FCols.Quantity.ToString(), FCols.ModelNo.ToString(), FCols.Godown.ToString() }
            };
            return iTC;
        }

        TransColumnPropertiesData GetItemPrice(int position, string address)
        {
            // Item rate, both discounts, VAT percent, VAT value and amount are decimals without a
            // required flag; the rate and discounts are 80 wide, the rest 100.
            TransColumnPropertiesData iTC = new TransColumnPropertiesData()
            {
                ColumnName = FCols.ItemRate.ToString(),
                DataType = FDataTypes.Decimal.ToString(),
                Position = position,
                Address = address,
                Width = 80,
            };
            return iTC;
        }

        TransColumnPropertiesData GetDiscountPer(int position, string address)
        {
            TransColumnPropertiesData iTC = new TransColumnPropertiesData()
            {
                ColumnName = FCols.DiscountPer.ToString(),
                DataType = FDataTypes.Decimal.ToString(),
                Position = position,
                Address = address,
                Width = 80
            };
            return iTC;
        }

        TransColumnPropertiesData GetDiscount(int position, string address)
        {
            TransColumnPropertiesData iTC = new TransColumnPropertiesData()
            {
                ColumnName = FCols.Discount.ToString(),
                DataType = FDataTypes.Decimal.ToString(),
                Position = position,
                Address = address,
                Width = 80
            };
            return iTC;
        }

        TransColumnPropertiesData GetAmount(int position, string address)
        {
            TransColumnPropertiesData iTC = new TransColumnPropertiesData()
            {
                ColumnName = FCols.Amount.ToString(),
                DataType = FDataTypes.Decimal.ToString(),
                Position = position,
                Address = address,
                Width = 100,
            };
            return iTC;
        }

        TransColumnPropertiesData GetVAT(int position, string address)
        {
            TransColumnPropertiesData iTC = new TransColumnPropertiesData()
            {
                ColumnName = FCols.VATPer.ToString(),
                DataType = FDataTypes.Decimal.ToString(),
                Position = position,
                Address = address,
                Width = 100,
            };
            return iTC;
        }

        TransColumnPropertiesData GetVATAmount(int position, string address)
        {
            TransColumnPropertiesData iTC = new TransColumnPropertiesData()
            {
                ColumnName = FCols.VATValue.ToString(),
                DataType = FDataTypes.Decimal.ToString(),
                Position = position,
                Address = address,
                Width = 100,
            };
            return iTC;
        }

        TransColumnPropertiesData GetGodown(int position, string address)
        {
            // Godown is the last body column and is a required search combo.
            TransColumnPropertiesData iTC = new TransColumnPropertiesData()
            {
                ColumnName = FCols.Godown.ToString(),
                DataType = FSDataType.SearchCombo.ToString(),
                Position = position,
                Address = address,
                IsRequired = true,
            };
            return iTC;
        }
        #endregion
    }
}
