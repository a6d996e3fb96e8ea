/*
 * Keeps the editable state of one transaction: a header, body rows, a footer summary, and side
 * collections for charges, payments, bill adjustments, taxable charges, attachments and a second
 * set of body and summary rows, plus the master-data lists that feed its pickers. The constructor
 * seeds each collection and loads most lookup lists through ListHelper. Validation methods read
 * the header and body to decide whether the entry may proceed, and several ask ListHelper whether
 * a product is raw material so that grade can be made mandatory. Two builders then turn the header
 * into a Header/HeaderData XML element, and they read many header objects without null checks, so
 * those must be filled first.
 */
using PrivoLia.TransactionsModel;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using TalleTor.LandevelEnums;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Xml.Linq;
using Microsoft.Win32;

namespace PrivoLia.ProductionModels
{
    public partial class ProductionSalesViewModel
    {
        /// <summary>
        /// Set once by the constructor and written as the MenuItemId attribute by both header
        /// builders.
        /// </summary>
        private int _menuItemId;
        /// <summary>
        /// Receives the constructor's int argument widened to long and is written as the TransId
        /// attribute.
        /// </summary>
        public long _transId;

        public ProductionSalesHeaderData _headerData;

        /// <summary>
        /// The constructor seeds this with one row. Most body validations below stop before the
        /// last row, so whatever sits in the final position is never checked by them.
        /// </summary>
        public ObservableCollection<ProductionSalesBodyData> _bodyDataSource;

        /// <summary>
        /// BillValueValidation reads BillValue from this object, and AmountValidation reads Balance
        /// and Adjusted from it.
        /// </summary>
        public ProductionSalesSummaryData _footerData;

        /// <summary>
        /// The constructor makes _footerData the first element of this collection.
        /// </summary>
        public ObservableCollection<ProductionSalesSummaryData> _footerDataSource;

        public ObservableCollection<ChargesDeductionData> _chargesDeductionDataSource;

        public ObservableCollection<DocumentAttachment> _documentAttachmentDataSource;

        public ObservableCollection<PaymentsData> _paymentsDataSource;

        public BillsAdjustmentsData _billsAdjustmentsHeaderData;

        public BillsAdjustmentsData _billsAdjustmentsSummaryData;

        /// <summary>
        /// AmountValidation sums the Adjustments of every entry here and compares the total against
        /// the footer.
        /// </summary>
        public ObservableCollection<BillsAdjustmentsData> _billsAdjustmentsDataSource;

        public TaxableChargesData _taxableChargesHeaderData;

        public ObservableCollection<TaxableChargesData> _taxableChargesDataSource;

        public long _pendingId = 0;

        public ObservableCollection<ProductionSalesBodyData> _bodyDataSourceForBOMProducts;

        public ProductionSalesSummaryData _summaryDataForBOMProducts;

        /// <summary>
        /// The constructor makes _summaryDataForBOMProducts the first element of this collection,
        /// the same way the main footer is placed in _footerDataSource.
        /// </summary>
        public ObservableCollection<ProductionSalesSummaryData> _summaryDataSourceForBOMProducts;

        #region UI Controls

        /// <summary>
        /// Each lookup list below starts empty. Loading methods assign a new list object rather
        /// than filling the existing one, so any code still holding the earlier reference keeps
        /// seeing the earlier list.
        /// </summary>
        public List<CommonMstData> BranchList = new List<CommonMstData>();

        public List<CommonMstData> PartyList = new List<CommonMstData>();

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

        /// <summary>
        /// FillHeaderMasterDataByLoginSession resets this list, ProductGroupList, GradeList,
        /// LocationList and StorageBinList to new empty lists instead of loading them.
        /// </summary>
        public List<CommonMstData> ProductList = new List<CommonMstData>();

        public List<CommonMstData> UnitList = new List<CommonMstData>();

        public List<CommonMstData> SizeList = new List<CommonMstData>();

        public List<CommonMstData> ColorList = new List<CommonMstData>();

        public List<CommonMstData> CurrencyList = new List<CommonMstData>();

        public List<CommonMstData> ExchangeRateTypeList = new List<CommonMstData>();

