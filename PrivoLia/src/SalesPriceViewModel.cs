/*
 * Holds the state of one sales price entry (a header, editable body rows and a one-row footer) and
 * converts it to and from XML. To save, GetChitFundsXElement writes the header and
 * GetBodyDataXElement or GetCheckInDataXElement writes the body rows. These borrow attribute names
 * from other transaction types to carry the price fields. On edit,
 * FillValuesOfTheTransactionForTheEditedVoucherNo reads those same names back through
 * HeaderFillingValues and BodyFillingValues. Every builder reads the shared _transId and
 * _headerData, so load a transaction before you rebuild its XML. The two validation methods gate
 * saving, and ClearingHeaderValues resets the header for a fresh entry.
 */
#region USING DIRECTIVES

using System;
using System.Linq;
using System.Xml.Linq;
using System.Windows;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using TalleTor.Helpers;
using TalleTor.DataModel;
using TalleTor.Constants;
using TalleTor.LandevelEnums;

#endregion

namespace PrivoLia
{
    public class SalesPriceViewModel
    {
        #region PROPERTIES

        /// <summary>
        /// The header being edited. Every XML builder reads its Product.Id, so Product must be set
        /// before any of them runs; DoHeaderTransactionValidation checks this.
        /// </summary>
        public SalesPriceHeaderData _headerData;

        /// <summary>
        /// Source for the price list choices offered by GetComboCheckBoxPriceList. It starts empty
        /// and no method in this class fills it.
        /// </summary>
        public List<CommonMstData> PriceList = new List<CommonMstData>();

        /// <summary>
        /// Replaced in the constructor by the Session master data list from ListHelper.
        /// </summary>
        public List<CommonMstData> UnitList = new List<CommonMstData>();

        /// <summary>
        /// The list HeaderFillingValues searches to resolve the header product by Id. It must hold
        /// the matching entry before a header is loaded, because no method in this class fills it.
        /// </summary>
        public List<CommonMstData> ProductList = new List<CommonMstData>();

        /// <summary>
        /// Editable price rows. BodyFillingValues clears and refills it, and the XML builders and
        /// DoBodyTransactionValidation iterate it in order.
        /// </summary>
        public ObservableCollection<SalesPriceBodyData> _bodyDataSource;

        /// <summary>
        /// Seeded with a single empty row in the constructor, so it is never empty after
        /// construction.
        /// </summary>
        public ObservableCollection<SalesPriceBodyData> _footerDataSource;

        public List<ReportSelectionCommonMstData> ComboCheckBoxPriceList;

        private ListHelper lh;

        /// <summary>
        /// Transaction id written into every XML element. It is 0 for a new entry and is set from
        /// the TransId attribute when HeaderFillingValues runs in edit mode.
        /// </summary>
        public long _transId;

        #endregion

        #region FUNCTIONS

        /// <summary>
        /// Builds the empty header, body and footer first. ListHelper must exist before
        /// FillHeaderMasterDataByLoginSession runs, because that call uses lh.
        /// </summary>
        public SalesPriceViewModel()
        {
            _headerData = new SalesPriceHeaderData();
            _bodyDataSource = new ObservableCollection<SalesPriceBodyData>();
            _footerDataSource = new ObservableCollection<SalesPriceBodyData>();
            _footerDataSource.Add(new SalesPriceBodyData());
            lh = new ListHelper();
            ComboCheckBoxPriceList = new List<ReportSelectionCommonMstData>();
            FillHeaderMasterDataByLoginSession();
        }

        /// <summary>
        /// Overwrites UnitList and does not merge into it, so calling it again discards the
        /// previous contents.
        /// </summary>
        public void FillHeaderMasterDataByLoginSession()
        {
            UnitList = lh.GetCommonMstDataList(MstTypeId.Session);
        }

        /// <summary>
        /// Builds a selection list whose first entry has Id 0 and the text of Options.All. It then
        /// adds one entry per PriceList item, copying Id, Name, TypeId and GroupId. With an empty
        /// PriceList the result holds only the All entry. The result is returned and is not stored
        /// in ComboCheckBoxPriceList.
        /// </summary>
        public List<ReportSelectionCommonMstData> GetComboCheckBoxPriceList()
        {
            var rsmData = new List<ReportSelectionCommonMstData>();
            rsmData.Add(new ReportSelectionCommonMstData(0, Options.All.ToString()));

            foreach (var item in PriceList)
            {
                var rsmTempData = new ReportSelectionCommonMstData(item.Id, item.Name);
                rsmTempData.TypeId = item.TypeId;
                rsmTempData.GroupId = item.GroupId;

                rsmData.Add(rsmTempData);
            }
            return rsmData;
        }
        
