/*
 * Handles product and master combo-box filtering as the user types or presses Backspace, loads
 * vehicle records from a stored procedure's XML result, colours a text box by comparing two
 * values, applies DevExpress grid row and cell styles from a XAML resource dictionary, deletes BRS
 * transaction details and appends lines to a log file. Many of the public methods only adapt their
 * arguments: they wrap a single MstTypeId into a one-element int list, unwrap a branch record to
 * its Id, or split a comma-separated group id string, and then forward to another overload that
 * does the work. Database access goes through the dch and lh fields, and LoginUserOptions flags
 * choose between paths: branch-wise or plain filtering, contains or prefix matching, and whether
 * BRS details are removed. The typing handlers change the caller's ProductList and the combo box's
 * ItemsSource, Text, selection and caret, and mark the event handled so that the control does not
 * apply the key a second time.
 */
using DevExpress.Xpf.Grid;
using GarlaRex.ControlFactory;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Xml.Linq;

namespace GarlaRex.Helpers
{
    public partial class ConfigurationHelper
    {
        public void PartyComboBoxPreviewTextInputForBranchWiseForEducation(MenuItemId mstType, System.Windows.Controls.ComboBox senderCB, System.Windows.Input.TextCompositionEventArgs e, IEnumerable<Object> objList, MasterType masterType, CommonMstData branch)
        {
            List<int> typeIdList = new List<int>();
            typeIdList.Add(Convert.ToInt32(mstType));
        }
        /// <summary>
        /// Wraps the single master type into a one-element list so that the list-based overload
        /// does the filtering; Convert.ToInt32 on the enum gives its underlying numeric value.
        /// </summary>
        public void ComboMastersPreviewKeyDownForAuto(MstTypeId mstType, System.Windows.Controls.ComboBox senderCB, System.Windows.Input.KeyEventArgs e, MasterType masterType, List<long> parentIdList)
        {
            List<int> typeIdList = new List<int>();
            typeIdList.Add(Convert.ToInt32(mstType));
            ComboMastersPreviewKeyDownForAuto(typeIdList, senderCB, e, masterType, parentIdList);
        }
        /// <summary>
        /// Same wrapping as the overload above, but this one forwards objList and a single
        /// parentId, which is 0 when the caller leaves it out.
        /// </summary>
        public void ComboMastersPreviewKeyDownForAuto(MstTypeId mstType, System.Windows.Controls.ComboBox senderCB, System.Windows.Input.KeyEventArgs e, IEnumerable<Object> objList, MasterType masterType, long parentId = 0)
        {
            List<int> typeIdList = new List<int>();
            typeIdList.Add(Convert.ToInt32(mstType));
            ComboMastersPreviewKeyDownForAuto(typeIdList, senderCB, e, objList, masterType, parentId);
        }
        /// <summary>
        /// Wraps the type into a one-element list and forwards to the list-based given-list
        /// overload with the same objList and parentId.
        /// </summary>
        public void ComboMastersPreviewKeyDownForGivenList(MstTypeId mstType, System.Windows.Controls.ComboBox senderCB, System.Windows.Input.KeyEventArgs e, IEnumerable<Object> objList, MasterType masterType, long parentId = 0)
        {
            List<int> typeIdList = new List<int>();
            typeIdList.Add(Convert.ToInt32(mstType));
            ComboMastersPreviewKeyDownForGivenList(typeIdList, senderCB, e, objList, masterType, parentId);
        }
        /// <summary>
        /// Reduces the branch record to its Id and forwards to the id-based overload; branch must
        /// not be null, because reading branch.Id on null throws NullReferenceException.
        /// </summary>
        public void ComboMastersPreviewKeyDownForBranchAndClassWiseForEducation(MstTypeId mstType, System.Windows.Controls.ComboBox senderCB, System.Windows.Input.KeyEventArgs e, IEnumerable<Object> objList, MasterType masterType, CommonMstData branch, long classId, long academicYearId)
        {
            ComboMastersPreviewKeyDownForBranchAndClassWiseForEducation(mstType, senderCB, e, objList, masterType, branch.Id, classId, academicYearId);
        }
        /// <summary>
        /// Reduces the branch record to its Id and forwards to the id-based overload; as with the
        /// class-wise version, a null branch throws before any filtering happens.
        /// </summary>
        public void ComboMastersPreviewKeyDownForBranchWiseForEducation(MstTypeId mstType, System.Windows.Controls.ComboBox senderCB, System.Windows.Input.KeyEventArgs e, IEnumerable<Object> objList, MasterType masterType, CommonMstData branch)
        {
            ComboMastersPreviewKeyDownForBranchWiseForEducation(mstType, senderCB, e, objList, masterType, branch.Id);
        }

