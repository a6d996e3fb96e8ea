/*
 * Helper routines for a transaction screen: they total body grid columns into a row, turn raw
 * header strings into typed header values and back into posting text, look up header and body
 * feature sets by address, and wrap a layout grid. HeaderFillingProcess and GetValueByType mirror
 * each other per column data type, so a value stored by one is read back by the other in posting
 * form; for example, a check box stored from "1" returns "1". Combo header values pass through
 * FillingOfHeaderCombo, which also sets the combo's items. The struct holds no fields, so every
 * call works only on its arguments.
 */
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using System;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using GarlaRex.ControlFactory;
using ZendaVan.BriroRen.Helpers;

namespace ZendaVan.BriroRen.TransHelper
{
    public struct OtherFunHelper
    {
        /// <summary>
        /// Runs CalculateSummaryValues for every body in order; when two bodies share a summary
        /// column name, the later body's total overwrites the earlier one in rowData.
        /// </summary>
        internal void CarryForwordTotals(TransBodyFeaturesData[] bfdList, TransDynamicData rowData)
        {
            if (bfdList.Count() > 0)
            {
                for (int m = 0; m < bfdList.Count(); m++) 
                {
                    CalculateSummaryValues(bfdList[m], rowData);
                }
            }
        }

        /// <summary>
        /// Writes into rowData, for each numeric body column, the sum of that column over every row
        /// in the body's data source; for example, Qty values 2, 3 and 5 store 10 under the Qty
        /// key.
        /// </summary>
        internal void CalculateSummaryValues(TransBodyFeaturesData bfd, TransDynamicData rowData)
        {
            if (bfd.bodyColsList.Count > 0)
            {
                // Amount, Qty, Rate and Decimal types are summed, plus any column whose type is
                // the literal text "Decimal".
                var summaryColsList = bfd.bodyColsList.Where(x => x.DataType.Equals(TransColTypes.Amount) || x.DataType.Equals(TransColTypes.Qty) || x.DataType.Equals(TransColTypes.Rate) || x.DataType.Equals(TransColTypes.Decimal)
                    || x.DataType.Equals("Decimal")).ToList();

                if (summaryColsList != null && summaryColsList.Count() > 0)
                {
                    for (int j = 0; j < summaryColsList.Count(); j++)
                    {
                        rowData.AssignKeyValue(summaryColsList[j].ColumnName, bfd.dgBody._bodyDataSource.Sum(x => x.GetDecimalResultOfMember(summaryColsList[j].ColumnName)));
                    }
                }
            }
        }

        internal void HeaderFillingProcess(TransColumnPropertiesData colData, string value, TransDynamicData headerData)
        {
            switch (colData.DataType)
            {
                // An unparseable date falls back to the current time rather than leaving the key
                // unset.
                case TransColTypes.Date:
                    DateTime d = DateTime.Now;
                    if (!DateTime.TryParse(value, out d))
                        d = DateTime.Now;

                    headerData.AssignKeyValue(colData.ColumnName, d);
                    break;

                case TransColTypes.String:
                    headerData.AssignKeyValue(colData.ColumnName, value);
                    break;

                // The value must be numeric text because it becomes the Id, and the name is looked
                // up from the same text; unlike Combo, the control's item list is not touched.
                case TransColTypes.ComboString:
                    CommonMstData cms = new CommonMstData();
                    cms.Id = Convert.ToInt64(value);
                    cms.Name = new GetMstListHelper().GetMstNameById(value);
                    headerData.AssignKeyValue(colData.ColumnName, cms);
                    break;

                // Parsing as decimal first lets text like "3.7" through; Convert.ToInt32 then
                // rounds to nearest with ties to even, so "3.7" gives 4 and "2.5" gives 2, while
                // unparseable text leaves 0.
                case TransColTypes.Int:
                    decimal dInt = 0;
                    decimal.TryParse(value, out dInt);

                    int i = Convert.ToInt32(dInt);

                    headerData.AssignKeyValue(colData.ColumnName, i);
                    break;

                // Unparseable numeric text is stored as 0.
                case TransColTypes.Decimal:
                case TransColTypes.Amount:
                case TransColTypes.Qty:
                case TransColTypes.Rate:
                    decimal dec = 0;
                    decimal.TryParse(value, out dec);

                    headerData.AssignKeyValue(colData.ColumnName, dec);
                    break;

                // Builds the same Id and name pair as ComboString but routes it through
                // FillingOfHeaderCombo, so the combo control's items are updated too.
                case TransColTypes.Combo:
                case TransColTypes.CustomCombo:
                    CommonMstData cm = new CommonMstData();
                    cm.Id = Convert.ToInt64(value);
                    cm.Name = new GetMstListHelper().GetMstNameById(value);

                    FillingOfHeaderCombo(
                        colData.Element, headerData, cm
                        , colData.ColumnName, colData.MstTypeGroup.Id
                        );
                    break;

                // Only the exact text "1" means checked; "true", "0" or anything else stores
                // false.
                case TransColTypes.CheckBox:
                    if (value.ToString().Equals("1"))
                        headerData.AssignKeyValue(colData.ColumnName, true);
                    else
                        headerData.AssignKeyValue(colData.ColumnName, false);
                    break;

            } //switch end
        }

