/*
 * Keeps one item master record and its list of measurement rows, and turns them into XML for
 * saving. The constructor starts the grid with a single empty measurement row, and ClearingValues
 * brings back that same state. SaveItemsMstDataXElement nests the master element from ListHelper
 * inside a Mst root. It then appends an ItemMeasurements element built from every row except the
 * last.
 */
using TalleTor.Constants;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia.TMSModel
{
    public class ItemsMasterViewModel
    {
        public ItemsData ItemMstData;
        public List<MstType> GroupList { get; set; }
        public ItemMstMeasurementsData _measurementsData;
        /// <summary>
        /// The grid source always holds at least one row after construction or clearing, and the
        /// last row is left out of the saved XML.
        /// </summary>
        public ObservableCollection<ItemMstMeasurementsData> _measurementsDataSource;
        ListHelper lh;
        
        public ItemsMasterViewModel() 
        {
            ItemMstData = new ItemsData();
            _measurementsData = new ItemMstMeasurementsData();
            _measurementsDataSource = new ObservableCollection<ItemMstMeasurementsData>();
            _measurementsDataSource.Add(_measurementsData);
            GroupList = new List<MstType>();
            lh = new ListHelper();
        }

        /// <summary>
        /// Resets only the name, code and description of the master data; other fields such as Id
        /// and TypeId keep their values.
        /// </summary>
        public void ClearingValues()
        {
            ItemMstData.BaseData.Name = String.Empty;
            ItemMstData.BaseData.Code = String.Empty;
            ItemMstData.BaseData.Description = String.Empty;
            _measurementsDataSource.Clear();
            _measurementsDataSource.Add(new ItemMstMeasurementsData());
        }

        /// <summary>
        /// The result has the form Mst &gt; master element &gt; ItemMeasurements, because xe2 is
        /// added to xe1 before xe1 is added to the root.
        /// </summary>
        public XElement SaveItemsMstDataXElement()
        {
            XElement xe = new XElement("Mst");
            XElement xe1 = lh.GetMasterDataXElement(ItemMstData.BaseData);
            XElement xe2 = GetItemMeasurementsXElementData();
            xe1.Add(xe2);
            xe.Add(xe1);
            return xe;
        }

        private XElement SaveMasterDataXElement()
        {
            XElement retXmlDoc = new XElement("MstData", new XAttribute("MstId", ItemMstData.BaseData.Id),
                new XAttribute("Name", ItemMstData.BaseData.Name.Trim()),
                new XAttribute("TypeId", ItemMstData.BaseData.TypeId),
                new XAttribute("ParentId", ItemMstData.BaseData.ParentId),
                new XAttribute("Code", ItemMstData.BaseData.Code.Trim()),
                new XAttribute("Description", ItemMstData.BaseData.Description.Trim()),
                new XAttribute("Inactive", ItemMstData.BaseData.Inactive),
                new XAttribute("GroupId", ItemMstData.BaseData.GroupId)
                );

            return retXmlDoc;
        }

        private XElement GetItemMeasurementsXElementData()
        {
            XElement xe = new XElement("ItemMeasurements");
            int rowNum = 0;
            foreach (ItemMstMeasurementsData pdData in _measurementsDataSource)
            {
                rowNum = rowNum + 1;
                // Skips the final row: with three rows, only rows 1 and 2 are written, with RNo 1
                // and 2, and a single row gives an empty ItemMeasurements element.
                if (rowNum < _measurementsDataSource.Count)
                {
                    // Measurement, DefaultValue and Specification are written as StartTime,
                    // EndTime and LineInfo. TypeId fills both MenuItemId and TransId, and ExamDate
                    // is the time of serialization.
                    XElement xe1 = new XElement("ItemMeasurementsData", new XAttribute("MenuItemId", ItemMstData.BaseData.TypeId),
                    new XAttribute("TransId", ItemMstData.BaseData.TypeId),
                    new XAttribute("RNo", rowNum),
                    new XAttribute("SubjectId", ItemMstData.BaseData.Id),
                    new XAttribute("ExamDate", DateTime.Now),
                    new XAttribute("StartTime", pdData.Measurement),
                    new XAttribute("EndTime", pdData.DefaultValue),
                    new XAttribute("LineInfo", pdData.Specification),
                    new XAttribute("ExamTypeId", 0)
                    );
                    xe.Add(xe1);
                }
            }
            return xe;
        }
    }
}
