/*
 * Keeps one report's column layout for a user role: _headerData names the report and role, and
 * _bodyDataSource holds one settings row per column. GetXElementForSave writes that state as a
 * ReportConfiguration element, keeping only rows that differ from their defaults. Both loaders
 * parse the ReportData children through GetReportConfigurationData, which appends each row to
 * _bodyDataSource as well as returning it. SetTheRetrivedXElementData then adds rows for grid
 * columns that the XML lacks. Nothing clears _bodyDataSource, so every load call on one instance
 * adds the saved rows again.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Serialization;
using System.Xml.Linq;
using System.Windows.Controls;


namespace PrivoLia
{
    public class DevExpReportConfigurationViewModel

    {
       
        #region <<member>> 
        public ReportConfigurationHeaderData _headerData;
        public ObservableCollection<DevExpReportConfigurationData> _bodyDataSource;
        #endregion

        #region  <<constructor>>
        public DevExpReportConfigurationViewModel()
        {
            _headerData = new ReportConfigurationHeaderData();
            _bodyDataSource = new ObservableCollection<DevExpReportConfigurationData>();
        }
        #endregion


        #region <<user role list>>
        /// <summary>
        /// get user role list
        /// </summary>
        /// <returns>list</returns>
        public List<CommonMstData> GetUsersRoleList()
        {
            // ToList makes a new list, so the insert below leaves the session data as it was.
            List<CommonMstData> list = LoginUserSession._LoginMstDataList.Where(x => x.TypeId.Equals(Convert.ToInt32(MstTypeId.UserRoles))).ToList();
            // A fixed Administrators entry with id 1 always comes first, ahead of the session's
            // roles.
            CommonMstData administrator = new CommonMstData(1, "Administrators");
            list.Insert(0, administrator);
            return list;
        }
        #endregion

        #region <<Get Element>>
        /// <summary>
        /// Get Element
        /// </summary>
        /// <returns>element</returns>
        public XElement GetXElementForSave()
        {
            XElement Ele = new XElement("ReportConfiguration", new XAttribute("MenuItemId", _headerData.Report.MenuItemId), new XAttribute("UserRoleId", _headerData.UserRole.Id));
            XElement EleForHeader = new XElement("ReportData");

            // Counts written rows only, so saved RNo values have no gaps: if just the first and
            // third rows qualify, they get 1 and 2.
            int RNo = 0;
            foreach (DevExpReportConfigurationData data in _bodyDataSource)
            {
                if (RNo < _bodyDataSource.Count)
                {
                    // A row is saved only when it is off default: it has a caption, a width other
                    // than the design width, is hidden, or has group sum. DesignWidth 100 with
                    // Width 120 is saved; 100 with 100 and nothing else set is skipped.
                    if (!string.IsNullOrEmpty(data.Caption) || data.DesignWidth != data.Width || data.IsHidden || data.GroupSum)
                    {
                        RNo = RNo + 1;
                        XElement XEleUpdate = new XElement("Data", new XAttribute("RNo", RNo), new XAttribute("RNoPosition", data.RNoPosition), new XAttribute("ColumnName", data.ColumnName), new XAttribute("Caption", data.Caption), new XAttribute("DesignWidth", Convert.ToInt32(data.DesignWidth)), new XAttribute("Width", Convert.ToInt32(data.Width)), new XAttribute("IsHidden", Convert.ToInt32(data.IsHidden)), new XAttribute("GroupSum", Convert.ToInt32(data.GroupSum)));
                        EleForHeader.Add(XEleUpdate);

                    }
                }
               
            }
            // With no qualifying row, the root keeps only its two attributes and gives no saved
            // rows to either loader.
            if (EleForHeader.HasElements)
            {
                Ele.Add(EleForHeader);
            }
            return Ele;
        }
        #endregion

        #region <<get data grid config values>>
        /// <summary>
        /// Get Data Grid Config Values
        /// </summary>
        /// <param name="XEle"></param>
        /// <returns>data</returns>
        public ObservableCollection<DevExpReportConfigurationData> GetReportDataGridConfigValues(XElement XEle)
        {
            ObservableCollection<DevExpReportConfigurationData> data = new ObservableCollection<DevExpReportConfigurationData>();

            DevExpReportConfigurationData newData;
            foreach (XElement Ele in XEle.Elements())
            {
                if (Ele.Name.ToString() == "ReportData")
                {
                    foreach (XElement headerEle in Ele.Elements())
                    {
                        newData = GetReportConfigurationData(headerEle);
                        data.Add(newData);
                    }
                }
            }
            return data;
        }
        #endregion


        /// <summary>
        /// Grid columns whose header matches no saved ColumnName get a default row with no caption
        /// and both widths taken from the column's current width.
        /// </summary>
        public ObservableCollection<DevExpReportConfigurationData> SetTheRetrivedXElementData(XElement xElement, List<DataGridColumn> list)
        {
            List<string> existingList = new List<string>();
            DevExpReportConfigurationData newData;
            foreach (XElement Ele in xElement.Elements())
            {
                if (Ele.Name.ToString() == "ReportData")
                {
                    foreach (XElement headerEle in Ele.Elements())
                    {
                        newData = GetReportConfigurationData(headerEle);
                        existingList.Add(newData.ColumnName);
                    }
                }
            }
            // Header is an object, so matching uses object equality: only a header string equal to
            // a saved name counts as already saved.
            IEnumerable<DataGridColumn> newList = list.Where(colName => !existingList.Contains(colName.Header));
            foreach (DataGridTextColumn col in newList)
            {
                if (col.Header != null)
                {
                    // Convert.ToInt32 rounds the width, so 120.6 gives 121; the two widths are
                    // equal, which keeps the new row out of the next save until one of its
                    // settings changes.
                    _bodyDataSource.Add(new DevExpReportConfigurationData() { ColumnName = col.Header.ToString(), DesignWidth = Convert.ToInt32(col.Width.Value), Width = Convert.ToInt32(col.Width.Value) });
                }
            }
            return _bodyDataSource;
        }

        /// <summary>
        /// A missing attribute makes .Value throw, since Attribute returns null for it. Flags go
        /// from text to int to bool, so "0" is false and any other integer is true. RNo is not read
        /// back.
        /// </summary>
        private DevExpReportConfigurationData GetReportConfigurationData(XElement xele)
        {
            DevExpReportConfigurationData data = new DevExpReportConfigurationData();
            data.ColumnName = xele.Attribute("ColumnName").Value;
            data.RNoPosition = Convert.ToInt32(xele.Attribute("RNoPosition").Value);
            data.Caption = xele.Attribute("Caption").Value;
            data.DesignWidth = Convert.ToInt32(xele.Attribute("DesignWidth").Value);
            data.Width = Convert.ToInt32(xele.Attribute("Width").Value);
            data.IsHidden = Convert.ToBoolean(Convert.ToInt32(xele.Attribute("IsHidden").Value));
            data.GroupSum = Convert.ToBoolean(Convert.ToInt32(xele.Attribute("GroupSum").Value));
            _bodyDataSource.Add(data);
            return data;
        }
    }
}
