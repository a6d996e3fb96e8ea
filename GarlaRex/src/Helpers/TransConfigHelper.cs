/*
 * Opens the transaction configuration dialog already fixed to one menu item's transaction and the
 * current user role. The module, transaction and role selectors are disabled so the dialog cannot
 * switch to another target. It returns true only if the dialog reports that save was clicked
 * before it closed. The two overloads differ only in whether the Save As button stays visible.
 */
using DevExpress.Xpf.Core;
using GarlaRex.ControlFactory;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using TalleTor.Rules;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace GarlaRex.Helpers
{
    public class TransConfigHelper
    {

        /// <summary>
        /// Loads the configuration for the transaction that matches fmData.MenuItemId and shows it
        /// modally. It returns false without showing anything when no transaction is set. Save As
        /// and Clear are hidden here.
        /// </summary>
        public Boolean ConfigurationInTransactions(LandevelMenuItemData fmData, UserControl uc)
        {
            TransactionConfiguration fc = new ControlFactory.TransactionConfiguration(uc);
            // The first match wins, so if several header transactions share the menu item id, only
            // the first is configured.
            List<LandevelMenuItemData> headerTransactionsList = fc.headerTransactionsList.Where(x => x.MenuItemId.Equals(fmData.MenuItemId)).ToList();

            // If no header transaction matches the menu item id, Transaction keeps whatever the
            // control set, and if that is null the dialog is not opened.
            if (headerTransactionsList != null && headerTransactionsList.Count > 0)
            {
                fc.hData.Transaction = headerTransactionsList[0];
            }
            if (fc.hData.Transaction != null)
            {
                fc.hData.Module = fc.hData.Transaction.Module;
                fc.comboModule.Text = fc.hData.Module;
            }
            // The role is resolved before the null-transaction check, so this lookup runs even
            // when the method then returns false.
            fc.hData.UserRole = new ListHelper().GetUserRoleData(fc.headerUserslist);
            fc.spModule.IsEnabled = false;
            fc.spTransaction.IsEnabled = false;
            fc.spUserRole.IsEnabled = false;
            fc.btnClear.Visibility = Visibility.Collapsed;
            fc.btnSaveAs.Visibility = Visibility.Collapsed;
            fc.dgHeaderConfig.MinHeight = 150;
            fc.dgBodyConfig.MinHeight = 180;
            if (fc.hData.Transaction == null)
            {
                return false;
            }
            // Values must be loaded before the window is shown; the role's Id is read here, so a
            // null role returned above would fail at this point.
            fc.GettingConfigurationValuesOfSelectedTransactionNew(fc.hData.Transaction.MenuItemId, fc.hData.UserRole.Id);

            CustomWindow transConfig = new CustomWindow(fc, string.Empty, "Close", "Transaction Configuration");
            transConfig.Title = "Transaction Configuration";
            transConfig.Height = 1000;
            transConfig.Width = 1250;
            // ShowDialog blocks until the window closes, so saveClicked below holds whatever the
            // configuration control recorded during the dialog.
            transConfig.ShowDialog();
            if (fc.saveClicked)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Behaves the same as the overload above, except that the Save As button stays visible.
        /// The saveAs argument itself is not read.
        /// </summary>
        public Boolean ConfigurationInTransactions(LandevelMenuItemData fmData, UserControl uc ,int saveAs)
        {
            TransactionConfiguration fc = new ControlFactory.TransactionConfiguration(uc);
            List<LandevelMenuItemData> headerTransactionsList = fc.headerTransactionsList.Where(x => x.MenuItemId.Equals(fmData.MenuItemId)).ToList();

            if (headerTransactionsList != null && headerTransactionsList.Count > 0)
            {
                fc.hData.Transaction = headerTransactionsList[0];
            }
            if (fc.hData.Transaction != null)
            {
                fc.hData.Module = fc.hData.Transaction.Module;
                fc.comboModule.Text = fc.hData.Module;
            }
            fc.hData.UserRole = new ListHelper().GetUserRoleData(fc.headerUserslist);
            fc.spModule.IsEnabled = false;
            fc.spTransaction.IsEnabled = false;
            fc.spUserRole.IsEnabled = false;
            fc.btnClear.Visibility = Visibility.Collapsed;
            fc.dgHeaderConfig.MinHeight = 150;
            fc.dgBodyConfig.MinHeight = 180;
            if (fc.hData.Transaction == null)
            {
                return false;
            }
            fc.GettingConfigurationValuesOfSelectedTransactionNew(fc.hData.Transaction.MenuItemId, fc.hData.UserRole.Id);
            CustomWindow transConfig = new CustomWindow(fc, string.Empty, "Close", "Transaction Configuration");
            transConfig.Title = "Transaction Configuration";
            transConfig.Height = 1000;
            transConfig.Width = 1250;
            transConfig.ShowDialog();
            if (fc.saveClicked)
            {
                return true;
            }
            return false;
        }
    }
}
