/*
 * Backs a gift-voucher issue screen: it holds the header being edited, the master lists that
 * selections are checked against, and the generated voucher numbers, and converts between these
 * and XML. The constructor builds the helpers and header and then loads the master lists through
 * ListHelper. For saving, GetHeaderDataXElement turns _headerData into a Header element, and
 * GetBodyDataXElement and GetGiftVoucherNoXelement each emit one element per entry of
 * RandomNumberList. For loading, FillValuesOfTheTransactionForTheEditedVoucherNo walks the stored
 * XML and hands Header to HeaderFillingValues and GiftVoucherBarcodes to BodyFillingValues, which
 * write back into _headerData, _transId and bodyList.
 */
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace PrivoLia
{
    public class GiftVouchersIssueViewModel
    {
        private DataConnHelper dch;
        private VoucherDataHelper vdh;

        /// <summary>
        /// Used for every master-data lookup and match in this class.
        /// </summary>
        public ListHelper lh;

        public int _menuItemId;
        /// <summary>
        /// Widened from the constructor's int; HeaderFillingValues replaces it with the stored
        /// TransId in edit mode, or 0 otherwise.
        /// </summary>
        public long _transId;
        /// <summary>
        /// The header is built with a reference to this view model, so it can reach the master
        /// lists and other state here.
        /// </summary>
        public GiftVouchersIssueHeaderData _headerData;
        /// <summary>
        /// Rows read back by BodyFillingValues reuse the header data type; they are not used when
        /// building the outgoing XML.
        /// </summary>
        public List<GiftVouchersIssueHeaderData> bodyList;

        public long randomNo;
        /// <summary>
        /// Each string becomes one barcode row and one GiftVouchersData element, and its position
        /// gives the row's RNo.
        /// </summary>
        public List<string> RandomNumberList;

        //Master list
        public List<CommonMstData> BranchList = new List<CommonMstData>();
        /// <summary>
        /// These initial empty lists are replaced by FillHeaderMasterDataByLoginSession for six of
        /// the eight lists.
        /// </summary>
        public List<CommonMstData> IncomeAccountList = new List<CommonMstData>();
        public List<CommonMstData> GiftVoucherList = new List<CommonMstData>();
        public List<CommonMstData> AgentList = new List<CommonMstData>();
        public List<CommonMstData> TransporterList = new List<CommonMstData>();
        public List<CommonMstData> VoucherTypeList = new List<CommonMstData>();
        public List<CommonMstData> ExecutiveList = new List<CommonMstData>();
        public List<CommonMstData> CostCentreList = new List<CommonMstData>();

        /// <summary>
        /// The helpers and lists are created before FillHeaderMasterDataByLoginSession runs,
        /// because that call uses lh.
        /// </summary>
        public GiftVouchersIssueViewModel(int menuItemId, int transId)
        {
            _menuItemId = menuItemId;
            _transId = transId;
            dch = new DataConnHelper();
            vdh = new VoucherDataHelper();

            lh = new ListHelper();

            _headerData = new GiftVouchersIssueHeaderData(this);
            bodyList = new List<GiftVouchersIssueHeaderData>();
            RandomNumberList = new List<string>();

            //Filling Master data of  Header
            FillHeaderMasterDataByLoginSession();
        }

        #region Methods

        /// <summary>
        /// Replaces six lists with fresh results, one per MstTypeId; BranchList and
        /// IncomeAccountList are not touched here.
        /// </summary>
        public void FillHeaderMasterDataByLoginSession()
        {
            GiftVoucherList = lh.GetCommonMstDataList(MstTypeId.GIFTVOUCHER);
            AgentList = lh.GetCommonMstDataList(MstTypeId.AGENT);
            TransporterList = lh.GetCommonMstDataList(MstTypeId.TRANSPORTER);
            VoucherTypeList = lh.GetCommonMstDataList(MstTypeId.VOUCHERTYPE);
            ExecutiveList = lh.GetCommonMstDataList(MstTypeId.EXECUTIVE);
            CostCentreList = lh.GetCommonMstDataList(MstTypeId.COSTCENTRE);
        }

        /// <summary>
        /// Resets text fields to empty, dates to the current time and numbers to zero, leaving
        /// branch, account, agent and other selections as they were.
        /// </summary>
        public void ClearingTextFields()
        {

            _headerData.RefBillNo = string.Empty;

            _headerData.Broker = string.Empty;

            _headerData.Waybill = string.Empty;

            _headerData.Vehicle = string.Empty;

            _headerData.Driver = string.Empty;

            _headerData.Remarks = string.Empty;

            _headerData.LRNo = string.Empty;

            _headerData.LRDate = DateTime.Now;

            _headerData.RefBillDate = DateTime.Now;

            _headerData.VoucherSeries = string.Empty;

            _headerData.VoucherNo = 0;

            _headerData.Qty = 0;

            _headerData.VoucherValue = 0;

            _headerData.GiftVoucher = null;

            // A new CommonMstData rather than null keeps _headerData.GiftVoucher.Id readable by
            // GetHeaderDataXElement and GetBodyDataXElement.
            _headerData.GiftVoucher = new CommonMstData();

            _headerData.ExpiryDate = DateTime.Now;
        }

        /// <summary>
        /// Every selection read here (Branch, IncomeAccount, GiftVoucher, Agent, Transporter,
        /// VoucherType, Executive, CostCentre, Currency) must be non-null, or reading its Id throws
        /// a NullReferenceException.
        /// </summary>
        public XElement GetHeaderDataXElement()
        {
            XElement headerXEle = new XElement("Header");


            // Fields this screen does not use are sent as 0, so the element always has the same
            // set of attributes. Some values travel under other names: ExpiryDate as DueDate,
            // GiftVoucher as ContraAccountId and Qty as ExchangeRate. HeaderFillingValues reads
            // them back by the same names.
            XElement headDataEle = new XElement("HeaderData",
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _transId),
                    new XAttribute("Date", _headerData.DateAsString),
                    new XAttribute("DueDate", _headerData.ExpiryDateAsString),
                    new XAttribute("BranchId", _headerData.Branch.Id), //Branch
                    new XAttribute("LocationId", 0), //Location
                    new XAttribute("WarehouseId", 0), //Warehouse
                    new XAttribute("AccountId", _headerData.IncomeAccount.Id), //PartyAcc
                    new XAttribute("ContraAccountId", _headerData.GiftVoucher.Id), //SalesAcc,
                    new XAttribute("VATAccountId", 0), //VATAccountId
                    new XAttribute("RoundoffAccountId", 0), //RoundoffAccountId
                    new XAttribute("TaxTypeId", 0), //TaxTypeId,
                    new XAttribute("PriceListId", 0), //PriceList
                    new XAttribute("AgentId", _headerData.Agent.Id), //Agent
                    new XAttribute("TransporterId", _headerData.Transporter.Id), //Transporter
                    new XAttribute("VoucherTypeId", _headerData.VoucherType.Id), //VoucherType
                    new XAttribute("ExecutiveId", _headerData.Executive.Id), //Executive
                    new XAttribute("DepartmentId", 0), //Department
                    new XAttribute("DivisionId", 0), //Division
                    new XAttribute("ProjectId", 0), //Project
                    new XAttribute("ProfitCentreId", 0), //ProfitCentre
                    new XAttribute("CostCentreId", _headerData.CostCentre.Id),  //CostCentre
                    new XAttribute("AreaId", 0), //Area
                    new XAttribute("BeatId", 0), //Beat
                    new XAttribute("RouteId", 0), //Route
                    new XAttribute("OrderVNoId", 0), //OrderNoVNoId
                    new XAttribute("MRVNoId", 0), //MRVNoId
                    new XAttribute("RefBillNo", _headerData.RefBillNo),
                    new XAttribute("RefBillDate", _headerData.RefBillDateAsString),
                    new XAttribute("LRNo", _headerData.LRNo),
                    new XAttribute("LRDate", _headerData.LRDateAsString),
                    new XAttribute("Remarks", _headerData.Remarks),
                    new XAttribute("CSTAccountId", 0), //CSTAccountId
                    new XAttribute("TaxClassId", 0), //TaxClassId
                    new XAttribute("ServiceTaxAccountId", 0), //ServiceTaxAccountId
                    new XAttribute("BEDAccountId", 0), //BEDAccountId
                    new XAttribute("EdCessAccountId", 0), //EdCessAccountId
                    new XAttribute("SHEdCessAccountId", 0), //SHEdCessAccountId
                    new XAttribute("Broker", _headerData.Broker),
                    new XAttribute("Waybill", _headerData.Waybill),
                    new XAttribute("Vehicle", _headerData.Vehicle),
                    new XAttribute("Driver", _headerData.Driver),
                    new XAttribute("CurrencyId", _headerData.Currency.Id), //Currency
                    new XAttribute("ExchangeRateTypeId", 0),
                    new XAttribute("ExchangeRate", Convert.ToInt32(_headerData.Qty)), //Qty
                    new XAttribute("BinId", 0),
                    new XAttribute("BRSStatus", string.Empty), //BRS Status
                    new XAttribute("BRSClearDate", LoginUserSession._defaultDate)); //BRS ClearDate

            headerXEle.Add(headDataEle);

            return headerXEle;
        }

        /// <summary>
        /// Returns true only when the date string is non-empty, branch, income account and gift
        /// voucher are set with positive Ids, and Qty and VoucherValue are above zero; for example,
        /// Qty 0 gives false.
        /// </summary>
        public bool DoHeaderTransactionValidationForGiftVouchersIssue()
        {
            // The null checks come first so that the Id reads in the inner test cannot throw; &&
            // stops at the first false.
            if (!string.IsNullOrEmpty(_headerData.DateAsString) && _headerData.Branch != null && _headerData.IncomeAccount != null && _headerData.GiftVoucher != null)
            {
                if (_headerData.Branch.Id > 0 && _headerData.IncomeAccount.Id > 0 && _headerData.GiftVoucher.Id > 0 && _headerData.Qty > 0 && _headerData.VoucherValue > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Only elements two levels below the root are examined; a Header there is applied only
        /// when requiredClear is set, while GiftVoucherBarcodes is always loaded. If several match,
        /// later headers overwrite earlier values and the last barcode set wins, because each load
        /// clears bodyList.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNo(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            foreach (var item in editedDataXEle.Elements())
            {
                foreach (var item1 in item.Elements())
                {
                    //Insert into HeaderData
                    if (item1.Name.ToString() == "Header")
                    {
                        if (requiredClear)
                        {
                            HeaderFillingValues(item1, editMode);
                        }
                    }
                    //Insert into BodyData
                    if (item1.Name.ToString() == "GiftVoucherBarcodes")
                    {
                        BodyFillingValues(item1);
                    }
                }
            }
        }

        /// <summary>
        /// Each child of Header is applied in turn. Edit mode keeps the stored TransId and Date;
        /// otherwise _transId becomes 0 and Date becomes now. DueDate, BranchId, AccountId,
        /// ContraAccountId, ExchangeRate, RefBillNo, RefBillDate and Remarks must be present, or
        /// .Value throws. Guarded attributes that are missing leave the current value unchanged.
        /// </summary>
        public void HeaderFillingValues(XElement headerXEle, bool editMode)
        {
            foreach (var item in headerXEle.Elements())
            {
                if (editMode)
                {
                    _transId = Convert.ToInt64(item.Attribute("TransId").Value);
                    _headerData.Date = Convert.ToDateTime(item.Attribute("Date").Value);
                }
                else
                {
                    _transId = 0;
                    _headerData.Date = DateTime.Now;
                }
                _headerData.ExpiryDate = Convert.ToDateTime(item.Attribute("DueDate").Value);
                // The record is fetched by Id and then matched against BranchList, and that result
                // is what gets stored; the account and gift voucher below follow the same pattern.
                CommonMstData BranchData = lh.GetMasterDataFromDataBaseUsingMstId(item.Attribute("BranchId").Value);
                _headerData.Branch = lh.ValidateWithGivenIdAndList(BranchData, BranchList);
                CommonMstData AccountData = lh.GetMasterDataFromDataBaseUsingMstId(item.Attribute("AccountId").Value);
                _headerData.IncomeAccount = lh.ValidateWithGivenIdAndList(AccountData, IncomeAccountList);
                CommonMstData GiftVoucherData = lh.GetMasterDataFromDataBaseUsingMstId(item.Attribute("ContraAccountId").Value);
                _headerData.GiftVoucher = lh.ValidateWithGivenIdAndList(GiftVoucherData, GiftVoucherList);
                if (item.Attribute("AgentId") != null) _headerData.Agent = lh.GetCommonMstData(item.Attribute("AgentId").Value);
                if (item.Attribute("TransporterId") != null) _headerData.Transporter = lh.GetCommonMstData(item.Attribute("TransporterId").Value);
                if (item.Attribute("VoucherTypeId") != null) _headerData.VoucherType = lh.GetCommonMstData(item.Attribute("VoucherTypeId").Value);
                if (item.Attribute("ExecutiveId") != null) _headerData.Executive = lh.GetCommonMstData(item.Attribute("ExecutiveId").Value);
                if (item.Attribute("CostCentreId") != null) _headerData.CostCentre = lh.GetCommonMstData(item.Attribute("CostCentreId").Value);
                // Parsing as decimal first accepts text such as "5.00", which gives 5; "2.5"
                // becomes 2, because Convert.ToInt32 rounds a decimal to the nearest even number.
                _headerData.Qty = Convert.ToInt32(Convert.ToDecimal(item.Attribute("ExchangeRate").Value));
                _headerData.RefBillNo = item.Attribute("RefBillNo").Value;
                _headerData.RefBillDate = Convert.ToDateTime(item.Attribute("RefBillDate").Value);
                if (item.Attribute("LRNo") != null)
                {
                    _headerData.LRNo = item.Attribute("LRNo").Value;
                }
                if (item.Attribute("LRDate") != null)
                {
                    _headerData.LRDate = Convert.ToDateTime(item.Attribute("LRDate").Value);
                }
                if (item.Attribute("Broker") != null)
                {
                    _headerData.Broker = item.Attribute("Broker").Value;
                }
                if (item.Attribute("Waybill") != null)
                {
                    _headerData.Waybill = item.Attribute("Waybill").Value;
                }
                if (item.Attribute("Vehicle") != null)
                {
                    _headerData.Vehicle = item.Attribute("Vehicle").Value;
                }
                if (item.Attribute("Driver") != null)
                {
                    _headerData.Driver = item.Attribute("Driver").Value;
                }
                _headerData.Remarks = item.Attribute("Remarks").Value;
            }
        }

        /// <summary>
        /// bodyList is cleared first, so each load replaces the rows rather than adding to them.
        /// </summary>
        public void BodyFillingValues(XElement BodyXEle)
        {
            bodyList.Clear();
            foreach (var item in BodyXEle.Elements())
            {
                GiftVouchersIssueHeaderData giftVoucherGenBody = new GiftVouchersIssueHeaderData();
                // One row is built per child element, and all of these attributes must be present.
                giftVoucherGenBody.GiftVoucherNo = Convert.ToString(item.Attribute("GiftVoucherNo").Value);
                giftVoucherGenBody.RNo = Convert.ToInt32(item.Attribute("RNo").Value);
                CommonMstData BranchData = lh.GetMasterDataFromDataBaseUsingMstId(item.Attribute("BranchId").Value);
                giftVoucherGenBody.Branch = lh.ValidateWithGivenIdAndList(BranchData, BranchList);
                CommonMstData GiftMstData = lh.GetMasterDataFromDataBaseUsingMstId(item.Attribute("GiftVoucherId").Value);
                giftVoucherGenBody.GiftVoucher = lh.ValidateWithGivenIdAndList(GiftMstData, GiftVoucherList);
                giftVoucherGenBody.Validity = Convert.ToInt32(item.Attribute("Validity").Value);
                giftVoucherGenBody.ExpiryDate = Convert.ToDateTime(item.Attribute("ExpiryDate").Value);
                giftVoucherGenBody.Qty = Convert.ToInt32(Convert.ToDecimal(item.Attribute("InputQty").Value));
                // Every row also overwrites the header's VoucherValue, so the header ends up with
                // the last row's Value; with no rows it keeps its earlier value.
                _headerData.VoucherValue = Convert.ToDecimal(item.Attribute("Value").Value);
                giftVoucherGenBody.VoucherValue = Convert.ToDecimal(item.Attribute("Value").Value);
                giftVoucherGenBody.Date = Convert.ToDateTime(item.Attribute("IssuedDate").Value);
                giftVoucherGenBody.Remarks = item.Attribute("Remarks").Value;
                bodyList.Add(giftVoucherGenBody);
            }
        }


        /// <summary>
        /// Every row takes branch, gift voucher, validity, expiry, value, date and remarks from the
        /// header; only the number and RNo differ between rows. An empty RandomNumberList gives an
        /// empty GiftVoucherBarcodes element.
        /// </summary>
        public XElement GetBodyDataXElement()
        {
            XElement bodyXEle = new XElement("GiftVoucherBarcodes");
            // RNo counts from 1 in list order, so ["A", "B"] gives RNo 1 for "A" and 2 for "B".
            int RNo = 0;
            foreach (var item in RandomNumberList)
            {
                RNo++;
                XElement articleXele = new VoucherDataHelper().GetGiftVoucherBarcodesXElement(_menuItemId, _transId, item, RNo, _headerData.Branch.Id, _headerData.GiftVoucher.Id, _headerData.Validity, _headerData.ExpiryDateAsString, 1, 0, _headerData.VoucherValue, _headerData.DateAsString, _headerData.Remarks);
                bodyXEle.Add(articleXele);
            }
            return bodyXEle;
        }

        /// <summary>
        /// Reads the same RandomNumberList in the same order as GetBodyDataXElement, so the nth
        /// GiftVouchersData element matches the barcode row with RNo n.
        /// </summary>
        public XElement GetGiftVoucherNoXelement()
        {
            XElement giftVouchersXele = new XElement("GiftVouchers");
            foreach (var item in RandomNumberList)
            {
                XElement giftVoucherXele = new XElement("GiftVouchersData",
                                                       new XAttribute("GiftVoucherNo", item));
                giftVouchersXele.Add(giftVoucherXele);
            }
            return giftVouchersXele;
        }
        #endregion
    }
}
