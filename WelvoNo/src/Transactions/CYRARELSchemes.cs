/*
 * Applies product-wise quantity schemes to a transaction row. A matching scheme opens a scheme
 * window showing the free product and its eligible count. On OK, it either appends a new
 * free-product row to the body grid or updates the free row already linked to the product row. A
 * fresh evaluation runs SchemeProcess, then ProductPropertyTypesSchemes, CheckSchemeOffersTypes,
 * NormalQtySchemeProcess and finally GetSchemeWindow. The product row holds its free row under
 * SchemeExists, and the free row holds the applied scheme attribute under SchemeData. Two plain
 * structs carry scheme data as a list and strings; one converts implicitly to SMSchemesTypes.
 */
#region ALL NAMESPACES

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows;
using System.Xml.Linq;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor;
using TalleTor.Constants;
using TalleTor.FusilEnums;
using SchemeOffersPropertyTypes = TalleTor.LandevelEnums.SchemeOffersPropertyTypes;
using ZendaVan.BriroRen.Helpers;

#endregion

namespace WelvoNo.Transactions
{
    public struct CYRARELSchemesHelper
    {
        #region DECLARATIONS AND CONSTRUCTORS

        /// <summary>
        /// Grid helper that does every body-row read, dictionary lookup and row append on a BFD in
        /// this struct.
        /// </summary>
        private FIDevExpHelper _dexHelp;

        #endregion

        #region CORE METHODS

        /// <summary>
        /// Entry point. If the row already links a free row under SchemeExists, it reopens the
        /// window with the stored attribute and the row's own Qty, passing newRow false so the
        /// linked free row is updated. Otherwise it runs a fresh scheme evaluation.
        /// </summary>
        public void SchemeProcessForExistingProduct(FTransDynamicData rowData, FTransDynamicData headerData,
            BFD bfd, List<CYRARELSchemeData> cyrarelSchemesList)
        {
            var schemeDataRow = rowData.GetTValue(CYRARELColNames.SchemeExists.ToString()) as FTransDynamicData;

            if (schemeDataRow != null)
            {
                // The cast expects SchemeData to hold a CYRARELSchemeAttributesData, which
                // GetSchemeWindow stores on the free row; any other type there throws
                // InvalidCastException.
                var schemeDataRowAttr = (CYRARELSchemeAttributesData) schemeDataRow.GetTValue(
                    CYRARELColNames.SchemeData.ToString());
                decimal qty = rowData.GetDecimalTValue(FCols.Qty.ToString());
                CommonMstData productData = rowData.GetCMDTValue(FCols.ProductId.ToString());
                GetSchemeWindow(schemeDataRowAttr, qty, productData, rowData, headerData, bfd, false);
            }
            else
            {
                // Header quantity is only the fallback; it is replaced whenever the body grid has
                // rows.
                decimal qty = headerData.GetDecimalTValue(FCols.Quantity.ToString());
                CommonMstData productData = headerData.GetCMDTValue(FCols.Product.ToString());
                var bfdBodyData = _dexHelp.GetBodyDataSource(bfd).ToList();
                if (bfdBodyData != null && bfdBodyData.Count > 0)
                {
                    // Totals Qty over every body row whose product Id matches the header product,
                    // so the scheme sees the whole quantity in the grid. For example, rows of 3
                    // and 4 give 7.
                    qty = bfdBodyData.Where(x => x.GetCMDTValue(FCols.ProductId.ToString())
                            .Id.Equals(productData.Id)).ToList()
                        .Sum(x => x.GetDecimalTValue(FCols.Qty.ToString()));
                }
                SchemeProcess(headerData, rowData, bfd, cyrarelSchemesList, qty);
            }
        }

        /// <summary>
        /// Overload that takes the quantity straight from the header instead of summing the grid.
        /// </summary>
        public void SchemeProcess(FTransDynamicData headerData, 
            FTransDynamicData rowData, BFD bfd, List<CYRARELSchemeData> cyrarelSchemesList)
        {
            decimal qty = headerData.GetDecimalTValue(FCols.Quantity.ToString());
            SchemeProcess(headerData, rowData, bfd, cyrarelSchemesList, qty);
        }

