/*
 * Finds and selects entries in the vehicle-model master tree by name, and loads the group list for
 * a master type from the database. Search runs from the search button or the Return key in the
 * search box, and selects one matching tree item per call. The fields searchText and searchCount
 * persist between calls, so repeated searches for the same text step through all the matches.
 * Selecting a match walks up through its ancestors and expands them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;
using TalleTor;
using TalleTor.Constants;
using TalleTor.Rules;
using GarlaRex.ControlFactory.MstTreeViewItems;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for VehicleModelsMst.xaml
    /// </summary>
    public partial class VehicleModelsMst : UserControl, IMaster
    {
        /// <summary>
        /// Returns one entry per child element of the database reply, taking Id from its MstId
        /// attribute and Name from its Name attribute.
        /// </summary>
        public List<CommonMstData> GetMasterGroupList(int typeId)
        {
            List<CommonMstData> mastersList = new List<CommonMstData>();
            // The request takes the form <Mst><MstData TypeId="..."/></Mst>.
            XElement inputXml = new XElement("Mst",
                                  new XElement("MstData",
                                    new XAttribute("TypeId", typeId)));

            string mstOut = dch.GetResultFromDataBase(LandevelEnums.SPName.PR_FA_GENERIC_MST_F.ToString(), inputXml, LandevelEnums.TransType.GetGroupMst.ToString());

            // A null or empty reply yields an empty list rather than a parse error.
            if (!string.IsNullOrEmpty(mstOut))
            {
                XElement mstOutput = XElement.Parse(mstOut);
                foreach (var item in mstOutput.Elements())
                {
                    CommonMstData data = new CommonMstData();
                    data.Id = Convert.ToInt64(item.Attribute("MstId").Value);
                    data.Name = item.Attribute("Name").Value;
                    mastersList.Add(data);
                }
            }
            return mastersList;
        }

        # region Preview Text Input

        private void comboGroup_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
        }

        #endregion

        # region Search Button Click
        private void btnSearch_Click(object sender, RoutedEventArgs e)
        {
            SearchTheMaster();
        }

        #endregion

        # region SearchText Preview Key Down
        private void txtSearch_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Only Return triggers a search, so each press moves to the next match for unchanged
            // text.
            if (e.Key == Key.Return)
            {
                SearchTheMaster();
            }
        }

        #endregion

        # region SearchTheMaster

        public void SearchTheMaster()
        {
            // Blank or whitespace-only text shows a prompt instead of searching.
            if (!String.IsNullOrEmpty(txtSearch.Text.Trim()))
            {
                // Case-insensitive substring match against every tree item's name, in list order.
                var matchingItems = vehicleModelMstTreeViewItemList.Where(x => x.VehicleMstData.BaseData.Name.ToLower().Contains(txtSearch.Text.ToLower().Trim())).ToList();
                if (matchingItems.Count > 0)
                {
                    // Comparing lowercased text means a search that differs from the last one only
                    // in case or surrounding spaces still advances the cycle.
                    if (searchText.ToLower() == txtSearch.Text.ToLower().Trim())
                    {
                        searchCount = searchCount + 1;
                    }
                    else
                    {
                        searchCount = 0;
                    }

                    // Wraps around after the last match. With 3 matches, repeated searches pick
                    // indexes 0, 1, 2, then 0 again.
                    if (searchCount >= matchingItems.Count)
                    {
                        searchCount = 0;
                    }
                    SelectTheSearchItem(matchingItems[searchCount]);
                    // Stored trimmed so the next call can tell a repeat from a new search.
                    searchText = txtSearch.Text.Trim();
                }
                else
                {
                    msh.MessageBox(LandevelEnums.MessageType.Information, "No matching names were found.");
                    // Clears any previous selection so no stale item stays highlighted after a
                    // failed search.
                    if (masterTreeView.SelectedItem != null)
                    {
                        VehicleMstTreeViewItem item = (VehicleMstTreeViewItem)masterTreeView.SelectedItem;
                        item.IsSelected = false;
                    }
                }
            }
            else
            {
                msh.MessageBox(LandevelEnums.MessageType.Information, "Enter the Text.");
                if (masterTreeView.SelectedItem != null)
                {
                    VehicleMstTreeViewItem item = (VehicleMstTreeViewItem)masterTreeView.SelectedItem;
                    item.IsSelected = false;
                }
            }
        }

        # endregion

        # region Select The TreeView Item

        public void SelectTheSearchItem(VehicleMstTreeViewItem searchItem)
        {
            // Parents are expanded after selection, and focus then returns to the search box so
            // Return keeps cycling.
            searchItem.IsSelected = true;
            SelectedItemParent(searchItem);
            searchItem.Focus();
            txtSearch.Focus();
        }

        #endregion

        # region Tree View Expand Selected Item Parent
        public void SelectedItemParent(VehicleMstTreeViewItem item)
        {
            // The parent is the list item whose VehicleMstData Id equals this item's
            // VehicleModelMstData ParentId. If none is found, nothing is expanded.
            List<VehicleMstTreeViewItem> parentList = vehicleModelMstTreeViewItemList.Where(x => x.VehicleMstData.BaseData.Id.Equals(item.VehicleModelMstData.BaseData.ParentId)).ToList();

            if (parentList.Count > 0)
            {
                List<VehicleMstTreeViewItem> parentSiblingList = vehicleModelMstTreeViewItemList.Where(x => x.VehicleMstData.BaseData.Id.Equals(parentList[0].VehicleModelMstData.BaseData.ParentId)).ToList();

                if (parentList[0].HasItems)
                {
                    parentList[0].IsExpanded = true;
                }
                // Recurses only while the parent itself has a parent in the list, so expansion
                // climbs level by level until it reaches an ancestor with no parent.
                if (parentSiblingList.Count > 0)
                {
                    SelectedItemParent(parentList[0]);
                }
            }
        }

        #endregion
    }
}
