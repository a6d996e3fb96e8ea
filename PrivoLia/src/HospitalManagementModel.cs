/*
 * Bindable data objects for a hospital final bill and for investigation results, whose property
 * setters store the value and then call FirePropertyChanged. For the bill classes,
 * FirePropertyChanged raises the event and then runs a recalculation chain. A room-charge row
 * turns days and amount into Net and FinalNet and asks the view model to refresh its footer. The
 * bill summary goes from bill amount to net, discount, round-off and bill value, then to a
 * cash/card split, refund and balance. The investigation classes only swap a null master-data
 * reference for an empty one.
 */
#pragma warning disable CS0660 // Type defines operator == or operator != but does not override Object.Equals(object o)
#pragma warning disable CS0661 // Type defines operator == or operator != but does not override Object.GetHashCode()

using PrivoLia.MastersModel;
using TalleTor.Constants;
using TalleTor.Helpers;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Threading;

namespace PrivoLia
{
	public class HSPFinalBillRoomChargesData : INotifyPropertyChanged
	{

		/// <summary>
		/// Set by the constructor and called without a null check whenever Net, FinalNet or Amount
		/// changes, so it must be a live view model before any of those setters run.
		/// </summary>
		HospitalManagementModel.HSPFinalBillViewModel _viewModel;

		/// <summary>
		/// Each row in this list has its NoOfDays overwritten whenever Days is set.
		/// </summary>
		public List<HospitalManagementModel.HSPFinalBillRCWindowHeader> RoomTypeChargesList
		{
			get
			{
				return roomTypeChargesList;
			}
			set
			{
				roomTypeChargesList = value;
				FirePropertyChanged("RoomTypeChargesList");
			}
		}

		public string IntermediateTime
		{
			get
			{
				return intermediateTime;
			}
			set
			{
				intermediateTime = value;
				FirePropertyChanged("IntermediateTime");
			}
		}

		public decimal RmChargesAddDiscount
		{
			get
			{
				return rmChargesAddDiscount;
			}
			set
			{
				rmChargesAddDiscount = value;
				FirePropertyChanged("RmChargesAddDiscount");
			}
		}
		/// <summary>
		/// Read only when Net is set (FinalNet = Net - AddlDisc), so FinalNet picks up a new value
		/// here only on the next change to Net.
		/// </summary>
		public decimal AddlDisc
		{
			get
			{
				return addlDisc;
			}
			set
			{
				addlDisc = value;
				FirePropertyChanged("AddlDisc");
			}
		}

