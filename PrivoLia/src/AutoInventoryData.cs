/*
 * Holds the editable header and the running totals of an auto inventory voucher as two bindable
 * objects. Every property with a backing field raises PropertyChanged under its own name when set,
 * so bound controls refresh. The header's notification method also replaces null in nine
 * master-data properties with a fresh empty instance, but only while a listener is attached. Dates
 * are kept as DateTime and also exposed as fixed-pattern strings. The summary object carries
 * quantity, gross, discount, net and last voucher number, with plain notification and no extra
 * rules.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace PrivoLia
{
	/// <summary>
	/// Header of one voucher: branch details, vehicle and transport fields, reference bill, and
	/// master-data selections, each raising a change event when its setter runs.
	/// </summary>
	public class AutoInventoryHeaderData : INotifyPropertyChanged
	{
		#region ***************Auto Inventory - Header Properties***************
		/// <summary>
		/// Set once by the constructor from the caller's argument.
		/// </summary>
		private AutoInventoryViewModel _viewModel;
		/// <summary>
		/// Both date fields take the clock reading when the object is built, so a new header starts
		/// on the current day and time rather than on DateTime.MinValue.
		/// </summary>
		private DateTime date = DateTime.Now;
		/// <summary>
		/// Master-data fields start as empty instances rather than null, so bindings to their
		/// members have an object to read before any selection is made.
		/// </summary>
		private PartyMstData branch = new PartyMstData();
		private CommonMstData vehicleModel = new CommonMstData();
		private CommonMstData color = new CommonMstData();
		private string chassisNo = string.Empty;
		/// <summary>
		/// Quantity and rate are decimal and start at zero; no setter here checks sign or range.
		/// </summary>
		private decimal qty = 0;
		private decimal rate = 0;
		private string branchAddress1 = string.Empty;
		private string branchAddress2 = string.Empty;
		private string branchCity = string.Empty;
		private string branchPIN = string.Empty;
		private string branchMobileNo = string.Empty;
		private string branchOfficeNo = string.Empty;
		private string branchResidenceNo = string.Empty;
		private string branchContactPerson = string.Empty;
		private string branchEmail = string.Empty;
		private string branchPAN = string.Empty;
		private string branchTIN = string.Empty;
		private string branchGST = string.Empty;
		private string branchCST = string.Empty;
		private string branchLicenceNo = string.Empty;
		private string branchCENo = string.Empty;
		private string branchCEDivision = string.Empty;
		private CommonMstData location = new CommonMstData();
		private CommonMstData priceList = new CommonMstData();
		private CommonMstData voucherType = new CommonMstData();
		private CommonMstData executive = new CommonMstData();
		private CommonMstData storageBin = new CommonMstData();
		private string refBillNo = string.Empty;
		private DateTime refBillDate = DateTime.Now;
		private string remarks = string.Empty;
		private string broker = string.Empty;
		private string waybill = string.Empty;
		private string vehicle = string.Empty;
		private string driver = string.Empty;
		private string lastVNo = string.Empty;

		/// <summary>
		/// A public field, not a property: adding or removing rows is announced by the collection
		/// itself, but assigning a new collection to the field raises nothing on this object.
		/// </summary>
		public ObservableCollection<RMAData> RMADataSource = new ObservableCollection<RMAData>();
		private CommonMstData currency = new CommonMstData();
		private decimal unladenWeight = 0;
		private string bodyType = string.Empty;
		private string frontA = string.Empty;
		private string rearA = string.Empty;
		private string otherAxle = string.Empty;
		private string tandemAxle = string.Empty;
		private int import = 0;
		/// <summary>
		/// Field initializers run before this body, so every default above is already in place when
		/// the view model is stored.
		/// </summary>
		public AutoInventoryHeaderData(AutoInventoryViewModel viewModel)
		{
			_viewModel = viewModel;
		}
		#endregion

		#region ***************************Auto Inventory - Header - Public Properties***************************
		public decimal UnladenWeight
		{
			get
			{
				return unladenWeight;
			}
			set
			{
				unladenWeight = value;
				FirePropertyChanges("UnladenWeight");
			}
		}
		public string BodyType
		{
			get
			{
				return bodyType;
			}
			set
			{
				bodyType = value;
				FirePropertyChanges("BodyType");
			}
		}
		public string FrontA
		{
			get
			{
				return frontA;
			}
			set
			{
				frontA = value;
				FirePropertyChanges("FrontA");
			}
		}
		public string RearA
		{
			get
			{
				return rearA;
			}
			set
			{
				rearA = value;
				FirePropertyChanges("RearA");
			}
		}
		public string OtherAxle
		{
			get
			{
				return otherAxle;
			}
			set
			{
				otherAxle = value;
				FirePropertyChanges("OtherAxle");
			}
		}
		public string TandemAxle
		{
			get
			{
				return tandemAxle;
			}
			set
			{
				tandemAxle = value;
				FirePropertyChanges("TandemAxle");
			}
		}
		public CommonMstData Currency
		{
			get
			{
				return currency;
			}
			set
			{
				currency = value;
				FirePropertyChanges("Currency");
			}
		}
		public CommonMstData StorageBin
		{
			get
			{
				return storageBin;
			}
			set
			{
				storageBin = value;
				FirePropertyChanges("StorageBin");
			}
		}
		public string Broker
		{
			get
			{
				return broker;
			}
			set
			{
				broker = value;
				FirePropertyChanges("Broker");
			}
		}
		public string Waybill
		{
			get
			{
				return waybill;
			}
			set
			{
				waybill = value;
				FirePropertyChanges("Waybill");
			}
		}
		public string Vehicle
		{
			get
			{
				return vehicle;
			}
			set
			{
				vehicle = value;
				FirePropertyChanges("Vehicle");
			}
		}
		public string Driver
		{
			get
			{
				return driver;
			}
			set
			{
				driver = value;
				FirePropertyChanges("Driver");
			}
		}
		/// <summary>
		/// These three auto-properties raise no PropertyChanged, so bindings to them won't see
		/// values changed from code.
		/// </summary>
		public string VoucherSeries { get; set; }
		public int VoucherNo { get; set; }
		public string VoucherSeriesNo { get; set; }
		public DateTime Date
		{
			get
			{
				return date;
			}
			set
			{
				// Only "Date" is announced; DateAsString and DateAsddMMyyyy read this same field
				// but get no event of their own from this setter.
				date = value;
				FirePropertyChanges("Date");
			}
		}
		/// <summary>
		/// Stored as int; any value is accepted and announced.
		/// </summary>
		public int Import
		{
			get
			{
				return import;
			}
			set
			{
				import = value;
				FirePropertyChanges("Import");
			}
		}
		/// <summary>
		/// This Property is used to Pass Date_AsString to DB
		/// </summary>
		public string DateAsString
		{
			get
			{
				// Year first with zero-padded month and day, so sorting these strings as text
				// gives the same order as the dates.
				return date.ToString("yyyy-MM-dd");
			}
		}
		/// <summary>
		/// This Property is used for Display
		/// </summary>
		public string DateAsddMMyyyy
		{
			get
			{
				// Same field as DateAsString, reordered to day, month, year.
				return date.ToString("dd-MM-yyyy");
			}
		}
		/// <summary>
		/// Branch uses PartyMstData while the other master-data selections use CommonMstData; it is
		/// one of the nine properties whose null is replaced in FirePropertyChanges.
		/// </summary>
		public PartyMstData Branch
		{
			get
			{
				return branch;
			}
			set
			{
				branch = value;
				 // Assigning null here ends in a new empty PartyMstData when a listener is
				 // attached.
				 FirePropertyChanges("Branch");
			}
		}
		public CommonMstData VehicleModel
		{
			get
			{
				return vehicleModel;
			}
			set
			{
				// A null assigned here is swapped for an empty CommonMstData by
				// FirePropertyChanges when a listener is attached.
				vehicleModel = value;
				FirePropertyChanges("VehicleModel");
			}
		}
		public CommonMstData Color
		{
			get
			{
				return color;
			}
			set
			{
				color = value;
				FirePropertyChanges("Color");
			}
		}
		public decimal Qty
		{
			get
			{
				return qty;
			}
			set
			{
				qty = value;
				FirePropertyChanges("Qty");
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
				FirePropertyChanges("Rate");
			}
		}
		public string ChassisNo
		{
			get
			{
				return chassisNo;
			}
			set
			{
				chassisNo = value;
				FirePropertyChanges("ChassisNo");
			}
		}
		/// <summary>
		/// The branch contact and tax fields below are separate strings, not read from Branch, so
		/// the caller has to fill them when Branch changes.
		/// </summary>
		public string BranchAddress1
		{
			get
			{
				return branchAddress1;
			}
			set
			{
				branchAddress1 = value;
				FirePropertyChanges("BranchAddress1");
			}
		}
		public string BranchAddress2
		{
			get
			{
				return branchAddress2;
			}
			set
			{
				branchAddress2 = value;
				FirePropertyChanges("BranchAddress2");
			}
		}
		public string BranchCity
		{
			get
			{
				return branchCity;
			}
			set
			{
				branchCity = value;
				FirePropertyChanges("BranchCity");
			}
		}
		public string BranchMobileNo
		{
			get
			{
				return branchMobileNo;
			}
			set
			{
				branchMobileNo = value;
				FirePropertyChanges("BranchMobileNo");
			}
		}
		public string BranchPIN
		{
			get
			{
				return branchPIN;
			}
			set
			{
				branchPIN = value;
				FirePropertyChanges("BranchPIN");
			}
		}
		public string BranchOfficeNo
		{
			get
			{
				return branchOfficeNo;
			}
			set
			{
				branchOfficeNo = value;
				FirePropertyChanges("BranchOfficeNo");
			}
		}
		public string BranchResidenceNo
		{
			get
			{
				return branchResidenceNo;
			}
			set
			{
				branchResidenceNo = value;
				FirePropertyChanges("BranchResidenceNo");
			}
		}
		public string BranchContactPerson
		{
			get
			{
				return branchContactPerson;
			}
			set
			{
				branchContactPerson = value;
				FirePropertyChanges("BranchContactPerson");
			}
		}
		public string BranchEmail
		{
			get
			{
				return branchEmail;
			}
			set
			{
				branchEmail = value;
				FirePropertyChanges("BranchEmail");
			}
		}
		public string BranchPAN
		{
			get
			{
				return branchPAN;
			}
			set
			{
				branchPAN = value;
				FirePropertyChanges("BranchPAN");
			}
		}
		public string BranchTIN
		{
			get
			{
				return branchTIN;
			}
			set
			{
				branchTIN = value;
				FirePropertyChanges("BranchTIN");
			}
		}
		public string BranchGST
		{
			get
			{
				return branchGST;
			}
			set
			{
				branchGST = value;
				FirePropertyChanges("BranchGST");
			}
		}
		public string BranchCST
		{
			get
			{
				return branchCST;
			}
			set
			{
				branchCST = value;
				FirePropertyChanges("BranchCST");
			}
		}
		public string BranchLicenceNo
		{
			get
			{
				return branchLicenceNo;
			}
			set
			{
				branchLicenceNo = value;
				FirePropertyChanges("BranchLicenceNo");
			}
		}
		public string BranchCENo
		{
			get
			{
				return branchCENo;
			}
			set
			{
				branchCENo = value;
				FirePropertyChanges("BranchCENo");
			}
		}
		public string BranchCEDivision
		{
			get
			{
				return branchCEDivision;
			}
			set
			{
				branchCEDivision = value;
				FirePropertyChanges("BranchCEDivision");
			}
		}
		public CommonMstData Location
		{
			get
			{
				return location;
			}
			set
			{
				location = value;
				FirePropertyChanges("Location");
			}
		}
		public CommonMstData PriceList
		{
			get
			{
				return priceList;
			}
			set
			{
				priceList = value;
				FirePropertyChanges("PriceList");
			}
		}
		public CommonMstData VoucherType
		{
			get
			{
				return voucherType;
			}
			set
			{
				voucherType = value;
				FirePropertyChanges("VoucherType");
			}
		}
		public CommonMstData Executive
		{
			get
			{
				return executive;
			}
			set
			{
				executive = value;
				FirePropertyChanges("Executive");
			}
		}
		public string RefBillNo
		{
			get
			{
				return refBillNo;
			}
			set
			{
				refBillNo = value;
				FirePropertyChanges("RefBillNo");
			}
		}
		public DateTime RefBillDate
		{
			get
			{
				return refBillDate;
			}
			set
			{
				// Setting this announces only "RefBillDate"; RefBillDateAsString gets no event of
				// its own.
				refBillDate = value;
				FirePropertyChanges("RefBillDate");
			}
		}

		/// <summary>
		/// This Property is used to Pass Date_AsString to DB
		/// </summary>
		public string RefBillDateAsString
		{
			get
			{
				// Same year-month-day pattern as DateAsString, applied to the reference bill date.
				return refBillDate.ToString("yyyy-MM-dd");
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
				FirePropertyChanges("Remarks");
			}
		}
		public string LastVNo
		{
			get
			{
				return lastVNo;
			}
			set
			{
				lastVNo = value;
				FirePropertyChanges("LastVNo");
			}
		}
		#endregion

		#region ***************************Implementations***************************
		/// <summary>
		/// Shared by every notifying setter in this class.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged; // Notify XAML, When Data Gets Changed
		/// <summary>
		/// Raises PropertyChanged for the given name, then for nine master-data properties replaces
		/// a null value with a new empty instance.
		/// </summary>
		public void FirePropertyChanges(string propertyName)
		{
			// With no subscriber nothing runs, including the null replacement below, so a null
			// assigned before any listener attaches stays null.
			if (PropertyChanged != null)
			{
				// An empty or null name raises no event.
				if (!string.IsNullOrEmpty(propertyName))
				{
					// The event fires before the null check, so listeners first see the property
					// holding null.
					PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
					if (propertyName == "VehicleModel")
					{

						if (VehicleModel == null)
						{
							// This assignment goes back through the setter, which calls this
							// method again with the same name; that second pass finds a non-null
							// value and stops. Listeners therefore get two notifications, one for
							// null and one for the empty instance.
							VehicleModel = new CommonMstData();
						}
					}
					else if (propertyName == "VoucherType")
					{
						// Same pattern as VehicleModel; the chain compares the name as an exact,
						// case-sensitive string.
						if (VoucherType == null)
						{
							VoucherType = new CommonMstData();
						}
					}
					else if (propertyName == "StorageBin")
					{
						if (StorageBin == null)
						{
							StorageBin = new CommonMstData();
						}
					}
					else if (propertyName == "Currency")
					{
						if (Currency == null)
						{
							Currency = new CommonMstData();
						}
					}
					else if (propertyName == "Branch")
					{
						if (Branch == null)
						{
							// Branch gets a PartyMstData because its field is typed that way.
							Branch = new PartyMstData();
						}
					}
					else if (propertyName == "Color")
					{
						if (Color == null)
						{
							Color = new CommonMstData();
						}
					}
					else if (propertyName == "Executive")
					{
						if (Executive == null)
						{
							Executive = new CommonMstData();
						}
					}
					else if (propertyName == "Location")
					{
						if (Location == null)
						{
							Location = new CommonMstData();
						}
					}
					else if (propertyName == "PriceList")
					{
						if (PriceList == null)
						{
							// Names outside these nine, such as Qty or Remarks, only raise the
							// event.
							PriceList = new CommonMstData();
						}
					}
				}
			}
		}
		#endregion
	}
	/// <summary>
	/// Totals shown beneath the voucher. It has no reference to the header or view model, so the
	/// values are set from outside.
	/// </summary>
	public class AutoInventorySummaryData : INotifyPropertyChanged
	{
		#region ***************Auto Inventory - Summary Properties***************
		private decimal qty = 0;
		private decimal gross = 0;
		private string lastVNO = string.Empty;
		private decimal disc = 0;
		private decimal net = 0;
		/// <summary>
		/// All amounts start at zero and the last voucher number starts empty.
		/// </summary>
		public AutoInventorySummaryData() { }
		#endregion
		#region ***********************Auto Inventory - Summary - Public Properties***************************
		/// <summary>
		/// Net is stored as given; nothing here computes it from Gross and Disc.
		/// </summary>
		public decimal Net
		{
			get
			{
				return net;
			}
			set
			{
				net = value;
				FirePropertyChanged("Net");
			}
		}
		public decimal Disc
		{
			get
			{
				return disc;
			}
			set
			{
				disc = value;
				FirePropertyChanged("Disc");
			}
		}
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
		/// The backing field is spelled lastVNO, but the event name is "LastVNo", matching the
		/// property, as bindings need.
		/// </summary>
		public string LastVNo
		{
			get
			{
				return lastVNO;
			}
			set
			{
				lastVNO = value;
				FirePropertyChanged("LastVNo");
			}
		}
		#endregion
		#region ***************************Implementations***************************
		/// <summary>
		/// Unlike the header's method, this only raises the event and never replaces values; it
		/// does nothing when the name is empty or no one listens.
		/// </summary>
		public void FirePropertyChanged(string PropertyName)
		{
			if (PropertyChanged != null)
			{
				if (!string.IsNullOrEmpty(PropertyName))
				{
					PropertyChanged(this, new PropertyChangedEventArgs(PropertyName));
				}
			}
		}
		/// <summary>
		/// Raised by FirePropertyChanged for each property set.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;
		#endregion
	}
}
