/*
 * Holds one report's column settings for one user role and moves them to and from XML.
 * GetXElementForSave writes the header ids and the qualifying rows of _bodyDataSource. Both
 * loaders parse a saved ReportConfiguration element through GetReportConfigurationData, which
 * appends each parsed row to _bodyDataSource as it goes. SetTheRetrivedXElementData then appends
 * rows for grid columns the XML lacks, so saved columns come first and new ones follow.
 */
using BrivaVio;
using TalleTor.Constants;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;

namespace TalleTor.DataModel {
    public class DevExpReportConfigurationViewModel {

        /// <summary>
        /// Supplies the MenuItemId and UserRoleId attributes written on save.
        /// </summary>
        public ReportConfigurationHeaderData _headerData;
        public ObservableCollection<DevExpReportConfigurationData> _bodyDataSource;


        public DevExpReportConfigurationViewModel() {
            _headerData = new ReportConfigurationHeaderData();
            _bodyDataSource = new ObservableCollection<DevExpReportConfigurationData>();
        }

        /// <summary>
        /// Returns the session's user-role entries with an Administrators entry of id 1 inserted at
        /// index 0, so it leads any list bound to the result.
        /// </summary>
        public List<CommonMstData> GetUsersRoleList() {
            var userdata = LoginUserSession._LoginMstDataList.Where(x => x.TypeId.Equals(Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.UserRoles))).ToList();
            var admin = new CommonMstData(1, "Administrators");
            userdata.Insert(0, admin);
            return userdata;
        }

        public XElement GetXElementForSave() {
            XElement parentELement = new XElement("ReportConfiguration",
                           new XAttribute("MenuItemId", _headerData.Report.MenuItemId),
                           new XAttribute("UserRoleId", _headerData.UserRole.Id));

            var reportDataEle = new XElement("ReportData");
            int count = 0;
            foreach (var data in _bodyDataSource) {
                if(count < _bodyDataSource.Count) {
                    // A row is saved if it has a caption, if its width differs from its design
                    // width, or if it is hidden. An uncaptioned, unhidden row with width 120 and
                    // design width 120 is skipped.
                    if (!(string.IsNullOrEmpty(data.Caption) && data.DesignWidth == data.Width) || data.IsHidden) {
                        // RNo counts only saved rows, so if the first row is skipped, the second
                        // row gets RNo 1.
                        count++;
                        // Booleans are written as 0 or 1, which is the form
                        // GetReportConfigurationData reads back.
                        var xele = new XElement("Data",
                                       new XAttribute("RNo", count),
                                       new XAttribute("RNoPosition", data.RNoPosition),
                                       new XAttribute("ColumnName", data.ColumnName),
                                       new XAttribute("Caption", data.Caption),
                                       new XAttribute("DesignWidth", Convert.ToInt32(data.DesignWidth)),
                                       new XAttribute("Width", Convert.ToInt32(data.Width)),
                                       new XAttribute("IsHidden", Convert.ToInt32(data.IsHidden)),
                                       new XAttribute("GroupSum", Convert.ToInt32(data.GroupSum))
                                   );
                        reportDataEle.Add(xele);
                    }
                }
            }
            // ReportData is left out when no row qualifies, and the loaders then find no rows.
            if (reportDataEle.HasElements) {
                parentELement.Add(reportDataEle);
            }
            return parentELement;
        }

        public ObservableCollection<DevExpReportConfigurationData> GetReportDataGridConfigValues(XElement XEle) {
            ObservableCollection<DevExpReportConfigurationData> configData = new ObservableCollection<DevExpReportConfigurationData>();
            foreach (var ele in XEle.Elements()) {
                if (ele.Name.ToString() == "ReportData") {
                    foreach (var xele in ele.Elements()) {
                        // Besides filling configData, this call appends the same row to
                        // _bodyDataSource.
                        DevExpReportConfigurationData reportConfigData = GetReportConfigurationData(xele);
                        configData.Add(reportConfigData);
                    }
                }

            }
            return configData;
        }

        public ObservableCollection<DevExpReportConfigurationData> SetTheRetrivedXElementData(XElement xElement, List<DataGridColumn> list) {
            List<string> existingList = new List<string>();
            foreach (var ele in xElement.Elements()) {
                if (ele.Name.ToString() == "ReportData") {
                    foreach (var xele in ele.Elements()) {
                        DevExpReportConfigurationData reportConfigData = GetReportConfigurationData(xele);
                        existingList.Add(reportConfigData.ColumnName);
                    }
                }
            }
            // Each grid column's Header is compared with the saved ColumnName values, so a column
            // that is already saved is not added again.
            var dictDataGridCol = list.Where(colName => !existingList.Contains<object>(colName.Header));
            foreach (DataGridTextColumn gridColumn in dictDataGridCol) {
                if (gridColumn.Header != null) {
                    // A new column gets no caption and equal width and design width, so
                    // GetXElementForSave skips it unless it is hidden or edited.
                    _bodyDataSource.Add(new DevExpReportConfigurationData() { ColumnName = gridColumn.Header.ToString(), DesignWidth = Convert.ToInt32(gridColumn.Width.Value), Width = Convert.ToInt32(gridColumn.Width.Value) });
                }
            }
            return _bodyDataSource;
        }


        /// <summary>
        /// Each Data element must carry all six attributes read here, because a missing one makes
        /// Attribute return null. RNo and RNoPosition are not read back. An IsHidden or GroupSum
        /// value of 1 becomes true and 0 becomes false.
        /// </summary>
        private DevExpReportConfigurationData GetReportConfigurationData(XElement xele) {
            DevExpReportConfigurationData reportConfigData = new DevExpReportConfigurationData();
            reportConfigData.ColumnName = xele.Attribute("ColumnName").Value;
            reportConfigData.Caption = xele.Attribute("Caption").Value;
            reportConfigData.DesignWidth = Convert.ToInt32(xele.Attribute("DesignWidth").Value);
            reportConfigData.Width = Convert.ToInt32(xele.Attribute("Width").Value);
            reportConfigData.IsHidden = Convert.ToBoolean(Convert.ToInt32(xele.Attribute("IsHidden").Value));
            reportConfigData.GroupSum = Convert.ToBoolean(Convert.ToInt32(xele.Attribute("GroupSum").Value));
            _bodyDataSource.Add(reportConfigData);
            return reportConfigData;
        }
    }
}