        /// <summary>
        /// Writes the header as one ChitFundPaymentsData element inside ChitFundPayments. The price
        /// values travel under borrowed names: Product.Id goes under BranchId, MarkUp under IC,
        /// MarkDown under BankCharges, NewMinRate under AuctionPenality, NewMaxRate under InstDues,
        /// NewSRate under LCR, NewSDiscRate under Payment, and EffectiveFrom under InstrumentDate.
        /// HeaderFillingValues reads exactly these names back, so a rename here must be made there
        /// too. Every other attribute is a fixed 0 or empty string.
        /// </summary>
        public XElement GetChitFundsXElement()
        {
            XElement checkInsXEle = new XElement("ChitFundPayments");

           
                XElement checkInXEle = new XElement("ChitFundPaymentsData",
                                new XAttribute(PrivoLia.Attributes.MenuItemId.ToString(), Convert.ToInt32(MenuItemId.RatesMaster)),
                                new XAttribute(PrivoLia.Attributes.TransId.ToString(), _transId),
                                new XAttribute(PrivoLia.Attributes.Date.ToString(), _headerData.DateAsString),
                                new XAttribute(PrivoLia.Attributes.BranchId.ToString(), _headerData.Product.Id),
                                new XAttribute(PrivoLia.Attributes.ChitName.ToString(), string.Empty),
                                new XAttribute(PrivoLia.Attributes.TicketNo.ToString(), 0),
                                new XAttribute(PrivoLia.Attributes.AuctionNo.ToString(), 0),
                                new XAttribute(PrivoLia.Attributes.IC.ToString(), _headerData.MarkUp),
                                new XAttribute(PrivoLia.Attributes.BankCharges.ToString(), _headerData.MarkDown),
                                new XAttribute(PrivoLia.Attributes.AuctionPenality.ToString(), _headerData.NewMinRate),
                                new XAttribute(PrivoLia.Attributes.InstDues.ToString(), _headerData.NewMaxRate),
                                new XAttribute(PrivoLia.Attributes.LCR.ToString(), _headerData.NewSRate),
                                new XAttribute(PrivoLia.Attributes.Payment.ToString(), _headerData.NewSDiscRate),
                                new XAttribute(PrivoLia.Attributes.PaymentId.ToString(), 0),
                                new XAttribute(PrivoLia.Attributes.InstrumentNo.ToString(), string.Empty),
                                new XAttribute(PrivoLia.Attributes.InstrumentDetails.ToString(), string.Empty),
                                new XAttribute(PrivoLia.Attributes.InstrumentDate.ToString(), _headerData.EffectiveFrom),
                                new XAttribute(PrivoLia.Attributes.Balance.ToString(), 0),
                                new XAttribute(PrivoLia.Attributes.AuctionAmount.ToString(), 0),
                                new XAttribute(PrivoLia.Attributes.ChitNameId.ToString(), 0)
                               );
                checkInsXEle.Add(checkInXEle);
            
            return checkInsXEle;
        }

