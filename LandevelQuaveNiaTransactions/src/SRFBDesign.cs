/*
 * Builds the layout of a transaction screen and then derives that screen's stock-ledger settings
 * from it. GetSystemDefinedColumns appends columns to the configData it is given, in place: two
 * header sections and one product grid. Each column is created from a column class, given the
 * list's current count and its section's address, then added. Functionality then searches that
 * same configData for a grid whose address is Products. If it finds one, it returns one entry that
 * tells the stock ledger which column names to use. So GetSystemDefinedColumns must run on the
 * object first, or Functionality returns an empty list.
 */
using Landevel.QuaveNia;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.DataModel;
using ZendaVan.LandevelDesigner;
using ZendaVan.BriroRen.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using FTransColDataModel = TalleTor.DataModel.TransColumnPropertiesData;

namespace Landevel.QuaveNia.Transactions
{
  public class SRFBDesign
  {
    /// <summary>
    /// Set in the constructor and used only for the Delete menu item on the product grid.
    /// </summary>
    private IFContextMenu _icontextMenu;

    public SRFBDesign(object obj)
    {
      // The `as` cast yields null, rather than throwing, when obj is null or not an IFContextMenu,
      // so the menu item may receive null.
      this._icontextMenu = obj as IFContextMenu;
    }