        /// <summary>
        /// Stores data under columnName; when element is a ComboBox, its items are first replaced
        /// by a one-item list holding data so the box can show the chosen entry, and otherwise only
        /// the value is stored.
        /// </summary>
        internal void FillingOfHeaderCombo(object element, TransDynamicData headerData, 
            CommonMstData data, string columnName, long typeId)
        {
            if (element != null && element is ComboBox)
            {
                ComboBox cb = element as ComboBox;
                if (cb != null)
                {
                    System.Collections.Generic.List<CommonMstData> cms = new System.Collections.Generic.List<CommonMstData>();

                    switch (typeId)
                    {
                        // For type group 900 the combo keeps its existing items, and the stored
                        // value is whichever of them RoundoffTypeFilling matches by id.
                        case 900:
                            RoundoffTypeFilling(cb, data.Id, headerData, columnName);
                            break;
                        default:
                            cms.Add(data);
                            cb.ItemsSource = cms;
                            headerData.AssignKeyValue(columnName, data);
                            break;
                    }

                }
                else
                {
                    headerData.AssignKeyValue(columnName, data);
                }
            }
            else
            {
                headerData.AssignKeyValue(columnName, data);
            }
        }

        /// <summary>
        /// Looks up id among the combo's current items and stores the first match; when nothing
        /// matches or the box has no items, headerData is left unchanged.
        /// </summary>
        private void RoundoffTypeFilling(ComboBox cb, long id, TransDynamicData headerData, string columnName)
        {
            if (cb != null && cb.ItemsSource != null)
            {
                var cms = cb.ItemsSource as System.Collections.Generic.List<CommonMstData>;
                if (cms.Count() > 0)
                {
                    var sdata = cms.Where(x => x.Id.Equals(id)).ToList();
                    if (sdata != null && sdata.Count > 0)
                    {
                        headerData.AssignKeyValue(columnName, sdata[0]);
                    }
                }
            }
        }
        