        /// <summary>
        /// Writes one RatesData element per body row that has a price list with Id above 0; other
        /// rows are skipped silently. Each included row gets a running position in data.RNo,
        /// restarting at 1. Its RNo attribute continues from the stored maximum instead. For
        /// example, with a stored maximum of 7 and two included rows, the attributes are 8 and 9
        /// while data.RNo becomes 1 and 2.
        /// </summary>
        public XElement GetBodyDataXElement()
        {
            XElement ratesXEle = new XElement("Rates");

            int i = 0;
            // Fetched once before the loop, so new row numbers follow whatever the database
            // already holds for this product and transaction.
            int rowNo = GetRatesMaxRowNo();
            foreach (var data in _bodyDataSource)
            {
                // Only rows with a chosen price list count toward numbering, so skipped rows leave
                // no gaps in either sequence.
                if ((data.PriceList != null && data.PriceList.Id > 0))
                {
                    i++;
                    data.RNo = i;
                    rowNo++;


                    XElement rateXEle = new XElement("RatesData",
                                  new XAttribute(Attributes.MenuItemId.ToString(), Convert.ToInt32(MenuItemId.RatesMaster)),
                                  new XAttribute(Attributes.TransId.ToString(), _transId),
                                  new XAttribute(Attributes.RNo.ToString(), rowNo),
                                  new XAttribute(Attributes.MstId.ToString(), _headerData.Product.Id),
                                  new XAttribute(Attributes.EffectiveFrom.ToString(), _headerData.EffectiveFromAsString),
                                  new XAttribute(Attributes.PriceListId.ToString(), data.PriceList.Id),
                                  new XAttribute(Attributes.Rate.ToString(), data.NewSRate),
                                  new XAttribute(Attributes.MRP.ToString(), 0),
                                  new XAttribute(Attributes.DiscRate.ToString(), data.NewSDiscRate),  
                                  new XAttribute(Attributes.Disc.ToString(), 0),                                  
                                  new XAttribute(Attributes.UnitId.ToString(), data.Unit.Id),
                                  new XAttribute(Attributes.MinRate.ToString(), data.NewMinRate),
                                  new XAttribute(Attributes.MaxRate.ToString(), data.NewMaxRate),
                                  new XAttribute(Attributes.NLC.ToString(), 0)
                                 );
                    ratesXEle.Add(rateXEle);
                }
            }

            return ratesXEle;
        }