        public void SchemeProcess(FTransDynamicData headerData,
            FTransDynamicData rowData, BFD bfd, List<CYRARELSchemeData> cyrarelSchemesList,decimal qty)
        {
            // Nothing happens unless the EnableProductWiseSchemes login option is on and the
            // scheme list has entries.
            if (LoginUserOptions.EnableProductWiseSchemes)
            {
                if (cyrarelSchemesList != null && cyrarelSchemesList.Count > 0)
                {
                    ProductPropertyTypesSchemes(headerData, rowData, cyrarelSchemesList, bfd, qty);
                }
            }
        }

        private void ProductPropertyTypesSchemes(FTransDynamicData headerData,
            FTransDynamicData rowData,
            List<CYRARELSchemeData> cyrarelSchemesList, BFD bfd, decimal qty)
        {
            CommonMstData productData = headerData.GetCMDTValue(FCols.Product.ToString());

            CommonMstData branch = headerData.GetCMDTValue(FCols.BranchId.ToString());

            // Keeps Product property-type schemes that have at least one attribute for the header
            // product; the query is deferred and only runs at ToList.
            var schemesPropertyList = cyrarelSchemesList.Where(schemeData =>
                schemeData.SchemeProType.Equals(Convert.ToInt32(SchemeOffersPropertyTypes.Product))
                && schemeData.SchemeList != null
                && schemeData.SchemeList.Where(x => x.ProductId.Equals(productData.Id)).ToList().Count > 0);

            if (schemesPropertyList != null)
            {
                var list = schemesPropertyList.ToList();
                if (list != null && list.Count > 0)
                {
                    // Only the first matching scheme in list order is applied; later matches are
                    // ignored.
                    CheckSchemeOffersTypes(headerData, rowData, list[0], qty, productData, branch,bfd);
                }
            }
        }

        private void CheckSchemeOffersTypes(FTransDynamicData headerData,
            FTransDynamicData rowData, CYRARELSchemeData scheme, decimal qty, CommonMstData productData, 
            CommonMstData branch, BFD bfd)
        {
            // Only NormalQuantityScheme is handled; any other scheme type leaves the row
            // unchanged.
            switch (scheme.SchemeType)
            {
                case (int)SchemeTypes.NormalQuantityScheme:

                    NormalQtySchemeProcess(headerData, rowData, scheme, qty, productData, branch, bfd);

                    break;
            }
        }

        private void NormalQtySchemeProcess(FTransDynamicData headerData,
            FTransDynamicData rowData, CYRARELSchemeData scheme, decimal qty, CommonMstData productData, 
            CommonMstData branch, BFD bfd)
        {
            if (BranchValidation(scheme, branch))
            {
                // Picks attributes for this product whose threshold Qty is at most the current
                // quantity, and the first one in list order wins, not the largest threshold. For
                // example, with thresholds 10 then 5 and qty 12, the 10 attribute is used.
                List<CYRARELSchemeAttributesData> schemeAttributesList
                    = scheme.SchemeList.Where(x => x.ProductId.Equals(productData.Id) && x.Qty <= qty).ToList();

                if (schemeAttributesList != null && schemeAttributesList.Count > 0)
                {
                    GetSchemeWindow(schemeAttributesList[0], qty, productData, rowData, headerData, bfd, true);
                }
            }
        }

