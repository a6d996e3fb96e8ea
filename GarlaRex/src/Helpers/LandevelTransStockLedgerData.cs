/*
 * Stock ledger data in two forms: one struct holds a row's numeric values, and the other holds the
 * string names of the columns and tabs those values are read from.
 */
using DevExpress.Data.Filtering;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Rules;

namespace GarlaRex.Helpers
{
    /// <summary>
    /// Numeric values for one stock ledger row, with ids, row numbers and input/output quantities.
    /// </summary>
    public struct FStockLedgerColumns
    {
        public long TransId;
        public long BarcodeId;
        public int RNo;
        public int PRNo;
        public int CRNo;
        public int TabId;
        public decimal InputQty;
        public decimal OutputQty;
        /// <summary>
        /// The argument is unused. Every field is set to zero, the same as
        /// default(FStockLedgerColumns).
        /// </summary>
        public FStockLedgerColumns(object o)
        {
            TransId = 0;
            RNo = 0;
            PRNo = 0;
            CRNo = 0;
            BarcodeId = 0;
            InputQty = 0;
            OutputQty = 0;
            TabId = 0;
        }
    }

    /// <summary>
    /// The configuration counterpart of FStockLedgerColumns, holding names for each value's column
    /// and tab plus an optional condition name, operator and value.
    /// </summary>
    public struct FTransStockLedgerData
    {

        public string TransBarcodeType;
        public string Key;
        public string BarcodeId;
        public string BarcodeIdTabName;
        public string BinId;
        public string BinIdTabName;
        public string RNo;
        public string PRNo;
        public string CRNo;
        public string TabId;
        public string InputQty;
        public string InputQtyTabName;
        public string OutputQty;
        public string OutputQtyTabName;
        public string BarcodeList;
        public string BarcodeListTabName;
        public string ConditionName;
        public string Condition;
        public string ConditionValue;
        /// <summary>
        /// Sets every field to empty. A default instance leaves them null, so code that reads these
        /// without checking needs this constructor.
        /// </summary>
        public FTransStockLedgerData(int a)
        {
            TransBarcodeType = Key = BarcodeId = BarcodeIdTabName = BinId = BinIdTabName = RNo = PRNo = CRNo = TabId = InputQty = InputQtyTabName = OutputQty = OutputQtyTabName = BarcodeList = BarcodeListTabName = ConditionName = Condition = ConditionValue = string.Empty;
        }
    }

}
