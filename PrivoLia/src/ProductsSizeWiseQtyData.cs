/*
 * Represents one size-wise quantity row for a product, size and colour as a bindable object,
 * carrying pending, received, allocated and barcode figures. Every notifying setter calls
 * FirePropertyChanged. That method raises PropertyChanged, replaces a null Size with an empty
 * CommonMstData and, for Qty, re-totals the owning view model's footer Qty from all body rows.
 * PropertyChanged has no default handler, so none of these follow-up rules run until at least one
 * subscriber is attached. The view model also builds an instance of this class as its header row,
 * with a link back to itself.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace PrivoLia
{
    public class ProductsSizeWiseQtyData :  System.ComponentModel.INotifyPropertyChanged
    {
        public PrivoLia.CommonMstData Size
        {
            get { return size; }
            set
            {
                size = value;
                FirePropertyChanged("Size");
            }
        }

        public decimal Qty
        {
            get { return qty; }
            set
            {
                qty = value;
                FirePropertyChanged("Qty");
            }
        }
        public decimal TotalQty
        {
            get { return totalQty; }
            set
            {
                totalQty = value;
                FirePropertyChanged("TotalQty");
            }
        }
        public decimal PendingQty
        {
            get { return pendingQty; }
            set
            {
                pendingQty = value;
                FirePropertyChanged("PendingQty");
            }
        }
        public decimal PendingBalQty
        {
            get { return pendingBalQty; }
            set
            {
                pendingBalQty = value;
                FirePropertyChanged("PendingBalQty");
            }
        }
        public long PendingId
        {
            get { return pendingId; }
            set
            {
                pendingId = value;
                FirePropertyChanged("PendingId");
            }
        }
        public PrivoLia.CommonMstData Product
        {
            get { return product; }
            set
            {
                product = value;
                FirePropertyChanged("Product");
            }
        }
        /// <summary>
        /// Replacing the list announces only BarcodesDataList. Adding to or removing from the
        /// existing list raises no notice at all.
        /// </summary>
        public List<ProductionFENTAZABarcodesData> BarcodesDataList
        {
            get { return barcodesDataList; }
            set
            {
                barcodesDataList = value;
                FirePropertyChanged("BarcodesDataList");
            }
        }
        public decimal RejectedQty
        {
            get
            {
                return rejectedQty;
            }
            set
            {
                rejectedQty = value;
                FirePropertyChanged("RejectedQty");
            }
        }
        /// <summary>
        /// Computed from the first entry of BarcodesDataList, or empty when the list is null or has
        /// no entries. It raises no notice of its own, so bound views see a new value only when
        /// they re-read it.
        /// </summary>
        public string BarcodeForPrinting
        {
            get
            {
                if(BarcodesDataList != null && BarcodesDataList.Count > 0)
                {
                    return BarcodesDataList[0].Barcode;
                }
                else
                    return string.Empty;
            }
        }

        public string Barcode
        {
            get
            {
                return barcode;
            }
            set
            {
                barcode = value;
                FirePropertyChanged("Barcode");
            }
        }
        public long PlanningPendingId
        {
            get { return planningPendingId; }
            set
            {
                planningPendingId = value;
                FirePropertyChanged("PlanningPendingId");
            }
        }
        public decimal ActualQty
        {
            get { return actualQty; }
            set
            {
                actualQty = value;
                FirePropertyChanged("ActualQty");
            }
        }
        public decimal ReceivedQty
        {
            get { return receivedQty; }
            set
            {
                receivedQty = value;
                FirePropertyChanged("ReceivedQty");
            }
        }

        public decimal WOQty
        {
            get { return woQty; }
            set
            {
                woQty = value;
                FirePropertyChanged("WOQty");
            }
        }

        public decimal ReceivedBalanceQty
        {
            get { return receivedBalanceQty; }
            set
            {
                receivedBalanceQty = value;
                FirePropertyChanged("ReceivedBalanceQty");
            }
        }
        public long AgainstRNo
        {
            get { return againstRNo; }
            set
            {
                againstRNo = value;
                FirePropertyChanged("AgainstRNo");
            }
        }

        /// <summary>
        /// Reference fields start as new instances and numbers as 0, so a new row has no null
        /// members until a setter assigns null.
        /// </summary>
        private PrivoLia.CommonMstData size = new PrivoLia.CommonMstData();
        private decimal qty = 0;
        private decimal totalQty = 0;
        private decimal pendingQty = 0;
        private decimal pendingBalQty = 0;
        private long pendingId = 0;
        private PrivoLia.CommonMstData product = new PrivoLia.CommonMstData();
        private List<ProductionFENTAZABarcodesData> barcodesDataList = new List<ProductionFENTAZABarcodesData>();
        /// <summary>
        /// A public field, so changes to this list raise no notice.
        /// </summary>
        public List<decimal> RejectedQtyList = new List<decimal>();
        private long againstRNo = 0;
        private decimal woQty = 0;
        private decimal actualQty = 0;
        private decimal receivedQty = 0;
        private decimal receivedBalanceQty = 0;
        private long planningPendingId = 0;
        private string barcode = string.Empty;
        private decimal rejectedQty = 0;

        /// <summary>
        /// Keeps the view model so that a Qty change can update its footer total. A null view model
        /// is allowed and just skips that update.
        /// </summary>
        public ProductsSizeWiseQtyData(ProductsSizeWiseQtyViewModel viewModel)
        {
            _viewModel = viewModel;
        }

        private ProductsSizeWiseQtyViewModel _viewModel;

        public PrivoLia.CommonMstData Color
        {
            get { return color; }
            set
            {
                color = value;
                FirePropertyChanged("Color");
            }
        }
        private PrivoLia.CommonMstData color = new PrivoLia.CommonMstData();
        public decimal AllocatedQty
        {
            get { return allocatedQty; }
            set
            {
                allocatedQty = value;
                FirePropertyChanged("AllocatedQty");
            }
        }
        private decimal allocatedQty = 0;

        /// <summary>
        /// AllocationDataSource and DummyAllocationDataSource replace their lists without raising
        /// PropertyChanged.
        /// </summary>
        public List<ProductionFENTAZAProductsBalancesData> AllocationDataSource
        {
            get
            {
                return allocationDataSource;
            }
            set
            {
                allocationDataSource = value;
            }
        }
        private List<ProductionFENTAZAProductsBalancesData> allocationDataSource = new List<ProductionFENTAZAProductsBalancesData>();

        public List<ProductionFENTAZAProductsBalancesData> DummyAllocationDataSource
        {
            get
            {
                return dummyAllocationDataSource;
            }
            set
            {
                dummyAllocationDataSource = value;
            }
        }
        private List<ProductionFENTAZAProductsBalancesData> dummyAllocationDataSource = new List<ProductionFENTAZAProductsBalancesData>();

        public int MenuItemId
        {
            get
            {
                return menuItemId;
            }
            set
            {
                menuItemId = value;
                FirePropertyChanged("MenuItemId");
            }
        }
        private int menuItemId = 0;

        public string PlanningVNo
        {
            get
            {
                return planningVNo;
            }
            set
            {
                planningVNo = value;
                FirePropertyChanged("PlanningVNo");
            }
        }
        private string planningVNo = string.Empty;

        public decimal SizesQtyPerPack
        {
            get
            {
                return sizesQtyPerPack;
            }
            set
            {
                sizesQtyPerPack = value;
                FirePropertyChanged("SizesQtyPerPack");
            }
        }
        private decimal sizesQtyPerPack = 0;

        public decimal OriginalOrderPendingQty
        {
            get
            {
                return originalOrderPendingQty;
            }
            set
            {
                originalOrderPendingQty = value;
                FirePropertyChanged("OriginalOrderPendingQty");
            }
        }
        private decimal originalOrderPendingQty = 0;

        public decimal AvailableQty
        {
            get
            {
                return availableQty;
            }
            set
            {
                availableQty = value;
                FirePropertyChanged("AvailableQty");
            }
        }
        private decimal availableQty = 0;

        public decimal PreviousQty
        {
            get
            {
                return previousQty;
            }
            set
            {
                previousQty = value;
                FirePropertyChanged("PreviousQty");
            }
        }
        private decimal previousQty = 0;


        /// <summary>
        /// No default handler is attached, so this stays null until a view subscribes. Until then
        /// FirePropertyChanged skips both the notice and every rule after it.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// For Size, a null value is replaced through the setter, which re-enters this method once
        /// and sends a second Size notice. Product and Color get no such replacement in this class.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    if(propertyName == "Size")
                    {
                        if(Size == null)
                        {
                            Size = new PrivoLia.CommonMstData();
                        }
                    }
                    else if(propertyName == "Qty")
                    {
                        // Sums the private qty of every row in bodyDataSource after this row's qty
                        // has been stored, so the new value is counted. For example, rows holding
                        // 2 and 3.5 plus this row changed to 4 give a footer Qty of 9.5. A row
                        // outside bodyDataSource that changes its Qty still triggers this, but it
                        // only re-sums the listed rows and overwrites the footer with that total.
                        // The footer's own setter then raises its Qty notice.
                        if(_viewModel != null)
                        {
                            _viewModel._footerData.Qty = _viewModel.bodyDataSource.Sum(x => x.qty);
                        }
                    }
                }
            }
        }

    }
}
