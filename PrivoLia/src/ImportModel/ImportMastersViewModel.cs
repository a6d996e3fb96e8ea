/*
 * Turns the rows of two editable grids, one for master records and one for groups, into `Master`
 * XML elements through `ListHelper`. The constructor seeds each grid with one row, and both export
 * methods leave out the last row of their grid. Ids come from the `MstId` counter on the seeded
 * row object, which is advanced for each exported row.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Xml.Linq;

namespace PrivoLia.ImportModel
{
    public class ImportMastersViewModel
    {
        private int _menuItemId;
        /// <summary>
        /// The first row object placed in `_importMasterDataSource`. Its `MstId` also serves as the
        /// id counter for exported masters.
        /// </summary>
        public ImportMastersData _importMasterData;
        public ObservableCollection<ImportMastersData> _importMasterDataSource;

        public ImportMastersData _importGroupData;
        public ObservableCollection<ImportMastersData> _importGroupDataSource;

        public List<MstTypeWithGroupListData> TypeList { get; set; }

        public ImportMastersViewModel()
        {
            _menuItemId = Convert.ToInt32(MenuItemId.ImportMasters);
            _importMasterData = new ImportMastersData();
            _importMasterDataSource = new ObservableCollection<ImportMastersData>();
            _importMasterDataSource.Add(_importMasterData);

            _importGroupData = new ImportMastersData();
            _importGroupDataSource = new ObservableCollection<ImportMastersData>();
            _importGroupDataSource.Add(_importGroupData);
        }

        /// <summary>
        /// Each row except the last gets the current `_importMasterData.MstId`, and the counter is
        /// then incremented on that shared object. Calling the method again therefore continues
        /// numbering from where the last call stopped. For example, a counter of 10 and three rows
        /// gives ids 10 and 11 and leaves the counter at 12.
        /// </summary>
        public XElement GetMstXElement_ImportingDataGrid()
        {
            XElement root = new XElement("Master");
            int recNo = 0;
            foreach (ImportMastersData mst in _importMasterDataSource)
            {
                recNo++;
                if (recNo < _importMasterDataSource.Count)
                {
                    CommonMstData md = new CommonMstData();
                    md.Id = _importMasterData.MstId++;
                    md.Name = mst.Name;
                    md.TypeId = mst.Type.Id;
                    md.ParentId = mst.Group.Id;
                    md.Code = mst.Code;
                    md.Description = mst.Description;

                    XElement rootM = new ListHelper().GetMasterDataXElement(md);
                    root.Add(rootM);
                }
            }
            return root;
        }

        /// <summary>
        /// Empties both grids without adding a new row; the seed row objects stay referenced by
        /// their fields.
        /// </summary>
        public void ClearingValues()
        {
            _importMasterDataSource.Clear();
            _importGroupDataSource.Clear();
        }

        /// <summary>
        /// Returns false if any master row lacks a type name or a name. An empty grid returns true.
        /// </summary>
        public bool CanAddNewRow()
        {
            foreach (ImportMastersData data in _importMasterDataSource)
            {
                if (string.IsNullOrEmpty(data.Type.Name) ||
                    string.IsNullOrEmpty(data.Name))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Works like the master export but draws ids from `_importGroupData.MstId` and always sets
        /// `GroupId` to 1.
        /// </summary>
        public XElement GetMstXElement_ImportingGroups()
        {
            XElement root = new XElement("Master");
            int recNo = 0;
            foreach (ImportMastersData mst in _importGroupDataSource)
            {
                recNo++;
                if (recNo < _importGroupDataSource.Count)
                {
                    CommonMstData md = new CommonMstData();
                    md.Id = _importGroupData.MstId++;
                    md.Name = mst.Name;
                    md.TypeId = mst.Type.Id;
                    md.ParentId = mst.Group.Id;
                    md.GroupId = 1;
                    md.Code = mst.Code;
                    md.Description = mst.Description;

                    XElement rootM = new ListHelper().GetMasterDataXElement(md);
                    root.Add(rootM);
                }
            }
            return root;
        }
    }
}
