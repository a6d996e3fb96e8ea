/*
 * Turns the rows of two editable grids into one XML document for importing discount structures.
 * The header grid holds structure names, groups and a quantity base, and the body grid holds
 * dated, per-product quantity and discount lines. Both collections always end with one blank row:
 * the constructor seeds it, `ClearingValues` restores it, and every export loop leaves out the
 * last row. `GetImportingProductsData` assembles the master, structure and edited-name sections.
 * The validation methods decide when a new row may be added, and `GetListOfDiscStructure` reads
 * saved lines back from the database.
 */
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia.ImportModel
{
    public class ImportDiscStructureViewModel
    {
        /// <summary>
        /// Builds master-data XML for the header rows and loads the group and product lists.
        /// </summary>
        private ListHelper lh;
        /// <summary>
        /// Runs the stored-procedure query in `GetListOfDiscStructure`.
        /// </summary>
        private DataConnHelper dch;

        public int _menuItemId;
        public int _masterTypeId;

        public ImportDiscStructureHeaderMstData _importDiscStructureHeaderMstData;
        public ImportDiscStructureBodyMstData _importDiscStructureBodyMstData;

        /// <summary>
        /// Header grid rows; the final row is the blank entry row and is never exported.
        /// </summary>
        public ObservableCollection<ImportDiscStructureHeaderMstData> _importDiscStructureHeaderMstDataSource;
        public ObservableCollection<ImportDiscStructureBodyMstData> _importDiscStructureBodyMstDataSource;

        public List<MstType> GroupList { get; set; }
        public List<CommonMstData> ItemList = new List<CommonMstData>();

        /// <summary>
        /// Seeds each grid with one blank row. It also fills the group list for discount-structure
        /// names and the product list that the body grid picks from.
        /// </summary>
        public ImportDiscStructureViewModel()
        {
            lh = new ListHelper();
            dch = new DataConnHelper();

            _menuItemId = Convert.ToInt32(MenuItemId.ImportDiscountStructures);
            _masterTypeId = Convert.ToInt32(MstTypeId.DiscountStructureName);

            _importDiscStructureHeaderMstData = new ImportDiscStructureHeaderMstData();
            _importDiscStructureBodyMstData = new ImportDiscStructureBodyMstData();

            _importDiscStructureBodyMstDataSource = new ObservableCollection<ImportDiscStructureBodyMstData>();
            _importDiscStructureHeaderMstDataSource = new ObservableCollection<ImportDiscStructureHeaderMstData>();

            _importDiscStructureBodyMstDataSource.Add(new ImportDiscStructureBodyMstData());
            _importDiscStructureHeaderMstDataSource.Add(new ImportDiscStructureHeaderMstData());

            GroupList = lh.GetGroupList(MstTypeId.DiscountStructureName);
            ItemList = lh.GetTop50MastersFromDataBase(MstTypeId.Products, MasterType.ProductsList);
        }

        /// <summary>
        /// Returns a single `ImportDiscStructure` root with three children in this order: `Master`,
        /// `DiscStructure` and `MstEdited`. `isReplace` is only written as the `IsReplace`
        /// attribute of `DiscStructure`.
        /// </summary>
        public XElement GetImportingProductsData(int isReplace)
        {
            XElement bulkDiscStructureInsertRoot = new XElement("ImportDiscStructure");

            XElement mstroot = GetMastersXelementFromDataGrid();

            XElement discStructureRoot = GetDiscSStructureXelementFromDataGrid(isReplace);

            XElement editedRoot = EditedMasterData();

            bulkDiscStructureInsertRoot.Add(mstroot, discStructureRoot, editedRoot);

            return bulkDiscStructureInsertRoot;
        }

        /// <summary>
        /// New master ids start at `_importDiscStructureHeaderMstData.BaseData.Id` and rise by one
        /// per exported row, using a local counter that leaves the field unchanged. For example, a
        /// start Id of 100 with three rows (the last one blank) gives ids 100 and 101.
        /// </summary>
        public XElement GetMastersXelementFromDataGrid()
        {
            XElement rootM = new XElement("Master");
            int recNo = 0;
            long newTransId = _importDiscStructureHeaderMstData.BaseData.Id;

            foreach (ImportDiscStructureHeaderMstData mst in _importDiscStructureHeaderMstDataSource)
            {
                recNo++;
                // Rows are counted from 1, so this test drops only the last row, the blank entry
                // row.
                if (recNo < _importDiscStructureHeaderMstDataSource.Count)
                {
                    CommonMstData md = new CommonMstData();
                    md.Id = newTransId++;
                    md.Name = mst.BaseData.Name;
                    md.TypeId = _masterTypeId;
                    md.ParentId = mst.GroupData.Id;
                    md.Code = mst.BaseData.Code;
                    md.Description = mst.BaseData.Description;

                    XElement rootMD = lh.GetMasterDataXElement(md);
                    // The quantity base goes in a child element of each master, tied to it by
                    // `MstId`. `TransId` carries `_masterTypeId`.
                    XElement disStrRoot = new XElement("DiscStructureHeaderData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _masterTypeId),
                        new XAttribute("MstId", md.Id),
                        new XAttribute("QtyBase", mst.QtyBase));
                    rootMD.Add(disStrRoot);

                    rootM.Add(rootMD);
                }
            }
            return rootM;
        }

        public XElement GetDiscSStructureXelementFromDataGrid(int isReplace)
        {
            // Each body row except the last becomes a `DiscStructureBodyData` element. `RNo` is
            // its 1-based grid position.
            XElement rootT = new XElement("DiscStructure", new XAttribute("IsReplace", isReplace));
            int recNo = 0;

            foreach (ImportDiscStructureBodyMstData discStructure in _importDiscStructureBodyMstDataSource)
            {
                recNo++;
                if (recNo < _importDiscStructureBodyMstDataSource.Count)
                {
                    XElement rootM1 = new XElement("DiscStructureBodyData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _masterTypeId),
                        new XAttribute("RNo", recNo),
                        new XAttribute("Name", discStructure.BaseData.Name),
                        new XAttribute("EffectiveFrom", discStructure.EffectiveFrom.ToString("yyyy-MM-dd")),
                        new XAttribute("ItemId", discStructure.Product.Id),
                        new XAttribute("Qty", discStructure.Qty),
                        new XAttribute("DiscRate", discStructure.DiscRate),
                        new XAttribute("DiscPerQty", discStructure.DiscPerQty));

                    rootT.Add(rootM1);
                }
            }
            return rootT;
        }

        /// <summary>
        /// Lists the structure names used in body rows that do not appear among the header names.
        /// For example, header names {A} and body names {A, B, B} give one `MstEditedData` element
        /// for B. Blank and empty names are ignored on both sides. If an exception is thrown, the
        /// element is returned with whatever children it already had.
        /// </summary>
        public XElement EditedMasterData()
        {
            XElement rootT = new XElement("MstEdited", new XAttribute("TypeId", _masterTypeId));
            try
            {
                List<string> MstList = _importDiscStructureHeaderMstDataSource.Select(x => x.BaseData.Name).Distinct().Where(x => !string.IsNullOrEmpty(x)).ToList();
                List<string> MasterList = _importDiscStructureBodyMstDataSource.Select(x => x.BaseData.Name).Distinct().Where(x => !string.IsNullOrEmpty(x)).ToList();
                List<string> l = new List<string>();
                l.AddRange(MasterList);
                List<string> l1 = new List<string>();
                l1 = l.Select(x => x).Distinct().ToList();
                List<string> l2 = new List<string>();
                l2 = l1.Except(MstList).ToList();

                foreach (string item in l2)
                {
                    XElement rootEd = new XElement("MstEditedData", new XAttribute("Name", item));
                    rootT.Add(rootEd);
                }
            }
            catch { }

            return rootT;
        }

        /// <summary>
        /// Resets both grids to a single blank row each, matching the constructor's state.
        /// </summary>
        public void ClearingValues()
        {
            _importDiscStructureHeaderMstDataSource.Clear();
            _importDiscStructureBodyMstDataSource.Clear();

            _importDiscStructureHeaderMstDataSource.Add(new ImportDiscStructureHeaderMstData());
            _importDiscStructureBodyMstDataSource.Add(new ImportDiscStructureBodyMstData());
        }

        /// <summary>
        /// Returns false as soon as any header row, the blank one included, has no name or no group
        /// name. An empty collection returns true.
        /// </summary>
        public bool CanAddMasterNewRow()
        {
            foreach (ImportDiscStructureHeaderMstData data in _importDiscStructureHeaderMstDataSource)
            {
                if (string.IsNullOrEmpty(data.BaseData.Name) ||
                    string.IsNullOrEmpty(data.GroupData.Name))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Returns false if the body grid is empty or if any row has no name or product name. It
        /// also returns false if two rows share the same effective date, product id, name and
        /// quantity. For example, two rows for product 5, name X, quantity 10 on the same day make
        /// the match count 2 and block a new row. The check compares every row with every other,
        /// which is quadratic in row count.
        /// </summary>
        public bool CanAddDiscStructureNewRow()
        {
            if (_importDiscStructureBodyMstDataSource.Count > 0)
            {
                foreach (ImportDiscStructureBodyMstData data in _importDiscStructureBodyMstDataSource)
                {
                    List<ImportDiscStructureBodyMstData> list = _importDiscStructureBodyMstDataSource.Where(x => x.EffectiveFrom.Date.Equals(data.EffectiveFrom.Date)
                                                                && x.Product.Id.Equals(data.Product.Id)
                                                                && x.BaseData.Name.Equals(data.BaseData.Name)
                                                                && x.Qty.Equals(data.Qty)).ToList();
                    // The list always contains the row itself, so a count above 1 means a
                    // duplicate.
                    if (list != null && list.Count > 1)
                        return false;

                    if (string.IsNullOrEmpty(data.BaseData.Name) ||
                        string.IsNullOrEmpty(data.Product.Name))
                    {
                        return false;
                    }
                }
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Sends a request with two `DiscStructure` filters, one for the masters menu and one for
        /// the import menu, to `GetMasterFilterDetails`. Each child element of the returned XML
        /// becomes one body row. An empty or null result gives an empty list.
        /// </summary>
        public List<ImportDiscStructureBodyMstData> GetListOfDiscStructure()
        {
            List<ImportDiscStructureBodyMstData> list = new List<ImportDiscStructureBodyMstData>();
            XElement root = new XElement("Disc",
                new XElement("DiscStructure",
                new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.Masters_DiscStructures)))
                );
            XElement _rootAll = new XElement("DiscStructure", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.ImportDiscountStructures)));
            root.Add(_rootAll);
            string result = dch.GetResultFromDataBase(SPName.GetMasterFilterDetails.ToString(), root, TransType.ImportMstType.ToString());

            if (!string.IsNullOrEmpty(result))
            {
                XElement root1 = XElement.Parse(result);
                foreach (XElement element in root1.Elements())
                {
                    ImportDiscStructureBodyMstData bodyMstData = new ImportDiscStructureBodyMstData();
                    // The product master is looked up by the `ItemId` string. The other fields are
                    // parsed straight from their attributes, so a missing or malformed attribute
                    // throws.
                    if ((string)element.Attribute("ItemId").Value != null)
                    {
                        bodyMstData.Product = lh.GetMasterDataFromDataBaseUsingMstId((string)element.Attribute("ItemId").Value);
                    }
                    bodyMstData.EffectiveFrom = Convert.ToDateTime(element.Attribute("EffectiveFrom").Value);
                    bodyMstData.BaseData.Name = (string)element.Attribute("Name").Value;
                    bodyMstData.Qty = Convert.ToInt32(element.Attribute("Qty").Value);

                    list.Add(bodyMstData);
                }
            }
            return list;
        }
    }
}
