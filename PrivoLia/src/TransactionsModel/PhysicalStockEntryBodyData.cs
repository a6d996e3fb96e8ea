/*
 * Holds one line of a physical stock entry as a bindable object whose setters store a value and
 * raise PropertyChanged through a private FirePropertyChanged. The line carries product attributes
 * as master references (Product, Size, Rack and similar), plus quantity, rate and amount fields
 * and some id fields. Only a Qty change has a side effect: after the notification, the view model
 * given to the constructor is asked to recompute its summary. Nothing here is derived from another
 * field, so rates, amounts and base quantities hold whatever callers assign.
 */
namespace PrivoLia.TransactionsModel
{
	public class PhysicalStockEntryBodyData : System.ComponentModel.INotifyPropertyChanged
	{
		/// <summary>
		/// Must be non-null, because setting Qty calls it without a check.
		/// </summary>
		private PhysicalStockEntryViewModel _viewModel;
		/// <summary>
		/// Master references start as new empty instances, so getters return non-null objects
		/// before assignment. A later null assignment stays null, because nothing here replaces it.
		/// </summary>
		private PrivoLia.CommonMstData product = new PrivoLia.CommonMstData();
		private PrivoLia.CommonMstData color = new PrivoLia.CommonMstData();
		private PrivoLia.CommonMstData size = new PrivoLia.CommonMstData();
		private PrivoLia.CommonMstData unit = new PrivoLia.CommonMstData();
		private PrivoLia.CommonMstData brand = new PrivoLia.CommonMstData();
		private PrivoLia.CommonMstData category = new PrivoLia.CommonMstData();
		private decimal qty = 0;
		private string lineInfo = string.Empty;
		private string barcodeNumber = string.Empty;
		private int referenceRNo = 0;
		private PrivoLia.CommonMstData subCategory = new PrivoLia.CommonMstData();
		private string partNo2 = string.Empty;
		private string consignmentNo = string.Empty;
        private decimal prate = 0;
        private decimal salesRate = 0;
        private decimal mrp = 0;
        /// <summary>
        /// Expiry is kept as free text, not a DateTime, so no parsing or date validation happens
        /// here.
        /// </summary>
        private string expiryDate = string.Empty;
        private PrivoLia.CommonMstData type = new PrivoLia.CommonMstData();

        private decimal availableQty = 0;

        private PrivoLia.CommonMstData rack = new PrivoLia.CommonMstData();
        private string styleNo = string.Empty;
        private string hSN = string.Empty;

        private decimal pQty = 0;
        private decimal dQty = 0;

        private decimal rate = 0;
        private int uplug = 0;

        private decimal ratioWithVAT = 0;
        private decimal ratioWithOutVAT = 0;

        private long bodyPendingId = 0;
        private long currencyId = 0;

        private decimal mrpAmount = 0;

        private decimal gross = 0;

        private PrivoLia.CommonMstData executive = new PrivoLia.CommonMstData();
        private PrivoLia.CommonMstData storageBin = new PrivoLia.CommonMstData();

        private PrivoLia.CommonMstData subType = new PrivoLia.CommonMstData();
        private PrivoLia.CommonMstData style = new PrivoLia.CommonMstData();
        private PrivoLia.CommonMstData variant = new PrivoLia.CommonMstData();

        private decimal marginRate = 0;
        private decimal sDiscRate = 0;

        /// <summary>
        /// cf and qtyInBase are independent fields: setting CF or Qty does not recompute QtyInBase.
        /// </summary>
        private decimal cf = 0;
        private decimal qtyInBase = 0;

        /// <summary>
        /// Starts at the local time when the line is created.
        /// </summary>
        private System.DateTime date = System.DateTime.Now;
        private PrivoLia.CommonMstData account = new PrivoLia.CommonMstData();
        private string remarks = string.Empty;
        private PrivoLia.CommonMstData party = new PrivoLia.CommonMstData();

		/// <summary>
		/// The empty initial handler keeps the event non-null, so raising it needs no subscriber.
		/// </summary>
		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged = (c, g) => { };

        private PrivoLia.MasterPropertiesHelper _mph;

        public PrivoLia.CommonMstData StorageBin
		{
			get
			{
				return storageBin;
			}
			set
			{
				storageBin = value;
				FirePropertyChanged("StorageBin");
			}
		}
		public PrivoLia.CommonMstData Executive
		{
			get
			{
				return executive;
			}
			set
			{
				executive = value;
				FirePropertyChanged("Executive");
			}
		}

		/// <summary>
		/// Stored as given. It is not computed from Qty and Rate in this class.
		/// </summary>
		public decimal Gross
		{
			get
			{
				return gross;
			}
			set
			{
				gross = value;
				FirePropertyChanged("Gross");
			}
		}

