/*
 * Backs a screen where the columns of a report grid are given captions, widths and hidden flags
 * for one report and one user role. Saved settings arrive as XML whose ReportData child holds one
 * element per column. GetReportConfigurationData turns each of these into a row and also appends
 * it to _bodyDataSource, so loading through GetReportDataGridConfigValues or
 * SetTheRetrivedXElementData fills that shared collection. SetTheRetrivedXElementData then adds
 * the grid columns that have no saved entry, and GetXElementForSave writes back only the rows that
 * differ from their design. Calling a load method twice without clearing _bodyDataSource adds the
 * rows again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using System.Windows;
using System.Xml.Linq;
using PrivoLia;

namespace PrivoLia
{
    public class ReportConfigurationViewModel
    {
        #region -Variables Declaration-
        public ReportConfigurationHeaderData _headerData;
        public ObservableCollection<ReportConfigurationData> _bodyDataSource;
        #endregion
        public ReportConfigurationViewModel()
        {
            _headerData = new ReportConfigurationHeaderData();
            _bodyDataSource = new ObservableCollection<ReportConfigurationData>();
        }
        #region -Methods-
        #region /* GetUsersRoleList Method */
        /// <summary>
        /// This Method used to Get Users Role List
        /// For Repairing Administrator Uses Role No - 1
        /// </summary>
        public List<CommonMstData> GetUsersRoleList()
        {
            // Keeps the session master rows whose TypeId equals the UserRoles type id as an int.
            // It then inserts a fixed Id 1 entry at index 0, so that entry always comes first.
            List<CommonMstData> usersDataList = LoginUserSession._LoginMstDataList.Where(x => x.TypeId.Equals(Convert.ToInt32(MstTypeId.UserRoles))).ToList();
            CommonMstData data = new CommonMstData(1, "Administrators");
            usersDataList.Insert(0, data);
            return usersDataList;
        }
        #endregion /* END - GetUsersRoleList Method */

        #region /* GetXElementForSave Method */
        /// <summary>
        /// This Method Used to Generate XElement For Save
        /// </summary>
        /// <returns></returns>
        public XElement GetXElementForSave()
        {
            // The header carries the report's MenuItemId and the chosen role's Id, so
            // _headerData.Report and _headerData.UserRole must both be set before this is called.
            XElement xEle = new XElement("ReportConfiguration", new XAttribute("MenuItemId", _headerData.Report.MenuItemId),
                                                                new XAttribute("UserRoleId", _headerData.UserRole.Id));
            XElement rootXEle = new XElement("ReportData");
            int index = 0;
            foreach (ReportConfigurationData row in _bodyDataSource)
            {
                if (index < _bodyDataSource.Count)
                {
                    // A row is saved only when it has a caption, a width different from its design
                    // width, or is hidden, so untouched columns are left out. RNo counts saved
                    // rows only: with three rows where only the second has a caption, one Data
                    // element is written, with RNo 1.
                    if (!string.IsNullOrEmpty(row.Caption) || row.DesignWidth != row.Width || row.IsHidden == true)
                    {
                        index++;
                        XElement childXEle = new XElement("Data", new XAttribute("RNo", index),
                                                                  new XAttribute("RNoPosition", row.RNoPosition),
                                                                  new XAttribute("ColumnName", row.ColumnName),
                                                                  new XAttribute("Caption", row.Caption),
                                                                  new XAttribute("DesignWidth", Convert.ToInt32(row.DesignWidth)),
                                                                  new XAttribute("Width", Convert.ToInt32(row.Width)),
                                                                  new XAttribute("IsHidden", Convert.ToInt32(row.IsHidden)));
                        rootXEle.Add(childXEle);
                    }
                }
            }
            // ReportData is attached only when at least one row was saved, so a save with no
            // changes sends just the header attributes.
            if (rootXEle.HasElements)
            {
                xEle.Add(rootXEle);
            }
           
            return xEle;
        }
        #endregion /* END - GetXElementForSave Method */

        #region /* GetReportDataGridConfigValues Method */
        /// <summary>
        /// This Method Used to Get and Set records for Grid Configuration View
        /// </summary>
        /// <param name="XEle"></param>
        public ObservableCollection<ReportConfigurationData> GetReportDataGridConfigValues(XElement XEle)
        {
            ObservableCollection<ReportConfigurationData> rcDataList = new ObservableCollection<ReportConfigurationData>();
            ReportConfigurationData rcData;
            // Only children named ReportData are read, and every child of such an element becomes
            // one row. Any other element of XEle is skipped.
            foreach (XElement xNode in XEle.Elements())
            {
                if (xNode.Name.ToString() == "ReportData")
                {
                    
                    foreach (XElement childEle in xNode.Elements())
                    {
                        rcData = GetReportConfigurationData(childEle);
                        rcDataList.Add(rcData);
                    }
                }
            }
            return rcDataList;
        }
        #endregion /* END - GetReportDataGridConfigValues Method */
        /// <summary>
        /// This Method used to Set the XMLData for Resource Names or Columns
        /// </summary>
        /// <param name="list"></param>
        /// <param name="xElement"></param>
        public ObservableCollection<ReportConfigurationData> SetTheRetrivedXElementData(XElement xElement, List<DataGridColumn> list)
        {
            ReportConfigurationData rcData;
            List<string> existingList = new List<string>();
            foreach (XElement xNode in xElement.Elements())
            {
                if (xNode.Name.ToString() == "ReportData")
                {
                    foreach (XElement childEle in xNode.Elements())
                    {
                        rcData = GetReportConfigurationData(childEle);
                        existingList.Add(rcData.ColumnName);
                    }
                }
            }

            // Grid columns whose Header already appears among the saved ColumnName values are
            // skipped. The test is plain equality between the header object and each string, so a
            // header that isn't a string never matches.
            IEnumerable<DataGridColumn> colNameList = list.Where(colName => !existingList.Contains<object>(colName.Header));
            // Each remaining column is cast to DataGridTextColumn, so a column of another type in
            // the list throws InvalidCastException here.
            foreach (DataGridTextColumn row in colNameList)
            {
                if (row.Header != null)
                {
                    // New rows start with DesignWidth and Width both equal to the grid column's
                    // current width, so GetXElementForSave skips them until one of them is
                    // changed. A width of 120.5 becomes 120, because Convert rounds to even.
                    _bodyDataSource.Add(new ReportConfigurationData()
                    {
                        ColumnName = row.Header.ToString(),
                        DesignWidth = Convert.ToInt32(row.Width.Value),
                        Width = Convert.ToInt32(row.Width.Value)
                    });
                }
            }
            
           return _bodyDataSource;
        }

        /// <summary>
        /// This is Method Used to Generate ReportConfiguration Data single record
        /// </summary>
        /// <param name="xele"></param>
        /// <returns></returns>
        private ReportConfigurationData GetReportConfigurationData(XElement xele)
        {
            ReportConfigurationData row = new ReportConfigurationData();

            // Every row element must carry the ColumnName, Caption, DesignWidth, Width and
            // IsHidden attributes. If one is missing, Attribute returns null and reading Value
            // throws. IsHidden is read as an integer, so 0 means false and any other number means
            // true.
            row.ColumnName = xele.Attribute("ColumnName").Value;
            row.Caption = xele.Attribute("Caption").Value;
            row.DesignWidth = Convert.ToInt32(xele.Attribute("DesignWidth").Value);
            row.Width = Convert.ToInt32(xele.Attribute("Width").Value);
            row.IsHidden = Convert.ToBoolean(Convert.ToInt32(xele.Attribute("IsHidden").Value));

            // This append is what fills _bodyDataSource during both load methods, alongside
            // whatever list the caller builds from the returned row.
            _bodyDataSource.Add(row);

            return row;
        }
        #endregion
    }
}
