/*
 * Holds the working state of a point-of-sale sales entry screen and checks it before the entry is
 * saved. The state is a header, the article currently being entered, the body rows, a single
 * summary, and the master-data lists that feed the pickers. The constructor builds the data
 * objects and passes itself to the header, article and summary objects, so those objects share
 * this instance's state. It then loads the master lists and sets the round-off account. The
 * validation methods each answer one yes/no question about the current header, body or summary.
 * GetHeaderDataXElement turns the header and summary into one XML element.
 */
using PrivoLia.TransactionsModel;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Xml.Linq;

namespace PrivoLia
{
    public partial class AccPOSNewViewModel
    {
        /// <summary>
        /// The article currently being entered, kept apart from the body rows; the stock and
        /// article-level checks read it instead of _bodyDataSource.
        /// </summary>
        public AccPOSNewArticlesData _articlesData;
        public AccPOSNewHeaderData _headerData;
        public long _transId = 0;
        public long _pendingId = 0;
        /// <summary>
        /// The entered lines. Body validation, duplicate detection and the negative-stock scan all
        /// walk this collection in order.
        /// </summary>
        public ObservableCollection<AccPOSNewBodyData> _bodyDataSource;
        /// <summary>
        /// The one summary instance. The constructor also puts this same reference into
        /// _summaryDataSource, so changes made through either one show up in the other.
        /// </summary>
        public AccPOSNewSummaryData _summaryData;
        public ObservableCollection<ChargesDeductionData> _chargesDeductionDataSource;
        public ObservableCollection<AccPOSNewSummaryData> _summaryDataSource;
        public ObservableCollection<AccountingExchangeData> _exchangebodyDataSource;
        public BillsAdjustmentsData _billsAdjustmentsHeaderData;
        public ObservableCollection<BillsAdjustmentsData> _billsAdjustmentsDataSource;
        /// <summary>
        /// Shared barcode helper whose ValidationForAllBarcodeTypes splits products into two groups
        /// for the stock checks: one group compares Qty, the other compares QtyInBase.
        /// </summary>
        public BarcodesValidationHelper bvh;
        public MasterPropertiesHelper _mph;
        public int _baseMenuItemId;
        public int _menuItemId;
        public List<CommonMstData> DivisionList = new List<CommonMstData>();
        public List<CommonMstData> ExecutiveList;
        public List<CommonMstData> VoucherTypeList;
        public List<CommonMstData> AgentList;
        public List<CommonMstData> TransporterList;
        public List<CommonMstData> ColorList;
        public List<CommonMstData> SizeList;
        public List<CommonMstData> BranchList;
        public List<CommonMstData> LocationList;
        public List<CommonMstData> StorageBinList;
        public List<CommonMstData> PartyList;
        public List<CommonMstData> SalesAccountList;
        public List<CommonMstData> CashAccountList;
        public List<CommonMstData> CardAccountList;
        public List<CommonMstData> TaxTypeList;
        public List<CommonMstData> PriceListList;
        public List<CommonMstData> ProductList;
        public List<CommonMstData> TaxClassList;
        public List<CommonMstData> UnitList;
        public List<MstType> roundoffTypeList = new List<MstType>();
        public List<CommonMstData> WSProductList;
        public bool isPartyEnabled = false;
        ListHelper lh;
        public DataConnHelper dch;
        public long _dayEndTransId = 0;
        /// <summary>
        /// Labels of header fields the user has set as required. Only the labels listed in
        /// DoUserDefinedRequiredValidation's switch have any effect; any other label is ignored.
        /// </summary>
        public List<string> _userDefinedRequiredList = new List<string>();
        public bool IsDiscRate = false;
        public List<CommonMstData> CurrencyList = new List<CommonMstData>();
        public List<CommonMstData> ExchangeRateTypeList = new List<CommonMstData>();
        /// <summary>
        /// Labels of article fields set as required, checked by
        /// DoArticleUserDefinedRequiredValidation; labels it does not recognise are ignored.
        /// </summary>
        public List<string> _articleUserDefinedRequiredList = new List<string>();
        public int firstRow = 0;
        public List<AccPOSNewBodyData> beforeEditingList;
        public List<AccountingExchangeData> beforeEditingExchangeList;
        public CommonMstData _configurationParty;
        public ObservableCollection<AccountingCreditVoucherData> _creditVoucherDataSource;

