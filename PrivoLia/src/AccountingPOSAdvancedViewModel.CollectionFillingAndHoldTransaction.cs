/*
 * Copies values between XML elements and this view model's sale state, in both directions.
 * CollectionFillingValues and SummaryFillingProcess read attributes from "CollectionData" and
 * "SummaryData" children into _headerData and _summaryData.
 * GetHeaderDataXElementForHoldTransaction and GetProductsDataXElementRowWiseForHoldTransaction
 * build "Header" and "Products" trees from the same _headerData and from the rows in
 * _bodyDataSource. The two expiry checks share one rule, tested against the server date.
 * SetPartyWisePriceListsBasedDiscRate settles which price list applies to the party, then calls
 * GetAndSetDiscSettingsData, which records in the discMember field which discount column that
 * price list drives.
 */
using System.Data;
using System.Linq;
using System.Xml.Linq;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using TalleTor.LandevelEnums;

namespace PrivoLia
{
    public partial class AccountingPOSAdvancedViewModel
    {
        #region OtherMethods

        /// <summary>
        /// Walks every direct child of headerXEle but reads only those named "CollectionData". Each
        /// attribute is applied only when present, so an absent attribute leaves the earlier value
        /// in place. If several CollectionData children exist, later ones overwrite earlier ones.
        /// Convert.ToDecimal parses with the current culture and throws FormatException on
        /// non-numeric text.
        /// </summary>
        public void CollectionFillingValues(XElement headerXEle)
        {
            foreach (var subXEle in headerXEle.Elements())
            {
                if (subXEle.Name.ToString() == "CollectionData")
                {
                    if (subXEle.Attribute("CreditVoucherAmount") != null)
                    {
                        _summaryData.CreditVoucherAmount = Convert.ToDecimal(subXEle.Attribute("CreditVoucherAmount").Value);
                    }

                    if (subXEle.Attribute("CashAccountId") != null)
                    {
                        // The id is first resolved to master data through lh, then checked against
                        // CashAccountList, so the account is taken from that list rather than
                        // straight from the lookup.
                        _headerData.CashAccount = lh.ValidateWithGivenIdAndList(lh.GetMasterDataFromDataBaseUsingMstId(subXEle.Attribute("CashAccountId").Value), CashAccountList);
                    }

                    if (subXEle.Attribute("CardAccountId") != null)
                    {
                        // Same two-step resolution as the cash account, checked against
                        // CardAccountList.
                        _headerData.CardAccount = lh.ValidateWithGivenIdAndList(lh.GetMasterDataFromDataBaseUsingMstId(subXEle.Attribute("CardAccountId").Value), CardAccountList);
                    }

                    if (subXEle.Attribute("VATAccountId") != null)
                    {
                        // VAT, round-off, loyalty and coupon accounts are assigned straight from
                        // the master-data lookup, with no list check.
                        _headerData.VATAccount = lh.GetMasterDataFromDataBaseUsingMstId(subXEle.Attribute("VATAccountId").Value);
                    }

                    if (subXEle.Attribute("RoundoffAccountId") != null)
                    {
                        _headerData.RoundoffAccount = lh.GetMasterDataFromDataBaseUsingMstId(subXEle.Attribute("RoundoffAccountId").Value);
                    }

                    if (subXEle.Attribute("Customer") != null)
                    {
                        _headerData.Customer = subXEle.Attribute("Customer").Value;
                    }

                    if (subXEle.Attribute("MobileNo") != null)
                    {
                        _headerData.MobileNo = subXEle.Attribute("MobileNo").Value;
                    }

                    if (subXEle.Attribute("Email") != null)
                    {
                        _headerData.Email = subXEle.Attribute("Email").Value;
                    }

                    if (subXEle.Attribute("Remarks") != null)
                    {
                        _headerData.Remarks = subXEle.Attribute("Remarks").Value;
                    }
                    if (subXEle.Attribute("InstrumentNo") != null)
                    {
                        // InstrumentNo is written to both CardNo fields so the header and the
                        // summary carry the same card number.
                        _headerData.CardNo = subXEle.Attribute("InstrumentNo").Value;
                        _summaryData.CardNo = subXEle.Attribute("InstrumentNo").Value;
                    }

                    if (subXEle.Attribute("LoyalityAccId") != null)
                    {
                        _headerData.LoyalityAccount = lh.GetMasterDataFromDataBaseUsingMstId(subXEle.Attribute("LoyalityAccId").Value);
                    }

                    if (subXEle.Attribute("CouponAccId") != null)
                    {
                        _headerData.CouponAccount = lh.GetMasterDataFromDataBaseUsingMstId(subXEle.Attribute("CouponAccId").Value);
                    }

                    if (subXEle.Attribute("Card") != null)
                    {
                        _summaryData.Card = Convert.ToDecimal(subXEle.Attribute("Card").Value);
                    }

                    if (subXEle.Attribute("BillValue") != null)
                    {
                        // The "BillValue" attribute here goes to EditBillValue, whereas
                        // SummaryFillingProcess puts an attribute of the same name into BillValue.
                        _summaryData.EditBillValue = Convert.ToDecimal(subXEle.Attribute("BillValue").Value);
                    }
                    if (subXEle.Attribute("RedimValue") != null)
                    {
                        _summaryData.RedimValue = Convert.ToDecimal(subXEle.Attribute("RedimValue").Value);
                    }
                    if (subXEle.Attribute("Cash") != null)
                    {
                        // The "Cash" attribute fills EditCash, not a plain cash field.
                        _summaryData.EditCash = Convert.ToDecimal(subXEle.Attribute("Cash").Value);
                    }
                }
            }
        }
     