        public List<CommonMstData> ReasonList = new List<CommonMstData>();

        public List<CommonMstData> TaxClassList = new List<CommonMstData>();

        public List<MstType> roundoffTypeList = new List<MstType>();

        public List<CommonMstData> OrderTypeList = new List<CommonMstData>();

        /// <summary>
        /// Filled as the last step of the constructor from ListHelper.GetProductionTransTypeData.
        /// The header's TransType.Id is written as the BeatId attribute.
        /// </summary>
        public List<CommonMstData> TransTypeList = new List<CommonMstData>();

        public List<MstType> ProductGroupList = new List<MstType>();

        public List<CommonMstData> GradeList = new List<CommonMstData>();

        public List<CommonMstData> GroupBasedProductList = new List<CommonMstData>();

        #endregion UI Controls

        private TrailVersionHelper tvH;

        #region Helper Variable

        /// <summary>
        /// Field initializers run before the constructor body, so this helper already exists when
        /// the constructor calls FillHeaderMasterDataByLoginSession. Every lookup list and every
        /// raw-material check in this class goes through it.
        /// </summary>
        private ListHelper lh = new ListHelper();

        #endregion

        public bool isAT = false;

        #region Constructors
        /// <summary>
        /// The header must be built before any step that reads its properties. Each body collection
        /// gets one starting row, and each summary collection holds the matching summary object.
        /// </summary>
        public ProductionSalesViewModel(int menuItemId, int transId)
        {
            _menuItemId = menuItemId;
            _transId = transId;
            tvH = new TrailVersionHelper();
            // The header receives this view model, and later steps read its Date, ExchangeRate and
            // TaxClass, so it has to come first.
            _headerData = new ProductionSalesHeaderData(this);
            _bodyDataSource = new ObservableCollection<ProductionSalesBodyData>();
            _bodyDataSource.Add(new ProductionSalesBodyData(this));
            _footerData = new ProductionSalesSummaryData(this);
            _footerDataSource = new ObservableCollection<ProductionSalesSummaryData>();
            _footerDataSource.Add(_footerData);
            _summaryDataForBOMProducts = new ProductionSalesSummaryData(this);
            _summaryDataSourceForBOMProducts = new ObservableCollection<ProductionSalesSummaryData>();
            _summaryDataSourceForBOMProducts.Add(_summaryDataForBOMProducts);

            // Touches only lookup-list fields, so its position among the collection set-up steps
            // does not change what those collections hold.
            FillHeaderMasterDataByLoginSession();
            _bodyDataSourceForBOMProducts = new ObservableCollection<ProductionSalesBodyData>();
            _bodyDataSourceForBOMProducts.Add(new ProductionSalesBodyData(this));
            _chargesDeductionDataSource = new ObservableCollection<ChargesDeductionData>();
            _paymentsDataSource = new ObservableCollection<PaymentsData>();
            // The header and summary adjustment objects each get their own
            // BillsAdjustmentsViewModel rather than sharing one.
            _billsAdjustmentsHeaderData = new BillsAdjustmentsData(new BillsAdjustmentsViewModel());
            _billsAdjustmentsSummaryData = new BillsAdjustmentsData(new BillsAdjustmentsViewModel());
            _billsAdjustmentsDataSource = new ObservableCollection<BillsAdjustmentsData>();
            _documentAttachmentDataSource = new ObservableCollection<DocumentAttachment>(); ;
            // Built from the header's Date, ExchangeRate and TaxClass as they stand right now.
            // ExchangeRate is only set to 1 on the next statement, so this constructor receives
            // the header's earlier value.
            _taxableChargesHeaderData = new TaxableChargesData(_headerData.Date, _headerData.ExchangeRate, _headerData.TaxClass, "2");
            _taxableChargesDataSource = new ObservableCollection<TaxableChargesData>();

            // Converts the double 1.0 to the decimal 1, giving new transactions a default rate of
            // one.
            _headerData.ExchangeRate = Convert.ToDecimal(1.0000);
            TransTypeList = lh.GetProductionTransTypeData();


        }

        #endregion

        #region Misc Methods

