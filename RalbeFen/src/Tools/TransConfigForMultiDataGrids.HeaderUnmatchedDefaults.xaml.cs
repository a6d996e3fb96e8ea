/*
 * Builds the header configuration grid for a transaction screen from an XML description plus a
 * list of labels. Every child of each "Header" element becomes a TransactionConfigurationBodyData
 * row filled from its attributes, and a non-empty DefaultValue is resolved into a master record
 * chosen by the row's TypeId, through the class's lh helper, the cached locationsList and
 * storageBinsList, or other helpers. Labels whose Text matches no parsed ColumnName are then added
 * as extra rows. All rows are sorted by RNoPosition, stored in screenConfigHeaderDataSource and
 * bound to dgHeaderConfig.
 */
using PrivoLia;
using GarlaRex;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;
using System.Xml.Linq;

namespace RalbeFen.Tools
{
    public partial class TransConfigForMultiDataGrids : UserControl
    {
        /// <summary>
        /// Replaces the grid's data source on each call rather than merging into it; non-Header
        /// children of xElement are ignored, and list supplies the labels that get default rows
        /// when the XML has no matching column.
        /// </summary>
        private void BindingDataGridWithHeaderXEleUnmatchedDefaultValues(XElement xElement, List<GarlaRex.ControlFactory.CustomLabel> list)
        {
            // Rows are gathered here in XML order and only published after sorting at the end, so
            // the grid receives the finished, sorted list.
            ObservableCollection<PrivoLia.TransactionConfigurationBodyData> ds = new ObservableCollection<PrivoLia.TransactionConfigurationBodyData>();
            // Column names already produced from XML, used later to decide which labels still need
            // a row; the comparison is ordinal and case-sensitive, so "Qty" and "qty" count as
            // different columns.
            List<string> existingList = new List<string>();
            foreach (XElement xel in xElement.Elements())
            {
                // XName.ToString includes any namespace as "{ns}Header", so only an unqualified
                // Header element matches this test.
                if (xel.Name.ToString() == "Header")
                {
                    foreach (XElement dxee in xel.Elements())
                    {
                        // headerData is a class member, not a local, so after the loop it still
                        // holds the last row parsed; creating a new instance per element keeps
                        // rows from sharing one object.
                        headerData = new PrivoLia.TransactionConfigurationBodyData();
                        // ColumnName, TypeId and Caption are read without null checks, so each
                        // header element must carry them, and TypeId must be an integer string.
                        headerData.ColumnName = dxee.Attribute("ColumnName").Value;
                        headerData.TypeId = Convert.ToInt32(dxee.Attribute("TypeId").Value);
                        headerData.Caption = dxee.Attribute("Caption").Value;
                        // An element with DesignHeight="40" gives 40, and one without the
                        // attribute gives 25; Height follows the same rule independently.
                        if (dxee.Attribute("DesignHeight") != null)
                        {
                            headerData.DesignHeight = Convert.ToInt32(dxee.Attribute("DesignHeight").Value);
                        }
                        else
                        {
                            headerData.DesignHeight = 25;

                        }
                        if (dxee.Attribute("Height") != null)
                        {
                            headerData.Height = Convert.ToInt32(dxee.Attribute("Height").Value);
                        }
                        else
                        {
                            headerData.Height = 25;

                        }
                        // The DefaultValue attribute must exist; only a non-empty value is
                        // resolved, and the first TypeId branch that matches wins, so ids in the
                        // first group never reach later branches.
                        if (!string.IsNullOrEmpty(dxee.Attribute("DefaultValue").Value))
                        {
                            // Account-group ids, the Party id and the listed numeric ids all
                            // resolve the default as a party id, so DefaultValue must parse as a
                            // 64-bit integer here.
                            if ((new MstTypeGroup().AccountsGroup.Contains(headerData.TypeId) || headerData.TypeId == Convert.ToInt32(MstTypeId.Party) || headerData.TypeId == 1 || headerData.TypeId == 2 || headerData.TypeId == 3 || headerData.TypeId == 4 || headerData.TypeId == 5 || headerData.TypeId == 11 || headerData.TypeId == 22 || headerData.TypeId == 23 || headerData.TypeId == 24 || headerData.TypeId == 25) || headerData.TypeId == 26)
                            {
                                headerData.CommonMst = lh.GetPartyMstData(Convert.ToInt64(dxee.Attribute("DefaultValue").Value)).BaseData;
                            }
                            else if (headerData.TypeId == Convert.ToInt32(MstTypeId.Item))
                            {
                                // Items are looked up by the raw DefaultValue string rather than a
                                // parsed number.
                                headerData.CommonMst = lh.GetItemMstData(dxee.Attribute("DefaultValue").Value).BaseData;
                            }
                            else if (headerData.TypeId == 7)
                            {
                                // When the branch list is null, empty or has no entry whose
                                // BaseData.Id equals the default, CommonMst keeps its prior value;
                                // DefaultValue "12" with branches of ids 5 and 12 picks the
                                // second.
                                List<PrivoLia.PartyMstData> branchesList = new ConfigurationHelper().GetBranchesListBranchWise();
                                if (branchesList != null && branchesList.Count > 0)
                                {
                                    // The conversion sits inside the predicate, so DefaultValue is
                                    // parsed once per branch examined.
                                    List<PrivoLia.PartyMstData> lstbrnches = branchesList.Where(x => x.BaseData.Id.Equals(Convert.ToInt64(dxee.Attribute("DefaultValue").Value))).ToList();
                                    if (lstbrnches != null && lstbrnches.Count > 0)
                                    {
                                        headerData.CommonMst = lstbrnches[0].BaseData;
                                    }
                                }
                            }
                            else if (headerData.TypeId == 8)
                            {
                                // Without a cached list, GetLocationsListForTheSelectedBranch
                                // receives only the rows parsed so far, so header elements later
                                // in the XML are not visible to it; the lookup then reads
                                // this.locationsList again.
                                if (this.locationsList != null)
                                    headerData.CommonMst = lh.GetCommonMstDataByGivenList(dxee.Attribute("DefaultValue").Value, this.locationsList);
                                else
                                {
                                    GetLocationsListForTheSelectedBranch(ds.ToList());
                                    headerData.CommonMst = lh.GetCommonMstDataByGivenList(dxee.Attribute("DefaultValue").Value, this.locationsList);
                                }
                            }
                            else if (headerData.TypeId == 9)
                            {
                                // Same pattern as locations: the storage bin call sees only rows
                                // that came earlier in the XML.
                                if (this.storageBinsList != null)
                                    headerData.CommonMst = lh.GetCommonMstDataByGivenList(dxee.Attribute("DefaultValue").Value, this.storageBinsList);
                                else
                                {
                                    GetStorageBinsListForTheSelectedLocation(ds.ToList());
                                    headerData.CommonMst = lh.GetCommonMstDataByGivenList(dxee.Attribute("DefaultValue").Value, this.storageBinsList);
                                }
                            }
                            else if (headerData.TypeId == 0)
                            {
                                headerData.CommonMst.Name = dxee.Attribute("DefaultValue").Value;
                            }
                            else if (headerData.TypeId == 10)
                            {
                                // For these TypeIds the candidate list is fetched again for every
                                // matching row; nothing is cached between rows.
                                headerData.CommonMst = lh.GetCommonMstDataByGivenList(dxee.Attribute("DefaultValue").Value, new VoucherHelper().GetRoundoffTypeListByReturnasCommonMstData());
                            }
                            else if (headerData.TypeId == 12)
                            {
                                headerData.CommonMst = lh.GetCommonMstDataByGivenList(dxee.Attribute("DefaultValue").Value, new RalbeFen.Helpers.AutoServiceHelper().GetServiceTypeData());
                            }
                            else if (headerData.TypeId == 13)
                            {
                                headerData.CommonMst = lh.GetCommonMstDataByGivenList(dxee.Attribute("DefaultValue").Value, new RalbeFen.Helpers.AutoServiceHelper().GetFuelStatusData());
                            }
                            else if (headerData.TypeId == 14)
                            {
                                headerData.CommonMst = lh.GetCommonMstDataByGivenList(dxee.Attribute("DefaultValue").Value, lh.GetOrderTypeData());
                            }
                            else if (headerData.TypeId == 15)
                            {
                                headerData.CommonMst = lh.GetCommonMstDataByGivenList(dxee.Attribute("DefaultValue").Value, lh.GetProductionTransTypeData());
                            }
                            else if (headerData.TypeId == 60)
                            {
                                headerData.CommonMst = lh.GetMasterDataFromDataBaseUsingMstId(dxee.Attribute("DefaultValue").Value);
                            }
                            else
                            {
                                // Any TypeId not handled above falls back to the logged-in
                                // session's master list, matched on Id; with no match CommonMst is
                                // left unchanged.
                                List<PrivoLia.CommonMstData> customerDataList = LoginUserSession._LoginMstDataList.Where(x => x.Id.Equals(Convert.ToInt64(dxee.Attribute("DefaultValue").Value))).ToList();
                                if (customerDataList.Count > 0)
                                {
                                    headerData.CommonMst = customerDataList[0];
                                }
                            }
                        }
                        // Flags are stored as integers: "1" becomes true, "0" false, and any other
                        // non-zero integer true; these four attributes are required.
                        headerData.IsHidden = Convert.ToBoolean(Convert.ToInt32(dxee.Attribute("IsHidden").Value));
                        headerData.IsReadOnly = Convert.ToBoolean(Convert.ToInt32(dxee.Attribute("IsReadOnly").Value));
                        headerData.IsRequired = Convert.ToBoolean(Convert.ToInt32(dxee.Attribute("IsRequired").Value));
                        headerData.RNoPosition = Convert.ToInt32(dxee.Attribute("RNoPosition").Value);
                        // ConfigTypeId and IsLable are optional; when absent the row keeps the
                        // values its constructor set.
                        if (dxee.Attribute("ConfigTypeId") != null)
                        {
                            headerData.ConfigTypeId = Convert.ToInt32(dxee.Attribute("ConfigTypeId").Value);
                        }
                        if (dxee.Attribute("IsLable") != null)
                            headerData.IsLable = Convert.ToBoolean(Convert.ToInt32(dxee.Attribute("IsLable").Value));

                        // The row and its ColumnName are recorded together so existingList mirrors
                        // ds for the label check below.
                        ds.Add(headerData);
                        existingList.Add(headerData.ColumnName);
                    }
                }
            }

            // Parsed columns A and B with labels A and C yield one extra row, for C; the query
            // runs lazily as the loop enumerates it.
            IEnumerable<GarlaRex.ControlFactory.CustomLabel> names = list.Where(colName => !existingList.Contains(colName.Text));
            foreach (GarlaRex.ControlFactory.CustomLabel name in names)
            {
                // Labels with ConfigTypeId 6 or 7 get hidden rows, and all others keep the default
                // IsHidden; both kinds copy the label's Height into Height and DesignHeight, so
                // neither gets the 25 fallback used for XML rows.
                if (name.ConfigTypeId == 6 || name.ConfigTypeId == 7)
                { ds.Add(new PrivoLia.TransactionConfigurationBodyData() { ConfigTypeId = name.ConfigTypeId, ColumnName = name.Text, RNoPosition = name.RNoPosition, TypeId = name.TypeId, IsHidden = true, Height = Convert.ToInt32(name.Height), DesignHeight = Convert.ToInt32(name.Height) }); }
                else
                    ds.Add(new PrivoLia.TransactionConfigurationBodyData() { ColumnName = name.Text, TypeId = name.TypeId, ConfigTypeId = name.ConfigTypeId, RNoPosition = name.RNoPosition, Height = Convert.ToInt32(name.Height), DesignHeight = Convert.ToInt32(name.Height) });
            }
            // OrderBy is stable, so equal RNoPosition values keep insertion order, XML rows before
            // label rows; positions 3, 1, 1 come out as 1, 1, 3 with the two 1s in their original
            // order.
            screenConfigHeaderDataSource = new ObservableCollection<PrivoLia.TransactionConfigurationBodyData>(ds.OrderBy(x => x.RNoPosition));
            // The grid and screenConfigHeaderDataSource share one collection, so row edits made in
            // the grid show through the field.
            dgHeaderConfig.ItemsSource = screenConfigHeaderDataSource;
        }
    }
}