        /// <summary>
        /// When branch-wise accounts are enabled, only the branch-wise filter runs. Otherwise the
        /// plain filter runs.
        /// </summary>
        public void comboCommonMstPreviewKeyDownForAuto(List<int> typeIdList, System.Windows.Controls.ComboBox senderCB, System.Windows.Input.KeyEventArgs e, IEnumerable<object> objList, MasterType masterType, CommonMstData branch)
        {
            // On both paths parentId is fixed at 0, and the branch record is used only on the
            // branch-wise path.
            if (LoginUserOptions.EnableBranchWiseFinancialAccounts)
            {
                ComboMastersPreviewKeyDownForBranchWiseForAuto(typeIdList, senderCB, e, objList, masterType, 0, branch);
            }
            else ComboMastersPreviewKeyDownForAuto(typeIdList, senderCB, e, objList, masterType, 0);
        }

        /// <summary>
        /// Forwards unchanged to the plural-named ProductsByPriceList method; parentId and
        /// parentIdList both go through as given.
        /// </summary>
        public void ComboMastersPreviewKeyDownForProductByPriceList(MstTypeId mstType, System.Windows.Controls.ComboBox senderCB, System.Windows.Input.KeyEventArgs e, IEnumerable<Object> objList, MasterType masterType, long parentId, List<long> parentIdList)
        {
            ComboMastersPreviewKeyDownForProductsByPriceList(mstType, senderCB, e, objList, masterType, parentId, parentIdList);
        }

        /// <summary>
        /// Forwards unchanged to the plural-named ProductsByParty method with the same parentId and
        /// parentIdList.
        /// </summary>
        public void ComboMastersPreviewKeyDownForProductByParty(MstTypeId mstType, System.Windows.Controls.ComboBox senderCB, System.Windows.Input.KeyEventArgs e, IEnumerable<Object> objList, MasterType masterType, long parentId, List<long> parentIdList)
        {
            ComboMastersPreviewKeyDownForProductsByParty(mstType, senderCB, e, objList, masterType, parentId, parentIdList);
        }