        /// <summary>
        /// Reads "SummaryData" children of headerXEle into _summaryData in the same present-only
        /// manner as CollectionFillingValues. Attributes that are absent leave the existing summary
        /// values untouched.
        /// </summary>
        private void SummaryFillingProcess(XElement headerXEle)
        {
            foreach (var rowXElement in headerXEle.Elements())
            {
                if (rowXElement.Name.ToString() == "SummaryData")
                {
                    if (rowXElement.Attribute("RoundoffTypeId") != null)
                    {
                        // The attribute is converted inside the lambda, so it is parsed once per
                        // list entry. If no round-off type has the id, RoundoffType keeps its
                        // previous value. If several share the id, the first is used.
                        var roundoffType = roundoffTypeList.Where(x=>x.Id.Equals(Convert.ToInt64(rowXElement.Attribute("RoundoffTypeId").Value))).ToList();
                        if (roundoffType != null && roundoffType.Count > 0)
                        {
                            _summaryData.RoundoffType = roundoffType[0];
                        }
                    }

                    if (rowXElement.Attribute("Charges") != null) _summaryData.Charges = Convert.ToDecimal(rowXElement.Attribute("Charges").Value);

                    if (rowXElement.Attribute("Deductions") != null) _summaryData.Deductions = Convert.ToDecimal(rowXElement.Attribute("Deductions").Value);

                    
                    if (rowXElement.Attribute("BillDiscRate") != null)
                    {
                        // BillDiscRate is copied into both BillDiscRate and TempBillDiscAfterNet,
                        // so both start from the same rate.
                        _summaryData.BillDiscRate = Convert.ToDecimal(rowXElement.Attribute("BillDiscRate").Value);
                        _summaryData.TempBillDiscAfterNet = Convert.ToDecimal(rowXElement.Attribute("BillDiscRate").Value);
                    }
                    if (rowXElement.Attribute("BillValue") != null) _summaryData.BillValue = Convert.ToDecimal(rowXElement.Attribute("BillValue").Value);
                }
            }
        }
   