        private void GetSchemeWindow(CYRARELSchemeAttributesData schemeAtt, decimal qty,
            CommonMstData productData, FTransDynamicData rowData,
            FTransDynamicData headerData, BFD bfd, bool newRow)
        {
            // The window's config header gets the product and quantity before its template grid is
            // built, so the grid is created from that config.
            var cyrarelSchemesWin = new CYRARELSchemesPOSWin(productData, qty);

            cyrarelSchemesWin._configData._headerData.AssignKeyValue(FCols.Product.ToString(), productData);
            cyrarelSchemesWin._configData._headerData.AssignKeyValue(FCols.Quantity.ToString(), qty);

            var lbfd = new FusilDesignerHelper().GetBFD(FTabs.TemplateView.ToString(), cyrarelSchemesWin._configData);

            // One default row shaped from the window grid's body dictionary, filled with the free
            // product and free quantity.
            var tData = new FTransDynamicData(new FV2DesignerHelper().GetDefaultDictionary(_dexHelp.GetBodyDict(lbfd)));

            tData.AssignKeyValue(FCols.ProductId.ToString(), schemeAtt.FreeProductId);
            tData.AssignKeyValue(FCols.FreeQty.ToString(), schemeAtt.FreeQty);

            int count = 0;
            if (schemeAtt.Qty > 0)
            {
                // Integer division after Convert.ToInt32, which rounds to the nearest whole number
                // first. For example, qty 7 with threshold 3 gives 2 free units. When the
                // threshold is not positive, count stays 0 and EligibleFreeQty is not set.
                count = Convert.ToInt32(qty) / Convert.ToInt32(schemeAtt.Qty);
                tData.AssignKeyValue(CYRARELColNames.EligibleFreeQty.ToString(), count);
            }

            FTransDynamicData freeQtyData = null;
            // When updating, the window also shows the free quantity already given on the linked
            // free row.
            if (!newRow)
            {
                freeQtyData = rowData.GetTValue(CYRARELColNames.SchemeExists.ToString()) as FTransDynamicData;
                if (freeQtyData != null)
                {
                    tData.AssignKeyValue(CYRARELColNames.GivenFreeQty.ToString(),
                        freeQtyData.GetDecimalTValue(FCols.Qty.ToString()));
                }
            }
            _dexHelp.AddItemsToSource(lbfd, tData);

            // Modal call; the grid changes below happen only after the user confirms with OK.
            cyrarelSchemesWin.cwin.ShowDialog();
            if(cyrarelSchemesWin.cwin.OKClicked)
            {
                if (newRow)
                {
                    // The new free row starts from the main grid's default body dictionary, with a
                    // FreeProduct flag column added.
                    var freePData = new FTransDynamicData(new FV2DesignerHelper().GetDefaultDictionary(
                        _dexHelp.GetBodyDict(bfd)));

                    freePData.AddMemberToDict(CYRARELColNames.FreeProduct.ToString(), FDataTypes.BoolType.ToString(), true);

                    // Copies every column from the product row except four. ProductId takes the
                    // free product, Qty takes count, NetValue takes count times the product row's
                    // Cost, and DiscPerc becomes 100 when NetValue is positive. The DiscPerc check
                    // reads NetValue from freePData, so it only sees the new value if NetValue
                    // comes earlier in dictionary order.
                    for (int i = 0; i < freePData._MyDict.Count; i++)
                    {
                        var keyValuePair = freePData._MyDict.ElementAt(i);
                        if (keyValuePair.Key.Equals(FCols.ProductId.ToString()))
                        {
                            freePData.AssignKeyValue(FCols.ProductId.ToString(),
                                tData.GetCMDTValue(FCols.ProductId.ToString()));
                        }
                        else if (keyValuePair.Key.Equals(FCols.Qty.ToString()))
                        {
                            freePData.AssignKeyValue(FCols.Qty.ToString(), count);
                        }
                        else if (keyValuePair.Key.Equals(FCols.NetValue.ToString()))
                        {
                            freePData.AssignKeyValue(FCols.NetValue.ToString(), count * rowData.GetDecimalTValue(FCols.Cost.ToString()));
                        }
                        else if (keyValuePair.Key.Equals(FCols.DiscPerc.ToString()))
                        {
                            if (freePData.GetDecimalTValue(FCols.NetValue.ToString()) > 0)
                                freePData.AssignKeyValue(FCols.DiscPerc.ToString(), 100);
                        }
                        else
                        {
                            freePData.AssignKeyValue(keyValuePair.Key, rowData.GetTValue(keyValuePair.Key));
                        }
                    }

                    // Set again because the loop's copy branch overwrote FreeProduct with the
                    // product row's own value for that key.
                    freePData.AssignKeyValue(CYRARELColNames.FreeProduct.ToString(), true);

                    // Links the free row to the product row; SchemeProcessForExistingProduct reads
                    // this link to take the update path later.
                    rowData.AddMemberToDict(CYRARELColNames.SchemeExists.ToString(),
                        FDataTypes.TransDynData.ToString(), freePData);

                    // Stores the applied attribute on the free row so a later update can reopen
                    // the window with the same threshold and free product.
                    freePData.AddMemberToDict(CYRARELColNames.SchemeData.ToString(),
                        FDataTypes.TransDynData.ToString(), schemeAtt);

                    new CYRARELCalculationHelper().CYRARELCalculations(freePData, headerData, false, true, false, false);

                    // Appended to the main grid only after the link and the recalculation are
                    // done.
                    _dexHelp.AddItemsToSource(bfd, freePData);
                }
                else
                {
                    // Update path: recomputes Qty, NetValue and DiscPerc on the linked free row in
                    // place and keeps its product. With count 0, Qty and NetValue become 0 and
                    // DiscPerc keeps its old value.
                    if (freeQtyData != null)
                    {
                        freeQtyData.AssignKeyValue(FCols.Qty.ToString(),count);
                        freeQtyData.AssignKeyValue(FCols.NetValue.ToString(),count * rowData.GetDecimalTValue(FCols.Cost.ToString()));
                        if (freeQtyData.GetDecimalTValue(FCols.NetValue.ToString()) > 0)
                            freeQtyData.AssignKeyValue(FCols.DiscPerc.ToString(), 100);
                        new CYRARELCalculationHelper().CYRARELCalculations(freeQtyData, headerData, false, true, false, false);
                    }
                }
            }
        }

