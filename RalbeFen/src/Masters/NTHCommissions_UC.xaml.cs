/*
 * Edits a grid of executive commissions held in the view model's _NTHCommissions collection, which
 * the constructor binds as the grid's ItemsSource. When a row edit ends, a blank NTHCommission is
 * appended only if every existing row names an executive and a commission rate or amount. Row
 * headers show 1-based numbers, and each executive combo is filled through ConfigurationHelper
 * when it loads.
 */
using PrivoLia;
using PrivoLia.MastersModel;
using GarlaRex;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using ListHelper = TalleTor.Helpers.ListHelper;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace RalbeFen.Masters
{
    /// <summary>
    /// Interaction logic for NTHCommissions_UC.xaml
    /// </summary>
    public partial class NTHCommissions_UC : UserControl
    {
        ListHelper lh = new ListHelper();
        MSGHelper msh;
        ConfigurationHelper ch = new ConfigurationHelper();


        public NTHCommissionDTO _viewModel = new NTHCommissionDTO();

        public NTHCommissions_UC()
        {
            InitializeComponent();
            this.dgCommissions.LoadingRow += dgCommissions_LayoutUpdated;
            this.dgCommissions.RowEditEnding += dgCommissions_RowEditEnding;

            dgCommissions.ItemsSource = _viewModel._NTHCommissions;
        }

        
        #region NHThresholds Edit Row Click Events

        private void dgCommissions_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            dgCommissionsRowEditEndingProcess(sender as DataGrid, e);
        }
        private void dgCommissionsRowEditEndingProcess(DataGrid dg, DataGridRowEditEndingEventArgs e)
        {
            try
            {
                // Adds at most one blank row per finished edit. While any row is incomplete,
                // including a just-added blank one, no further row is appended.
                if (CanAddNewRow())
                    _viewModel._NTHCommissions.Add(new NTHCommission());
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }

        /// <summary>
        /// Returns true only when the collection is non-empty and every row has Executive.Id above
        /// 0 plus Commission or CommissionAmt above 0. It returns false at the first failing row,
        /// and also for an empty collection.
        /// </summary>
        private bool CanAddNewRow()
        {
            bool retVal = false;
            foreach (NTHCommission retCom in _viewModel._NTHCommissions)
            {

                if (retCom.Executive.Id > 0 && (retCom.Commission > 0 || retCom.CommissionAmt > 0))
                {

                    retVal = true;
                }
                else
                {
                    return false;
                }

             
            }
            return retVal;

        }
     
        private void dgCommissions_LayoutUpdated(object sender, System.Windows.Controls.DataGridRowEventArgs e)
        {
            // GetIndex is 0-based, so the first row is headed 1 and the fifth is headed 5.
            e.Row.Header = e.Row.GetIndex() + 1;
        }

        #endregion

        #region Executive Validations

        private void Combo_Executive_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            cb.Focus();

            if ((cb != null))
            {
                NTHCommission item = cb.DataContext as NTHCommission;
                if ((item != null))
                {
                    List<CommonMstData> catData = new List<CommonMstData>();
                    // Master data is fetched only for an unassigned executive (Id 0). A row with a
                    // chosen executive passes an empty list to the helper.
                    if (item.Executive.Id == 0)
                    {

                        catData = _viewModel.GetCommonMstDataList(MstTypeId.Executive);

                    }
                    ch.GetMastersListInMasterLoadedEventForAllTypes(cb, item.Executive, _viewModel.ExecutiveList, catData);
                }

            }

        }

        #endregion
   

    }

   


}
