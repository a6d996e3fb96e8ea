/*
 * Holds a discount-structure master being edited (a header with a QtyBase value plus two row
 * collections), checks the rows and turns everything into an XML element for saving. The
 * constructor and ClearingValues leave each row collection holding one new default row. The save
 * builders and the validators treat the last row of each collection as that entry row: its fields
 * are neither written nor required, though it still takes part in the duplicate check. The
 * header's QtyBase picks the validation rules for both collections: zero keys rows by date and
 * product, and non-zero adds quantity to the key.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia.MastersModel
{
    #region View Model Class - DiscStructureMstViewModel
    // View Model Class - DiscStructureMstViewModel
    public class DiscStructureMstViewModel
    {
        #region Defines
        // Common For All
        public DiscStructureMstHeaderData _discStructureMstHeaderData;
        /// <summary>
        /// Rows of the main discount grid; the last element is never written by
        /// GetDiscStructureBodyDataXElement and is exempt from the field checks in
        /// DiscStructureBodyValidation.
        /// </summary>
        public ObservableCollection<DiscStructureMstBodyData> _discStructureMstBodyDataSource;
        /// <summary>
        /// Rows of the combo grid, handled with the same last-row rule by GetComboBodyDataXElement
        /// and ComboBodyValidation.
        /// </summary>
        public ObservableCollection<ComboMstBodyData> _comboMstBodyDataSource;

        public List<MstType> GroupList;  // Dummy
        public List<CommonMstData> DiscStructureItemList;
        public List<CommonMstData> ComboItemList;

        /// <summary>
        /// Helper that builds the shared master-data element in GetXElementDataForSave.
        /// </summary>
        private ListHelper lh;
        #endregion

        #region Constructor
        // Constructor
        public DiscStructureMstViewModel()
        {
            // Each collection gets one default row here, so the last-row skip in the save and
            // validation methods has a row to skip; with only these defaults, both validators
            // return false because no row comes before the last.
            lh = new ListHelper();
            _discStructureMstHeaderData = new DiscStructureMstHeaderData();
            _discStructureMstBodyDataSource = new ObservableCollection<DiscStructureMstBodyData>();
            _discStructureMstBodyDataSource.Add(new DiscStructureMstBodyData());
            _comboMstBodyDataSource = new ObservableCollection<ComboMstBodyData>();
            _comboMstBodyDataSource.Add(new ComboMstBodyData());
            GroupList = new List<MstType>();
            DiscStructureItemList = new List<CommonMstData>();
            ComboItemList = new List<CommonMstData>();
        }
        #endregion

        #region Convert XML Document
        // Saving Converting XML Document
        public XElement GetXElementDataForSave()
        {
            // Produces Mst > base-data element > DiscStructureHeader, DiscStructureBody and
            // ComboDiscStructureBody, in that order; the base-data element comes from
            // ListHelper.GetMasterDataXElement, so its own name and attributes are set there.
            XElement xeDetailMaster = new XElement("Mst");
            XElement xeBaseData = lh.GetMasterDataXElement(_discStructureMstHeaderData.BaseData);
            XElement xeDiscStructureHeaderData = GetDiscStructureHeaderDataXElement();
            xeBaseData.Add(xeDiscStructureHeaderData);
            XElement xeDiscStructureBody = GetDiscStructureBodyDataXElement();
            xeBaseData.Add(xeDiscStructureBody);
            XElement xeComboBody = GetComboBodyDataXElement();
            xeBaseData.Add(xeComboBody);
            xeDetailMaster.Add(xeBaseData);

            return xeDetailMaster;
        }
        /// <summary>
        /// Wraps a single DiscStructureHeaderData element; MenuItemId and TransId both carry
        /// BaseData.TypeId, and QtyBase is written as stored.
        /// </summary>
        private XElement GetDiscStructureHeaderDataXElement()
        {
            XElement xeDiscStructureHeader = new XElement("DiscStructureHeader",
                                                                new XElement("DiscStructureHeaderData",
                                                                    new XAttribute("MenuItemId", _discStructureMstHeaderData.BaseData.TypeId),
                                                                    new XAttribute("TransId", _discStructureMstHeaderData.BaseData.TypeId),
                                                                    new XAttribute("MstId", _discStructureMstHeaderData.BaseData.Id),
                                                                    new XAttribute("QtyBase", _discStructureMstHeaderData.QtyBase)
                                                                    )
                                                        );
            return xeDiscStructureHeader;
        }
        public XElement GetDiscStructureBodyDataXElement()
        {
            XElement xeDiscStructureBody = new XElement("DiscStructureBody");
            // count is the 1-based position of the current row, and a row is written only while
            // count is below Count. With 3 rows, rows 1 and 2 are written with RNo 1 and 2 and row
            // 3 is dropped, and a single-row collection yields an empty DiscStructureBody element.
            int count = 0;
            foreach (DiscStructureMstBodyData bodydata in _discStructureMstBodyDataSource)
            {
                count = count + 1;
                if (count < _discStructureMstBodyDataSource.Count)
                {
                    // EffectiveFrom is written from DateAsyyyyMMdd, while the validator compares
                    // EffectiveFrom.Date; Qty, DiscRate and DiscPerQty go out as held on the row,
                    // so a Qty set to 0 by DiscStructureBodyValidation is written as 0.
                    XElement xeDiscStructureBodyData = new XElement("DiscStructureBodyData",
                                                new XAttribute("MenuItemId", _discStructureMstHeaderData.BaseData.TypeId),
                                                new XAttribute("TransId", _discStructureMstHeaderData.BaseData.TypeId),
                                                new XAttribute("RNo", count),
                                                new XAttribute("MstId", _discStructureMstHeaderData.BaseData.Id),
                                                new XAttribute("EffectiveFrom", bodydata.DateAsyyyyMMdd),
                                                new XAttribute("ItemId", bodydata.Product.Id),
                                                new XAttribute("Qty", bodydata.Qty),
                                                new XAttribute("DiscRate", bodydata.DiscRate),
                                                new XAttribute("DiscPerQty", bodydata.DiscPerQty),
                                                new XAttribute("AddlDiscRate", bodydata.AddlDiscRate)
                                               );
                    xeDiscStructureBody.Add(xeDiscStructureBodyData);
                }
            }
            return xeDiscStructureBody;
        }
        public XElement GetComboBodyDataXElement()
        {
            XElement xeComboBody = new XElement("ComboDiscStructureBody");
            // Same 1-based counter and last-row skip as the discount body: with 2 rows only row 1
            // is written, with RNo 1.
            int count = 0;
            foreach (ComboMstBodyData bodydata in _comboMstBodyDataSource)
            {
                count = count + 1;
                if (count < _comboMstBodyDataSource.Count)
                {
                    // Attribute names differ from the row's properties: Product.Id goes to
                    // ChitNameId, Qty to ChitNo, DiscRate to Raised and DiscPerQty to
                    // ProcessingFee, while BranchId, ChitName, MemberName, MemberRec and Remarks
                    // get fixed zero or empty values on every row.
                    XElement xeComboBodyData = new XElement("ComboDiscStructureBodyData",
                                                new XAttribute("MenuItemId", _discStructureMstHeaderData.BaseData.TypeId),
                                                new XAttribute("TransId", _discStructureMstHeaderData.BaseData.TypeId),
                                                new XAttribute("RNo", count),
                                                new XAttribute("MstId", _discStructureMstHeaderData.BaseData.Id),
                                                new XAttribute("Date", bodydata.DateAsyyyyMMdd),
                                                new XAttribute("ChitNameId", bodydata.Product.Id),
                                                new XAttribute("ChitNo", bodydata.Qty),
                                                new XAttribute("Raised", bodydata.DiscRate),
                                                new XAttribute("ProcessingFee", bodydata.DiscPerQty),
                                                new XAttribute("BranchId", 0),
                                                new XAttribute("ChitName", string.Empty),
                                                new XAttribute("MemberName", string.Empty),
                                                new XAttribute("MemberRec", 0m),
                                                new XAttribute("Remarks", string.Empty)
                                               );
                    xeComboBody.Add(xeComboBodyData);
                }
            }
            return xeComboBody;
        }
        #endregion

        #region Validation
        // Validation
        public bool DiscStructureBodyValidation()
        {
            // Returns true only if at least one row before the last passes and no row fails. Any
            // failure returns false at once, so later rows go unchecked, and rows that passed
            // earlier may already have had Qty reset. An empty collection, or one holding only the
            // entry row, returns false.
            List<DiscStructureMstBodyData> lstStructureData = new List<DiscStructureMstBodyData>();
            bool valid = false;
            int StructureDataCount = 0;

            if (_discStructureMstBodyDataSource.Count > 0)
            {
                // A QtyBase of zero keys rows by effective date plus product, and each checked row
                // needs a product id above zero and a DiscRate above zero.
                if (_discStructureMstHeaderData.QtyBase == 0)
                {
                    foreach (DiscStructureMstBodyData bodydata in _discStructureMstBodyDataSource)
                    {
                        StructureDataCount = StructureDataCount + 1;
                        // Each row matches itself, so a result above one means another row shares
                        // its calendar day (time ignored through .Date) and product. The last row
                        // is compared too, so an entry row with the same date and product as a
                        // filled row makes the method return false.
                        lstStructureData = (from x in _discStructureMstBodyDataSource
                                             where (x.EffectiveFrom.Date.Equals(bodydata.EffectiveFrom.Date) &&
                                                    x.Product.Id.Equals(bodydata.Product.Id))
                                             select x).ToList();
                        if (lstStructureData != null && lstStructureData.Count > 1)
                        {
                            return false;
                        }
                        else
                        {
                            // StructureDataCount equals Count only on the last row, so the field
                            // checks below skip exactly that row.
                            if (StructureDataCount < _discStructureMstBodyDataSource.Count)
                            {
                                if (bodydata.Product.Id > 0 && bodydata.DiscRate > 0)
                                {
                                    valid = true;
                                    // Quantity plays no part in this mode, so Qty is overwritten
                                    // with 0 on each passing row; this changes the row objects
                                    // held in the collection.
                                    bodydata.Qty = 0;
                                }
                                else
                                {
                                    return false;
                                }
                            }
                        }
                    }
                    return valid;
                }
                else
                {
                    // A non-zero QtyBase keys rows by date, product and quantity, so the same
                    // product on the same date may appear at different quantities, e.g. one row
                    // with Qty 10 and another with Qty 20.
                    foreach (DiscStructureMstBodyData bodydata in _discStructureMstBodyDataSource)
                    {
                        StructureDataCount = StructureDataCount + 1;
                        lstStructureData = (from x in _discStructureMstBodyDataSource
                                             where (x.EffectiveFrom.Date.Equals(bodydata.EffectiveFrom.Date) &&
                                                    x.Product.Id.Equals(bodydata.Product.Id) &&
                                                    x.Qty.Equals(bodydata.Qty))
                                             select x).ToList();
                        if (lstStructureData != null && lstStructureData.Count > 1)
                        {
                            return false;
                        }
                        else
                        {
                            if (StructureDataCount < _discStructureMstBodyDataSource.Count)
                            {
                                if (bodydata.Product.Id > 0 && bodydata.Qty > 0)
                                {
                                    // A quantity row needs a positive DiscRate or a positive
                                    // DiscPerQty; either one is enough, and both at zero fails.
                                    if (bodydata.DiscRate > 0 || bodydata.DiscPerQty > 0)
                                    {
                                        valid = true;
                                    }
                                    else
                                    {
                                        return false;
                                    }
                                }
                                else
                                {
                                    return false;
                                }
                            }
                        }
                    }
                    return valid;
                }
            }
            else
            {
                return valid;
            }
        }
        /// <summary>
        /// Applies the same two rule sets to the combo rows, still chosen by the discount header's
        /// QtyBase, with the same early return on the first duplicate or incomplete row and the
        /// same Qty reset in the zero mode.
        /// </summary>
        public bool ComboBodyValidation()
        {
            List<ComboMstBodyData> lsCombotData = new List<ComboMstBodyData>();
            bool valid = false;
            int ComboDataCount = 0;

            if (_comboMstBodyDataSource.Count > 0)
            {
                if (_discStructureMstHeaderData.QtyBase == 0)
                {
                    foreach (ComboMstBodyData bodydata in _comboMstBodyDataSource)
                    {
                        ComboDataCount = ComboDataCount + 1;
                        lsCombotData = (from x in _comboMstBodyDataSource
                                            where (x.EffectiveFrom.Date.Equals(bodydata.EffectiveFrom.Date) &&
                                                   x.Product.Id.Equals(bodydata.Product.Id))
                                            select x).ToList();
                        if (lsCombotData != null && lsCombotData.Count > 1)
                        {
                            return false;
                        }
                        else
                        {
                            if (ComboDataCount < _comboMstBodyDataSource.Count)
                            {
                                if (bodydata.Product.Id > 0 && bodydata.DiscRate > 0)
                                {
                                    valid = true;
                                    bodydata.Qty = 0;
                                }
                                else
                                {
                                    return false;
                                }
                            }
                        }
                    }
                    return valid;
                }
                else
                {
                    foreach (ComboMstBodyData bodydata in _comboMstBodyDataSource)
                    {
                        ComboDataCount = ComboDataCount + 1;
                        lsCombotData = (from x in _comboMstBodyDataSource
                                            where (x.EffectiveFrom.Date.Equals(bodydata.EffectiveFrom.Date) &&
                                                   x.Product.Id.Equals(bodydata.Product.Id) &&
                                                   x.Qty.Equals(bodydata.Qty))
                                            select x).ToList();
                        if (lsCombotData != null && lsCombotData.Count > 1)
                        {
                            return false;
                        }
                        else
                        {
                            if (ComboDataCount < _comboMstBodyDataSource.Count)
                            {
                                if (bodydata.Product.Id > 0 && bodydata.Qty > 0)
                                {
                                    if (bodydata.DiscRate > 0 || bodydata.DiscPerQty > 0)
                                    {
                                        valid = true;
                                    }
                                    else
                                    {
                                        return false;
                                    }
                                }
                                else
                                {
                                    return false;
                                }
                            }
                        }
                    }
                    return valid;
                }
            }
            else
            {
                return valid;
            }
        }
        #endregion

        #region Clear
        // Clear
        public void ClearingValues()
        {
            // Resets only the text fields and QtyBase; BaseData.Id and TypeId keep their values,
            // so XML built afterwards still carries them.
            _discStructureMstHeaderData.BaseData.Name = string.Empty;
            _discStructureMstHeaderData.BaseData.Code = string.Empty;
            _discStructureMstHeaderData.BaseData.Description = string.Empty;
            _discStructureMstHeaderData.QtyBase = 0;
            // Each collection is refilled with one new default row, matching the state the
            // constructor sets up.
            _discStructureMstBodyDataSource.Clear();
            _discStructureMstBodyDataSource.Add(new DiscStructureMstBodyData());
            _comboMstBodyDataSource.Clear();
            _comboMstBodyDataSource.Add(new ComboMstBodyData());
        }
        #endregion
    }
    #endregion
}
