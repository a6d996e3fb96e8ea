/*
 * When a column's value changes, this refills the list of the column that depends on it. The
 * public entry points all pass into the UIElement overload. That overload runs the column's
 * dependency query through ReplaceAndExecuteQuery, binds the Id/Name results to the dependent
 * column's combo box and can select the first result. If the query returns nothing, a Combo-typed
 * dependent column gets its master list back from GetMstListHelper. The struct holds no state, so
 * every call stands on its own.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;

namespace GarlaRex.FIMasters
{
    public struct FIMstDependencyHelper
    {
        /// <summary>
        /// Passes a DevExpress ComboBoxEdit on as a UIElement, so the shared overload picks how to
        /// set ItemsSource from the runtime type.
        /// </summary>
        public void DependencyProcessForTransaction(FMstColumnPropertiesData depColData, GarlaRex.FIMasters.FMstDynamicData rowData, CommonMstData value,
                        List<FMstColumnPropertiesData> colsList, GarlaRex.FIMasters.FMstDynamicData headerData, DevExpress.Xpf.Editors.ComboBoxEdit bodyComboBox)
        {
            DependencyProcessForTransaction(depColData, rowData, value, colsList, headerData,bodyComboBox as System.Windows.UIElement);
        }

        /// <summary>
        /// Does the same for a WPF ComboBox, passing it on as a UIElement.
        /// </summary>
        public void DependencyProcessForTransactionComboBox(FMstColumnPropertiesData depColData, GarlaRex.FIMasters.FMstDynamicData rowData, CommonMstData value,
                        List<FMstColumnPropertiesData> colsList, GarlaRex.FIMasters.FMstDynamicData headerData, ComboBox bodyComboBox)
        {
            DependencyProcessForTransaction(depColData, rowData, value, colsList, headerData, bodyComboBox as System.Windows.UIElement);
        }

        public void DependencyProcessForTransaction(FMstColumnPropertiesData depColData, GarlaRex.FIMasters.FMstDynamicData rowData, CommonMstData value,
            List<FMstColumnPropertiesData> colsList, GarlaRex.FIMasters.FMstDynamicData headerData,System.Windows.UIElement bodyComboBox)
        {
            // Work is done only when the dependent column name, DependenctyDependent and
            // DependencyQuery are all non-empty; otherwise the call changes nothing.
            if (depColData.DependencyColumnName != null && !string.IsNullOrEmpty(depColData.DependencyColumnName) && depColData.DependenctyDependent != null
                && !string.IsNullOrEmpty(depColData.DependenctyDependent) && depColData.DependencyQuery != null && !string.IsNullOrEmpty(depColData.DependencyQuery))
            {
                List<CommonMstData> resultMstList = ReplaceAndExecuteQuery(depColData, rowData, value);
                // The query result is never null, so an empty list is the case that leads to the
                // fallback branch.
                if (resultMstList != null && resultMstList.Count() > 0)
                {
                    // The dependent value is looked up in the row first and then in the header, so
                    // a detail-row change can drive a header field. If neither has it, nothing
                    // happens.
                    var val =  rowData.GetValue(depColData.DependencyColumnName);

                    if (val == null)
                        val = headerData.GetValue(depColData.DependencyColumnName);

                    if (val != null)
                    {
                        if (val.Element != null)
                        {
                            // A plain ComboBox element receives the query results directly as its
                            // items.
                            var element = (val.Element as System.Windows.Controls.ComboBox);
                            if (element != null)
                            {
                                element.ItemsSource = resultMstList;
                                // A DependencyDonotFillTopOne of 0 selects the first result; any
                                // other value keeps the current TValue even if it is no longer in
                                // the list.
                                if (depColData.DependencyDonotFillTopOne == 0)
                                    val.TValue = resultMstList[0];
                                // Stores the updated value object back under the dependent column
                                // name so the row reflects the new selection.
                                rowData.AssignKeyValue(depColData.DependencyColumnName, val);
                            }
                            else if (val.Element is GarlaRex.ControlFactory.FDataGridComboBoxColumn)
                            {
                                // For a grid combo column, the list goes to the editor passed in
                                // as bodyComboBox. With no editor, only the value is updated.
                                if (bodyComboBox != null)
                                {
                                    if(bodyComboBox is ComboBox)
                                        (bodyComboBox as ComboBox).ItemsSource = resultMstList;
                                    else if(bodyComboBox is DevExpress.Xpf.Editors.ComboBoxEdit)
                                        (bodyComboBox as DevExpress.Xpf.Editors.ComboBoxEdit).ItemsSource = resultMstList;
                                    if (depColData.DependencyDonotFillTopOne == 0)
                                        val.TValue = resultMstList[0];
                                    rowData.AssignKeyValue(depColData.DependencyColumnName, val);
                                }
                                else
                                {
                                    if (depColData.DependencyDonotFillTopOne == 0)
                                        val.TValue = resultMstList[0];
                                    rowData.AssignKeyValue(depColData.DependencyColumnName, val);
                                }
                            }
                        }
                        else
                        {
                            // With no UI element attached, only the stored value can change.
                            if (depColData.DependencyDonotFillTopOne == 0)
                                val.TValue = resultMstList[0];
                            rowData.AssignKeyValue(depColData.DependencyColumnName, val);
                        }
                    }
                }
                else
                {
                    // With no results, the dependent combo is not left empty. Instead it is
                    // reloaded below with its full master list.
                    var val = rowData.GetValue(depColData.DependencyColumnName);

                    if (val == null)
                        val = headerData.GetValue(depColData.DependencyColumnName);

                    if (val != null)
                    {
                        if (val.DataType.Equals("Combo"))
                        {
                            List<FMstColumnPropertiesData> depDependency = colsList.Where(x => x.ColumnName.Equals(depColData.DependencyColumnName)).ToList();
                            if (depDependency != null && depDependency.Count() > 0)
                            {
                                // The first column definition matching the dependent name supplies
                                // the settings for loading the list for val.MstTypeGroup. In this
                                // branch only a plain ComboBox gets the list, and TValue is left
                                // as it is.
                                var mstList = new GetMstListHelper().GetComboBoxesList((long)val.MstTypeGroup, depDependency[0], 0L, 0L);
                                if (mstList != null)
                                {
                                    if (val.Element != null)
                                    {
                                        var element123 = (val.Element as System.Windows.Controls.ComboBox);
                                        if (element123 != null)
                                        {
                                            element123.ItemsSource = mstList;
                                            rowData.AssignKeyValue(depColData.DependencyColumnName, val);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fills @@#Name@@# placeholders in DependencyQuery and runs the query. For example, "...
        /// where CountryId=@@#Country@@# and Code='@@#Code@@#'" split on "@@#" yields the pieces
        /// "Country" and "Code" among the SQL fragments. If Country is this column and the chosen
        /// item's Id is 5, that becomes "CountryId=5". A row value O'Hara for Code becomes
        /// 'O''Hara'.
        /// </summary>
        private List<CommonMstData> ReplaceAndExecuteQuery(FMstColumnPropertiesData depColData, GarlaRex.FIMasters.FMstDynamicData rowData, CommonMstData cmdvalue)
        {
            List<CommonMstData> commonList = new List<CommonMstData>();

            string query = depColData.DependencyQuery;
            string[] words = System.Text.RegularExpressions.Regex.Split(query, @"@@#");
            if (words != null && words.Count() > 0)
            {
                foreach (string word in words)
                {
                    // The split pieces also include SQL text between markers, so only pieces that
                    // appear wrapped in markers are replaced.
                    if (query.Contains("@@#" + word + "@@#"))
                    {
                        string replaceValue = string.Empty;
                        // The column being changed takes the selected item's Id. Any other name is
                        // read from the row, and a missing or null value leaves an empty string.
                        if (word.Equals(depColData.ColumnName))
                            replaceValue = cmdvalue.Id.ToString();
                        else
                        {
                            var valueObj = rowData.GetValue(word);
                            if (valueObj != null && valueObj.TValue != null)
                            {
                                replaceValue = new FV2DesignerHelper().GetValueForFilling(valueObj.DataType, valueObj.TValue).ToString().Replace("'", "''");
                            }

                        }
                        // Replace covers every occurrence of the placeholder, and the query is
                        // trimmed after each step.
                        query = query.Replace("@@#" + word + "@@#", replaceValue).Trim();
                    }
                }

                var dt = new GetDataBaseResultHelper().GetDataTableByQuery(query);
                if (dt != null && dt.Rows.Count > 0)
                {
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        CommonMstData cmdData = new CommonMstData();
                        // The Id and Name result columns are each optional; only rows whose Id
                        // ends up greater than zero are kept.
                        if (dt.Columns.Contains("Id"))
                            cmdData.Id = System.Convert.ToInt64(dt.Rows[i]["Id"]);
                        if (dt.Columns.Contains("Name"))
                            cmdData.Name = dt.Rows[i]["Name"].ToString();
                        if (cmdData.Id > 0)
                            commonList.Add(cmdData);
                    }
                }
            }
            // Returns an empty list, never null, when the query yields no usable rows.
            return commonList;
        }
    }
}