        /// <summary>
        /// Must run after the header's ContraAccount is chosen, because the else branch copies
        /// whatever ContraAccount holds at call time.
        /// </summary>
        public void SetRoundoffAccountByLoginUserSession()
        {
            GeneralSettingsRoundoffSettingsData rsds = LoginUserSession._getGeneralSettingsData;
            // Convert.ToInt32(true) is 1, so the settings' sales roundoff account is used only
            // when DoNotPostToSaleAccount equals 1. A value of 0, or any other value, falls
            // through to ContraAccount.
            if (rsds.DoNotPostToSaleAccount == Convert.ToInt32(true))
            {
                _headerData.RoundoffAccount = rsds.SalesRoundoffAccount.BaseData;
            }
            else
            {
                _headerData.RoundoffAccount = _headerData.ContraAccount;
            }
        }

        /// <summary>
        /// Called once from the constructor. It clears the product, group, grade, location and bin
        /// lists and loads the remaining header lookups by master type.
        /// </summary>
        private void FillHeaderMasterDataByLoginSession()
        {
            //First Reset Product List & Others
            ProductList = new List<CommonMstData>();
            ProductGroupList = new List<MstType>();
            GradeList = new List<CommonMstData>();
            LocationList = new List<CommonMstData>();
            StorageBinList = new List<CommonMstData>();

            // Each call replaces the list with the one ListHelper returns for that master type id.
            PriceListList = lh.GetCommonMstDataList(MstTypeId.Master__Pricelist);
            VoucherTypeList = lh.GetCommonMstDataList(MstTypeId.Master__VoucherType);
            AgentList = lh.GetCommonMstDataList(MstTypeId.Master__Agent);
            TransporterList = lh.GetCommonMstDataList(MstTypeId.Master__Transporter);
            ExecutiveList = lh.GetCommonMstDataList(MstTypeId.Master__Executive);
            UnitList = lh.GetCommonMstDataList(MstTypeId.Master__Unit);
            ColorList = lh.GetCommonMstDataList(MstTypeId.Master__Color);
            //Tax Class
            TaxClassList = lh.GetCommonMstDataList(MstTypeId.Master__TaxClass);
            CurrencyList = lh.GetCommonMstDataList(MstTypeId.Master__Currency);
            ExchangeRateTypeList = lh.GetCommonMstDataList(MstTypeId.Master__ExchangeRateType);
            ReasonList = lh.GetCommonMstDataList(MstTypeId.Master__Reason);
        }

        #endregion

        #region Validation Methods

