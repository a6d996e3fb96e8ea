/*
 * Holds the rows and a one-item totals footer for an old-gold entry grid, and each row is built
 * with a reference back to this view model. The constructor seeds one blank row and one summary
 * object into observable collections, so a bound grid sees later additions. RowAddingProcess
 * appends a fresh blank row only while none exists. UpdateFooterData recomputes every footer total
 * by summing the rows, so the footer changes only when it is called.
 */
using TalleTor.Constants;
using RalbeFen.Jewellery;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace PrivoLia.JewelleryModel
{
    public class OldGoldDetailsViewModel
    {
        #region Properties

        /// <summary>
        /// The row first shown in the grid; rows added later by RowAddingProcess are not kept in
        /// this field.
        /// </summary>
        public OldGoldDetailsBodyData _bodyData;
        /// <summary>
        /// The single summary object shown as the footer; UpdateFooterData writes into this same
        /// instance rather than replacing it, so the footer collection's entry shows the new
        /// totals.
        /// </summary>
        public OldGoldDetailsSummaryData _footerData;
        public ObservableCollection<OldGoldDetailsBodyData> _oldGoldDataSource;

        public ObservableCollection<OldGoldDetailsSummaryData> _oldGoldFooterDataSource;
        public List<CommonMstData> _productList;

        #endregion Properties

        #region Constructor

        public OldGoldDetailsViewModel()
        {
            _productList = new List<CommonMstData>();
            _bodyData = new OldGoldDetailsBodyData(this);
            _footerData = new OldGoldDetailsSummaryData();
            _oldGoldDataSource = new ObservableCollection<OldGoldDetailsBodyData>();
            _oldGoldFooterDataSource = new ObservableCollection<OldGoldDetailsSummaryData>();

            _oldGoldDataSource.Add(_bodyData);
            _oldGoldFooterDataSource.Add(_footerData);
        }

        #endregion Constructor

        #region Events

        public void RowAddingProcess()
        {
            /*Add Empty Row*/

            if (_oldGoldDataSource != null)
            {
                // A row counts as blank when its product Id, Qty and RawWeight are all zero. For
                // example, once the user fills the seeded row with a product, no row matches and
                // one blank row is appended, while a second call before that row is filled adds
                // nothing.
                var _data = _oldGoldDataSource.Where(x => x.Product.Id.Equals(0L) && x.Qty.Equals(0m) && x.RawWeight.Equals(0m)).ToList();

                if (_data != null && _data.Count == 0)
                {
                    /*Add Product To Grid*/
                    _oldGoldDataSource.Add(new OldGoldDetailsBodyData(this));
                }
            }
        }

        #endregion Events

        #region Custom Methods

        public void UpdateFooterData()
        {
            // Each total is summed over all rows, including any blank row, and overwrites the
            // previous footer value.
            _footerData.Qty = _oldGoldDataSource.Sum(x => x.Qty);
            _footerData.RawWeight = _oldGoldDataSource.Sum(x => x.RawWeight);
            _footerData.GrossWeight = _oldGoldDataSource.Sum(x => x.GrossWeight);
            _footerData.Gold = _oldGoldDataSource.Sum(x => x.Gold);
            _footerData.GoldAmount = _oldGoldDataSource.Sum(x => x.GoldAmount);
            // The footer's wastage percentage is filled from the sum of the rows' GivenPercentage
            // values.
            _footerData.WastagePercentage = _oldGoldDataSource.Sum(x => x.GivenPercentage);
            _footerData.WastageGrams = _oldGoldDataSource.Sum(x => x.WastageGrams);
            _footerData.WastageAmount = _oldGoldDataSource.Sum(x => x.WastageAmount);
            _footerData.AmountPlusWastageAmount = _oldGoldDataSource.Sum(x => x.AmountPlusWastageAmount);
            _footerData.MakingCharges = _oldGoldDataSource.Sum(x => x.MakingCharges);
            _footerData.StoneCarat = _oldGoldDataSource.Sum(x => x.StoneCarat);
            _footerData.StonesWeight = _oldGoldDataSource.Sum(x => x.StonesWeight);
            _footerData.StonesCharges = _oldGoldDataSource.Sum(x => x.StonesCharges);
            _footerData.GrossPlusWstWeight = _oldGoldDataSource.Sum(x => x.GrossPlusWstWeight);
            _footerData.TotalAmount = _oldGoldDataSource.Sum(x => x.TotalAmount);
            _footerData.TotalWeight = _oldGoldDataSource.Sum(x => x.TotalWeight);
            _footerData.QtyInBase = _oldGoldDataSource.Sum(x => x.QtyInBase);
            _footerData.Net = _oldGoldDataSource.Sum(x => x.Net);
        }

        #endregion Custom Methods
    }
}