        /// <summary>
        /// Builds a "Header" element with a single "HeaderData" child for the current sale, tagged
        /// with the SalesInvoice menu item and _transId. Every navigation property read here
        /// (Branch, Location, Party, SalesAccount, VATAccount, RoundoffAccount, VoucherType,
        /// Executive, Division, PriceList, Agent, Transporter, CSTAccount, TaxClass, Currency,
        /// ExchangeRateType, StorageBin) must be non-null, or a NullReferenceException is thrown.
        /// Several ids are fixed at 0, and AreaId is fixed at 1. DueDate and RefBillDate take
        /// today's local date as yyyy-MM-dd, not the header date. Broker, Waybill and Vehicle carry
        /// Address1, Address2 and Address3.
        /// </summary>
        public XElement GetHeaderDataXElementForHoldTransaction()
        {
            XElement headerXEle = new XElement("Header");

            XElement headerDataXEle = new XElement("HeaderData",
                                            new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.SalesInvoice)),
                                            new XAttribute("TransId", _transId),
                                            new XAttribute("Date", _headerData.DateAsString),
                                            new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                                            new XAttribute("BranchId", _headerData.Branch.Id),
                                            new XAttribute("LocationId", _headerData.Location.Id),
                                            new XAttribute("WarehouseId", 0),
                                            new XAttribute("AccountId", _headerData.Party.Id),
                                            new XAttribute("ContraAccountId", _headerData.SalesAccount.Id),
                                            new XAttribute("VATAccountId", _headerData.VATAccount.Id),
                                            new XAttribute("RoundoffAccountId", _headerData.RoundoffAccount.Id),
                                            new XAttribute("VoucherTypeId", _headerData.VoucherType.Id),
                                            new XAttribute("ExecutiveId", _headerData.Executive.Id),
                                            new XAttribute("DepartmentId", 0),
                                            new XAttribute("DivisionId", _headerData.Division.Id),
                                            new XAttribute("ProjectId", 0),
                                            new XAttribute("ProfitCentreId", 0),
                                            new XAttribute("CostCentreId", 0),
                                            new XAttribute("AreaId", 1),
                                            new XAttribute("BeatId", 0),
                                            new XAttribute("RouteId", 0),
                                            new XAttribute("TaxTypeId", 0),
                                            new XAttribute("PriceListId", _headerData.PriceList.Id),
                                            new XAttribute("AgentId", _headerData.Agent.Id),
                                            new XAttribute("TransporterId", _headerData.Transporter.Id),
                                            new XAttribute("OrderVNoId", 0),
                                            new XAttribute("MRVNoId", 0),
                                            new XAttribute("RefBillNo", string.Empty),
                                            new XAttribute("RefBillDate", DateTime.Now.ToString("yyyy-MM-dd")),
                                            new XAttribute("LRNo", _headerData.LRNo),
                                            new XAttribute("LRDate", _headerData.LRDateAsString),
                                            new XAttribute("Remarks", _headerData.Remarks),
                                            new XAttribute("CSTAccountId", _headerData.CSTAccount.Id),
                                            new XAttribute("TaxClassId", _headerData.TaxClass.Id),
                                            new XAttribute("ServiceTaxAccountId", 0),
                                            new XAttribute("BEDAccountId", 0),
                                            new XAttribute("EdCessAccountId", 0),
                                            new XAttribute("SHEdCessAccountId", 0),
                                            new XAttribute("Broker", _headerData.Address1),
                                            new XAttribute("Waybill", _headerData.Address2),
                                            new XAttribute("Vehicle", _headerData.Address3),
                                            new XAttribute("Driver", _headerData.Driver),
                                            new XAttribute("CurrencyId", _headerData.Currency.Id),
                                            new XAttribute("ExchangeRateTypeId", _headerData.ExchangeRateType.Id),
                                            new XAttribute("ExchangeRate", _headerData.ExchangeRate),
                                            new XAttribute("BinId", _headerData.StorageBin.Id), 
                                            new XAttribute("BRSStatus", string.Empty),
                                            new XAttribute("BRSClearDate", LoginUserSession._defaultDate));
            // The wrapper holds only HeaderData; callers receive the outer "Header" element.
            headerXEle.Add(headerDataXEle);

