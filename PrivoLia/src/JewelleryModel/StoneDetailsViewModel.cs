/*
 * Keeps the rows of a stone entry grid and a one-item footer of stone totals, following the same
 * pattern as the old-gold grid. One blank row and one summary object are created up front, each
 * row gets a reference to this view model, and UpdateFooterData refreshes the totals.
 */
using TalleTor.Constants;
using RalbeFen.Jewellery;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace PrivoLia.JewelleryModel
{
    public class StoneDetailsViewModel
    {
        #region Properties

        public ObservableCollection<StoneDeatilsData> _stonesDataSource;
        public ObservableCollection<StoneDetailsSummaryData> _stonesFooterDataSource;
        public List<CommonMstData> StonesList;

        private StoneDeatilsData _data;
        /// <summary>
        /// Only this instance is placed in the footer collection, and UpdateFooterData updates it
        /// in place.
        /// </summary>
        private StoneDetailsSummaryData _footerData;

        #endregion Properties

        #region Constructor

        public StoneDetailsViewModel()
        {
            _data = new StoneDeatilsData(this);
            StonesList = new List<CommonMstData>();
            _footerData = new StoneDetailsSummaryData();
            _stonesDataSource = new ObservableCollection<StoneDeatilsData>();
            _stonesFooterDataSource = new ObservableCollection<StoneDetailsSummaryData>();

            _stonesDataSource.Add(_data);
            _stonesFooterDataSource.Add(_footerData);
        }

        #endregion Constructor

        #region Custom Methods

        public void UpdateFooterData()
        {
            _footerData.StoneCarat = _stonesDataSource.Sum(x => x.StoneCarat);
            _footerData.StoneWeight = _stonesDataSource.Sum(x => x.StoneWeight);
            _footerData.StoneCharge = _stonesDataSource.Sum(x => x.StoneCharge);
            _footerData.TotalValue = _stonesDataSource.Sum(x => x.TotalValue);
        }

        public void RowAddingProcess()
        {
            /*Add Empty Row*/

            if (_stonesDataSource != null)
            {
                // A row is blank when its stone Id and StoneWeight are both zero, and a new row is
                // appended only when no blank row exists, so each call adds at most one row; this
                // local list is separate from the _data field.
                var _data = _stonesDataSource.Where(x => x.Stone.Id.Equals(0L) && x.StoneWeight.Equals(0m)).ToList();

                if (_data != null && _data.Count == 0)
                {
                    /*Add Product To Grid*/
                    _stonesDataSource.Add(new StoneDeatilsData(this));
                }
            }
        }

        #endregion Custom Methods
    }
}