		public decimal FinalNet
		{
			get
			{
				return finalNet;
			}
			set
			{
				finalNet = value;
				FirePropertyChanged("FinalNet");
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
		public decimal PendingAmount
		{
			get
			{
				return pendingAmount;
			}
			set
			{
				pendingAmount = value;
				FirePropertyChanged("PendingAmount");
			}
		}
		public string PendingDate
		{
			get
			{
				return pendingDate;
			}
			set
			{
				pendingDate = value;
				FirePropertyChanged("PendingDate");
			}
		}
		public decimal PendingBalanceAmount
		{
			get
			{
				return pendingBalanceAmount;
			}
			set
			{
				pendingBalanceAmount = value;
				FirePropertyChanged("PendingBalanceAmount");
			}
		}

		public string Description
		{
			get
			{
				return description;
			}
			set
			{
				description = value;
				FirePropertyChanged("Description");
			}
		}
		public string Code
		{
			get
			{
				return code;
			}
			set
			{
				code = value;
				FirePropertyChanged("Code");
			}
		}
		public string Date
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

		public DateTime TransferDate
		{
			get
			{
				return transferDate;
			}
			set
			{
				transferDate = value;
				FirePropertyChanged("TransferDate");
			}
		}

		public DateTime IntermediateDate
		{
			get
			{
				return intermediateDate;
			}
			set
			{
				intermediateDate = value;
				FirePropertyChanged("IntermediateDate");
			}
		}

		public string Narration
		{
			get
			{
				return narration;
			}
			set
			{
				narration = value;
				FirePropertyChanged("Narration");
			}
		}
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


		public string VoucherNo
		{
			get
			{
				return voucherNo;
			}
			set
			{
				voucherNo = value;
				FirePropertyChanged("VoucherNo");
			}
		}

		/// <summary>
		/// Setting this recomputes Net from the days and amount fields and copies the value into
		/// every RoomTypeChargesList row.
		/// </summary>
		public int Days
		{
			get
			{
				return days;
			}
			set
			{
				days = value;
				FirePropertyChanged("Days");
			}
		}

		public CommonMstData Charges
		{
			get
			{
				return charges;
			}
			set
			{
				charges = value;
				FirePropertyChanged("Charges");
			}
		}

		/// <summary>
		/// Setting this recomputes Net and refreshes the footer, the same as Days does, but leaves
		/// RoomTypeChargesList untouched.
		/// </summary>
		public decimal Amount
		{
			get
			{
				return amount;
			}
			set
			{
				amount = value;
				FirePropertyChanged("Amount");
			}
		}

		public CommonMstData RoomType
		{
			get
			{
				return roomType;
			}
			set
			{
				roomType = value;
				FirePropertyChanged("RoomType");
			}
		}
		public CommonMstData Room
		{
			get
			{
				return room;
			}
			set
			{
				room = value;
				FirePropertyChanged("Room");
			}
		}

		public string CheckInDate
		{
			get
			{
				return checkInDate;
			}
			set
			{
				checkInDate = value;
				FirePropertyChanged("CheckInDate");
			}
		}
		public string CheckOutDate
		{
			get
			{
				return checkOutDate;
			}
			set
			{
				checkOutDate = value;
				FirePropertyChanged("CheckOutDate");
			}
		}
		public string CheckInTime
		{
			get
			{
				return checkInTime;
			}
			set
			{
				checkInTime = value;
				FirePropertyChanged("CheckInTime");
			}
		}
		public string CheckOutTime
		{
			get
			{
				return checkOutTime;
			}
			set
			{
				checkOutTime = value;
				FirePropertyChanged("CheckOutTime");
			}
		}
		public long RoomStatus
		{
			get
			{
				return roomStatus;
			}
			set
			{
				roomStatus = value;
				FirePropertyChanged("RoomStatus");
			}
		}

		/// <summary>
		/// Defaults for a new row. Both DateTime fields take the time at construction, and the
		/// master-data fields start as empty objects rather than null.
		/// </summary>
		CommonMstData charges = new CommonMstData();
		CommonMstData room = new CommonMstData();
		decimal amount = 0;
		int days = 0;
		DateTime intermediateDate = DateTime.Now;
		DateTime transferDate = DateTime.Now;
		CommonMstData roomType = new CommonMstData();
		string narration = string.Empty;
		string voucherNo = string.Empty;
		decimal net = 0;
		string date = string.Empty;
		string code = string.Empty;
		string description = string.Empty;
		decimal pendingBalanceAmount = 0;
		string pendingDate = string.Empty;
		decimal pendingAmount = 0;
		decimal disc = 0;
		decimal addlDisc = 0;
		decimal finalNet = 0;
		decimal rmChargesAddDiscount = 0;
		string intermediateTime = string.Empty;
		string checkInDate = string.Empty;
		string checkOutDate = string.Empty;
		string checkInTime = string.Empty;
		string checkOutTime = string.Empty;
		long roomStatus = 0;
		List<HospitalManagementModel.HSPFinalBillRCWindowHeader> roomTypeChargesList = new List<HospitalManagementModel.HSPFinalBillRCWindowHeader>();

		/// <summary>
		/// Plain public field. Changing it raises no notification and starts no recalculation.
		/// </summary>
		public int menuItemId = 0;

		/// <summary>
		/// The empty delegate keeps PropertyChanged non-null, so the recalculation in
		/// FirePropertyChanged runs even when nothing is bound.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged = delegate { };
		public HSPFinalBillRoomChargesData(HospitalManagementModel.HSPFinalBillViewModel viewModel)
		{
			_viewModel = viewModel;
		}
		/// <summary>
		/// Raises the event first, then cascades through the setters. Example with days 3, AddlDisc
		/// 200, Amount set to 1500: Net becomes 4500, which sets FinalNet to 4300. The view model's
		/// footer refresh then runs three times, once each from the FinalNet, Net and Amount
		/// branches.
		/// </summary>
		void FirePropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
			{
				if (!(String.IsNullOrEmpty(propertyName)))
				{
					PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
					if (propertyName.Equals("Days"))
					{
						// Uses the backing fields, so the product reflects values already stored.
						// Setting Net re-enters this method through the "Net" branch.
						Net = days * amount;
						if (RoomTypeChargesList != null && RoomTypeChargesList.Count > 0)
						{
							// This loop runs only after the Net cascade, including the footer
							// refresh, has finished, so the rows get the new day count after the
							// footer is recomputed.
							foreach (var item in RoomTypeChargesList)
							{
								item.NoOfDays = days;
							}
						}
					}
					else if (propertyName.Equals("Net"))
					{
						FinalNet = Net - AddlDisc;
						_viewModel.UpdateRoomChargesFooterData();
					}
					else if (propertyName.Equals("FinalNet"))
					{
						_viewModel.UpdateRoomChargesFooterData();
					}
					else if (propertyName.Equals("Amount"))
					{
						Net = days * amount;
						_viewModel.UpdateRoomChargesFooterData();
					}
				}
			}
		}


	}