    /// <summary>
    /// Mutates and returns the same configData instance. The lists are appended to and never
    /// cleared, so a second call on the same object adds every column, section and grid again.
    /// </summary>
    public FTransFeaturesData GetSystemDefinedColumns(FTransFeaturesData configData)
    {
      configData.DefaultVS = "SRB";
      HFD hfd1 = new HFD(0);
      hfd1.MaxHeaderHeight = 25.0;
      hfd1.address = (FTabs.Segment1).ToString();
      HFD hfd2 = hfd1;
      FTransColDataModel transColDataModel;
      // Each column is passed the list count taken just before it is added. With an empty
      // HeaderColsList on entry, Inclusive gets 0 and DoNotAppendQty gets 1.
      transColDataModel = new QuaveNiaInclusive(configData.HeaderColsList.Count<TransColumnPropertiesData>(), hfd2.address).colData;
      configData.HeaderColsList.Add(transColDataModel);
      transColDataModel = new QuaveNiaDoNotAppendQty(configData.HeaderColsList.Count<TransColumnPropertiesData>(), hfd2.address).colData;
      configData.HeaderColsList.Add(transColDataModel);

      // The second header section shares HeaderColsList with the first, so its numbers continue
      // from there. With an empty list on entry, Date gets 2, Time 3, and so on up to Remarks at
      // 15. Only the address string ties these columns to BuyerDetails rather than to Segment1.
      HFD hfd3 = new HFD(0);
      hfd3.MaxHeaderHeight = 300.0;
      hfd3.GridLength = 45.0;
      hfd3.GBName = "Header";
      hfd3.RowDefinitions = 0;
      hfd3.ColumnDefinitions = 0;
      hfd3.address = (FTabs.BuyerDetails).ToString();
      transColDataModel = new FDate(configData.HeaderColsList.Count<TransColumnPropertiesData>(), hfd3.address).colData;
      configData.HeaderColsList.Add(transColDataModel);
      transColDataModel = new FTime(configData.HeaderColsList.Count<TransColumnPropertiesData>(), hfd3.address).colData;
      configData.HeaderColsList.Add(transColDataModel);
      transColDataModel = new FBranch(configData.HeaderColsList.Count<TransColumnPropertiesData>(), hfd3.address).colData;
      configData.HeaderColsList.Add(transColDataModel);
      transColDataModel = new FLocation(configData.HeaderColsList.Count<TransColumnPropertiesData>(), hfd3.address).colData;
      configData.HeaderColsList.Add(transColDataModel);
      transColDataModel = new FStorageBin(configData.HeaderColsList.Count<TransColumnPropertiesData>(), hfd3.address).colData;
      configData.HeaderColsList.Add(transColDataModel);
      transColDataModel = new QuaveNiaBranchTransfered(configData.HeaderColsList.Count<TransColumnPropertiesData>(), hfd3.address).colData;
      configData.HeaderColsList.Add(transColDataModel);
      transColDataModel = new FPurchaseAccount(configData.HeaderColsList.Count<TransColumnPropertiesData>(), hfd3.address, false).colData;
      configData.HeaderColsList.Add(transColDataModel);
      transColDataModel = new FTaxClass(configData.HeaderColsList.Count<TransColumnPropertiesData>(), hfd3.address).colData;
      configData.HeaderColsList.Add(transColDataModel);
      transColDataModel = new FPriceList(configData.HeaderColsList.Count<TransColumnPropertiesData>(), hfd3.address).colData;
      configData.HeaderColsList.Add(transColDataModel);
      transColDataModel = new FVoucherType(configData.HeaderColsList.Count<TransColumnPropertiesData>(), hfd3.address).colData;
      configData.HeaderColsList.Add(transColDataModel);
      transColDataModel = new FExecutive(configData.HeaderColsList.Count<TransColumnPropertiesData>(), hfd3.address).colData;
      configData.HeaderColsList.Add(transColDataModel);
      transColDataModel = new FRefBillNo(configData.HeaderColsList.Count<TransColumnPropertiesData>(), hfd3.address).colData;
      configData.HeaderColsList.Add(transColDataModel);
      transColDataModel = new FRefBillDate(configData.HeaderColsList.Count<TransColumnPropertiesData>(), hfd3.address).colData;
      configData.HeaderColsList.Add(transColDataModel);
      transColDataModel = new FRemarks(configData.HeaderColsList.Count<TransColumnPropertiesData>(), hfd3.address).colData;
      configData.HeaderColsList.Add(transColDataModel);
      // The sections are registered after their columns. This order is harmless because columns
      // refer to sections by address, not by list membership. HfdList gains Segment1 first, then
      // BuyerDetails.
      configData.HfdList.Add(hfd2);
      configData.HfdList.Add(hfd3);
      BFD bfd = new BFD(0);
      bfd.TabName = "Products";
      bfd.RequiredFooter = 1;
      bfd.address = (FTabs.Products).ToString();
      // The single context-menu entry for the grid is Delete. It carries the grid's address and
      // the context menu taken in the constructor.
      CustomMenuItem customMenuItem = new CustomMenuItem(this._icontextMenu, "Delete");
      customMenuItem.address = bfd.address;
      bfd.DontRequiredDefaultRow = 1;
      CustomMenuItem[] customMenuItemArray = new CustomMenuItem[1];
      customMenuItemArray[0] = customMenuItem;
      bfd._menuItemsList = customMenuItemArray;
      // Body columns are counted from bfd.bodyColsList, which is separate from the header
      // numbering. Starting from an empty list, Product gets 0, Qty 4, Net 19 and Narration 20.
      transColDataModel = new FProduct(bfd.bodyColsList.Count<TransColumnPropertiesData>(), bfd.address).colData;
      bfd.bodyColsList.Add(transColDataModel);
      transColDataModel = new FPendingVNo(bfd.bodyColsList.Count<TransColumnPropertiesData>(), bfd.address).colData;
      bfd.bodyColsList.Add(transColDataModel);
      transColDataModel = new FPendingQty(bfd.bodyColsList.Count<TransColumnPropertiesData>(), bfd.address).colData;
      bfd.bodyColsList.Add(transColDataModel);
      transColDataModel = new FPendingBalanceQty(bfd.bodyColsList.Count<TransColumnPropertiesData>(), bfd.address).colData;
      bfd.bodyColsList.Add(transColDataModel);
      transColDataModel = new FQty(bfd.bodyColsList.Count<TransColumnPropertiesData>(), bfd.address).colData;
      bfd.bodyColsList.Add(transColDataModel);
      transColDataModel = new FRate(bfd.bodyColsList.Count<TransColumnPropertiesData>(), bfd.address).colData;
      bfd.bodyColsList.Add(transColDataModel);
      transColDataModel = new FGross(bfd.bodyColsList.Count<TransColumnPropertiesData>(), bfd.address).colData;
      bfd.bodyColsList.Add(transColDataModel);
      transColDataModel = new FMRP(bfd.bodyColsList.Count<TransColumnPropertiesData>(), bfd.address).colData;
      bfd.bodyColsList.Add(transColDataModel);
      transColDataModel = new FMRPAmount(bfd.bodyColsList.Count<TransColumnPropertiesData>(), bfd.address).colData;
      bfd.bodyColsList.Add(transColDataModel);
      transColDataModel = new FDiscRate(bfd.bodyColsList.Count<TransColumnPropertiesData>(), bfd.address).colData;
      bfd.bodyColsList.Add(transColDataModel);
      transColDataModel = new FDisc(bfd.bodyColsList.Count<TransColumnPropertiesData>(), bfd.address).colData;
      bfd.bodyColsList.Add(transColDataModel);
      transColDataModel = new FGMD(bfd.bodyColsList.Count<TransColumnPropertiesData>(), bfd.address).colData;
      bfd.bodyColsList.Add(transColDataModel);
      transColDataModel = new FAV(bfd.bodyColsList.Count<TransColumnPropertiesData>(), bfd.address).colData;
      bfd.bodyColsList.Add(transColDataModel);
      transColDataModel = new FCGSTRate(bfd.bodyColsList.Count<TransColumnPropertiesData>(), bfd.address).colData;
      bfd.bodyColsList.Add(transColDataModel);
      transColDataModel = new FCGST(bfd.bodyColsList.Count<TransColumnPropertiesData>(), bfd.address).colData;
      bfd.bodyColsList.Add(transColDataModel);
      transColDataModel = new FSGSTRate(bfd.bodyColsList.Count<TransColumnPropertiesData>(), bfd.address).colData;
      bfd.bodyColsList.Add(transColDataModel);
      transColDataModel = new FSGST(bfd.bodyColsList.Count<TransColumnPropertiesData>(), bfd.address).colData;
      bfd.bodyColsList.Add(transColDataModel);
      transColDataModel = new FIGSTRate(bfd.bodyColsList.Count<TransColumnPropertiesData>(), bfd.address).colData;
      bfd.bodyColsList.Add(transColDataModel);
      transColDataModel = new FIGST(bfd.bodyColsList.Count<TransColumnPropertiesData>(), bfd.address).colData;
      bfd.bodyColsList.Add(transColDataModel);
      transColDataModel = new FNet(bfd.bodyColsList.Count<TransColumnPropertiesData>(), bfd.address).colData;
      bfd.bodyColsList.Add(transColDataModel);
      transColDataModel = new FNarration(bfd.bodyColsList.Count<TransColumnPropertiesData>(), bfd.address).colData;
      bfd.bodyColsList.Add(transColDataModel);
      // Only one body grid is added, and its address is the Products string that Functionality
      // later matches.
      configData.BfdList.Add(bfd);
      return configData;
    }

