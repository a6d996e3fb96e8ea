/*
 * Prepares a transaction screen. It wraps the main grid in a tab-cycling outer grid and hides the
 * edit, delete and cancel buttons for one session type. ScreenLoadingProcess then fills the
 * voucher series details, sets the first focus and, last, runs any view, print, edit or delete
 * action requested from a report.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using GarlaRex.UserReports;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelDesigner;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Helpers;
using ZendaVan.BriroRen.TransHelper;

namespace ZendaVan.LandevelDesigner
{
    public struct LandevelTransProcess
    {
        public CustomGrid MainGridProcess(CustomGrid mainGrid)
        {
            CustomGrid l1 = new CustomGrid();
            KeyboardNavigation.SetTabNavigation(l1, KeyboardNavigationMode.Cycle);
            // Three rows are appended and then indexed 0 to 2, which assumes the grid had no rows
            // before; the Auto rows size to their content, so their numbers set no height, and the
            // star row takes the remaining space.
            mainGrid.RowDefinitions.Add(new RowDefinition());
            mainGrid.RowDefinitions.Add(new RowDefinition());
            mainGrid.RowDefinitions.Add(new RowDefinition());
            mainGrid.RowDefinitions[0].Height = new GridLength(5, GridUnitType.Auto);
            mainGrid.RowDefinitions[1].Height = new GridLength(45, GridUnitType.Auto);
            mainGrid.RowDefinitions[2].Height = new GridLength(50, GridUnitType.Star);
            l1.Children.Add(mainGrid);
            return l1;
        }

        public FTransFeaturesData ApplyScreenConfiguraion(LandevelMenuItemData fmData, FTransFeaturesData configData)
        {
            // Returns the configuration it was given, unchanged.
            return configData;
        }

        public void DisableTransWindowButtons()
        {
            // Acts only when IsZRA is 1 and the main window shows a MainWindowPanel whose first
            // LayoutRoot child is an FTransWindow; collapsed buttons also give up their layout
            // space.
            if (LoginUserSession.IsZRA.Equals(1))
            {
                MainWindowPanel mwp = Application.Current.MainWindow.Content as MainWindowPanel;
                if (mwp != null && mwp.LayoutRoot.Children.Count > 0)
                {
                    FTransWindow fTransWindow = mwp.LayoutRoot.Children[0] as FTransWindow;
                    if (fTransWindow != null)
                    {
                        fTransWindow.btnEdit.Visibility = Visibility.Collapsed;
                        fTransWindow.btnDelete.Visibility = Visibility.Collapsed;
                        fTransWindow.btnCancel.Visibility = Visibility.Collapsed;
                    }
                }
            }
        }

        public void ScreenLoadingProcess(FTransFeaturesData configData, long editTransId, bool viewClicked,
            LandevelMenuItemData fmData, LandevelBaseTrans baseTrans)
        {
            // STEP #1: VSNoWriteProcess
            ZendaVan.BriroRen.TransHelper.VSDisplayHelper viewHelp =
                new ZendaVan.BriroRen.TransHelper.VSDisplayHelper(fmData);
            // The last argument marks the case. It is 1 for editing and 2 for viewing, both using
            // the header's VoucherSeries and VoucherNo. It is 0 for a new entry, which uses the
            // last series and number from fmData. A positive editTransId wins over viewClicked.
            if (editTransId > 0)
                viewHelp.AddVSMembersToDict(configData._headerData.GetStringTValue("VoucherSeries"),
                    configData._headerData.GetIntTValue("VoucherNo"), configData._headerData, 1);
            else
            {
                if (viewClicked)
                    viewHelp.AddVSMembersToDict(configData._headerData.GetStringTValue("VoucherSeries"),
                        configData._headerData.GetIntTValue("VoucherNo"), configData._headerData, 2);
                else
                    viewHelp.AddVSMembersToDict(fmData.LastVoucherSeries, fmData.LastVoucherNo,
                        configData._headerData, 0);
            }
            
            //STEP #2: First Control Focus
            FControlsFocusHelper helper = new FControlsFocusHelper();
            helper.ScreenOpenFirstControlGotFocus(configData);
            //STEP #3: Report Context Menu Process
            ReportContextMenuProcess(fmData, baseTrans);
        }

        private void ReportContextMenuProcess(LandevelMenuItemData fmData,LandevelBaseTrans baseTrans)
        {
            // Acts only on an FReportToTransData tag with TransId above zero; each action gets
            // false, and a name outside the four cases does nothing.
            if (fmData.Tag != null && fmData.Tag is FReportToTransData)
            {
                FReportToTransData frtd = (FReportToTransData) fmData.Tag;
                if (frtd.TransId > 0)
                {
                    switch (frtd.ContextMenuItemName)
                    {
                        case "View":
                            baseTrans.ViewTransaction(false);
                            break;
                        case "Print":
                            baseTrans.ReprintTransaction(false);
                            break;
                        case "Edit":
                            baseTrans.EditTransaction(false);
                            break;
                        case "Delete":
                            baseTrans.DeleteTransaction(false);
                            break;
                    }
                    // The tag is cleared after any such request, matched or not, so a later load
                    // does not repeat it.
                    fmData.Tag = null;
                }
            }
        }
    }
}