        /// <summary>
        /// Writes every body row, with no filter, as a RoomCheckInData element. The price fields
        /// travel under borrowed names: Rate as RoomRent, MinRate as DiscRate, MaxRate as Disc,
        /// DiscRate as GuestCharge, NewMinRate as VATRate, NewMaxRate as VAT, NewSRate as STRate
        /// and NewSDiscRate as ST. The row's EffectiveFrom text goes under Name and Unit.Id under
        /// AgentId. BodyFillingValues reads back these same names. RNo is the 1-based position of
        /// the row in _bodyDataSource.
        /// </summary>
        public XElement GetCheckInDataXElement()
        {
            XElement checkInsXEle = new XElement("RoomCheckIn");

            int i = 0;
            foreach (var data in _bodyDataSource)
            {
                i++;
                XElement checkInXEle = new XElement("RoomCheckInData",

                               new XAttribute(PrivoLia.Attributes.MenuItemId.ToString(), Convert.ToInt32(MenuItemId.RatesMaster)),
                               new XAttribute(PrivoLia.Attributes.TransId.ToString(), _transId),
                                new XAttribute(Attributes.Date.ToString(), _headerData.DateAsString),

                                new XAttribute(Attributes.BranchId.ToString(), _headerData.Branch.Id),
                                new XAttribute(Attributes.ExecutiveId.ToString(), _headerData.Product.Id),


                                new XAttribute(Attributes.PriceListId.ToString(), data.PriceList.Id),
                                new XAttribute(Attributes.AgentId.ToString(), data.Unit.Id),
                                new XAttribute(Attributes.Name.ToString(), data.EffectiveFrom),
                                new XAttribute(Attributes.LastName.ToString(), string.Empty),
                                new XAttribute(Attributes.Age.ToString(), 0),
                                new XAttribute(Attributes.GenderId.ToString(), 0),

                                new XAttribute(Attributes.CompanyId.ToString(), 0),
                                new XAttribute(Attributes.Address1.ToString(), string.Empty),
                                new XAttribute(Attributes.Address2.ToString(), string.Empty),
                                new XAttribute(Attributes.City.ToString(), string.Empty),
                                new XAttribute(Attributes.Pin.ToString(), string.Empty),
                                new XAttribute(Attributes.Phone.ToString(), string.Empty),
                                new XAttribute(Attributes.Mobile.ToString(), string.Empty),
                                new XAttribute(Attributes.Email.ToString(), string.Empty),
                                new XAttribute(Attributes.ComingFrom.ToString(), string.Empty),
                                new XAttribute(Attributes.PurposeId.ToString(), 0),
                                new XAttribute(Attributes.IdProofId.ToString(), 0),
                                new XAttribute(Attributes.IdProofPath.ToString(), string.Empty),
                                new XAttribute(Attributes.Gents.ToString(), 0),
                                new XAttribute(Attributes.Ladies.ToString(), 0),
                                new XAttribute(Attributes.Children.ToString(), 0),
                                new XAttribute(Attributes.TotalNumbers.ToString(), 0),

                                new XAttribute(Attributes.CheckInDate.ToString(), string.Empty),
                                new XAttribute(Attributes.CheckInTime.ToString(), string.Empty),
                                new XAttribute(Attributes.Days.ToString(), 0),
                                new XAttribute(Attributes.RoomId.ToString(), 0),
                                new XAttribute(Attributes.RoomTypeId.ToString(), 0),
                                new XAttribute(Attributes.SingleOccupancy.ToString(), 0),
                                new XAttribute(Attributes.RoomRent.ToString(), data.Rate),
                                new XAttribute(Attributes.DiscRate.ToString(), data.MinRate),
                                new XAttribute(Attributes.Disc.ToString(), data.MaxRate),
                                new XAttribute(Attributes.GuestCharge.ToString(), data.DiscRate),
                                new XAttribute(Attributes.TotalAmount.ToString(), 0),
                                new XAttribute(Attributes.AdvanceAccountId.ToString(), 0),
                                new XAttribute(Attributes.AdvancePaid.ToString(), 0),
                                new XAttribute(Attributes.Balance.ToString(), 0),
                                new XAttribute(Attributes.ReservationNo.ToString(), string.Empty),
                                new XAttribute(Attributes.Remarks.ToString(), string.Empty),
                                new XAttribute(Attributes.TaxClassId.ToString(), 0),
                                new XAttribute(Attributes.VATRate.ToString(), data.NewMinRate),
                                new XAttribute(Attributes.VAT.ToString(), data.NewMaxRate),
                                new XAttribute(Attributes.STRate.ToString(), data.NewSRate),
                                new XAttribute(Attributes.ST.ToString(), data.NewSDiscRate),
                                new XAttribute(Attributes.EffectiveCheckInDate.ToString(), string.Empty),
                                new XAttribute(Attributes.EffectiveCheckInTime.ToString(), string.Empty),
                                new XAttribute(Attributes.RoomRentPerDay.ToString(), 0),
                                new XAttribute(Attributes.DiscPerDay.ToString(), 0),
                                new XAttribute(Attributes.VATPerDay.ToString(), 0),
                                new XAttribute(Attributes.STPerDay.ToString(), 0),
                                new XAttribute(Attributes.GuestChargePerDay.ToString(), 0),
                                new XAttribute(Attributes.TotalAmountPerDay.ToString(), 0),
                                new XAttribute(Attributes.LuxuryTaxRate.ToString(), 0),
                                new XAttribute(Attributes.LuxuryTaxPerDay.ToString(), 0),
                                new XAttribute(Attributes.LuxuryTax.ToString(), 0),
                                new XAttribute(Attributes.FinalDiscRate.ToString(), 0),
                                new XAttribute(Attributes.FinalDisc.ToString(), 0),
                                new XAttribute(Attributes.FinalDiscPerDay.ToString(), 0),
                                new XAttribute(Attributes.RNo.ToString(), i),                       
                                new XAttribute(Attributes.EffectiveDays.ToString(), 0)
                               );
                checkInsXEle.Add(checkInXEle);
            }
            return checkInsXEle;
        }

        /// <summary>
        /// Builds a one-element request carrying the header product id and _transId, and runs the
        /// select-max-row-number procedure through DataConnHelper. An empty result gives 0. A
        /// non-numeric result also gives 0, because int.TryParse sets its out value to 0 when it
        /// fails. For example, "12" gives 12 and "abc" gives 0.
        /// </summary>
        private int GetRatesMaxRowNo()
        {
            int rowNo = 0;
            XElement ratesXEle = new XElement("Rates",
                                  new XElement("RatesData",
                                  new XAttribute(Attributes.ProductId.ToString(), _headerData.Product.Id),
                                  new XAttribute(Attributes.TransId.ToString(), _transId)
                                  ));

            string rNo = new DataConnHelper().GetResultFromDataBase(SPName.LANDEVEL_OPEN_TEST_Products_SELECT_MAX_RNO.ToString(), ratesXEle, TransType.GetRate.ToString());

            if (!string.IsNullOrEmpty(rNo))
            {
                int.TryParse(rNo, out rowNo);
            }
            return rowNo;
        }

