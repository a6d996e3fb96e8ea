/*
 * Form for pairing an inbound column with a function, with both combo boxes filled from
 * UserTransHelper lists. _headerData is the DataContext of the wpheader panel and holds the chosen
 * Column and Function that Validation checks. lvFunction mirrors treelist, the inbound-column
 * master list that ListViewData reloads, and btnFind_Click filters that same list by name. Saving
 * runs only after Validation passes; on an empty result string it adds the column to the list view
 * and resets the form through ClearProcess.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using ZendaVan.BriroRen.Helpers;
using GarlaRex.ControlFactory;
using TalleTor.Helpers;
using TalleTor.DataModel;

namespace ZendaVan.BriroRen.Tool.FTool
{
    public partial class LandevelInboundFunctionalityUC : UserControl
    {
        /// <summary>
        /// Bound header model; it is reset field by field and never replaced, so the wpheader
        /// bindings stay attached to it.
        /// </summary>
        LandevelInboundColumnData _headerData;

        /// <summary>
        /// Last list view item that was double-clicked.
        /// </summary>
        private ListViewItem editLvitem;
        UserTransHelper _th;

        /// <summary>
        /// Inbound columns offered in comboColumnName, loaded once in the constructor.
        /// </summary>
        private List<FToolMstData> inboundColsList;
        /// <summary>
        /// Backing list for lvFunction and for the search in btnFind_Click; ListViewData replaces
        /// it on every reload.
        /// </summary>
        List<FToolMstData> treelist;

        private List<FunctionData> funNamesList;

        public LandevelInboundFunctionalityUC()
        {
            InitializeComponent();
            _th = new UserTransHelper();
            _headerData = new LandevelInboundColumnData();

            // The InboundColumns type code is passed as an int; ListViewData and SavingProcess use
            // the same code, so all three read or write the same master list.
            inboundColsList = _th.GetFToolMstList(Convert.ToInt32(FToolMstTypes.InboundColumns));
            comboColumnName.ItemsSource = inboundColsList;
            treelist = new List<FToolMstData>();
            wpheader.DataContext = _headerData;
            ListViewData();
            funNamesList = _th.GetFunctionsList();
            comboFunction.ItemsSource = funNamesList;
            comboColumnName.Focus();
        }

        private void ListViewData()
        {
            // Clearing first keeps a reload from doubling the items.
            lvFunction.Items.Clear();
            treelist = new UserTransHelper().GetFToolMstList(Convert.ToInt32(FToolMstTypes.InboundColumns));
            foreach (var cd in treelist)
            {
                ListViewItem lvitem = new ListViewItem();
                // Each item carries its FToolMstData in Tag, so the double-click handler can read
                // the record behind it.
                lvitem.MouseDoubleClick += Lvitem_MouseDoubleClick;
                lvitem.Content = cd.Name;
                lvitem.Tag = cd;
                lvFunction.Items.Add(lvitem);
            }
        }

        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            // Nothing is sent to the database unless a column and a function are both chosen.
            if (Validation())
            {
                StringBuilder sbquery = new StringBuilder();
                var result = new GetDataBaseResultHelper().ExecuteQueryFromDB(sbquery.ToString());
                // An empty result string means success; any other result leaves the form as it is,
                // with no message.
                if (string.IsNullOrEmpty(result))
                {
                    new CustomMessageBox(TalleTor.LandevelEnums.MessageType.Information, "Inbound Functionality Saved Succesfully.").ShowDialog();

                    AddFunDataToTreeAfterSave();
                    ClearProcess();
                }
            }
        }

        private void SavingProcess()
        {
            StringBuilder queryStr = new StringBuilder();
            // Builds the master-table statement for the column id and name in _headerData under
            // the InboundColumns type.
            queryStr.Append(_th.PrepareLandevelToolMstQuery(_headerData.ColumnId, _headerData.ColumnName, Convert.ToInt32(FToolMstTypes.InboundColumns)));
            var result = new GetDataBaseResultHelper().ExecuteQueryFromDB(queryStr.ToString());
            if (string.IsNullOrEmpty(result))
            {
                new CustomMessageBox(TalleTor.LandevelEnums.MessageType.Information, "Inbound ColumnName Saved Successfully.").ShowDialog();
                ClearProcess();
            }
            else
            {
                // A non-empty result skips ClearProcess, so the entered values stay for the user
                // to correct.
                new CustomMessageBox(TalleTor.LandevelEnums.MessageType.Information, "Please Check Details.").ShowDialog();
            }
        }

        private void ClearProcess()
        {
            // Clear empties treelist and ListViewData then reloads it from the database; in this
            // order the list view and the search source stay in step.
            Clear();
            ListViewData();
            // Returns the form to add mode, with Update hidden and Save shown.
            btnUpdate.Visibility = Visibility.Hidden;
            btnSave.Visibility = Visibility.Visible;
        }

        private void Clear()
        {
            _headerData.ColumnId = 0;
            _headerData.Column = null;
            _headerData.Function = null;
            txtSearch.Clear();
            // treelist is emptied here, and callers reload it with ListViewData so the search
            // still has data.
            treelist.Clear();
            comboColumnName.Focus();
        }

        private bool Validation()
        {
            // The column is checked before the function, and focus moves to whichever combo
            // failed; a null selection or an Id of 0 or less fails.
            if (_headerData.Column != null && _headerData.Column.Id > 0)
            {
                if (_headerData.Function != null && _headerData.Function.FunctionId > 0)
                {
                    return true;
                }
                else
                {
                    new CustomMessageBox(TalleTor.LandevelEnums.MessageType.Information, "Please Select Function.").ShowDialog();
                    comboFunction.Focus();
                }
            }
            else
            {
                new CustomMessageBox(TalleTor.LandevelEnums.MessageType.Information, "Please Select Inbound ColumnName Name.").ShowDialog();
                comboColumnName.Focus();
            }
            return false;
        }

        private void btnUpdate_Click(object sender, RoutedEventArgs e)
        {
            if (Validation())
            {

            }
        }

        private void btnClear_Click(object sender, RoutedEventArgs e)
        {
            Clear();
            ListViewData();
            btnUpdate.Visibility = Visibility.Hidden;
            btnSave.Visibility = Visibility.Visible;
        }

        private void AddFunDataToTreeAfterSave()
        {
            ListViewItem lvitem = new ListViewItem();
            lvitem.MouseDoubleClick += Lvitem_MouseDoubleClick;
            lvitem.Content = _headerData.ColumnName;
            FToolMstData cdata = new FToolMstData();
            // Only Name and Id are copied from the chosen column, matching the records
            // ListViewData puts in Tag. Column is non-null here because btnSave_Click calls this
            // only after Validation.
            cdata.Name = _headerData.Column.Name;
            cdata.Id = _headerData.Column.Id;
            lvitem.Tag = cdata;
            treelist.Add(cdata);
            lvFunction.Items.Add(lvitem);
        }

        private void btnFind_Click(object sender, RoutedEventArgs e)
        {
            lvFunction.Items.Clear();

            // Matching ignores case and uses the whole search text as a substring, so "amt" finds
            // "TotalAMT"; an empty box lists every entry of treelist.
            var filteredList = treelist.Where(x => x.Name.ToLower().Contains(txtSearch.Text.ToLower())).ToList();

            if (filteredList != null && filteredList.Count > 0)
            {
                foreach (var cd in filteredList)
                {
                    ListViewItem lvitem = new ListViewItem();
                    lvitem.Content = cd.Name;
                    lvitem.MouseDoubleClick += Lvitem_MouseDoubleClick;
                    lvitem.Tag = cd;
                    lvFunction.Items.Add(lvitem);
                }
            }
        }

        public void GetFunctionId(int columnId)
        {
        }

        private void Lvitem_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Only items built with an FToolMstData Tag and an Id above 0 pass the checks below.
            editLvitem = sender as ListViewItem;
            if (editLvitem != null && editLvitem.Tag != null)
            {
                var tmpData = editLvitem.Tag as FToolMstData;
                if (tmpData != null)
                {
                    if (tmpData.Id > 0)
                    {
                    }
                }
            }
        }

        private void comboFunction_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }

        private void comboColumnName_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_headerData.Column != null)
            {
            }
        }
    }
}