        #region VehicleMethods
        /// <summary>
        /// Returns the vehicles whose names match the search text, building one VehicleMstData for
        /// each element of the returned XML. Any exception is swallowed, including a missing
        /// attribute or a value that is not a number or a date. The caller then gets the vehicles
        /// completed before the failure, or an empty list, and never an exception.
        /// </summary>
        public List<VehicleMstData> AllVehiclesListLoadingForSearch(string text)
        {
            List<VehicleMstData> vehicleMstList = new List<VehicleMstData>();

            try
            {
                // The request is Mst > MstData with the vehicle type id and the name followed by
                // %, so "TN" is sent as "TN%" and an empty text is sent as "%".
                XElement transXEle = new XElement("Mst", new XElement("MstData",
                                        new XAttribute("TypeId", Convert.ToInt32(MstTypeId.Vehicle)),
                                        new XAttribute("Name", text + "%")
                                ));

                string result = string.Empty;
                result = dch.GetResultFromDataBase(SPName.dspGetAllVehicles.ToString(), transXEle, TransType.All_Masters_Data.ToString());

                // A null or empty result skips parsing, so a search with no data returns an empty
                // list without raising an exception.
                if (!string.IsNullOrEmpty(result))
                {
                    XElement transRalatedFormatDataXEle = XElement.Parse(result);
                    // Each direct child of the returned root is one vehicle. Every attribute read
                    // through .Value must be present, because a missing attribute gives null and
                    // .Value then throws, which ends the whole loop through the catch.
                    foreach (XElement mstXEle in transRalatedFormatDataXEle.Elements())
                    {
                        VehicleMstData vehicle = new VehicleMstData();

                        vehicle.BaseData.Id = Convert.ToInt64(mstXEle.Attribute("MstId").Value);
                        vehicle.BaseData.Name = mstXEle.Attribute("Name").Value;
                        vehicle.BaseData.TypeId = Convert.ToInt32(mstXEle.Attribute("TypeId").Value);
                        vehicle.BaseData.Code = mstXEle.Attribute("Code").Value;
                        vehicle.BaseData.Description = mstXEle.Attribute("Description").Value;
                        // Vehicle details sit two levels down. Each child of the vehicle element
                        // is scanned twice, once for CRMData and once for VehicleData
                        // grandchildren, so their order does not matter; when several share a
                        // name, the values of the last one remain.
                        foreach (XElement mstSpecificDataXEle in mstXEle.Elements())
                        {
                            foreach (XElement crmTypesXEle in mstSpecificDataXEle.Elements())
                            {
                                if (crmTypesXEle.Name.ToString() == "CRMData")
                                {
                                    vehicle.CRMData.AvgConsumptionPerDay = Convert.ToInt32(crmTypesXEle.Attribute("AvgConsumptionPerDay").Value);
                                    vehicle.CRMData.InsuranceDueDate = Convert.ToDateTime(crmTypesXEle.Attribute("InsuranceDueDate").Value);
                                    vehicle.CRMData.InsuranceType = crmTypesXEle.Attribute("InsuranceType").Value;
                                    vehicle.CRMData.InsuranceCompany = crmTypesXEle.Attribute("InsuranceCompany").Value;
                                }
                            }
                            foreach (XElement crmTypesXEle in mstSpecificDataXEle.Elements())
                            {
                                if (crmTypesXEle.Name.ToString() == "VehicleData")
                                {
                                    // Vehicle type and model are resolved with a new ListHelper
                                    // for each lookup, while manufacturer and customer go through
                                    // the lh field with the raw attribute string. Each one is a
                                    // separate call for every vehicle that has a VehicleData
                                    // element.
                                    vehicle.VehicleData.VehicleType = new ListHelper().GetCommonMstData(Convert.ToInt64(crmTypesXEle.Attribute("VehicleTypeId").Value));
                                    vehicle.VehicleData.EngNo = crmTypesXEle.Attribute("EngNo").Value;
                                    vehicle.VehicleData.ChassisNo = crmTypesXEle.Attribute("ChassisNo").Value;
                                    vehicle.VehicleData.Manufacturer = lh.GetMasterDataFromDataBaseUsingMstId(crmTypesXEle.Attribute("ManufacturerId").Value);
                                    vehicle.VehicleData.Model = new ListHelper().GetCommonMstData(Convert.ToInt64(crmTypesXEle.Attribute("ModelId").Value));
                                    vehicle.VehicleData.Customer = lh.GetMasterDataFromDataBaseUsingMstId(crmTypesXEle.Attribute("CustomerId").Value);

                                }
                            }
                        }

                        vehicleMstList.Add(vehicle);
                    }
                }
            }
            catch
            {

            }

            return vehicleMstList;
        }
        #endregion

        #region ValidationAssignMethods
        /// <summary>
        /// Sets the text box's Foreground, not its background, to the given brush when value1 is at
        /// least value2, and to black otherwise; for example 100 against 80 gives the given brush,
        /// and 79.5 against 80 gives black.
        /// </summary>
        public void AvailablePointsBackGroundStatus(decimal value1, decimal value2, CustomTextBox textBox, SolidColorBrush solidColorBrush)
        {           
            if (ConditionChecking(value1, value2, 1))
            {               
                ColourAssign(textBox, solidColorBrush);
            }
            else
            {               
                ColourAssign(textBox, Brushes.Black);
            }
        }

        /// <summary>
        /// Only condition type 1 is defined, meaning value1 &gt;= value2; any other condition type
        /// returns false whatever the values are.
        /// </summary>
        private bool ConditionChecking(decimal value1, decimal value2, int conditionType)
        {
            if (conditionType == 1)
            {
                if (value1 >= value2)
                {
                    return true;
                }
            }

            return false;
        }

        private void ColourAssign(CustomTextBox textBox, SolidColorBrush solidColorBrush)
        {
            textBox.Foreground = solidColorBrush ;
        }
        #endregion