	public class HSPFinalBillSummaryData : INotifyPropertyChanged
	{
		/// <summary>
		/// Used only in the BillValue branch, through _headerData.CardChecked, to choose between
		/// cash and card.
		/// </summary>
		HospitalManagementModel.HSPFinalBillViewModel _viewModel;
		decimal totalAmount = 0;
		decimal card = 0;
		decimal cash = 0;
		decimal finalBillAmount = 0;
		decimal refund = 0;
		decimal investigations = 0;
		decimal medicines = 0;
		decimal otherServices = 0;
		decimal roomCharges = 0;
		decimal balance = 0;
		decimal disc = 0;
		decimal operations = 0;
		decimal visitFee = 0;
		decimal billDisc = 0;
		decimal billDiscRate = 0;
		/// <summary>
		/// Starts non-null because RoundoffCalculationUsingRoundoffType reads its Name with no null
		/// check.
		/// </summary>
		MstType roundoffType = new MstType();
		decimal roundoff = 0;
		decimal net = 0;
		decimal patientReceipts = 0;
		decimal admissionFee = 0;
		decimal paidAmount = 0;
		decimal billValue = 0;
		decimal medicinesReturn = 0;
		/// <summary>
		/// Re-entrancy guard between BillDisc and BillDiscRate. Without it, each setter would
		/// recompute the other and they would keep calling back into each other.
		/// </summary>
		bool hitDisc = false;

