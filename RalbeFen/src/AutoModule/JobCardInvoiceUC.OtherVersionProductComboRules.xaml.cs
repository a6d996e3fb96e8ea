/*
 * Forwards the product, product-alias and sales-account combo events of this invoice control to a
 * shared rule object, and holds two activity-logging flags. Each handler reads
 * FusilRuleProxy.Rules at the moment the event fires and does nothing when it is null. Header
 * account validation chooses one of two inspect routines by the runtime type name.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Grid;
using BrivaVio;
using FenlaTra;
using DevExpress.Xpf.Core;
using TalleTor;
using TalleTor.Rules;
using GarlaRex;

namespace RalbeFen.AutoModule
{
    /// <summary>
    /// Interaction logic for JobCardInvoiceUC.xaml
    /// </summary>
    public partial class JobCardInvoiceUC : UserControl, ITransaction
    {
        #region Rules

        /// <summary>
        /// Copying Rules into a local means the null check and the call use the same instance even
        /// if the static value changes between them; when it is null the event goes on unhandled.
        /// </summary>
        private void comboProduct_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var proxy = FusilRuleProxy.Rules;
            if (proxy != null) proxy.InvUnit_ComboProductSelectionChanged(sender, e);
        }

        private void comboProduct_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            var proxy = FusilRuleProxy.Rules;
            if (proxy != null) proxy.InvUnit_ComboProductPreviewTextInput(sender, e);
        }

        private void comboNonInvProduct_Loaded(object sender, RoutedEventArgs e)
        {
            var proxy = FusilRuleProxy.Rules;
            if (proxy != null) proxy.InvUnit_ComboNonInvProductLoaded(sender, e);
        }

        /// <summary>
        /// Preview events tunnel, so the rule object sees keys before the combo editor itself acts
        /// on them.
        /// </summary>
        private void comboProduct_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            var proxy = FusilRuleProxy.Rules;
            if (proxy != null) proxy.InvUnit_ComboProductPreviewKeyDown(sender, e);
        }

        private void comboProduct_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            var proxy = FusilRuleProxy.Rules;
            if (proxy != null) proxy.InvUnit_ComboProductPreviewKeyUp(sender, e);
        }

        /// <summary>
        /// The alias combo goes to the Inv2 rule methods, while the product combos above go to the
        /// InvUnit ones.
        /// </summary>
        private void comboProductAlias_Loaded(object sender, RoutedEventArgs e)
        {
            var proxy = FusilRuleProxy.Rules;
            if (proxy != null) proxy.Inv2_ComboProductAliasLoaded(sender, e);
        }

        private void comboProductAlias_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            var proxy = FusilRuleProxy.Rules;
            if (proxy != null) proxy.Inv2_ComboProductAliasPreviewTextInput(sender, e);
        }

        private void comboProductAlias_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            var proxy = FusilRuleProxy.Rules;
            if (proxy != null) proxy.Inv2_ComboProductAliasPreviewKeyDown(sender, e);
        }

        private void dgComboSalesAcc_Loaded(object sender, RoutedEventArgs e)
        {
            var proxy = FusilRuleProxy.Rules;
            if (proxy != null) proxy.ComboAccountSalesLoaded(sender, e);
        }

        private void dgComboSalesAcc_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            var proxy = FusilRuleProxy.Rules;
            if (proxy != null) proxy.ComboAccountSalesPreviewTextInput(sender, e);
        }

        /// <summary>
        /// Only sender and e are passed on to the rule object.
        /// </summary>
        public void headerAccount_Validate(object sender, FormAccountEventArgs e, string account, List<BaseOrg2> accounts)
        {
            var proxy = FusilRuleProxy.Rules;
            if (proxy != null)
            {
                // GetType() gives the runtime type, so a subclass named, for example,
                // PartnerInvoiceUC becomes "partnerinvoiceuc" and gets the basic inspect, while
                // JobCardInvoiceUC itself gets the InvUnit inspect.
                if (this.GetType().Name.ToLower().Contains("partner"))
                    proxy.BasicHeaderAccount_Inspect(sender, e);
                else
                    proxy.InvUnitHeaderAccount_Inspect(sender, e);
            }
        }
        #endregion
        #region Partner & Employees
        /// <summary>
        /// Starts false and is only changed through IsLogActivityEmployeeChange, which has no side
        /// effects.
        /// </summary>
        bool logActEmp = false;
        public bool IsLogActivityEmployeeChange { get { return logActEmp; } set { logActEmp = value; } }
        #endregion


        #region Activity
        /// <summary>
        /// Starts false and is only changed through IsLogActivityChange, which has no side effects.
        /// </summary>
        bool logAct = false;
        public bool IsLogActivityChange { get { return logAct; } set { logAct = value; } }
        #endregion
    }
}