        /// <summary>
        /// Runs in two stages: first the required header objects must be non-null, then the date
        /// text must be non-empty and every Id must be positive. ToStorageBin is required only when
        /// CI is true. For example, with CI false and ToStorageBin null the result is still true.
        /// </summary>
        public bool DoHeaderTransactionValidation()
        {
            // The null checks come first and && short-circuits, so the Id reads on the next
            // condition cannot hit a null object.
            if (!(_headerData.Branch == null) && !(_headerData.Party == null) && !(_headerData.ContraAccount == null) &&
                !(_headerData.Location == null) && !(_headerData.StorageBin == null))
            {
                if (!String.IsNullOrEmpty(_headerData.DateAsyyyyMMdd) && _headerData.Branch.Id > 0 && _headerData.Party.Id > 0
                    && _headerData.ContraAccount.Id > 0 && _headerData.Location.Id > 0 && _headerData.StorageBin.Id > 0)
                {
                    if (_headerData.CI)
                    {
                        if (!(_headerData.ToStorageBin == null))
                        {
                            if (_headerData.ToStorageBin.Id > 0)
                            {
                                return true;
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
        /// Returns true only if at least one checked row exists and every checked row has a
        /// positive Product and ContraAccount Id and a nonzero Qty. The first failing row returns
        /// false at once.
        /// </summary>
        public bool DoBodyTransactionValidation()
        {
            bool returnValue = false;
            int count = 0;
            if (_bodyDataSource.Count > 0)
            {
                foreach (var item in _bodyDataSource)
                {
                    count++;
                    // count is one-based, so with 3 rows only rows 1 and 2 are checked. With a
                    // single row nothing is checked, returnValue stays false, and the method
                    // returns false.
                    if (count < _bodyDataSource.Count)
                    {
                        // Qty is only compared against zero, so a negative quantity passes this
                        // check.
                        if (item.Product.Id > 0 && item.ContraAccount.Id > 0 && item.Qty != Convert.ToDecimal(0.00))
                        {
                            returnValue = true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Uses the same row walk as DoBodyTransactionValidation, which skips the last row, and
        /// adds two rules: the quantity still open on the invoice must cover Qty, and raw materials
        /// need a grade.
        /// </summary>
        public bool DoBodyTransactionValidationForAgainstInvoice()
        {
            bool returnValue = false;
            int count = 0;
            //Difference between Net & Return Values
            decimal _netMinusReturns;
            if (_bodyDataSource.Count > 0)
            {
                foreach (var item in _bodyDataSource)
                {
                    count++;
                    if (count < _bodyDataSource.Count)
                    {
                        if (item.Product.Id > 0 && item.ContraAccount.Id > 0 && item.Qty != Convert.ToDecimal(0.00))
                        {
                            // For example, InvQty 10 and ReturnQty 3 leave 7, so a Qty of 7 passes
                            // and a Qty of 8 returns false.
                            _netMinusReturns = item.InvQty - item.ReturnQty;
                            if (_netMinusReturns >= item.Qty)
                            {
                                //Check for Raw Material
                                if (lh.CheckIsItRawMaterialOrNot(item.Product.Id) == 0)
                                {
                                    // A result of 0 from CheckIsItRawMaterialOrNot needs no grade.
                                    // Any other result takes the else branch, where Grade.Id must
                                    // be positive.
                                    returnValue = true;
                                }
                                else
                                {
                                    //Grade is Mandatory for Raw Material
                                    if (item.Grade.Id > 0)
                                    {
                                        returnValue = true;
                                    }
                                    else
                                    {
                                        return false;
                                    }
                                }
                            }
                            else
                                return false;
                        }
                    }
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Strictly greater than zero: a bill value of 0 or below fails.
        /// </summary>
        public bool BillValueValidation()
        {
            if (_footerData.BillValue > Convert.ToDecimal(0.00))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Example: Balance 800 plus Adjusted 200 gives 1000, and adjustments of 600 and 300 sum to
        /// 900, so the result is true. An empty adjustment collection sums to 0 and passes whenever
        /// Balance plus Adjusted is not negative.
        /// </summary>
        public bool AmountValidation()
        {
            if ((_footerData.Balance + _footerData.Adjusted) >= _billsAdjustmentsDataSource.Sum(x => x.Adjustments))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Needs only branch, party and date. ContraAccount, Location and StorageBin are not
        /// examined here.
        /// </summary>
        public bool DoHeaderTransactionValidationForSalesOrders()
        {
            if (!(_headerData.Branch == null) && !(_headerData.Party == null))
            {
                if (!String.IsNullOrEmpty(_headerData.DateAsyyyyMMdd) && _headerData.Branch.Id > 0 && _headerData.Party.Id > 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Same walk as DoBodyTransactionValidation, so the last row is skipped, but ContraAccount
        /// is not required. Raw-material rows must also carry a positive Grade.Id.
        /// </summary>
        public bool DoBodyTransactionValidationForSalesOrders()
        {
            bool returnValue = false;
            int count = 0;
            if (_bodyDataSource.Count > 0)
            {
                foreach (var item in _bodyDataSource)
                {
                    count++;
                    if (count < _bodyDataSource.Count)
                    {
                        if (item.Product.Id > 0 && item.Qty != Convert.ToDecimal(0.00))
                        {
                            //Check for Raw Material
                            if (lh.CheckIsItRawMaterialOrNot(item.Product.Id) == 0)
                            {
                                returnValue = true;
                            }
                            else
                            {
                                //Grade is Mandatory for Raw Material
                                if (item.Grade.Id > 0)
                                {
                                    returnValue = true;
                                }
                                else
                                {
                                    return false;
                                }
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Same as DoHeaderTransactionValidation minus the ContraAccount requirement and the CI /
        /// ToStorageBin branch.
        /// </summary>
        public bool DoHeaderTransactionValidationForDeliveries()
        {
            if (!(_headerData.Branch == null) && !(_headerData.Party == null) && !(_headerData.Location == null) && !(_headerData.StorageBin == null))
            {
                if (!String.IsNullOrEmpty(_headerData.DateAsyyyyMMdd) && _headerData.Branch.Id > 0 && _headerData.Party.Id > 0
                    && _headerData.Location.Id > 0 && _headerData.StorageBin.Id > 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Applies exactly the row rules of DoBodyTransactionValidationForSalesOrders, including
        /// skipping the last row.
        /// </summary>
        public bool DoBodyTransactionValidationForDeliveries()
        {
            bool returnValue = false;
            int count = 0;
            if (_bodyDataSource.Count > 0)
            {
                foreach (var item in _bodyDataSource)
                {
                    count++;
                    if (count < _bodyDataSource.Count)
                    {
                        if (item.Product.Id > 0 && item.Qty != Convert.ToDecimal(0.00))
                        {
                            //Check for Raw Material
                            if (lh.CheckIsItRawMaterialOrNot(item.Product.Id) == 0)
                            {
                                returnValue = true;
                            }
                            else
                            {
                                //Grade is Mandatory for Raw Material
                                if (item.Grade.Id > 0)
                                {
                                    returnValue = true;
                                }
                                else
                                {
                                    return false;
                                }
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Unlike the other body checks, this one has no counter, so every row is checked,
        /// including the last. A trailing row whose Product.Id is 0 or whose Qty is 0 therefore
        /// makes the result false.
        /// </summary>
        public bool DoBodyTransactionValidationForSOC()
        {
            bool returnValue = false;
            if (_bodyDataSource.Count > 0)
            {
                foreach (var item in _bodyDataSource)
                {
                    if (item.Product.Id > 0 && item.Qty != Convert.ToDecimal(0.00))
                    {
                        //Check for Raw Material
                        if (lh.CheckIsItRawMaterialOrNot(item.Product.Id) == 0)
                        {
                            returnValue = true;
                        }
                        else
                        {
                            //Grade is Mandatory for Raw Material
                            if (item.Grade.Id > 0)
                            {
                                returnValue = true;
                            }
                            else
                            {
                                return false;
                            }
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            return returnValue;
        }
        /// <summary>
        /// Returns a list of rows whose stock would go short, holding each one's product name and
        /// description. The list is empty when neither option is on or no row qualifies. It decides
        /// nothing by itself; callers act on the list.
        /// </summary>
        public List<NegativeBalancesData> DoNotAllowNegativeStockValidation()
        {
            List<NegativeBalancesData> nb = new List<NegativeBalancesData>();
            NegativeBalancesData nbd;
            // Either option turns the check on. Which option blocks saving and which only warns is
            // left to the caller.
            if (LoginUserOptions.EnableNegativeStockWarnings || LoginUserOptions.DoNotAllowNegativeStock)
            {
                int count = 0;
                foreach (ProductionSalesBodyData item in _bodyDataSource)
                {
                    count++;
                    // As in the body validations, the last row is skipped.
                    if (count < _bodyDataSource.Count)
                    {
                        // A row is flagged when Balance is below zero or below Qty. For example,
                        // Balance 5 with Qty 8 is flagged, while Balance 8 with Qty 8 is not.
                        if (item.Balance < Convert.ToDecimal(0.00) || item.Balance < item.Qty)
                        {
                            nbd = new NegativeBalancesData();
                            nbd.Product = item.Product.Name;
                            nbd.Description = item.Product.Description;
                            nb.Add(nbd);
                        }
                    }
                }
            }
            return nb;
        }

        #endregion

        #region XElements

        /// <summary>
        /// Builds a Header element with a single HeaderData child whose attributes carry the header
        /// values. Branch, Location, Party, both accounts, VAT, Roundoff, TaxType, PriceList,
        /// Agent, Transporter, VoucherType, Executive, CST, TaxClass, ToStorageBin,
        /// DiffermentAccount, Currency, ExchangeRateType, StorageBin, OrderType and TransType are
        /// all dereferenced, so each must be non-null.
        /// </summary>
        public XElement GetHeaderDataXElement()
        {
            XElement headerDataElement = new XElement("Header");


            // Several attributes hold values other than their names suggest. ProjectId,
            // ProfitCentreId, CostCentreId and OrderVNoId get CA, FCForm, CI and Inclusive
            // converted to int. AreaId and BeatId get the OrderType and TransType ids. MRVNoId
            // gets ManualTaxes, ServiceTaxAccountId gets ToStorageBin.Id, and BEDAccountId gets
            // DiffermentAccount.Id. Fields written as 0 or an empty string are constants here.
            XElement returnValue = new XElement("HeaderData", new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("Date", _headerData.DateAsyyyyMMdd),
                new XAttribute("DueDate", _headerData.DueDateAsyyyyMMdd),
                new XAttribute("BranchId", _headerData.Branch.Id),
                new XAttribute("LocationId", _headerData.Location.Id),
                new XAttribute("WarehouseId", 0),
                new XAttribute("AccountId", _headerData.Party.Id),
                new XAttribute("ContraAccountId", _headerData.ContraAccount.Id),
                new XAttribute("VATAccountId", _headerData.VATAccount.Id),
                new XAttribute("RoundoffAccountId", _headerData.RoundoffAccount.Id),
                new XAttribute("TaxTypeId", _headerData.TaxType.Id),
                new XAttribute("PriceListId", _headerData.PriceList.Id),
                new XAttribute("AgentId", _headerData.Agent.Id),
                new XAttribute("TransporterId", _headerData.Transporter.Id),
                new XAttribute("VoucherTypeId", _headerData.VoucherType.Id),
                new XAttribute("ExecutiveId", _headerData.Executive.Id),
                new XAttribute("DepartmentId", 0),
                new XAttribute("DivisionId", 0), //not used
                new XAttribute("ProjectId", Convert.ToInt32(_headerData.CA)),
                new XAttribute("ProfitCentreId", Convert.ToInt32(_headerData.FCForm)),
                new XAttribute("CostCentreId", Convert.ToInt32(_headerData.CI)),
                new XAttribute("AreaId", _headerData.OrderType.Id),
                new XAttribute("BeatId", _headerData.TransType.Id),
                new XAttribute("RouteId", 0), //not used
                new XAttribute("OrderVNoId", Convert.ToInt32(_headerData.Inclusive)),
                new XAttribute("MRVNoId", _headerData.ManualTaxes),
                new XAttribute("RefBillNo", _headerData.RefBillNo),
                new XAttribute("RefBillDate", _headerData.RefBillDateAsString),
                new XAttribute("LRNo", _headerData.LRNo),
                new XAttribute("LRDate", _headerData.LRDateAsString),
                new XAttribute("Remarks", _headerData.Remarks),
                new XAttribute("CSTAccountId", _headerData.CSTAccount.Id),
                new XAttribute("TaxClassId", _headerData.TaxClass.Id),
                new XAttribute("ServiceTaxAccountId", _headerData.ToStorageBin.Id),
                new XAttribute("BEDAccountId", _headerData.DiffermentAccount.Id),
                new XAttribute("EdCessAccountId", 0),
                new XAttribute("SHEdCessAccountId", 0), //not used
                new XAttribute("Broker", _headerData.Broker),
                new XAttribute("Waybill", _headerData.Waybill),
                new XAttribute("Vehicle", _headerData.Vehicle),
                new XAttribute("Driver", _headerData.Driver),
                new XAttribute("CurrencyId", _headerData.Currency.Id),
                new XAttribute("ExchangeRateTypeId", _headerData.ExchangeRateType.Id),
                new XAttribute("ExchangeRate", _headerData.ExchangeRate),
                new XAttribute("BinId", _headerData.StorageBin.Id),
                new XAttribute("BRSStatus", String.Empty),
                new XAttribute("BRSClearDate", LoginUserSession._defaultDate)
                );
            // The caller receives the Header wrapper, not the HeaderData element itself.
            headerDataElement.Add(returnValue);
            return headerDataElement;
        }

        /// <summary>
        /// Produces the same Header/HeaderData shape as GetHeaderDataXElement, but the attributes
        /// that need no ToStorageBin, DiffermentAccount, OrderType or TransType are written as 0 or
        /// drawn from other header values.
        /// </summary>
        public XElement GetHeaderDataXElementForSRAgainstTransId(long againstTransId)
        {
            XElement headerDataElement = new XElement("Header");


            // The differences from GetHeaderDataXElement: ProjectId, ProfitCentreId, CostCentreId,
            // BeatId and BEDAccountId are 0. AreaId carries AgainstInvNo converted to int, MRVNoId
            // carries the againstTransId argument, and ServiceTaxAccountId reads STAccount.Id, so
            // STAccount must be set here.
            XElement returnValue = new XElement("HeaderData", new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("Date", _headerData.DateAsyyyyMMdd),
                new XAttribute("DueDate", _headerData.DueDateAsyyyyMMdd),
                new XAttribute("BranchId", _headerData.Branch.Id),
                new XAttribute("LocationId", _headerData.Location.Id),
                new XAttribute("WarehouseId", 0),
                new XAttribute("AccountId", _headerData.Party.Id),
                new XAttribute("ContraAccountId", _headerData.ContraAccount.Id),
                new XAttribute("VATAccountId", _headerData.VATAccount.Id),
                new XAttribute("RoundoffAccountId", _headerData.RoundoffAccount.Id),
                new XAttribute("TaxTypeId", _headerData.TaxType.Id),
                new XAttribute("PriceListId", _headerData.PriceList.Id),
                new XAttribute("AgentId", _headerData.Agent.Id),
                new XAttribute("TransporterId", _headerData.Transporter.Id),
                new XAttribute("VoucherTypeId", _headerData.VoucherType.Id),
                new XAttribute("ExecutiveId", _headerData.Executive.Id),
                new XAttribute("DepartmentId", 0),
                new XAttribute("DivisionId", 0), //not used
                new XAttribute("ProjectId", 0),
                new XAttribute("ProfitCentreId", 0),
                new XAttribute("CostCentreId", 0),        //CI not used for SR.
                new XAttribute("AreaId", Convert.ToInt32(_headerData.AgainstInvNo)),
                new XAttribute("BeatId", 0),  //not used
                new XAttribute("RouteId", 0), //not used
                new XAttribute("OrderVNoId", Convert.ToInt32(_headerData.Inclusive)),
                new XAttribute("MRVNoId", againstTransId),
                new XAttribute("RefBillNo", _headerData.RefBillNo),
                new XAttribute("RefBillDate", _headerData.RefBillDateAsString),
                new XAttribute("LRNo", _headerData.LRNo),
                new XAttribute("LRDate", _headerData.LRDateAsString),
                new XAttribute("Remarks", _headerData.Remarks),
                new XAttribute("CSTAccountId", _headerData.CSTAccount.Id), 
                new XAttribute("TaxClassId", _headerData.TaxClass.Id),
                new XAttribute("ServiceTaxAccountId", _headerData.STAccount.Id),
                new XAttribute("BEDAccountId", 0),
                new XAttribute("EdCessAccountId", 0), //not used
                new XAttribute("SHEdCessAccountId", 0), //not used
                new XAttribute("Broker", _headerData.Broker),
                new XAttribute("Waybill", _headerData.Waybill), 
                new XAttribute("Vehicle", _headerData.Vehicle),
                new XAttribute("Driver", _headerData.Driver),
                new XAttribute("CurrencyId", _headerData.Currency.Id),
                new XAttribute("ExchangeRateTypeId", _headerData.ExchangeRateType.Id),
                new XAttribute("ExchangeRate", _headerData.ExchangeRate),
                new XAttribute("BinId", _headerData.StorageBin.Id),
                new XAttribute("BRSStatus", String.Empty),
                new XAttribute("BRSClearDate", LoginUserSession._defaultDate)
                );

            // Returns the same Header wrapper shape as the other builder.
            headerDataElement.Add(returnValue);
            return headerDataElement;
        }

        #endregion


    }
}