    /// <summary>
    /// Reads configData and does not change it. It returns at most one entry, so a duplicated
    /// Products grid still produces a single entry.
    /// </summary>
    internal List<ScreenLevelFunctionalityData> Functionality(FTransFeaturesData configData)
    {
      List<ScreenLevelFunctionalityData> list = new List<ScreenLevelFunctionalityData>();
      // The match is a string comparison between each grid's address and the Products enum's
      // ToString text.
      BFD[] array = configData.BfdList.Where<BFD>((Func<BFD, bool>) (x => x.address.Equals(FTabs.Products.ToString()))).ToArray<BFD>();
      if (array != null && array.Count<BFD>() > 0)
      {
        // The entry is addressed to Products, which matches the address of the grid found above.
        ScreenLevelFunctionalityData functionalityData = new ScreenLevelFunctionalityData((object) 0)
        {
          address = (FTabs.Products).ToString()
        };
          // Key and InputQty both name the Qty column, and BarcodeId names the Product column;
          // these two columns sit in the body grid, hence the Products tab names. BinId names
          // StorageBin, which GetSystemDefinedColumns places in the BuyerDetails header. No tab
          // name is set for it.
          FTransStockLedgerData transStockLedgerData = new FTransStockLedgerData(0);
          transStockLedgerData.Key = QuaveNiaColNames.Qty.ToString();
          transStockLedgerData.BarcodeId = QuaveNiaColNames.Product.ToString();
          transStockLedgerData.BarcodeIdTabName = FTabs.Products.ToString();
          transStockLedgerData.InputQty = QuaveNiaColNames.Qty.ToString();
          transStockLedgerData.InputQtyTabName = FTabs.Products.ToString();
          transStockLedgerData.BinId = QuaveNiaColNames.StorageBin.ToString();
          functionalityData._screenLevelStockLedgerList.Add(transStockLedgerData);
        // The entry is added only inside this branch.
        list.Add(functionalityData);
      }
      // The list is empty when configData holds no grid with the Products address.
      return list;
    }


  }
}