        /// <summary>
        /// The order inside the constructor matters. _headerData must exist before
        /// SetRoundoffAccountByLoginUserSession runs, because that method writes to the header. The
        /// summary is created before it is added to _summaryDataSource.
        /// </summary>
        public AccPOSNewViewModel(int menuItemid)
        {
            _menuItemId = menuItemid;
            bvh = new BarcodesValidationHelper();
            _mph = new MasterPropertiesHelper();
            lh = new ListHelper();
            dch = new DataConnHelper();
            _articlesData = new AccPOSNewArticlesData(this);
            _headerData = new AccPOSNewHeaderData(this);
            _bodyDataSource = new ObservableCollection<AccPOSNewBodyData>();
            _summaryData = new AccPOSNewSummaryData(this);
            _chargesDeductionDataSource = new ObservableCollection<ChargesDeductionData>();
            _summaryDataSource = new ObservableCollection<AccPOSNewSummaryData>();
            _summaryDataSource.Add(_summaryData);
            _exchangebodyDataSource = new ObservableCollection<AccountingExchangeData>();
            _billsAdjustmentsDataSource = new ObservableCollection<BillsAdjustmentsData>();
            _billsAdjustmentsHeaderData = new BillsAdjustmentsData(new BillsAdjustmentsViewModel());
            _creditVoucherDataSource = new ObservableCollection<AccountingCreditVoucherData>();
            _configurationParty = new CommonMstData();
            beforeEditingList = new List<AccPOSNewBodyData>();
            FillHeaderMasterDataByLoginSession();
            SetRoundoffAccountByLoginUserSession();
        }

        /// <summary>
        /// Some lists are loaded from ListHelper by master type id. Branch, party, storage bin,
        /// sales account, cash account, product and WS product lists start empty. CardAccountList
        /// is not assigned here, so it is null after construction.
        /// </summary>
        void FillHeaderMasterDataByLoginSession()
        {
            BranchList = new List<CommonMstData>();
            ExecutiveList = lh.GetCommonMstDataList((int)LandevelEnums.MstTypeId.Executive);
            VoucherTypeList = lh.GetCommonMstDataList((int)LandevelEnums.MstTypeId.VoucherType);
            AgentList = lh.GetCommonMstDataList((int)LandevelEnums.MstTypeId.OtherContacts);
            DivisionList = lh.GetCommonMstDataList(LandevelEnums.MstTypeId.Divisions);
            TransporterList = lh.GetCommonMstDataList((int)LandevelEnums.MstTypeId.Transport);
            ColorList = lh.GetCommonMstDataList((int)LandevelEnums.MstTypeId.Colors);
            SizeList = lh.GetCommonMstDataList((int)LandevelEnums.MstTypeId.BarcodeSizes);
            UnitList = lh.GetCommonMstDataList((int)LandevelEnums.MstTypeId.Units);
            PartyList = new List<CommonMstData>();
            StorageBinList = new List<CommonMstData>();
            SalesAccountList = new List<CommonMstData>();
            CashAccountList = new List<CommonMstData>();
            TaxTypeList = lh.GetCommonMstDataList((int)LandevelEnums.MstTypeId.TaxType);
            PriceListList = lh.GetCommonMstDataList((int)LandevelEnums.MstTypeId.PriceLists);
            LocationList = lh.GetCommonMstDataList((int)LandevelEnums.MstTypeId.Locations);
            TaxClassList = lh.GetCommonMstDataList((int)LandevelEnums.MstTypeId.TaxClass);
            ProductList = new List<CommonMstData>();
            WSProductList = new List<CommonMstData>();
            CurrencyList = lh.GetCommonMstDataList(LandevelEnums.MstTypeId.Currency);
            ExchangeRateTypeList = lh.GetCommonMstDataList(LandevelEnums.MstTypeId.ExchangeRateTypes);
        }