        /// <summary>
        /// Turns a stored header value back into posting text: dates as yyyy-MM-dd, numbers through
        /// decimal ToString under the current culture (an Int column holding 4 gives "4"), combos
        /// as their Id and check boxes as "1" or "0"; unknown types give an empty string.
        /// </summary>
        public string GetValueByType(string dataType, string columnName, TransDynamicData headerData)
        {
            switch (dataType)
            {
                case TransColTypes.String:
                    return headerData.GetStringResultForPosting(columnName);

                case TransColTypes.Date:
                    return headerData.GetDateTimeResultOfMember(columnName).ToString("yyyy-MM-dd");

              
                case TransColTypes.Qty:
                case TransColTypes.Amount:
                case TransColTypes.Rate:
                case TransColTypes.Decimal:
                case TransColTypes.Int:
                    return headerData.GetDecimalResultOfMember(columnName).ToString();

                case TransColTypes.Combo:
                case TransColTypes.CustomCombo:
                case TransColTypes.ComboString:
                case TransColTypes.ImportString:
                    return headerData.GetCommonMstDataResultOfMember(columnName).Id.ToString();

                case TransColTypes.CheckBox:
                    return Convert.ToInt32(headerData.GetBoolResultOfMember(columnName)).ToString();
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Returns the first header feature set whose address matches, or a new instance built with
        /// 0 when none does, so callers never get null.
        /// </summary>
        public TransHeaderFeaturesData GetTransHeaderFeaturesData(string address, TransFeaturesData configData)
        {
            var l = configData.TransHeaderColsList.Where(x => x.address.Equals(address)).ToList();
            if (l != null && l.Count() > 0)
            {
                return l[0];
            }
            else return new TransHeaderFeaturesData(0);
        }

        /// <summary>
        /// Same lookup as GetTransHeaderFeaturesData, over the body feature sets.
        /// </summary>
        public TransBodyFeaturesData GetTransBodyFeaturesData(string address, TransFeaturesData configData)
        {
            var l = configData.TransBodyColsList.Where(x => x.address.Equals(address)).ToList();
            if (l != null && l.Count() > 0)
            {
                return l[0];
            }
            else return new TransBodyFeaturesData(0);
        }

        public TransColumnPropertiesData[] GetHeaderColumnsList(TransFeaturesData configData)
        {
            // Flattens the column lists of all header feature sets into one array, keeping list
            // order.
            return configData.TransHeaderColsList.SelectMany(x => x.headerColsList).ToArray();
        }
        
        /// <summary>
        /// Returns the Element of the first column whose name matches exactly, or null when
        /// colsList is null or has no match.
        /// </summary>
        public object GetControlByColumnName(TransColumnPropertiesData[] colsList, string columnName)
        {
            if (colsList != null)
            {
                var l = colsList.Where(y => y.ColumnName.Equals(columnName)).ToArray();
                if (l != null && l.Count() > 0)
                {
                    return l[0].Element;
                }
            }
            return null;
        }

        /// <summary>
        /// When DontRequiredDefaultRow is 1 every row counts; any other value subtracts one, so 5
        /// rows give 4 and an empty source gives -1.
        /// </summary>
        public int GetRowsCountOfBody(TransBodyFeaturesData bfd)
        {
            if (bfd.DontRequiredDefaultRow == 1)
                return bfd.dgBody._bodyDataSource.Count();
            else 
                return bfd.dgBody._bodyDataSource.Count() - 1;
        }
        
        /// <summary>
        /// Adds three rows to mainGrid and returns it as the only child of a new grid whose Tab
        /// navigation cycles back to the first control.
        /// </summary>
        public CustomGrid MainGridProcess(CustomGrid mainGrid)
        {
            CustomGrid finalMainGrid = new CustomGrid();
            KeyboardNavigation.SetTabNavigation(finalMainGrid, KeyboardNavigationMode.Cycle);


            // The indexes 0 to 2 below assume mainGrid had no rows before; calling this twice on
            // the same grid adds six rows and resets only the first three.
            mainGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            mainGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            mainGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());


            // Auto rows size to their content, so the 5 and 45 are not used as heights; the Star
            // row takes the remaining space.
            mainGrid.RowDefinitions[0].Height = new System.Windows.GridLength(5, System.Windows.GridUnitType.Auto);
            mainGrid.RowDefinitions[1].Height = new System.Windows.GridLength(45, System.Windows.GridUnitType.Auto);
            mainGrid.RowDefinitions[2].Height = new System.Windows.GridLength(50, System.Windows.GridUnitType.Star);
            
            finalMainGrid.Children.Add(mainGrid);

            return finalMainGrid;
        }
    }
}