        /// <summary>
        /// A null or empty branch list allows every branch; otherwise the current branch Id must be
        /// in the list.
        /// </summary>
        private bool BranchValidation(CYRARELSchemeData scheme, CommonMstData branch)
        {
            if (scheme.BranchList != null)
            {
                if (scheme.BranchList.Count == 0 || scheme.BranchList.Contains(branch.Id))
                {
                    return true;
                }
            }
            else
                return true;

            return false;
        }

        #endregion
    }

    /// <summary>
    /// Holds scheme data as an XElement list and strings, and converts implicitly to SMSchemesTypes
    /// field by field. The int constructor sets the list to a new empty list and the strings to
    /// empty, where a default struct would leave them all null.
    /// </summary>
    public struct CYRARELSchemesTypes
    {
        public List<XElement> soFreeProXEleList;
        public string qtyBaseDiscSchemeData;
        public string discSchemeData;
        public string comboSchemeDataNew;
        public string lMRPSchemeData;
        public string fixedRateSchemeData;

        public CYRARELSchemesTypes(int n)
        {
            soFreeProXEleList = new List<XElement>();
            qtyBaseDiscSchemeData = string.Empty;
            discSchemeData = string.Empty;
            comboSchemeDataNew = string.Empty;
            lMRPSchemeData = string.Empty;
            fixedRateSchemeData = string.Empty;
        }

        /// <summary>The garment scan runs 019's scheme engine, which takes the same set as SMSchemesTypes.</summary>
        public static implicit operator ZensaTro.Transactions.SMSchemesTypes(CYRARELSchemesTypes s) => new ZensaTro.Transactions.SMSchemesTypes { soFreeProXEleList = s.soFreeProXEleList, qtyBaseDiscSchemeData = s.qtyBaseDiscSchemeData, discSchemeData = s.discSchemeData, comboSchemeDataNew = s.comboSchemeDataNew, lMRPSchemeData = s.lMRPSchemeData, fixedRateSchemeData = s.fixedRateSchemeData };
    }

    /// <summary>
    /// Same fields and constructor defaults as CYRARELSchemesTypes, but with no conversion
    /// operator.
    /// </summary>
    public struct FISchemes
    {
        public List<XElement> soFreeProXEleList;
        public string qtyBaseDiscSchemeData;
        public string discSchemeData;
        public string comboSchemeDataNew;
        public string lMRPSchemeData;
        public string fixedRateSchemeData;

        public FISchemes(int n)
        {
            soFreeProXEleList = new List<XElement>();
            qtyBaseDiscSchemeData = string.Empty;
            discSchemeData = string.Empty;
            comboSchemeDataNew = string.Empty;
            lMRPSchemeData = string.Empty;
            fixedRateSchemeData = string.Empty;
        }
    }
}
