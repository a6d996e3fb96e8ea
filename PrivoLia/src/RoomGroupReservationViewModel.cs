/*
 * Backs a group room reservation screen: a header holding guest, branch and pricing choices, a
 * grid of room-type rows, and one footer row of totals. The constructor creates the header, one
 * blank body row and the footer, each given a reference back to this model, and then loads the
 * lookup lists the screen's combo boxes bind to. Row edits go through AssignRoomRatesByRoomType,
 * the two tax-rate lookups and UpdateFooterData. GetAvailNoofRoomsCount checks stored stays
 * against the header's reservation date and days. On save, the builder methods turn the header and
 * each row into XML fragments keyed by _roomtransId, and the Clear methods reset the screen for
 * the next entry.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Documents;
using System.Xml.Linq;

namespace PrivoLia {
	public class RoomGroupReservationViewModel {

		public RoomGroupReservationHeaderData _headerData;
		public ObservableCollection<RoomGroupReservationBodyData> _bodyDataSource;
		/// <summary>
		/// _footerData is the single entry added to _footerDataSource in the constructor, so the
		/// totals written by UpdateFooterData appear as a one-row footer.
		/// </summary>
		public HotelManagementModel.RoomGroupReservationFooterData _footerData;
		public ObservableCollection<HotelManagementModel.RoomGroupReservationFooterData> _footerDataSource;
		/// <summary>
		/// Rebuilt by GetAvailNoofRoomsCount for each row that has a room type; after the call it
		/// holds the rooms judged free in the check for the last such row.
		/// </summary>
		public List<CommonMstData> roomsList;
		public List<PartyMstData> BranchList;
		public List<CommonMstData> ExecutiveList;
		public List<CommonMstData> AgentList;
		public List<CommonMstData> GenderList;
		public List<CommonMstData> _roomsList;
		public List<CommonMstData> _roomTypeList;
		public List<CommonMstData> AllRoomsList;
		public List<CommonMstData> RoomTypesList;
		public List<HotelRoomTypesMstData> RoomTypeList;
		public List<CommonMstData> PurposeList;
		public List<CommonMstData> IdProofList;
		public List<CommonMstData> PriceLists;
		public List<CommonMstData> OccupancyTypeList = new List<CommonMstData>();
		public List<CommonMstData> RoomPlanningList = new List<CommonMstData>();
		public List<CommonMstData> TaxClassList;
		public List<CommonMstData> CashAccountList;
		public List<CommonMstData> CardAccountList;
		public List<RoomGroupReservationBodyData> _groupCheckinList;
		public List<RoomGroupReservationBodyData> _selectedroomsList;
		public List<RoomGroupReservationBodyData> beforeEditingList;
		public ObservableCollection<RoomCheckInCustomerDetailsData> _customerDetailsDataSource;
		public int _menuItemId;
		/// <summary>
		/// Group transaction id from the constructor; DeleteTransIdXEle pairs it with each row's
		/// RoomTransId, and the header element writes it as BEDAccountId.
		/// </summary>
		public long _transId;
		/// <summary>
		/// TransId written into every header, row, customer, collection, ledger and status element;
		/// it is not assigned anywhere in this class.
		/// </summary>
		public long _roomtransId;
		private string _vs;
		private long _userId;
		public List<PartyMstData> CompanyList = new List<PartyMstData>();
		public List<String> resvList = new List<String>();
		public int resvId;
		private ListHelper lh;
		private DataConnHelper dch;
		private TrailVersionHelper tvh;
		public List<PartyMstData> IncomeAccountList = new List<PartyMstData>();
		public List<PartyMstData> CustomerAccountList = new List<PartyMstData>();
		public RoomGroupReservationViewModel(int menuItemId, long transId, string vs, long userId) {
			_menuItemId = menuItemId;
			_transId = transId;
			_vs = vs;
			_userId = userId;
			_headerData = new RoomGroupReservationHeaderData(this);
			_bodyDataSource = new ObservableCollection<RoomGroupReservationBodyData>();
			_footerData = new HotelManagementModel.RoomGroupReservationFooterData(this);
			_footerDataSource = new ObservableCollection<HotelManagementModel.RoomGroupReservationFooterData>();
			_customerDetailsDataSource = new ObservableCollection<RoomCheckInCustomerDetailsData>();
			_footerDataSource.Add(_footerData);
			// The grid starts with one empty row; ClearBodyValues restores the same state.
			_bodyDataSource.Add(new RoomGroupReservationBodyData(this));
			_groupCheckinList = new List<RoomGroupReservationBodyData>();
			_selectedroomsList = new List<RoomGroupReservationBodyData>();
			beforeEditingList = new List<RoomGroupReservationBodyData>();
			roomsList = new List<CommonMstData>();
			lh = new ListHelper();
			dch = new DataConnHelper();
			tvh = new TrailVersionHelper();
			// Must stay after lh is created, since every lookup list is fetched through it.
			AssignComboItemSource();
		}

		/// <summary>
		/// Fills the combo sources in three ways: lists read from master data by type id, top-50
		/// lists for the cash, bank, income, customer and company pickers, and lists that are set
		/// to new empty lists here. The three party lists are extended with AddRange rather than
		/// replaced, so running this a second time would add their entries again.
		/// </summary>
		private void AssignComboItemSource() {
			_roomsList = new List<CommonMstData>();
			BranchList = new List<PartyMstData>();
			ExecutiveList = lh.GetCommonMstDataList(MstTypeId.Executive);
			AgentList = lh.GetCommonMstDataList(MstTypeId.Agent);
			GenderList = lh.GetCommonMstDataList(MstTypeId.Sex);
			AllRoomsList = new List<CommonMstData>();
			PurposeList = lh.GetCommonMstDataList(MstTypeId.Purpose);
			IdProofList = lh.GetCommonMstDataList(MstTypeId.IDProofType);
			PriceLists = lh.GetCommonMstDataList(MstTypeId.PriceList);
			TaxClassList = lh.GetCommonMstDataList(MstTypeId.TaxClass);
			RoomTypeList = new List<HotelRoomTypesMstData>();
			CashAccountList = lh.GetTop50MastersFromDataBase(MstTypeId.CashAccounts, MasterType.HeadBased);
			CardAccountList = lh.GetTop50MastersFromDataBase(MstTypeId.BankAccounts, MasterType.HeadBased);
			RoomTypesList = lh.GetCommonMstDataList(MstTypeId.RoomTypesForReservation);
			RoomTypesList = lh.GetCommonMstDataList(MstTypeId.HotelRoomTypes);
			OccupancyTypeList = lh.GetCommonMstDataList(MstTypeId.OccupancyTypes);
			RoomPlanningList = lh.GetCommonMstDataList(MstTypeId.RoomPlanning);
			IncomeAccountList.AddRange(lh.GetTop50PartyMstDataList(new MstTypeGroup().IncomesAccountsGroup));
			CustomerAccountList.AddRange(lh.GetTop50PartyMstDataList(new MstTypeGroup().PartiesGroupWithCashBankODAccounts));
			CompanyList.AddRange(lh.GetTop50PartyMstDataList(new MstTypeGroup().PartiesGroup));
		}

		/// <summary>
		/// Recomputes each footer total as a plain sum of the same column over all body rows,
		/// including a blank row whose values are zero; with no rows every total is 0.
		/// </summary>
		public void UpdateFooterData() {
			_footerData.RoomRentPerDay = _bodyDataSource.Sum(x => x.RoomRentPerDay);
			_footerData.RoomRent = _bodyDataSource.Sum(x => x.RoomRent);
			_footerData.DiscPerDay = _bodyDataSource.Sum(x => x.DiscPerDay);
			_footerData.Disc = _bodyDataSource.Sum(x => x.Disc);
			_footerData.ST = _bodyDataSource.Sum(x => x.ST);
			_footerData.STPerDay = _bodyDataSource.Sum(x => x.STPerDay);
			_footerData.LuxuryTaxPerDay = _bodyDataSource.Sum(x => x.LuxuryTaxPerDay);
			_footerData.LuxuryTax = _bodyDataSource.Sum(x => x.LuxuryTax);
			_footerData.GuestCharge = _bodyDataSource.Sum(x => x.GuestCharge);
			_footerData.GuestChargePerDay = _bodyDataSource.Sum(x => x.GuestChargePerDay);
			_footerData.FinalDisc = _bodyDataSource.Sum(x => x.FinalDisc);
			_footerData.FinalDiscPerDay = _bodyDataSource.Sum(x => x.FinalDiscPerDay);
			_footerData.AmountBeforeTaxes = _bodyDataSource.Sum(x => x.AmountBeforeTaxes);
			_footerData.AmountBeforeTaxesPerDay = _bodyDataSource.Sum(x => x.AmountBeforeTaxesPerDay);
			_footerData.TotalAmountPerDay = _bodyDataSource.Sum(x => x.TotalAmountPerDay);
			_footerData.TotalAmount = _bodyDataSource.Sum(x => x.TotalAmount);
			_footerData.Cash = _bodyDataSource.Sum(x => x.Cash);
			_footerData.Card = _bodyDataSource.Sum(x => x.Card);
			_footerData.EPCharges = _bodyDataSource.Sum(x => x.EPCharges);
			_footerData.EBCharges = _bodyDataSource.Sum(x => x.EBCharges);
			_footerData.ComplimentaryAmount = _bodyDataSource.Sum(x => x.ComplimentaryAmount);
		}

		/// <summary>
		/// Appends a fresh row that only receives a back-reference to this model; no header values
		/// are copied in this method, so any defaults come from the row's own constructor.
		/// </summary>
		public void AddNewRowToTheDataGridWithHeaderMstValues() {
			RoomGroupReservationBodyData bodyData1 = new RoomGroupReservationBodyData(this);
			_bodyDataSource.Add(bodyData1);
		}

		/// <summary>
		/// Maps header values onto a generic voucher header. Most account and dimension ids are
		/// fixed at 0, while some slots carry other data: WarehouseId holds IsIGST as 1 or 0,
		/// OrderVNoId holds the Inclusive flag, LRNo and LRDate hold the check-out time and date,
		/// BEDAccountId holds _transId, and Broker holds first and last name joined by a space.
		/// Branch, Executive and PriceList must be selected, because their ids are read directly.
		/// </summary>
		public XElement GetHeaderDataXElement() {
			XElement mainXEle = new XElement("Header");
			XElement xEle = new XElement("HeaderData", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.RoomGroupReservationVoucher)), new XAttribute("TransId", _roomtransId), new XAttribute("Date", _headerData.Date.ToString("yyyy-MM-dd")), new XAttribute("DueDate", DateTime.Now), new XAttribute("BranchId", _headerData.Branch.BaseData.Id), new XAttribute("LocationId", 0), new XAttribute("AccountId", 0), new XAttribute("ContraAccountId", 0), new XAttribute("VATAccountId", 0), new XAttribute("RoundoffAccountId", 0), new XAttribute("VoucherTypeId", 0), new XAttribute("ExecutiveId", _headerData.Executive.Id), new XAttribute("DepartmentId", 0), new XAttribute("DivisionId", 0), new XAttribute("ProjectId", 0), new XAttribute("ProfitCentreId", 0), new XAttribute("CostCentreId", 0), new XAttribute("WarehouseId", Convert.ToInt32(_headerData.IsIGST)), new XAttribute("AreaId", 0), new XAttribute("BeatId", 0), new XAttribute("RouteId", 0), new XAttribute("TaxTypeId", 0), new XAttribute("PriceListId", _headerData.PriceList.Id), new XAttribute("AgentId", 0), new XAttribute("TransporterId", 0), new XAttribute("OrderVNoId", Convert.ToInt32(_headerData.Inclusive)), new XAttribute("MRVNoId", 0), new XAttribute("RefBillNo", string.Empty), new XAttribute("RefBillDate", DateTime.Now), new XAttribute("LRNo", _headerData.CheckOutTime), new XAttribute("LRDate", _headerData.CheckOutDateAsyyyyMMdd), new XAttribute("Remarks", _headerData.Remarks), new XAttribute("CSTAccountId", 0), new XAttribute("TaxClassId", 0), new XAttribute("ServiceTaxAccountId", 0), new XAttribute("BEDAccountId", _transId), new XAttribute("EdCessAccountId", 0), new XAttribute("SHEdCessAccountId", 0), new XAttribute("Broker", _headerData.Name + " " + _headerData.LastName), new XAttribute("Waybill", string.Empty), new XAttribute("Vehicle", string.Empty), new XAttribute("Driver", string.Empty), new XAttribute("CurrencyId", 0), new XAttribute("ExchangeRateTypeId", 0), new XAttribute("ExchangeRate", 1), new XAttribute("BinId", 0), new XAttribute("BRSStatus", string.Empty), new XAttribute("BRSClearDate", LoginUserSession._defaultDate));
			mainXEle.Add(xEle);
			return mainXEle;
		}

		/// <summary>
		/// Builds one reservation record for a single body row, taking guest and stay fields from
		/// the header and amounts from the row. RoomId is 0 because rows name a room type rather
		/// than a room, and RNo is always 1. SingleOccupancy is a header string parsed to an int,
		/// so "2" writes 2 and a blank or non-numeric value such as "two" writes 0. Every selection
		/// read here (Branch, Executive, PriceList, Agent, Gender, Company, Purpose, IdProof,
		/// IncomeAccount and the row's RoomType) must be set.
		/// </summary>
		public XElement GetRoomReservationDataXElementForDB(RoomGroupReservationBodyData data) {
			XElement mainXEle = new XElement("RoomReservation");
			int SingleOccupancy = 0;
			bool result = Int32.TryParse(_headerData.SingleOccupancy, out SingleOccupancy);
			XElement xEle = new XElement("RoomReservationData", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.RoomGroupReservationVoucher)), new XAttribute("TransId", _roomtransId), new XAttribute("Date", _headerData.DateAsString), new XAttribute("BranchId", _headerData.Branch.BaseData.Id), new XAttribute("ExecutiveId", _headerData.Executive.Id), new XAttribute("PriceListId", _headerData.PriceList.Id), new XAttribute("AgentId", _headerData.Agent.Id), new XAttribute("Name", _headerData.Name), new XAttribute("LastName", _headerData.LastName), new XAttribute("Age", _headerData.Age), new XAttribute("GenderId", _headerData.Gender.Id), new XAttribute("CompanyId", _headerData.Company.BaseData.Id), new XAttribute("Address1", _headerData.Address1), new XAttribute("Address2", _headerData.Address2), new XAttribute("City", _headerData.City), new XAttribute("Pin", _headerData.Pin), new XAttribute("Phone", _headerData.Phone), new XAttribute("Mobile", _headerData.Mobile), new XAttribute("Email", _headerData.Email), new XAttribute("ComingFrom", _headerData.ComingFrom), new XAttribute("PurposeId", _headerData.Purpose.Id), new XAttribute("IdProofId", _headerData.IdProof.Id), new XAttribute("IdProofPath", _headerData.ImagePath), new XAttribute("Gents", _headerData.Gents), new XAttribute("Ladies", _headerData.Ladies), new XAttribute("Children", _headerData.Children), new XAttribute("TotalNumbers", _headerData.TotalNumbers), new XAttribute("CheckInDate", _headerData.ReservationDate.ToString("yyyy-MM-dd")), new XAttribute("CheckInTime", _headerData.ReservationTime), new XAttribute("Days", _headerData.Days), new XAttribute("RoomId", 0), new XAttribute("RoomTypeId", data.RoomType.BaseData.Id), new XAttribute("SingleOccupancy", SingleOccupancy), new XAttribute("RoomRent", data.RoomRent), new XAttribute("DiscRate", data.DiscRate), new XAttribute("Disc", data.Disc), new XAttribute("GuestCharge", data.GuestCharge), new XAttribute("TotalAmount", data.TotalAmount), new XAttribute("AdvanceAccountId", _headerData.IncomeAccount.BaseData.Id), new XAttribute("AdvancePaid", data.AdvancePaid), new XAttribute("Balance", data.Balance), new XAttribute("ReservationNo", string.Empty), new XAttribute("Remarks", _headerData.Remarks), new XAttribute("TaxClassId", 0), new XAttribute("VATRate", 0.0m), new XAttribute("VAT", data.VAT), new XAttribute("STRate", data.STRate), new XAttribute("ST", data.ST), new XAttribute("EffectiveCheckInDate", _headerData.ReservationDate.ToString("yyyy-MM-dd")), new XAttribute("EffectiveCheckInTime", _headerData.ReservationTime), new XAttribute("RoomRentPerDay", data.RoomRentPerDay), new XAttribute("DiscPerDay", data.DiscPerDay), new XAttribute("VATPerDay", data.VATPerDay), new XAttribute("STPerDay", data.STPerDay), new XAttribute("GuestChargePerDay", data.GuestChargePerDay), new XAttribute("TotalAmountPerDay", data.TotalAmountPerDay), new XAttribute("LuxuryTaxRate", data.LuxuryTaxRate), new XAttribute("LuxuryTaxPerDay", data.LuxuryTaxPerDay), new XAttribute("LuxuryTax", data.LuxuryTax), new XAttribute("FinalDiscRate", data.FinalDiscRate), new XAttribute("FinalDisc", data.FinalDisc), new XAttribute("FinalDiscPerDay", data.FinalDiscPerDay), new XAttribute("RNo", 1), new XAttribute("EffectiveDays", _headerData.Days));
			mainXEle.Add(xEle);
			return mainXEle;
		}

		/// <summary>
		/// Same attribute list as GetRoomReservationDataXElementForDB, but under
		/// RoomCheckIn/RoomCheckInData and with RNo taken from the row instead of 1; a field added
		/// to one builder has to be added to the other for both outputs to match.
		/// </summary>
		public XElement GetRoomReservationDataXElementForUpdateDB(RoomGroupReservationBodyData data) {
			XElement mainXEle = new XElement("RoomCheckIn");
			int SingleOccupancy = 0;
			bool result = Int32.TryParse(_headerData.SingleOccupancy, out SingleOccupancy);
			XElement xEle = new XElement("RoomCheckInData", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.RoomGroupReservationVoucher)), new XAttribute("TransId", _roomtransId), new XAttribute("Date", _headerData.DateAsString), new XAttribute("BranchId", _headerData.Branch.BaseData.Id), new XAttribute("ExecutiveId", _headerData.Executive.Id), new XAttribute("PriceListId", _headerData.PriceList.Id), new XAttribute("AgentId", _headerData.Agent.Id), new XAttribute("Name", _headerData.Name), new XAttribute("LastName", _headerData.LastName), new XAttribute("Age", _headerData.Age), new XAttribute("GenderId", _headerData.Gender.Id), new XAttribute("CompanyId", _headerData.Company.BaseData.Id), new XAttribute("Address1", _headerData.Address1), new XAttribute("Address2", _headerData.Address2), new XAttribute("City", _headerData.City), new XAttribute("Pin", _headerData.Pin), new XAttribute("Phone", _headerData.Phone), new XAttribute("Mobile", _headerData.Mobile), new XAttribute("Email", _headerData.Email), new XAttribute("ComingFrom", _headerData.ComingFrom), new XAttribute("PurposeId", _headerData.Purpose.Id), new XAttribute("IdProofId", _headerData.IdProof.Id), new XAttribute("IdProofPath", _headerData.ImagePath), new XAttribute("Gents", _headerData.Gents), new XAttribute("Ladies", _headerData.Ladies), new XAttribute("Children", _headerData.Children), new XAttribute("TotalNumbers", _headerData.TotalNumbers), new XAttribute("CheckInDate", _headerData.ReservationDate.ToString("yyyy-MM-dd")), new XAttribute("CheckInTime", _headerData.ReservationTime), new XAttribute("Days", _headerData.Days), new XAttribute("RoomId", 0), new XAttribute("RoomTypeId", data.RoomType.BaseData.Id), new XAttribute("SingleOccupancy", SingleOccupancy), new XAttribute("RoomRent", data.RoomRent), new XAttribute("DiscRate", data.DiscRate), new XAttribute("Disc", data.Disc), new XAttribute("GuestCharge", data.GuestCharge), new XAttribute("TotalAmount", data.TotalAmount), new XAttribute("AdvanceAccountId", _headerData.IncomeAccount.BaseData.Id), new XAttribute("AdvancePaid", data.AdvancePaid), new XAttribute("Balance", data.Balance), new XAttribute("ReservationNo", string.Empty), new XAttribute("Remarks", _headerData.Remarks), new XAttribute("TaxClassId", 0), new XAttribute("VATRate", 0.0m), new XAttribute("VAT", data.VAT), new XAttribute("STRate", data.STRate), new XAttribute("ST", data.ST), new XAttribute("EffectiveCheckInDate", _headerData.ReservationDate.ToString("yyyy-MM-dd")), new XAttribute("EffectiveCheckInTime", _headerData.ReservationTime), new XAttribute("RoomRentPerDay", data.RoomRentPerDay), new XAttribute("DiscPerDay", data.DiscPerDay), new XAttribute("VATPerDay", data.VATPerDay), new XAttribute("STPerDay", data.STPerDay), new XAttribute("GuestChargePerDay", data.GuestChargePerDay), new XAttribute("TotalAmountPerDay", data.TotalAmountPerDay), new XAttribute("LuxuryTaxRate", data.LuxuryTaxRate), new XAttribute("LuxuryTaxPerDay", data.LuxuryTaxPerDay), new XAttribute("LuxuryTax", data.LuxuryTax), new XAttribute("FinalDiscRate", data.FinalDiscRate), new XAttribute("FinalDisc", data.FinalDisc), new XAttribute("FinalDiscPerDay", data.FinalDiscPerDay), new XAttribute("RNo", data.RNo), new XAttribute("EffectiveDays", _headerData.Days));
			mainXEle.Add(xEle);
			return mainXEle;
		}

		/// <summary>
		/// Lists a GCITransId/RCITransId pair for each body row except the last, pairing the group
		/// id _transId with the row's RoomTransId. For example, three rows yield two TransIdData
		/// entries, and a single row yields an empty TransId element.
		/// </summary>
		public XElement DeleteTransIdXEle() {
			XElement mainXEle = new XElement("TransId");
			int cnt = 0;
			foreach (var item in _bodyDataSource) {
				cnt++;
				if (cnt < _bodyDataSource.Count) {
					XElement xEle = new XElement("TransIdData", new XAttribute("GCITransId", _transId), new XAttribute("RCITransId", item.RoomTransId));
					mainXEle.Add(xEle);
				}
			}
			return mainXEle;
		}

		/// <summary>
		/// Writes the header guest as one CustomerInfoData entry with RNo 0, while
		/// GetCustomerDetailsDataXElementForDB numbers the extra guests from 1.
		/// </summary>
		public XElement GetCustomerInfoDataXElementForDB() {
			XElement mainXEle = new XElement("CustomerInfo");
			XElement xEle = new XElement("CustomerInfoData", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.RoomGroupReservationVoucher)), new XAttribute("TransId", _roomtransId), new XAttribute("RNo", 0), new XAttribute("Name", _headerData.Name), new XAttribute("LastName", _headerData.LastName), new XAttribute("Age", _headerData.Age), new XAttribute("GenderId", _headerData.Gender.Id), new XAttribute("CompanyId", _headerData.Company.BaseData.Id), new XAttribute("Address1", _headerData.Address1), new XAttribute("Address2", _headerData.Address2), new XAttribute("City", _headerData.City), new XAttribute("Pin", _headerData.Pin), new XAttribute("Phone", _headerData.Phone), new XAttribute("Mobile", _headerData.Mobile), new XAttribute("Email", _headerData.Email), new XAttribute("ComingFrom", _headerData.ComingFrom), new XAttribute("PurposeId", _headerData.Purpose.Id), new XAttribute("IdProofId", _headerData.IdProof.Id), new XAttribute("IdProofPath", _headerData.ImagePath));
			mainXEle.Add(xEle);
			return mainXEle;
		}

		/// <summary>
		/// Emits one entry per extra guest row, numbered by position from 1, so three rows get RNo
		/// 1, 2 and 3. CompanyId is always 0, and an empty source gives an empty CustomerInfo
		/// element. Each row needs Gender, Purpose and IdProof selected, because their ids are read
		/// directly.
		/// </summary>
		public XElement GetCustomerDetailsDataXElementForDB() {
			XElement mainXEle = new XElement("CustomerInfo");
			int cnt = 0;
			foreach (var item in _customerDetailsDataSource) {
				cnt++;
				XElement xEle = new XElement("CustomerInfoData", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.RoomGroupReservationVoucher)), new XAttribute("TransId", _roomtransId), new XAttribute("RNo", cnt), new XAttribute("Name", item.Name), new XAttribute("LastName", item.LastName), new XAttribute("Age", item.Age), new XAttribute("GenderId", item.Gender.Id), new XAttribute("CompanyId", 0), new XAttribute("Address1", item.Address1), new XAttribute("Address2", item.Address2), new XAttribute("City", item.City), new XAttribute("Pin", item.Pin), new XAttribute("Phone", item.Phone), new XAttribute("Mobile", item.Mobile), new XAttribute("Email", item.Email), new XAttribute("ComingFrom", item.ComingFrom), new XAttribute("PurposeId", item.Purpose.Id), new XAttribute("IdProofId", item.IdProof.Id), new XAttribute("IdProofPath", item.ImagePath));
				mainXEle.Add(xEle);
			}
			return mainXEle;
		}

		/// <summary>
		/// Hands the row's occupancy type, room plan, extra persons and beds with their charges,
		/// the complimentary amount, and the header card number and pick-up details to the shared
		/// VoucherDataHelper builder. The arguments are positional, so that helper's parameter list
		/// fixes which slot each value lands in.
		/// </summary>
		public XElement GetExtraPersonsAndBedsDataXElementForDB(RoomGroupReservationBodyData data) {
			XElement mainXEle = new XElement("AutoFinanceReceiptsInstallments");
			XElement xEle = new VoucherDataHelper().GetAutoFinanceReceiptsInstallmentsDataXElement(Convert.ToInt32(MenuItemId.RoomGroupReservationVoucher), _roomtransId, 0, string.Empty, data.OccupancyType.Id, data.RoomPlanning.Id, 0, string.Empty, data.ExtraPersons, data.EPCharges, data.ExtraBeds, data.EBCharges, 0L, data.ComplimentaryAmount, 0.0m, _headerData.CardNo, DateTime.Now, _headerData.PickUpDetails, 0L, 0.0m, string.Empty);
			mainXEle.Add(xEle);
			return mainXEle;
		}

		/// <summary>
		/// Collection record for one row: Cash and Card come from the row, VATAccountId carries the
		/// header company id, AfterRoundoff carries the row's extra persons count, BillDiscount its
		/// discount and BillValue its advance paid. CashAccount and CardAccount must both be
		/// selected, even when the matching amount is zero.
		/// </summary>
		public XElement GetCollectionDataXElement(RoomGroupReservationBodyData data) {
			XElement mainXEle = new XElement("Collection");
			XElement xEle = new XElement("CollectionData", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.RoomGroupReservationVoucher)), new XAttribute("TransId", _roomtransId), new XAttribute("CashAccountId", _headerData.CashAccount.Id), new XAttribute("CardAccountId", _headerData.CardAccount.Id), new XAttribute("VATAccountId", _headerData.Company.BaseData.Id), new XAttribute("RoundoffAccountId", 0), new XAttribute("Cash", data.Cash), new XAttribute("Card", data.Card), new XAttribute("Roundoff", 0.0), new XAttribute("AfterRoundoff", data.ExtraPersons), new XAttribute("BillDiscount", data.Disc), new XAttribute("BillValue", data.AdvancePaid), new XAttribute("Refund", 0), new XAttribute("BillNo", string.Empty), new XAttribute("InstrumentNo", string.Empty), new XAttribute("InstrumentDetails", string.Empty), new XAttribute("Customer", _headerData.Name), new XAttribute("MobileNo", _headerData.Mobile), new XAttribute("Email", string.Empty), new XAttribute("DOB", string.Empty), new XAttribute("CreditVoucherAmount", 0.0m), new XAttribute("ExchangeAmount", 0.0m), new XAttribute("RedimValue", 0.0m), new XAttribute("LoyalityAccId", 0), new XAttribute("CouponAccId", 0), new XAttribute("CouponsAmount", 0.0m));
			mainXEle.Add(xEle);
			return mainXEle;
		}

		/// <summary>
		/// Identical to GetCollectionDataXElement except that Cash and Card are written as 0, so
		/// the row's advance still appears as BillValue with no cash or card split.
		/// </summary>
		public XElement GetCollectionDataXElement1(RoomGroupReservationBodyData data) {
			XElement mainXEle = new XElement("Collection");
			XElement xEle = new XElement("CollectionData", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.RoomGroupReservationVoucher)), new XAttribute("TransId", _roomtransId), new XAttribute("CashAccountId", _headerData.CashAccount.Id), new XAttribute("CardAccountId", _headerData.CardAccount.Id), new XAttribute("VATAccountId", _headerData.Company.BaseData.Id), new XAttribute("RoundoffAccountId", 0), new XAttribute("Cash", 0.0m), new XAttribute("Card", 0.0m), new XAttribute("Roundoff", 0.0), new XAttribute("AfterRoundoff", data.ExtraPersons), new XAttribute("BillDiscount", data.Disc), new XAttribute("BillValue", data.AdvancePaid), new XAttribute("Refund", 0), new XAttribute("BillNo", string.Empty), new XAttribute("InstrumentNo", string.Empty), new XAttribute("InstrumentDetails", string.Empty), new XAttribute("Customer", _headerData.Name), new XAttribute("MobileNo", _headerData.Mobile), new XAttribute("Email", string.Empty), new XAttribute("DOB", string.Empty), new XAttribute("CreditVoucherAmount", 0.0m), new XAttribute("ExchangeAmount", 0.0m), new XAttribute("RedimValue", 0.0m), new XAttribute("LoyalityAccId", 0), new XAttribute("CouponAccId", 0), new XAttribute("CouponsAmount", 0.0m));
			mainXEle.Add(xEle);
			return mainXEle;
		}

		/// <summary>
		/// Adds one ledger entry for the header cash amount and one for the card amount, each only
		/// when nonzero. Both entries go against the header company under row number 1, with 0 in
		/// the first amount slot and the amount in the second. If both amounts are zero, the Ledger
		/// element is returned empty.
		/// </summary>
		public XElement GetLedgerDataXElementRowWiseForCredit() {
			XElement mainXEle = new XElement("Ledger");
			if (_headerData.Cash != 0) {
				new VoucherDataHelper().AddLedgerDataXElement(mainXEle, Convert.ToInt32(MenuItemId.RoomGroupReservationVoucher), _roomtransId, 1, _headerData.DateAsString, _headerData.Branch.BaseData.Id, _headerData.Company.BaseData.Id, _headerData.CashAccount.Id, 0.0m, _headerData.Cash, string.Empty, 0, 0.0m, 0.0m);
			}
			if (_headerData.Card != 0) {
				new VoucherDataHelper().AddLedgerDataXElement(mainXEle, Convert.ToInt32(MenuItemId.RoomGroupReservationVoucher), _roomtransId, 1, _headerData.DateAsString, _headerData.Branch.BaseData.Id, _headerData.Company.BaseData.Id, _headerData.CardAccount.Id, 0.0m, _headerData.Card, string.Empty, 0, 0.0m, 0.0m);
			}
			return mainXEle;
		}

		/// <summary>
		/// Row tax record with all luxury tax values written as 0, whatever the row's own luxury
		/// tax fields hold. Only FinalDisc and FinalDiscRate come from the row; FinalDiscPerDay is
		/// 0 and RNo is fixed at 1.
		/// </summary>
		public XElement GetRoomOtherTaxesXElementRowWise(RoomGroupReservationBodyData data) {
			XElement mainXEle = new XElement("RoomTaxes");
			XElement xEle = new XElement("RoomTaxesData", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.RoomGroupReservationVoucher)), new XAttribute("TransId", _roomtransId), new XAttribute("RNo", 1), new XAttribute("RoomId", 0), new XAttribute("LuxuryTaxRate", 0.0m), new XAttribute("LuxuryTax", 0.0m), new XAttribute("LuxuryTaxPerDay", 0.0m), new XAttribute("FinalDiscPerDay", 0.0m), new XAttribute("FinalDisc", data.FinalDisc), new XAttribute("FinalDiscRate", data.FinalDiscRate));
			mainXEle.Add(xEle);
			return mainXEle;
		}

		/// <summary>
		/// Status record for a row's room type with RoomId 0. Date and ReservationDate are
		/// date-only strings, CheckInDate is the current local time when the element is built, and
		/// ExtendedDays starts at 0.
		/// </summary>
		public XElement GetRoomStatusDataXElementForDB(RoomGroupReservationBodyData data) {
			XElement mainXEle = new XElement("StatusHeader");
			XElement xEle = new XElement("StatusHeaderData", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.RoomGroupReservationVoucher)), new XAttribute("TransId", _roomtransId), new XAttribute("Date", _headerData.Date.ToString("yyyy-MM-dd")), new XAttribute("Name", _headerData.Name), new XAttribute("RoomId", 0), new XAttribute("RoomTypeId", data.RoomType.BaseData.Id), new XAttribute("Status", _headerData.Status), new XAttribute("ReservationDate", _headerData.ReservationDate.ToString("yyyy-MM-dd")), new XAttribute("CheckInTime", _headerData.ReservationTime), new XAttribute("CheckInDate", DateTime.Now), new XAttribute("Days", _headerData.Days), new XAttribute("ExtendedDays", 0));
			mainXEle.Add(xEle);
			return mainXEle;
		}

		/// <summary>
		/// Resets the header for a new entry: the date, reservation date and time come from the
		/// server, text fields become empty, guest counts become 0, IsIGST returns to its
		/// configured default and the extra guest rows are cleared. Selections such as branch,
		/// executive, price list and accounts keep their current values.
		/// </summary>
		public void ClearHeaderValues() {
			var date = lh.GetServerDate();
			_headerData.Date = date;
			_headerData.ReservationDate = date;
			_headerData.ReservationTime = lh.GetServerTime();
			_headerData.Name = string.Empty;
			_headerData.LastName = string.Empty;
			_headerData.ResvNo = string.Empty;
			_headerData.Address1 = string.Empty;
			_headerData.Address2 = string.Empty;
			_headerData.City = string.Empty;
			_headerData.Email = string.Empty;
			_headerData.Pin = string.Empty;
			_headerData.Phone = string.Empty;
			_headerData.Mobile = string.Empty;
			_headerData.ComingFrom = string.Empty;
			_headerData.Remarks = string.Empty;
			_headerData.Gents = 0;
			_headerData.Ladies = 0;
			_headerData.Children = 0;
			_headerData.TotalNumbers = 0;
			_headerData.IsIGST = _headerData.IsIGSTForConfiguration;
			_customerDetailsDataSource.Clear();
		}

		/// <summary>
		/// Clears the grid but leaves one blank row, the same starting state the constructor sets
		/// up; footer totals are not recomputed here.
		/// </summary>
		public void ClearBodyValues() {
			_bodyDataSource.Clear();
			_bodyDataSource.Add(new RoomGroupReservationBodyData(this));
		}

		/// <summary>
		/// Counts chargeable days between a reservation and a check-out from the date difference
		/// plus a time comparison. If either time is blank the result is 0. Times go through
		/// GetTimeinMins, so "14:30" counts as 870 minutes.
		/// </summary>
		public int GetDaysByDateDiffAndTimeDiffForBody(DateTime checkOutDate, DateTime reservDate, string checkOutingTime, string reservTime) {
			int days = 0;
			if (!string.IsNullOrEmpty(reservTime) && !string.IsNullOrEmpty(checkOutingTime)) {
				// Whole-day difference between the two dates, with the times ignored.
				double dtdt_minVal1dt = (checkOutDate.Date - reservDate.Date).Days;
				int dtdt_minVal1 = Convert.ToInt32(dtdt_minVal1dt);
				int tm1 = GetTimeinMins(reservTime);
				int tm2 = GetTimeinMins(checkOutingTime);
				// Same day: a check-out later than the reservation time counts one day, so 10:00
				// to 12:00 gives 0 + 1 = 1; an equal or earlier check-out time gives 0.
				if (checkOutDate.Date == reservDate.Date) {
					if (tm1 < tm2) {
						days = dtdt_minVal1 + 1;
					} else if (tm1 == tm2) {
						days = dtdt_minVal1;
					} else if (tm1 > tm2) {
						days = dtdt_minVal1;
					}
				} else if (checkOutDate.Date > reservDate.Date) {
					// A reservation time of 24:00 or later is read as minutes into the next day.
					// For "25:00", tm1 is 1500 and reduceVal is 60, so a 12:00 check-out (720)
					// keeps the plain date difference.
					if (tm1 >= 1440) {
						int reduceVal = tm1 - 1440;
						if (reduceVal < tm2) {
							days = dtdt_minVal1;
						} else if (reduceVal >= tm2) {
							// When the shifted time is not before check-out, one day is taken off
							// only for a difference above 1; with a difference of exactly 1, days
							// stays 0.
							if (dtdt_minVal1 > 1) days = dtdt_minVal1 - 1;
						}
					} else {
						// With normal times, a check-out time after the reservation time adds a
						// day. For example, 14:00 in and 16:00 out two dates later gives 3, while
						// 14:00 in and 11:00 out gives 2.
						if (tm1 < tm2) {
							days = dtdt_minVal1 + 1;
						} else if (tm1 >= tm2) {
							days = dtdt_minVal1;
						}
					}
				} else if (checkOutDate.Date < reservDate.Date) {
					// A check-out date before the reservation date gives 0.
					days = 0;
				}
			}
			return days;
		}

		/// <summary>
		/// Picks the room type's rate entry that matches the header price list and the row's
		/// occupancy type, taking the newest EffectiveFrom first, and copies its rate and discount
		/// rate into the row. Rent is Days × Rate when both are positive, so 3 days at 1500 gives
		/// 4500; otherwise rent equals the per-day rate. With no rates or no match, rent, per-day
		/// rent, discount rate and total are all reset to 0. The row's OccupancyType and the header
		/// PriceList must be set.
		/// </summary>
		public void AssignRoomRatesByRoomType(RoomGroupReservationBodyData _bodyData, HotelRoomTypesMstData roomType) {
			if (roomType.RatesDataSource != null && roomType.RatesDataSource.Count > 0) {
				var daysCount = roomType.RatesDataSource.Where(x => x.PriceList.Id.Equals(_headerData.PriceList.Id) && x.OccupancyTypes.Id.Equals(_bodyData.OccupancyType.Id))
					.OrderByDescending(x => x.EffectiveFrom).ToList();
				if (daysCount != null && daysCount.Count > 0) {
					var val = daysCount[0];
					_bodyData.RoomRentPerDay = val.Rate;
					if (_headerData.Days > 0) {
						if (val.Rate > 0) {
							_bodyData.RoomRent = _headerData.Days * val.Rate;
						} else {
							_bodyData.RoomRent = val.Rate;
						}
					} else {
						_bodyData.RoomRent = val.Rate;
					}
					_bodyData.DiscRate = val.DiscRate;
				} else {
					_bodyData.RoomRentPerDay = 0.0m;
					_bodyData.RoomRent = 0.0m;
					_bodyData.DiscRate = 0.0m;
					_bodyData.TotalAmount = 0.0m;
				}
			} else {
				_bodyData.RoomRentPerDay = 0.0m;
				_bodyData.RoomRent = 0.0m;
				_bodyData.DiscRate = 0.0m;
				_bodyData.TotalAmount = 0.0m;
			}
		}

		/// <summary>
		/// Sets the row's service tax rate and account from an XML list of tax slabs. Only
		/// ServiceTax elements with EffectiveFrom on or before the reservation date count. The
		/// chosen slab has the highest FromValue not above the per-day base, and among equal
		/// FromValues the latest EffectiveFrom wins. When IsIGST is set, the input is empty or
		/// nothing matches, the rate is 0 and the account is the header income account.
		/// </summary>
		public void GetServiceTaxRates(RoomGroupReservationBodyData data1, string serviceTaxesResult) {
			if (!string.IsNullOrEmpty(serviceTaxesResult) && !_headerData.IsIGST) {
				// Parse throws on malformed text. Each element must carry TaxType, EffectiveFrom,
				// FromValue, TaxRate and TaxAccountId, since their values are read without checks.
				var xEle = XElement.Parse(serviceTaxesResult);
				if (xEle != null && xEle.HasElements) {
					var serxEle = xEle.Elements().Where(x => x.Attribute("TaxType").Value.Equals("ServiceTax") && Convert.ToDateTime(x.Attribute("EffectiveFrom").Value) <= _headerData.ReservationDate.Date).ToList();
					if (serxEle != null && serxEle.Count > 0) {
						var fromValueEle = new List<XElement>();
						// The base is the per-day rent when DoNotConsiderDiscountForGST is set,
						// and rent minus the per-day discount otherwise. Example: with slabs at
						// FromValue 0 and 2500 and a per-day rent of 3000 with a 600 discount, the
						// net 2400 picks the 0 slab, while with the option set, 3000 picks the
						// 2500 slab.
						if (LoginUserOptions.DoNotConsiderDiscountForGST)
							fromValueEle = serxEle.Where(x => Convert.ToDecimal(x.Attribute("FromValue").Value) <= data1.RoomRentPerDay).OrderByDescending(x => Convert.ToDecimal(x.Attribute("FromValue").Value)).ToList();
						else
							fromValueEle = serxEle.Where(x => Convert.ToDecimal(x.Attribute("FromValue").Value) <= (data1.RoomRentPerDay - data1.DiscPerDay)).OrderByDescending(x => Convert.ToDecimal(x.Attribute("FromValue").Value)).ToList();
						if (fromValueEle != null && fromValueEle.Count > 0) {
							var effDateEle = serxEle.Where(x => Convert.ToDecimal(x.Attribute("FromValue").Value).Equals(Convert.ToDecimal(fromValueEle[0].Attribute("FromValue").Value))).OrderByDescending(x => Convert.ToDateTime(x.Attribute("EffectiveFrom").Value)).ToList();
							if (effDateEle != null && effDateEle.Count > 0) {
								if (Convert.ToDateTime(effDateEle[0].Attribute("EffectiveFrom").Value) <= _headerData.ReservationDate.Date) {
									data1.STRate = Convert.ToDecimal(effDateEle[0].Attribute("TaxRate").Value);
									// A TaxAccountId of 0 or less falls back to the header income
									// account.
									if (Convert.ToInt64(effDateEle[0].Attribute("TaxAccountId").Value) > 0) {
										data1.STAccountId = Convert.ToInt64(effDateEle[0].Attribute("TaxAccountId").Value);
									} else {
										data1.STAccountId = _headerData.IncomeAccount.BaseData.Id;
									}
								} else {
									data1.STRate = 0.0m;
									data1.STAccountId = _headerData.IncomeAccount.BaseData.Id;
								}
							} else {
								data1.STRate = 0.0m;
								data1.STAccountId = _headerData.IncomeAccount.BaseData.Id;
							}
						} else {
							data1.STRate = 0.0m;
							data1.STAccountId = _headerData.IncomeAccount.BaseData.Id;
						}
					} else {
						data1.STRate = 0.0m;
						data1.STAccountId = _headerData.IncomeAccount.BaseData.Id;
					}
				} else {
					data1.STRate = 0.0m;
					data1.STAccountId = _headerData.IncomeAccount.BaseData.Id;
				}
			} else {
				data1.STRate = 0.0m;
				data1.STAccountId = _headerData.IncomeAccount.BaseData.Id;
			}
		}

		/// <summary>
		/// Works like GetServiceTaxRates but for LuxuryTax elements, setting LuxuryTaxRate and
		/// luxuryTaxAccountId. It looks up a slab only when the reservation date is before the
		/// fixed cut-off date or IsIGST is set; in every other case the rate is 0 and the account
		/// is the header income account.
		/// </summary>
		public void GetLuxuryTaxRates(RoomGroupReservationBodyData data1, string luxuryTaxesResult) {
			if ((_headerData.ReservationDate < Convert.ToDateTime("01-07-2017")) || _headerData.IsIGST) { //1-july-2017 but new implementation, There is No luxury tax
				if (!string.IsNullOrEmpty(luxuryTaxesResult)) {
					var xEle = XElement.Parse(luxuryTaxesResult);
					if (xEle != null && xEle.HasElements) {
						var luxUxEle = xEle.Elements().Where(x => x.Attribute("TaxType").Value.Equals("LuxuryTax") && Convert.ToDateTime(x.Attribute("EffectiveFrom").Value) <= _headerData.ReservationDate.Date).ToList();
						if (luxUxEle != null && luxUxEle.Count > 0) {
							var fromValueEle = new List<XElement>();
							// The slab base is the reverse of the service tax lookup: gross
							// per-day rent when IsIGST is off, and rent net of the per-day
							// discount when it is on.
							if (!_headerData.IsIGST)
								fromValueEle = luxUxEle.Where(x => Convert.ToDecimal(x.Attribute("FromValue").Value) <= data1.RoomRentPerDay).OrderByDescending(x => Convert.ToDecimal(x.Attribute("FromValue").Value)).ToList();
							else
								fromValueEle = luxUxEle.Where(x => Convert.ToDecimal(x.Attribute("FromValue").Value) <= (data1.RoomRentPerDay - data1.DiscPerDay)).OrderByDescending(x => Convert.ToDecimal(x.Attribute("FromValue").Value)).ToList();
							if (fromValueEle != null && fromValueEle.Count > 0) {
								var effDateEle = luxUxEle.Where(x => Convert.ToDecimal(x.Attribute("FromValue").Value).Equals(Convert.ToDecimal(fromValueEle[0].Attribute("FromValue").Value))).OrderByDescending(x => Convert.ToDateTime(x.Attribute("EffectiveFrom").Value)).ToList();
								if (effDateEle != null && effDateEle.Count > 0) {
									if (Convert.ToDateTime(effDateEle[0].Attribute("EffectiveFrom").Value) <= _headerData.ReservationDate.Date) {
										data1.LuxuryTaxRate = Convert.ToDecimal(effDateEle[0].Attribute("TaxRate").Value);
										if (Convert.ToInt64(effDateEle[0].Attribute("TaxAccountId").Value) > 0) {
											data1.luxuryTaxAccountId = Convert.ToInt64(effDateEle[0].Attribute("TaxAccountId").Value);
										} else {
											data1.luxuryTaxAccountId = _headerData.IncomeAccount.BaseData.Id;
										}
									} else {
										data1.LuxuryTaxRate = 0.0m;
										data1.luxuryTaxAccountId = _headerData.IncomeAccount.BaseData.Id;
									}
								} else {
									data1.LuxuryTaxRate = 0.0m;
									data1.luxuryTaxAccountId = _headerData.IncomeAccount.BaseData.Id;
								}
							} else {
								data1.LuxuryTaxRate = 0.0m;
								data1.luxuryTaxAccountId = _headerData.IncomeAccount.BaseData.Id;
							}
						} else {
							data1.LuxuryTaxRate = 0.0m;
							data1.luxuryTaxAccountId = _headerData.IncomeAccount.BaseData.Id;
						}
					} else {
						data1.LuxuryTaxRate = 0.0m;
						data1.luxuryTaxAccountId = _headerData.IncomeAccount.BaseData.Id;
					}
				} else {
					data1.LuxuryTaxRate = 0.0m;
					data1.luxuryTaxAccountId = _headerData.IncomeAccount.BaseData.Id;
				}
			} else {
				data1.LuxuryTaxRate = 0.0m;
				data1.luxuryTaxAccountId = _headerData.IncomeAccount.BaseData.Id;
			}
		}

		/// <summary>
		/// For each row with a room type, works out how many rooms of that type are free for the
		/// header's reservation date, time and days, and stores the count in AvailNoofRooms; rows
		/// without a room type get 0. The full room list and the stay-view query are fetched again
		/// for every such row, and roomsList is rebuilt each time.
		/// </summary>
		public void GetAvailNoofRoomsCount() {
			foreach (var dgRowData in _bodyDataSource) {
				if (dgRowData.RoomType != null && dgRowData.RoomType.BaseData.Id > 0) {
					roomsList = new List<CommonMstData>();
					// Each stay-view element is read for RoomId, Status, ReservationDate,
					// CheckInDate, CheckInTime and Days; the Data element sent with the query is
					// empty.
					var rad = lh.GetAllRoomsDataListForRoomReservation();
					var xEle = new XElement("Data");
					String result = dch.GetResultFromDataBase(SPName.SP_F_GetStayView_HotelManagement.ToString(), xEle, TransType.RoomReservation.ToString());
					if (!String.IsNullOrEmpty(result)) {
						var maindatastearxEle = XElement.Parse(result);
						// A room with no stay-view entries counts as free and is added directly.
						foreach (var data in rad) {
							var datastearxEle = maindatastearxEle.Elements().Where(x => Convert.ToInt64(x.Attribute("RoomId").Value).Equals(data.Id)).ToList();
							if (datastearxEle != null && datastearxEle.Count > 0) {
								DateTime reservDate = Convert.ToDateTime(datastearxEle[0].Attribute("ReservationDate").Value).Date;
								int Days = Convert.ToInt32(datastearxEle[0].Attribute("Days").Value);
								DateTime checkInDate = Convert.ToDateTime(datastearxEle[0].Attribute("CheckInDate").Value).Date;
								string checkInTime = datastearxEle[0].Attribute("CheckInTime").Value;
								DateTime dtrsDate = _headerData.ReservationDate.Date;
								int reservtm1 = GetTimeinMins(checkInTime);
								int tmt2 = GetTimeinMins(_headerData.ReservationTime);
								// With exactly one entry the status decides: Maintenance keeps the
								// room in the list, while Booked and Reservation entries are
								// tested for overlap with the new stay.
								if (datastearxEle.Count == 1) {
									if (datastearxEle[0].Attribute("Status").Value.Equals("Maintenance")) {
										roomsList.Add(data);
									} else if (datastearxEle[0].Attribute("Status").Value.Equals("Booked")) {
										// A booking covers check-in date to check-in plus Days,
										// and the new stay must start on a different day outside
										// that span. If it starts earlier, it must end (start plus
										// header Days) before check-in: with check-in on day 10, a
										// stay from day 7 for 2 days ends on day 9 and the room is
										// added. If it starts later, it must start after the span,
										// as day 13 does for a 2-day booking from day 10.
										var bkdtr = checkInDate.AddDays(Days);
										if ((checkInDate > dtrsDate || dtrsDate > bkdtr) && checkInDate != dtrsDate) {
											if (dtrsDate < checkInDate) {
												if (dtrsDate.AddDays(_headerData.Days) < checkInDate || (dtrsDate.AddDays(_headerData.Days) < checkInDate && (tmt2 <= reservtm1))) {
													roomsList.Add(data);
												}
											} else if (dtrsDate > bkdtr || ((dtrsDate == bkdtr) && tmt2 >= reservtm1)) {
												roomsList.Add(data);
											}
										}
									} else if (datastearxEle[0].Attribute("Status").Value.Equals("Reservation")) {
										// Reservations use the same test with ReservationDate as
										// the start; a stay that starts after reservation date
										// plus Days, or ends before the reservation date, leaves
										// the room free.
										var rsrvdtr = reservDate.AddDays(Days);
										if ((reservDate > dtrsDate || dtrsDate > rsrvdtr) && reservDate != dtrsDate) {
											if (dtrsDate < reservDate) {
												if (dtrsDate.AddDays(_headerData.Days) < reservDate || (dtrsDate.AddDays(_headerData.Days) < reservDate && (tmt2 <= reservtm1))) {
													roomsList.Add(data);
												}
											} else if ((dtrsDate > rsrvdtr || (dtrsDate > rsrvdtr && tmt2 >= reservtm1))) {
												roomsList.Add(data);
											}
										}
									}
								} else {
									// With several entries, rt becomes true only if every
									// Reservation entry passes the coarse clear-date filter and at
									// least one also passes the detailed check. With no
									// Reservation entries, rt stays false and the room is not
									// added.
									bool rt = false;
									var ssdatastearxEle = datastearxEle.Where(x => x.Attribute("Status").Value.Equals("Reservation")).ToList();
									if (ssdatastearxEle != null && ssdatastearxEle.Count > 0) {
										int currentbookedTime = GetTimeinMins(_headerData.ReservationTime);
										var ddssdatastearxEle = ssdatastearxEle.Where(x => (Convert.ToDateTime(x.Attribute("ReservationDate").Value).AddDays(Convert.ToInt32(x.Attribute("Days").Value)) < dtrsDate ||
										(Convert.ToDateTime(x.Attribute("ReservationDate").Value).Date > dtrsDate) || ((Convert.ToDateTime(x.Attribute("ReservationDate").Value) == dtrsDate) && currentbookedTime > GetTimeinMins(x.Attribute("CheckInTime").Value)))).ToList();
										if (ssdatastearxEle.Count == ddssdatastearxEle.Count) {
											if (ddssdatastearxEle != null && ddssdatastearxEle.Count > 0) {
												foreach (var item in ddssdatastearxEle) {
													int savedTime = GetTimeinMins(item.Attribute("CheckInTime").Value);
													if (Convert.ToDateTime(item.Attribute("ReservationDate").Value) > dtrsDate) {
														if (dtrsDate.AddDays(_headerData.Days) < Convert.ToDateTime(item.Attribute("ReservationDate").Value) || (dtrsDate.AddDays(_headerData.Days) == Convert.ToDateTime(item.Attribute("ReservationDate").Value) && currentbookedTime <= savedTime)) {
															rt = true;
														}
													} else if (Convert.ToDateTime(item.Attribute("ReservationDate").Value).AddDays(Convert.ToInt32(item.Attribute("Days").Value)) < dtrsDate ||
															(Convert.ToDateTime(item.Attribute("ReservationDate").Value).AddDays(Convert.ToInt32(item.Attribute("Days").Value)) == dtrsDate && currentbookedTime >= savedTime)) {
														rt = true;
													}
												}
											}
										}
									}
									// If every Booked entry passes the same coarse filter, each
									// one that also passes the detailed check adds the room again.
									// When there are no Booked entries, a Maintenance entry or the
									// passed reservation check adds the room.
									if (rt) {
										var ssdatastearxEle1 = datastearxEle.Where(x => x.Attribute("Status").Value.Equals("Booked")).ToList();
										if (ssdatastearxEle1 != null && ssdatastearxEle1.Count > 0) {
											int currentbookedTime = GetTimeinMins(_headerData.ReservationTime);
											var ddssdatastearxEle1 = ssdatastearxEle1.Where(x => (Convert.ToDateTime(x.Attribute("CheckInDate").Value).AddDays(Convert.ToInt32(x.Attribute("Days").Value)) < dtrsDate ||
											(Convert.ToDateTime(x.Attribute("CheckInDate").Value).Date > dtrsDate) || ((Convert.ToDateTime(x.Attribute("CheckInDate").Value) == dtrsDate) && currentbookedTime > GetTimeinMins(x.Attribute("CheckInTime").Value)))).ToList();
											if (ssdatastearxEle1.Count == ddssdatastearxEle1.Count) {
												if (ddssdatastearxEle1 != null && ddssdatastearxEle1.Count > 0) {
													foreach (var item in ddssdatastearxEle1) {
														int savedTime = GetTimeinMins(item.Attribute("CheckInTime").Value);
														if (Convert.ToDateTime(item.Attribute("CheckInDate").Value) > dtrsDate) {
															if (dtrsDate.AddDays(_headerData.Days) < Convert.ToDateTime(item.Attribute("CheckInDate").Value) || (dtrsDate.AddDays(_headerData.Days) == Convert.ToDateTime(item.Attribute("CheckInDate").Value) && currentbookedTime <= savedTime)) {
																roomsList.Add(data);
																rt = true;
															}
														} else if (Convert.ToDateTime(item.Attribute("CheckInDate").Value).AddDays(Convert.ToInt32(item.Attribute("Days").Value)) < dtrsDate ||
															(Convert.ToDateTime(item.Attribute("CheckInDate").Value).AddDays(Convert.ToInt32(item.Attribute("Days").Value)) == dtrsDate && currentbookedTime >= savedTime)) {
															roomsList.Add(data);
															rt = true;
														}
													}
												}
											}
										} else {
											var ssdatastearxEle4 = datastearxEle.Where(x => x.Attribute("Status").Value.Equals("Maintenance")).ToList();
											if (ssdatastearxEle4 != null && ssdatastearxEle4.Count > 0) {
												roomsList.Add(data);
												rt = true;
											} else {
												if (rt) {
													roomsList.Add(data);
												}
											}
										}
									}
								}
							} else {
								roomsList.Add(data);
							}
						}
					} else {
						// When the stay view returns nothing, every room counts as free.
						roomsList = rad;
					}
					// Counts free rooms whose Tag, read as a long, equals the row's room type id;
					// rooms with a null Tag are skipped, and a non-numeric Tag throws.
					var creuList = roomsList.Where(x => x.Tag != null && Convert.ToInt64(x.Tag.ToString()).Equals(dgRowData.RoomType.BaseData.Id)).ToList();
					if (creuList != null) {
						dgRowData.AvailNoofRooms = creuList.Count;
					}
				} else {
					dgRowData.AvailNoofRooms = 0;
				}
			}
		}

		/// <summary>
		/// Turns an "H:MM" string into minutes since midnight, so "14:30" gives 870 and "9" gives
		/// 540. A part that fails to parse counts as 0, so "ab:15" gives 15. Hours are not capped,
		/// so "25:00" gives 1500. Trim is called first, so time must not be null.
		/// </summary>
		public int GetTimeinMins(string time) {
			int totalmin = 0;
			string[] tmsplit = time.Trim().Split(':');
			int h1 = 0;
			int m1 = 0;
			if (tmsplit.Count() > 1) {
				bool res1 = Int32.TryParse(tmsplit[0], out h1);
				bool res2 = Int32.TryParse(tmsplit[1], out m1);
			} else {
				bool res1 = Int32.TryParse(tmsplit[0], out h1);
			}
			totalmin = (h1 * 60) + m1;
			return totalmin;
		}

	}
}