		public decimal MedicinesReturn
		{
			get
			{
				return medicinesReturn;
			}
			set
			{
				medicinesReturn = value;
				FirePropertyChanged("MedicinesReturn");
			}
		}
		public decimal BillValue
		{
			get
			{
				return billValue;
			}
			set
			{
				billValue = value;
				FirePropertyChanged("BillValue");
			}
		}
		public decimal PaidAmount
		{
			get
			{
				return paidAmount;
			}
			set
			{
				paidAmount = value;
				FirePropertyChanged("PaidAmount");
			}
		}
		public decimal AdmissionFee
		{
			get
			{
				return admissionFee;
			}
			set
			{
				admissionFee = value;
				FirePropertyChanged("AdmissionFee");
			}
		}
		public decimal PatientReceipts
		{
			get
			{
				return patientReceipts;
			}
			set
			{
				patientReceipts = value;
				FirePropertyChanged("PatientReceipts");
			}
		}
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
		public decimal Roundoff
		{
			get
			{
				return roundoff;
			}
			set
			{
				roundoff = value;
				FirePropertyChanged("Roundoff");
			}
		}
		public MstType RoundoffType
		{
			get
			{
				return roundoffType;
			}
			set
			{
				roundoffType = value;
				FirePropertyChanged("RoundoffType");
			}
		}
		public decimal BillDisc
		{
			get
			{
				return billDisc;
			}
			set
			{
				billDisc = value;
				FirePropertyChanged("BillDisc");
			}
		}
		public decimal BillDiscRate
		{
			get
			{
				return billDiscRate;
			}
			set
			{
				billDiscRate = value;
				FirePropertyChanged("BillDiscRate");
			}
		}
		public decimal VisitFee
		{
			get
			{
				return visitFee;
			}
			set
			{
				visitFee = value;
				FirePropertyChanged("VisitFee");
			}
		}
		public decimal Operations
		{
			get
			{
				return operations;
			}
			set
			{
				operations = value;
				FirePropertyChanged("Operations");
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
		public decimal Balance
		{
			get
			{
				return balance;
			}
			set
			{
				balance = value;
				FirePropertyChanged("Balance");
			}
		}
		public decimal Investigations
		{
			get
			{
				return investigations;
			}
			set
			{
				investigations = value;
				FirePropertyChanged("Investigations");
			}
		}
		public decimal Medicines
		{
			get
			{
				return medicines;
			}
			set
			{
				medicines = value;
				FirePropertyChanged("Medicines");
			}
		}
		public decimal RoomCharges
		{
			get
			{
				return roomCharges;
			}
			set
			{
				roomCharges = value;
				FirePropertyChanged("RoomCharges");
			}
		}
		public decimal OtherServices
		{
			get
			{
				return otherServices;
			}
			set
			{
				otherServices = value;
				FirePropertyChanged("OtherServices");
			}
		}
		public decimal FinalBillAmount
		{
			get
			{
				return finalBillAmount;
			}
			set
			{
				finalBillAmount = value;
				FirePropertyChanged("FinalBillAmount");
			}
		}
		public decimal Refund
		{
			get
			{
				return refund;
			}
			set
			{
				refund = value;
				FirePropertyChanged("Refund");
			}
		}
		public decimal TotalAmount
		{
			get
			{
				return totalAmount;
			}
			set
			{
				totalAmount = value;
				FirePropertyChanged("TotalAmount");
			}
		}
		public decimal Card
		{
			get
			{
				return card;
			}
			set
			{
				card = value;
				FirePropertyChanged("Card");
			}
		}
		public decimal Cash
		{
			get
			{
				return cash;
			}
			set
			{
				cash = value;
				FirePropertyChanged("Cash");
			}
		}

		/// <summary>
		/// Never null thanks to the empty delegate, so every branch below runs even with no
		/// subscribers.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged = delegate { };
		public HSPFinalBillSummaryData(HospitalManagementModel.HSPFinalBillViewModel viewModel)
		{
			_viewModel = viewModel;
		}
		/// <summary>
		/// Chain for a typical entry: FinalBillAmount 1000 and paidAmount 200 give Net 800. With
		/// BillDisc 0.50 and "Nearest Rupee", BillValue is 800 and Roundoff 0.50. In cash mode Card
		/// becomes 0 and Cash 800, so TotalAmount is 800, Refund 0 and Balance 0.
		/// </summary>
		void FirePropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
			{
				if (!(String.IsNullOrEmpty(propertyName)))
				{
					PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
					if (propertyName.Equals("Cash") || propertyName.Equals("Card"))
					{
						// Example: Cash 500, Card 400, BillValue 850 give TotalAmount 900, Refund
						// 50, Balance 0. With BillValue 1000 instead, Balance is 100 and Refund 0.
						TotalAmount = Cash + Card;
						if (TotalAmount >= BillValue)
						{
							Refund = TotalAmount - BillValue;
							Balance = 0;
						}
						else
						{
							Balance = BillValue - TotalAmount;
							Refund = 0;
						}
					}
					else if (propertyName == "RoundoffType")
					{
						// Assigning the replacement re-enters this branch with a non-null type,
						// which already runs the round-off. The check below is then true, so the
						// round-off runs a second time in the outer call.
						if (RoundoffType == null)
							RoundoffType = new MstType();
						if (RoundoffType != null)
							RoundoffCalculationUsingRoundoffType();
					}
					else if (propertyName == "FinalBillAmount")
					{
						// Only a change to FinalBillAmount recomputes Net. Setting PaidAmount
						// alone leaves Net as it was.
						Net = finalBillAmount - paidAmount;
					}
					else if (propertyName == "Net")
					{
						RoundoffCalculationUsingRoundoffType();
					}
					else if (propertyName == "BillDiscRate")
					{
						if (!hitDisc)
						{
							hitDisc = true;
							// Example: net 800 at rate 10 gives BillDisc 80. The BillDisc branch
							// sees hitDisc set and skips recomputing the rate. The round-off then
							// works on 720.
							BillDisc = net * billDiscRate / 100;
							RoundoffCalculationUsingRoundoffType();
							hitDisc = false;
						}
					}
					else if (propertyName == "BillDisc")
					{
						if (!hitDisc)
						{
							hitDisc = true;
							// The net > 0 test avoids dividing by zero. When net is zero or
							// negative the rate keeps its previous value. Example: BillDisc 40 on
							// net 800 gives rate 5.
							if (net > 0)
								BillDiscRate = 100 * billDisc / net;
							RoundoffCalculationUsingRoundoffType();
							hitDisc = false;
						}
					}
					else if (propertyName == "BillValue")
					{
						// Each Cash or Card assignment re-enters the Cash/Card branch, so
						// TotalAmount, Refund and Balance are recomputed against the new
						// BillValue.
						if (billValue > 0)
						{
							// Needs the view model given to the constructor, and its _headerData,
							// to be non-null. In the card case Cash is cleared before Card is set.
							if (!_viewModel._headerData.CardChecked)
							{
								Card = 0;
								Cash = billValue;
							}
							else
							{
								Cash = 0;
								Card = billValue;
							}
						}
						else
						{
							// A zero or negative bill value clears both payment amounts, which
							// leaves TotalAmount 0.
							Cash = 0;
							Card = 0;
						}

					}
				}
			}
		}

		/// <summary>
		/// Works on net minus billDisc and picks the rounding by the type's Name, with any other
		/// name rounding to the nearest rupee. BillValue is assigned before Roundoff, so the
		/// cash/card split is refreshed before Roundoff changes. Roundoff is the signed difference:
		/// 799.20 with "Nearest Next Rupee" gives 800 and +0.80, and 799.80 with "Lowest Rupee"
		/// gives 799 and -0.80.
		/// </summary>
		private void RoundoffCalculationUsingRoundoffType()
		{
			decimal actualNet;
			actualNet = 0;
			actualNet = net - billDisc;   
			if (RoundoffType.Name == "Nearest Rupee")
			{
				// AwayFromZero sends halves outward: 799.5 becomes 800 and -2.5 becomes -3, where
				// the default midpoint rounding would give 800 and -2.
				BillValue = Math.Round(actualNet, 0, MidpointRounding.AwayFromZero);
				Roundoff = billValue - actualNet;
			}
			else if (RoundoffType.Name == "Nearest Next Rupee")
			{
				BillValue = Math.Ceiling(actualNet);
				Roundoff = billValue - actualNet;
			}
			else if (RoundoffType.Name == "Lowest Rupee")
			{
				BillValue = Math.Floor(actualNet);
				Roundoff = billValue - actualNet;
			}
			else if (RoundoffType.Name == "None")
			{
				// With "None" the bill keeps its decimals and Roundoff is zero.
				BillValue = actualNet;
				Roundoff = 0;
			}
			else
			{
				BillValue = Math.Round(actualNet, 0, MidpointRounding.AwayFromZero);
				Roundoff = billValue - actualNet;
			}
		}
	}