		#region AssignCellStyleMethods
		/// <summary>
		/// Gives the colour-converter cell style to each grid column whose FieldName equals a
		/// Binding attribute on one of colorsColumnXEle's child elements; children without Binding
		/// are skipped. The foreach casts every column to DevExpGridTextColumn, so a column of any
		/// other type throws InvalidCastException.
		/// </summary>
		public void AssignCellStyle(DevExpGridControl gridControl, XElement colorsColumnXEle)
        {
            List<string> bindingGridColumns = colorsColumnXEle.Elements().Where(x => x.Attribute("Binding") != null).Select(x => x.Attribute("Binding").Value).ToList();
            // ToList returns an empty list rather than null, and an empty list leaves every column
            // unchanged.
            if (bindingGridColumns != null)
            {
                foreach (DevExpGridTextColumn column in gridControl.Columns)
                {
                    if (bindingGridColumns.Contains(column.FieldName))
                    {
                        // The dictionary is loaded from the pack URI again for each matching
                        // column, and the style is read by key. A missing key gives null, which
                        // clears the column's cell style.
                        ResourceDictionary resource = new ResourceDictionary();

                        resource.Source = new Uri("pack://application:,,,/RalbeFen;component/Resources/DevExpDataGridCellStyle.xaml", UriKind.RelativeOrAbsolute);
                        column.CellStyle = (System.Windows.Style)resource["DevExpressDataGridCellStyleUsingColorConverter"];
                    }
                }
            }
        }
        /// <summary>
        /// Uses the same column matching as AssignCellStyle, but loads the dictionary only once and
        /// also sets the row style. The row style goes to the view of dynamicReport's own dgReport
        /// grid, while the cell styles go to the separately passed gridControl.
        /// </summary>
        public void AssignRowAndCellStyle(DevExpDynamicReportGridControl dynamicReport, DevExpGridControl gridControl, XElement colorsColumnXEle)
        {
            ResourceDictionary resource = new ResourceDictionary();

            // The dictionary has to be loaded before the row style is set, because both styles are
            // read from it by key. If dgReport's view is not a DevExpTableView, the as cast gives
            // null and setting RowStyle throws before any cell style is assigned.
            resource.Source = new Uri("pack://application:,,,/RalbeFen;component/Resources/DevExpDataGridCellStyle.xaml", UriKind.RelativeOrAbsolute);

            (dynamicReport.dgReport.View as DevExpTableView).RowStyle = (System.Windows.Style)resource["DevExpressDataGridRowStyleUsingColorConverter"];

            List<string> bindingGridColumns = colorsColumnXEle.Elements().Where(x => x.Attribute("Binding") != null).Select(x => x.Attribute("Binding").Value).ToList();
            if (bindingGridColumns != null)
            {
                foreach (DevExpGridTextColumn column in gridControl.Columns)
                {
                    if (bindingGridColumns.Contains(column.FieldName))
                    {
                        column.CellStyle = (System.Windows.Style)resource["DevExpressDataGridCellStyleUsingColorConverter"];
                    }
                }
            }

        }
        #endregion

        #region RemoveBRSTransactionDetails
        /// <summary>
        /// Deletes the BRS details of the given transaction only when the RemoveBRSDetailsOnEdit
        /// login option is on; when it is off, this call does nothing.
        /// </summary>
        public void RemoveBRSTransactionDetails(long transId)
        {
            if (LoginUserOptions.RemoveBRSDetailsOnEdit)
            {
                DeleteBRSTransaction(transId);
            }
        }

        /// <summary>
        /// Method used to delete the BRS transaction data on edit of original Transaction
        /// </summary>
        private void DeleteBRSTransaction(long transId)
        {
            // The stored procedure receives Trans > TransData with the TransId attribute. Its
            // result string is ignored, and unlike the vehicle loader, this method catches no
            // exception.
            XElement transIdXEle = new XElement("Trans", new XElement("TransData", new XAttribute("TransId", transId)));
            dch.GetResultFromDataBase(SPName.dspDeleteBRSTransDetailsOfAnTransaction.ToString(), transIdXEle, TransType.Remove_BRS_Trans_Details_On_Edit_Of_Operational_Trans.ToString());
        }
        #endregion

