/*
 * Holds the state of one room check-in form and converts it to and from XML. The constructor loads
 * lookup lists through ListHelper, and every value the form edits lives in the shared _headerData
 * object, which is built with a reference back to this view model. Each Get...XElement method
 * copies _headerData, and for menu rows _hotelMenuSource, into one named container element.
 * FillingCustomerDetails does the reverse, from a saved element. GetLuxuryTaxRates and
 * GetServiceTaxRates store tax rates and account ids into _headerData, so the builders that emit
 * those values see them only if the tax methods ran first.
 */
using BrivaVio;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia
{
    public class ConHallCheckInViewModel
    {
        #region Class Fields

            /// <summary>
            /// Single source of every form value. All XML builders read it and the filling and
            /// clearing methods write it, so a new field must be handled in both directions to
            /// survive a save and reload.
            /// </summary>
            public ConHallCheckInData _headerData;
            public List<PartyMstData> BranchList;
            public List<PartyMstData> CompanyList = new List<PartyMstData>();
            public List<CommonMstData> ExecutiveList;
            public List<CommonMstData> AgentList;
            /// <summary>
            /// Starts empty and is only created here.
            /// </summary>
            public List<string> resvList = new List<string>();
            public List<CommonMstData> GenderList;
            /// <summary>
            /// Starts empty in the constructor. FillingCustomerDetails resolves the saved RoomId
            /// against this list, so it must be filled before a record is loaded or the room lookup
            /// has nothing to search.
            /// </summary>
            public List<CommonMstData> _roomsList;
            public List<PartyMstData> IncomeAccountList = new List<PartyMstData>();
            public List<PartyMstData> CustomerAccountList = new List<PartyMstData>();
            /// <summary>
            /// Not filled by the constructor. FillingCustomerDetails returns false without touching
            /// _headerData while this list is null or empty, and it matches entries by their Tag,
            /// which holds the room type id as a string.
            /// </summary>
            public List<CommonMstData> AvailableRoomsList = new List<CommonMstData>();
            /// <summary>
            /// Used by FillingCustomerDetails to turn the Tag of a matched available room into a
            /// room type object, by comparing each entry's Id with that Tag.
            /// </summary>
            public List<CommonMstData> RoomTypeList = new List<CommonMstData>();
            public List<CommonMstData> PriceLists;
            public List<CommonMstData> TaxClassList;
            public List<PartyMstData> CashAccountList;
            public List<PartyMstData> CardAccountList;
            /// <summary>
            /// Menu rows of the form. Only entries with a product Id above zero reach the saved
            /// XML, and ClearValues leaves exactly one blank entry here.
            /// </summary>
            public ObservableCollection<HotelMenuData> _hotelMenuSource;
            public int _menuItemId;
            /// <summary>
            /// Written into every element built below. GetRoomCollectionXElementNew is the
            /// exception and uses the id passed to it instead.
            /// </summary>
            public long _transId;
            long _userId;
            string _vs;
            /// <summary>
            /// Starts at 0 and is only set here.
            /// </summary>
            public int resvId = 0;

            public ListHelper lh;
            TrailVersionHelper tvh;
        #endregion
     
        #region Constructor

            /// <summary>
            /// The three ids and the version string are stored before anything else. _headerData
            /// receives this instance, so it can reach the lists loaded afterwards. lh must exist
            /// before the list loads that follow, because each list is fetched through it.
            /// </summary>
            public ConHallCheckInViewModel(int menuItemId, long transId, string vs, long userId)
            {
                _menuItemId = menuItemId;
                _transId = transId;
                _vs = vs;
                _userId = userId;
                _headerData = new ConHallCheckInData(this);
                _hotelMenuSource = new ObservableCollection<HotelMenuData>();
                lh = new ListHelper();
                tvh = new TrailVersionHelper();
                _roomsList = new List<CommonMstData>();
                BranchList = new List<PartyMstData>();

                // Plain master lists are fetched in full by group type. The cash, card and
                // party-based lists further down go through GetTop50PartyMstDataList instead.
                ExecutiveList = lh.GetCommonMstDataList(MstTypeId.Group_Sls_Execs);
                AgentList = lh.GetCommonMstDataList(MstTypeId.Group_Sls_Agents);
                GenderList = lh.GetCommonMstDataList(MstTypeId.Group_Gender);
                PriceLists = lh.GetCommonMstDataList(MstTypeId.Group_PriceLists);
                TaxClassList = lh.GetCommonMstDataList(MstTypeId.Group_TaxClasses);

                CashAccountList = lh.GetTop50PartyMstDataList(MstTypeId.Group_Cash);
                CardAccountList = lh.GetTop50PartyMstDataList(MstTypeId.Group_Bank);
                RoomTypeList = lh.GetCommonMstDataList(MstTypeId.Group_RoomTypes);

                // These three lists were created empty at their declarations, so they are filled
                // with AddRange rather than replaced. Each uses a freshly constructed MstTypeGroup
                // to obtain its group.
                IncomeAccountList.AddRange(lh.GetTop50PartyMstDataList(new MstTypeGroup().IncomesAccountsGroup));
                CustomerAccountList.AddRange(lh.GetTop50PartyMstDataList(new MstTypeGroup().PartiesGroupWithCashBankODAccounts));
                CompanyList.AddRange(lh.GetTop50PartyMstDataList(new MstTypeGroup().PartiesGroup));
            }
            #endregion

        #region Constructing XmlElements

            /// <summary>
            /// Builds the generic voucher header as one HeaderData element inside a Header
            /// container. Fields this form does not use are written as fixed zeros or empty
            /// strings. Branch, Company, IncomeAccount, Executive, PriceList and Currency must be
            /// set on _headerData, since their ids are read directly. Several slots carry form
            /// values under unrelated names: OrderVNoId holds the Inclusive flag as 0 or 1, LRNo
            /// holds the check-out time and LRDate holds the check-out date.
            /// </summary>
            public XElement GetHeaderDataXElement()
            {
                XElement XEle = new XElement("Header");
                XElement _header = new XElement("HeaderData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("Date", _headerData.DateAsString),
                new XAttribute("DueDate", DateTime.Now),
                new XAttribute("BranchId", _headerData.Branch.BaseData.Id),
                new XAttribute("LocationId", 0),
                new XAttribute("AccountId", _headerData.Company.BaseData.Id),
                new XAttribute("ContraAccountId", _headerData.IncomeAccount.BaseData.Id),
                new XAttribute("VATAccountId", 0),
                new XAttribute("RoundoffAccountId", 0),
                new XAttribute("VoucherTypeId", 0),
                new XAttribute("ExecutiveId", _headerData.Executive.Id),
                new XAttribute("DepartmentId", 0),
                new XAttribute("DivisionId", 0),
                new XAttribute("ProjectId", 0),
                new XAttribute("ProfitCentreId", 0),
                new XAttribute("CostCentreId", 0),
                new XAttribute("WarehouseId", 0),
                new XAttribute("AreaId", 0),
                new XAttribute("BeatId", 0),
                new XAttribute("RouteId", 0),
                new XAttribute("TaxTypeId", 0),
                new XAttribute("PriceListId", _headerData.PriceList.Id),
                new XAttribute("AgentId", 0),
                new XAttribute("TransporterId", 0),
                new XAttribute("OrderVNoId", Convert.ToInt32(_headerData.Inclusive)),
                new XAttribute("MRVNoId", 0),
                new XAttribute("RefBillNo", string.Empty), //string type
                new XAttribute("RefBillDate", DateTime.Now),
                new XAttribute("LRNo", _headerData.CheckOutTime), //string type
                new XAttribute("LRDate", _headerData.CheckOutDateAsyyyyMMdd),
                new XAttribute("Remarks", _headerData.Remarks),
                new XAttribute("CSTAccountId", 0),
                new XAttribute("TaxClassId", 0),
                new XAttribute("ServiceTaxAccountId", 0),
                new XAttribute("BEDAccountId", 0),
                new XAttribute("EdCessAccountId", 0),
                new XAttribute("SHEdCessAccountId", 0),
                new XAttribute("Broker", string.Empty),  //string type
                new XAttribute("Waybill", string.Empty), //string type
                new XAttribute("Vehicle", string.Empty), //string type
                new XAttribute("Driver", string.Empty),  //string type
                new XAttribute("CurrencyId", _headerData.Currency.Id),
                new XAttribute("ExchangeRateTypeId", 0),
                new XAttribute("ExchangeRate", 1),
                new XAttribute("BinId", 0),
                new XAttribute("BRSStatus", string.Empty),
                new XAttribute("BRSClearDate", LoginUserSession._defaultDate)
                );
                // The single data element is nested so that the returned element always has
                // exactly one child, the shape HeaderFillingValues iterates over when reading it
                // back.
                XEle.Add(_header);
                return XEle;
            }

            /// <summary>
            /// Emits the full check-in record as a single row with RNo fixed at 1. The effective
            /// check-in date and time repeat the check-in values and EffectiveDays repeats Days, so
            /// changing Days changes both attributes. GuestCharge is taken from Rate and
            /// GuestChargePerDay from Qty. Room, RoomType, Agent, Gender, Company, IncomeAccount,
            /// TaxClass, Executive and PriceList must all be non-null on _headerData.
            /// </summary>
            public XElement GetCheckInDataXElement()
            {
                XElement XEle = new XElement("RoomCheckIn");
                XElement _header = new XElement("RoomCheckInData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("Date", _headerData.DateAsString),
                new XAttribute("BranchId", _headerData.Branch.BaseData.Id),
                new XAttribute("ExecutiveId", _headerData.Executive.Id),
                new XAttribute("PriceListId", _headerData.PriceList.Id),
                new XAttribute("AgentId", _headerData.Agent.Id),
                new XAttribute("Name", _headerData.Name),
                new XAttribute("LastName", _headerData.LastName),
                new XAttribute("Age", _headerData.Age),
                new XAttribute("GenderId", _headerData.Gender.Id),
                new XAttribute("CompanyId", _headerData.Company.BaseData.Id),
                new XAttribute("Address1", _headerData.Address1),
                new XAttribute("Address2", _headerData.Address2),
                new XAttribute("City", _headerData.City),
                new XAttribute("Pin", _headerData.Pin),
                new XAttribute("Phone", _headerData.Phone),
                new XAttribute("Mobile", _headerData.Mobile),
                new XAttribute("Email", _headerData.Email),
                new XAttribute("ComingFrom", string.Empty),  //string type
                new XAttribute("PurposeId", 0),
                new XAttribute("IdProofId", 0),
                new XAttribute("IdProofPath", string.Empty),  //string type
                new XAttribute("Gents", 0),
                new XAttribute("Ladies", 0),
                new XAttribute("Children", 0),
                new XAttribute("TotalNumbers", _headerData.TotalNumbers),
                new XAttribute("CheckInDate", _headerData.CheckInDateAsString),
                new XAttribute("CheckInTime", _headerData.CheckInTime),
                new XAttribute("Days", _headerData.Days),
                new XAttribute("RoomId", _headerData.Room.Id),
                new XAttribute("RoomTypeId", _headerData.RoomType.Id),
                new XAttribute("SingleOccupancy", 0),
                new XAttribute("RoomRent", _headerData.RoomRent),
                new XAttribute("DiscRate", _headerData.DiscRate),
                new XAttribute("Disc", _headerData.Disc),
                new XAttribute("GuestCharge", _headerData.Rate),
                new XAttribute("TotalAmount", _headerData.TotalAmount),
                new XAttribute("AdvanceAccountId", _headerData.IncomeAccount.BaseData.Id),
                new XAttribute("AdvancePaid", _headerData.AdvancePaid),
                new XAttribute("Balance", _headerData.Balance),
                new XAttribute("ReservationNo", _headerData.ResvNo),
                new XAttribute("Remarks", _headerData.Remarks),
                new XAttribute("TaxClassId", _headerData.TaxClass.Id),
                new XAttribute("VATRate", _headerData.VATRate),
                new XAttribute("VAT", _headerData.VAT),
                new XAttribute("STRate", _headerData.STRate),
                new XAttribute("ST", _headerData.ST),
                new XAttribute("EffectiveCheckInDate", _headerData.CheckInDateAsString),
                new XAttribute("EffectiveCheckInTime", _headerData.CheckInTime),
                new XAttribute("RoomRentPerDay", _headerData.RoomRentPerDay),
                new XAttribute("DiscPerDay", _headerData.DiscPerDay),
                new XAttribute("VATPerDay", _headerData.VATPerDay),
                new XAttribute("STPerDay", _headerData.STPerDay),
                new XAttribute("GuestChargePerDay", _headerData.Qty),
                new XAttribute("TotalAmountPerDay", _headerData.TotalAmountPerDay),
                new XAttribute("LuxuryTaxRate", _headerData.LuxuryTaxRate),
                new XAttribute("LuxuryTaxPerDay", _headerData.LuxuryTaxPerDay),
                new XAttribute("LuxuryTax", _headerData.LuxuryTax),
                new XAttribute("FinalDiscRate", _headerData.FinalDiscRate),
                new XAttribute("FinalDisc", _headerData.FinalDisc),
                new XAttribute("FinalDiscPerDay", _headerData.FinalDiscPerDay),
                new XAttribute("RNo", 1),//Row Number
                new XAttribute("EffectiveDays", _headerData.Days));
                // The tax rates and amounts written above are whatever _headerData holds at this
                // point, so GetLuxuryTaxRates and GetServiceTaxRates must be called first for
                // fresh values to be saved.
                XEle.Add(_header);
                return XEle;
            }

            /// <summary>
            /// Repeats the guest identity and address part of the check-in row as its own
            /// CustomerInfo record. RNo is 0 here, while the check-in row uses 1. Gender and
            /// Company must be non-null.
            /// </summary>
            public XElement GetCustomerInfoDataXElement()
            {
                XElement XEle = new XElement("CustomerInfo");
                XElement _header = new XElement("CustomerInfoData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("RNo", 0),
                new XAttribute("Name", _headerData.Name),
                new XAttribute("LastName", _headerData.LastName),
                new XAttribute("Age", _headerData.Age),
                new XAttribute("GenderId", _headerData.Gender.Id),
                new XAttribute("CompanyId", _headerData.Company.BaseData.Id),
                new XAttribute("Address1", _headerData.Address1),
                new XAttribute("Address2", _headerData.Address2),
                new XAttribute("City", _headerData.City),
                new XAttribute("Pin", _headerData.Pin),
                new XAttribute("Phone", _headerData.Phone),
                new XAttribute("Mobile", _headerData.Mobile),
                new XAttribute("Email", _headerData.Email),
                new XAttribute("ComingFrom", string.Empty),
                new XAttribute("PurposeId", 0),
                new XAttribute("IdProofId", 0),
                new XAttribute("IdProofPath", string.Empty));
                XEle.Add(_header);
                return XEle;
            }

            /// <summary>
            /// Builds the payment record for the advance taken at check-in. BillValue carries
            /// AdvancePaid, BillDiscount carries Disc, and InstrumentNo carries the card number.
            /// Rounding, refund and loyalty fields are fixed at zero. CashAccount and CardAccount
            /// must both be set even when their amount is zero, because both ids are always read.
            /// </summary>
            public XElement GetCollectionDataXElement()
            {
                XElement XEle = new XElement("Collection");
                XElement _header = new XElement("CollectionData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("CashAccountId", _headerData.CashAccount.BaseData.Id),
                new XAttribute("CardAccountId", _headerData.CardAccount.BaseData.Id),
                new XAttribute("VATAccountId", 0),
                new XAttribute("RoundoffAccountId", 0),
                new XAttribute("Cash", _headerData.Cash),
                new XAttribute("Card", _headerData.Card),
                new XAttribute("Roundoff", 0.0),
                new XAttribute("AfterRoundoff", 0.0m),
                new XAttribute("BillDiscount", _headerData.Disc),
                new XAttribute("BillValue", _headerData.AdvancePaid),
                new XAttribute("Refund", 0),
                new XAttribute("BillNo", string.Empty),
                new XAttribute("InstrumentNo", _headerData.CardNo),
                new XAttribute("InstrumentDetails", string.Empty),
                new XAttribute("Customer", _headerData.Name),
                new XAttribute("MobileNo", _headerData.Mobile),
                new XAttribute("Email", string.Empty),
                new XAttribute("DOB", string.Empty),
                new XAttribute("CreditVoucherAmount", 0.0m),
                new XAttribute("ExchangeAmount", 0.0m),
                new XAttribute("RedimValue", 0.0m),
                new XAttribute("LoyalityAccId", 0),
                new XAttribute("CouponAccId", 0),
                new XAttribute("CouponsAmount", 0.0m));
                XEle.Add(_header);
                return XEle;
            }

            //ExtraBedsAndChildren associated
            public XElement GetExtraPersonsAndBedsDataXElementForDB()
            {
                // The helper receives mostly zeros and empty strings. The only form value passed
                // is the card number, in the sixteenth argument, along with the current time and
                // the menu and transaction ids.
                XElement XEle = new XElement("AutoFinanceReceiptsInstallments");
                XElement _body = new VoucherDataHelper().GetAutoFinanceReceiptsInstallmentsDataXElement(_menuItemId, _transId, 0, string.Empty, 0, 0, 0, string.Empty, 0M, 0M, 0M, 0M, 0, 0.0m, 0.0m,_headerData.CardNo , DateTime.Now, string.Empty, 0, 0.0m,string.Empty);
                XEle.Add(_body);
                return XEle;
            }
            /// <summary>
            /// Writes one row of tax ledger accounts. STAccountId comes from GetServiceTaxRates.
            /// BEDAccountId carries the luxury tax account chosen by GetLuxuryTaxRates. The CST and
            /// cess accounts are fixed at 0.
            /// </summary>
            public XElement GetBodyTaxAccountsDataXElement()
            {
                XElement XEle = new XElement("BodyTaxAccounts");
                XElement _header = new XElement("BodyTaxAccountsData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("RNo", 1),
                new XAttribute("VATAccountId", _headerData.VATAccountId),
                new XAttribute("CSTAccountId", 0),
                new XAttribute("STAccountId", _headerData.STAccountId),
                new XAttribute("BEDAccountId", _headerData.luxuryTaxAccountId),
                new XAttribute("EdCessAccountId", 0),
                new XAttribute("SHEdCessAccountId", 0));
                XEle.Add(_header);
                return XEle;
            }

            /// <summary>
            /// Builds ledger lines for the two payment modes, skipping any mode whose amount is
            /// zero. For example, Cash 500 and Card 0 yields one line against the cash account, and
            /// zero on both yields an empty Ledger element. Both lines use row number 1 and book
            /// against the selected company.
            /// </summary>
            public XElement GetLedgerDataXElementRowWiseForCredit()
            {
                XElement XEle = new XElement("Ledger");

                if (_headerData.Cash != 0)
                {
                    // The amount goes in the second of the two amount arguments, and the first is
                    // 0. The card line below follows the same layout.
                    new VoucherDataHelper().AddLedgerDataXElement(XEle, _menuItemId, _transId,
                    1, _headerData.DateAsString, _headerData.Branch.BaseData.Id, _headerData.Company.BaseData.Id, _headerData.CashAccount.BaseData.Id,
                    0.0m, _headerData.Cash, string.Empty, 0, 0.0m, 0.0m);
                }

                if (_headerData.Card != 0)
                {
                    new VoucherDataHelper().AddLedgerDataXElement(XEle, _menuItemId, _transId,
                    1, _headerData.DateAsString, _headerData.Branch.BaseData.Id, _headerData.Company.BaseData.Id, _headerData.CardAccount.BaseData.Id,
                    0.0m, _headerData.Card, string.Empty, 0, 0.0m, 0.0m);
                }
                return XEle;
            }

            //Saving Room status
            public XElement GetRoomStatusDataXElementForDB()
            {
                // Records the room's status for this check-in. ReservationDate is stamped with the
                // current local time when this runs, not a form value, and ExtendedDays always
                // starts at 0.
                XElement XEle = new XElement("StatusHeader");
                XElement _header = new XElement("StatusHeaderData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("Date", _headerData.DateAsString),
                new XAttribute("Name", _headerData.Name),
                new XAttribute("RoomId", _headerData.Room.Id),
                new XAttribute("RoomTypeId", _headerData.RoomType.Id),
                new XAttribute("Status", _headerData.Status),
                new XAttribute("ReservationDate", DateTime.Now),
                new XAttribute("CheckInTime", _headerData.CheckInTime),
                new XAttribute("CheckInDate", _headerData.CheckInDateAsString),
                new XAttribute("Days", _headerData.Days),
                new XAttribute("ExtendedDays", 0));
                XEle.Add(_header);
                return XEle;
            }

        // Saving ItemsMenu
            public XElement GetItemsMenuXElementRowWise()
            {
                // Stores menu rows in a generic container. The product Id is written into the
                // BranchId attribute, and FillingCustomerDetails reads that same attribute back to
                // rebuild the rows, so the two must change together.
                XElement XEle = new XElement("ChitFundPayments");
                if (_hotelMenuSource != null && _hotelMenuSource.Count > 0)
                {
                    foreach (var HotelMenuData in _hotelMenuSource)
                    {
                        // Rows without a chosen product, with Id 0 or less, are left out, so the
                        // blank row left by ClearValues is not saved when its product Id is 0.
                        if (HotelMenuData.Product.Id > 0)
                        {
                            XElement _header = new XElement("ChitFundPaymentsData",
                  new XAttribute("MenuItemId", _menuItemId),
                  new XAttribute("TransId", _transId),
                  new XAttribute("Date", LoginUserSession._defaultDate),
                  new XAttribute("BranchId", HotelMenuData.Product.Id),
                  new XAttribute("ChitName", string.Empty),
                  new XAttribute("TicketNo", 0),
                  new XAttribute("AuctionNo", 0),
                  new XAttribute("IC", 0.0m),
                  new XAttribute("BankCharges", 0.0m),
                  new XAttribute("AuctionPenality", 0.0m),
                  new XAttribute("InstDues", 0.0m),
                  new XAttribute("LCR", 0.0m),
                  new XAttribute("Payment", 0.0m),
                  new XAttribute("PaymentId", 0),
                  new XAttribute("InstrumentNo", string.Empty),
                  new XAttribute("InstrumentDetails", string.Empty),
                  new XAttribute("InstrumentDate", LoginUserSession._defaultDate),
                  new XAttribute("Balance", 0.0m),
                  new XAttribute("AuctionAmount", 0.0m),
                  new XAttribute("ChitNameId", 0));
                            XEle.Add(_header);
                        }
                    }
                }

                return XEle;
            }
            /// <summary>
            /// Uses checkinTransId, not _transId, for the container's TransId, the row's TransId
            /// and KeyValue. The caller can therefore tie the collection to a given check-in
            /// transaction. The row carries the room, the advance as BillValue, and Status 0.
            /// </summary>
            public XElement GetRoomCollectionXElementNew(long checkinTransId)
            {
                XElement XEle = new XElement("RoomCollection", new XAttribute("TransId", checkinTransId));
                XElement _header = new XElement("RoomCollectionData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", checkinTransId),
                new XAttribute("RNo", 1),
                new XAttribute("RoomId", _headerData.Room.Id),
                new XAttribute("BillValue", _headerData.AdvancePaid),
                new XAttribute("Name", _headerData.Name),
                new XAttribute("RoomTypeId", _headerData.RoomType.Id),
                new XAttribute("KeyValue", checkinTransId),
                new XAttribute("Status", 0));
                XEle.Add(_header);
                return XEle;
            }
        #endregion

        #region Fillings

            /// <summary>
            /// Reads back only the Inclusive flag, which the header builder stored in OrderVNoId as
            /// 0 or 1. If the element has several children, the last child's value is the one kept.
            /// A missing OrderVNoId attribute throws.
            /// </summary>
            private void HeaderFillingValues(XElement XEle, bool editMode)
            {
                foreach (XElement Head in XEle.Elements())
                {
                    _headerData.Inclusive = Convert.ToBoolean(Convert.ToInt32(Head.Attribute("OrderVNoId").Value));
                }
            }

            /// <summary>
            /// Loads a saved check-in element into _headerData. It returns false without changes
            /// when AvailableRoomsList is null or empty. Otherwise it returns true, and fills the
            /// form only if some available room's Tag matches the element's RoomTypeId with an Id
            /// above 0.
            /// </summary>
            public bool FillingCustomerDetails(XElement xele)
            {
                if (AvailableRoomsList != null && AvailableRoomsList.Count > 0)
                {
                    // Available rooms carry their room type id in Tag, so this keeps the rooms of
                    // the saved type. The first match is then used to look up the RoomType object.
                    var selectedRoomList = AvailableRoomsList.Where(x => x.Tag.ToString().Equals(xele.Attribute("RoomTypeId").Value)).ToList();
                    if (selectedRoomList != null && selectedRoomList.Count > 0 && selectedRoomList[0] != null && selectedRoomList[0].Id > 0)
                    {
                        List<CommonMstData> commonMstDataList = new List<CommonMstData>(RoomTypeList.Where(x => x.Id.ToString().Equals(selectedRoomList[0].Tag.ToString())));
                        if (commonMstDataList != null && commonMstDataList.Count > 0)
                        {
                            _headerData.RoomType = commonMstDataList[0];
                        }
                        // The Room comes from _roomsList, not from the matched available room, so
                        // a room missing from _roomsList resolves however
                        // GetCommonMstDataByGivenList handles a miss.
                        _headerData.Room = lh.GetCommonMstDataByGivenList(xele.Attribute("RoomId").Value, _roomsList);
                        _headerData.Address1 = xele.Attribute("Address1").Value;
                        _headerData.Address2 = xele.Attribute("Address2").Value;
                        // Numeric attributes are parsed with Convert, so an empty or non-numeric
                        // value throws here, part-way through filling. The fields set before that
                        // point keep their new values.
                        _headerData.Age = Convert.ToInt32(xele.Attribute("Age").Value);
                        _headerData.City = xele.Attribute("City").Value;
                        _headerData.Days = Convert.ToInt32(xele.Attribute("Days").Value);
                        _headerData.Mobile = xele.Attribute("Mobile").Value;
                        _headerData.Name = xele.Attribute("Name").Value;
                        _headerData.Phone = xele.Attribute("Phone").Value;
                        _headerData.Pin = xele.Attribute("Pin").Value;
                        _headerData.Remarks = xele.Attribute("Remarks").Value;
                        _headerData.LastName = xele.Attribute("LastName").Value;
                        _headerData.Email = xele.Attribute("Email").Value;
                        _headerData.TotalNumbers = Convert.ToInt32(xele.Attribute("TotalNumbers").Value);

                        _headerData.Gender = lh.GetCommonMstDataByGivenList(xele.Attribute("GenderId").Value, GenderList);
                        _headerData.Company = lh.GetPartyMstDataByGivenList(xele.Attribute("CompanyId").Value, CompanyList);
                        // PriceList is looked up by id alone through GetCommonMstData, unlike
                        // Gender and Company, which are searched within their loaded lists.
                        _headerData.PriceList = lh.GetCommonMstData(xele.Attribute("PriceListId").Value);
                        // CheckOutDate and CheckOutTime are optional and keep their previous
                        // values when absent. CardNo below is read without a check, so the element
                        // must carry it.
                        if (xele.Attribute("CheckOutDate") != null)
                            _headerData.CheckOutDate = Convert.ToDateTime(xele.Attribute("CheckOutDate").Value);
                        if (xele.Attribute("CheckOutTime") != null)
                            _headerData.CheckOutTime = xele.Attribute("CheckOutTime").Value;
                        // GuestCharge is read into Rate and GuestChargePerDay into Qty. This
                        // matches how GetCheckInDataXElement writes them, so keep both
                        // methods consistent when changing either one.
                        _headerData.Rate = Convert.ToDecimal(xele.Attribute("GuestCharge").Value);
                        _headerData.Qty = Convert.ToDecimal(xele.Attribute("GuestChargePerDay").Value);
                        _headerData.RoomRentPerDay = Convert.ToDecimal(xele.Attribute("RoomRentPerDay").Value);
                        _headerData.DiscRate = Convert.ToDecimal(xele.Attribute("DiscRate").Value);
                        _headerData.FinalDiscRate = Convert.ToDecimal(xele.Attribute("FinalDiscRate").Value);
                        // AdvancePaid is read into Advance.
                        _headerData.Advance = Convert.ToDecimal(xele.Attribute("AdvancePaid").Value);
                        _headerData.CardNo = xele.Attribute("CardNo").Value;

                        // Takes the grandchildren of the element, the rows under each child
                        // container. Each row's BranchId is the product id written by
                        // GetItemsMenuXElementRowWise.
                        List<XElement> itemSpecifications = xele.Elements().Elements().ToList();
                        if (itemSpecifications.Count > 0)
                        {
                            // The existing menu rows are replaced only when saved rows exist. With
                            // none, the current rows, such as the blank row from ClearValues, stay
                            // as they are.
                            _hotelMenuSource.Clear();
                            foreach (var specification in itemSpecifications)
                            {
                                HotelMenuData SelectedHotelMNuData = new HotelMenuData();
                                SelectedHotelMNuData.Product = lh.GetMasterDataFromDataBaseUsingMstId(specification.Attribute("BranchId").Value);
                                _hotelMenuSource.Add(SelectedHotelMNuData);
                            }
                        }
                    }
                    return true;
                }
                else
                {
                    return false;
                }
            }

            /// <summary>
            /// Counts chargeable days from a start date and time to a check-out date and time.
            /// Times are "HH:mm" strings converted to minutes. If either time string is null or
            /// empty, or check-out falls on an earlier date, it returns 0.
            /// </summary>
            public int GetDaysByDateDiffAndTimeDiffForBody(DateTime checkOutDate, DateTime reservDate, string checkOutingTime, string reservTime)
            {
                int DiffInDays = 0;
                if (!string.IsNullOrEmpty(reservTime) && !string.IsNullOrEmpty(checkOutingTime))
                {
                    // Whole calendar days between the two dates, ignoring the time of day.
                    Double days = (Double)(checkOutDate.Date - reservDate.Date).Days;
                    int Days = Convert.ToInt32(days);

                    int checkInTimeInMin = GetTimeinMins(reservTime);
                    int checkOutTimeInMin = GetTimeinMins(checkOutingTime);

                    // Same day: check-in 10:00 (600) and check-out 14:00 (840) give 0 + 1 = 1.
                    // Equal or earlier check-out times give 0.
                    if (checkOutDate.Date == reservDate.Date)
                    {
                        if (checkInTimeInMin < checkOutTimeInMin)
                        {
                            DiffInDays = Days + 1;
                        }
                        else if (checkInTimeInMin == checkOutTimeInMin)
                        {
                            DiffInDays = Days;
                        }
                        else if (checkInTimeInMin > checkOutTimeInMin)
                        {
                            DiffInDays = Days;
                        }
                    }
                    else if (checkOutDate.Date > reservDate.Date)
                    {
                        // A start time of 1440 minutes or more, such as "25:30" (1530), is read as
                        // 1530 - 1440 = 90 minutes on the following day, so one calendar day is
                        // already used up.
                        if (checkInTimeInMin >= 1440)
                        {
                            int secondDayCheckInTimeInMin = checkInTimeInMin - 1440;

                            if (secondDayCheckInTimeInMin < checkOutTimeInMin)
                            {
                                // Example: start "25:30" (90) and check-out two dates later at
                                // 10:00 (600). Since 90 < 600, the result is 2.
                                DiffInDays = Days;
                            }
                            else if (secondDayCheckInTimeInMin >= checkOutTimeInMin)
                            {
                                // When Days is 1, nothing is assigned and the result stays 0.
                                if (Days > 1)
                                    DiffInDays = Days - 1;
                            }
                        }
                        else
                        {
                            // Start 10:00 (600), check-out next day 12:00 (720): 600 < 720 gives 1
                            // + 1 = 2. Start 12:00 and check-out next day 11:00 give 1.
                            if (checkInTimeInMin < checkOutTimeInMin)
                            {
                                DiffInDays = Days + 1;
                            }
                            else if (checkInTimeInMin >= checkOutTimeInMin)
                            {
                                DiffInDays = Days;
                            }
                        }
                    }
                    else if (checkOutDate.Date < reservDate.Date)
                    {
                        DiffInDays = 0;
                    }
                }
                return DiffInDays;
            }

            /// <summary>
            /// Resets the form for a new check-in. Date and check-in use the server's current date
            /// and time. Check-out is set one day later at the same time, matching Days = 1. Room
            /// is set to null and Gender to an empty object, so the XML builders that read Room.Id
            /// need a room chosen first.
            /// </summary>
            public void ClearValues()
            {
                var date = lh.GetServerDate();
                var time = lh.GetServerTime();
                _headerData.Date = date;
                _headerData.Name = string.Empty;
                _headerData.Days = 1;
                _headerData.LastName = string.Empty;
                _headerData.Room = null;
                _headerData.ResvNo = string.Empty;
                _headerData.Gender = new CommonMstData();
                _headerData.Age = 0;
                _headerData.Address1 = string.Empty;
                _headerData.Address2 = string.Empty;
                _headerData.City = string.Empty;
                _headerData.Email = string.Empty;
                _headerData.CheckInDate = date;
                _headerData.CheckInTime = time;
                _headerData.Pin = string.Empty;
                _headerData.Phone = string.Empty;
                _headerData.Mobile = string.Empty;
                _headerData.StayingFor = string.Empty;
                _headerData.Disc = 0.0m;
                _headerData.DiscRate = 0.0m;
                _headerData.RoomRent = 0.0m;
                _headerData.TotalAmount = 0.0m;
                _headerData.Balance = 0.0m;
                _headerData.Remarks = string.Empty;
                _headerData.Card = 0.0m;
                _headerData.Cash = 0.0m;
                _headerData.Refund = 0.0m;
                _headerData.RoomRentPerDay = 0.0m;
                _headerData.DiscPerDay = 0.0m;
                _headerData.FinalDiscRate = 0.0m;
                _headerData.FinalDisc = 0.0m;
                _headerData.LuxuryTaxRate = 0.0m;
                _headerData.LuxuryTax = 0.0m;
                _headerData.CardNo = string.Empty;
                _headerData.TotalAmount = 0.0m;
                _headerData.TotalAmountPerDay = 0.0m;
                _headerData.CheckOutDate = date.AddDays(1);
                _headerData.CheckOutTime = time;
                _headerData.AvailNoofRooms = 0;
                _headerData.TotalNumbers = 0;
                _headerData.Rate = 0;
                _headerData.Qty = 0;
                // Leaves exactly one blank row, so the menu source is never empty after a reset.
                _hotelMenuSource.Clear();
                _hotelMenuSource.Add(new HotelMenuData());
            }

            /// <summary>
            /// Sets the luxury tax rate and account from the tax slab table. It applies only when
            /// the check-in date is before a fixed cutoff. Any other outcome, including a later
            /// date, an empty result or no matching slab, sets the rate to 0 and the account to
            /// IncomeAccount, which must therefore be set before this runs.
            /// </summary>
            public void GetLuxuryTaxRates()
            {
                if (_headerData.CheckInDate < Convert.ToDateTime("01-07-2017"))
                {
                    XElement XEle = new XElement("Taxes");
                    // The request element is empty, so the whole tax table is returned and all
                    // filtering happens here. Rows must carry TaxType, EffectiveFrom, FromValue,
                    // TaxRate and TaxAccountId, or the parsing below throws.
                    string res = new DataConnHelper().GetResultFromDataBase(SPName.USP_GetData.ToString(), XEle, TransType.RetriveTaxRates.ToString());
                    if (!string.IsNullOrEmpty(res))
                    {
                        XElement resXele = XElement.Parse(res);
                        if (resXele != null && resXele.HasElements)
                        {
                            List<XElement> filteredList = resXele.Elements().Where(x => x.Attribute("TaxType").Value.Equals("LuxuryTax") && Convert.ToDateTime(x.Attribute("EffectiveFrom").Value) <= _headerData.CheckInDate.Date).ToList();
                            if (filteredList != null && filteredList.Count > 0)
                            {
                                // Slabs are chosen by the per-day room rent. For example, slabs
                                // starting at 0 and at 1000 with rent 1500 both qualify, and the
                                // descending sort puts 1000 first.
                                List<XElement> filteredListIsLessThanCheck = filteredList.Where(x => Convert.ToDecimal(x.Attribute("FromValue").Value) <= _headerData.RoomRentPerDay).ToList();
                                List<XElement> maxValueXEle = filteredListIsLessThanCheck.OrderByDescending(x => Convert.ToDecimal(x.Attribute("FromValue").Value)).ToList();
                                if (maxValueXEle != null && maxValueXEle.Count > 0)
                                {
                                    // Among all luxury rows with that starting value, the one with
                                    // the latest EffectiveFrom wins, so a newer rate for the same
                                    // slab replaces an older one.
                                    List<XElement> maxValueXEleWithDate = filteredList.Where(x => Convert.ToDecimal(x.Attribute("FromValue").Value).Equals(Convert.ToDecimal(maxValueXEle[0].Attribute("FromValue").Value))).OrderByDescending(x => Convert.ToDateTime(x.Attribute("EffectiveFrom").Value)).ToList();
                                    if (maxValueXEleWithDate != null && maxValueXEleWithDate.Count > 0)
                                    {
                                        if (Convert.ToDateTime(maxValueXEleWithDate[0].Attribute("EffectiveFrom").Value) <= _headerData.CheckInDate.Date)
                                        {
                                            _headerData.LuxuryTaxRate = Convert.ToDecimal(maxValueXEleWithDate[0].Attribute("TaxRate").Value);
                                            // A slab with no tax account of its own, id 0 or less,
                                            // posts to the income account.
                                            if (Convert.ToInt64(maxValueXEleWithDate[0].Attribute("TaxAccountId").Value) > 0)
                                            {
                                                _headerData.luxuryTaxAccountId = Convert.ToInt64(maxValueXEleWithDate[0].Attribute("TaxAccountId").Value);
                                            }
                                            else
                                            {
                                                _headerData.luxuryTaxAccountId = _headerData.IncomeAccount.BaseData.Id;
                                            }
                                        }
                                        else
                                        {
                                            _headerData.LuxuryTaxRate = 0.0m;
                                            _headerData.luxuryTaxAccountId = _headerData.IncomeAccount.BaseData.Id;
                                        }
                                    }
                                    else
                                    {
                                        _headerData.LuxuryTaxRate = 0.0m;
                                        _headerData.luxuryTaxAccountId = _headerData.IncomeAccount.BaseData.Id;
                                    }
                                }
                                else
                                {
                                    _headerData.LuxuryTaxRate = 0.0m;
                                    _headerData.luxuryTaxAccountId = _headerData.IncomeAccount.BaseData.Id;
                                }
                            }
                            else
                            {
                                _headerData.LuxuryTaxRate = 0.0m;
                                _headerData.luxuryTaxAccountId = _headerData.IncomeAccount.BaseData.Id;
                            }
                        }
                        else
                        {
                            _headerData.LuxuryTaxRate = 0.0m;
                            _headerData.luxuryTaxAccountId = _headerData.IncomeAccount.BaseData.Id;
                        }
                    }
                    else
                    {
                        _headerData.LuxuryTaxRate = 0.0m;
                        _headerData.luxuryTaxAccountId = _headerData.IncomeAccount.BaseData.Id;
                    }
                }
                else
                {
                    _headerData.LuxuryTaxRate = 0.0m;
                    _headerData.luxuryTaxAccountId = _headerData.IncomeAccount.BaseData.Id;
                }
            }
            /// <summary>
            /// Same slab selection as GetLuxuryTaxRates for rows typed ServiceTax, with no check-in
            /// date cutoff. It writes STRate and STAccountId, and its fallback also sets rate 0 and
            /// the IncomeAccount id.
            /// </summary>
            public void GetServiceTaxRates()
            {
                XElement XEle = new XElement("Taxes");
                string res = new DataConnHelper().GetResultFromDataBase(SPName.USP_GetData.ToString(), XEle, TransType.RetriveTaxRates.ToString());
                if (!string.IsNullOrEmpty(res))
                {
                    XElement resXele = XElement.Parse(res);
                    if (resXele != null && resXele.HasElements)
                    {
                        List<XElement> filteredList = resXele.Elements().Where(x => x.Attribute("TaxType").Value.Equals("ServiceTax") && Convert.ToDateTime(x.Attribute("EffectiveFrom").Value) <= _headerData.CheckInDate.Date).ToList();
                        if (filteredList != null && filteredList.Count > 0)
                        {
                            // Slabs are compared against rent after the per-day discount. For
                            // example, rent 2000 and discount 200 compare against 1800, so a slab
                            // starting at 2000 would not qualify.
                            List<XElement> filteredListIsLessThanCheck = filteredList.Where(x => Convert.ToDecimal(x.Attribute("FromValue").Value) <= (_headerData.RoomRentPerDay - _headerData.DiscPerDay)).ToList();
                            List<XElement> maxValueXEle = filteredListIsLessThanCheck.OrderByDescending(x => Convert.ToDecimal(x.Attribute("FromValue").Value)).ToList();
                            if (maxValueXEle != null && maxValueXEle.Count > 0)
                            {
                                List<XElement> maxValueXEleWithDate = filteredList.Where(x => Convert.ToDecimal(x.Attribute("FromValue").Value).Equals(Convert.ToDecimal(maxValueXEle[0].Attribute("FromValue").Value))).OrderByDescending(x => Convert.ToDateTime(x.Attribute("EffectiveFrom").Value)).ToList();
                                if (maxValueXEleWithDate != null && maxValueXEleWithDate.Count > 0)
                                {
                                    if (Convert.ToDateTime(maxValueXEleWithDate[0].Attribute("EffectiveFrom").Value) <= _headerData.CheckInDate.Date)
                                    {
                                        _headerData.STRate = Convert.ToDecimal(maxValueXEleWithDate[0].Attribute("TaxRate").Value);
                                        if (Convert.ToInt64(maxValueXEleWithDate[0].Attribute("TaxAccountId").Value) > 0)
                                        {
                                            _headerData.STAccountId = Convert.ToInt64(maxValueXEleWithDate[0].Attribute("TaxAccountId").Value);
                                        }
                                        else
                                        {
                                            _headerData.STAccountId = _headerData.IncomeAccount.BaseData.Id;
                                        }
                                    }
                                    else
                                    {
                                        _headerData.STRate = 0.0m;
                                        _headerData.STAccountId = _headerData.IncomeAccount.BaseData.Id;
                                    }
                                }
                                else
                                {
                                    _headerData.STRate = 0.0m;
                                    _headerData.STAccountId = _headerData.IncomeAccount.BaseData.Id;
                                }
                            }
                            else
                            {
                                _headerData.STRate = 0.0m;
                                _headerData.STAccountId = _headerData.IncomeAccount.BaseData.Id;
                            }
                        }
                        else
                        {
                            _headerData.STRate = 0.0m;
                            _headerData.STAccountId = _headerData.IncomeAccount.BaseData.Id;
                        }
                    }
                    else
                    {
                        _headerData.STRate = 0.0m;
                        _headerData.STAccountId = _headerData.IncomeAccount.BaseData.Id;
                    }
                }
                else
                {
                    _headerData.STRate = 0.0m;
                    _headerData.STAccountId = _headerData.IncomeAccount.BaseData.Id;
                }
            }

            #endregion
            /// <summary>
            /// Converts "H:mm" or "HH:mm" to minutes since midnight. For example, "14:30" gives 870
            /// and "9" gives 540. Parts after the second colon are ignored, so "10:15:30" gives
            /// 615. A part that is not an integer counts as 0. Hours are not capped, so "25:30"
            /// gives 1530, the value GetDaysByDateDiffAndTimeDiffForBody treats as the next day.
            /// The argument must not be null, since Trim is called on it directly.
            /// </summary>
            public int GetTimeinMins(string time)
            {
                int toReturnTolMin = 0;
                string[] checkInTimesan = time.Trim().Split(':');
                int time1inHours = 0; int time1inMins = 0;
                if (checkInTimesan.Count() > 1)
                {
                    bool isInt1 = int.TryParse(checkInTimesan[0], out time1inHours);
                    bool isInt = int.TryParse(checkInTimesan[1], out time1inMins);
                }
                else
                {
                    bool isInt1 = int.TryParse(checkInTimesan[0], out time1inHours);
                }
                toReturnTolMin = (time1inHours * 60) + time1inMins;
                return toReturnTolMin;
            }
    }
}
