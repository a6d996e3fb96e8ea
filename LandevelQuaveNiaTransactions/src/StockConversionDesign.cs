/*
 * Sets up the screen layout and stock-ledger mappings for a stock conversion transaction.
 * GetSystemDefinedColumns fills the caller's FTransFeaturesData with three header areas and one
 * body tab. Each column is tagged with its area's address string and numbered by its list's count
 * at the moment it is added. Functionality then reads that same configData and, only if it holds a
 * body tab, returns one functionality entry with an inbound and an outbound stock-ledger mapping
 * on the body. GetSystemDefinedColumns should therefore run first; on a config with no body tabs,
 * Functionality returns an empty list.
 */
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.DataModel;
using TalleTor.LandevelDesigner;
using ZendaVan.LandevelDesigner;
using ZendaVan.BriroRen.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;

namespace Landevel.QuaveNia.Transactions
{
  public class StockConversionDesign
  {
    /// <summary>
    /// Context menu handed to the body's Delete item; it is null when the constructor argument is
    /// not an IFContextMenu.
    /// </summary>
    private IFContextMenu _icontextMenu;
    private LandevelDesignerHelper _fdh;

    public StockConversionDesign(Object obj)
    {
      // The as cast yields null instead of throwing, so any object, or null, is accepted here.
      _icontextMenu = obj as IFContextMenu;
    }

    public FTransFeaturesData GetSystemDefinedColumns(FTransFeaturesData configData)
    {
      // Marks the config with the name of the SC transaction type as its default.
      configData.DefaultVS = FXnType.SC.ToString();

      HFD hfdCont = new HFD(0)
      {
        MaxHeaderHeight = 25,
        address = FTabs.HeaderLeft.ToString()
      };
      // The index passed in is the header list's count at the time of adding, so header indexes
      // run in order of the Add calls across all areas. With an empty list this column gets 0 and
      // FDate gets 1. Reordering or inserting any Add call shifts every later index.
      configData.HeaderColsList.Add(new QuaveNiaDoNotAppendQty(configData.HeaderColsList.Count(), hfdCont.address).colData);

      //Header
      HFD hfdHeaderRight = new HFD(0)
      {
        MaxHeaderHeight = 300,
        GridLength = 45,
        GBName = "Header",
        RowDefinitions = 0,
        ColumnDefinitions = 0,
        address = FTabs.HeaderRight.ToString()
      };
      // Every column from here to FRemarks shares hfdHeaderRight's address, which places it in the
      // right-hand header area.
      configData.HeaderColsList.Add(new FDate(configData.HeaderColsList.Count(), hfdHeaderRight.address).colData);
      configData.HeaderColsList.Add(new FTime(configData.HeaderColsList.Count(), hfdHeaderRight.address).colData);
      configData.HeaderColsList.Add(new FBranch(configData.HeaderColsList.Count(), hfdHeaderRight.address).colData);
      configData.HeaderColsList.Add(new FLocation(configData.HeaderColsList.Count(), hfdHeaderRight.address).colData);
	  configData.HeaderColsList.Add(new FStorageBin(configData.HeaderColsList.Count(), hfdHeaderRight.address).colData);
      configData.HeaderColsList.Add(new FVoucherType(configData.HeaderColsList.Count(), hfdHeaderRight.address).colData);
      configData.HeaderColsList.Add(new FExecutive(configData.HeaderColsList.Count(), hfdHeaderRight.address).colData);
      configData.HeaderColsList.Add(new FRefBillNo(configData.HeaderColsList.Count(), hfdHeaderRight.address).colData);
      configData.HeaderColsList.Add(new FRefBillDate(configData.HeaderColsList.Count(), hfdHeaderRight.address).colData);
      configData.HeaderColsList.Add(new FRemarks(configData.HeaderColsList.Count(), hfdHeaderRight.address).colData);

      //Products
      HFD hfdHeaderProduct = new HFD(0)
      {
        MaxHeaderHeight = 300,
        GridLength = 30,
        GBName = "Products",
        address = FTabs.HeaderProducts.ToString(),
        RequiredValidation = false,
        RowDefinitions = 1,
        ColumnDefinitions = 0,
      };
      // Product entry columns take the HeaderProducts address, so they belong to the Products area
      // with one row definition.
      configData.HeaderColsList.Add(new QuaveNiaProductAlias(configData.HeaderColsList.Count(), hfdHeaderProduct.address).colData);
      configData.HeaderColsList.Add(new QuaveNiaHeaderProduct(configData.HeaderColsList.Count(), hfdHeaderProduct.address).colData);
      configData.HeaderColsList.Add(new AccERPHRMQty(configData.HeaderColsList.Count(), hfdHeaderProduct.address).colData);
      configData.HeaderColsList.Add(new AccERPHFGQty(configData.HeaderColsList.Count(), hfdHeaderProduct.address).colData);
      configData.HeaderColsList.Add(new QuaveNiaAdd(configData.HeaderColsList.Count(), hfdHeaderProduct.address).colData);

      // The areas are registered after their columns; columns are tied to them only through the
      // matching address strings.
      configData.HfdList.Add(hfdCont);
      configData.HfdList.Add(hfdHeaderRight);
      configData.HfdList.Add(hfdHeaderProduct);

      // The body tab and its Delete menu item use the same Body address, so the item is tied to
      // this tab.
      BFD bfd = new BFD(0)
      {
        TabName = "Products",
        RequiredFooter = 1,
        address = FTabs.Body.ToString(),
        DontRequiredDefaultRow = 1,

        _menuItemsList = new CustomMenuItem[]
                {
                    new CustomMenuItem(_icontextMenu, "Delete"){address = FTabs.Body.ToString() },
                }
      };
      // Body indexes count bodyColsList, not the header list, so they start again from the body
      // list's current count, which is 0 for this new tab.
      bfd.bodyColsList.Add(new FProduct(bfd.bodyColsList.Count(), bfd.address).colData);
      bfd.bodyColsList.Add(new AccERPRMQty(bfd.bodyColsList.Count(), bfd.address).colData);
      bfd.bodyColsList.Add(new AccERPFGQty(bfd.bodyColsList.Count(), bfd.address).colData);
      bfd.bodyColsList.Add(new FNarration(bfd.bodyColsList.Count(), bfd.address).colData);
      configData.BfdList.Add(bfd);

      return configData;
    }

