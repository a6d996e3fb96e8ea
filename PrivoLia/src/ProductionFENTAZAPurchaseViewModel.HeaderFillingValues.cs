/*
 * Fills the purchase view model's header, body rows, vendors, attachments and cost settings from
 * XML. Each method walks the child elements of the element it is given and copies their attributes
 * into _headerData, _bodyDataSource, _documentAttachmentsData, _otherCostsHeaderData or
 * _chargesDeductionHeaderData. Attributes are converted to numbers, dates or booleans, or passed
 * through lh lookups. Where a loop assigns the same header fields for every child, the last
 * child's values are the ones that remain. FillingVendorValues matches vendors to products already
 * in _bodyDataSource, so it can only attach vendors after one of the body-filling methods has
 * added rows.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;

namespace PrivoLia
{
    public partial class ProductionFENTAZAPurchaseViewModel
    {

        #region Header Fillings for documentAttachment

        /// <summary>
        /// Builds paths for up to three attachments by putting the application's base directory in
        /// front of each non-empty DocumentPath attribute. An empty attribute leaves the earlier
        /// path as it was. All three attributes must exist on every child, because reading Value
        /// from a missing attribute throws NullReferenceException.
        /// </summary>
        private void DocumentAttachmentFillingProcess(XElement XEle)
        {
            foreach (XElement dataXEle in XEle.Elements())
            {
                // The base directory is read again, and created if it is absent, for every child
                // element before any path is built from it.
                string baseDirectory = AppDomain.CurrentDomain.BaseDirectory;
                var toCheckDir = new System.IO.DirectoryInfo(baseDirectory);

                if (!toCheckDir.Exists) toCheckDir.Create();

                if (!string.IsNullOrEmpty(dataXEle.Attribute("DocumentPath1").Value))
                {
                    // Plain concatenation adds no separator: a base of "app/" and a value of
                    // "docs/a.pdf" give "app/docs/a.pdf".
                    _documentAttachmentsData.DocumentPath1 = baseDirectory + dataXEle.Attribute("DocumentPath1").Value;
                }
                if (!string.IsNullOrEmpty(dataXEle.Attribute("DocumentPath2").Value))
                {
                    _documentAttachmentsData.DocumentPath2 = baseDirectory + dataXEle.Attribute("DocumentPath2").Value;
                }
                if (!string.IsNullOrEmpty(dataXEle.Attribute("DocumentPath3").Value))
                {
                    _documentAttachmentsData.DocumentPath3 = baseDirectory + dataXEle.Attribute("DocumentPath3").Value;
                }
            }

        }

        #endregion

        #region Header Fillings for AcceptedRejectedInfo

        /// <summary>
        /// Only children named AcceptedRejectedInfoData are read. Their AcceptedBinId and
        /// RejectedBinId values go through lh.GetCommonMstData into the header's accepted and
        /// rejected bins. If several children match, the last one decides.
        /// </summary>
        private void AcceptedRejectedInfoFillingValues(XElement XEle, bool editMode)
        {
            foreach (XElement dataXEle in XEle.Elements())
            {
                if (dataXEle.Name.ToString() == "AcceptedRejectedInfoData")
                {
                    _headerData.AcceptedBin = lh.GetCommonMstData(dataXEle.Attribute("AcceptedBinId").Value);
                    _headerData.RejectedBin = lh.GetCommonMstData(dataXEle.Attribute("RejectedBinId").Value);
                }
            }

        }

        #endregion

        #region FillValuesForSampleData

        /// <summary>
        /// Reads SaleDays and StockDays as integers and ProductCategoryId through
        /// lh.GetCommonMstData into the header, overwriting them for each child. Convert.ToInt32
        /// throws FormatException on text such as "7.5".
        /// </summary>
        private void FillingInventoryLevelHeaderValues(XElement XEle)
        {
            foreach (var dataXEle in XEle.Elements())
            {
                _headerData.SalesDays = Convert.ToInt32(dataXEle.Attribute("SaleDays").Value);
                _headerData.StockDays = Convert.ToInt32(dataXEle.Attribute("StockDays").Value);
                _headerData.ProductCategory = lh.GetCommonMstData(dataXEle.Attribute("ProductCategoryId").Value);
            }
        }

        /// <summary>
        /// Creates one body row for each InventoryLevelsData child and appends it to
        /// _bodyDataSource, so repeated calls add rows rather than replace them. Each matching
        /// child also rewrites the header branch and effective date, which leaves the last child's
        /// values in the header.
        /// </summary>
        private void FillingInventoryLevelBodyValues(XElement XEle)
        {
            foreach (var dataXEle in XEle.Elements())
            {
                // XName.ToString includes any namespace, so only elements with the plain local
                // name InventoryLevelsData match.
                if (dataXEle.Name.ToString() == ("InventoryLevelsData"))
                {
                    var _bodyData = new ProductionFENTAZAPurchaseBodyData(this);
                    var tempBranch = lh.GetMasterDataFromDataBaseUsingMstId(dataXEle.Attribute("BranchId").Value);
                    _headerData.Branch = lh.ValidateWithGivenIdAndList(tempBranch, BranchList);
                    _headerData.Date = Convert.ToDateTime(dataXEle.Attribute("EffectiveDate").Value);
                    // Here the product comes directly from the id lookup, whereas the
                    // client-system variant below takes it from ProductList.
                    _bodyData.Product = lh.GetMasterDataFromDataBaseUsingMstId(dataXEle.Attribute("ProductId").Value);
                    // Convert.ToDecimal parses using the current culture, so whether "12.5" or
                    // "12,5" is read as twelve and a half depends on the locale.
                    _bodyData.MinLevel = Convert.ToDecimal(dataXEle.Attribute("MinLevel").Value);
                    _bodyData.MaxLevel = Convert.ToDecimal(dataXEle.Attribute("MaxLevel").Value);
                    _bodyData.AvgSalesPerDay = Convert.ToDecimal(dataXEle.Attribute("AvgSalesPerDay").Value);
                    _bodyData.ComputerReOrderLevel = Convert.ToDecimal(dataXEle.Attribute("ComputerReOrderLevel").Value);
                    _bodyData.ReOrderLevel = Convert.ToDecimal(dataXEle.Attribute("ReOrderLevel").Value);
                    _bodyData.Executive = lh.GetCommonMstData(dataXEle.Attribute("ExecutiveId").Value);
                    _bodyData.LineInfo = dataXEle.Attribute("LineInfo").Value;


                    this._bodyDataSource.Add(_bodyData);
                }
            }
        }
        /// <summary>
        /// Builds rows the same way as FillingInventoryLevelBodyValues, but for
        /// DefineInventoryLevelData children. The product is chosen from ProductList by its numeric
        /// ProductId instead of being looked up.
        /// </summary>
        private void FillingInventoryLevelBodyValuesForClientSystem(XElement XEle)
        {
            foreach (XElement dataXEle in XEle.Elements())
            {
                if (dataXEle.Name.ToString() == "DefineInventoryLevelData")
                {
                    var _bodyData = new ProductionFENTAZAPurchaseBodyData(this);
                    var tempBranch = lh.GetMasterDataFromDataBaseUsingMstId(dataXEle.Attribute("BranchId").Value);
                    _headerData.Branch = lh.ValidateWithGivenIdAndList(tempBranch, BranchList);
                    _headerData.Date = Convert.ToDateTime(dataXEle.Attribute("EffectiveDate").Value);
                    var TempProduct = ProductList.Where(x => x.Id.Equals(Convert.ToInt64(dataXEle.Attribute("ProductId").Value))).ToList();
                    // ToList never returns null, so only the count decides. When the id is not in
                    // ProductList, Product is not assigned but the row is still added, and
                    // FillingVendorValues later reads Product.Id on every row.
                    if (TempProduct != null && TempProduct.Count > 0)
                    {
                        _bodyData.Product = TempProduct[0];
                    }
                    _bodyData.MinLevel = Convert.ToDecimal(dataXEle.Attribute("MinLevel").Value);
                    _bodyData.MaxLevel = Convert.ToDecimal(dataXEle.Attribute("MaxLevel").Value);
                    _bodyData.AvgSalesPerDay = Convert.ToDecimal(dataXEle.Attribute("AvgSalesPerDay").Value);
                    _bodyData.ComputerReOrderLevel = Convert.ToDecimal(dataXEle.Attribute("ComputerReOrderLevel").Value);
                    _bodyData.ReOrderLevel = Convert.ToDecimal(dataXEle.Attribute("ReOrderLevel").Value);
                    _bodyData.Executive = lh.GetCommonMstData(dataXEle.Attribute("ExecutiveId").Value);
                    _bodyData.LineInfo = dataXEle.Attribute("LineInfo").Value;


                    this._bodyDataSource.Add(_bodyData);
                }
            }
        }
        /// <summary>
        /// Sets the header transit bin from each child's TransitBinId, and the last child wins.
        /// HeaderFillingValues also writes TransitBin from RouteId, so whichever of the two runs
        /// later sets the final value.
        /// </summary>
        private void HeaderFillingTransitBin(XElement transitXele)
        {
            foreach (XElement dataXEle in transitXele.Elements())
            {
                _headerData.TransitBin = lh.GetCommonMstData(dataXEle.Attribute("TransitBinId").Value);

            }
        }
        /// <summary>
        /// In edit mode _transId comes from the TransId attribute. Otherwise it is set to 0, and
        /// TransId is then not read, so it may be absent. ToBranch is resolved from ToBranchId
        /// together with ToBranchList, and ToLocation comes from ToLocationId.
        /// </summary>
        private void HeaderFillingValuesForToLocation(XElement headerXEle, bool editMode)
        {
            foreach (XElement headerDataXEle in headerXEle.Elements())
            {
                if (editMode)
                {
                    _transId = Convert.ToInt64(headerDataXEle.Attribute("TransId").Value);
                }
                else
                {
                    _transId = 0;
                }
                var tempBranch = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("ToBranchId").Value);
                _headerData.ToBranch = lh.ValidateWithGivenIdAndList(tempBranch,
                                                                     ToBranchList);
                _headerData.ToLocation = lh.GetCommonMstData(headerDataXEle.Attribute("ToLocationId").Value);
            }

        }

        /// <summary>
        /// Reads the same ToBranchId attribute as HeaderFillingValuesForToLocation, but passes it
        /// with BranchList and stores the result in FromBranch. _transId follows the same edit-mode
        /// rule.
        /// </summary>
        private void ToLocationHeaderFillingValues(XElement headerXEle, bool editMode)
        {
            foreach (XElement headerDataXEle in headerXEle.Elements())
            {
                if (editMode)
                {
                    _transId = Convert.ToInt64(headerDataXEle.Attribute("TransId").Value);
                }
                else
                {
                    _transId = 0;
                }
                var tempBranch = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("ToBranchId").Value);
                _headerData.FromBranch = lh.ValidateWithGivenIdAndList(tempBranch,
                                                                     BranchList);

            }

        }

        /// <summary>
        /// For every body row, each child whose ProductId equals that row's product id adds a new
        /// header-data object, holding a party and a lead time, to the row's _vendorDataSource. For
        /// example, three rows and two children that both name row one's product give row one two
        /// vendors and the other rows none. Calling the method twice adds the same vendors again.
        /// </summary>
        private void FillingVendorValues(XElement XEle)
        {
            foreach (var _bodyData in _bodyDataSource)
            {
                foreach (var dataXEle in XEle.Elements())
                {
                    // ProductId is parsed again for every comparison. A row whose Product is not
                    // set fails here when Product.Id is read.
                    if (_bodyData.Product.Id.Equals(Convert.ToInt64(dataXEle.Attribute("ProductId").Value)))
                    {
                        var _headerDatatemp = new ProductionFENTAZAPurchaseHeaderData(this);
                        // The VendorId is resolved and then checked together with PartyList, and
                        // the result becomes the party.
                        var tempBranch = lh.GetMasterDataFromDataBaseUsingMstId(dataXEle.Attribute("VendorId").Value);
                        _headerDatatemp.Party = lh.ValidateWithGivenIdAndList(tempBranch,
                                                                             PartyList);
                        _headerDatatemp.LeadTime = Convert.ToInt32(dataXEle.Attribute("LeadDays").Value);
                        _bodyData._vendorDataSource.Add(_headerDatatemp);

                    }

                }

            }
        }
        #endregion

        #region MultiCurrency Fillings


        /// <summary>
        /// Sets currency, exchange rate type and a decimal exchange rate from each child, and the
        /// last child wins. Unlike in HeaderFillingValues, all three attributes are required here.
        /// </summary>
        private void FillingMultiCurrencyHeaderValues(XElement XEle)
        {
            foreach (var dataXEle in XEle.Elements())
            {
                _headerData.Currency = lh.GetCommonMstData(dataXEle.Attribute("CurrencyId").Value);
                _headerData.ExchangeRateType = lh.GetCommonMstData(dataXEle.Attribute("ExchangeRateTypeId").Value);
                _headerData.ExchangeRate = Convert.ToDecimal(dataXEle.Attribute("ExchangeRate").Value);
            }
        }

        #endregion

        #region Header Fillings

        /// <summary>
        /// Copies the header record from each child element into _headerData, and the last child's
        /// values remain. BranchId, LocationId, AccountId, DueDate, ContraAccountId,
        /// ServiceTaxAccountId, VATAccountId, CSTAccountId, RoundoffAccountId, TaxClassId,
        /// PriceListId, VoucherTypeId, ExecutiveId, RefBillNo, RefBillDate and Remarks are read
        /// without a null check, so a missing one throws NullReferenceException. Every other
        /// attribute is applied only when present and otherwise keeps its earlier value.
        /// </summary>
        public void HeaderFillingValues(XElement headerXEle, bool editMode)
        {
            foreach (XElement headerDataXEle in headerXEle.Elements())
            {
                // Edit mode takes TransId and Date from the XML. A new entry gets id 0 and the
                // current local time, and then needs neither attribute.
                if (editMode)
                {
                    _transId = Convert.ToInt64(headerDataXEle.Attribute("TransId").Value);
                    _headerData.Date = Convert.ToDateTime(headerDataXEle.Attribute("Date").Value);
                }
                else
                {
                    _transId = 0;
                    _headerData.Date = DateTime.Now;

                }
                var tempBranch = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("BranchId").Value);
                _headerData.Branch = lh.ValidateWithGivenIdAndList(tempBranch,
                                                                     BranchList);
                _headerData.Location = lh.GetCommonMstData(headerDataXEle.Attribute("LocationId").Value);
                if (headerDataXEle.Attribute("AreaId") != null)
                {
                    // The value is read as an integer and turned into a bool: "0" gives false,
                    // while any other number such as "2" or "-1" gives true.
                    _headerData.AgainstInvNo = Convert.ToBoolean(Convert.ToInt32(headerDataXEle.Attribute("AreaId").Value));
                }
                if (headerDataXEle.Attribute("TransactedUser") != null)
                {
                    _headerData.TransactedUser = headerDataXEle.Attribute("TransactedUser").Value;
                }
                var tempParty = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("AccountId").Value);
                _headerData.Party = lh.ValidateWithGivenIdAndList(tempParty,
                                                                     PartyList);
                if (headerDataXEle.Attribute("CurrencyId") != null)
                {
                    _headerData.Currency = lh.GetCommonMstData(headerDataXEle.Attribute("CurrencyId").Value);
                }
                if (headerDataXEle.Attribute("ExchangeRateTypeId") != null)
                {
                    _headerData.ExchangeRateType = lh.GetCommonMstData(headerDataXEle.Attribute("ExchangeRateTypeId").Value);
                }
                if (headerDataXEle.Attribute("ExchangeRate") != null)
                {
                    _headerData.ExchangeRate = Convert.ToDecimal(headerDataXEle.Attribute("ExchangeRate").Value);
                }
                _headerData.DueDate = Convert.ToDateTime(headerDataXEle.Attribute("DueDate").Value);
                var contraAccount = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("ContraAccountId").Value);
                _headerData.ContraAccount = lh.ValidateWithGivenIdAndList(contraAccount,
                                                                     ContraAccountList);
                _headerData.STAccount = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("ServiceTaxAccountId").Value);
                _headerData.VATAccount = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("VATAccountId").Value);
                _headerData.CSTAccount = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("CSTAccountId").Value);
                _headerData.RoundoffAccount = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("RoundoffAccountId").Value);
                _headerData.TaxClass = lh.GetCommonMstData(headerDataXEle.Attribute("TaxClassId").Value);
                _headerData.PriceList = lh.GetCommonMstData(headerDataXEle.Attribute("PriceListId").Value);
                _headerData.VoucherType = lh.GetCommonMstData(headerDataXEle.Attribute("VoucherTypeId").Value);
                _headerData.Executive = lh.GetCommonMstData(headerDataXEle.Attribute("ExecutiveId").Value);
                if (headerDataXEle.Attribute("CostCentreId") != null)
                    _headerData.CostCentre =
                        lh.GetCommonMstData(headerDataXEle.Attribute("CostCentreId").Value);
                if (headerDataXEle.Attribute("BEDAccountId") != null)
                {
                    // BEDAccountId is compared with BaseData.Id of each BarCodePolicyList entry.
                    // The first match becomes the barcode policy, and no match leaves the earlier
                    // policy in place.
                    var TempBarCode =
                          BarCodePolicyList.Where(x => x.BaseData.Id.Equals(Convert.ToInt64(headerDataXEle.Attribute("BEDAccountId").Value))).ToList(); if (TempBarCode != null && TempBarCode.Count > 0)
                    {
                        _headerData.BarcodePolicyData = TempBarCode[0];
                    }

                }
                if (headerDataXEle.Attribute("BinId") != null)
                {
                    _headerData.StorageBin = lh.GetCommonMstData(headerDataXEle.Attribute("BinId").Value);
                }
                if (headerDataXEle.Attribute("FromBranchId") != null)
                {
                    var tempBranch2 = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("FromBranchId").Value);
                    _headerData.FromBranch = lh.ValidateWithGivenIdAndList(tempBranch2,
                                                                         BranchList);

                }

                // LocationId, already used for Location above, is also stored as TransitLocation,
                // so both fields receive the same lookup.
                if (headerDataXEle.Attribute("LocationId") != null)
                {
                    _headerData.TransitLocation = lh.GetCommonMstData(headerDataXEle.Attribute("LocationId").Value);

                }
                if (headerDataXEle.Attribute("AgentId") != null)
                {
                    _headerData.Agent = lh.GetCommonMstData(headerDataXEle.Attribute("AgentId").Value);

                }
                if (headerDataXEle.Attribute("TransporterId") != null)
                {
                    _headerData.Transporter = lh.GetCommonMstData(headerDataXEle.Attribute("TransporterId").Value);

                }
                // RouteId fills TransitBin, the same field HeaderFillingTransitBin sets.
                if (headerDataXEle.Attribute("RouteId") != null)
                {
                    _headerData.TransitBin = lh.GetCommonMstData(headerDataXEle.Attribute("RouteId").Value);

                }
                // TaxTypeId is resolved twice. It is stored as ToBranch together with ToBranchList
                // and as FromBranch together with BranchList. Because this step runs after the
                // FromBranchId step, FromBranch ends up coming from TaxTypeId when both attributes
                // are present.
                if (headerDataXEle.Attribute("TaxTypeId") != null)
                {
                    var tempbranch = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("TaxTypeId").Value);
                    _headerData.ToBranch = lh.ValidateWithGivenIdAndList(tempbranch,
                                                                         ToBranchList);
                    var tempbranch1 = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("TaxTypeId").Value);
                    _headerData.FromBranch = lh.ValidateWithGivenIdAndList(tempbranch1,
                                                                         BranchList);

                }
                if (headerDataXEle.Attribute("OrderVNoId") != null)
                {
                    // Inclusive becomes true only for a positive value: "5" gives true, and "0" or
                    // "-3" gives false.
                    if (Convert.ToInt64(headerDataXEle.Attribute("OrderVNoId").Value) > 0)
                    {
                        _headerData.Inclusive = true;
                    }
                    else
                    {
                        _headerData.Inclusive = false;
                    }

                }

                _headerData.RefBillNo = headerDataXEle.Attribute("RefBillNo").Value;
                // RefBillDate is parsed with Convert.ToDateTime under the current culture, so the
                // order of day and month in the text must match the locale.
                _headerData.RefBillDate = Convert.ToDateTime(headerDataXEle.Attribute("RefBillDate").Value);
                if (headerDataXEle.Attribute("LRNo") != null)
                {

                    _headerData.LRNo = headerDataXEle.Attribute("LRNo").Value;

                }
                if (headerDataXEle.Attribute("LRDate") != null)
                {
                    _headerData.LRDate = Convert.ToDateTime(headerDataXEle.Attribute("LRDate").Value);
                }
                if (headerDataXEle.Attribute("Broker") != null)
                {
                    _headerData.Broker = headerDataXEle.Attribute("Broker").Value;
                }
                if (headerDataXEle.Attribute("Waybill") != null)
                {
                    _headerData.Waybill = headerDataXEle.Attribute("Waybill").Value;
                }
                if (headerDataXEle.Attribute("Vehicle") != null)
                {
                    _headerData.Vehicle = headerDataXEle.Attribute("Vehicle").Value;
                }
                if (headerDataXEle.Attribute("Driver") != null)
                {
                    _headerData.Driver = headerDataXEle.Attribute("Driver").Value;
                }
                // Remarks is required even though the other free-text fields around it are
                // optional.
                _headerData.Remarks = headerDataXEle.Attribute("Remarks").Value;
                if (headerDataXEle.Attribute("MRVNoId") != null)
                {
                    _headerData.MrVNo = headerDataXEle.Attribute("MRVNoId").Value;
                }
            }
        }

        #endregion

        #region AddToCostValues

        /// <summary>
        /// Reads four integers from each child: OCByValue and OCByQty go to the other-costs header,
        /// and CDByValue and CDByQty go to the charges-and-deductions header. All four attributes
        /// are required, and the last child's values are kept.
        /// </summary>
        public void AddToCostValuesFilling(XElement headerXEle)
        {
            foreach (XElement headerDataXEle in headerXEle.Elements())
            {
                _otherCostsHeaderData.ByValue = Convert.ToInt32(headerDataXEle.Attribute("OCByValue").Value);
                _otherCostsHeaderData.ByQty = Convert.ToInt32(headerDataXEle.Attribute("OCByQty").Value);
                _chargesDeductionHeaderData.ByValue = Convert.ToInt32(headerDataXEle.Attribute("CDByValue").Value);
                _chargesDeductionHeaderData.ByQty = Convert.ToInt32(headerDataXEle.Attribute("CDByQty").Value);
            }
        }
        #endregion
    }

}