        /// <summary>
        /// Copies the name of the row product's group into the row's ProductGroup. It reads
        /// bodyData.Product only, so bodyData.Product and its Group must not be null.
        /// </summary>
        void SetProductGroup(AccPOSNewBodyData bodyData, CommonMstData productMst)
        {
            bodyData.ProductGroup = bodyData.Product.Group.Name;
        }

        /// <summary>
        /// Chooses the round-off account. When DoNotPostToSaleAccount is 1 it uses the general
        /// settings' sales round-off account. Otherwise it uses the header's sales account as it
        /// stands at the time of the call. A later change to SalesAccount is not picked up unless
        /// this method is called again.
        /// </summary>
        public void SetRoundoffAccountByLoginUserSession()
        {
            var generalSettings = LoginUserSession._getGeneralSettingsData;

            if (generalSettings.DoNotPostToSaleAccount == 1)
            {
                _headerData.RoundoffAccount = generalSettings.SalesRoundoffAccount.BaseData;
            }
            else
            {
                _headerData.RoundoffAccount = _headerData.SalesAccount;
            }
        }

        /// <summary>
        /// The check runs in two stages. The outer check needs a date string and all eight header
        /// references to be non-null, so the inner check can read their Ids without failing. The
        /// inner check needs every one of those Ids to be positive. For example, a Party that is
        /// set but has Id 0 makes the result false.
        /// </summary>
        public bool TransactionValidForSaveInAccountingPOS()
        {
            if (!string.IsNullOrEmpty(_headerData.DateAsString) && _headerData.Branch != null && _headerData.Location != null && _headerData.StorageBin != null && _headerData.Party != null && _headerData.SalesAccount != null && _headerData.CashAccount != null && _headerData.CardAccount != null && _headerData.ExSalesAccount != null)
                if ((_headerData.Branch.Id > 0) && (_headerData.Location.Id > 0) && (_headerData.StorageBin.Id > 0) && (_headerData.Party.Id > 0) && (_headerData.SalesAccount.Id > 0) && (_headerData.CashAccount.Id > 0) && (_headerData.CardAccount.Id > 0) && (_headerData.ExSalesAccount.Id > 0))
                    return true;

            return false;
        }