            return headerXEle;
        }

        /// <summary>
        /// Emits one "ProductsData" element under "Products" for each row in _bodyDataSource, in
        /// enumeration order. Rows are numbered from 1, so three rows get RNo 1, 2 and 3. The
        /// number is also written back onto each row, which means calling this method renumbers the
        /// rows in _bodyDataSource.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseForHoldTransaction()
        {
            XElement allProdDataXEle = new XElement("Products");

            int rNo = 0;

            foreach (AccountingPOSAdvancedBodyData bodyData in _bodyDataSource)
            {
                // rNo counts the rows already written, so this guard limits the output to
                // _bodyDataSource.Count elements.
                if (rNo < _bodyDataSource.Count)
                {
                    rNo++;

                    // The number is stored on the row before the element is built, so RefRowNo
                    // below reads the fresh value and matches RNo.
                    bodyData.RNo = rNo;

                    // Several attributes carry row properties under different names. BED takes
                    // PRate. AreaId, BeatId and RouteId take the Brand, Category and SubCategory
                    // ids. Narration2 to Narration5 take EANCode, PLUCode, ConsignmentNo and
                    // PartNo2. CustomsDutyRate takes SalesRate, and CustomsDuty and AddlDutyRate
                    // take the Disc1 and Disc2 percentages. Anything reading this XML back must
                    // use the same mapping. CF is fixed at 1, and each row's Product,
                    // SalesAccount, Unit, Brand, Category, SubCategory, Size, Color, Type,
                    // SubType, Style and Variant must be non-null.
                    XElement subProdDataXEle =
                        new XElement("ProductsData",
                                     new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.SalesInvoice)),
                                     new XAttribute("TransId", _transId),
                                     new XAttribute("RNo", rNo),
                                     new XAttribute("PendingId", 0),
                                     new XAttribute("ProductId", bodyData.Product.Id),
                                     new XAttribute("ContraAccountId", bodyData.SalesAccount.Id),
                                     new XAttribute("UnitId", bodyData.Unit.Id),
                                     new XAttribute("CF", 1),
                                     new XAttribute("Qty", bodyData.Qty),
                                     new XAttribute("FreeUnitId", 0),
                                     new XAttribute("FreeCF", 0),
                                     new XAttribute("FreeQty", 0),
                                     new XAttribute("MRP", bodyData.MRP),
                                     new XAttribute("MRPAmount", bodyData.MRPAmount),
                                     new XAttribute("Rate", bodyData.Rate),
                                     new XAttribute("Gross", bodyData.Gross),
                                     new XAttribute("DiscRate", bodyData.DiscRate),
                                     new XAttribute("Disc", bodyData.Disc),
                                     new XAttribute("AddlDiscRate", 0),
                                     new XAttribute("AddlDisc", 0),
                                     new XAttribute("GrossMinusDisc", bodyData.GrossMinusDisc),
                                     new XAttribute("AssVal", bodyData.AssVal),
                                     new XAttribute("ServiceTaxRate", bodyData.STRate),
                                     new XAttribute("ServiceTax", bodyData.ST),
                                     new XAttribute("BEDRate", 0),
                                     new XAttribute("BED", bodyData.PRate),
                                     new XAttribute("EdCessRate", bodyData.CessRate),
                                     new XAttribute("EdCess", bodyData.Cess),
                                     new XAttribute("SHEdCessRate", 0.00),
                                     new XAttribute("SHEdCess", 0.00),
                                     new XAttribute("CSTRate", bodyData.CSTRate),
                                     new XAttribute("CST", bodyData.CST),
                                     new XAttribute("VATRate", bodyData.VATRate),
                                     new XAttribute("VAT", bodyData.VAT),
                                     new XAttribute("Net", bodyData.Net),
                                     new XAttribute("LocationId", _headerData.Location.Id),
                                     new XAttribute("WarehouseId", 0),
                                     new XAttribute("AgentId", 0),
                                     new XAttribute("TransporterId", 0),
                                     new XAttribute("ExecutiveId", 0),
                                     new XAttribute("DepartmentId", 0),
                                     new XAttribute("DivisionId", 0),
                                     new XAttribute("ProjectId", 0),
                                     new XAttribute("ProfitCentreId", 0),
                                     new XAttribute("CostCentreId", 0),
                                     new XAttribute("BinId", _headerData.StorageBin.Id),
                                     new XAttribute("AreaId", bodyData.Brand.Id),
                                     new XAttribute("BeatId", bodyData.Category.Id),
                                     new XAttribute("RouteId", bodyData.SubCategory.Id),
                                     new XAttribute("LineInfo", bodyData.SKUCode),
                                     new XAttribute("Barcode", bodyData.SKUCode),
                                     new XAttribute("BatchId",0), 
                                     new XAttribute("SizeId", bodyData.Size.Id),
                                     new XAttribute("ColorId", bodyData.Color.Id),
                                     new XAttribute("BrandId", 0),
                                     new XAttribute("CategoryId", 0),
                                     new XAttribute("SubCategoryId", 0),
                                     new XAttribute("TypeId", bodyData.Type.Id),
                                     new XAttribute("SubTypeId", bodyData.SubType.Id),
                                     new XAttribute("StyleId", bodyData.Style.Id),
                                     new XAttribute("VariantId", bodyData.Variant.Id),
                                     new XAttribute("RefRowNo", bodyData.RNo),
                                     new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                                     new XAttribute("Narration1", bodyData.Narration1),
                                     new XAttribute("Narration2", bodyData.EANCode),
                                     new XAttribute("Narration3", bodyData.PLUCode),
                                     new XAttribute("Narration4", bodyData.ConsignmentNo),
                                     new XAttribute("Narration5", bodyData.PartNo2),
                                     new XAttribute("Date1", bodyData.ExpiryDateAsString),
                                     new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                                     new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                                     new XAttribute("CustomsDutyRate", bodyData.SalesRate),
                                     new XAttribute("CustomsDuty", bodyData.Disc1Percentage),
                                     new XAttribute("AddlDutyRate", bodyData.Disc2Percentage),
                                     new XAttribute("AddlDuty", decimal.Zero),
                                     new XAttribute("PartNo2", string.Empty),
                                     new XAttribute("MarginRate",bodyData.MarginPercentage),
                                     new XAttribute("SDiscRate",bodyData.SDiscRate),
                                     new XAttribute("RackId", 0),
                                     new XAttribute("StyleNo", string.Empty),
                                     new XAttribute("UPLUG", 0)
                                     );
                    // Elements are added in row order, so their position matches their RNo.
                    allProdDataXEle.Add(subProdDataXEle);
                }
            }

            return allProdDataXEle;
        }

        /// <summary>
        /// Returns true (stock allowed) unless three things all hold: the
        /// DoNotAllowExpiryStockForSales option is on, the product is not a serial-number product,
        /// and its expiry date is before the server date. With the option on, xEle must carry both
        /// ExpiryDate and ProductId attributes, or reading .Value throws. Only the date parts are
        /// compared, so stock expiring on the server date itself is still allowed, while stock that
        /// expired one day earlier returns false.
        /// </summary>
        public bool DoNotAllowExpiryStock(XElement xEle)
        {
            bool resp = true;
            if (LoginUserOptions.DoNotAllowExpiryStockForSales)
            {
                // Convert.ToDateTime parses the attribute with the current culture.
                var dt = Convert.ToDateTime(xEle.Attribute("ExpiryDate").Value);
                
                // Uses the server's date rather than the local clock, so every terminal applies
                // the same cutoff.
                var serverDate = lh.GetServerDate();

                MasterPropertiesHelper mstPropHelper = new MasterPropertiesHelper();
                var prodMstData = mstPropHelper.GetMstBaseUnitDataByGivenId(Convert.ToInt64(xEle.Attribute("ProductId").Value));

                // Products whose IsSerialNoProduct equals the SerialNo barcode type skip the date
                // test and are always allowed.
                if (!prodMstData.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.SerialNo)))
                {
                    if (dt.Date < serverDate.Date)
                    {
                        resp = false;
                    }
                }
            }
            return resp;
        }

        /// <summary>
        /// Same rule as DoNotAllowExpiryStock, but takes the product id and expiry date directly
        /// instead of reading them from XML. The two methods must be kept in step when the rule
        /// changes.
        /// </summary>
        public bool DoNotAllowExpiryStockForSearchPanel(long productId, DateTime expiryDate)
        {
            bool resp = true;
            if (LoginUserOptions.DoNotAllowExpiryStockForSales)
            {
                var serverDate = lh.GetServerDate();

                MasterPropertiesHelper mstPropHelper = new MasterPropertiesHelper();
                var prodMstData = mstPropHelper.GetMstBaseUnitDataByGivenId(productId);

                if (!prodMstData.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.SerialNo)))
                {
                    if (expiryDate.Date < serverDate.Date)
                    {
                        resp = false;
                    }
                }
            }
            return resp;
        }


        /// <summary>
        /// Acts only when a party with a positive id is selected. If a customer price list is
        /// already set, it just refreshes the discount settings. Otherwise it loads the party's
        /// account preferences. If those name a price list, PriceList is switched to the matching
        /// entry of PriceListList; if not, but a PriceList is already chosen, that one becomes the
        /// customer price list. When neither exists, nothing changes and discMember keeps its
        /// earlier value. GetAndSetDiscSettingsData is reached only once CustomerPriceList has a
        /// positive id, which that method depends on.
        /// </summary>
        public void SetPartyWisePriceListsBasedDiscRate()
        {
            if (_headerData.Party != null && _headerData.Party.Id > 0)
            {
                if (_headerData.CustomerPriceList != null && _headerData.CustomerPriceList.Id > 0)
                {
                    GetAndSetDiscSettingsData();
                }
                else
                {
                    MasterPropertiesHelper mstPropHelper = new MasterPropertiesHelper();
                    var accPreMstData = mstPropHelper.GetMstAccountPreferencesDataByGivenId(_headerData.Party.Id);
                    // This overwrites CustomerPriceList with whatever the preferences hold,
                    // including null, before the checks below.
                    _headerData.CustomerPriceList = accPreMstData.PriceList;
                    if (_headerData.CustomerPriceList != null && _headerData.CustomerPriceList.Id > 0)
                    {
                        _headerData.PriceList = null;
                        // The price list object is taken from PriceListList by the customer price
                        // list's id, not from the preferences record itself.
                        _headerData.PriceList = lh.GetCommonMstDataByGivenList(_headerData.CustomerPriceList.Id, PriceListList);
                        GetAndSetDiscSettingsData();
                    }
                    else if (_headerData.PriceList != null && _headerData.PriceList.Id > 0)
                    {
                        // With no party-specific price list, the header's current price list
                        // stands in as the customer price list, so the discount lookup still has
                        // an id to match.
                        _headerData.CustomerPriceList = _headerData.PriceList;
                        GetAndSetDiscSettingsData();
                    }
                }
            }
        }

        /// <summary>
        /// Queries USP_GetData with the DiscSettings menu item and reads each returned row that has
        /// attributes. It compares CustomerPriceList.Id with DiscRateId, then Disc1PerId, then
        /// Disc2PerId, and sets discMember to the name of the row property for the first match. A
        /// later matching row overwrites an earlier one, and no match leaves discMember unchanged.
        /// For example, with id 5, a row holding DiscRateId 3 and Disc1PerId 5 yields
        /// "Disc1Percentage". CustomerPriceList must be non-null, and each id attribute that gets
        /// compared must be present and numeric, or the call throws.
        /// </summary>
        public void GetAndSetDiscSettingsData()
        {
            XElement inputXEle = new XElement("SettingsData",
                                              new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.DiscSettings))
                );

            // A null or empty response skips everything below, leaving discMember as it was.
            string resp = new DataConnHelper().GetResultFromDataBase(SPName.USP_GetData.ToString(), inputXEle, TransType.Select.ToString());

            if (!string.IsNullOrEmpty(resp))
            {
                // XElement.Parse throws on a response that is not well-formed XML.
                var dsResp = XElement.Parse(resp);
                if (dsResp != null)
                {

                    if (dsResp.HasElements)
                    {
                        foreach (var rowXEle in dsResp.Elements())
                        {
                            if (rowXEle.HasAttributes)
                            {
                                if (_headerData.CustomerPriceList.Id.Equals(Convert.ToInt64(rowXEle.Attribute("DiscRateId").Value)))
                                {
                                    // The three values stored in discMember match the body row
                                    // properties DiscRate, Disc1Percentage and Disc2Percentage,
                                    // which are also written to the products XML.
                                    discMember = "DiscRate";
                                }
                                else if (_headerData.CustomerPriceList.Id.Equals(Convert.ToInt64(rowXEle.Attribute("Disc1PerId").Value)))
                                {
                                    discMember = "Disc1Percentage";
                                }
                                else if (_headerData.CustomerPriceList.Id.Equals(Convert.ToInt64(rowXEle.Attribute("Disc2PerId").Value)))
                                {
                                    discMember = "Disc2Percentage";
                                }
                            }
                        }
                    }
                }
            }


        }

        #endregion OtherMethods
    }
}
