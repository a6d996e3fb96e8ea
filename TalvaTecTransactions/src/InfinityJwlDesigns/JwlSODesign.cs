/*
 * Builds the screen layout for one transaction type and derives its screen-level pending settings
 * from that layout. The constructor keeps the context-menu handler from the object passed in, and
 * GetSystemDefinedColumns uses it when it attaches a Delete menu item to the body grid.
 * GetSystemDefinedColumns fills a caller-supplied FTransFeaturesData with four header groups and
 * one body grid, each tagged with an FTabs address string. Functionality later looks up the body
 * grid by its Ten address, so it must run on a configData that has already been through
 * GetSystemDefinedColumns and whose _headerData is populated.
 */
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using ZendaVan.LandevelDesigner;
using ZendaVan.BriroRen.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace TalvaTec.Transactions.InfinityJwlDesigns
{
    public class JwlSODesign
    {
        /// <summary>
        /// Null when the constructor argument does not implement IFContextMenu, because it is set
        /// with an `as` cast.
        /// </summary>
        IFContextMenu _icontextMenu;
        LandevelMenuItemData _fmData;
        public JwlSODesign(object obj)
        {
            // A LandevelBaseTrans supplies its own FMData, and any other argument, including null,
            // gets a fresh empty LandevelMenuItemData.
            if (obj is LandevelBaseTrans trans) _fmData = trans.FMData;
            else _fmData = new LandevelMenuItemData();
            _icontextMenu = obj as IFContextMenu;
        }
        /// <summary>
        /// Mutates configData in place and returns the same instance. Every call appends with Add,
        /// so a second call on the same object adds a second copy of each column, group and body
        /// grid.
        /// </summary>
        public FTransFeaturesData GetSystemDefinedColumns(FTransFeaturesData configData)
        {
            // Sets the default view setting to the name of the SO member, not to its numeric
            // value.
            configData.DefaultVS = TransViewSettings.SO.ToString();
            #region headers definition
            // Each header group gets its own address string, and every column created for that
            // group is given the same string. That shared string is what ties the columns to the
            // group.
            HFD _part1 = new HFD(0) { MaxHeaderHeight = 25.0, address = FTabs.Zero.ToString() };
            // Each group uses its own counter starting at zero with pre-increment, so the ordinals
            // restart at 1 in every group. Group one runs 1–4, group two 1–3, group three 1–18 and
            // group four 1–8.
            int i = 0;
            configData.HeaderColsList.Add(new FIPay(++i, _part1.address).colData);
            configData.HeaderColsList.Add(new FIInclusive(++i, _part1.address).colData);
            configData.HeaderColsList.Add(new JwlEstBill(++i, _part1.address).colData);
            configData.HeaderColsList.Add(new JwlEnableGrossWiseCalculation(++i, _part1.address).colData);
            HFD _part2 = new HFD(0) { MaxHeaderHeight = 250.0, GridLength = 30, GBName = "Products", address = FTabs.Three.ToString(), RequiredValidation = false, RowDefinitions = 1 };
            int j = 0;
            configData.HeaderColsList.Add(new FHProductBarcode(++j, _part2.address).colData);
            configData.HeaderColsList.Add(new FHeaderProduct(++j, _part2.address).colData);
            configData.HeaderColsList.Add(new JwlAddProducts(++j, _part2.address).colData);

            HFD _part3 = new HFD(0) { MaxHeaderHeight = 250.0, GridLength = 45, GBName = "Header", RowDefinitions = 0, ColumnDefinitions = 0, address = FTabs.One.ToString() };
            int k = 0;
            configData.HeaderColsList.Add(new FIDate(++k, _part3.address).colData);
            configData.HeaderColsList.Add(new FITime(++k, _part3.address).colData);
            configData.HeaderColsList.Add(new FIBranch(++k, _part3.address).colData);
            configData.HeaderColsList.Add(new JwlLocation(++k, _part3.address).colData);
            configData.HeaderColsList.Add(new JwlStorageBin(++k, _part3.address).colData);
            configData.HeaderColsList.Add(new FIAccount(++k, _part3.address, true, Convert.ToInt32(MstTypeGroups.CL)).colData);
            configData.HeaderColsList.Add(new JwlContraAccount(++k, _part3.address, true, "Sales A/C", Convert.ToInt32(MstTypeGroups.SL)).colData);
            configData.HeaderColsList.Add(new FICGSTAccount(++k, _part3.address).colData);
            configData.HeaderColsList.Add(new FISGSTAccount(++k, _part3.address).colData);
            configData.HeaderColsList.Add(new FIIGSTAccount(++k, _part3.address).colData);
            configData.HeaderColsList.Add(new FIRoundoffAccount(++k, _part3.address).colData);
            configData.HeaderColsList.Add(new FITaxClass(++k, _part3.address).colData);
            configData.HeaderColsList.Add(new JwlPriceList(++k, _part3.address).colData);
            configData.HeaderColsList.Add(new FIVoucherType(++k, _part3.address).colData);
            configData.HeaderColsList.Add(new FIExecutive(++k, _part3.address).colData);
            configData.HeaderColsList.Add(new FIRefBillNo(++k, _part3.address).colData);
            configData.HeaderColsList.Add(new FIRefBillDate(++k, _part3.address).colData);
            configData.HeaderColsList.Add(new FIRemarks(++k, _part3.address).colData);
            HFD _part4 = new HFD(0) { MaxHeaderHeight = 250.0, GridLength = 10, RowDefinitions = 0, ColumnDefinitions = 1, GBName = "Summary", address = FTabs.Two.ToString() };
            int l = 0;
            configData.HeaderColsList.Add(new JwlSIMetalType(++l, _part4.address, false, false).colData);
            configData.HeaderColsList.Add(new JwlGoldRate(++l, _part4.address).colData);
            configData.HeaderColsList.Add(new FIBVBfrRoundoff(++l, _part4.address).colData);
            configData.HeaderColsList.Add(new FIRoundoffType(++l, _part4.address).colData);
            configData.HeaderColsList.Add(new FIRoundoff(++l, _part4.address).colData);            
            configData.HeaderColsList.Add(new FIPayments(++l, _part4.address).colData);            
            configData.HeaderColsList.Add(new FIBillValue(++l, _part4.address).colData);
            configData.HeaderColsList.Add(new FIBalance(++l, _part4.address).colData);
            // Groups are appended in part1..part4 order, even though their addresses are Zero,
            // Three, One and Two. Column placement therefore follows the address, not the position
            // in HfdList.
            configData.HfdList.Add(_part1);
            configData.HfdList.Add(_part2);
            configData.HfdList.Add(_part3);
            configData.HfdList.Add(_part4);
            #endregion
            #region BODY DESIGN
            // The body grid's address is Ten, and Functionality finds this grid by matching that
            // string. Changing it here without changing it there would make Functionality return
            // an empty list.
            BFD _itemslist = new BFD(1) { TabName = "Products", RequiredFooter = 1, address = FTabs.Ten.ToString(), DontRequiredDefaultRow = 1 };
            // Passes the handler captured by the constructor, which may be null, and tags the menu
            // item with the grid's address so it belongs to this grid.
            CustomMenuItem menuItem = new CustomMenuItem(_icontextMenu, "Delete") { address = _itemslist.address };
            // Replaces any existing menu array, so this grid's only custom menu item is Delete.
            _itemslist._menuItemsList = new CustomMenuItem[] { menuItem };
            // A single counter gives the 40 body columns ordinals 1 through 40 in the order they
            // are added. Inserting a column in the middle shifts the ordinal of every column after
            // it.
            var g = 0;
            _itemslist.bodyColsList.Add(new FIProduct(++g, _itemslist.address).colData);
            _itemslist.bodyColsList.Add(new FIColour(++g, _itemslist.address, false, true).colData);
            _itemslist.bodyColsList.Add(new FISize(++g, _itemslist.address, false, true).colData);
            _itemslist.bodyColsList.Add(new JwlRack(++g, _itemslist.address, false, false).colData);
            _itemslist.bodyColsList.Add(new FIPartNo(++g, _itemslist.address, false, true).colData);
            _itemslist.bodyColsList.Add(new FIStyleNo(++g, _itemslist.address, false, true).colData);
            _itemslist.bodyColsList.Add(new FPendingVNo(++g, _itemslist.address).colData);
            _itemslist.bodyColsList.Add(new FPendingVNoDate(++g, _itemslist.address).colData);
            _itemslist.bodyColsList.Add(new FPendingQty(++g, _itemslist.address).colData);
            _itemslist.bodyColsList.Add(new FIQty(++g, _itemslist.address).colData);
            _itemslist.bodyColsList.Add(new JwlWeight(++g, _itemslist.address).colData);
            _itemslist.bodyColsList.Add(new JwlGrossWeight(++g, _itemslist.address).colData);
            _itemslist.bodyColsList.Add(new JwlGivenPecentage(++g, _itemslist.address).colData);
            _itemslist.bodyColsList.Add(new JwlActualWeight(++g, _itemslist.address).colData);
            _itemslist.bodyColsList.Add(new JwlRate(++g, _itemslist.address).colData);
            _itemslist.bodyColsList.Add(new JwlGoldAmt(++g, _itemslist.address).colData);
            _itemslist.bodyColsList.Add(new JwlWstPercentage(++g, _itemslist.address).colData);
            _itemslist.bodyColsList.Add(new JwlWstGrams(++g, _itemslist.address).colData);
            _itemslist.bodyColsList.Add(new JwlWstAmt(++g, _itemslist.address).colData);
            _itemslist.bodyColsList.Add(new JwlTotalWstAmt(++g, _itemslist.address).colData);
            _itemslist.bodyColsList.Add(new JwlMakingCharges(++g, _itemslist.address).colData);
            _itemslist.bodyColsList.Add(new JwlTotalMakingCharges(++g, _itemslist.address).colData);
            _itemslist.bodyColsList.Add(new JwlStonesDetails(++g, _itemslist.address).colData);     
            _itemslist.bodyColsList.Add(new JwlCarat(++g, _itemslist.address).colData);     
            _itemslist.bodyColsList.Add(new JwlStonesWeight(++g, _itemslist.address).colData);
            _itemslist.bodyColsList.Add(new JwlStonesCharges(++g, _itemslist.address).colData);
            _itemslist.bodyColsList.Add(new JwlGoldWstWeight(++g, _itemslist.address).colData);
            _itemslist.bodyColsList.Add(new JwlTotalWeight(++g, _itemslist.address).colData);
            _itemslist.bodyColsList.Add(new JwlTotalAmt(++g, _itemslist.address).colData);            
            _itemslist.bodyColsList.Add(new FIGMD(++g, _itemslist.address).colData);
            _itemslist.bodyColsList.Add(new FIAV(++g, _itemslist.address).colData);
            _itemslist.bodyColsList.Add(new FICGSTRate(++g, _itemslist.address).colData);
            _itemslist.bodyColsList.Add(new FICGST(++g, _itemslist.address).colData);
            _itemslist.bodyColsList.Add(new FISGSTRate(++g, _itemslist.address).colData);
            _itemslist.bodyColsList.Add(new FISGST(++g, _itemslist.address).colData);
            _itemslist.bodyColsList.Add(new FIIGSTRate(++g, _itemslist.address).colData);
            _itemslist.bodyColsList.Add(new FIIGST(++g, _itemslist.address).colData);
            _itemslist.bodyColsList.Add(new FINet(++g, _itemslist.address).colData);
            _itemslist.bodyColsList.Add(new FIBarcodes(++g, _itemslist.address).colData);
            _itemslist.bodyColsList.Add(new FINarration(++g, _itemslist.address).colData);
            // The completed grid is added after all its columns are in place, and it is the only
            // BFD this method adds.
            configData.BfdList.Add(_itemslist);
            #endregion
            return configData;
        }
        /// <summary>
        /// Returns a new list on every call. The list has one entry when a Ten-addressed body grid
        /// exists and the EstBill header flag is false, and is empty otherwise.
        /// </summary>
        internal List<ScreenLevelFunctionalityData> Functionality(FTransFeaturesData configData)
        {
            List<ScreenLevelFunctionalityData> _list = new List<ScreenLevelFunctionalityData>();
            // Matches only the body grids whose address equals the Ten string, which with this
            // design is the products grid built above.
            BFD[] _items = configData.BfdList.Where(x => x.address.Equals(FTabs.Ten.ToString())).ToArray();
            // Where followed by ToArray yields an empty array rather than null when nothing
            // matches. The Count check is therefore what skips the work when no grid has that
            // address.
            if (_items != null && _items.Count() > 0)
            {
                // The header value is read by the EstBill column name. When it is true, no pending
                // configuration is added and the method returns an empty list.
                if (!configData._headerData.GetBooleanTValue(JwlColNames.EstBill.ToString()))
                {
                    ScreenLevelFunctionalityData _screenLevelFunctionality = new ScreenLevelFunctionalityData(0);
                    // Only the first matching grid is used. With duplicate Ten grids from repeated
                    // GetSystemDefinedColumns calls, the others are ignored.
                    _screenLevelFunctionality.address = _items[0].address;
                    TransPendingsData data = new TransPendingsData(0);
                    // The pending lookup is described by column names rather than values. Branch,
                    // base account, item and value map to the BCode, ContraAc, Piece and ProdAmt
                    // columns, so renaming those columns changes what this refers to.
                    data.PendingBranch = FCols.BCode.ToString();
                    data.PendingBase = FCols.ContraAc.ToString();
                    data.PendingItem = FCols.Piece.ToString();
                    data.PendingValue = FCols.ProdAmt.ToString();
                    // Stored as the integer of the SE enum member, like the account group types in
                    // the header.
                    data.PendingType = Convert.ToInt32(PendingType.SE);
                    _screenLevelFunctionality._screenLevelPendingsList.Add(data);
                    _list.Add(_screenLevelFunctionality);
                }
            }
            // Callers receive the list even when it is empty, never null.
            return _list;
        }
    }
}
