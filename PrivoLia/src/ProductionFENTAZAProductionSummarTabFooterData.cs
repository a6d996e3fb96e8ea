/*
 * Keeps the summary tab's footer selections (product, unit, category, quantity, raw material
 * balance and an issued flag) as bindable properties. Each setter stores its value and then calls
 * FirePropertyChanged, which raises PropertyChanged and then applies follow-up rules. A null
 * SummaryProduct or SummaryCategory is replaced with an empty CommonMstData. A product change
 * looks up that product's base unit through MasterPropertiesHelper and writes it to SummaryUnit.
 * The follow-ups sit inside the subscriber check, so they run only once something listens to
 * PropertyChanged.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.ComponentModel;

namespace PrivoLia
{
    public class ProductionFENTAZAProductionSummarTabFooterData : INotifyPropertyChanged
    {
        private ProductionFENTAZAProductionViewModel _viewModel;
        /// <summary>
        /// Created once per instance in the constructor and used only to fetch the base unit when
        /// SummaryProduct is set.
        /// </summary>
        private MasterPropertiesHelper _mph;
        public ProductionFENTAZAProductionSummarTabFooterData(
                                                          ProductionFENTAZAProductionViewModel viewModel
                                                          )
        {
            _viewModel = viewModel;
            _mph = new MasterPropertiesHelper();
        }

        #region fields

        /// <summary>
        /// Reference fields start as empty CommonMstData objects rather than null, so code reading
        /// SummaryProduct.Id before any selection has an object to read.
        /// </summary>
        private CommonMstData summaryProduct = new CommonMstData();
        private decimal summaryRawMaterialBalance = 0;
        private CommonMstData summaryUnit = new CommonMstData();
        private decimal summaryQty = 0;
        private bool issued = false;
        private CommonMstData summaryCategory = new CommonMstData();
        #endregion
        #region Summarytab props

        public CommonMstData SummaryUnit
        {
            get
            {
                return summaryUnit;
            }
            set
            {
                summaryUnit = value;
                FirePropertyChanged("SummaryUnit");
            }
        }
        public decimal SummaryRawMaterialBalance
        {
            get
            {
                return summaryRawMaterialBalance;
            }
            set
            {
                summaryRawMaterialBalance = value;
                FirePropertyChanged("SummaryRawMaterialBalance");
            }
        }
        public CommonMstData SummaryProduct
        {
            get
            {
                return summaryProduct;
            }
            set
            {
                summaryProduct = value;
                FirePropertyChanged("SummaryProduct");
            }
        }

        public CommonMstData SummaryCategory
        {
            get
            {
                return summaryCategory;
            }
            set
            {
                summaryCategory = value;
                FirePropertyChanged("SummaryCategory");
            }
        }

        public decimal SummaryQty
        {
            get
            {
                return summaryQty;
            }
            set
            {
                summaryQty = value;
                FirePropertyChanged("SummaryQty");
            }
        }
        public bool Issued
        {
            get
            {
                return issued;
            }
            set
            {
                issued = value;
                FirePropertyChanged("Issued");
            }
        }

        #endregion
        #region extensions
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Public, so other code can raise a notification for any of these names without setting
        /// the property. Setting SummaryProduct to null re-enters this method: the nested call
        /// swaps in an empty object and looks up its unit, then the outer call finds a non-null
        /// product and looks up the unit a second time.
        /// </summary>
        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    if (propertyName.Equals("SummaryProduct"))
                    {
                        if (SummaryProduct == null)
                        {
                            SummaryProduct = new CommonMstData();
                        }

                        if (SummaryProduct != null)
                        {
                            MstBaseUnitData mo =_mph.GetMstBaseUnitDataByGivenId(SummaryProduct.Id);
                            // Goes through the setter, so a SummaryUnit notification follows the
                            // SummaryProduct one.
                            SummaryUnit = mo.BaseUnit;
                        }
                    }
                    else if (propertyName.Equals("SummaryCategory"))
                    {
                        if (SummaryCategory == null)
                        {
                            SummaryCategory = new CommonMstData();
                        }
                    }
                }
            }
        }

        #endregion
    }
}
