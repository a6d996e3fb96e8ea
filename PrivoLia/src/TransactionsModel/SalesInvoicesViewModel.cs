/*
 * Holds the working state of a sales invoice screen and checks it before saving. That state is a
 * header, editable body grids, a footer summary, charges, payments, bill adjustments, and the
 * lookup lists that feed them. The constructor creates the helpers, builds the header, body and
 * footer objects with this view model passed in, loads master lists, and then sets the round-off
 * account from the general settings. Lookups send an XML header to the GetCommonMSTData stored
 * procedure through DataConnHelper and parse the XML rows they get back into CommonMstData. The
 * validation methods, one per document kind, check the required header fields and walk the body
 * grid, where the last row is treated as the blank entry row. Where the login options enable RMA
 * barcodes, they also check how many RMA entries each row has.
 */
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia.TransactionsModel
{
    public partial class SalesInvoicesViewModel
    {
        #region Properties
        /// <summary>
        /// Header of the document being edited; the header validations read its Branch, Party,
        /// ContraAccount, Location, bins and date.
        /// </summary>
        public SalesInvoicesHeaderData _headerData;
        public SalesInvoicesBodyData _bodyData;
        /// <summary>
        /// Main item grid; the constructor seeds it with one empty row, and the body validations
        /// treat the last row as that blank entry row, not as a line item.
        /// </summary>
        public ObservableCollection<SalesInvoicesBodyData> _bodyDataSource;
        public SalesInvoicesSummaryData _footerData;
        /// <summary>
        /// Holds the single _footerData summary object, so the footer can be bound as a one-row
        /// collection.
        /// </summary>
        public ObservableCollection<SalesInvoicesSummaryData> _footerDataSource;
        public ObservableCollection<ChargesDeductionData> _chargesDeductionDataSource;
        public DocumentAttachment _documentAttachmentsData;
        public ObservableCollection<PaymentsData> _paymentsDataSource;
        public BillsAdjustmentsData _billsAdjustmentsHeaderData;
        public ObservableCollection<BillsAdjustmentsData> _billsAdjustmentsDataSource;
        /// <summary>
        /// Return and damaged grids, each seeded with one empty row by the constructor, the same as
        /// the main body grid.
        /// </summary>
        public ObservableCollection<SalesInvoicesBodyData> _returnDataSource;
        public ObservableCollection<SalesInvoicesBodyData> _damagedDataSource;
        public ObservableCollection<SalesInvoicesBodyData> _salesInvoiceMultipleSummaryBodyDataSource;
        /// <summary>
        /// Starts at 0; no pending document is associated until a caller sets it.
        /// </summary>
        public long _pendingId = 0;
        public AccountingPOSSearchPanelData _searchPanelData;
        public LoyalityPointsData _loyalityPointsDefData;
        /// <summary>
        /// Search-panel rows, empty until something fills them.
        /// </summary>
        public List<SalesInvoicesBodyData> _searchPanelList;

        public int _menuItemId;
        public long _transId;

        public List<CommonMstData> BranchList = new List<CommonMstData>();
        public List<CommonMstData> PartyAliasList = new List<CommonMstData>();
        public List<CommonMstData> PartyList = new List<CommonMstData>();
        public List<CommonMstData> LoyalityAccountList;
        public List<CommonMstData> ContraAccountList = new List<CommonMstData>();
        public List<CommonMstData> TaxAndRoundoffAccountList = new List<CommonMstData>();
        public List<CommonMstData> VoucherTypeList = new List<CommonMstData>();
        public List<CommonMstData> TaxTypeList = new List<CommonMstData>();
        public List<CommonMstData> PriceListList = new List<CommonMstData>();
        public List<CommonMstData> LocationList = new List<CommonMstData>();
        public List<CommonMstData> AgentList = new List<CommonMstData>();
        public List<CommonMstData> TransporterList = new List<CommonMstData>();
        public List<CommonMstData> ExecutiveList = new List<CommonMstData>();
        public List<CommonMstData> StorageBinList = new List<CommonMstData>();
        public List<CommonMstData> ReserveBinList = new List<CommonMstData>();
        public List<CommonMstData> RejectedBinList = new List<CommonMstData>();
        public List<CommonMstData> ReturnBinList = new List<CommonMstData>();
        public List<CommonMstData> DamagedBinList = new List<CommonMstData>();
        public List<CommonMstData> TransitBinList = new List<CommonMstData>();
        public List<CommonMstData> TaxClassList;
        public List<CommonMstData> DivisionList = new List<CommonMstData>();
        public List<CommonMstData> ProductAliasList = new List<CommonMstData>();
        public List<CommonMstData> ProductList = new List<CommonMstData>();
        public List<CommonMstData> WSProductList = new List<CommonMstData>();
        public List<CommonMstData> UnitList = new List<CommonMstData>();
        public List<CommonMstData> SizeList = new List<CommonMstData>();
        public List<CommonMstData> ColorList = new List<CommonMstData>();
        public List<CommonMstData> CurrencyList = new List<CommonMstData>();
        public List<CommonMstData> ExchangeRateTypeList = new List<CommonMstData>();
        public List<CommonMstData> ReasonList = new List<CommonMstData>();
        /// <summary>
        /// Like TaxClassList, LoyalityAccountList and CostCentresList, this list has no initializer
        /// at declaration; FillHeaderMasterDataByLoginSession assigns it.
        /// </summary>
        public List<CommonMstData> DiscStructureList;
        public List<MstType> roundoffTypeList = new List<MstType>();
        public List<CommonMstData> CostCentresList;
        public List<CommonMstData> PartyGroupList = new List<CommonMstData>();

        /// <summary>
        /// Helpers created in the constructor; dch carries every stored-procedure call in this
        /// file, and lh loads the master lists.
        /// </summary>
        private TrailVersionHelper tvH;
        private ListHelper lh = new ListHelper();
        private VoucherDataHelper vdh;
        private DataConnHelper dch;
        public bool isAT = false;
        /// <summary>
        /// Rows and barcode policies for barcode printing; both start empty.
        /// </summary>
        public List<SalesInvoicesBodyData> PrintableBCList = new List<SalesInvoicesBodyData>();
        public List<BarcodePolicyMstData> BarCodePolicyList = new List<BarcodePolicyMstData>();
        public bool isInvoice = false;
        public bool IsCopyVNoFilling = false;
        public List<string> _articleUserDefinedRequiredList = new List<string>();
        public string qtyBaseDiscSchemeData = string.Empty;
        public string discSchemeData = string.Empty;
        public string comboSchemeDataNew = string.Empty;
        /// <summary>
        /// Barcode strings accepted for the current document; the constructor sets it to an empty
        /// list.
        /// </summary>
        public List<string> validBarcodesList;
        public BarcodesValidationHelper bvh;

        #endregion

        #region Constructor

        /// <summary>
        /// transId is an int but is stored in the long _transId field.
        /// </summary>
        public SalesInvoicesViewModel(int menuItemId, int transId)
        {
            #region HelperCall
            _menuItemId = menuItemId;
            _transId = transId;
            tvH = new TrailVersionHelper();
            vdh = new VoucherDataHelper();
            dch = new DataConnHelper();
            bvh = new BarcodesValidationHelper();
            #endregion

            #region Properties
            // The header, the first body row and the footer each get this view model passed in, so
            // they are created before any list is loaded.
            _headerData = new SalesInvoicesHeaderData(this);
            _bodyData = new SalesInvoicesBodyData(this);
            _bodyDataSource = new ObservableCollection<SalesInvoicesBodyData>();
            // Without this initial row the body validations below return false, because they need
            // at least one row and they skip the last one.
            _bodyDataSource.Add(new SalesInvoicesBodyData(this));
            _footerData = new SalesInvoicesSummaryData(this);
            _footerDataSource = new ObservableCollection<SalesInvoicesSummaryData>();
            _loyalityPointsDefData = new LoyalityPointsData();
            _footerDataSource.Add(_footerData);
            // Loads the master lists while the charges, payments and other collections further
            // down are still unassigned.
            FillHeaderMasterDataByLoginSession();
            _chargesDeductionDataSource = new ObservableCollection<ChargesDeductionData>();
            _paymentsDataSource = new ObservableCollection<PaymentsData>();
            _billsAdjustmentsHeaderData = new BillsAdjustmentsData(new BillsAdjustmentsViewModel());
            _billsAdjustmentsDataSource = new ObservableCollection<BillsAdjustmentsData>();
            _documentAttachmentsData = new DocumentAttachment();
            _returnDataSource = new ObservableCollection<SalesInvoicesBodyData>();
            // Same one-blank-row seed as the main body grid.
            _returnDataSource.Add(new SalesInvoicesBodyData(this));
            _damagedDataSource = new ObservableCollection<SalesInvoicesBodyData>();
            _damagedDataSource.Add(new SalesInvoicesBodyData(this));
            _salesInvoiceMultipleSummaryBodyDataSource = new ObservableCollection<SalesInvoicesBodyData>();
            // Must come after _headerData exists, because it writes _headerData.RoundoffAccount
            // and may read _headerData.ContraAccount.
            SetRoundoffAccountByLoginUserSession();
            // New documents start with an exchange rate of 1.
            _headerData.ExchangeRate = 1;
            validBarcodesList = new List<string>();
            _searchPanelData = new AccountingPOSSearchPanelData();
            _searchPanelList = new List<SalesInvoicesBodyData>();
            #endregion
        }
        #endregion

        #region Methods

        /// <summary>
        /// Picks the round-off account from the general settings held in the login session.
        /// </summary>
        public void SetRoundoffAccountByLoginUserSession()
        {
            var globalOptions = LoginUserSession._getGeneralSettingsData;
            // A flag value of exactly 1 selects the dedicated sales round-off account; any other
            // value makes the round-off follow the contra account.
            if (globalOptions.DoNotPostToSaleAccount == 1)
            {
                _headerData.RoundoffAccount = globalOptions.SalesRoundoffAccount.BaseData;
            }
            else
            {
                // Takes whatever contra account the header holds at the moment of the call, so the
                // result depends on when this runs.
                _headerData.RoundoffAccount = _headerData.ContraAccount;
            }
        }

        #region FetchDatafrom DB
        /// <summary>
        /// Builds the party list offered in sales, either customers only or every party type,
        /// depending on the login option.
        /// </summary>
        public List<CommonMstData> GetPartyListBasedOnBranch()
        {
            List<CommonMstData> _commonPartyDataList = new List<CommonMstData>();
            if (LoginUserOptions.ShowOnlyCustomersInSales)
            {
                // Fetches at most 50 masters of the Customers type.
                _commonPartyDataList = lh.GetTop50MastersFromDataBase(MstTypeId.Customers, MasterType.Customer);
                
                if (LoginUserOptions.EnableBranchWiseFinancialAccounts)
                {
                }
            }
            else
            {
                // Appends up to 50 masters for each type id in PartiesGroup; MasterType.Customer
                // is passed for every type. For example, three party types can give up to 150
                // entries.
                foreach (int mstTypeId in new MstTypeGroup().PartiesGroup)
                {
                    _commonPartyDataList.AddRange(lh.GetTop50MastersFromDataBase(mstTypeId, MasterType.Customer));
                }
                if (LoginUserOptions.EnableBranchWiseFinancialAccounts)
                {
                }
            }

            return _commonPartyDataList;

        }

        /// <summary>
        /// In either setting of ShowOnlyCustomersInSales, this returns a new empty list.
        /// </summary>
        public List<CommonMstData> GetPartyGroupDataList()
        {
            List<CommonMstData> _commonPartyGroupDataList = new List<CommonMstData>();
            if (LoginUserOptions.ShowOnlyCustomersInSales)
            {
            }
            else
            {
            }
            return _commonPartyGroupDataList;
        }
        #endregion

        /// <summary>
        /// Get Agent List for the given party
        /// </summary>
        /// <param name="partyId"> PartyId </param>
        private List<CommonMstData> GetAgentListToARequiredPartyType(long partyId)
        {
            // Lists the agents for a party: one stored-procedure call gets the agent ids, then
            // each id is resolved with its own GetCommonMstData call. An empty or null result
            // gives an empty list.
            List<CommonMstData> _commonArticleDataList = new List<CommonMstData>();
            List<XElement> transactionElementList = new List<XElement>();

            // Request shape is <Header><HeaderData PartyId="..."/></Header>; the stored procedure
            // reads the party id from this attribute.
            XElement _headerXMLResElement = new XElement(
                  "Header",
                          new XElement(
                              "HeaderData",
                              new XAttribute("PartyId", partyId)
                              )
                      );
            // The TransType string tells the shared GetCommonMSTData procedure which query to run.
            string strResult = dch.GetResultFromDataBase(SPName.GetCommonMSTData.ToString(), _headerXMLResElement, TransType.GetAgentListFromSalesInvoices.ToString());
            if (!string.IsNullOrEmpty(strResult))
            {
                if (!string.IsNullOrEmpty(strResult))
                {
                    XElement root = XElement.Parse(strResult);
                    transactionElementList = root.Elements().ToList();
                }
                // Each child element of the result root is one agent, identified by its MstId
                // attribute.
                foreach (XElement xElement in transactionElementList)
                {
                    // This is one more database round trip per agent, so N agents cost N + 1
                    // calls.
                    var commonMstData = GetCommonMstData(xElement.Attribute("MstId").Value);
                    _commonArticleDataList.Add(commonMstData);
                }
            }
            return _commonArticleDataList;
        }


        /// <summary>
        /// Get Common Mst Data By Given Id
        /// </summary>
        /// <param name="Id"></param>
        public CommonMstData GetCommonMstData(string Id)
        {
            // Resolves one master record by id. The id is sent as the PartyId attribute with the
            // GetPartyDataBasedonCode transaction type, whatever kind of master it refers to.
            CommonMstData commondata = new CommonMstData();
            XElement _headerXMLResElement =
                new XElement("Header",
                    new XElement("HeaderData",
                    new XAttribute("PartyId", Id)));

            string strResult = dch.GetResultFromDataBase((SPName.GetCommonMSTData).ToString(), _headerXMLResElement, TransType.GetPartyDataBasedonCode.ToString());
            // The result must be well-formed XML; XElement.Parse throws on empty or malformed
            // text.
            XElement root = XElement.Parse(strResult);
            // Each element overwrites the same object, so with several rows the last one wins.
            // With no rows, a default CommonMstData is returned.
            foreach (XElement data in root.Elements())
            {
                // These attributes are read unconditionally, so a row without one of them throws
                // on .Value; the numeric conversions throw on text that is not a number.
                commondata.Id = Convert.ToInt64(data.Attribute("MstId").Value);
                commondata.Name = data.Attribute("Name").Value;
                commondata.TypeId = Convert.ToInt32(data.Attribute("TypeId").Value);
                commondata.Code = data.Attribute("Code").Value;
                commondata.Description = data.Attribute("Description").Value;
                commondata.Inactive = Convert.ToInt32(data.Attribute("Inactive").Value);
                commondata.ParentId = Convert.ToInt64(data.Attribute("ParentId").Value);
                commondata.GroupId = Convert.ToInt32(data.Attribute("GroupId").Value);
                // RoleId is optional; when it is absent, RoleId keeps its default.
                if (data.Attribute("RoleId") != null)
                    commondata.RoleId = Convert.ToInt32(data.Attribute("RoleId").Value);
            }
            return commondata;

        }

        /// <summary>
        /// Loads master lists by type id through ListHelper; Party, PartyGroup, Location, Product
        /// and StorageBin are only reset to empty lists here.
        /// </summary>
        private void FillHeaderMasterDataByLoginSession()
        {
            // These five lists are replaced with new empty lists rather than loaded.
            PartyList = new List<CommonMstData>();
            PartyGroupList = new List<CommonMstData>();
            TaxTypeList = lh.GetCommonMstDataList(MstTypeId.TaxType);
            PriceListList = lh.GetCommonMstDataList(MstTypeId.PriceLists);
            VoucherTypeList = lh.GetCommonMstDataList(MstTypeId.VoucherTypes);
            LocationList = new List<CommonMstData>();
            AgentList = lh.GetCommonMstDataList(MstTypeId.Agents);
            TransporterList = lh.GetCommonMstDataList(MstTypeId.Transporters);
            ExecutiveList = lh.GetCommonMstDataList(MstTypeId.Executives);
            DivisionList = lh.GetCommonMstDataList(MstTypeId.Divisions);
            UnitList = lh.GetCommonMstDataList(MstTypeId.Units);
            SizeList = lh.GetCommonMstDataList(MstTypeId.Sizes);
            ColorList = lh.GetCommonMstDataList(MstTypeId.Colors);
            TaxClassList = lh.GetCommonMstDataList(MstTypeId.TaxClasses);
            ProductList = new List<CommonMstData>();
            CurrencyList = lh.GetCommonMstDataList(MstTypeId.Currency);
            ExchangeRateTypeList = lh.GetCommonMstDataList(MstTypeId.ExchangeRateTypes);
            StorageBinList = new List<CommonMstData>();
            ReasonList = lh.GetCommonMstDataList(MstTypeId.Reasons);
            DiscStructureList = lh.GetCommonMstDataList(MstTypeId.DiscountStructures);
            CostCentresList = lh.GetCommonMstDataList(MstTypeId.CostCenters);
        }

        /// <summary>
        /// Header check for invoices: Branch, Party, ContraAccount, Location and StorageBin must
        /// all be set, each with a positive Id, and the date string must be non-empty.
        /// </summary>
        public bool DoHeaderTransactionValidation()
        {
            if (_headerData.Branch != null &&
                _headerData.Party != null &&
                _headerData.ContraAccount != null &&
                _headerData.Location != null &&
                _headerData.StorageBin != null

                )
            {
                // The null checks above must run first, because this condition reads Id from each
                // of the same objects.
                if (
                    !string.IsNullOrEmpty(_headerData.DateAsyyyyMMdd) &&
                    _headerData.Branch.Id > 0 &&
                    _headerData.Party.Id > 0 &&
                    _headerData.ContraAccount.Id > 0 &&
                    _headerData.Location.Id > 0 &&
                    _headerData.StorageBin.Id > 0
                   )
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Body check for invoices. For a grid of three rows, rows 1 and 2 must each have a
        /// product, a contra account and a non-zero Qty, and must pass the RMA count rule; row 3
        /// must be blank. It returns true only if at least one row passed and nothing failed. A
        /// grid with only one row returns false.
        /// </summary>
        public bool DoBodyTransactionValidation()
        {
            bool isTrue = false;
            // 1-based position of the current row; it is how the loop tells data rows from the
            // final blank row.
            int i = 0;
            if (_bodyDataSource.Count > 0)
            {
                foreach (SalesInvoicesBodyData dr in _bodyDataSource)
                {
                    i++;
                    // All rows before the last are data rows; the last row is handled in the else
                    // branch.
                    if (i < _bodyDataSource.Count)
                    {
                        // Product and ContraAccount are read directly, so data rows are expected
                        // to carry both objects.
                        if (dr.Product.Id > 0 && dr.ContraAccount.Id > 0 && dr.Qty != 0)
                        {

                            MstBaseUnitData MstBaseUnitDetails = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(dr.Product.Id);
                            // The RMA count rule applies only when RMA is on, a row-wise barcode
                            // mode (single or multiple) is on, and the barcode helper accepts the
                            // product's serial-number flag.
                            if (LoginUserOptions.EnableRMA && (LoginUserOptions.EnableRowWiseMultipleBarcodes || LoginUserOptions.EnableRowWiseSingleBarcode) && bvh.ValidationForAllBarcodeTypes(MstBaseUnitDetails.IsSerialNoProduct))
                            {
                                // For unique serial or manual barcodes, one RMA entry is needed
                                // per unit: Qty 3 needs exactly 3 entries, and a fractional Qty
                                // can never match.
                                if (bvh.ValidationForSerialAndManualBarcodeTypes(MstBaseUnitDetails.IsSerialNoProduct) && dr.IsUnique.Equals(1))
                                {
                                    if (dr.Qty == dr.RMADataSource.Count)
                                    {
                                        isTrue = true;
                                    }
                                    else
                                    {
                                        return false;
                                    }
                                }
                                else
                                {
                                    // Other barcode types need exactly one RMA entry for the row,
                                    // whatever the quantity.
                                    if (dr.RMADataSource.Count == 1)
                                    {
                                        isTrue = true;
                                    }
                                    else
                                    {
                                        return false;
                                    }
                                }
                            }
                            else
                                isTrue = true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        // With more than one row, the final row must be empty: no product (null or
                        // Id ≤ 0) and Qty 0. Otherwise the grid is rejected.
                        if (_bodyDataSource.Count > 1 && i == _bodyDataSource.Count)
                        {
                            // The row fails if it has a product with a positive Id, or if it has
                            // any non-zero Qty.
                            if (!(dr.Product == null || dr.Product.Id <= 0) || dr.Qty != 0)
                            {
                                return false;
                            }
                            isTrue = true;
                        }
                    }
                }
            }
            return isTrue;
        }

        /// <summary>
        /// Method to validate SalesInvoice Body Grid for Product Itemcode and QTY
        /// </summary>
        public bool DoBodyBarcodeGenrationValidation()
        {
            // Checks only the rows that came from the add-products window, for barcode generation.
            // If there are no such rows, it returns true at once.
            bool isTrue = false;
            // Unlike the other body checks, this one has no blank last row to skip; every row in
            // the filtered list is examined.
            List<SalesInvoicesBodyData> BodyDataProductGridList = _bodyDataSource.Where(x => x.FromAddProductsWindow.Equals(true)).ToList();
            
            if(BodyDataProductGridList != null && BodyDataProductGridList.Count > 0)
            {
                foreach (SalesInvoicesBodyData dr in BodyDataProductGridList)
                {
                    // Rows without a product are passed over. If every filtered row lacks one,
                    // isTrue stays false and the method returns false.
                    if(dr.Product != null)
                    {
                        if (dr.Product.Id > 0 && dr.Qty != 0)
                        {

                            MstBaseUnitData MstBaseUnitDetails = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(dr.Product.Id);
                            // Here only EnableRMA and the barcode helper decide whether the RMA
                            // count rule applies; the row-wise barcode options are not consulted.
                            if (LoginUserOptions.EnableRMA && bvh.ValidationForAllBarcodeTypes(MstBaseUnitDetails.IsSerialNoProduct))
                            {
                                if (bvh.ValidationForSerialAndManualBarcodeTypes(MstBaseUnitDetails.IsSerialNoProduct) && dr.IsUnique.Equals(1))
                                {
                                    if (dr.Qty == dr.RMADataSource.Count)
                                    {
                                        isTrue = true;
                                    }
                                    else
                                    {
                                        return false;
                                    }
                                }
                                else
                                {
                                    if (dr.RMADataSource.Count == 1)
                                    {
                                        isTrue = true;
                                    }
                                    else
                                    {
                                        return false;
                                    }
                                }
                            }
                            else
                                isTrue = true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    
                }
            }
            else
            {
                // No rows from the add-products window means nothing needs barcode checks.
                return true;
            }
            return isTrue;
        }


        /// <summary>
        /// Method to validate SalesInvoice Body Grid for Product Itemcode and QTY
        /// </summary>
        public bool DoBodyTransactionValidationForAgainstInvoiceForSalesReturn(bool editMode)
        {
            // Body check for a sales return against an invoice. In edit mode it only requires a
            // product and a positive quantity on each data row. Otherwise it also applies RMA
            // counts and the balance still returnable.
            bool isTrue = false;
            int i = 0;
            if (_bodyDataSource.Count > 0)
            {
                // In new-entry mode, rows from the add-products window pass without checks. Other
                // complete rows must pass RMABodyValidation and must not exceed the quantity still
                // returnable.
                if(!editMode)
                {
                    foreach (SalesInvoicesBodyData dr in _bodyDataSource)
                    {
                        i++;
                        if (i < _bodyDataSource.Count)
                        {
                            // A row from the add-products window counts as valid without any
                            // checks.
                            if (!dr.FromAddProductsWindow)
                            {
                                // Rows missing a product, a contra account or a quantity are
                                // passed over here without failing the grid. The last row is never
                                // examined.
                                if (dr.Product.Id > 0 && dr.ContraAccount.Id > 0 && dr.Qty != 0)
                                {
                                        if (RMABodyValidation(dr))
                                        {
                                            // Quantity still returnable. For example, InvQty 10
                                            // with ReturnQty 4 leaves 6, so Qty 6 passes and Qty 7
                                            // fails.
                                            decimal balQty = dr.InvQty - dr.ReturnQty;
                                            if (balQty >= dr.Qty)
                                            {
                                                isTrue = true;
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
                            }
                            else
                            {
                                isTrue = true;
                            }
                        }
                    }
                }
                else
                {
                    // Edit mode: Qty must be strictly positive, and the contra account and balance
                    // are not checked.
                    foreach (SalesInvoicesBodyData dr in _bodyDataSource)
                    {
                        i++;
                        if (i < _bodyDataSource.Count)
                        {
                            // Here any data row without a product or with Qty ≤ 0 rejects the grid
                            // at once.
                            if (dr.Product.Id > 0 && dr.Qty > 0)
                            {
                                isTrue = true;
                            }
                            else
                            {
                                return false;
                            }
                        }
                    }
                }
            }
            return isTrue;
        }

        private bool RMABodyValidation(SalesInvoicesBodyData dgRowData)
        {
            // Applies the RMA barcode-count rule to one row, and returns true when that rule does
            // not apply. It looks up the product's base-unit data to get its serial-number flag.
            bool isTrue = false;
            MstBaseUnitData MstBaseUnitDetails = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(dgRowData.Product.Id);
            // Gate for the rule: RMA on, a row-wise barcode mode on, and the barcode helper
            // accepting the product's serial-number flag.
            if (LoginUserOptions.EnableRMA && (LoginUserOptions.EnableRowWiseMultipleBarcodes || LoginUserOptions.EnableRowWiseSingleBarcode) && bvh.ValidationForAllBarcodeTypes(MstBaseUnitDetails.IsSerialNoProduct))
            {
                // Unique serial or manual barcodes need Qty equal to the RMA entry count. Any
                // other barcode type needs exactly one entry.
                if (bvh.ValidationForSerialAndManualBarcodeTypes(MstBaseUnitDetails.IsSerialNoProduct) && dgRowData.IsUnique.Equals(1))
                {
                    if (dgRowData.Qty == dgRowData.RMADataSource.Count)
                    {
                        isTrue = true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    if (dgRowData.RMADataSource.Count == 1)
                    {
                        isTrue = true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            else
                isTrue = true;

            return isTrue;
        }

        public bool DoBodyTransactionValidationForAgainstInvoice()
        {
            // Body check against an invoice: complete data rows must not exceed InvQty minus
            // ReturnQty. No RMA check is made, and the last row is not examined.
            bool isTrue = false;
            int i = 0;
            if (_bodyDataSource.Count > 0)
            {
                foreach (SalesInvoicesBodyData dr in _bodyDataSource)
                {
                    i++;
                    if (i < _bodyDataSource.Count)
                    {
                        // Incomplete rows are passed over rather than rejected; only complete rows
                        // face the balance check.
                        if (dr.Product.Id > 0 && dr.ContraAccount.Id > 0 && dr.Qty != 0)
                        {
                            // For example, InvQty 8 and ReturnQty 8 leave 0, so any positive Qty
                            // fails.
                            decimal balQty = dr.InvQty - dr.ReturnQty;
                            if (balQty >= dr.Qty)
                            {
                                isTrue = true;
                            }
                            else
                            {
                                return false;
                            }
                        }
                    }
                }
            }
            return isTrue;
        }

        public bool DoBodyTransactionValidationForProductionProcess()
        {
            // Production-process body check: each row before the last needs a product, a contra
            // account and a non-zero Qty. There is no RMA check, and the last row is not examined.
            bool isTrue = false;
            int i = 0;
            if (_bodyDataSource.Count > 0)
            {
                foreach (SalesInvoicesBodyData dr in _bodyDataSource)
                {
                    i++;
                    if (i < _bodyDataSource.Count)
                    {
                        if (dr.Product.Id > 0 && dr.ContraAccount.Id > 0 && dr.Qty != 0)
                        {
                            isTrue = true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
            }
            return isTrue;
        }

        public bool BillValueValidation()
        {
            // Passes only for a strictly positive bill value; 0 or a negative value fails.
            if (_footerData.BillValue > 0)
            {
                return true;
            }
            return false;
        }

        public bool AmountValidation()
        {
            // The balance plus the amount already adjusted must cover the total of the adjustment
            // rows. For example, 500 + 200 = 700 covers adjustments of 300 + 350 = 650. With no
            // adjustment rows the sum is 0.
            if (_footerData.Balance + _footerData.Adjusted >= _billsAdjustmentsDataSource.Sum(x => x.Adjustments))
            {
                return true;
            }
            return false;
        }


        /// <summary>
        /// Method to Validate Sales Order header validation
        /// </summary>
        public bool DoHeaderTransactionValidationForSalesOrders()
        {
            // Sales-order header check: Branch, Party and the date are always required. When RB is
            // 1, Location, StorageBin and ReserveBin are also required, and the two bins must
            // differ.
            if (_headerData.Branch != null && _headerData.Party != null)
            {
                if (!string.IsNullOrEmpty(_headerData.DateAsyyyyMMdd) && _headerData.Branch.Id > 0 && _headerData.Party.Id > 0)
                {
                    // When RB is 1, the location and both bins become required.
                    if (_headerData.RB == 1)
                    {
                        if (_headerData.Location != null && _headerData.ReserveBin != null && _headerData.StorageBin != null)
                        {
                            if (_headerData.Location.Id > 0 && _headerData.StorageBin.Id > 0 && _headerData.ReserveBin.Id > 0)
                            {
                                // Storage bin 5 with reserve bin 5 fails here; the two bins must
                                // be different.
                                if (_headerData.StorageBin.Id != _headerData.ReserveBin.Id)
                                {
                                    return true;
                                }
                            }
                        }
                    }
                    else
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Method to validate Sales Orders Body Transaction
        /// </summary>
        public bool DoBodyTransactionValidationForSalesOrders()
        {
            // Sales-order body check: each data row needs a product and a non-zero Qty, with no
            // contra account or RMA check. As in the invoice check, the last row must be blank
            // when there is more than one row.
            bool isTrue = false;
            int i = 0;
            if (_bodyDataSource.Count > 0)
            {
                foreach (SalesInvoicesBodyData dr in _bodyDataSource)
                {
                    i++;
                    if (i < _bodyDataSource.Count)
                    {
                        if (dr.Product.Id > 0  && dr.Qty != 0)
                        {
                            isTrue = true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        // Same trailing blank-row rule as DoBodyTransactionValidation: the last
                        // row must have no product and Qty 0.
                        if (_bodyDataSource.Count > 1 && i == _bodyDataSource.Count)
                        {
                            if (!(dr.Product == null || dr.Product.Id <= 0) ||  dr.Qty != 0)
                            {
                                return false;
                            }
                            isTrue = true;
                        }
                    }
                }
            }
            return isTrue;
        }

        public bool DoHeaderTransactionValidationForDeliveries()
        {
            // Delivery header check: adds RejectedBin to the required fields and does not require
            // ContraAccount.
            if (_headerData.Branch != null && _headerData.Party != null && _headerData.Location != null && _headerData.StorageBin != null && _headerData.RejectedBin != null)
            {
                if (!string.IsNullOrEmpty(_headerData.DateAsyyyyMMdd) && _headerData.Branch.Id > 0 && _headerData.Party.Id > 0 && _headerData.Location.Id > 0 && _headerData.StorageBin.Id > 0 && _headerData.RejectedBin.Id > 0)
                {
                    return true;
                }
            }
            return false;
        }

        public bool DoHeaderTransactionValidationForLoadSheet()
        {
            // Load-sheet header check: Party is not required, only Branch, Location, StorageBin
            // and the date.
            if (_headerData.Branch != null &&  _headerData.Location != null && _headerData.StorageBin != null)
            {
                if (!string.IsNullOrEmpty(_headerData.DateAsyyyyMMdd) && _headerData.Branch.Id > 0 && _headerData.Location.Id > 0 && _headerData.StorageBin.Id > 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Method to validate Deliveries Body Transaction
        /// </summary>
        public bool DoBodyTransactionValidationForDeliveries()
        {
            // Delivery body check: the same row rules as the invoice body check, including the RMA
            // counts and the trailing blank row, but without a contra account check.
            bool isTrue = false;
            int i = 0;
            if (_bodyDataSource.Count > 0)
            {
                foreach (SalesInvoicesBodyData dr in _bodyDataSource)
                {
                    i++;
                    if (i < _bodyDataSource.Count)
                    {
                        // Only Product and Qty are required on delivery data rows.
                        if (dr.Product.Id > 0 && dr.Qty != 0)
                        {
                            MstBaseUnitData MstBaseUnitDetails = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(dr.Product.Id);
                            if (LoginUserOptions.EnableRMA && (LoginUserOptions.EnableRowWiseMultipleBarcodes || LoginUserOptions.EnableRowWiseSingleBarcode) && bvh.ValidationForAllBarcodeTypes(MstBaseUnitDetails.IsSerialNoProduct))
                            {
                                if (bvh.ValidationForSerialAndManualBarcodeTypes(MstBaseUnitDetails.IsSerialNoProduct) && dr.IsUnique.Equals(1))
                                {
                                    if (dr.Qty == dr.RMADataSource.Count)
                                    {
                                        isTrue = true;
                                    }
                                    else
                                    {
                                        return false;
                                    }
                                }
                                else
                                {
                                    if (dr.RMADataSource.Count == 1)
                                    {
                                        isTrue = true;
                                    }
                                    else
                                    {
                                        return false;
                                    }
                                }
                            }
                            else
                                isTrue = true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        // With more than one row, the final row must be empty for the grid to
                        // pass.
                        if (_bodyDataSource.Count > 1 && i == _bodyDataSource.Count)
                        {
                            if (!(dr.Product == null || dr.Product.Id <= 0) || dr.Qty != 0)
                            {
                                return false;
                            }
                            isTrue = true;
                        }
                    }
                }
            }
            return isTrue;
        }
        #endregion
    }
}