        /// <summary>
        /// Walks the grandchildren of the given element. A Header child is loaded in edit mode, so
        /// the transaction id and date come from the XML. A Products child replaces the body rows
        /// only when requiredClear is true; otherwise the current rows are kept. Any other element
        /// names are ignored.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNo(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            foreach (var element in editedDataXEle.Elements())
            {
                foreach (var ele in element.Elements())
                {
                    if (ele.Name.ToString() == PrivoLia.Attributes.Header.ToString())
                    {
                        HeaderFillingValues(ele, true);
                    }
                    else if (ele.Name.ToString() == PrivoLia.Attributes.Products.ToString())
                    {
                        if (requiredClear)
                        {
                            BodyFillingValues(ele, true);
                        }
                    }

                }

            }
        }

        /// <summary>
        /// Processes each child of the header element in turn, so when there are several children
        /// the last one wins. In edit mode the TransId and Date attributes are required, and a
        /// missing one stops the load with an exception. Otherwise _transId is reset to 0 and the
        /// date to now.
        /// </summary>
        public void HeaderFillingValues(XElement headerXEle, bool editMode)
        {

            foreach (var ele in headerXEle.Elements())
            {
                if (editMode)
                {
                    _transId = Convert.ToInt64(ele.Attribute(PrivoLia.Attributes.TransId.ToString()).Value);
                    _headerData.Date = Convert.ToDateTime(ele.Attribute(PrivoLia.Attributes.Date.ToString()).Value);
                }
                else
                {
                    _transId = 0;
                    _headerData.Date = System.DateTime.Now;
                }

                                
                // The product arrives under the BranchId attribute, as written by
                // GetChitFundsXElement. It is resolved to master data and then matched by Id in
                // ProductList, so the header ends up holding the ProductList instance.
                CommonMstData cmd = lh.GetMasterDataFromDataBaseUsingMstId(ele.Attribute(PrivoLia.Attributes.BranchId.ToString()).Value);
                _headerData.Product = lh.GetCommonMstDataByGivenList(cmd.Id, ProductList);

                // Each optional attribute updates its field only when present; an absent one
                // leaves the current header value unchanged and does not reset it to zero.
                if (ele.Attribute(Attributes.InstrumentDate.ToString()) != null)
                {
                    _headerData.EffectiveFrom = Convert.ToDateTime(ele.Attribute(Attributes.InstrumentDate.ToString()).Value); ;
                }

                if (ele.Attribute(Attributes.IC.ToString()) != null)
                {
                    _headerData.MarkUp = Convert.ToDecimal(ele.Attribute(Attributes.IC.ToString()).Value);
                }

                if (ele.Attribute(Attributes.BankCharges.ToString()) != null)
                {
                    _headerData.MarkDown = Convert.ToDecimal(ele.Attribute(Attributes.BankCharges.ToString()).Value);
                }

                if (ele.Attribute(Attributes.AuctionPenality.ToString()) != null)
                {
                    _headerData.NewMinRate = Convert.ToDecimal(ele.Attribute(Attributes.AuctionPenality.ToString()).Value);
                }

                if (ele.Attribute(Attributes.InstDues.ToString()) != null)
                {
                    _headerData.NewMaxRate = Convert.ToDecimal(ele.Attribute(Attributes.InstDues.ToString()).Value);
                }

                if (ele.Attribute(Attributes.LCR.ToString()) != null)
                {
                    _headerData.NewSRate = Convert.ToDecimal(ele.Attribute(Attributes.LCR.ToString()).Value);
                }

                if (ele.Attribute(Attributes.Payment.ToString()) != null)
                {
                    _headerData.NewSDiscRate = Convert.ToDecimal(ele.Attribute(Attributes.Payment.ToString()).Value);
                }
                


            }
        }

