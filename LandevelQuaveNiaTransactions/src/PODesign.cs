/*
 * Builds the field and grid layout for a transaction screen whose default is set to "PO", then
 * derives screen-level pending settings from that layout. GetSystemDefinedColumns fills the
 * caller's FTransFeaturesData: it creates four HFD header groups, each addressed to a tab, and
 * appends column definitions to HeaderColsList. It registers those groups and then builds one BFD
 * product grid with its own column list. Functionality reads BfdList back, so it only produces
 * settings after GetSystemDefinedColumns has added the ProductTab grid; otherwise it returns an
 * empty list. The object given to the constructor is reused as the context-menu target of the
 * grid's Delete item.
 */
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using ZendaVan;
using ZendaVan.LandevelDesigner;
using ZendaVan.BriroRen.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Landevel.QuaveNia.Transactions
{
    /// <summary>
    /// Holds no layout state of its own besides the context-menu reference, so one instance can
    /// populate any number of FTransFeaturesData objects.
    /// </summary>
    public class PODesign
    {
        /// <summary>
        /// The constructor argument cast to IFContextMenu, or null when the argument does not
        /// implement it; it is read only when the grid's Delete menu item is created.
        /// </summary>
        IFContextMenu _icontextMenu;
        public PODesign(Object obj)
        {
            // The as-cast returns null instead of throwing when obj is null or of another type, so
            // construction never fails here.
            _icontextMenu = obj as IFContextMenu;
        }
        /// <summary>
        /// Mutates and returns the same configData instance. Nothing clears the existing lists, so
        /// calling it twice on one object appends every group, column and grid a second time.
        /// </summary>
        public FTransFeaturesData GetSystemDefinedColumns(FTransFeaturesData configData)
        {
            // Overwrites whatever DefaultVS the caller had set.
            configData.DefaultVS = "PO";

            #region ACCEPT LIST - SCREEN LEVEL
            // Screen-level group on FirstTab; its columns are added first, so they take the lowest
            // indices this method assigns.
            HFD _hfdScreen = new HFD(0)
            {
                MaxHeaderHeight = 25,
                address = FTabs.FirstTab.ToString()
            };

            // Each column receives HeaderColsList.Count read just before its own Add, which makes
            // the index equal its list position. For example, on an empty list this column gets 0
            // and the next gets 1; on a list already holding 5 entries they get 5 and 6.
            // Constructing a column without adding it, or adding in a different order, would break
            // that pairing.
            QuaveNiaInclusive _iAddedBy = new QuaveNiaInclusive(configData.HeaderColsList.Count, _hfdScreen.address);
            configData.HeaderColsList.Add(_iAddedBy.colData);

            QuaveNiaDoNotAppendQty _doNotAppendQty = new QuaveNiaDoNotAppendQty(configData.HeaderColsList.Count, _hfdScreen.address);
            configData.HeaderColsList.Add(_doNotAppendQty.colData);
            #endregion

            #region Tab 1
            // Header group on SecondTab; the columns below share its address string, which is the
            // only link between a column and its group.
            HFD _hfdHeader = new HFD(0)
            {
                MaxHeaderHeight = 300,
                GridLength = 40,
                GBName = "Header",
                RowDefinitions = 0,
                ColumnDefinitions = 0,
                address = FTabs.SecondTab.ToString()
            };

            FDate _iDate = new FDate(configData.HeaderColsList.Count, _hfdHeader.address) { };
            configData.HeaderColsList.Add(_iDate.colData);

            FTime _iTime = new FTime(configData.HeaderColsList.Count, _hfdHeader.address);
            configData.HeaderColsList.Add(_iTime.colData);

            FBranch _iBranch = new FBranch(configData.HeaderColsList.Count, _hfdHeader.address);
            configData.HeaderColsList.Add(_iBranch.colData);

            FLocation _iSalesLocation = new FLocation(configData.HeaderColsList.Count, _hfdHeader.address);
            configData.HeaderColsList.Add(_iSalesLocation.colData);

            FStorageBin _iStorageBin = new FStorageBin(configData.HeaderColsList.Count, _hfdHeader.address);
            configData.HeaderColsList.Add(_iStorageBin.colData);

            // The SundryCreditors enum member is converted to its integer value before being
            // handed to the party column, together with a true flag.
            FParty _iParty = new FParty(configData.HeaderColsList.Count, _hfdHeader.address, true, Convert.ToInt32(MstTypeGroups.SundryCreditors)) { };
            configData.HeaderColsList.Add(_iParty.colData);

            FPurchaseAccount _iPurAc = new FPurchaseAccount(configData.HeaderColsList.Count, _hfdHeader.address, true) { };
            configData.HeaderColsList.Add(_iPurAc.colData);

            // The three tax-account columns are added back to back, so their indices are
            // consecutive.
            FCGSTAccount _iCGSTac = new FCGSTAccount(configData.HeaderColsList.Count, _hfdHeader.address);
            configData.HeaderColsList.Add(_iCGSTac.colData);
            FSGSTAccount _iSGSTac = new FSGSTAccount(configData.HeaderColsList.Count, _hfdHeader.address);
            configData.HeaderColsList.Add(_iSGSTac.colData);
            FIGSTAccount _iIGSTac = new FIGSTAccount(configData.HeaderColsList.Count, _hfdHeader.address);
            configData.HeaderColsList.Add(_iIGSTac.colData);

            FRoundoffAccount _iRoundoffac = new FRoundoffAccount(configData.HeaderColsList.Count, _hfdHeader.address);
            configData.HeaderColsList.Add(_iRoundoffac.colData);

            FTaxClass _iTaxClass = new FTaxClass(configData.HeaderColsList.Count, _hfdHeader.address);
            configData.HeaderColsList.Add(_iTaxClass.colData);

            FPriceList _iPriceList = new FPriceList(configData.HeaderColsList.Count, _hfdHeader.address);
            configData.HeaderColsList.Add(_iPriceList.colData);

            FVoucherType _iVoucherType = new FVoucherType(configData.HeaderColsList.Count, _hfdHeader.address);
            configData.HeaderColsList.Add(_iVoucherType.colData);

            FExecutive _iExec = new FExecutive(configData.HeaderColsList.Count, _hfdHeader.address);
            configData.HeaderColsList.Add(_iExec.colData);

            FRefBillNo _iRefBillNo = new FRefBillNo(configData.HeaderColsList.Count, _hfdHeader.address);
            configData.HeaderColsList.Add(_iRefBillNo.colData);

            FRefBillDate _iRefBillDate = new FRefBillDate(configData.HeaderColsList.Count, _hfdHeader.address);
            configData.HeaderColsList.Add(_iRefBillDate.colData);

            FRemarks _iRemarks = new FRemarks(configData.HeaderColsList.Count, _hfdHeader.address);
            configData.HeaderColsList.Add(_iRemarks.colData);

            // Last header column; the Collection group's columns continue the same running index
            // after it.
            QuaveNiaGetProducts _iProducts = new QuaveNiaGetProducts(configData.HeaderColsList.Count, _hfdHeader.address);
            configData.HeaderColsList.Add(_iProducts.colData);

            #endregion

            #region Tab 3
            // Although the region is labelled Tab 3, this group carries the FourthTab address, and
            // its columns below receive that same address.
            HFD _hfdCollection = new HFD(0)
            {
                MaxHeaderHeight = 300,
                GridLength = 10,
                RowDefinitions = 0,
                ColumnDefinitions = 1,
                GBName = "Collection",
                address = FTabs.FourthTab.ToString()
            };

            // Index numbering continues from the header group because all groups append to the one
            // shared HeaderColsList.
            AccERPBVBfrRoundoff _Bvbfr = new AccERPBVBfrRoundoff(configData.HeaderColsList.Count, _hfdCollection.address);
            configData.HeaderColsList.Add(_Bvbfr.colData);

            FHRoundoffType _irType = new FHRoundoffType(configData.HeaderColsList.Count, _hfdCollection.address);
            configData.HeaderColsList.Add(_irType.colData);

            FRoundoff _iRoundoff = new FRoundoff(configData.HeaderColsList.Count, _hfdCollection.address);
            configData.HeaderColsList.Add(_iRoundoff.colData);

            FBillValue _iBillvalue = new FBillValue(configData.HeaderColsList.Count, _hfdCollection.address);
            configData.HeaderColsList.Add(_iBillvalue.colData);
            #endregion

            #region Tab 2
            // Products entry group on ThirdTab with RequiredValidation switched off; it is built
            // after the Collection group, so its columns get the highest header indices.
            HFD _hfdProducts = new HFD(0)
            {
                MaxHeaderHeight = 300,
                GridLength = 30,
                GBName = "Products",
                address = FTabs.ThirdTab.ToString(),
                RequiredValidation = false,
                RowDefinitions = 1,
                ColumnDefinitions = 0
            };

            // The six columns here are appended after the Collection columns even though their tab
            // address comes earlier.
            QuaveNiaProductAlias _iAlias = new QuaveNiaProductAlias(configData.HeaderColsList.Count, _hfdProducts.address) { };
            configData.HeaderColsList.Add(_iAlias.colData);

            QuaveNiaProductCode _iCode = new QuaveNiaProductCode(configData.HeaderColsList.Count, _hfdProducts.address) { };
            configData.HeaderColsList.Add(_iCode.colData);

            QuaveNiaHeaderProduct _iProduct = new QuaveNiaHeaderProduct(configData.HeaderColsList.Count, _hfdProducts.address) { };
            configData.HeaderColsList.Add(_iProduct.colData);

            FHQty _iQty = new FHQty(configData.HeaderColsList.Count, _hfdProducts.address) { };
            configData.HeaderColsList.Add(_iQty.colData);

            FHeaderRate _iRate = new FHeaderRate(configData.HeaderColsList.Count, _hfdProducts.address) { };
            configData.HeaderColsList.Add(_iRate.colData);

            QuaveNiaAdd _iAdd = new QuaveNiaAdd(configData.HeaderColsList.Count, _hfdProducts.address);
            configData.HeaderColsList.Add(_iAdd.colData);

            #endregion

            // Groups are registered only after all header columns exist, in the order screen,
            // header, collection, products, which differs from the order their columns were
            // appended; columns are tied to groups by address, not by position in HfdList.
            configData.HfdList.Add(_hfdScreen);
            configData.HfdList.Add(_hfdHeader);
            configData.HfdList.Add(_hfdCollection);
            configData.HfdList.Add(_hfdProducts);

            #region Grid Body
            // The product grid uses the ProductTab address, which Functionality later searches
            // for. Its Delete menu item receives _icontextMenu, which may be null if the
            // constructor argument was not an IFContextMenu.
            BFD _fDbodyfrmInvoice = new BFD(0)
            {
                TabName = "Products",
                RequiredFooter = 1,
                address = FTabs.ProductTab.ToString(),
                _menuItemsList = new CustomMenuItem[] { new CustomMenuItem(_icontextMenu, "Delete") { address = FTabs.ProductTab.ToString() } },
                DontRequiredDefaultRow = 1
            };

            // Grid column indices come from bodyColsList.Count, a list separate from
            // HeaderColsList, so numbering here is independent of the header columns.
            FProduct _iQClPro = new FProduct(_fDbodyfrmInvoice.bodyColsList.Count, _fDbodyfrmInvoice.address) { };
            _fDbodyfrmInvoice.bodyColsList.Add(_iQClPro.colData);

            FPendingVNo _iRefVnum = new FPendingVNo(_fDbodyfrmInvoice.bodyColsList.Count, _fDbodyfrmInvoice.address) { };
            _fDbodyfrmInvoice.bodyColsList.Add(_iRefVnum.colData);

            FQty _iQClQty = new FQty(_fDbodyfrmInvoice.bodyColsList.Count, _fDbodyfrmInvoice.address) { };
            _fDbodyfrmInvoice.bodyColsList.Add(_iQClQty.colData);

            FRate _iQClRate = new FRate(_fDbodyfrmInvoice.bodyColsList.Count, _fDbodyfrmInvoice.address) { };
            _fDbodyfrmInvoice.bodyColsList.Add(_iQClRate.colData);

            FGross _iGrs = new FGross(_fDbodyfrmInvoice.bodyColsList.Count, _fDbodyfrmInvoice.address) { };
            _fDbodyfrmInvoice.bodyColsList.Add(_iGrs.colData);

            FMRP _iMRP = new FMRP(_fDbodyfrmInvoice.bodyColsList.Count, _fDbodyfrmInvoice.address) { };
            _fDbodyfrmInvoice.bodyColsList.Add(_iMRP.colData);

            FMRPAmount _iMramt = new FMRPAmount(_fDbodyfrmInvoice.bodyColsList.Count, _fDbodyfrmInvoice.address) { };
            _fDbodyfrmInvoice.bodyColsList.Add(_iMramt.colData);

            FDiscRate _iQClDscRt = new FDiscRate(_fDbodyfrmInvoice.bodyColsList.Count, _fDbodyfrmInvoice.address) { };
            _fDbodyfrmInvoice.bodyColsList.Add(_iQClDscRt.colData);

            FDisc _iDsc = new FDisc(_fDbodyfrmInvoice.bodyColsList.Count, _fDbodyfrmInvoice.address) { };
            _fDbodyfrmInvoice.bodyColsList.Add(_iDsc.colData);

            FGMD _iQClgmd = new FGMD(_fDbodyfrmInvoice.bodyColsList.Count, _fDbodyfrmInvoice.address) { };
            _fDbodyfrmInvoice.bodyColsList.Add(_iQClgmd.colData);

            FAV _iAv = new FAV(_fDbodyfrmInvoice.bodyColsList.Count, _fDbodyfrmInvoice.address) { };
            _fDbodyfrmInvoice.bodyColsList.Add(_iAv.colData);

            // Each tax rate column is followed directly by its amount column.
            FCGSTRate _iQClCRt = new FCGSTRate(_fDbodyfrmInvoice.bodyColsList.Count, _fDbodyfrmInvoice.address) { };
            _fDbodyfrmInvoice.bodyColsList.Add(_iQClCRt.colData);

            FCGST _iQClCgst = new FCGST(_fDbodyfrmInvoice.bodyColsList.Count, _fDbodyfrmInvoice.address) { };
            _fDbodyfrmInvoice.bodyColsList.Add(_iQClCgst.colData);

            FSGSTRate _iQClSRt = new FSGSTRate(_fDbodyfrmInvoice.bodyColsList.Count, _fDbodyfrmInvoice.address) { };
            _fDbodyfrmInvoice.bodyColsList.Add(_iQClSRt.colData);

            FSGST _iSgst = new FSGST(_fDbodyfrmInvoice.bodyColsList.Count, _fDbodyfrmInvoice.address) { };
            _fDbodyfrmInvoice.bodyColsList.Add(_iSgst.colData);

            FIGSTRate _iQCIRt = new FIGSTRate(_fDbodyfrmInvoice.bodyColsList.Count, _fDbodyfrmInvoice.address) { };
            _fDbodyfrmInvoice.bodyColsList.Add(_iQCIRt.colData);

            FIGST _iIgst = new FIGST(_fDbodyfrmInvoice.bodyColsList.Count, _fDbodyfrmInvoice.address) { };
            _fDbodyfrmInvoice.bodyColsList.Add(_iIgst.colData);

            FNet _iNet = new FNet(_fDbodyfrmInvoice.bodyColsList.Count, _fDbodyfrmInvoice.address) { };
            _fDbodyfrmInvoice.bodyColsList.Add(_iNet.colData);

            FNarration _iPNarratn = new FNarration(_fDbodyfrmInvoice.bodyColsList.Count, _fDbodyfrmInvoice.address) { };
            _fDbodyfrmInvoice.bodyColsList.Add(_iPNarratn.colData);

            // The grid is added to BfdList only after all its columns are in place, so any later
            // reader sees it complete.
            configData.BfdList.Add(_fDbodyfrmInvoice);
            #endregion

            // The returned object is the argument itself, so the caller's reference already
            // reflects every change.
            return configData;
        }
        /// <summary>
        /// Depends on GetSystemDefinedColumns having run on the same configData; with no ProductTab
        /// grid in BfdList it returns an empty list.
        /// </summary>
        internal List<ScreenLevelFunctionalityData> Functionality(FTransFeaturesData configData)
        {
            List<ScreenLevelFunctionalityData> lstScreenLevelFunc = new List<ScreenLevelFunctionalityData>();
            // Matches grids by exact address string; if several grids share the ProductTab
            // address, only the first is used below.
            var gridBody = configData.BfdList.Where(x => x.address.Equals(FTabs.ProductTab.ToString())).ToArray();
            if (gridBody != null && gridBody.Count() > 0)
            {
                var cbpending = new ScreenLevelFunctionalityData(0);

                #region Screen Level Pendings
                // Pending tracking is described by column names: branch, party (the base), product
                // (the item) and quantity (the value). The pending type enum is stored as its
                // integer value.
                TransPendingsData tPendings = new TransPendingsData(0)
                {
                    PendingBranch = QuaveNiaColNames.Branch.ToString(),
                    PendingBase = QuaveNiaColNames.Party.ToString(),
                    PendingItem = QuaveNiaColNames.Product.ToString(),
                    PendingValue = QuaveNiaColNames.Qty.ToString(),
                    PendingType = Convert.ToInt32(PendingType.PO_PEND_QTY)
                };
                // Ties the pending settings to the matched grid's address, which is ProductTab
                // whenever this branch runs.
                cbpending.address = gridBody[0].address;
                cbpending._screenLevelPendingsList.Add(tPendings);

                lstScreenLevelFunc.Add(cbpending);
                #endregion

            }

            // Holds at most one entry, since only one ScreenLevelFunctionalityData is ever
            // created.
            return lstScreenLevelFunc;
        }
    }
}
