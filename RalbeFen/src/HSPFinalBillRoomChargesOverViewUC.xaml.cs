/*
 * Shows a list of room-charge headers in a body grid, with footer rows from the view model, inside
 * a fixed-size custom window given Ok and Close labels and a title; each body row header shows its
 * position counted from one. A separate helper collapses group boxes on a patient search window
 * when none of their wrap-panel children is visible, then narrows a header grid column if only the
 * basic info box remains.
 */
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Helpers;
using PrivoLia.HospitalManagementModel;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for HSPFinalBillRoomChargesOverViewUC.xaml
    /// </summary>
    public partial class HSPFinalBillRoomChargesOverViewUC : UserControl
    {
        public PrivoLia.HospitalManagementModel.HSPRCOverViewViewModel _viewModel;
        MSGHelper msh;
        public ControlFactory.CustomWindow cwin;
        private ConfigurationHelper ch;
        private ListHelper lh = new ListHelper();
        private Dictionary<string, string> userRequiredBodyDict = new Dictionary<string, string>();
        private bool constructorOpen = false;

        public HSPFinalBillRoomChargesOverViewUC(List<HSPFinalBillRCWindowHeader> chargesDataSource)
        {
            InitializeComponent();
            #region Initialization
            _viewModel = new HSPRCOverViewViewModel();
            ch = new ConfigurationHelper();
            msh = default(MSGHelper);
            constructorOpen = true;
            #endregion

            #region Window Settings
            cwin = new ControlFactory.CustomWindow(this, "Ok", "Close", "Room Charges OverView");
            cwin.Width = 512;
            cwin.Height = 350;
            #endregion

            // Both lists are assigned before UpdateFooterData runs, and the footer source is bound
            // only after that call.
            _viewModel._chargesDataSource = chargesDataSource;
            _viewModel._chargesList = ch.GetMastersListUsingMasterTypeId(TalleTor.LandevelEnums.MstTypeId.ROOM_CHARGES);
            _viewModel.UpdateFooterData();
            #region Bdeta Grid load

            dgBody.ItemsSource = _viewModel._chargesDataSource;
            dgFooter.ItemsSource = _viewModel._chargesFooterDataSource;
            dgBody.LoadingRow += dgBody_LoadingRow;

            #endregion
        }

        private void dgBody_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // GetIndex is zero-based, so the first row is labelled "1", the second "2".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }
    }

    public class HspHelper
    {
        public HspHelper()
        {
        }
        public void CheckChildrens(HSPPatientsCommonWindowUC patientsSearchWin)
        {
            CheckChildrensIngroupBox(patientsSearchWin.gbheader, patientsSearchWin.wpHeader);
            CheckChildrensIngroupBox(patientsSearchWin.gbPatientsBasicInfo, patientsSearchWin.wpPatientsBasicInfo);
            CheckChildrensIngroupBox(patientsSearchWin.gbadditionalInfo, patientsSearchWin.wpadditionalInfo);
            // This runs after all three group-box checks, so it sees any collapse they just made;
            // column 1 then shrinks to 0.1 of a star share.
            if (patientsSearchWin.gbPatientsBasicInfo.Visibility == Visibility.Visible && patientsSearchWin.gbadditionalInfo.Visibility == Visibility.Collapsed)
            {
                GridLength gLenght = new GridLength(0.1, GridUnitType.Star);
                patientsSearchWin.headerGrid.ColumnDefinitions[1].Width = gLenght;
            }
        }

        public void CheckChildrensIngroupBox(GarlaRex.ControlFactory.CustomGroupBox gb, WrapPanel wp)
        {
            int visibleCount = 0;
            // The loop casts each child to StackPanel, so any other child type throws an
            // InvalidCastException.
            foreach (StackPanel item in wp.Children)
            {
                if (item.Visibility == Visibility.Visible)
                {
                    visibleCount = visibleCount + 1;
                }
            }
            // An empty panel also counts as zero visible; the box is only ever collapsed here,
            // never made visible again.
            if (visibleCount == 0)
            {
                gb.Visibility = Visibility.Collapsed;
            }

        }
    }
}