		/// <summary>
		/// Also stored as given, not derived from MRP and Qty.
		/// </summary>
		public decimal MRPAmount
		{
			get
			{
				return mrpAmount;
			}
			set
			{
				mrpAmount = value;
				FirePropertyChanged("MRPAmount");
			}
		}

		public long CurrencyId
		{
			get
			{
				return currencyId;
			}
			set
			{
				currencyId = value;
				FirePropertyChanged("CurrencyId");
			}
		}

		public long BodyPendingId
		{
			get
			{
				return bodyPendingId;
			}
			set
			{
				bodyPendingId = value;
				FirePropertyChanged("BodyPendingId");
			}
		}

		public decimal RatioWithOutVAT
		{
			get
			{
				return ratioWithOutVAT;
			}
			set
			{
				ratioWithOutVAT = value;
				FirePropertyChanged("RatioWithOutVAT");
			}
		}

		public decimal RatioWithVAT
		{
			get
			{
				return ratioWithVAT;
			}
			set
			{
				ratioWithVAT = value;
				FirePropertyChanged("RatioWithVAT");
			}
		}

		public int UPLUG
		{
			get
			{
				return uplug;
			}
			set
			{
				uplug = value;
				FirePropertyChanged("UPLUG");
			}
		}

		public decimal Rate
		{
			get
			{
				return rate;
			}
			set
			{
				rate = value;
				FirePropertyChanged("Rate");
			}
		}

		/// <summary>
		/// PQty and DQty are separate from Qty: changing them notifies listeners but does not
		/// refresh the view model's summary.
		/// </summary>
		public decimal PQty
		{
			get
			{
				return pQty;
			}
			set
			{
				pQty = value;
				FirePropertyChanged("PQty");
			}
		}

		public decimal DQty
		{
			get
			{
				return dQty;
			}
			set
			{
				dQty = value;
				FirePropertyChanged("DQty");
			}
		}

		public string HSN
		{
			get
			{
				return hSN;
			}
			set
			{
				hSN = value;
				FirePropertyChanged("HSN");
			}
		}

		public string StyleNo
		{
			get
			{
				return styleNo;
			}
			set
			{
				styleNo = value;
				FirePropertyChanged("StyleNo");
			}
		}

		public PrivoLia.CommonMstData Rack
		{
			get
			{
				return rack;
			}
			set
			{
				rack = value;
				FirePropertyChanged("Rack");
			}
		}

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

		public PrivoLia.CommonMstData Type
		{
			get
			{
				return type;
			}
			set
			{
				type = value;
				FirePropertyChanged("Type");
			}
		}

		public PrivoLia.CommonMstData SubType
		{
			get
			{
				return subType;
			}
			set
			{
				subType = value;
				FirePropertyChanged("SubType");
			}
		}

		public PrivoLia.CommonMstData Style
		{
			get
			{
				return style;
			}
			set
			{
				style = value;
				FirePropertyChanged("Style");
			}
		}

		public PrivoLia.CommonMstData Variant
		{
			get
			{
				return variant;
			}
			set
			{
				variant = value;
				FirePropertyChanged("Variant");
			}
		}
		public decimal MarginRate
		{
			get
			{
				return marginRate;
			}
			set
			{
				marginRate = value;
				FirePropertyChanged("MarginRate");
			}
		}

		public decimal SDiscRate
		{
			get
			{
				return sDiscRate;
			}
			set
			{
				sDiscRate = value;
				FirePropertyChanged("SDiscRate");
			}
		}

        public decimal MRP
        {
            get
            {
                return mrp;
            }
            set
            {
                mrp = value;
                FirePropertyChanged("MRP");
            }
        }
        public decimal SalesRate
        {
            get
            {
                return salesRate;
            }
            set
            {
                salesRate = value;
                FirePropertyChanged("SalesRate");
            }
        }
		public decimal PRate
		{
			get
			{
				return prate;
			}
			set
			{
				prate = value;
				FirePropertyChanged("PRate");
			}
		}
        public string ExpiryDate
        {
            get
            {
                return expiryDate;
            }
            set
            {
                expiryDate = value;
                FirePropertyChanged("ExpiryDate");
            }
        }

		public PrivoLia.CommonMstData Size
		{
			get
			{
				return size;
			}
			set
			{
				size = value;
				FirePropertyChanged("Size");
			}
		}

		public string PartNo2
		{
			get
			{
				return partNo2;
			}
			set
			{
				partNo2 = value;
				FirePropertyChanged("PartNo2");
			}
		}

