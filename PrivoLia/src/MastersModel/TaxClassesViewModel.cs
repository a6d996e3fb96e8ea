/*
 * Backs a tax class master form: it holds the record being edited, a grid of GST rate rows whose
 * first row is the current GST row, and lists of groups, tax types and up to 50 tax accounts. The
 * clearing methods reset text, the MRP and posting flags, the eight rates and both sets of eight
 * account references, leaving the tax type and GST grid untouched. GetTaxClassesXElementData nests
 * a TaxType element carrying every rate, flag and account id inside the helper's base master
 * element under a Mst root, and for tax type ids 12 or 13 also nests the GST rate bands from the
 * grid. Building that XML needs the tax type and all sixteen accounts set, so after a clear they
 * must be chosen again.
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
    /// <summary>
    /// All state lives in public fields; the methods below read and write these same instances
    /// rather than taking parameters.
    /// </summary>
    public class TaxClassesViewModel
    {
        public TaxClassMstData _taxClassMstData;
        /// <summary>
        /// Replacing this field with a new object does not change the grid, whose first row stays
        /// the object created in the constructor.
        /// </summary>
        public TaxClassGstData _gstData;
        /// <summary>
        /// Starts with exactly one row; since the last row is never written, a new record saves an
        /// empty GSTRates element until a second row is added.
        /// </summary>
        public ObservableCollection<TaxClassGstData> _gstDataSource;
        /// <summary>
        /// Both start empty here and no method in this class fills them.
        /// </summary>
        public List<MstType> GroupList;
        public List<MstType> TaxTypeList;

        /// <summary>
        /// Filled by GetPartyList in the constructor and not refreshed afterwards unless a caller
        /// assigns GetPartyList's result again.
        /// </summary>
        public List<PartyMstData> AccountList;

        /// <summary>
        /// One helper instance serves both the account lookup and the base master XML.
        /// </summary>
        ListHelper lh;

        public TaxClassesViewModel()
        {
            lh = new ListHelper();
            _taxClassMstData = new TaxClassMstData();
            _gstData = new TaxClassGstData();
            _gstDataSource = new ObservableCollection<TaxClassGstData>();
            // The same object is both the current GST row and the first grid row, so edits to
            // _gstData show in the grid.
            _gstDataSource.Add(_gstData);
            GroupList = new List<MstType>();
            TaxTypeList = new List<MstType>();

            AccountList = new List<PartyMstData>();
            // The empty list above is replaced by the helper's result, limited to the top 50 tax
            // accounts.
            AccountList = GetPartyList();
        }

        /// <summary>
        /// Asks the helper for at most 50 parties of the tax accounts group; a fresh MstTypeGroup
        /// is built on each call to name that group.
        /// </summary>
        public List<PartyMstData> GetPartyList()
        {
            MstTypeGroup typeGroup = new MstTypeGroup();

            return lh.GetTop50PartyMstDataList(typeGroup.TaxAccountsGroup);
        }
        
        /// <summary>
        /// Resets the whole form: text fields, the MRP flag, posting flags, all eight rates and all
        /// sixteen account selections.
        /// </summary>
        public void ClearingValues()
        {
            // The tax type and GST rows are not touched here, so a cleared form keeps its previous
            // tax type and rate bands.
            _taxClassMstData.BaseData.Name = string.Empty;
            _taxClassMstData.BaseData.Code = string.Empty;
            _taxClassMstData.BaseData.Description = string.Empty;
            _taxClassMstData.OnMRP = false;
            // The four helpers touch separate fields, so their order does not change the result.
            ClearingCheckBoxes();
            ClearingDecimalFields();
            PurchaseClearingAccounts();
            SalesClearingAccounts();
        }

        /// <summary>
        /// Both flags end false and are later written as 0 through Convert.ToInt32.
        /// </summary>
        public void ClearingCheckBoxes()
        {
            _taxClassMstData.DoesNotPostToPurchaseAccount = false;
            _taxClassMstData.DoesNotPostToSalesAccount = false;
        }

        /// <summary>
        /// Leaves every sales account null; GetTaxClassesXElementData reads BaseData.Id from each
        /// of them, so all must be reselected before building the XML.
        /// </summary>
        public void SalesClearingAccounts()
        {
            _taxClassMstData.CustomsDutyAccountForSales = null;
            _taxClassMstData.AddlDutyAccountForSales = null;
            _taxClassMstData.BEDAccountForSales = null;
            _taxClassMstData.ServiceTaxAccountForSales = null;
            _taxClassMstData.EdCessAccountForSales = null;
            _taxClassMstData.SHEdCessAccountForSales = null;
            _taxClassMstData.VATAccountForSales = null;
            _taxClassMstData.CSTAccountForSales = null;
        }

        /// <summary>
        /// Leaves every purchase account null; the XML builder dereferences each one, so they must
        /// be set again before saving.
        /// </summary>
        public void PurchaseClearingAccounts()
        {
            _taxClassMstData.CustomsDutyAccountForPurchase = null;
            _taxClassMstData.AddlDutyAccountForPurchase = null;
            _taxClassMstData.BEDAccountForPurchase = null;
            _taxClassMstData.ServiceTaxAccountForPurchase = null;
            _taxClassMstData.EdCessAccountForPurchase = null;
            _taxClassMstData.SHEdCessAccountForPurchase = null;
            _taxClassMstData.VATAccountForPurchase = null;
            _taxClassMstData.CSTAccountForPurchase = null;
        }

        /// <summary>
        /// Each rate becomes 0, which GetTaxClassesXElementData writes as the attribute text "0".
        /// </summary>
        public void ClearingDecimalFields()
        {
            _taxClassMstData.CustomsDutyRate = 0;
            _taxClassMstData.AddlDutyRate = 0;
            _taxClassMstData.BEDRate = 0;
            _taxClassMstData.ServiceTaxRate = 0;
            _taxClassMstData.EdCessRate = 0;
            _taxClassMstData.SHEdCessRate = 0;
            _taxClassMstData.VATRate = 0;
            _taxClassMstData.CSTRate = 0;
        }

        /// <summary>
        /// Base master attributes come from the shared helper; the TaxType and GSTRates elements
        /// are added as children of this element, not of the Mst root.
        /// </summary>
        public XElement GetMasterXElementData()
        {
            return lh.GetMasterDataXElement(_taxClassMstData.BaseData);
        }

        /// <summary>
        /// Every tax account on both the purchase and sales side must be non-null here because each
        /// one's Id is read; the tax type must also be set.
        /// </summary>
        public XElement GetTaxClassesXElementData()
        {
            // The Mst root ends up holding exactly one child, the base master element with its tax
            // data nested inside.
            XElement MstXElementData = new XElement("Mst");

            XElement BaseData = GetMasterXElementData();
            // MenuItemId and TransId both carry BaseData.TypeId. Booleans go through
            // Convert.ToInt32, so OnMRP true is written as 1 and false as 0, and each account
            // contributes only its BaseData.Id.
            XElement TaxTypeData = new XElement("TaxType",
                                                new XElement("TaxTypeData",
                                                    new XAttribute("MenuItemId", _taxClassMstData.BaseData.TypeId),
                                                    new XAttribute("TransId", _taxClassMstData.BaseData.TypeId),
                                                    new XAttribute("MstId", _taxClassMstData.BaseData.Id),
                                                    new XAttribute("TaxTypeId", _taxClassMstData.TaxType.Id),
                                                    new XAttribute("CustomsDutyRate", _taxClassMstData.CustomsDutyRate),
                                                    new XAttribute("BEDRate", _taxClassMstData.BEDRate),
                                                    new XAttribute("ServiceTaxRate", _taxClassMstData.ServiceTaxRate),
                                                    new XAttribute("EdCessRate", _taxClassMstData.EdCessRate),
                                                    new XAttribute("SHEdCessRate", _taxClassMstData.SHEdCessRate),
                                                    new XAttribute("VATRate", _taxClassMstData.VATRate),
                                                    new XAttribute("CSTRate", _taxClassMstData.CSTRate),
                                                    new XAttribute("AddlDutyRate", _taxClassMstData.AddlDutyRate),
                                                    new XAttribute("DoesNotPostToPurchaseAccount", Convert.ToInt32(_taxClassMstData.DoesNotPostToPurchaseAccount)),
                                                    new XAttribute("DoesNotPostToSalesAccount", Convert.ToInt32(_taxClassMstData.DoesNotPostToSalesAccount)),
                                                    new XAttribute("OnMRP", Convert.ToInt32(_taxClassMstData.OnMRP)),
                                                    new XAttribute("CustomsDutyAccountIdForPurchase", _taxClassMstData.CustomsDutyAccountForPurchase.BaseData.Id),
                                                    new XAttribute("AddlDutyAccountIdForPurchase", _taxClassMstData.AddlDutyAccountForPurchase.BaseData.Id),
                                                    new XAttribute("BEDAccountIdForPurchase", _taxClassMstData.BEDAccountForPurchase.BaseData.Id),
                                                    new XAttribute("ServiceTaxAccountIdForPurchase", _taxClassMstData.ServiceTaxAccountForPurchase.BaseData.Id),
                                                    new XAttribute("EdCessAccountIdForPurchase", _taxClassMstData.EdCessAccountForPurchase.BaseData.Id),
                                                    new XAttribute("SHEdCessAccountIdForPurchase", _taxClassMstData.SHEdCessAccountForPurchase.BaseData.Id),
                                                    new XAttribute("VATAccountIdForPurchase", _taxClassMstData.VATAccountForPurchase.BaseData.Id),
                                                    new XAttribute("CSTAccountIdForPurchase", _taxClassMstData.CSTAccountForPurchase.BaseData.Id),
                                                     
                                                    new XAttribute("CustomsDutyAccountIdForSales", _taxClassMstData.CustomsDutyAccountForSales.BaseData.Id),
                                                    new XAttribute("AddlDutyAccountIdForSales", _taxClassMstData.AddlDutyAccountForSales.BaseData.Id),
                                                    new XAttribute("BEDAccountIdForSales", _taxClassMstData.BEDAccountForSales.BaseData.Id),
                                                    new XAttribute("ServiceTaxAccountIdForSales", _taxClassMstData.ServiceTaxAccountForSales.BaseData.Id),
                                                    new XAttribute("EdCessAccountIdForSales", _taxClassMstData.EdCessAccountForSales.BaseData.Id),
                                                    new XAttribute("SHEdCessAccountIdForSales", _taxClassMstData.SHEdCessAccountForSales.BaseData.Id),
                                                    new XAttribute("VATAccountIdForSales", _taxClassMstData.VATAccountForSales.BaseData.Id),
                                                    new XAttribute("CSTAccountIdForSales", _taxClassMstData.CSTAccountForSales.BaseData.Id)
                                                    ));

            // TaxType is added first, so inside the base element it always precedes any GSTRates
            // element.
            BaseData.Add(TaxTypeData);
            // GST rate bands are attached only for tax type ids 12 and 13; other tax types save
            // without a GSTRates element.
            if (_taxClassMstData.TaxType.Id == 12 || _taxClassMstData.TaxType.Id == 13)
                BaseData.Add(GetGSTRatesXElementData());
            MstXElementData.Add(BaseData);

            return MstXElementData;
        }

        /// <summary>
        /// Writes one GSTRatesData row per grid row except the last, numbering them from 1.
        /// </summary>
        private XElement GetGSTRatesXElementData()
        {
            XElement GSTRatesXElementData = new XElement("GSTRates");

            // RNo is incremented before the check, so the first row gets 1 and the comparison with
            // Count excludes only the final row.
            int RNo = 0;

            // The loop variable shadows the _gstData field, so each row's own values are written;
            // for the first row both name the same object.
            foreach (TaxClassGstData _gstData in _gstDataSource)
            {
                RNo++;
                // The last grid row is skipped. With three rows, RNo 1 and 2 are written and row 3
                // is left out; with one row nothing is written, giving an empty GSTRates element.
                if (RNo < _gstDataSource.Count)
                {
                    // MenuItemId, TransId and MstId repeat the master's values on every row, tying
                    // each band to this tax class; FromValue is taken from the FromValue1
                    // property.
                    XElement GSTRatesData = new XElement("GSTRatesData",
                                                        new XAttribute("MenuItemId", _taxClassMstData.BaseData.TypeId),
                                                        new XAttribute("TransId", _taxClassMstData.BaseData.TypeId),
                                                        new XAttribute("MstId", _taxClassMstData.BaseData.Id),
                                                        new XAttribute("RNo", RNo),
                                                        new XAttribute("FromValue", _gstData.FromValue1),
                                                        new XAttribute("GSTRate", _gstData.GSTRate),
                                                        new XAttribute("IGSTRate", _gstData.IGSTRate),
                                                        new XAttribute("CGSTRate", _gstData.CGSTRate)
                                                        );
                    GSTRatesXElementData.Add(GSTRatesData);
                }
            }

            // With one or zero grid rows this returns an empty GSTRates element, which is still
            // attached for tax types 12 and 13.
            return GSTRatesXElementData;
        }
    }
}
