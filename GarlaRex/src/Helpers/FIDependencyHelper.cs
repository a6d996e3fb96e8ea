/*
 * Refreshes the choices of a dependent transaction column after a value is picked in another
 * column. The main overload fills the placeholders in the picked column's dependency query, runs
 * that query, and turns the rows into CommonMstData items. If items come back, they become the
 * items source of the dependent combo box, or of the supplied body editor for a grid column, and
 * the first item may be preselected before the cell is written back to the row. If nothing comes
 * back, a "Combo" cell is refilled from its master list group instead. The two thin overloads only
 * cast their editor to UIElement and forward to the main one.
 */
using GarlaRex.ControlFactory;
using GarlaRex.Rules;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelDesigner;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;

namespace GarlaRex.Helpers
{
    /// <summary>
    /// Has no fields, so every call works only on its arguments and a default instance is enough.
    /// </summary>
    public struct FIDependencyHelper
    {
        public void DependencyProcessForTransaction(TransColumnPropertiesData depColData, FTransDynamicData rowData, CommonMstData value, List<TransColumnPropertiesData> colsList, FTransDynamicData headerData, DevExpress.Xpf.Editors.ComboBoxEdit bodyComboBox)
        {
            DependencyProcessForTransaction(depColData, rowData, value, colsList, headerData, (UIElement)bodyComboBox);
        }
        public void DependencyProcessForTransactionComboBox(TransColumnPropertiesData depColData, FTransDynamicData rowData, CommonMstData value, List<TransColumnPropertiesData> colsList, FTransDynamicData headerData, System.Windows.Controls.ComboBox bodyComboBox)
        {
            DependencyProcessForTransaction(depColData, rowData, value, colsList, headerData, (UIElement)bodyComboBox);
        }
        public void DependencyProcessForTransaction(TransColumnPropertiesData depColData, FTransDynamicData rowData,CommonMstData value, List<TransColumnPropertiesData> colsList, FTransDynamicData headerData, UIElement bodyComboBox)
        {
            // All three of DependencyColumnName, DependenctyDependent and DependencyQuery must be
            // non-empty, otherwise the call does nothing.
            if (depColData.DependencyColumnName != null && !string.IsNullOrEmpty(depColData.DependencyColumnName) && depColData.DependenctyDependent != null && !string.IsNullOrEmpty(depColData.DependenctyDependent) && depColData.DependencyQuery != null && !string.IsNullOrEmpty(depColData.DependencyQuery))
            {
                // Never null, but empty when the query returns no row with a positive Id, which
                // sends control to the fallback branch below.
                var lcodeData = ReplaceAndExecuteQuery(depColData, rowData, value);
                if (lcodeData != null && lcodeData.Count() > 0)
                {
                    // The dependent cell is looked up in the row first and then in the header, so
                    // a dependency can target a header field.
                    var rowColumDataType = rowData.GetValue(depColData.DependencyColumnName);

                    if (rowColumDataType == null)
                        rowColumDataType = headerData.GetValue(depColData.DependencyColumnName);

                    if (rowColumDataType != null)
                    {
                        if (rowColumDataType.Element != null)
                        {
                            var isComboBox = rowColumDataType.Element as ComboBox;
                            if (isComboBox != null)
                            {
                                isComboBox.ItemsSource = lcodeData;


                                // Only a DependencyDonotFillTopOne of 0 preselects. For results
                                // (Id 5, "A") and (Id 9, "B"), TValue becomes the Id 5 item, and
                                // any other flag value keeps the current value.
                                if (depColData.DependencyDonotFillTopOne == 0)
                                    rowColumDataType.TValue = lcodeData[0];


                                // The cell is stored under the row's key even when it was found in
                                // the header data.
                                rowData.AssignKeyValue(depColData.DependencyColumnName, rowColumDataType);
                            }
                            else if (rowColumDataType.Element is GarlaRex.ControlFactory.FDataGridComboBoxColumn)
                            {
                                // A grid combo column gets no items itself. The items go to the
                                // editor passed in, and without one only the value is set.
                                if (bodyComboBox != null)
                                {

                                    // Only a WPF ComboBox or a DevExpress ComboBoxEdit receives
                                    // items. Any other UIElement still gets the value set below.
                                    if (bodyComboBox is System.Windows.Controls.ComboBox)
                                    {
                                        (bodyComboBox as System.Windows.Controls.ComboBox).ItemsSource = lcodeData;
                                    }
                                    else if (bodyComboBox is DevExpress.Xpf.Editors.ComboBoxEdit)
                                    {
                                        (bodyComboBox as DevExpress.Xpf.Editors.ComboBoxEdit).ItemsSource = lcodeData;
                                    }


                                    if (depColData.DependencyDonotFillTopOne == 0)
                                        rowColumDataType.TValue = lcodeData[0];

                                    rowData.AssignKeyValue(depColData.DependencyColumnName, rowColumDataType);
                                }
                                else
                                {
                                    if (depColData.DependencyDonotFillTopOne == 0)
                                        rowColumDataType.TValue = lcodeData[0];

                                    rowData.AssignKeyValue(depColData.DependencyColumnName, rowColumDataType);
                                }


                            }
                        }
                        else
                        {
                            // With no control attached there is nothing to fill, so only the value
                            // and the row entry change.
                            if (depColData.DependencyDonotFillTopOne == 0)
                                rowColumDataType.TValue = lcodeData[0];

                            rowData.AssignKeyValue(depColData.DependencyColumnName, rowColumDataType);
                        }
                    }
                }
                else //if no master data found then option is to fill it with master data as per the control collection
                {
                    // Same row-then-header lookup as in the branch above.
                    var rowColumDataType = rowData.GetValue(depColData.DependencyColumnName);

                    if (rowColumDataType == null)
                        rowColumDataType = headerData.GetValue(depColData.DependencyColumnName);


                    if (rowColumDataType != null)
                    {
                        //check whether combo box
                        if (rowColumDataType.DataType.Equals("Combo"))
                        {
                            // The first column definition whose ColumnName matches the dependent
                            // column supplies the settings for the master list.
                            var selectedColData = colsList.Where(x => x.ColumnName.Equals(depColData.DependencyColumnName)).ToList();
                            if (selectedColData != null && selectedColData.Count() > 0)
                            {
                                //fill as per the mst data with the condition group
                                GetMstListHelper mstHandler = new GetMstListHelper();
                                // The list is chosen by the cell's MstTypeGroup, and the two zero
                                // arguments are passed as they stand.
                                var list = mstHandler.GetComboBoxesList(rowColumDataType.MstTypeGroup, selectedColData[0], 0, 0);
                                if (list != null)
                                {
                                    if (rowColumDataType.Element!=null)
                                    {
                                        var isComboBox = rowColumDataType.Element as ComboBox;
                                        if (isComboBox != null)
                                        {
                                            // This branch only swaps the items source. TValue is
                                            // left unchanged, and only plain ComboBox elements are
                                            // refilled.
                                            isComboBox.ItemsSource = list;
                                            rowData.AssignKeyValue(depColData.DependencyColumnName, rowColumDataType);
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
        /// Placeholders in DependencyQuery are written as @@#Name@@#. Splitting "… where P =
        /// @@#State@@#" on the marker yields a segment "State", and because the wrapped form
        /// "@@#State@@#" occurs in the query, that segment is replaced.
        /// </summary>
        private List<CommonMstData> ReplaceAndExecuteQuery(TransColumnPropertiesData depColData, FTransDynamicData rowData, CommonMstData cmdvalue)
        {
            List<CommonMstData> lcollections = new List<CommonMstData>();

            string lquery = depColData.DependencyQuery;
            var lcols = Regex.Split(lquery, @"@@#");
            if (lcols != null && lcols.Count() > 0)
            {
                foreach (var item in lcols)
                {
                    if (lquery.Contains("@@#" + item + "@@#"))
                    {
                        string id = string.Empty;

                        // The column whose value just changed is replaced by the chosen item's Id,
                        // not by anything stored in the row.
                        if (item.Equals(depColData.ColumnName))
                            id = cmdvalue.Id.ToString();
                        else
                        {
                            // Other placeholders are read only from rowData, never from header
                            // data. A missing or null value leaves id empty, so the placeholder is
                            // removed.
                            var getvalue = rowData.GetValue(item);
                            if (getvalue != null && getvalue.TValue != null)
                            {
                                FV2DesignerHelper helper = new FV2DesignerHelper();
                                // The value is formatted by GetValueForFilling for its data type,
                                // and single quotes are doubled before the text is put into the
                                // query.
                                id = helper.GetValueForFilling(getvalue.DataType, getvalue.TValue).ToString().Replace("'", "''");

                            }
                        }

                        // Every occurrence of the placeholder is replaced, and the query is
                        // trimmed after each replacement.
                        lquery = lquery.Replace("@@#" + item + "@@#", id).Trim();
                    }
                }


                // The query runs whether or not any placeholder was found.
                var dt = new GetDataBaseResultHelper().GetDataTableByQuery(lquery);
                if (dt != null && dt.Rows.Count > 0)
                {
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        CommonMstData lcomm = new CommonMstData();
                        // Id and Name are read only when those columns exist. A result without an
                        // Id column leaves Id at its default and yields no items.
                        if (dt.Columns.Contains("Id"))
                            lcomm.Id = Convert.ToInt64(dt.Rows[i]["Id"]);

                        if (dt.Columns.Contains("Name"))
                            lcomm.Name = dt.Rows[i]["Name"].ToString();

                        // Rows whose Id is zero or negative are dropped.
                        if (lcomm.Id > 0)
                            lcollections.Add(lcomm);
                    }
                }
            }


            // Returns an empty list rather than null when nothing qualifies.
            return lcollections;
        }
    }
}