		public string ConsignmentNo
		{
			get
			{
				return consignmentNo;
			}
			set
			{
				consignmentNo = value;
				FirePropertyChanged("ConsignmentNo");
			}
		}

		public PrivoLia.CommonMstData SubCategory
		{
			get
			{
				return subCategory;
			}
			set
			{
				subCategory = value;
				FirePropertyChanged("SubCategory");
			}
		}

		public decimal CF
		{
			get
			{
				return cf;
			}
			set
			{
				cf = value;
				FirePropertyChanged("CF");
			}
		}

		public int ReferenceRNo
		{
			get
			{
				return referenceRNo;
			}
			set
			{
				referenceRNo = value;
				FirePropertyChanged("ReferenceRNo");
			}
		}

		public PrivoLia.CommonMstData Product
		{
			get
			{
				return product;
			}
			set
			{
				product = value;
				FirePropertyChanged("Product");
			}
		}
		public PrivoLia.CommonMstData Brand
		{
			get
			{
				return brand;
			}
			set
			{
				brand = value;
				FirePropertyChanged("Brand");
			}
		}
		public PrivoLia.CommonMstData Category
		{
			get
			{
				return category;
			}
			set
			{
				category = value;
				FirePropertyChanged("Category");
			}
		}

		public PrivoLia.CommonMstData Color
		{
			get
			{
				return color;
			}
			set
			{
				color = value;
				FirePropertyChanged("Color");
			}
		}

		public PrivoLia.CommonMstData Unit
		{
			get
			{
				return unit;
			}
			set
			{
				unit = value;
				FirePropertyChanged("Unit");
			}
		}

		/// <summary>
		/// The only property whose change reaches the view model summary.
		/// </summary>
		public decimal Qty
		{
			get
			{
				return qty;
			}
			set
			{
				qty = value;
				FirePropertyChanged("Qty");
			}
		}

		public string LineInfo
		{
			get
			{
				return lineInfo;
			}
			set
			{
				lineInfo = value;
				FirePropertyChanged("LineInfo");
			}
		}

		public string BarcodeNumber
		{
			get
			{
				return barcodeNumber;
			}
			set
			{
				barcodeNumber = value;
				FirePropertyChanged("BarcodeNumber");
			}
		}

		public decimal QtyInBase
		{
			get
			{
				return qtyInBase;
			}
			set
			{
				qtyInBase = value;
				FirePropertyChanged("QtyInBase");
			}
		}

		/// <summary>
		/// Auto-property without notification, so bindings are not told when RNo changes.
		/// </summary>
		public int RNo { get; set; }
		public System.DateTime Date
		{
			get
			{
				return date;
			}
			set
			{
				date = value;
				FirePropertyChanged("Date");
			}
		}
		/// <summary>
		/// Four-digit year, month and day joined by literal hyphens. It raises no notification of
		/// its own when Date changes.
		/// </summary>
		public string DateAsString
		{
			get
			{
				return date.ToString("yyyy-MM-dd");
			}
		}

		/// <summary>
		/// Unlike the payments line, setting Account here triggers no group or balance lookup.
		/// </summary>
		public PrivoLia.CommonMstData Account
		{
			get
			{
				return account;
			}
			set
			{
				account = value;
				FirePropertyChanged("Account");
			}
		}

		public string Remarks
		{
			get
			{
				return remarks;
			}
			set
			{
				remarks = value;
				FirePropertyChanged("Remarks");
			}
		}

		public PrivoLia.CommonMstData Party
		{
			get
			{
				return party;
			}
			set
			{
				party = value;
				FirePropertyChanged("Party");
			}
		}

        private System.Collections.ObjectModel.ObservableCollection<PhysicalStockEntryBodyData> sample;

        /// <summary>
        /// The only constructor, so every line is created with the view model that the Qty callback
        /// uses.
        /// </summary>
        public PhysicalStockEntryBodyData(PhysicalStockEntryViewModel viewModel)
        {
            this._viewModel = viewModel;
            _mph = new PrivoLia.MasterPropertiesHelper();
            sample = new System.Collections.ObjectModel.ObservableCollection<PhysicalStockEntryBodyData>();
        }

		/// <summary>
		/// Private, so only this class's setters raise notifications. A null or empty name is
		/// ignored.
		/// </summary>
		private void FirePropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
				if (!string.IsNullOrEmpty(propertyName))
				{
					PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));

					// Runs after listeners have seen the new Qty, so the summary recomputation
					// reads the updated value. Every Qty set triggers one recomputation, even when
					// the value is unchanged.
					if (propertyName.Equals("Qty"))
					{
						this._viewModel.UpdatePhysicalStockEntrySummaryData();
					}
				}
		}
	}
}