        /// <summary>
        /// Discards all current rows before adding one row per child element, so the body always
        /// mirrors the XML exactly. PriceListId is required on every child, while the other
        /// attributes are optional and leave the new row's defaults when absent. The attribute
        /// names match those written by GetCheckInDataXElement.
        /// </summary>
        public void BodyFillingValues(XElement headerXEle, bool editMode)
        {
            _bodyDataSource.Clear();
            foreach (var ele in headerXEle.Elements())
            {
                SalesPriceBodyData bodyData = new SalesPriceBodyData();


                CommonMstData cmd = lh.GetMasterDataFromDataBaseUsingMstId(ele.Attribute(Attributes.PriceListId.ToString()).Value);

                bodyData.PriceList = cmd;
                
                if (ele.Attribute(Attributes.AgentId.ToString()) != null)
                {
                    // The unit comes from the AgentId attribute, matching the name
                    // GetCheckInDataXElement uses for Unit.Id.
                    bodyData.Unit = lh.GetCommonMstData(ele.Attribute(Attributes.AgentId.ToString()).Value);
                }
                if (ele.Attribute(Attributes.Name.ToString()) != null)
                {
                    // EffectiveFrom is kept as the raw attribute text with no date parsing.
                    bodyData.EffectiveFrom = ele.Attribute(Attributes.Name.ToString()).Value;
                }
                if (ele.Attribute(Attributes.RoomRent.ToString()) != null)
                {
                    bodyData.Rate = Convert.ToDecimal(ele.Attribute(Attributes.RoomRent.ToString()).Value);
                }
                if (ele.Attribute(Attributes.DiscRate.ToString()) != null)
                {
                    bodyData.MinRate = Convert.ToDecimal(ele.Attribute(Attributes.DiscRate.ToString()).Value);
                }
                if (ele.Attribute(Attributes.Disc.ToString()) != null)
                {
                    bodyData.MaxRate = Convert.ToDecimal(ele.Attribute(Attributes.Disc.ToString()).Value);
                }
                if (ele.Attribute(Attributes.GuestCharge.ToString()) != null)
                {
                    bodyData.DiscRate = Convert.ToDecimal(ele.Attribute(Attributes.GuestCharge.ToString()).Value);
                }

                if (ele.Attribute(Attributes.STRate.ToString()) != null)
                {
                    bodyData.NewSRate = Convert.ToDecimal(ele.Attribute(Attributes.STRate.ToString()).Value);
                }

                if (ele.Attribute(Attributes.VATRate.ToString()) != null)
                {
                    bodyData.NewMinRate = Convert.ToDecimal(ele.Attribute(Attributes.VATRate.ToString()).Value);
                }

                if (ele.Attribute(Attributes.VAT.ToString()) != null)
                {
                    bodyData.NewMaxRate = Convert.ToDecimal(ele.Attribute(Attributes.VAT.ToString()).Value);
                }

                if (ele.Attribute(Attributes.ST.ToString()) != null)
                {
                    bodyData.NewSDiscRate = Convert.ToDecimal(ele.Attribute(Attributes.ST.ToString()).Value);
                }

                _bodyDataSource.Add(bodyData);
                }
                    
        }

        /// <summary>
        /// Returns true only when the effective date text is non-empty and a product with Id above
        /// 0 is chosen. A null product gives false before its Id is read.
        /// </summary>
        public bool DoHeaderTransactionValidation()
        {
            if (!string.IsNullOrEmpty(_headerData.EffectiveFromAsString) && _headerData.Product != null)
            {
                if (_headerData.Product.Id > 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// An empty body returns false. Rows with no price list are skipped. The first row with a
        /// price list whose PriceList Id, Unit Id or NewSRate is not above 0 returns false
        /// immediately. Otherwise the result is true only if at least one row passed. For example,
        /// a valid row plus a row with no price list gives true, while a body whose only row has no
        /// price list gives false.
        /// </summary>
        public bool DoBodyTransactionValidation()
        {
            bool value = false;

            if (_bodyDataSource.Count > 0)
            {
                int count = 0;
                foreach (var data in _bodyDataSource)
                {
                    count++;

                    if (count <= _bodyDataSource.Count)
                    {
                        if (data.PriceList != null)
                        {

                            if (data.PriceList.Id > 0 && data.Unit.Id > 0 && data.NewSRate > 0)
                            {
                                value = true;
                            }
                            else
                            {
                                return false;
                            }
                        }
                    }
                }
            }
            return value;
        }

        /// <summary>
        /// Resets the date to now, the product to null and the six rate and markup values to 0.
        /// EffectiveFrom, Branch, _transId and the body rows are left unchanged, so clear those
        /// separately when starting a new entry.
        /// </summary>
        public void ClearingHeaderValues()
        {
            _headerData.Date = System.DateTime.Now;
            _headerData.Product = null;
            _headerData.MarkUp = 0;
            _headerData.MarkDown = 0;
            _headerData.NewMinRate = 0;
            _headerData.NewMaxRate = 0;
            _headerData.NewSRate = 0;
            _headerData.NewSDiscRate = 0;

        }

        #endregion
    }
}
