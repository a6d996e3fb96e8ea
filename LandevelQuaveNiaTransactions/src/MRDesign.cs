/*
 * Builds the screen configuration for a material receipt transaction. GetSystemDefinedColumns
 * fills the caller's FTransFeaturesData with four header groups (header, client, summary,
 * products) and one grid body, and returns that same object. Functionality then reads the object's
 * BfdList back. When it finds a body at the Grid address, it returns one pendings entry and one
 * stock ledger entry, both keyed by column names. Functionality yields nothing unless a Grid body
 * is already registered, so GetSystemDefinedColumns must run first on the same configData. The
 * context menu given to the constructor is kept and handed to the grid's Delete menu item.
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
using System.Windows.Controls;

namespace Landevel.QuaveNia.Transactions
{
    /// <summary>
    /// Component : Material Receipt Transaction Design Configurations
    /// Description: Edit this file to configure the screen
    /// </summary>
    public class MRDesign
    {
        /// <summary>
        /// Holds the context menu that is passed to the grid's Delete item; it is null when the
        /// constructor argument is not an IFContextMenu.
        /// </summary>
        IFContextMenu _icontextMenu;
        public MRDesign(Object obj)
        {
            // The as cast yields null instead of throwing when obj does not implement
            // IFContextMenu, and that null travels on to the Delete menu item.
            _icontextMenu = obj as IFContextMenu;
        }
        /// <summary>
        /// Works by appending to the lists of the passed instance, never clearing them, so a second
        /// call on the same configData adds every column, group and body again.
        /// </summary>
        public FTransFeaturesData GetSystemDefinedColumns(FTransFeaturesData configData)
        {
            // It returns both predefined and user defined columns for MaterialReceipt transaction
            configData.DefaultVS = "MR"; // You can change the default voucher series

            #region Header
            // Each header group and its columns are linked by the same address string, taken from
            // an FTabs value, rather than by object reference.
            HFD _headerHfdData = new HFD(0)
            {
                MaxHeaderHeight = 25,
                address = FTabs.Header.ToString()
            };
            // Each column's index is the current count of HeaderColsList, so numbering runs across
            // all groups in Add order. If the list starts empty, these three columns get 0, 1 and
            // 2. Inserting or moving any Add line shifts the index of every column after it.
            configData.HeaderColsList.Add(new QuaveNiaChargesDeductions(configData.HeaderColsList.Count(), _headerHfdData.address).colData);
            configData.HeaderColsList.Add(new QuaveNiaInclusive(configData.HeaderColsList.Count(), _headerHfdData.address).colData);
            configData.HeaderColsList.Add(new QuaveNiaDoNotAppendQty(configData.HeaderColsList.Count(), _headerHfdData.address).colData);

            // The client group takes the order details and the posting options, all added under
            // its address.
            HFD _clientHfdData = new HFD(0)
            {
                MaxHeaderHeight = 300,
                GridLength = 40,
                GBName = "Header",
                RowDefinitions = 0,
                ColumnDefinitions = 0,
                address = FTabs.Client.ToString()
            };
            #region Order & Receipt Details
            // Continuing the running count, the date column gets index 3 when HeaderColsList
            // started empty.
            configData.HeaderColsList.Add(new FDate(configData.HeaderColsList.Count(), _clientHfdData.address).colData);
            configData.HeaderColsList.Add(new FTime(configData.HeaderColsList.Count(), _clientHfdData.address).colData);
            configData.HeaderColsList.Add(new FBranch(configData.HeaderColsList.Count(), _clientHfdData.address).colData);
            configData.HeaderColsList.Add(new FLocation(configData.HeaderColsList.Count(), _clientHfdData.address).colData);
            configData.HeaderColsList.Add(new FStorageBin(configData.HeaderColsList.Count(), _clientHfdData.address).colData);
            // The Client type group is converted to its integer value before being passed to the
            // party column.
            configData.HeaderColsList.Add(new FParty(configData.HeaderColsList.Count(), _clientHfdData.address, true, Convert.ToInt32(MstTypeGroups.Client)).colData);
            #endregion

            #region Options
            // The options block adds twelve columns, which take indexes 9 to 20 when the list
            // started empty.
            configData.HeaderColsList.Add(new FPurchaseAccount(configData.HeaderColsList.Count(), _clientHfdData.address,false).colData);
            configData.HeaderColsList.Add(new FCGSTAccount(configData.HeaderColsList.Count(), _clientHfdData.address).colData);
            configData.HeaderColsList.Add(new FSGSTAccount(configData.HeaderColsList.Count(), _clientHfdData.address).colData);
            configData.HeaderColsList.Add(new FIGSTAccount(configData.HeaderColsList.Count(), _clientHfdData.address).colData);
            configData.HeaderColsList.Add(new FRoundoffAccount(configData.HeaderColsList.Count(), _clientHfdData.address).colData);
            configData.HeaderColsList.Add(new FTaxClass(configData.HeaderColsList.Count(), _clientHfdData.address).colData);
            configData.HeaderColsList.Add(new FPriceList(configData.HeaderColsList.Count(), _clientHfdData.address).colData);
            configData.HeaderColsList.Add(new FVoucherType(configData.HeaderColsList.Count(), _clientHfdData.address).colData);
            configData.HeaderColsList.Add(new FExecutive(configData.HeaderColsList.Count(), _clientHfdData.address).colData);
            configData.HeaderColsList.Add(new FRefBillNo(configData.HeaderColsList.Count(), _clientHfdData.address).colData);
            configData.HeaderColsList.Add(new FRefBillDate(configData.HeaderColsList.Count(), _clientHfdData.address).colData);
            configData.HeaderColsList.Add(new FRemarks(configData.HeaderColsList.Count(), _clientHfdData.address).colData);

            #endregion
            // The summary group is the only header group here with ColumnDefinitions set to 1.
            HFD _summaryHfdData = new HFD(0)
            {
                MaxHeaderHeight = 300,
                GridLength = 10,
                RowDefinitions = 0,
                ColumnDefinitions = 1,
                GBName = "Summary",
                address = FTabs.Summary.ToString()
            };
            #region Total
            // The totals columns continue the same count: with an empty start, this column is 21
            // and the bill value column below is 27.
            configData.HeaderColsList.Add(new AccERPCDCharges(configData.HeaderColsList.Count(), _summaryHfdData.address).colData);
            configData.HeaderColsList.Add(new AccERPCDDeductions(configData.HeaderColsList.Count(), _summaryHfdData.address).colData);
            configData.HeaderColsList.Add(new AccERPCDTotalCharges(configData.HeaderColsList.Count(), _summaryHfdData.address).colData);
            configData.HeaderColsList.Add(new AccERPBVBfrRoundoff(configData.HeaderColsList.Count(), _summaryHfdData.address).colData);
            configData.HeaderColsList.Add(new FHRoundoffType(configData.HeaderColsList.Count(), _summaryHfdData.address).colData);
            configData.HeaderColsList.Add(new FRoundoff(configData.HeaderColsList.Count(), _summaryHfdData.address).colData);
            configData.HeaderColsList.Add(new FBillValue(configData.HeaderColsList.Count(), _summaryHfdData.address).colData);


            #endregion
            // Only this group sets RequiredValidation to false. Its six columns take indexes 28 to
            // 33 when the list started empty.
            HFD _productsHfdData = new HFD(0)
            {
                MaxHeaderHeight = 300,
                GridLength = 30,
                GBName = "Products",
                address = FTabs.Products.ToString(),
                RequiredValidation = false,
                RowDefinitions = 1,
                ColumnDefinitions = 0
            };
            #region Product Section
            configData.HeaderColsList.Add(new QuaveNiaProductAlias(configData.HeaderColsList.Count(), _productsHfdData.address).colData);
            configData.HeaderColsList.Add(new QuaveNiaProductCode(configData.HeaderColsList.Count(), _productsHfdData.address).colData);
            configData.HeaderColsList.Add(new QuaveNiaHeaderProduct(configData.HeaderColsList.Count(), _productsHfdData.address).colData);
            configData.HeaderColsList.Add(new FHQty(configData.HeaderColsList.Count(), _productsHfdData.address).colData);
            configData.HeaderColsList.Add(new FHeaderRate(configData.HeaderColsList.Count(), _productsHfdData.address).colData);
            configData.HeaderColsList.Add(new QuaveNiaAdd(configData.HeaderColsList.Count(), _productsHfdData.address).colData);


            #endregion

            #region Register Header Config Data

            // The groups are registered only after their columns are added. This order works
            // because each column was given only the group's address string, not the HFD object.
            configData.HfdList.Add(_headerHfdData);
            configData.HfdList.Add(_clientHfdData);
            configData.HfdList.Add(_summaryHfdData);
            configData.HfdList.Add(_productsHfdData);

            #endregion
            #endregion

            #region Body
            // Functionality looks up the body by the Grid address set here. Changing it would stop
            // both the pendings entry and the stock ledger entry from being produced.
            BFD _productsBfdData = new BFD(0)
            {
                TabName = "Products",
                RequiredFooter = 1,
                address = FTabs.Grid.ToString(),
                DontRequiredDefaultRow = 1
            };
            // The Delete item receives the stored context menu, possibly null, and is bound to the
            // grid by copying the body's address.
            CustomMenuItem _deleteMenuItem = new CustomMenuItem(_icontextMenu, "Delete");
            _deleteMenuItem.address = _productsBfdData.address;
            // Assigning a new one-element array replaces whatever menu item list the body held
            // before.
            _productsBfdData._menuItemsList = new CustomMenuItem[1] {
                _deleteMenuItem
            };
            #region Item Info
            // Body column indexes come from this body's own bodyColsList count, separate from the
            // header numbering. If that list starts empty, the product column is 0.
            _productsBfdData.bodyColsList.Add(new FProduct(_productsBfdData.bodyColsList.Count(), _productsBfdData.address).colData);
            _productsBfdData.bodyColsList.Add(new FPendingVNo(_productsBfdData.bodyColsList.Count(), _productsBfdData.address).colData);
            _productsBfdData.bodyColsList.Add(new FPendingQty(_productsBfdData.bodyColsList.Count(), _productsBfdData.address).colData);
            _productsBfdData.bodyColsList.Add(new FPendingBalanceQty(_productsBfdData.bodyColsList.Count(), _productsBfdData.address).colData);
            _productsBfdData.bodyColsList.Add(new FQty(_productsBfdData.bodyColsList.Count(), _productsBfdData.address).colData);
            _productsBfdData.bodyColsList.Add(new FRate(_productsBfdData.bodyColsList.Count(), _productsBfdData.address).colData);
            _productsBfdData.bodyColsList.Add(new FGross(_productsBfdData.bodyColsList.Count(), _productsBfdData.address).colData);
            _productsBfdData.bodyColsList.Add(new FMRP(_productsBfdData.bodyColsList.Count(), _productsBfdData.address).colData);
            _productsBfdData.bodyColsList.Add(new FMRPAmount(_productsBfdData.bodyColsList.Count(), _productsBfdData.address).colData);
            _productsBfdData.bodyColsList.Add(new FDiscRate(_productsBfdData.bodyColsList.Count(), _productsBfdData.address).colData);
            _productsBfdData.bodyColsList.Add(new FDisc(_productsBfdData.bodyColsList.Count(), _productsBfdData.address).colData);
            _productsBfdData.bodyColsList.Add(new FGMD(_productsBfdData.bodyColsList.Count(), _productsBfdData.address).colData);
            _productsBfdData.bodyColsList.Add(new FAV(_productsBfdData.bodyColsList.Count(), _productsBfdData.address).colData);
            _productsBfdData.bodyColsList.Add(new FCGSTRate(_productsBfdData.bodyColsList.Count(), _productsBfdData.address).colData);
            _productsBfdData.bodyColsList.Add(new FCGST(_productsBfdData.bodyColsList.Count(), _productsBfdData.address).colData);
            _productsBfdData.bodyColsList.Add(new FSGSTRate(_productsBfdData.bodyColsList.Count(), _productsBfdData.address).colData);
            _productsBfdData.bodyColsList.Add(new FSGST(_productsBfdData.bodyColsList.Count(), _productsBfdData.address).colData);
            _productsBfdData.bodyColsList.Add(new FIGSTRate(_productsBfdData.bodyColsList.Count(), _productsBfdData.address).colData);
            _productsBfdData.bodyColsList.Add(new FIGST(_productsBfdData.bodyColsList.Count(), _productsBfdData.address).colData);
            // With an empty start, the net column gets index 19 and the narration column below
            // gets 20.
            _productsBfdData.bodyColsList.Add(new FNet(_productsBfdData.bodyColsList.Count(), _productsBfdData.address).colData);
            _productsBfdData.bodyColsList.Add(new FNarration(_productsBfdData.bodyColsList.Count(), _productsBfdData.address).colData);



            #endregion

            #region Register Body Config Data

            // Only this one body is registered, so the Grid lookups in Functionality match it
            // alone unless configData already held others.
            configData.BfdList.Add(_productsBfdData);

            #endregion






            #endregion

            // The returned object is the same instance that was passed in, now extended.
            return configData;
        }
                
        /// <summary>
        /// Reads configData without changing it and returns a new list holding zero, one or two
        /// entries.
        /// </summary>
        internal List<ScreenLevelFunctionalityData> Functionality(FTransFeaturesData configData)
        {
            List<ScreenLevelFunctionalityData> screenFunctionality = new List<ScreenLevelFunctionalityData>();

            #region Pendings Configurations

            // Selects every registered body whose address equals the Grid string, compared
            // case-sensitively by Equals.
            BFD[] _hfdList = configData.BfdList.Where(x => x.address.Equals(FTabs.Grid.ToString())).ToArray();
            // The pendings entry is created only when at least one Grid body exists.
            if (_hfdList != null && _hfdList.Count() > 0)
            {
                ScreenLevelFunctionalityData _screenLevelFunctionality = new ScreenLevelFunctionalityData(0);
                TransPendingsData _transPendingsData = new TransPendingsData(0);
                // Pendings are described by column names as strings: branch, party, product and
                // quantity. The pending type is the Purchase value converted to an integer.
                _transPendingsData.PendingBranch = QuaveNiaColNames.Branch.ToString();
                _transPendingsData.PendingBase = QuaveNiaColNames.Party.ToString();
                _transPendingsData.PendingItem = QuaveNiaColNames.Product.ToString();
                _transPendingsData.PendingValue = QuaveNiaColNames.Qty.ToString();
                _transPendingsData.PendingType = Convert.ToInt32(PendingType.Purchase);
                // Every matched body has the Grid address, so taking the first one's address
                // always gives the Grid string.
                _screenLevelFunctionality.address = _hfdList[0].address;
                _screenLevelFunctionality._screenLevelPendingsList.Add(_transPendingsData);
                screenFunctionality.Add(_screenLevelFunctionality);
            }
            #endregion
            #region Stock Ledger Configurations
            // This repeats the same filter over an unchanged BfdList, so it returns the same
            // bodies as the pendings lookup.
            _hfdList = configData.BfdList.Where(x => x.address.Equals(FTabs.Grid.ToString())).ToArray();
            if (_hfdList != null && _hfdList.Count() > 0)
            {
                ScreenLevelFunctionalityData _screenLevelFunctionality = new ScreenLevelFunctionalityData(0);
                FTransStockLedgerData _screenLevelStockLedgerData = new FTransStockLedgerData(0);
                // The quantity column serves as both Key and InputQty, and the barcode comes from
                // the product column; both of those are tied to the Grid tab.
                _screenLevelStockLedgerData.Key = QuaveNiaColNames.Qty.ToString();
                _screenLevelStockLedgerData.BarcodeId = QuaveNiaColNames.Product.ToString();
                _screenLevelStockLedgerData.BarcodeIdTabName = FTabs.Grid.ToString();
                _screenLevelStockLedgerData.InputQty = QuaveNiaColNames.Qty.ToString();
                _screenLevelStockLedgerData.InputQtyTabName = FTabs.Grid.ToString();
                // BinId names the storage bin column, which GetSystemDefinedColumns places in the
                // client header group, and no tab name is set for it here.
                _screenLevelStockLedgerData.BinId = QuaveNiaColNames.StorageBin.ToString();
                _screenLevelFunctionality._screenLevelStockLedgerList.Add(_screenLevelStockLedgerData);
                // The address is set directly to the Grid string, the same value the pendings
                // entry took from the matched body.
                _screenLevelFunctionality.address = FTabs.Grid.ToString();
                screenFunctionality.Add(_screenLevelFunctionality);
            }
            #endregion

            // When both entries exist, the pendings entry comes first and the stock ledger entry
            // second. The list is empty when no Grid body is registered.
            return screenFunctionality;
        }
    }
}
