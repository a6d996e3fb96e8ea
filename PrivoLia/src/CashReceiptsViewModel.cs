using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia
{
    /// <summary>
    /// The cash receipt: header, lines, the summary of the lines and the formula columns'
    /// definitions (FormulaData elements with ColumnName and ColumnType) that the lines evaluate.
    /// CustomerGroupList starts empty and is filled by the screen.
    /// </summary>
    public class CashReceiptsViewModel
    {
        public CashReceiptsHeaderData _headerData;
        public ObservableCollection<CashReceiptsBodyData> _bodyDataSource;
        public CashReceiptsSummaryData _summaryData;
        public XElement formulaXele;
        public List<MstType> CustomerGroupList = new List<MstType>();
        public int _menuItemId;

        public CashReceiptsViewModel(int menuItemId)
        {
            _menuItemId = menuItemId;
            _headerData = new CashReceiptsHeaderData(this);
            _bodyDataSource = new ObservableCollection<CashReceiptsBodyData>();
            _summaryData = new CashReceiptsSummaryData();
        }

        /// <summary>
        /// Evaluates each formula column of a line, in the order of the definitions; an Amount
        /// column whose result is not a number gets 0.
        /// </summary>
        public void FormulaCalculation(CashReceiptsBodyData data)
        {
            if (formulaXele == null)
                return;
            foreach (XElement item in formulaXele.Elements("FormulaData"))
            {
                string colName = item.Attribute("ColumnName").Value;
                string value = new VoucherDataHelper().AssignFormulaValuesForTransactions(item, data, colName);
                decimal result;
                if (!decimal.TryParse(value, out result))
                    result = decimal.Zero;
                if (colName.Equals("Formula1")) data.Formula1 = result;
                else if (colName.Equals("Formula2")) data.Formula2 = result;
                else if (colName.Equals("Formula3")) data.Formula3 = result;
            }
        }

        /// <summary>
        /// Totals the lines into the summary; the bill value is the net total plus the roundoff.
        /// </summary>
        public void UpdateFooterData()
        {
            _summaryData.Amount = _bodyDataSource.Sum(x => x.Amount);
            _summaryData.AmountInCC = _bodyDataSource.Sum(x => x.AmountInCC);
            _summaryData.Disc = _bodyDataSource.Sum(x => x.Disc);
            _summaryData.AssVal = _bodyDataSource.Sum(x => x.AssVal);
            _summaryData.VAT = _bodyDataSource.Sum(x => x.VAT);
            _summaryData.CST = _bodyDataSource.Sum(x => x.CST);
            _summaryData.ST = _bodyDataSource.Sum(x => x.ST);
            _summaryData.Cess = _bodyDataSource.Sum(x => x.Cess);
            _summaryData.Net = _bodyDataSource.Sum(x => x.Net);
            _summaryData.RowCount = _bodyDataSource.Count(x => x.Amount != decimal.Zero);
            _summaryData.BillValue = _summaryData.Net + _summaryData.Roundoff;
        }
    }
}