    internal List<ScreenLevelFunctionalityData> Functionality(FTransFeaturesData configData)
    {
      List<ScreenLevelFunctionalityData> _screenLevelFunctionalityList = new List<ScreenLevelFunctionalityData>();

      // Without a body tab, no stock mappings are built and the returned list is empty.
      if (configData.BfdList.Count > 0)
      {
        ScreenLevelFunctionalityData _screenLevelFunctionalityData = new ScreenLevelFunctionalityData(0);
        // Inbound mapping: the FGQty body column gives the input quantity, the Product column the
        // barcode and StorageBin the bin.
        FTransStockLedgerData _screenLevelStockLedgerData = new FTransStockLedgerData(0)
        {
          Key = QuaveNiaColNames.FGQty.ToString(),
          BarcodeId = QuaveNiaColNames.Product.ToString(),
          BarcodeIdTabName = FTabs.Body.ToString(),
          InputQty = QuaveNiaColNames.FGQty.ToString(),
          InputQtyTabName = FTabs.Body.ToString(),
          BinId = QuaveNiaColNames.StorageBin.ToString()
        };
        _screenLevelFunctionalityData._screenLevelStockLedgerList.Add(_screenLevelStockLedgerData);
        _screenLevelFunctionalityData.address = FTabs.Body.ToString();

        // Outbound mapping: it uses the same product and bin columns, with the RMQty column as the
        // output quantity.
        FTransStockLedgerData _screenLevelStockLedgerDataOut = new FTransStockLedgerData(0)
        {
          Key = QuaveNiaColNames.RMQty.ToString(),
          BarcodeId = QuaveNiaColNames.Product.ToString(),
          BarcodeIdTabName = FTabs.Body.ToString(),
          OutputQty = QuaveNiaColNames.RMQty.ToString(),
          OutputQtyTabName = FTabs.Body.ToString(),
          BinId = QuaveNiaColNames.StorageBin.ToString()
        };
        _screenLevelFunctionalityData._screenLevelStockLedgerList.Add(_screenLevelStockLedgerDataOut);
        _screenLevelFunctionalityData.address = FTabs.Body.ToString();

        // Both mappings sit in a single entry, so the returned list never has more than one item.
        _screenLevelFunctionalityList.Add(_screenLevelFunctionalityData);
      }

      return _screenLevelFunctionalityList;
    }
  }
}
