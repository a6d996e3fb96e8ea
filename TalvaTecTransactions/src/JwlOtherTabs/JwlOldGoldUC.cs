/*
 * Runs an old-gold entry window for one transaction row: the constructor builds the column layout,
 * applies the user's role-based screen settings, lays out the body grid and opens the dialog.
 * While the dialog is open, focus-loss and button events on calculation columns rerun the
 * jewellery calculation chain, and the Delete menu item removes rows. On OK, the whole window
 * configuration is stored back into the row under the OldGold key together with the summed total
 * amount. The Loaded handler reads that stored configuration to refill the grid when the window is
 * opened again for the same row.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using TalvaTec.Transactions.InfinityJwlColumns;
using System.Collections.ObjectModel;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.LandevelDesigner;
using ZendaVan.LandevelDesigner;
using ZendaVan.BriroRen.Helpers;
using ZendaVan.BriroRen.Tool;
using ZendaVan.BriroRen.TransHelper;
using TalleTor.Constants;
using GarlaRex.ControlFactory;
using GarlaRex.Rules;
using GarlaRex.Helpers;


namespace TalvaTec.Transactions.JwlOtherTabs
{
   public class JwlOldGoldUC : LandevelBaseTrans,IFSubWindowConfig
    {
        #region members

       private LandevelTransDesigner _dh;
        private CustomGrid mainGrid;
        public FICustomWindow cwin;
        private FTransDynamicData _rowData;
        public CustomGrid mainGridPanel;
        FIDevExpHelper _dexph;
        private JwlCalculationHelper _jwlCalHelper;
        #endregion
        public JwlOldGoldUC(FTransDynamicData rowData)
        {
            _rowData = rowData;
            _dh = new LandevelTransDesigner(this);
            mainGrid = new CustomGrid();
            // Passes this window as the owner recorded on the Delete menu item.
            JwlOldGoldDesign oldGoldDesign = new JwlOldGoldDesign(this);
            _configData = oldGoldDesign.GetSystemDefinedColumns();
            _configData.screenFunctionalityList = oldGoldDesign.Functionality(_configData);
            // Overlays the settings stored for FOtherTabs.OldGold and the logged-in user's role on
            // the built-in layout and feature list. From here on, _configData is the configured
            // version.
            _configData = new FApplyScreenConfigHelper().ApplyConfiguration(Convert.ToInt32(FOtherTabs.OldGold), LoginUserSession._userRoleId, _configData);
            this.mainGridPanel = new LandevelTransProcess().MainGridProcess(mainGrid);
            Design();
            BFD bfd = _fdh.GetBFD(FTabs.ST_b.ToString(), _configData);
            ObservableCollection<FTransDynamicData> bodyData = _dexph.GetBodyDataSource(bfd);
            // A body holding exactly one row gets StonesQty preset to 1; zero or several rows are
            // left untouched.
            if (bodyData.Count == 1)
                bodyData[0].AssignKeyValue(JwlColNames.StonesQty.ToString(), 1);
            cwin = new FICustomWindow(mainGridPanel, "OK", "Close", "Stone Details", false, this);
            // A zero height or width from configuration falls back to 400 by 950.
            _configData = SetWindowHeightWidth(_configData);
            cwin.Height = _configData.WindowHeight;
            cwin.Width = _configData.WindowWidth;
            // Both handlers are attached before ShowDialog so they are in place for this showing.
            cwin.Loaded += new RoutedEventHandler(cwin_Loaded);
            cwin._ButtonOkClickEvent += new FICustomWindow.ButtonOkRoutedEventHandler(cwin__ButtonOkClickEvent);
            cwin.ShowDialog();
        }

       public override FTransDynamicData MenuItemClick(object sender)
       {
           return MenuItemClicksProcess(sender);
       }
       /// <summary>
       /// Returns null for a null sender, a sender that is not a CustomMenuItem, or any header
       /// other than "Delete". A Delete click is handed to the designer's row delete with the
       /// current config.
       /// </summary>
       private FTransDynamicData MenuItemClicksProcess(object sender)
       {
           if (sender != null)
           {
               CustomMenuItem meniItem = sender as CustomMenuItem;
               if (meniItem != null)
               {
                   if (meniItem.Header.Equals("Delete"))
                   {
                       return _dh.RowDeleteProcess(meniItem, _configData, this);
                   }
               }
           }
           return null;
       }
       /// <summary>
       /// Reloads rows saved by an earlier OK. For each saved tab that has rows, the tab with the
       /// same address in the current config gets a new collection of those rows, is rebound to it
       /// and has its summary totals refreshed. Saved tabs without rows are skipped, so the current
       /// grid keeps its own rows.
       /// </summary>
       private void GetExistingData(FTransFeaturesData existConfigData)
       {
           if (existConfigData.BfdList.Count() > 0)
           {
               for (int i = 0; i < existConfigData.BfdList.Count(); i++)
               {
                   if (existConfigData.BfdList[i].dgBody._bodyDataSource.Count() > 0)
                   {
                       BFD bfd = _fdh.GetBFD(existConfigData.BfdList[i].address, _configData);
                       bfd.dgBody._bodyDataSource = new ObservableCollection<FTransDynamicData>(existConfigData.BfdList[i].dgBody._bodyDataSource);
                       bfd.dgBody.ItemsSource = bfd.dgBody._bodyDataSource;
                       bfd.dgBody.UpdateSummaryData(bfd);
                   }
               }
           }

          
       }

       public override FTransDynamicData DataGridRowEditEnding(FTransEntryDataGrid dg, DataGridRowEditEndingEventArgs e, BFD bfd)
       {
           return _dh.RowEditEndingProcess(dg, e, bfd);
       }
       /// <summary>
       /// Nothing happens when body validation fails, which leaves the window open for correction.
       /// On success, the current config is stored in the row under OldGold, where cwin_Loaded
       /// reads it back on the next opening. The amount summary is then written and the window
       /// closes.
       /// </summary>
       void cwin__ButtonOkClickEvent(object sender, RoutedEventArgs e)
       {
           if (new LandevelTransValidationHelper().BodyValidation(_configData))
           {
               cwin.OKClicked = true;
               _rowData.AssignKeyValue(JwlColNames.OldGold.ToString(), _configData);
               FillingOldGoldSummery();
               cwin.Close();
           }
       }
       private void FillingOldGoldSummery()
       {
           BFD bfd = _fdh.GetBFD(FTabs.ST_b.ToString(), _configData);
           ObservableCollection<FTransDynamicData> bodyData = _dexph.GetBodyDataSource(bfd);
           // This is the sum of TotalAmt over all body rows. For example, rows of 1200.50 and 800
           // give 2000.50; an empty body gives 0.
           decimal totalAmt = bodyData.Sum(x => x.GetDecimalTValue(FCols.TotalAmt.ToString()));
           _rowData.AssignKeyValue(JwlColNames.OldGoldAmount.ToString(), totalAmt);
       }

       private void Design()
       {
           mainGrid = _dh.BodyDesignProcess(_configData, mainGrid);
       }

       void cwin_Loaded(object sender, RoutedEventArgs e)
       {
           // For keyboard focus(for Indivisual Rows)
           new FControlsFocusHelper().ScreenOpenFirstControlGotFocus(_configData);
               // The type test guards the cast: only an FTransFeaturesData stored by an earlier OK
               // triggers a reload, so a first opening keeps the fresh grid.
               if (_rowData.GetTValue(JwlColNames.OldGold.ToString()) != null && _rowData.GetTValue(JwlColNames.OldGold.ToString()) is FTransFeaturesData)
               {
                   GetExistingData((FTransFeaturesData)_rowData.GetTValue(JwlColNames.OldGold.ToString()));
               }
       }

       public override int LostKeyboardFocus(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData)
       {
           if (columnData != null)
               if (columnData.Address.StartsWith("H"))
               {
                   BFD headerBfd = _fdh.GetBFD(FTabs.ST_b.ToString(), _configData);
               }
               else if (columnData.Address.StartsWith("B"))
               {
                   var cdata = _fdh.GetBFD(columnData.Address, _configData);
                   if (rowData != null)
                   {
                       // Only the listed column names trigger recalculation; any other body column
                       // goes straight to the base handler.
                       switch (columnData.ColumnName)
                       {
                           case "Qty":
                           case "Rate":
                           case "Weight":
                           case "GivenPercentage":
                           case "WstPercentage":
                           case "WstGrams":
                           case "MakingCharges":
                           case "Carat":
                           case "StonesCharges":
                           case "TotalWeight":
                           case "TotalAmount":
                               {
                                   // The row's amounts and jewellery values are recalculated
                                   // first. The later two calls then work on the whole tab and the
                                   // whole config rather than on this row.
                                   _jwlCalHelper.CalculateAmounts(rowData, _configData._headerData);
                                   _jwlCalHelper.JwlCalculations(rowData, _configData._headerData, false, false);
                                   _jwlCalHelper.CalculateBVBfrRoundoff(cdata, _configData);
                                   _jwlCalHelper.CalculateBillValueAndBalance(_configData);
                               }
                               break;
                       }
                   }
               }
           // Base handling runs on every call, whether or not a recalculation happened.
           return base.LostKeyboardFocus(sender, columnData, rowData);
       }

       public override int ButtonProcess(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData)
       {
           bool DoBaseProcess = true;
           if (columnData != null)
           {
               BFD bfd = new LandevelDesignerHelper().GetBFD(FTabs.ST_b.ToString(), _configData);
               if (columnData.Address.StartsWith("H"))
               {
               }
               else if (columnData.Address.Equals(FTabs.ST_b.ToString()))
               {
                   if (rowData != null)
                   {
                       switch (columnData.ColumnName)
                       {
                           case "StonesDetails": 
                               // The stones window runs first, so the recalculation that follows
                               // uses the row as that window leaves it.
                               StoneDetailsButtonClickProcess(rowData);
                                   _jwlCalHelper.CalculateAmounts(rowData, _configData._headerData);
                                   _jwlCalHelper.JwlCalculations(rowData, _configData._headerData, false, false);
                                   _jwlCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                                   _jwlCalHelper.CalculateBillValueAndBalance(_configData);
                                   break;
                       }
                   }
               }
           }
           if (DoBaseProcess)
               return base.ButtonProcess(sender, columnData, _configData._headerData);
           else
               return 0;
       }
       /// <summary>
       /// Only constructing JwlStonesDetailsUC with this row is needed here. The using block
       /// disposes the instance as soon as the constructor returns.
       /// </summary>
       private void StoneDetailsButtonClickProcess(FTransDynamicData rowData)
       {
           using (new JwlStonesDetailsUC(rowData))
           {
           }
       }

       /// <summary>
       /// Sets StonesWeight = Carat × the stone carat factor, but only when Carat is positive; a
       /// zero or negative Carat leaves StonesWeight unchanged.
       /// </summary>
       private void GetStonesWeight(FTransDynamicData rowData)
       {
           if (rowData.GetDecimalTValue(JwlColNames.Carat.ToString()) > decimal.Zero)
               rowData.AssignKeyValue(JwlColNames.StonesWeight.ToString(), rowData.GetDecimalTValue(JwlColNames.Carat.ToString()) * new JwlCalculationHelper().GetStoneCaratCalculationMenber());
       }
       /// <summary>
       /// This is the reverse direction: Carat comes from StonesWeight × the stone weight factor,
       /// again only for a positive weight.
       /// </summary>
       private void GetCaratValue(FTransDynamicData rowData)
       {
           if (rowData.GetDecimalTValue(JwlColNames.StonesWeight.ToString()) > decimal.Zero)
               rowData.AssignKeyValue(JwlColNames.Carat.ToString(), rowData.GetDecimalTValue(JwlColNames.StonesWeight.ToString()) * new JwlCalculationHelper().GetStoneWeightCalculationMenber());
       }
       /// <summary>
       /// Sets StonesCharges = StonesQty × Carat × StonesAmount. For example, 2 × 0.5 × 3000 =
       /// 3000; a zero in any factor gives 0.
       /// </summary>
       private void GetStoneValue(FTransDynamicData rowData)
       {
           rowData.AssignKeyValue(JwlColNames.StonesCharges.ToString(), rowData.GetDecimalTValue(JwlColNames.StonesQty.ToString()) * rowData.GetDecimalTValue(JwlColNames.Carat.ToString()) * rowData.GetDecimalTValue(JwlColNames.StonesAmount.ToString()));
       }
       /// <summary>
       /// Fills only missing (zero) sizes, with 400 high by 950 wide; sizes set in configuration
       /// are kept.
       /// </summary>
       private FTransFeaturesData SetWindowHeightWidth(FTransFeaturesData configdata)
       {
           if (configdata.WindowHeight == 0)
               configdata.WindowHeight = 400;

           if (configdata.WindowWidth == 0)
               configdata.WindowWidth = 950;
           return configdata;
       }

       /// <summary>
       /// Returns true when the body has at least one row; otherwise it shows an error box and
       /// returns false.
       /// </summary>
       private bool OKCLickValidation()
       {
           BFD bfd = _fdh.GetBFD(FTabs.ST_b.ToString(), _configData);
           if (_dexph.GetRowsCountOfBody(bfd) > 0)
           {
               return true;
           }
           else
           {
               new CustomMessageBox(MessageType.Error, "Body should have atleast one row").ShowDialog();
               return false;
           }
       }
       /// <summary>
       /// When the config helper reports that new settings were assigned, this window is closed and
       /// a new one is built for the same row. The new window's layout comes from the updated
       /// configuration.
       /// </summary>
       public void GetConfigData(object sender)
       {
           if (new FConfigHelper().AssignSubWindowConfiguration(FOtherTabs.OldGold, _configData, this))
           {
               cwin.Close();
               new JwlOldGoldUC(_rowData);
           }
       }

       /// <summary>
       /// Returns the built-in layout alone, without role settings or window-size defaults. The
       /// parameterless design struct leaves the Delete item's menu owner null.
       /// </summary>
       public override FTransFeaturesData GetTransConfigBtnClick(object sender)
       {
           FTransFeaturesData configData;
           configData = new JwlOldGoldDesign().GetSystemDefinedColumns();
           return configData;
       }
       /// <summary>
       /// Returns the same built-in layout as the config button, plus the 400 by 950 size defaults.
       /// </summary>
       public override FTransFeaturesData GetTransConfigRestoreClick(object sender)
       {
           FTransFeaturesData configData;
           configData = new JwlOldGoldDesign().GetSystemDefinedColumns();
           configData = SetWindowHeightWidth(configData);
           return configData;
       }
    }
}