	/// <summary>
	/// One line of an investigation result. PropertyChanged has no initializer, so until something
	/// subscribes FirePropertyChanged does nothing, including the null replacement for
	/// InvestigationName.
	/// </summary>
	public class HSPInvestigationsResultBodyData : HospitalManagementModel.HSPPatientBasicInfoData, INotifyPropertyChanged
	{
		#region Instance Variables 

		public event PropertyChangedEventHandler PropertyChanged;

		CommonMstData investigationName = new CommonMstData();
		string internalName = string.Empty;
		string result = string.Empty;
		string resultstd = string.Empty;
		string range = string.Empty;
		string lineInfo = string.Empty;
		string narration1 = string.Empty;
		int rNo = 0;
		DateTime date = DateTime.Now;
		string voucherNo = string.Empty;
		int selectResult = 0;
		long pendingId = 0;
		long pendingTypeId = 0;
		string investigationGroupName = string.Empty;
		string transId = string.Empty;
		int sNo = 0;
		/// <summary>
		/// Each instance starts with its own empty result objects and collections. Replacing a
		/// collection through its property raises a notification, while changes to its items are
		/// reported by ObservableCollection itself.
		/// </summary>
		InvestigationResultData resultData = new InvestigationResultData();
		InvestigationStdResultData stdResultData = new InvestigationStdResultData();
		ObservableCollection<InvestigationResultData> _resultDataSource = new ObservableCollection<InvestigationResultData>();
		ObservableCollection<InvestigationStdResultData> _stdresultDataSource = new ObservableCollection<InvestigationStdResultData>();
		#endregion

