/*
 * Provides a dialog for defining a function column: a data combo listing "Header" followed by
 * distinct body names, plus condition and sub-condition combos that offer the same eight fixed
 * operations. The selections bind to a FunctionColumnData instance that callers reach through a
 * public field.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using ValdaVio.Helper;

namespace IxneTor
{
    /// <summary>
    /// Interaction logic for FunctionColumPropertyWindow.xaml
    /// </summary>
    public partial class FunctionColumPropertyWindow : UserControl
    {
        public PrintingCustomWindow cwin;
        public FunctionColumnData _functionColumnData;

        /// <summary>
        /// Replaced with a new list on every GetDataList call.
        /// </summary>
        List<string> dataList;
        public FunctionColumPropertyWindow(List<string> bodyNamesList)
        {
            InitializeComponent();

            cwin = new PrintingCustomWindow(this, "Ok", "Cancel", "Function Colum Property");
            cwin.Width = 200;
            cwin.Height = 380;

            _functionColumnData = new FunctionColumnData();
            spFunction.DataContext = _functionColumnData;
            // Must run after _functionColumnData is created, because GetDataList writes its Data
            // property.
            GetDataList(bodyNamesList);
            GetConditionList();
            GetSubConditionList();
        }
        /// <summary>
        /// Gets the data list.
        /// </summary>
        /// <param name="bodyNamesList">The body names list.</param>
        public void GetDataList(List<string> bodyNamesList)
        {
            // "Header" always comes first and repeated names are skipped, including a body named
            // "Header". Example: Lines, Lines, Totals gives Header, Lines, Totals. A null list
            // throws when Count is read.
            dataList = new List<string>();
            dataList.Add("Header");
            if (bodyNamesList.Count > 0)
            {
                for (int i = 0; i < bodyNamesList.Count; i++)
                {
                    if (!dataList.Contains(bodyNamesList[i]))
                    {
                        dataList.Add(bodyNamesList[i]);
                    }
                }
            }
            comboData.ItemsSource = dataList;
            // The first item is always "Header", so the index is always valid and Data starts as
            // Header.
            _functionColumnData.Data = dataList[0];
        }
        /// <summary>
        /// Gets the condition list.
        /// </summary>
        public void GetConditionList()
        {
            var conditionList = new List<string>();
            conditionList.Add("Contains");
            conditionList.Add("Equals");
            conditionList.Add("Not Equals");
            conditionList.Add("Doesn't Contains");
            conditionList.Add("Sum");
            conditionList.Add("Min");
            conditionList.Add("Max");
            conditionList.Add("Avg");
            comboCondition.ItemsSource = conditionList;
        }
        public void GetSubConditionList()
        {
            // Same entries as the condition list, but a separate instance, so each combo has its
            // own list.
            List<string> subConditionList = new List<string>();
            subConditionList.Add("Contains");
            subConditionList.Add("Equals");
            subConditionList.Add("Not Equals");
            subConditionList.Add("Doesn't Contains");
            subConditionList.Add("Sum");
            subConditionList.Add("Min");
            subConditionList.Add("Max");
            subConditionList.Add("Avg");
            comboSubCondition.ItemsSource = subConditionList;
        }
    }
}
