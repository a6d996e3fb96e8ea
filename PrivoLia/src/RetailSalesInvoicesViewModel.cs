/*
 * Holds the working state of a retail sales invoice screen: a header, the article being entered,
 * the invoice body rows, exchange rows, charges and deductions, and one summary record. The
 * constructor loads master lists through ListHelper and, once the header exists, picks the
 * round-off account from the session settings. Entered articles reach the body through
 * AddArticlesDataToBody, which either merges them into a matching row or appends a new one. The
 * Update methods then re-sum the body, exchange and charge collections into the summary record.
 * The validation methods check header, body, bill value, collection and stock, and
 * GetVoucherDataXElement builds the voucher XML element.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;

namespace PrivoLia
{
    public partial class RetailSalesInvoicesViewModel
    {
        public RetailSalesInvoicesArticlesData _articlesData;
        public RetailSalesInvoicesHeaderData _headerData;
        public ObservableCollection<RetailSalesInvoicesBodyData> _bodyDataSource;
        public ObservableCollection<ChargesDeductionData> _chargesDeductionDataSource;
        /// <summary>
        /// The one summary record; the constructor adds this same instance as the only item of
        /// _summaryDataSource, so every update made through this field shows in that collection.
        /// </summary>
        public RetailSalesInvoicesSummaryData _summaryData;
        public ObservableCollection<RetailSalesInvoicesSummaryData> _summaryDataSource;
        public ObservableCollection<RetailExchangeData> _exchangebodyDataSource;
        public LoyalityPointsData _loyalityPointsDefData;

        public int _menuItemId;
        private long _userId;
        private string _vs;

        /// <summary>
        /// Field names that must be filled; for articles, DoArticleUserDefinedRequiredValidation
        /// acts only on the entries "Size", "Executive" and "Color" and ignores any other string.
        /// </summary>
        public List<string> _userDefinedRequiredList = new List<string>();
        public List<string> _articleUserDefinedRequiredList = new List<string>();

        public List<CommonMstData> ExecutiveList, ColorList, SizeList;
        public List<PartyMstData> BranchList;
        public List<CommonMstData> LocationList, StorageBinList;
        public List<PartyMstData> PartyList, SalesAccountList;
        public List<CommonMstData> CashAccountList, CardAccountList, LoyalityAccountList;
        public List<CommonMstData> TaxTypeList, PriceListList;
        public List<ItemMstData> ProductList;
        public List<CommonMstData> TaxClassList;
        ListHelper lh;
        public PartyMstData _configurationParty;

        /// <summary>
        /// Both ids start at 0 until something outside this class assigns them.
        /// </summary>
        public long _transId = 0, _pendingId = 0;

        ObservableCollection<RetailSalesInvoicesBodyData> _tempDataSource;
        public List<RetailSalesInvoicesBodyData> beforeEditingList;
        public List<RetailExchangeData> beforeEditingExchangeList;

        public List<CommonMstData> SchemesList = new List<CommonMstData>();
        public List<CommonMstData> DiscStructureList = new List<CommonMstData>();

        public List<MstType> roundoffTypeList = new List<MstType>();

        public List<MstType> SchemeTypeList;

        public bool isPartyEnabled = false;

        public List<XElement> ResultBillwiseApplicableSchemeList = new List<XElement>();

        public long _againstTransId = 0;

        int _baseMenuItemId = 0;


        DataConnHelper dch;


        /// <summary>
        /// Order matters here: _headerData must exist before SetRoundoffAccountByLoginUserSession
        /// runs, because that method writes into it, and the article and header data objects
        /// receive this view model at creation.
        /// </summary>
        public RetailSalesInvoicesViewModel(int baseMenuItemid,int menuItemId, string vs, long userId)
        {
            _menuItemId = menuItemId;
            _baseMenuItemId = baseMenuItemid;
            _vs = vs;
            _userId = userId;
            dch = new DataConnHelper();

            _articlesData = new RetailSalesInvoicesArticlesData(this);
            _headerData = new RetailSalesInvoicesHeaderData(this);
            lh = new ListHelper();
            FillHeaderMasterDataByLoginSession();

            _loyalityPointsDefData = new LoyalityPointsData();
            _configurationParty = new PartyMstData();
            _bodyDataSource = new ObservableCollection<RetailSalesInvoicesBodyData>();
            _exchangebodyDataSource = new ObservableCollection<RetailExchangeData>();
            _chargesDeductionDataSource = new ObservableCollection<ChargesDeductionData>();
            _summaryData = new RetailSalesInvoicesSummaryData(this);
            _summaryDataSource = new ObservableCollection<RetailSalesInvoicesSummaryData>();
            _summaryDataSource.Add(_summaryData);
            beforeEditingList = new List<RetailSalesInvoicesBodyData>();
            beforeEditingExchangeList = new List<RetailExchangeData>();
            SetRoundoffAccountByLoginUserSession();
            _tempDataSource = new ObservableCollection<RetailSalesInvoicesBodyData>();

        }


        /// <summary>
        /// When DoNotPostToSaleAccount equals 1 the dedicated sales round-off account from the
        /// general settings is used; any other value uses whatever sales account the header holds
        /// at the time of the call.
        /// </summary>
        public void SetRoundoffAccountByLoginUserSession()
        {
            GeneralSettingsRoundoffSettingsData data = LoginUserSession._getGeneralSettingsData;
            if (data.DoNotPostToSaleAccount == 1)
            {
                _headerData.RoundoffAccount = data.SalesRoundoffAccount;
            }
            else
            {
                _headerData.RoundoffAccount = _headerData.SalesAccount;
            }
        }

        /// <summary>
        /// Builds one MstType per SchemeType member, using the member's integer value as id and its
        /// enum description as the name, in the order Enum.GetValues returns them.
        /// </summary>
        public List<MstType> GetSchemeTypeList()
        {
            List<MstType> result = new List<MstType>();
            foreach (SchemeType value in Enum.GetValues(typeof(SchemeType)))
            {
                int number = Convert.ToInt32(value);
                MstType data = new MstType(number, LoginUserSession.GetEnumDescription(value));
                result.Add(data);
            }

            return result;
        }

        /// <summary>
        /// Branch, party, storage bin and loyalty account lists start empty here, while the rest
        /// are loaded from the ListHelper; sales, cash and card accounts come through its Top50
        /// methods rather than the full lists.
        /// </summary>
        private void FillHeaderMasterDataByLoginSession()
        {
            BranchList = new List<PartyMstData>();
            SchemeTypeList = GetSchemeTypeList();

            ExecutiveList = lh.GetCommonMstDataList(Convert.ToInt32(MstTypeId.MasterFields_Executive));
            ColorList = lh.GetCommonMstDataList(Convert.ToInt32(MstTypeId.MasterFields_Color));
            SizeList = lh.GetCommonMstDataList(Convert.ToInt32(MstTypeId.MasterFields_Size));
            PartyList = new List<PartyMstData>();
            SalesAccountList = lh.GetTop50PartyMstDataList(Convert.ToInt32(MstTypeId.AccountsParty_Cash));

            CashAccountList = lh.GetTop50MastersFromDataBase(MstTypeId.AccountsParent_Assets, MasterType.Account);
            CardAccountList = lh.GetTop50MastersFromDataBase(new MstTypeGroup().BankODAssetsAccountsGroup, MasterType.Account);
            TaxTypeList = lh.GetCommonMstDataList(Convert.ToInt32(MstTypeId.Tax_TaxType));
            PriceListList = lh.GetCommonMstDataList(Convert.ToInt32(MstTypeId.MasterFields_PriceList));
            LocationList = lh.GetCommonMstDataList(Convert.ToInt32(MstTypeId.MasterFields_Location));
            TaxClassList = lh.GetCommonMstDataList(Convert.ToInt32(MstTypeId.MasterFields_TaxClass));
            ProductList = lh.GetWithOutSerialNoProductListItemMstFormat();

            StorageBinList = new List<CommonMstData>();
            LoyalityAccountList = new List<CommonMstData>();
            //discount structure
            DiscStructureList = lh.GetCommonMstDataList(Convert.ToInt32(MstTypeId.DiscountStructures_DiscountStructures));
        }

        /// <summary>
        /// A new row is only added when the article has a product with a positive id; with a null
        /// product or an id of 0 or less the method does nothing to the body.
        /// </summary>
        public void AddArticlesDataToBody(RetailSalesInvoicesArticlesData data)
        {
            RetailSalesInvoicesBodyData bodyRow = new RetailSalesInvoicesBodyData(this);
            bodyRow.Product = data.Product;
            if (data.Product != null)
                bodyRow.Unit = data.Product.BaseUnit;
            bodyRow.Description = data.Description;
            bodyRow.HSN = data.HSN;
            bodyRow.Barcode = data.Barcode;
            if (data.Product != null && data.Product.Id > 0)
            {
                // Rows merge only when product id, unit id and barcode all match, with the barcode
                // compared case-insensitively; the unit is the product's base unit, which a new row
                // takes, so the same article under another barcode gets a row of its own.
                List<RetailSalesInvoicesBodyData> result = _bodyDataSource.Where(x => x.Product.Id.Equals(data.Product.Id) && x.Unit.Id.Equals(data.Product.BaseUnit.Id) && x.Barcode.ToLower().Equals(data.Barcode.ToLower())).ToList();
                // Only the first matching row is used, and on a merge only the quantity is added;
                // rate, discount and tax values from the incoming article are not applied to the
                // existing row.
                if (result != null && result.Count > 0)
                {
                    result[0].Qty += data.Qty;
                    // When the current storage bin is the bin being edited, the row's pending
                    // raised quantity is added back to the looked-up return balance; for any other
                    // bin the lookup value is used alone.
                    if (_headerData.StorageBin.Id == _headerData.EditBinId)
                        result[0].ReturnBalance = result[0].GetBarcodeProductReturnBalanceByBranchAndLocation(_headerData.StorageBin.Id, result[0].Product) + result[0].PendingRaisedQty;
                    else
                        result[0].ReturnBalance = result[0].GetBarcodeProductReturnBalanceByBranchAndLocation(_headerData.StorageBin.Id, result[0].Product);

                    // The article entry mirrors the merged row's return balance.
                    _articlesData.ReturnBalance = result[0].ReturnBalance;
                }
                else
                {
                    SetProductGroup(bodyRow, data.Product);
                    bodyRow.Balance = data.Balance;
                    bodyRow.Executive = data.Executive;
                    // With barcode images enabled the row takes the image from the article entry;
                    // otherwise it falls back to the product's own image path.
                    if (LoginUserOptions.EnableBarcodeImage)
                    {
                        bodyRow.ImagePath = data.BarcodeImage;
                        bodyRow.Image = data.Image;
                    }
                    else
                        bodyRow.ImagePath = bodyRow.Product.ImagePath;


                    bodyRow.Color = data.Color;
                    bodyRow.Size = data.Size;
                    bodyRow.ProductBrand = data.ProductBrand;
                    bodyRow.ProductCategory = data.ProductCategory;
                    bodyRow.ProductSubCategory = data.ProductSubCategory;
                    bodyRow.ProductType = data.ProductType;
                    bodyRow.ProductSubType = data.ProductSubType;
                    bodyRow.ProductStyle = data.ProductStyle;
                    bodyRow.StyleNo = data.StyleNo;
                    bodyRow.ProductVariant = data.ProductVariant;
                    bodyRow.Qty = data.Qty;
                    bodyRow.Rate = data.Rate;
                    bodyRow.MRP = data.MRP;
                    bodyRow.IncRate = data.IncRate;
                    bodyRow.Gross = data.Gross;
                    bodyRow.DiscRate = data.DiscRate;
                    bodyRow.Disc = data.Disc;
                    bodyRow.GMD = data.GMD;
                    bodyRow.AssVal = data.AssVal;
                    bodyRow.VATRate = data.VATRate;
                    bodyRow.VAT = data.VAT;
                    bodyRow.CSTRate = data.CSTRate;
                    bodyRow.CST = data.CST;
                    bodyRow.Net = data.Net;
                    // Each new row takes the header's sales account at the moment it is added.
                    bodyRow.SalesAccount = _headerData.SalesAccount;
                    bodyRow.ReturnBalance = bodyRow.GetBarcodeProductReturnBalanceByBranchAndLocation(_headerData.StorageBin.Id, bodyRow.Product);
                    _articlesData.ReturnBalance = bodyRow.ReturnBalance;
                    _bodyDataSource.Add(bodyRow);
                }


            }
        }


        /// <summary>
        /// Reads the group name from the row's product, so bodyData.Product must already be set;
        /// the productMst argument is not read.
        /// </summary>
        private void SetProductGroup(RetailSalesInvoicesBodyData bodyData, ItemMstData productMst)
        {
            bodyData.ProductGroup = bodyData.Product.BaseData.Group.Name;
        }


        /// <summary>
        /// Needs a non-empty date string, then every header reference non-null and every id
        /// positive, including the card account; the null checks run first so the short-circuited
        /// id checks never touch a null reference.
        /// </summary>
        public bool TransactionValidForSave()
        {
            if (!string.IsNullOrEmpty(_headerData.DateAsString) && _headerData.Branch != null && _headerData.Location != null && _headerData.StorageBin != null && _headerData.Party != null &&
               _headerData.SalesAccount != null && _headerData.CashAccount != null && _headerData.CardAccount != null)
            {
                if (_headerData.Branch.BaseData.Id > 0 && _headerData.Location.Id > 0 && _headerData.StorageBin.Id > 0 && _headerData.Party.BaseData.Id > 0 &&
               _headerData.SalesAccount.BaseData.Id > 0 && _headerData.CashAccount.Id > 0 && _headerData.CardAccount.Id > 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Same checks as TransactionValidForSave except that the card account is neither required
        /// nor checked.
        /// </summary>
        public bool TransactionValidForSaveForPOSReturns()
        {
            if (!string.IsNullOrEmpty(_headerData.DateAsString) && _headerData.Branch != null && _headerData.Location != null && _headerData.StorageBin != null && _headerData.Party != null &&
               _headerData.SalesAccount != null && _headerData.CashAccount != null)
            {
                if (_headerData.Branch.BaseData.Id > 0 && _headerData.Location.Id > 0 && _headerData.StorageBin.Id > 0 && _headerData.Party.BaseData.Id > 0 &&
               _headerData.SalesAccount.BaseData.Id > 0 && _headerData.CashAccount.Id > 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// An empty body returns false; otherwise it returns true only if every row has a product
        /// id above 0 and a quantity above 0.
        /// </summary>
        public bool BodyValidation()
        {
            bool isValid = false;
            if (_bodyDataSource.Count > 0)
            {
                // Any row without a product or a positive quantity makes the whole bill invalid.
                foreach (RetailSalesInvoicesBodyData bodyData in _bodyDataSource)
                {
                    if (bodyData.Product.BaseData.Id > 0 && bodyData.Qty > 0)
                    {

                        isValid = true;

                    }
                    else
                    {
                        return false;
                    }

                }
            }

            return isValid;
        }

        /// <summary>
        /// Returns true as soon as one row has a product id above 0 and a positive quantity; an
        /// empty body, or a body with no such row, returns false.
        /// </summary>
        public bool BodyValidationForReturns()
        {
            bool isValid = false;
            if (_bodyDataSource.Count > 0)
            {
                foreach (RetailSalesInvoicesBodyData bodyData in _bodyDataSource)
                {
                    if (bodyData.Product.BaseData.Id > 0 && bodyData.Qty > 0)
                    {
                        return true;
                    }
                    isValid = false;
                }
            }

            return isValid;
        }

        /// <summary>
        /// A bill value of exactly 0 fails; only a strictly positive value passes.
        /// </summary>
        public bool BillValueValidation()
        {
            if (_summaryData.BillValue > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// A credit voucher amount counts towards the collection only when it is positive. For
        /// example, a bill of 500 with cash 300, card 100 and voucher 150 gives 550, which passes;
        /// without the voucher, 400 fails.
        /// </summary>
        public bool CollectionValidation()
        {
            decimal totalAmount = 0;
            if (_summaryData.CreditVoucherAmount > 0)
            {
                totalAmount = _summaryData.Cash + _summaryData.Card + _summaryData.CreditVoucherAmount;
            }
            else
            {
                totalAmount = _summaryData.Cash + _summaryData.Card;
            }
            if (_summaryData.BillValue <= totalAmount)
            {   
                return true;
            }
            return false;
        }

        /// <summary>
        /// Each listed field must have a non-zero id on the current article; an empty list passes
        /// at once, and the first failing field stops the loop.
        /// </summary>
        public bool DoArticleUserDefinedRequiredValidation()
        {
            if (_articleUserDefinedRequiredList.Count > 0)
            {

                foreach (string str in _articleUserDefinedRequiredList)
                {
                    switch (str)
                    {
                        case "Size":
                            if (_articlesData.Size.Id == 0)
                            {
                                return false;
                            }
                            break;
                        case "Executive":
                            if (_articlesData.Executive.Id == 0)
                            {
                                return false;
                            }
                            break;
                        case "Color":
                            if (_articlesData.Color.Id == 0)
                            {
                                return false;
                            }
                            break;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// When negative stock is not allowed, the quantity may equal the balance but not exceed
        /// it. For example, with a balance of 5, a quantity of 5 passes and 6 fails; with the
        /// option off every quantity passes.
        /// </summary>
        public bool CheckNegativeStockValidation()
        {
            if (LoginUserOptions.DoNotAllowNegativeStock)
            {
                if (_articlesData.Qty <= _articlesData.Balance)
                {
                    return true;
                }
                else
                {
                    return false;
                }

            }
            return true;
        }

        /// <summary>
        /// Returns false when any body row already carries exactly this barcode, compared
        /// case-sensitively unlike the merge rule in AddArticlesDataToBody; an empty barcode always
        /// returns true.
        /// </summary>
        public bool CheckSameBarcodeExist(string barCode)
        {
            if (barCode != string.Empty)
            {
                if (_bodyDataSource != null && _bodyDataSource.Count > 0)
                {
                    foreach (RetailSalesInvoicesBodyData bodyData in _bodyDataSource)
                    {
                        if (bodyData.Barcode.Equals(barCode))
                        {
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Recomputes every total from the current body rows, so an empty body sets all of them to
        /// 0; the refund logic below then compares the amounts received against the bill value.
        /// </summary>
        public void UpdateSummaryData()
        {
            _summaryData.Qty = _bodyDataSource.Sum(x => x.Qty);
            _summaryData.MRPAmount = _bodyDataSource.Sum(x => x.MRPAmount);
            _summaryData.Gross = _bodyDataSource.Sum(x => x.Gross);
            _summaryData.Disc = _bodyDataSource.Sum(x => x.Disc);
            _summaryData.GMD = _bodyDataSource.Sum(x => x.GrossMinusDisc);
            _summaryData.AssVal = _bodyDataSource.Sum(x => x.AssVal);
            _summaryData.ST = _bodyDataSource.Sum(x => x.ST);
            _summaryData.VAT = _bodyDataSource.Sum(x => x.VAT);
            _summaryData.CST = _bodyDataSource.Sum(x => x.CST);
            _summaryData.Net = _bodyDataSource.Sum(x => x.Net);
            _summaryData.BillDiscAfterNet = _bodyDataSource.Sum(x => x.BillDiscAfterNet);
            _summaryData.FinalNet = _bodyDataSource.Sum(x => x.FinalNet);

            decimal TotalReceiveAmount = _summaryData.Cash + _summaryData.Card + _summaryData.CreditVoucherAmount;
            // Example: cash 600, card 0, voucher 0 against a bill value of 550 gives a refund of
            // 50; if the received total falls short, the refund becomes 0.
            if (TotalReceiveAmount >= _summaryData.BillValue)
            {
                // When the credit voucher plus the exchange amount alone exceed the bill value,
                // the existing Refund is left as it is.
                if (_summaryData.CreditVoucherAmount + _summaryData.ExchangeAmount > _summaryData.BillValue)
                { }
                else
                {
                    _summaryData.Refund = TotalReceiveAmount - _summaryData.BillValue;
                }
            }
            else
            {
                _summaryData.Refund = 0;
            }
        }


        /// <summary>
        /// Recomputes only the MRP total, leaving every other summary figure untouched.
        /// </summary>
        public void UpdateSummaryMRPAmount()
        {
            _summaryData.MRPAmount = _bodyDataSource.Sum(x => x.MRPAmount);
        }

        /// <summary>
        /// Applies only for the POS returns menu item; under any other menu BillDiscount keeps its
        /// value.
        /// </summary>
        public void UpdatePOSReturnsBillDisc()
        {
            if (_menuItemId == Convert.ToInt32(MenuItemId.POSReturns))
                _summaryData.BillDiscount = _bodyDataSource.Sum(x => x.BillDiscAfterNet);
        }

        /// <summary>
        /// Sums charges and deductions separately over all rows; an empty collection sets both to
        /// 0.
        /// </summary>
        public void UpdateChargesDeductionsData()
        {
            _summaryData.Charges = _chargesDeductionDataSource.Sum(x => x.Charges);
            _summaryData.Deductions = _chargesDeductionDataSource.Sum(x => x.Deductions);
        }

        public void UpdateExchangeSummaryData()
        {
            // Rounds the exchange total to whole units with midpoint values going away from zero,
            // so 123.5 becomes 124 and -2.5 becomes -3.
            _summaryData.ExchangeAmount = decimal.Round(_exchangebodyDataSource.Sum(x => x.FinalNet), 0, MidpointRounding.AwayFromZero);
        }

     
        /// <summary>
        /// The VN attribute is the given number plus one because of the pre-increment, so 41
        /// produces 42; the caller's variable is unchanged since the int is passed by value, and
        /// Status is always written as 0.
        /// </summary>
        public XElement GetVoucherDataXElement(string vs, int voucherNo)
        {
            XElement xmlTreeVoucher = new XElement("Voucher");
            XElement xmlTreeVoucherData = new XElement("VoucherData",
                                                            new XAttribute("MenuItemId", _menuItemId),
                                                            new XAttribute("VS", vs),
                                                            new XAttribute("VN", ++voucherNo),
                                                            new XAttribute("UserId", _userId),
                                                            new XAttribute("Status", 0));
            xmlTreeVoucher.Add(xmlTreeVoucherData);
            return xmlTreeVoucher;
        }
    }
}