		#region Properties
		/// <summary>
		/// Unlike the other properties, this setter raises no notification, so bound views do not
		/// see changes to it.
		/// </summary>
		public string InvestigationGroupName
		{
			get
			{
				return investigationGroupName;
			}
			set
			{
				investigationGroupName = value;
			}
		}
		public long PendingTypeId
		{
			get
			{
				return pendingTypeId;
			}
			set
			{
				pendingTypeId = value;
				FirePropertyChanged("PendingTypeId");
			}
		}
		public long PendingId
		{
			get
			{
				return pendingId;
			}
			set
			{
				pendingId = value;
				FirePropertyChanged("PendingId");
			}
		}
		public int SelectResult
		{
			get
			{
				return selectResult;
			}
			set
			{
				selectResult = value;
				FirePropertyChanged("SelectResult");
			}
		}
		public string VoucherNo
		{
			get
			{
				return voucherNo;
			}
			set
			{
				voucherNo = value;
				FirePropertyChanged("VoucherNo");
			}
		}
		public DateTime Date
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
		public CommonMstData InvestigationName
		{
			get
			{
				return investigationName;
			}
			set
			{
				investigationName = value;
				FirePropertyChanged("InvestigationName");
			}
		}
		public string InternalName
		{
			get
			{
				return internalName;
			}
			set
			{
				internalName = value;
				FirePropertyChanged("InternalName");
			}
		}
		public string Result
		{
			get
			{
				return result;
			}
			set
			{
				result = value;
				FirePropertyChanged("Result");
			}
		}
		public string Resultstd
		{
			get
			{
				return resultstd;
			}
			set
			{
				resultstd = value;
				FirePropertyChanged("Resultstd");
			}
		}
		public string Range
		{
			get
			{
				return range;
			}
			set
			{
				range = value;
				FirePropertyChanged("Range");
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
		public string Narration1
		{
			get
			{
				return narration1;
			}
			set
			{
				narration1 = value;
				FirePropertyChanged("Narration1");
			}
		}
		public int RNo
		{
			get
			{
				return rNo;
			}
			set
			{
				rNo = value;
				FirePropertyChanged("RNo");
			}
		}
		public InvestigationResultData ResultData
		{
			get
			{
				return resultData;
			}
			set
			{
				resultData = value;
				FirePropertyChanged("ResultData");
			}
		}
		public InvestigationStdResultData StdResultData
		{
			get
			{
				return stdResultData;
			}
			set
			{
				stdResultData = value;
				FirePropertyChanged("StdResultData");
			}
		}
		public int SNo
		{
			get
			{
				return sNo;
			}
			set
			{
				sNo = value;
				FirePropertyChanged("SNo");
			}
		}
		public string TransId
		{
			get
			{
				return transId;
			}
			set
			{
				transId = value;
				FirePropertyChanged("TransId");
			}
		}
		public ObservableCollection<InvestigationResultData> ResultDataSource
		{
			get
			{
				return _resultDataSource;
			}
			set
			{
				_resultDataSource = value;
				FirePropertyChanged("ResultDataSource");
			}
		}
		public ObservableCollection<InvestigationStdResultData> StdresultDataSource
		{
			get
			{
				return _stdresultDataSource;
			}
			set
			{
				_stdresultDataSource = value;
				FirePropertyChanged("StdresultDataSource");
			}
		}
		#endregion

		#region Method
		void FirePropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
			{
				if (!(String.IsNullOrEmpty(propertyName)))
				{
					PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
					// The replacement assignment re-enters this method with a non-null value, so
					// the null check stops the recursion after one level.
					if (propertyName.Equals("InvestigationName"))
					{
						if (InvestigationName == null)
							InvestigationName = new CommonMstData();
					}
				}
			}
		}
		#endregion
	}

	/// <summary>
	/// Header of an investigation result entry, with some per-line fields alongside the header
	/// fields. As in the body class, PropertyChanged starts null, so notifications and the null
	/// replacement happen only once a handler is attached.
	/// </summary>
	public class HSPInvestigationsResultHeaderData : HospitalManagementModel.HSPPatientBasicInfoData, INotifyPropertyChanged
	{
		#region Instance Variables 

		public event PropertyChangedEventHandler PropertyChanged;
		/// <summary>
		/// Auto-properties such as this and the voucher fields below raise no change notification.
		/// </summary>
		public string PartyEmail { get; set; }
		/// <summary>
		/// Header
		/// </summary>
		DateTime date = DateTime.Now;
		CommonMstData branch = new CommonMstData();

		string refBillNo = string.Empty;
		DateTime refBillDate = DateTime.Now;
		string remarks = string.Empty;

