/*
 * Hosts a shared patient search panel and shapes it from screen configuration keyed by menu item
 * and user role. The main constructor creates the panel, adds it to headerGrid, and applies the
 * configuration XML. Each "Header" element's children are applied to three wrap panels. A layout
 * pass then counts the visible fields to set group visibility, column placement and panel heights,
 * and finally HSP.CheckChildrens runs on the panel. The ITransaction members return fixed values
 * or do nothing, except ConfigureTransaction and GettingTransactionDate, which read _fmData.
 */
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.Rules;
using RalbeFen.Helpers;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for HSPPatientsSearchUC.xaml
    /// </summary>
    public partial class HSPPatientsSearchUC : UserControl, ITransaction
    {
        LandevelMenuItemData _fmData;
        ConfigurationHelper ch;
        HSPPatientsCommonWindowUC patientsSearchWin;
        HspHelper HSP;
        public HSPPatientsSearchUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            patientsSearchWin = new HSPPatientsCommonWindowUC();
            HSP = new HspHelper();
            headerGrid.Children.Add(patientsSearchWin);
            ch = new ConfigurationHelper();
            ApplyingScreenConfiguration();
        }

        /// <summary>
        /// The flag is never read. This path only builds and hosts the panel, so _fmData, ch and
        /// HSP stay null, and the members that use them rely on the other constructor.
        /// </summary>
        public HSPPatientsSearchUC(bool forConfiguration)
        {
            InitializeComponent();
            patientsSearchWin = new HSPPatientsCommonWindowUC();
            headerGrid.Children.Add(patientsSearchWin);
        }

        private void ApplyingScreenConfiguration()
        {
            // When no configuration is returned, or it has no child elements, the header loop is
            // skipped, but the layout pass and CheckChildrens still run.
            var elements = ch.GetScreenConfigurationData(_fmData.MenuItemId, LoginUserSession._userRoleId);

            if (elements != null && elements.HasElements)
            {
                foreach (var element in elements.Elements())
                {
                    if (element.Name.ToString() == "Header")
                    {
                        var listElement = element.Elements().ToList();
                        // The same element list and master data are applied once to each of the
                        // three wrap panels, one panel per call.
                        ch.GetMasterNameAndConfigValuesAfterConfigurationNew(listElement, patientsSearchWin._viewModel.BasicInfoMstData, patientsSearchWin.wpHeader);
                        ch.GetMasterNameAndConfigValuesAfterConfigurationNew(listElement, patientsSearchWin._viewModel.BasicInfoMstData, patientsSearchWin.wpPatientsBasicInfo);
                        ch.GetMasterNameAndConfigValuesAfterConfigurationNew(listElement, patientsSearchWin._viewModel.BasicInfoMstData, patientsSearchWin.wpadditionalInfo);
                    }
                }
            }
            // This runs after the configuration calls, so the visible-field counts include any
            // visibility changes those calls made.
            ApplyingMaxHeightByUsingConfiguration();
            HSP.CheckChildrens(patientsSearchWin);
        }

        public void ApplyingMaxHeightByUsingConfiguration()
        {
            int basicInfo = 0;
            // Each child is cast to StackPanel by the foreach, so a child of any other type throws
            // InvalidCastException.
            foreach (StackPanel o in patientsSearchWin.wpPatientsBasicInfo.Children)
            { if (o.Visibility == Visibility.Visible) { basicInfo++; } }
            int adInfo = 0;
            foreach (StackPanel o in patientsSearchWin.wpadditionalInfo.Children)
            { if (o.Visibility == Visibility.Visible) { adInfo++; } }
            // Hidden keeps the additional group's layout space while the basic group is widened to
            // span 5 columns.
            if (adInfo == 0)
            {
                patientsSearchWin.gbadditionalInfo.Visibility = Visibility.Hidden;
                Grid.SetColumnSpan(patientsSearchWin.gbPatientsBasicInfo, 5);
            }
            if (adInfo != 0)
            {
                patientsSearchWin.gbadditionalInfo.Visibility = Visibility.Visible;
                // Only the column is reset here; a span of 5 set on an earlier pass is left in
                // place.
                Grid.SetColumn(patientsSearchWin.gbPatientsBasicInfo, 0);
            }
            // The larger count picks the height. For example, 10 basic and 14 additional fields
            // pass 14, which gives 280. On a tie the basic count is passed, which is the same
            // value.
            if (adInfo > basicInfo) { SalesScreenConfigurationAdjustmentProcess(adInfo); }
            else { SalesScreenConfigurationAdjustmentProcess(basicInfo); }
        }

        private void SalesScreenConfigurationAdjustmentProcess(int visibleColumnCount)
        {
            // The bands are: 0 to 8 gives 80, 9 to 12 gives 220, 13 to 16 gives 280, and 17 to 20
            // gives 360. For counts above 20 no branch matches, so both MaxHeight values keep
            // whatever they held before.
            if (visibleColumnCount > 16 && visibleColumnCount < 21)
            {
                patientsSearchWin.wpPatientsBasicInfo.MaxHeight = 360;
                patientsSearchWin.wpadditionalInfo.MaxHeight = 360;
            }
            if (visibleColumnCount > 12 && visibleColumnCount < 17)
            {
                patientsSearchWin.wpPatientsBasicInfo.MaxHeight = 280;
                patientsSearchWin.wpadditionalInfo.MaxHeight = 280;
            }
            if (visibleColumnCount > 8 && visibleColumnCount < 13)
            {
                patientsSearchWin.wpPatientsBasicInfo.MaxHeight = 220;
                patientsSearchWin.wpadditionalInfo.MaxHeight = 220;
            }
            if (visibleColumnCount < 9)
            {
                patientsSearchWin.wpPatientsBasicInfo.MaxHeight = 80;
                patientsSearchWin.wpadditionalInfo.MaxHeight = 80;
            }
        }

        #region ITransaction Member

        public int TransID { get; set; }
        public string TransName { get; set; }
        public int SaveTransaction()
        {
            return 1;
        }
        public void EditTransaction()
        {

        }
        public void PrintDesignTransaction()
        {
        }
        public bool PrintTransaction()
        {
            return true;
        }
        public bool ReprintTransaction()
        {
            return true;
        }
        public bool ConfigureTransaction()
        {
            // Hands the menu item data and this control to the group-filtering configuration
            // helper and returns its result.
            return new ConfigHelperForTrans().GetTransactionConfigurationForGroupFiltering(_fmData, this);
        }
        public bool ValidTransaction()
        {
            return true;
        }
        public void RefreshTransaction()
        {

        }
        public void ClearTransaction()
        {

        }
        public int CancelTransaction()
        {
            return 1;
        }
        public int DeleteTransaction()
        {
            return 1;
        }
        public int ImportTransaction()
        {
            return 1;
        }
        public int GenerateStatementOfTransaction()
        {
            return 1;
        }
        public void ViewTransaction()
        {
        }
        public int ManualVoucherTransaction()
        {
            return 1;
        }
        public DateTime GettingTransactionDate(out int lockDays)
        {
            // Lock days come from the menu item data, and the returned date is always the current
            // local time.
            lockDays = _fmData.LockDays;
            return DateTime.Now;
        }
        #endregion
    }
}
