/*
 * Holds the footer row for the size-wise quantity rows, with the same quantity, barcode and
 * master-data fields as the body rows but no link back to a view model. Each notifying setter
 * calls FirePropertyChanged, which raises PropertyChanged and replaces a null Size, Product or
 * Color with an empty CommonMstData. Body rows write its Qty when their own Qty changes; setting
 * Qty here only raises the notice. PropertyChanged has no default handler, so nothing after the
 * null check, including the null replacement, runs before a view subscribes.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace PrivoLia
{
    public class ProductsSizeWiseQtyFooterData : System.ComponentModel.INotifyPropertyChanged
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

        /// <summary>
        /// Overwritten with the sum of body-row quantities whenever a row linked to the view model
        /// changes its Qty while that row has a subscriber. A value set directly lasts only until
        /// the next such change.
        /// </summary>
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
        /// Taken from the first entry of BarcodesDataList, or empty when the list is null or has no
        /// entries. It raises no notice when the list changes.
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
        /// Reference fields start as new instances and numbers as 0, so a new footer has no null
        /// members.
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
        /// Replacing this list raises no PropertyChanged notice.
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

        /// <summary>
        /// No default handler is attached, so this is null until a view subscribes.
        /// FirePropertyChanged does nothing before that.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises the notice first and then applies the null rule. Assigning null to Size, Product
        /// or Color re-enters this method through the setter, so subscribers see two notices: first
        /// with null, then with the new empty object. Qty, which body rows set when re-totalling,
        /// matches no rule here and only notifies.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
                    if (propertyName == "Size")
                    {
                        if (Size == null)
                        {
                            Size = new PrivoLia.CommonMstData();
                        }
                    }
                    else if (propertyName == "Product")
                    {
                        if (Product == null)
                        {
                            Product = new PrivoLia.CommonMstData();
                        }
                    }
                    else if (propertyName == "Color")
                    {
                        if (Color == null)
                        {
                            Color = new PrivoLia.CommonMstData();
                        }
                    }
                }
            }

        }
    }
}
