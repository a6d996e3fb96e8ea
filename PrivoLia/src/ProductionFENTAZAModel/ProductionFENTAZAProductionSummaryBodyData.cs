/*
 * Holds one summary line of a production view for binding: product, unit, category, quantity,
 * raw-material balance, an issued flag and two integer markers, each raising PropertyChanged when
 * set. The executive is not stored here; it is read live from the owning view model's header data.
 * FirePropertyChanged also drives side effects. When SummaryProduct is set, the row looks up the
 * product's base unit through its MasterPropertiesHelper and assigns it to SummaryUnit. A product
 * change therefore raises notifications for SummaryProduct and then SummaryUnit, in that order.
 */
using PrivoLia.PMSModel;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.ComponentModel;

namespace PrivoLia.ProductionFENTAZAModel
{
    public class ProductionFENTAZAProductionSummaryBodyData : INotifyPropertyChanged
    {
        private ProductionFENTAZAProductionViewModel _viewModel;
        private MasterPropertiesHelper _mph;
        private CommonMstData summaryProduct = new CommonMstData();
        private Decimal summaryRawMaterialBalance = 0;

        private CommonMstData summaryUnit = new CommonMstData();

        private CommonMstData summaryExecutive = new CommonMstData();

        private int isSummarySWR = 0;

        private Int32 menuItemId = 0;

        private CommonMstData summaryCategory = new CommonMstData();

        private Decimal summaryQty = 0;

        private Boolean issued = false;

        /// <summary>
        /// The view model may be null, and SummaryExecutive checks for that. Each row creates its
        /// own MasterPropertiesHelper, which FirePropertyChanged uses for the base-unit lookup.
        /// </summary>
        public ProductionFENTAZAProductionSummaryBodyData(ProductionFENTAZAProductionViewModel viewModel)
        {
            _viewModel = viewModel;
            _mph = new MasterPropertiesHelper();
        }

        public Int32 MenuItemId
        {
            get { return menuItemId; }
            set
            {
                menuItemId = value;
                FirePropertyChanged(nameof(MenuItemId));
            }
        }

        public int IsSummarySWR
        {
            get { return isSummarySWR; }
            set
            {
                isSummarySWR = value;
                FirePropertyChanged(nameof(IsSummarySWR));
            }
        }

        public CommonMstData SummaryExecutive
        {
            get
            {
                // Falls back to a fresh empty CommonMstData whenever the view model, its header
                // data or the header's executive is null, so a binding never receives null. Each
                // such fallback call returns a different instance. There is no setter, and nothing
                // raises a SummaryExecutive notification when the header's executive changes.
                if (_viewModel != null && _viewModel._headerData != null && _viewModel._headerData.Executive != null)
                    return _viewModel._headerData.Executive;
                else
                    return new CommonMstData();
            }
        }

        public CommonMstData SummaryUnit
        {
            get { return summaryUnit; }
            set
            {
                summaryUnit = value;
                FirePropertyChanged(nameof(SummaryUnit));
            }
        }

        public Decimal SummaryRawMaterialBalance
        {
            get
            {
                return summaryRawMaterialBalance;
            }
            set
            {
                summaryRawMaterialBalance = value;
                FirePropertyChanged(nameof(SummaryRawMaterialBalance));
            }
        }

        public CommonMstData SummaryProduct
        {
            get { return summaryProduct; }
            set
            {
                summaryProduct = value;
                FirePropertyChanged(nameof(SummaryProduct));
            }
        }

        public CommonMstData SummaryCategory
        {
            get { return summaryCategory; }
            set
            {
                summaryCategory = value;
                FirePropertyChanged(nameof(SummaryCategory));
            }
        }

        public Decimal SummaryQty
        {
            get { return summaryQty; }
            set
            {
                summaryQty = value;
                FirePropertyChanged(nameof(SummaryQty));
            }
        }

        public Boolean Issued
        {
            get { return issued; }
            set
            {
                issued = value;
                FirePropertyChanged(nameof(Issued));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Public, so other code can raise notifications for this row. The outer null check is also
        /// covered by IsNullOrEmpty, and a null or empty name does nothing at all.
        /// </summary>
        public void FirePropertyChanged(String propertyName)
        {
            if (propertyName != null)
            {
                if (!String.IsNullOrEmpty(propertyName))
                {
                    this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
                    // Only a SummaryProduct change triggers the base-unit lookup below, and only
                    // after the product notification has been raised. The lookup runs whether or
                    // not anything is subscribed to PropertyChanged.
                    if (propertyName.Equals(nameof(SummaryProduct)))
                    {
                        if (this.SummaryProduct == null)
                        {
                            // Assigning through the setter re-enters this method with
                            // SummaryProduct. That nested call runs the base-unit lookup for the
                            // empty product before this call continues and runs it again.
                            this.SummaryProduct = new CommonMstData();
                        }
                        if (this.SummaryProduct != null)
                        {
                            // The lookup keys on the product's Id, and the returned record's
                            // BaseUnit replaces SummaryUnit. The SummaryUnit setter raises its own
                            // notification but starts no further lookup, because only the product
                            // and category names are handled here.
                            MstBaseUnitData s = _mph.GetMstBaseUnitDataByGivenId(this.SummaryProduct.Id);
                            this.SummaryUnit = s.BaseUnit;
                        }
                    }
                    else if (this.PropertyChanged != null && propertyName.Equals(nameof(SummaryCategory)))
                    {
                        if (this.SummaryCategory == null)
                        {
                            this.SummaryCategory = new CommonMstData();
                        }
                    }
                }
            }
        }
    }
}