        /// <summary>
        /// An empty list returns true. Otherwise the first label whose field is blank, or whose Id
        /// is 0, returns false at once. Size, Price List and Tax Class are checked by Id, so those
        /// objects must be non-null. Note that the Size check reads the article data, not the
        /// header.
        /// </summary>
        public bool DoUserDefinedRequiredValidation()
        {
            if (_userDefinedRequiredList.Count > 0)
            {
                foreach (var userDefinedReq in _userDefinedRequiredList)
                {
                    switch (userDefinedReq)
                    {
                        case "Size":
                            if (_articlesData.Size.Id == 0)
                                return false;
                            break;
                        case "Customer":
                            if (string.IsNullOrEmpty(_headerData.Customer))
                                return false;
                            break;
                        case "Mobile No":
                            if (string.IsNullOrEmpty(_headerData.MobileNo))
                                return false;
                            break;
                        case "Email":
                            if (string.IsNullOrEmpty(_headerData.Email))
                                return false;
                            break;
                        case "Ref Bill No":
                            if (string.IsNullOrEmpty(_headerData.RefBillNo))
                                return false;
                            break;
                        case "Remarks":
                            if (string.IsNullOrEmpty(_headerData.Remarks))
                                return false;
                            break;
                        case "Price List":
                            if (_headerData.PriceList.Id == 0)
                                return false;
                            break;
                        case "Tax Class":
                            if (_headerData.TaxClass.Id == 0)
                                return false;
                            break;
                        default:
                            break;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Works the same way as the header version, but checks the current article's Size,
        /// Executive and Color. "SExecutive" is the label that maps to the Executive check. Each
        /// checked object must be non-null.
        /// </summary>
        public bool DoArticleUserDefinedRequiredValidation()
        {
            if (_articleUserDefinedRequiredList.Count > 0)
            {
                foreach (var userDefinedReq in _articleUserDefinedRequiredList)
                {
                    switch (userDefinedReq)
                    {
                        case "Size":
                            if (_articlesData.Size.Id == 0)
                                return false;
                            break;
                        case "SExecutive":
                            if (_articlesData.Executive.Id == 0)
                                return false;
                            break;
                        case "Color":
                            if (_articlesData.Color.Id == 0)
                                return false;
                            break;
                        default:
                            break;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// An empty body returns false, because result starts false and is only set inside the
        /// loop. Any row with a product Id that is not positive, or with Qty of zero or less,
        /// returns false at once. For example, rows (Id 5, Qty 2) and (Id 7, Qty 0) give false.
        /// </summary>
        public bool BodyValidation()
        {
            bool result = false;

            if (_bodyDataSource.Count > 0)
            {
                foreach (var bodyData in _bodyDataSource)
                {
                    if (bodyData.Product.Id > 0 && bodyData.Qty > 0)
                        result = true;
                    else
                        return false;
                }
            }

            return result;
        }

        /// <summary>
        /// Checks only the current article, and only when negative stock is forbidden; otherwise it
        /// returns true. The product's base-unit data decides the comparison. Products that pass
        /// the barcode-type check compare Qty with Balance; all others compare QtyInBase.
        /// Non-inventory articles always pass. For example, Qty 3 against Balance 2 returns false.
        /// </summary>
        public bool CheckNegativeStockValidation()
        {
            if (LoginUserOptions.DoNotAllowNegativeStock)
            {
                MstBaseUnitData selectedMstBaseUnitData = _mph.GetMstBaseUnitDataByGivenId(_articlesData.Product.Id);
                if (bvh.ValidationForAllBarcodeTypes(selectedMstBaseUnitData.IsSerialNoProduct))
                {
                    if (_articlesData.IsNonInventory || _articlesData.Qty <= _articlesData.Balance)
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
                    if (_articlesData.IsNonInventory || _articlesData.QtyInBase <= _articlesData.Balance)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            else
                return true;
        }
        /// <summary>
        /// The sum of all adjustment rows must not be more than BalanceTotal plus Adjusted. With no
        /// adjustment rows the sum is 0. For example, 100 + 20 against adjustments of 110 returns
        /// true.
        /// </summary>
        public bool AmountValidation()
        {
            if ((_summaryData.BalanceTotal + _summaryData.Adjusted) >= _billsAdjustmentsDataSource.Sum(x => x.Adjustments))
            {
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Returns one entry for each product name whose stock would fall short. The list is empty
        /// when both stock options are off. Rows that are article-wise pending, or non-inventory,
        /// are skipped.
        /// </summary>
        public List<NegativeBalancesData> DoNotAllowNegativeStockValidation()
        {
            List<NegativeBalancesData> _negativeBalancelist = new List<NegativeBalancesData>();
            if (LoginUserOptions.EnableNegativeStockWarnings || LoginUserOptions.DoNotAllowNegativeStock)
            {
                foreach (var data in _bodyDataSource)
                {
                    if (!data.PendingTypeId.Equals((int)LandevelEnums.PendingType.ArticleWisePending))
                    {
                        if (!data.IsNonInventory)
                        {
                            // Stock on hand for the product in the header's branch, location and
                            // storage bin. Here the header's StorageBin is dereferenced directly.
                            decimal balance = data.GetBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, data.Product);
                            decimal pendingRaiesedQtyOnEditing = 0;
                            decimal productQtyInBaseInBody = 0;
                            // With RMA on, products that pass the barcode-type check are judged
                            // row by row using Qty. Other products add up QtyInBase across every
                            // row of the same product, so two rows of 3 and 4 against a balance of
                            // 6 are flagged.
                            if (LoginUserOptions.EnableRMA && bvh.ValidationForAllBarcodeTypes(data.IsSerialNoProduct))
                            {
                                productQtyInBaseInBody = data.Qty;
                                pendingRaiesedQtyOnEditing = data.PendingRaisedQty;
                            }
                            else
                            {
                                productQtyInBaseInBody = _bodyDataSource.Where(x => x.Product.Id.Equals(data.Product.Id)).Sum(x => x.QtyInBase);
                                pendingRaiesedQtyOnEditing = _bodyDataSource.Where(x => x.Product.Id.Equals(data.Product.Id)).Sum(x => x.PendingRaisedQty);
                            }
                            data.Balance = balance;
                            // When the entry is saved back into the bin it was edited from, the
                            // pending raised quantity is added back before the comparison. For
                            // example, a balance of 5 plus 3 pending makes 8, so a body total of 7
                            // is not flagged. The row's displayed Balance adds only its own
                            // pending quantity.
                            if (_headerData.StorageBin != null && _headerData.StorageBin.Id == _headerData.EditBinId)
                            {
                                data.Balance = data.Balance + data.PendingRaisedQty;
                                balance += pendingRaiesedQtyOnEditing;
                            }

                            if (!data.IsNonInventory && (balance < 0 || balance < productQtyInBaseInBody))
                            {
                                if (_negativeBalancelist != null)
                                {
                                    // Checks by product name so that a product with several short
                                    // rows is listed once.
                                    if (_negativeBalancelist.Where(x => x.Product.Equals(data.Product.Name)).Count() == 0)
                                    {
                                        NegativeBalancesData _newObj = new NegativeBalancesData();
                                        _newObj.Product = data.Product.Name;
                                        _newObj.Description = data.Product.Description;
                                        _negativeBalancelist.Add(_newObj);
                                    }
                                }

                            }
                        }
                    }
                }
            }
            return _negativeBalancelist;
        }

        /// <summary>
        /// For a bill that is not on credit, cash, card, exchange, credit voucher and adjusted
        /// amounts together must at least equal the bill value. For example, 500 + 300 + 0 + 0 + 0
        /// against 800 passes. For a credit bill the only requirement is a positive BalanceTotal.
        /// </summary>
        public bool CollectionValidationForPOS()
        {
            if (_summaryData.CreditBill == 0)
            {
                if ((_summaryData.Cash + _summaryData.Card + _summaryData.ExchangeAmount + _summaryData.CreditVoucherAmount + _summaryData.Adjusted) >= _summaryData.BillValue)
                    return true;
                else
                    return false;
            }
            else
            {
                if (_summaryData.BalanceTotal > 0)
                    return true;
                else
                    return false;
            }
        }

        /// <summary>
        /// Returns true when barcode-wise rates are off, or when the product fails the barcode-type
        /// check. It returns false only when barcode-wise rates are on and the product passes that
        /// check.
        /// </summary>
        public bool SetRateAndMRPByChangeOfProductOrUnit(long productId)
        {
            if (!LoginUserOptions.EnableBarcodeWiseRates)
            {
                return true;
            }
            else
            {
                MstBaseUnitData selectedMstBaseUnitData = _mph.GetMstBaseUnitDataByGivenId(productId);
                if (new BarcodesValidationHelper().ValidationForAllBarcodeTypes(selectedMstBaseUnitData.IsSerialNoProduct))
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }

        /// <summary>
        /// When duplicates are forbidden, it numbers the rows RNo 1, 2, 3 in collection order while
        /// it scans them. For each row it collects every row with the same product Id. The first of
        /// these is left unmarked, and each later one gets "*" plus a tooltip naming the first
        /// row's number. For example, rows A, B, A give row 3 the tooltip "rowNo 1". Rows whose
        /// product appears once have their marks cleared.
        /// </summary>
        public bool DoNotAllowDuplicateProductsInSales()
        {
            bool result = true;

            if (LoginUserOptions.DoNotAllowDuplicateProductInSales)
            {
                int index = 0;
                foreach (var data in _bodyDataSource)
                {
                    index++;
                    data.RNo = index;
                    var duplicateProducts = _bodyDataSource.Where(x => x.Product.Id.Equals(data.Product.Id)).ToList();
                    if (duplicateProducts != null && duplicateProducts.Count() > 1)
                    {
                        for (int i = 0; i < (duplicateProducts).Count(); i++)
                        {
                            // The first match in collection order is the row where the product
                            // first appears. Its RNo was already set by the time any later copy is
                            // reached, so the tooltip number is correct.
                            if (i == 0)
                            {
                                duplicateProducts[i].ErrorLabel = string.Empty;
                                duplicateProducts[i].ToolTip = string.Empty;
                            }
                            else
                            {
                                duplicateProducts[i].ErrorLabel = "*";
                                duplicateProducts[i].ToolTip = "This Product already given in rowNo " + duplicateProducts[0].RNo.ToString();
                            }
                        }
                        // Any duplicate makes the whole result false, but the loop keeps going so
                        // that every row still gets its number and its mark.
                        result = false;
                    }
                    else
                    {
                        data.ErrorLabel = string.Empty;
                        data.ToolTip = string.Empty;
                    }
                }

                return result;
            }
            else
                return result;
        }

        #region xElement

        /// <summary>
        /// Builds a Header element that wraps a single HeaderData element. Several ids are written
        /// as a fixed 0. Header references such as Agent, Transporter, Division, Currency and
        /// ExchangeRateType must be non-null. String values must also be non-null, because
        /// XAttribute throws ArgumentNullException when given a null value.
        /// </summary>
        public XElement GetHeaderDataXElement()
        {
            XElement _AOWithDataElement = new XElement("Header");
            // Several attributes carry values from other fields than their names suggest.
            // DepartmentId carries _dayEndTransId, ProfitCentreId carries IsRefund, AreaId carries
            // CopyVNoTransId, BeatId carries ApplyTotalBillDisc and RouteId carries
            // HoldedAgainstTransId. OrderVNoId and MRVNoId hold Inclusive and CardChecked passed
            // through Convert.ToInt32. Code that reads this XML must use the same mapping.
            XElement _dataElement = new XElement("HeaderData",
               new XAttribute("MenuItemId", _menuItemId),
               new XAttribute("TransId", _transId),
               new XAttribute("Date", _headerData.DateAsString),
               new XAttribute("DueDate", _headerData.DueDateAsyyyyMMdd),
               new XAttribute("BranchId", _headerData.Branch.Id),
               new XAttribute("LocationId", _headerData.Location.Id),
               new XAttribute("WarehouseId", 0),
               new XAttribute("AccountId", _headerData.Party.Id),
               new XAttribute("ContraAccountId", _headerData.SalesAccount.Id),
               new XAttribute("VATAccountId", 0),
               new XAttribute("RoundoffAccountId", _headerData.RoundoffAccount.Id),
               new XAttribute("CashAccountId", _headerData.CashAccount.Id),
               new XAttribute("CardAccountId", _headerData.CardAccount.Id),
               new XAttribute("Cash", _summaryData.Cash),
               new XAttribute("Card", _summaryData.Card),
               new XAttribute("Roundoff", _summaryData.Roundoff),
               new XAttribute("AfterRoundoff", _summaryData.AfterRoundoff),
               new XAttribute("BillDiscount", _summaryData.BillDisc),
               new XAttribute("BillValue", _summaryData.BillValue),
               new XAttribute("Refund", _summaryData.Refund),
               new XAttribute("TaxTypeId", 0),
               new XAttribute("PriceListId", _headerData.PriceList.Id),
               new XAttribute("AgentId", _headerData.Agent.Id),
               new XAttribute("TransporterId", _headerData.Transporter.Id),
               new XAttribute("VoucherTypeId", _headerData.VoucherType.Id),
               new XAttribute("ExecutiveId", _headerData.Executive.Id),
               new XAttribute("DepartmentId", _dayEndTransId),
               new XAttribute("DivisionId", _headerData.Division.Id),
               new XAttribute("ProjectId", 0),
               new XAttribute("ProfitCentreId", _summaryData.IsRefund),
               new XAttribute("CostCentreId", 0),
               new XAttribute("AreaId", _headerData.CopyVNoTransId),
               new XAttribute("BeatId", _summaryData.ApplyTotalBillDisc),
               new XAttribute("RouteId", _headerData.HoldedAgainstTransId),
               new XAttribute("OrderVNoId", Convert.ToInt32(_summaryData.Inclusive)),
               new XAttribute("MRVNoId", Convert.ToInt32(_summaryData.CardChecked)),
               new XAttribute("RefBillNo", _headerData.RefBillNo),
               new XAttribute("RefBillDate", _headerData.RefBillDateAsString),
               new XAttribute("LRNo", _headerData.LRNo),
               new XAttribute("LRDate", _headerData.LRDateAsString),
               new XAttribute("Customer", _headerData.Customer),
               new XAttribute("MobileNo", _headerData.MobileNo),
               new XAttribute("Email", _headerData.Email),
               new XAttribute("DOB", _headerData.DOBAsString),
               new XAttribute("Remarks", _headerData.Remarks),
               new XAttribute("BillNo", string.Empty),
               new XAttribute("InstrumentNo", string.Empty),
               new XAttribute("InstrumentDetails", string.Empty),
               new XAttribute("CSTAccountId", 0),
               new XAttribute("TaxClassId", _headerData.TaxClass.Id),
               new XAttribute("ServiceTaxAccountId", 0),
               new XAttribute("BEDAccountId", _headerData.ExSalesAccount.Id), // AOWithData.ExSalesAccount
               new XAttribute("EdCessAccountId", _summaryData.CreditBill), // AOWithData.CreditBill
               new XAttribute("SHEdCessAccountId", 0),
               new XAttribute("Broker", _headerData.Broker),
               new XAttribute("Waybill", _headerData.Waybill),
               new XAttribute("Vehicle", _headerData.Vehicle),
               new XAttribute("Driver", _headerData.Driver),
               new XAttribute("CreditVoucherAmount", _summaryData.CreditVoucherAmount),
               new XAttribute("RedimValue", 0.0M),
               new XAttribute("LoyalityAccId", 0),
               new XAttribute("ExchangeAmount", _summaryData.ExchangeAmount),
               new XAttribute("CurrencyId", _headerData.Currency.Id),
               new XAttribute("ExchangeRateTypeId", _headerData.ExchangeRateType.Id),
               new XAttribute("ExchangeRate", _headerData.ExchangeRate),
               new XAttribute("BinId", _headerData.StorageBin.Id),
               new XAttribute("BRSStatus", string.Empty),
               new XAttribute("BRSClearDate", LoginUserSession._defaultDate)
               );
            // The data element is the only child, so anything reading the result reaches the
            // values at Header/HeaderData.
            _AOWithDataElement.Add(_dataElement);


            return _AOWithDataElement;
        }
        #endregion xElement

        /// <summary>
        /// The screen's SMS and WhatsApp footer: the bill's customer contact, held by the header.
        /// </summary>
        public AccPOSNewHeaderData _sendSMSWhatsappData { get { return _headerData; } }
    }
}
