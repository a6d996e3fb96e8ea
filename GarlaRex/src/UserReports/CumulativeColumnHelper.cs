/*
 * Adds computed columns to dynamic report rows. For each report column typed as Cumulative, it
 * loads a formula, a parameter list and sign-dependent prefixes and suffixes from the
 * LandevelCumulative table. It evaluates the formula against each row's dictionary and writes the
 * formatted text back into that row. The DontCumulative flag chooses between a per-row value and a
 * running total down the list, so row order matters. GetSummaryValues evaluates the same formula
 * over column totals instead.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace GarlaRex.UserReports
{
    public struct CumulativeColumnHelper
    {
        /// <summary>
        /// Columns are handled in the order they appear in reportColsList, and a column with no
        /// configuration row is skipped. Results go into each row's _MyDict under the column name.
        /// </summary>
        public void ReportCumulativeProcess(List<DynamicReportDataObject> bodyDataSource, List<LandevelReportColumnsData> reportColsList)
        {
            List<LandevelReportColumnsData> cumulateaddedcolslist = reportColsList.Where(x => x.DataType.Equals(LandevelDataTypes.Cumulative.ToString())).ToList();
            if (cumulateaddedcolslist != null && cumulateaddedcolslist.Count() > 0)
            {
                for (int j = 0; j < cumulateaddedcolslist.Count(); j++)
                {
                    
                    CumulativeColumnData ccData = GetCumulativeColData(cumulateaddedcolslist[j].ColumnName);
                    if (ccData != null)
                    {
                        // DontCumulative equal to 1 computes each row on its own; any other value
                        // produces a running total down the list.
                        if (ccData.DontCumulative == 1)
                        {
                            for (int i = 0; i < bodyDataSource.Count(); i++)
                            {
                                DontCumulateProcess(ccData, bodyDataSource[i]._MyDict);  
                            }
                        }
                        else
                        {
                            CumulativeProcess(ccData, bodyDataSource);
                        }
                    }
                }
            }
           
        }

        /// <summary>
        /// Computes one row's value and stores it as text with two decimals. An existing entry
        /// under the column name is kept, not overwritten. A result that does not parse as a
        /// decimal is shown as 0.00.
        /// </summary>
        private void DontCumulateProcess(CumulativeColumnData ccData, Dictionary<string, object> dict)
        {
            if (ccData.parameterArray != null && ccData.parameterArray.Count() > 0)
            {
                object outputValue = DontCumulativeFormulaCalculation(ccData.Formula, ccData.parameterArray, dict);
                if (outputValue != null)
                {
                    string output = string.Empty;
                    decimal outputValue1 = 0;
                    decimal.TryParse(outputValue.ToString(),out outputValue1);  
                    if (outputValue1 > 0)
                    {
                        output = ccData.PositivePrefix + outputValue1.ToString("0.00") + ccData.PositiveSuffix;
                    }
                    else if (outputValue1 < 0)
                    {
                        // Negative results lose their minus sign here and rely on the negative
                        // prefix and suffix to mark them, e.g. -12.5 becomes NegativePrefix +
                        // "12.50" + NegativeSuffix.
                        output = ccData.NegativePrefix + Math.Abs(outputValue1).ToString("0.00") + ccData.NegativeSuffix;
                    }
                    else
                    {
                        output = outputValue1.ToString("0.00");
                    }
                        if (!dict.ContainsKey(ccData.ColumnName))
                        dict.Add(ccData.ColumnName, output);
                }
            }
        }
        /// <summary>
        /// Keeps a running sum of the per-row results in list order. Example: results 5, -8 and 2
        /// give 5.00, -3.00 and -1.00. A row whose formula yields null gets no entry and adds
        /// nothing to the sum.
        /// </summary>
        private void CumulativeProcess(CumulativeColumnData ccData,List<DynamicReportDataObject> bodyDataSource)
        {
            if (ccData.parameterArray != null && ccData.parameterArray.Count() > 0)
            {
                decimal sumValue = 0;
                for (int i = 0; i < bodyDataSource.Count; i++)
                {
                    object outputValue = CumulativeFormulaCalculation(ccData.Formula, ccData.parameterArray,bodyDataSource[i]._MyDict);
                    if (outputValue != null)
                    {
                        string output = string.Empty;
                        decimal outputValue1 = 0;
                        decimal.TryParse(outputValue.ToString(), out outputValue1);
                        if (i == 0)
                            sumValue = outputValue1;
                        else
                            sumValue += outputValue1;
                        if (sumValue > 0)
                        {
                            output = ccData.PositivePrefix + sumValue.ToString("0.00") + ccData.PositiveSuffix;
                        }
                        else if (sumValue < 0)
                        {
                            // Only DontAbsolute equal to 1 keeps the minus sign, so -3 shows as
                            // NegativePrefix + "-3.00" + NegativeSuffix; otherwise "3.00" is used.
                            if (ccData.DontAbsolute == 1)
                                output = ccData.NegativePrefix + sumValue.ToString("0.00") + ccData.NegativeSuffix;
                            else
                                output = ccData.NegativePrefix + Math.Abs(sumValue).ToString("0.00") + ccData.NegativeSuffix;
                        }
                        else
                        {
                            output = sumValue.ToString("0.00");
                        }
                        // A row that already has the column keeps its value, yet its result still
                        // counts toward the running total.
                        if (!bodyDataSource[i]._MyDict.ContainsKey(ccData.ColumnName))
                            bodyDataSource[i]._MyDict.Add(ccData.ColumnName, output);
                    }
                }
            }
        }
        /// <summary>
        /// Splits the formula on + - * / ( ) and replaces each single-letter token with the row's
        /// value for the matching parameter column, then evaluates it with DataTable.Compute.
        /// Example: formula a-b, parameters Debit,Credit, values 100 and 40 give 100-40, which is
        /// 60. Any exception, such as a letter past the end of colParameters, returns null.
        /// </summary>
        private object CumulativeFormulaCalculation(string formula, string[] colParameters,Dictionary<string,object> dict)
        {
            try
            {
                char[] symbols = new char[6] { '+', '-', '*', '/', '(', ')' };
                string[] formulastrings = formula.Split(symbols);
                if (formulastrings != null && formulastrings.Count() > 0)
                {
                    for (int i = 0; i < formulastrings.Count(); i++)
                    {
                        // A token must be exactly one letter; a token with spaces around it maps
                        // to -1 and stays unchanged in the formula.
                        int colIndex = GetIndex(formulastrings[i].ToString());
                        if (colIndex>=0)
                        {
                            string columnName = colParameters[colIndex];
                            // When the row lacks the column, the letter stays in the expression
                            // that Compute receives.
                            if (dict.ContainsKey(columnName))
                            {
                                decimal columnValue = 0;
                                decimal.TryParse(dict[columnName].ToString(), out columnValue);
                                // String.Replace swaps every occurrence of the token text; the
                                // substituted plain numbers hold no token letters.
                                formula = formula.Replace(formulastrings[i], columnValue.ToString(System.Globalization.CultureInfo.InvariantCulture));
                            }
                        }
                    }
                    // The throwaway DataTable has no columns and the empty filter selects no rows,
                    // so the expression must be plain arithmetic by now.
                    return new DataTable().Compute(formula, "");
                }
            }
            catch (Exception)
            {
            }
            return null;
        }

        /// <summary>
        /// Reads the first configuration row for the column name, doubling any single quotes in the
        /// name inside the query text. Returns null when no row exists.
        /// </summary>
        public CumulativeColumnData GetCumulativeColData(string columnName)
        {
            string Query = " select * from dbo.LandevelCumulative where ColumnName= '" + (columnName ?? string.Empty).Replace("'", "''") + "'";
            DataTable dataTable = new GetDataBaseResultHelper().GetDataTableByQuery(Query);
            if (dataTable != null && dataTable.Rows.Count > 0)
            {
                CumulativeColumnData ccData = new CumulativeColumnData();
                ccData.ColumnName = columnName;
                ccData.Parameter = dataTable.Rows[0]["Parameter"].ToString();
                if(!string.IsNullOrEmpty(ccData.Parameter))
                {
                    // The position of each entry in this comma-separated list matches the formula
                    // letters a, b, c and so on.
                    ccData.parameterArray = ccData.Parameter.Split(',');
                    for (int i = 0; i < ccData.parameterArray.Count();i++)
                    {
                        // Entries of three or more characters lose their first three characters,
                        // e.g. "xyzAmount" becomes "Amount" and a three-character entry becomes
                        // empty; shorter entries are kept.
                        if (!string.IsNullOrEmpty(ccData.parameterArray[i]) && ccData.parameterArray[i].Length > 2)
                        {
                            ccData.parameterArray[i] = ccData.parameterArray[i].Remove(0, 3);
                        }
                    }
                }
                ccData.Formula = dataTable.Rows[0]["Formula"].ToString();
                ccData.NegativeSuffix = dataTable.Rows[0]["NegativeSuffix"].ToString();
                ccData.PositiveSuffix = dataTable.Rows[0]["PositiveSuffix"].ToString();
                ccData.NegativePrefix = dataTable.Rows[0]["NegativePrefix"].ToString();
                ccData.PositivePrefix = dataTable.Rows[0]["PositivePrefix"].ToString();
                // DontCumulative is converted with no DBNull check, so a null value there throws;
                // DontAbsolute keeps its default when null.
                ccData.DontCumulative = Convert.ToInt32(dataTable.Rows[0]["DontCumulative"]);
                if (dataTable.Rows[0]["DontAbsolute"] != null && dataTable.Rows[0]["DontAbsolute"] != DBNull.Value)
                    ccData.DontAbsolute = Convert.ToInt32(dataTable.Rows[0]["DontAbsolute"]);
                return ccData;
            }
            else return null;
        }

        /// <summary>
        /// Uses the same substitution and evaluation as CumulativeFormulaCalculation for the
        /// per-row mode, returning null on any exception.
        /// </summary>
        private object DontCumulativeFormulaCalculation(string formula, string[] colParameters,Dictionary<string,object> dict)
        {
            try
            {
                char[] symbols = new char[6] { '+', '-', '*', '/', '(', ')' };
                string[] formulastrings = formula.Split(symbols);
                if (formulastrings != null && formulastrings.Count() > 0)
                {
                    for (int i = 0; i < formulastrings.Count(); i++)
                    {
                        int colIndex = GetIndex(formulastrings[i].ToString());
                        if (colIndex >= 0)
                        {
                            string columnName = colParameters[colIndex];
                            if (dict.ContainsKey(columnName))
                            {
                                decimal columnValue = 0;
                                decimal.TryParse(dict[columnName].ToString(), out columnValue);
                                formula = formula.Replace(formulastrings[i], columnValue.ToString(System.Globalization.CultureInfo.InvariantCulture));
                            }
                        }
                    }
                    return new DataTable().Compute(formula, "");
                }
            }
            catch (Exception)
            {
            }
            return null;
        }
        /// <summary>
        /// Maps the letters a to j to positions 0 to 9 and anything else to -1, so a formula can
        /// use at most ten parameters.
        /// </summary>
        private int GetIndex(string parameter)
        {
            switch (parameter)
            {
                case "a":
                    return 0;
                case "b":
                    return 1;
                case "c":
                    return 2;
                case "d":
                    return 3;
                case "e":
                    return 4;
                case "f":
                    return 5;
                case "g":
                    return 6;
                case "h":
                    return 7;
                case "i":
                    return 8;
                case "j":
                    return 9;
                default:
                    return -1;
            }
        }

        /// <summary>
        /// Replaces each letter with that column's total across all rows, from
        /// GetDecimalResultOfMember, then evaluates once. Example: a+b with totals 10 and 5 becomes
        /// 10+5 and yields 15. An empty list leaves the letters unreplaced; any exception,
        /// including a null parameter list, returns null.
        /// </summary>
        internal object GetSummaryValues(CumulativeColumnData ccData, List<DynamicReportDataObject> list)
        {
            try
            {
                string Formula = ccData.Formula;
                char[] symbols = new char[6] { '+', '-', '*', '/', '(', ')' };
                string[] formulastrings = ccData.Formula.Split(symbols);
                if (formulastrings != null && formulastrings.Count() > 0)
                {
                    for (int i = 0; i < formulastrings.Count(); i++)
                    {
                        int colIndex = GetIndex(formulastrings[i].ToString());
                        if (colIndex >= 0)
                        {
                            string colName = ccData.parameterArray[colIndex];
                            if (list.Count > 0)
                            {
                                string result = list.Sum(x => x.GetDecimalResultOfMember(colName)).ToString();
                                Formula = Formula.Replace(formulastrings[i], result);
                            }
                        }
                    }
                    var value = new DataTable().Compute(Formula, "");
                    return value;
                }
            }
            catch (Exception)
            {
            }
            return null;
        }
    }
}