        /// <summary>
        /// Autocompletes a product combo box that is limited to the given product groups. For each
        /// typed character except Enter, it fetches up to 50 group products that match the search
        /// prefix, merges them into the caller's ProductList, shows the list entries whose names
        /// start with that prefix, selects the first one and puts the caret after the typed
        /// character. The prefix is chosen in one of three ways, by comparing the tracked text with
        /// the box content and the caret position.
        /// </summary>
        public void ProductComboBox_PreviewTextInputAfterGroupFiltering(System.Windows.Controls.ComboBox senderCB, System.Windows.Input.TextCompositionEventArgs e, List<ItemMstData> ProductList, String GroupId, String text)
        {
            // Enter arrives as a carriage return and is left to other handlers; it does not filter
            // the list or open the drop-down.
            if (e.Text != "\r")
            {
                bool resetReq = false;


                // text is the caller's tracked input, and adding the new character gives the
                // search prefix; for example "ap" plus "p" gives "app".
                text = text + e.Text;

                // The editable TextBox inside the combo box supplies the content and the caret; if
                // it cannot be found, the method does nothing.
                System.Windows.Controls.TextBox senderTextBox = DataGridHelper.GetVisualChild<System.Windows.Controls.TextBox>(senderCB);

                if (senderTextBox != null)
                {
                    if (!string.IsNullOrEmpty(e.Text))
                    {
                        string existText = senderTextBox.Text;
                        // serachText is the tracked text without the new character. text is never
                        // empty here, because e.Text is not empty, so Remove(text.Length - 1) is
                        // valid.
                        string serachText = text.Remove(text.Length - 1).ToString();
                        int caretIndex = senderTextBox.SelectionStart;



                        // Without a GroupId nothing is fetched or filtered, but the drop-down is
                        // still opened below.
                        if (!string.IsNullOrEmpty(GroupId))
                        {

                            List<long> GroupIdList = new List<long>();
                            // GroupId is a comma-separated id list, so "3,7" gives [3, 7]. An
                            // entry that is empty or not a number makes Convert.ToInt64 throw
                            // FormatException, and this method does not catch it.
                            string[] grped = GroupId.Split(',');
                            if (grped != null && grped.Count() > 0)
                            {
                                foreach (string gid in grped)
                                {
                                    GroupIdList.Add(Convert.ToInt64(gid));
                                }
                            }
                            // Case one: the box content equals the tracked text before this key,
                            // so the tracked text plus the new character is the prefix.
                            if (serachText == existText)
                            {

                                // Products of the groups that match the prefix are fetched, with
                                // the item type id passed as Int16.
                                List<ItemMstData> filteredList = lh.GetTop50ProductsMastersFromDataBaseBasedonParentId(Convert.ToInt16(MstTypeId.Item), GroupIdList, text);

                                if (filteredList != null && filteredList.Count > 0)
                                {
                                    // Each fetched product replaces the ProductList entry with the
                                    // same BaseData.Id, or is added when none exists. The caller's
                                    // list therefore grows across keystrokes without repeating an
                                    // id, holds the latest fetched copy, and moves each replaced
                                    // entry to the end.
                                    foreach (var list in filteredList)
                                    {
                                        //confirm if it already exists in global list
                                        List<ItemMstData> items =
                                            ProductList.Where(x => x.BaseData.Id.Equals(list.BaseData.Id)).ToList();

                                        //add if it does not exist
                                        if (items != null && items.Count == 0)
                                        {
                                            ProductList.Add(list);
                                        }
                                        //Remove existing and add again
                                        else
                                        {
                                            ProductList.Remove(items[0]);
                                            ProductList.Add(list);
                                        }

                                    }
                                }

                                // Matching is a case-insensitive prefix test under the current
                                // culture, capped at 50 entries taken in ProductList order.
                                senderCB.ItemsSource = ProductList.Where(x => x.BaseData.Name.StartsWith(text, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);

                                // When something matches, the first item is selected and its
                                // trimmed text replaces the box content. Marking the event handled
                                // stops the TextBox from inserting the typed character itself.
                                if (senderCB.HasItems)
                                {

                                    senderCB.SelectedIndex = 0;

                                    senderTextBox.Text = senderCB.Text.Trim();
                                    senderTextBox.SelectAll();
                                    // The caret ends just after the typed character; for example,
                                    // typing "a" at caret 0 into a box that completes to "Apple"
                                    // sets SelectionStart to 1.
                                    senderTextBox.Select(1, senderTextBox.Text.Length);
                                    senderTextBox.SelectionStart = caretIndex + 1;
                                    e.Handled = true;
                                    // resetReq asks for the selection to be redone from index 1
                                    // after the drop-down opens.
                                    resetReq = true;
                                }

                            }
                            else
                            {
                                // In this path the typed text is edited mid-string or out of step
                                // with the box. The tracked text is cleared, and the database
                                // fetches and matching below use filterText or existText
                                // instead.
                                text = string.Empty;
                                // Case two: the caret is inside the box text, so the prefix is the
                                // text before the caret plus the new character; for example, box
                                // "Apple" with caret 2 and typed "r" searches "Apr".
                                if (caretIndex < existText.Length)
                                {
                                    string filterText = existText.Remove(caretIndex);

                                    // Products are fetched with the caret-based prefix, not the
                                    // tracked text, which was just cleared.
                                    List<ItemMstData> filteredList = lh.GetTop50ProductsMastersFromDataBaseBasedonParentId(Convert.ToInt16(MstTypeId.Item), GroupIdList, filterText + e.Text);

                                    if (filteredList != null && filteredList.Count > 0)
                                    {
                                        foreach (var list in filteredList)
                                        {
                                            //confirm if it already exists in global list
                                            List<ItemMstData> items =
                                                ProductList.Where(x => x.BaseData.Id.Equals(list.BaseData.Id)).ToList();

                                            //add if it does not exist
                                            if (items != null && items.Count == 0)
                                            {
                                                ProductList.Add(list);
                                            }
                                            //Remove existing and add again
                                            else
                                            {
                                                ProductList.Remove(items[0]);
                                                ProductList.Add(list);
                                            }

                                        }


                                    }


                                    // The displayed list is filtered with the same caret-based
                                    // prefix, case-insensitive and capped at 50.
                                    senderCB.ItemsSource = ProductList.Where(x => x.BaseData.Name.StartsWith(filterText + e.Text, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);

                                    if (senderCB.HasItems)
                                    {

                                        senderCB.SelectedIndex = 0;

                                        senderTextBox.Text = senderCB.Text.Trim();
                                        senderTextBox.SelectAll();
                                        // The selection starts at caretIndex + 1, so the text the
                                        // user typed before the caret stays out of the selection.
                                        senderTextBox.Select( caretIndex+1, senderTextBox.Text.Length);
                                        senderTextBox.SelectionStart = caretIndex + 1;
                                        e.Handled = true;
                                        // The reset to index 1 below is requested only when the
                                        // prefix is one character long, that is, when the caret
                                        // was at 0.
                                        if ((filterText + e.Text).Length == 1)
                                        {
                                            resetReq = true;
                                        }

                                    }
                                    else
                                    {
                                        #region Object Reference Error Correction
                                        // Without a match, both branches compare the typed
                                        // character with the one right after the caret. Only when
                                        // they differ is the box text cut to the prefix and the
                                        // event handled. For example, "Apple" with caret 4 and
                                        // typed "e" leaves the key to the TextBox.
                                        if (caretIndex + 1 == existText.Length)
                                        {
                                            string existlastletter = existText[existText.Length - 1].ToString();
                                            if (e.Text != existlastletter)
                                            {
                                                senderCB.Text = filterText + e.Text;
                                                senderTextBox.SelectionStart = caretIndex + 1;
                                                e.Handled = true;
                                            }
                                        }
                                        else
                                        {
                                            string modifiedText = existText.Remove(caretIndex + 1);
                                            string modifiedlastletter = modifiedText[modifiedText.Length - 1].ToString();
                                            if (modifiedlastletter != e.Text)
                                            {
                                                senderCB.Text = filterText + e.Text;
                                                senderTextBox.SelectionStart = caretIndex + 1;
                                                e.Handled = true;
                                            }
                                        }
                                        #endregion
                                    }


                                }
                                else
                                {
                                    // Case three: the caret is at the end of the box text while
                                    // the tracked text is out of step, so the whole box text plus
                                    // the new character is the prefix.
                                    List<ItemMstData> filteredList = lh.GetTop50ProductsMastersFromDataBaseBasedonParentId(Convert.ToInt16(MstTypeId.Item), GroupIdList, existText + e.Text);

                                    if (filteredList != null && filteredList.Count > 0)
                                    {
                                        foreach (var list in filteredList)
                                        {
                                            //confirm if it already exists in global list
                                            List<ItemMstData> items =
                                                ProductList.Where(x => x.BaseData.Id.Equals(list.BaseData.Id)).ToList();

                                            //add if it does not exist
                                            if (items != null && items.Count == 0)
                                            {
                                                ProductList.Add(list);
                                            }
                                            //Remove existing and add again
                                            else
                                            {
                                                ProductList.Remove(items[0]);
                                                ProductList.Add(list);
                                            }

                                        }


                                    }
                                    // The display filter uses the same whole-box prefix,
                                    // case-insensitive and capped at 50.
                                    senderCB.ItemsSource = ProductList.Where(x => x.BaseData.Name.StartsWith(existText + e.Text, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);

                                    if (senderCB.HasItems)
                                    {

                                        senderCB.SelectedIndex = 0;

                                        senderTextBox.Text = senderCB.Text.Trim();
                                        senderTextBox.SelectAll();
                                        senderTextBox.Select(caretIndex+1, senderTextBox.Text.Length);
                                        senderTextBox.SelectionStart = caretIndex + 1;
                                        e.Handled = true;

                                    }
                                    else
                                    {
                                        // Without a match, the box keeps the typed text and the
                                        // caret moves past the new character, so the user can type
                                        // a name that is not in the list.
                                        senderCB.Text = existText + e.Text;
                                        senderTextBox.SelectionStart = caretIndex + 1;
                                        e.Handled = true;
                                    }
                                }
                            }
                        }



                        // The drop-down opens after every character other than Enter once the
                        // TextBox is found, even when no group was given.
                        senderCB.IsDropDownOpen = true;

                        if (resetReq)
                        {
                            // When resetReq was set, the selection is redone from index 1 and the
                            // caret is moved to 1.
                            senderTextBox.Select(1, senderTextBox.Text.Length);
                            senderTextBox.SelectionStart = 1;
                            resetReq = false;

                        }

                    }
                }


            }
        }

        /// <summary>
        /// Turns the comma-separated GroupId into ids and forwards them with parentId 0. With a
        /// null or empty GroupId the key is ignored, and a non-numeric entry throws
        /// FormatException, which is not caught here.
        /// </summary>
        public void ComboMastersPreviewKeyDownForAutoAfterGroupFiltering(MstTypeId mstType, System.Windows.Controls.ComboBox senderCB, System.Windows.Input.KeyEventArgs e, IEnumerable<Object> objList, MasterType masterType, String GroupId)
        {
            List<int> typeIdList = new List<int>();
            typeIdList.Add(Convert.ToInt32(mstType));
            if (!string.IsNullOrEmpty(GroupId))
            {
                List<long> GroupIdList = new List<long>();
                string[] grped = GroupId.Split(',');
                if (grped != null && grped.Count() > 0)
                {
                    foreach (string gid in grped)
                    {
                        GroupIdList.Add(Convert.ToInt64(gid));
                    }
                }
                long parentId = 0;
                ComboMastersPreviewKeyDownForAutoAfterGroupFiltering(typeIdList, senderCB, e, objList, masterType, GroupIdList, parentId);

            }

        }

        /// <summary>
        /// Handles Backspace in a group-filtered master combo box. It works out the text after the
        /// deletion, fetches matching masters in the list shape that matches objList's runtime
        /// type, sets them as ItemsSource and puts the caret back. Other keys pass through
        /// untouched, and any exception is swallowed, which leaves Backspace to the TextBox.
        /// </summary>
        public void ComboMastersPreviewKeyDownForAutoAfterGroupFiltering(List<int> typeIdList, System.Windows.Controls.ComboBox senderCB, System.Windows.Input.KeyEventArgs e, IEnumerable<Object> objList, MasterType masterType, List<long> GroupIdList, long parentId)
        {
            try
            {
                if (e.Key.Equals(System.Windows.Input.Key.Back))
                {
                    System.Windows.Controls.TextBox senderTextBox = DataGridHelper.GetVisualChild<System.Windows.Controls.TextBox>(senderCB);
                    string text = senderTextBox.Text;
                    int caret = senderTextBox.SelectionStart;

                    if (senderTextBox != null)
                    {
                        // With a selection, everything from the selection start onward is dropped,
                        // whatever the selection's length; for example, "Apple" with "ple"
                        // selected from caret 2 becomes "Ap", and a selection starting at 0
                        // empties the text.
                        if (!string.IsNullOrEmpty(senderTextBox.SelectedText))
                        {

                            if (caret > 0)
                            {
                                text = text.Remove(caret).ToString();
                            }
                            else text = string.Empty;
                        }
                        else
                        {
                            // With no selection, the character before the caret is dropped. With
                            // the caret at 0, Remove(-1, 1) throws, which the catch below swallows,
                            // leaving the key unhandled.
                            text = text.Remove(caret - 1, 1).ToString();
                        }

                        #region masterFiltering

                        // objList only decides which list type and query are used; its contents
                        // are never read. The checks run in the order Party, MstType,
                        // CommonMstData and ItemMstData, and an objList of any other type leaves
                        // ItemsSource unchanged.
                        if (objList as List<PartyMstData> != null)
                        {
                            List<PartyMstData> objItemList = new List<PartyMstData>();

                            List<PartyMstData> itemList = new List<PartyMstData>();

                            // AdvMasterFiltering sends a contains pattern such as "%ap%" instead
                            // of the prefix pattern "ap%".
                            if (LoginUserOptions.AdvMasterFiltering)
                            {
                                itemList = lh.GetPartyMstListWithProperties(typeIdList, masterType, '%' + text + '%');
                            }
                            else itemList = lh.GetPartyMstListWithProperties(typeIdList, masterType, text + '%');

                            objItemList = itemList;
                            senderCB.ItemsSource = objItemList;

                        }
                        else if (objList as List<MstType> != null)
                        {
                            List<MstType> objItemList = new List<MstType>();

                            List<MstType> itemList = new List<MstType>();

                            if (LoginUserOptions.AdvMasterFiltering)
                            {
                                itemList = GetItemMstDataListByMstTypeDataFormat(typeIdList, masterType, '%' + text + '%', 0);
                            }
                            else itemList = GetItemMstDataListByMstTypeDataFormat(typeIdList, masterType, text + '%', 0);

                            objItemList = itemList;
                            senderCB.ItemsSource = objItemList;
                        }
                        else if (objList as List<CommonMstData> != null)
                        {
                            List<CommonMstData> objItemList = new List<CommonMstData>();

                            List<CommonMstData> itemList = new List<CommonMstData>();

                            if (LoginUserOptions.AdvMasterFiltering)
                            {
                                itemList = GetItemMstDataListByCommonMstDataFormat(typeIdList, masterType, '%' + text + '%', parentId);
                            }
                            else itemList = GetItemMstDataListByCommonMstDataFormat(typeIdList, masterType, text + '%', parentId);

                            objItemList = itemList;

                            // Voucher types are also filtered in memory by a case-insensitive
                            // VoucherSeriesText prefix and capped at 50 entries.
                            if (masterType.Equals(MasterType.VoucherType))
                                senderCB.ItemsSource = objItemList.ToList().Where(x => x.VoucherSeriesText.StartsWith(text, StringComparison.CurrentCultureIgnoreCase)).Take(50);
                            else senderCB.ItemsSource = objItemList;



                        }
                        else if (objList as List<ItemMstData> != null)
                        {
                            List<ItemMstData> objItemList = new List<ItemMstData>();

                            List<ItemMstData> itemList = new List<ItemMstData>();

                            if (LoginUserOptions.AdvMasterFiltering)
                            {
                                // The group ids are applied in both the advanced and the prefix
                                // query.
                                itemList = lh.GetCommonMasterListInItemMstDataFormatAfterGroupFiltering(typeIdList, GroupIdList, masterType, '%' + text + '%');
                            }
                            else itemList = lh.GetCommonMasterListInItemMstDataFormatAfterGroupFiltering(typeIdList, GroupIdList, masterType, text + '%');

                            objItemList = itemList;
                            senderCB.ItemsSource = objItemList;
                        }

                        #endregion

                        // Although the first item is selected, the box shows the edited text and
                        // not that item's text.
                        if (senderCB.HasItems)
                        {
                            senderCB.SelectedIndex = 0;

                            senderTextBox.Text = text;
                            senderTextBox.SelectAll();
                            // SelectionStart is set to caret + 1; for example, deleting from
                            // "Apple" with caret 2 and no selection leaves "Aple" and puts
                            // SelectionStart at 3.
                            senderTextBox.Select(caret + 1, senderTextBox.Text.Length);
                            senderTextBox.SelectionStart = caret + 1;
                            // Marking the key handled stops the TextBox from running its own
                            // Backspace, since the deletion has already been applied to the text
                            // here.
                            e.Handled = true;
                        }
                        else
                        {
                            senderCB.Text = text;
                            senderTextBox.SelectionStart = caret + 1;
                            e.Handled = true;
                        }
                        senderCB.IsDropDownOpen = true;
                    }

                }
            }
            catch
            {

            }


        }
        /// <summary>
        /// Appends a line made of the current local time, a colon and the message to LogFile.txt in
        /// the application's base directory, creating the file if it is missing. Any failure, such
        /// as a file held by another process, is ignored.
        /// </summary>
        public void WriteErrorLog(string Message)
        {
            try
            {
                System.IO.StreamWriter sw = new System.IO.StreamWriter(AppDomain.CurrentDomain.BaseDirectory + "\\LogFile.txt", true);
                sw.WriteLine(System.DateTime.Now.ToString() + ":" + Message);
                sw.Flush();
                sw.Close();
            }
            catch
            {
            }
        }
    }
}