		public string VoucherSeries { get; set; }
		public int VoucherNo { get; set; }
		public string VoucherSeriesNo { get; set; }
		string lastVNo = string.Empty;

		int import = 0;
		string transactedUser = string.Empty;
		int manualVoucher = 0;

		CommonMstData referenceDoctor = new CommonMstData();
		CommonMstData doctor = new CommonMstData();
		int gp = 0;
		int par = 0;
		/// <summary>
		/// Body
		/// </summary>
		CommonMstData investigationName = new CommonMstData();
		string internalName = string.Empty;
		string investigationGroupName = string.Empty;
		string result = string.Empty;
		string range = string.Empty;
		string lineInfo = string.Empty;
		string narration1 = string.Empty;

		#endregion

		#region Method
		/// <summary>
		/// Raises the event and then swaps a null Branch, Doctor or ReferenceDoctor for an empty
		/// CommonMstData. The swap re-enters once with a non-null value.
		/// </summary>
		void FirePropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
			{
				if (!(String.IsNullOrEmpty(propertyName)))
				{
					PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

					if (propertyName == "Branch")
					{
						if (Branch == null)
							Branch = new CommonMstData();
					}
					else if (propertyName == "Doctor")
					{
						if (Doctor == null)
							Doctor = new CommonMstData();
					}
					else if (propertyName == "ReferenceDoctor")
					{
						if (ReferenceDoctor == null)
							ReferenceDoctor = new CommonMstData();
					}

				}
			}
		}



		public DateTime Date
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
		public CommonMstData Branch
		{
			get
			{
				return branch;
			}
			set
			{
				branch = value;
				FirePropertyChanged("Branch");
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
				FirePropertyChanged("RefBillNo");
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
				refBillDate = value;
				FirePropertyChanged("RefBillDate");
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

		public string LastVNo
		{
			get
			{
				return lastVNo;
			}
			set
			{
				lastVNo = value;
				FirePropertyChanged("LastVNo");
			}
		}

		public int Import
		{
			get
			{
				return import;
			}
			set
			{
				import = value;
				FirePropertyChanged("Import");
			}
		}
		public string TransactedUser
		{
			get
			{
				return transactedUser;
			}
			set
			{
				transactedUser = value;
				FirePropertyChanged("TransactedUser");
			}
		}
		public int ManualVoucher
		{
			get
			{
				return manualVoucher;
			}
			set
			{
				manualVoucher = value;
				FirePropertyChanged("ManualVoucher");
			}
		}

		public CommonMstData ReferenceDoctor
		{
			get
			{
				return referenceDoctor;
			}
			set
			{
				referenceDoctor = value;
				FirePropertyChanged("ReferenceDoctor");
			}
		}
		public CommonMstData Doctor
		{
			get
			{
				return doctor;
			}
			set
			{
				doctor = value;
				FirePropertyChanged("Doctor");
			}
		}
		public int GP
		{
			get
			{
				return gp;
			}
			set
			{
				gp = value;
				FirePropertyChanged("GP");
			}
		}
		public int PAR
		{
			get
			{
				return par;
			}
			set
			{
				par = value;
				FirePropertyChanged("PAR");
			}
		}


		/// <summary>
		/// Unlike the body class, a null here is kept, because FirePropertyChanged has no branch
		/// for this name.
		/// </summary>
		public CommonMstData InvestigationName
		{
			get
			{
				return investigationName;
			}
			set
			{
				investigationName = value;
				FirePropertyChanged("InvestigationName");
			}
		}
		public string InvestigationGroupName
		{
			get
			{
				return investigationGroupName;
			}
			set
			{
				investigationGroupName = value;
				FirePropertyChanged("InvestigationGroupName");
			}
		}
		public string InternalName
		{
			get
			{
				return internalName;
			}
			set
			{
				internalName = value;
				FirePropertyChanged("InternalName");
			}
		}
		public string Result
		{
			get
			{
				return result;
			}
			set
			{
				result = value;
				FirePropertyChanged("Result");
			}
		}
		public string Range
		{
			get
			{
				return range;
			}
			set
			{
				range = value;
				FirePropertyChanged("Range");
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
		public string Narration1
		{
			get
			{
				return narration1;
			}
			set
			{
				narration1 = value;
				FirePropertyChanged("Narration1");
			}
		}

		#endregion
	}

}
