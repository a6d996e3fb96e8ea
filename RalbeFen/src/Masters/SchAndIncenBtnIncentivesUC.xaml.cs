/*
 * Edits the incentive rows passed to the constructor in a grid bound to the view model's
 * _incentivesDataSource. The constructor copies every supplied IncentiveData and adds one blank
 * row for entry. Each finished row edit appends another blank row once all rows name an executive
 * and an incentive rate or amount. Row headers carry 1-based numbers, and executive combos are
 * filled through ConfigurationHelper.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using GarlaRex;
using TalleTor.Helpers;
using GarlaRex.Helpers;
using PrivoLia;
using PrivoLia.MastersModel;
using TalleTor;
using TalleTor.Constants;
using TalleTor.FusilEnums;
using ListHelper = TalleTor.Helpers.ListHelper;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace RalbeFen.Masters
{
    /// <summary>
    /// Interaction logic for SchAndIncenBtnIncentivesUC.xaml
    /// </summary>
    public partial class SchAndIncenBtnIncentivesUC : UserControl
    {
        ListHelper lh = new ListHelper();
        ConfigurationHelper ch = new ConfigurationHelper();
        MSGHelper msh;
        List<CommonMstData> ProductList = new List<CommonMstData>();

        public SchemesAndIncentivesViewModel _viewModel = new SchemesAndIncentivesViewModel();

        /// <summary>
        /// A null incentivesList throws in the foreach; an empty one leaves only the blank entry
        /// row.
        /// </summary>
        public SchAndIncenBtnIncentivesUC(List<IncentiveData> incentivesList)
        {
            InitializeComponent();
            foreach (IncentiveData idata in incentivesList)
                _viewModel._incentivesDataSource.Add(idata);
            // This blank row fails CanAddNewRow, so no extra row is added until the user fills it.
            // For example, two supplied rows plus this one give three rows, and completing the
            // third adds a fourth.
            _viewModel._incentivesDataSource.Add(new IncentiveData());
            dgIncentives.LoadingRow += dgIncentives_LoadingRow;
            dgIncentives.RowEditEnding += dgIncentives_RowEditEnding;
            dgIncentives.ItemsSource = _viewModel._incentivesDataSource;

        }

        #region NHThresholds Edit Row Click Events


        void dgIncentives_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {

            dgIncentivesRowEditEndingProcess(sender as DataGrid, e);

        }
        private void dgIncentivesRowEditEndingProcess(DataGrid dg, DataGridRowEditEndingEventArgs e)
        {
            try
            {
                if (CanAddNewRow())
                    _viewModel._incentivesDataSource.Add(new IncentiveData());
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }

        /// <summary>
        /// Scans rows in order and returns false at the first one lacking Executive.Id above 0 or a
        /// positive Incentive or IncentiveAmount. It returns true only when every row passes, and
        /// false for an empty source.
        /// </summary>
        private bool CanAddNewRow()
        {
            bool retVal = false;
            foreach (IncentiveData retRates in _viewModel._incentivesDataSource)
            {

                if (retRates.Executive.Id > 0 && (retRates.Incentive > 0 || retRates.IncentiveAmount > 0))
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

        private void dgIncentives_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Adds 1 to the 0-based GetIndex, so the first row shows 1.
            e.Row.Header = e.Row.GetIndex() + 1;
        }

        #endregion

        #region Executive Validations

        private  void comboExecutive_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox cb = sender as ComboBox;

            if ((cb != null))
            {
                cb.Focus();
                IncentiveData item = cb.DataContext as IncentiveData;
                if ((item != null))
                {
                    List<CommonMstData> catData = new List<CommonMstData>();
                    // An executive still at Id 0 gets the executive master data list; a chosen one
                    // passes an empty list to the helper.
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
