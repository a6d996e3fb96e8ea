using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;
using PrivoLia.TransactionsModel;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.LandevelEnums;

namespace PrivoLia.JewelleryModel
{
    /// <summary>
    /// The jewellery sales invoice's and sales return's pick-lists, validations, the rows read back
    /// from a saved voucher and the sections of the save XML the first piece does not write (header,
    /// ledger, stock, tax accounts, collection, bills adjustment, attachments, barcodes). The lines
    /// keep the first piece's mapping of jewellery values onto the record columns.
    /// </summary>
    public partial class JewellerySalesInvoicesViewModel
    {
        #region Lists and sources
        public List<CommonMstData> BranchList = new List<CommonMstData>();
        public List<CommonMstData> LocationList = new List<CommonMstData>();
        public List<CommonMstData> StorageBinList = new List<CommonMstData>();
        public List<CommonMstData> PartyList = new List<CommonMstData>();
        public List<CommonMstData> PartyAliasList = new List<CommonMstData>();
        public List<CommonMstData> ContraAccountList = new List<CommonMstData>();
        public List<CommonMstData> CashBillAccountsList = new List<CommonMstData>();
        public List<CommonMstData> LoyalityAccountList = new List<CommonMstData>();
        public List<CommonMstData> OldGoldAccountList = new List<CommonMstData>();
        public List<CommonMstData> TaxClassList = new List<CommonMstData>();
        public List<CommonMstData> VoucherTypeList = new List<CommonMstData>();
        public List<CommonMstData> DivisionList = new List<CommonMstData>();
        public List<CommonMstData> CostCentresList = new List<CommonMstData>();
        public List<CommonMstData> CurrencyList = new List<CommonMstData>();
        public List<CommonMstData> ExchangeRateTypeList = new List<CommonMstData>();
        public List<CommonMstData> DiscStructureList = new List<CommonMstData>();
        public List<CommonMstData> ProductList = new List<CommonMstData>();
        public List<CommonMstData> ProductAliasList = new List<CommonMstData>();
        public List<CommonMstData> WSProductList = new List<CommonMstData>();
        public List<CommonMstData> UnitList = new List<CommonMstData>();
        public List<CommonMstData> ColorList = new List<CommonMstData>();
        public List<CommonMstData> SizeList = new List<CommonMstData>();
        public List<CommonMstData> RacksLIst = new List<CommonMstData>();
        public List<BarcodePolicyMstData> BarCodePolicyList = new List<BarcodePolicyMstData>();
        public List<MstType> roundoffTypeList = new List<MstType>();
        public List<string> validBarcodesList = new List<string>();
        /// <summary>The rows whose barcodes are given at saving.</summary>
        public List<JewellerySalesInvoicesBodyData> PrintableBCList = new List<JewellerySalesInvoicesBodyData>();
        /// <summary>The footer grid's one row: the same object as _footerData.</summary>
        public ObservableCollection<JewellerySalesInvoicesSummaryData> _footerDataSource = new ObservableCollection<JewellerySalesInvoicesSummaryData>();
        public BillsAdjustmentsData _billsAdjustmentsHeaderData = new BillsAdjustmentsData(new BillsAdjustmentsViewModel());
        public DocumentAttachment _documentAttachmentsData = new DocumentAttachment();
        public BarcodesValidationHelper bvh = new BarcodesValidationHelper();
        /// <summary>True while a return is filled from (or edited against) an invoice.</summary>
        public bool isInvoice;

        /// <summary>
        /// The master lists the screens bind without loading them themselves (as the jewellery
        /// opening stock loads them), the footer row and the grid's first empty line.
        /// </summary>
        private void AssignDataToComboBoxItemsSourceList()
        {
            BranchList = lh.GetCommonMstDataList(MstTypeId.Branch);
            LocationList = lh.GetCommonMstDataList(MstTypeId.LocationMstType);
            StorageBinList = lh.GetCommonMstDataList(MstTypeId.StorageBins);
            TaxClassList = lh.GetCommonMstDataList(MstTypeId.TaxClassMstType);
            VoucherTypeList = lh.GetCommonMstDataList(MstTypeId.VoucherTypeMstType);
            DivisionList = lh.GetCommonMstDataList(MstTypeId.Division);
            CostCentresList = lh.GetCommonMstDataList(MstTypeId.CostCentres);
            CurrencyList = lh.GetCommonMstDataList(MstTypeId.DataCurrencyMstType);
            ExchangeRateTypeList = lh.GetCommonMstDataList(MstTypeId.ExchangeRateTypeMstType);
            DiscStructureList = lh.GetCommonMstDataList(MstTypeId.DiscountStructure);
            UnitList = lh.GetCommonMstDataList(MstTypeId.Units);
            ColorList = lh.GetCommonMstDataList(MstTypeId.Colors);
            SizeList = lh.GetCommonMstDataList(MstTypeId.Sizes);
            RacksLIst = lh.GetCommonMstDataList(MstTypeId.Racks);
            _footerDataSource.Add(_footerData);
            _bodyDataSource.Add(new JewellerySalesInvoicesBodyData(this));
        }
        #endregion

        #region Rows
        public void AddNewRowToTheDataGridWithHeaderMstValues()
        {
            JewellerySalesInvoicesBodyData row = new JewellerySalesInvoicesBodyData(this);
            row.ContraAccount = _headerData.ContraAccount;
            row.Executive = _headerData.Executive;
            _bodyDataSource.Add(row);
        }

        /// <summary>
        /// The header's product goes to the grid: one more of it on its base-unit row, or on the
        /// last (empty) row, which then gets a new empty row after it.
        /// </summary>
        public void AddProductDatatoDataGrid()
        {
            long baseUnitId = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(_headerData.Product.Id).BaseUnit.Id;
            JewellerySalesInvoicesBodyData row = _bodyDataSource.FirstOrDefault(x => x.Product != null && x.Product.Id.Equals(_headerData.Product.Id) && x.Unit != null && x.Unit.Id.Equals(baseUnitId));
            if (row != null)
                row.Qty = row.Qty + 1;
            else
            {
                row = _bodyDataSource[_bodyDataSource.Count - 1];
                row.Product = _headerData.Product;
                row.Qty = 1;
                AddNewRowToTheDataGridWithHeaderMstValues();
            }
            row.Balance = row.GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, row.Product);
            _headerData.Product = null;
        }

        /// <summary>Takes every row out and leaves the one empty row to type into.</summary>
        public void ClearBody()
        {
            _bodyDataSource.Clear();
            AddNewRowToTheDataGridWithHeaderMstValues();
            UpdateFooterData();
        }

        public void ClearingTextFields()
        {
            _headerData.RefBillNo = string.Empty;
            _headerData.Broker = string.Empty;
            _headerData.Waybill = string.Empty;
            _headerData.Vehicle = string.Empty;
            _headerData.Driver = string.Empty;
            _headerData.Remarks = string.Empty;
            _headerData.VoucherSeries = string.Empty;
            _headerData.VoucherNo = 0;
            _headerData.Import = 0;
        }

        /// <summary>
        /// Merges rows of the same product, unit and line info (barcode) into the first of them;
        /// false when rows were merged.
        /// </summary>
        public bool DoNotAllowDuplicateProductsInJewellerySales()
        {
            List<JewellerySalesInvoicesBodyData> rows = _bodyDataSource.Where(x => x.Product != null && x.Product.Id > 0).ToList();
            bool noDuplicates = true;
            foreach (var group in rows.GroupBy(x => new { x.Product.Id, UnitId = x.Unit == null ? 0 : x.Unit.Id, x.LineInfo }).Where(g => g.Count() > 1))
            {
                JewellerySalesInvoicesBodyData first = group.First();
                foreach (JewellerySalesInvoicesBodyData other in group.Skip(1).ToList())
                {
                    first.Qty = first.Qty + other.Qty;
                    _bodyDataSource.Remove(other);
                }
                noDuplicates = false;
            }
            if (!noDuplicates)
                UpdateFooterData();
            return noDuplicates;
        }
        #endregion

        #region Summary and validation
        public void UpdateSummaryValues()
        {
            UpdateBillsAdjustmentsSummary();
            UpdateChargedDeductionsSummary();
            UpdatePaymentsSummary();
        }

        public void UpdatePaymentsSummary()
        {
            _footerData.Payments = _paymentsDataSource.Sum(x => x.Amount);
        }

        public void UpdateBillsAdjustmentsSummary()
        {
            _footerData.Adjusted = _billsAdjustmentsDataSource.Sum(x => x.Adjustments);
            _footerData.BAPendingValue = _billsAdjustmentsDataSource.Sum(x => x.PendingRaised);
            _footerData.BAPendingBalalnce = _billsAdjustmentsDataSource.Sum(x => x.Balance);
        }

        /// <summary>The bills adjusted may not exceed the balance with what was adjusted before.</summary>
        public bool AmountValidation()
        {
            return (_footerData.Balance + _footerData.Adjusted) >= _billsAdjustmentsDataSource.Sum(x => x.Adjustments);
        }

        public bool BillValueValidation()
        {
            return _footerData.BillValue > 0;
        }

        public bool DoHeaderTransactionValidation()
        {
            return !string.IsNullOrEmpty(_headerData.DateAsString) && IsSet(_headerData.Branch) && IsSet(_headerData.Location)
                && IsSet(_headerData.StorageBin) && IsSet(_headerData.Party) && IsSet(_headerData.ContraAccount);
        }

        /// <summary>
        /// Every row but the last (empty) one has a product, a quantity and a gold rate, and a
        /// barcoded product its barcodes (one per piece for unique barcodes); the last row is empty.
        /// </summary>
        public bool DoBodyTransactionValidation()
        {
            if (_bodyDataSource.Count < 2)
                return false;
            for (int i = 0; i < _bodyDataSource.Count; i++)
            {
                JewellerySalesInvoicesBodyData line = _bodyDataSource[i];
                if (i == _bodyDataSource.Count - 1)
                    return !IsSet(line.Product) && line.Qty == 0;
                if (!IsSet(line.Product) || line.Qty <= 0 || line.Gold <= 0)
                    return false;
                if (LoginUserOptions.EnableRMA)
                {
                    MstBaseUnitData mbu = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(line.Product.Id);
                    int barcodes = line.RMADataSource == null ? 0 : line.RMADataSource.Count;
                    if (bvh.ValidationForAllBarcodeTypes(mbu.IsSerialNoProduct)
                        && (bvh.ValidationForSerialAndBatchBarcodeTypes(mbu.IsSerialNoProduct) && line.IsUnique.Equals(1) ? line.Qty != barcodes : barcodes != 1))
                        return false;
                }
            }
            return true;
        }

        /// <summary>As DoBodyTransactionValidation; a return against an invoice may not take back more than is left to return.</summary>
        public bool DoBodyTransactionValidationForAgainstInvoiceForSalesReturn(bool editMode)
        {
            if (!DoBodyTransactionValidation())
                return false;
            return editMode || _bodyDataSource.Where(x => IsSet(x.Product) && x.PendingId > 0).All(x => x.Qty <= x.ReturnBalance);
        }

        /// <summary>Barcodes given at saving need the header's barcode policy.</summary>
        public bool DoBodyBarcodeGenrationValidation()
        {
            return PrintableBCList.Count == 0 || _headerData.BarcodePolicyData != null;
        }

        private static bool IsSet(CommonMstData data)
        {
            return data != null && data.Id > 0;
        }
        #endregion

        #region Reading a saved voucher
        /// <summary>
        /// Fills the screen from a saved voucher (edit) or a copied one: its header, its rows and
        /// its summary; the new empty row follows the rows read.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNo(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            if (requiredClear)
                _bodyDataSource.Clear();
            else if (_bodyDataSource.Count > 0 && !IsSet(_bodyDataSource[_bodyDataSource.Count - 1].Product))
                _bodyDataSource.RemoveAt(_bodyDataSource.Count - 1);
            foreach (XElement section in editedDataXEle.Elements())
            {
                if (section.Name == "Header")
                    HeaderFillingValues(section, editMode);
                else if (section.Name == "Products")
                    BodyFillingValues(section, false, PendingType.None, true);
                else if (section.Name == "Summary")
                    SummaryFillingValues(section);
            }
            AddNewRowToTheDataGridWithHeaderMstValues();
            UpdateFooterData();
            UpdateSummaryValues();
        }

        /// <summary>The header as GetHeaderDataXElement writes it; a copied voucher takes today's date and no transaction id.</summary>
        public void HeaderFillingValues(XElement headerXEle, bool editMode)
        {
            foreach (XElement ele in headerXEle.Elements())
            {
                _transId = editMode ? Convert.ToInt64(Attr(ele, "TransId", "0")) : 0;
                _headerData.Date = editMode ? Convert.ToDateTime(Attr(ele, "Date", DateTime.Now.ToString("yyyy-MM-dd"))) : DateTime.Now;
                _headerData.Branch = lh.ValidateWithGivenIdAndList(lh.GetMasterDataFromDataBaseUsingMstId(Attr(ele, "BranchId", "0")), BranchList);
                _headerData.Location = lh.GetCommonMstData(Attr(ele, "LocationId", "0"));
                _headerData.StorageBin = lh.GetCommonMstData(Attr(ele, "BinId", "0"));
                _headerData.Party = lh.ValidateWithGivenIdAndList(lh.GetMasterDataFromDataBaseUsingMstId(Attr(ele, "AccountId", "0")), PartyList);
                _headerData.ContraAccount = lh.ValidateWithGivenIdAndList(lh.GetMasterDataFromDataBaseUsingMstId(Attr(ele, "ContraAccountId", "0")), ContraAccountList);
                _headerData.PriceList = lh.ValidateWithGivenIdAndList(lh.GetMasterDataFromDataBaseUsingMstId(Attr(ele, "PriceListId", "0")), PriceListList);
                _headerData.VoucherType = lh.ValidateWithGivenIdAndList(lh.GetMasterDataFromDataBaseUsingMstId(Attr(ele, "VoucherTypeId", "0")), VoucherTypeList);
                _headerData.Executive = lh.ValidateWithGivenIdAndList(lh.GetMasterDataFromDataBaseUsingMstId(Attr(ele, "ExecutiveId", "0")), ExecutiveList);
                _headerData.Agent = lh.ValidateWithGivenIdAndList(lh.GetMasterDataFromDataBaseUsingMstId(Attr(ele, "AgentId", "0")), AgentList);
                _headerData.Transporter = lh.ValidateWithGivenIdAndList(lh.GetMasterDataFromDataBaseUsingMstId(Attr(ele, "TransporterId", "0")), TransporterList);
                _headerData.TaxClass = lh.ValidateWithGivenIdAndList(lh.GetMasterDataFromDataBaseUsingMstId(Attr(ele, "TaxClassId", "0")), TaxClassList);
                _headerData.Currency = lh.ValidateWithGivenIdAndList(lh.GetMasterDataFromDataBaseUsingMstId(Attr(ele, "CurrencyId", "0")), CurrencyList);
                _headerData.ExchangeRate = Convert.ToDecimal(Attr(ele, "ExchangeRate", "1"));
                _headerData.RefBillNo = Attr(ele, "RefBillNo", string.Empty);
                _headerData.LRNo = Attr(ele, "LRNo", string.Empty);
                _headerData.Remarks = Attr(ele, "Remarks", string.Empty);
                if (ele.Attribute("TransactedUser") != null)
                    _headerData.TransactedUser = ele.Attribute("TransactedUser").Value;
            }
        }

        /// <summary>The rows as GetProductsDataXElementRowWise writes them (the jewellery values read back from their record columns).</summary>
        public void BodyFillingValues(XElement productsXEle, bool clearingRequired, PendingType pendingType, bool fillQty)
        {
            if (clearingRequired)
                _bodyDataSource.Clear();
            foreach (XElement ele in productsXEle.Elements())
            {
                JewellerySalesInvoicesBodyData row = new JewellerySalesInvoicesBodyData(this);
                row.Product = lh.GetMasterDataFromDataBaseUsingMstId(Attr(ele, "ProductId", "0"));
                row.ContraAccount = lh.GetMasterDataFromDataBaseUsingMstId(Attr(ele, "ContraAccountId", "0"));
                row.Unit = lh.GetCommonMstData(Attr(ele, "UnitId", "0"));
                row.Executive = lh.GetCommonMstData(Attr(ele, "ExecutiveId", "0"));
                row.Size = lh.GetCommonMstData(Attr(ele, "SizeId", "0"));
                row.Color = lh.GetCommonMstData(Attr(ele, "ColorId", "0"));
                row.Rack = lh.GetCommonMstData(Attr(ele, "RackId", "0"));
                row.PendingId = Convert.ToInt64(Attr(ele, "PendingId", "0"));
                row.CF = Dec(ele, "CF");
                if (fillQty)
                    row.Qty = Dec(ele, "Qty");
                row.StoneCF = Dec(ele, "FreeCF");
                row.StoneCarat = Dec(ele, "FreeQty");
                row.RawWeight = Dec(ele, "MRP");
                row.GrossWeight = Dec(ele, "MRPAmount");
                row.Gold = Dec(ele, "Rate");
                row.GoldAmount = Dec(ele, "Gross");
                row.DiscRate = Dec(ele, "DiscRate");
                row.Disc = Dec(ele, "Disc");
                row.WastagePercentage = Dec(ele, "AddlDiscRate");
                row.WastageGrams = Dec(ele, "AddlDisc");
                row.WastageAmount = Dec(ele, "GrossMinusDisc");
                row.STRate = Dec(ele, "ServiceTaxRate");
                row.ST = Dec(ele, "ServiceTax");
                row.MakingCharges = Dec(ele, "BEDRate");
                row.EdCessRate = Dec(ele, "EdCessRate");
                row.EdCess = Dec(ele, "EdCess");
                row.StonesCharges = Dec(ele, "SHEdCessRate");
                row.StonesWeight = Dec(ele, "SHEdCess");
                row.CSTRate = Dec(ele, "CSTRate");
                row.CST = Dec(ele, "CST");
                row.VATRate = Dec(ele, "VATRate");
                row.VAT = Dec(ele, "VAT");
                row.GrossPlusWstWeight = Dec(ele, "CustomsDutyRate");
                row.TotalWeight = Dec(ele, "CustomsDuty");
                row.AmountPlusWastageAmount = Dec(ele, "MarginRate");
                row.LineInfo = Attr(ele, "LineInfo", string.Empty);
                row.Narration1 = Attr(ele, "Narration1", string.Empty);
                row.Narration4 = Attr(ele, "Narration4", string.Empty);
                row.Narration5 = Attr(ele, "Narration5", string.Empty);
                _bodyDataSource.Add(row);
            }
        }

        /// <summary>The summary's charges, deductions and bill value as saved; the rest is recomputed from the rows.</summary>
        public void SummaryFillingValues(XElement summaryXEle)
        {
            foreach (XElement ele in summaryXEle.Elements())
            {
                _footerData.Charges = Dec(ele, "Charges");
                _footerData.Deductions = Dec(ele, "Deductions");
                _footerData.BillValue = Dec(ele, "BillValue");
            }
        }

        private static string Attr(XElement ele, string name, string empty)
        {
            return ele.Attribute(name) != null ? ele.Attribute(name).Value : empty;
        }

        private static decimal Dec(XElement ele, string name)
        {
            decimal value;
            return ele.Attribute(name) != null && decimal.TryParse(ele.Attribute(name).Value, out value) ? value : 0;
        }
        #endregion

        #region Save sections
        public XElement GetHeaderDataXElement()
        {
            return new XElement("Header", new XElement("HeaderData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("Date", _headerData.DateAsString),
                new XAttribute("BranchId", _headerData.Branch.Id),
                new XAttribute("LocationId", _headerData.Location.Id),
                new XAttribute("WarehouseId", 0),
                new XAttribute("AccountId", _headerData.Party.Id),
                new XAttribute("ContraAccountId", _headerData.ContraAccount.Id),
                new XAttribute("PriceListId", IdOf(_headerData.PriceList)),
                new XAttribute("AgentId", IdOf(_headerData.Agent)),
                new XAttribute("TransporterId", IdOf(_headerData.Transporter)),
                new XAttribute("VoucherTypeId", IdOf(_headerData.VoucherType)),
                new XAttribute("ExecutiveId", IdOf(_headerData.Executive)),
                new XAttribute("DivisionId", IdOf(_headerData.Division)),
                new XAttribute("CostCentreId", IdOf(_headerData.CostCentre)),
                new XAttribute("OrderVNoId", Convert.ToInt32(_headerData.Inclusive)),
                new XAttribute("RefBillNo", _headerData.RefBillNo ?? string.Empty),
                new XAttribute("RefBillDate", _headerData.RefBillDateAsString ?? string.Empty),
                new XAttribute("LRNo", _headerData.LRNo ?? string.Empty),
                new XAttribute("LRDate", _headerData.LRDateAsString ?? string.Empty),
                new XAttribute("Remarks", _headerData.Remarks ?? string.Empty),
                new XAttribute("TaxClassId", IdOf(_headerData.TaxClass)),
                new XAttribute("CurrencyId", IdOf(_headerData.Currency)),
                new XAttribute("ExchangeRateTypeId", IdOf(_headerData.ExchangeRateType)),
                new XAttribute("ExchangeRate", _headerData.ExchangeRate),
                new XAttribute("BinId", _headerData.StorageBin.Id),
                new XAttribute("TransactedUser", _headerData.TransactedUser ?? string.Empty)));
        }

        private static long IdOf(CommonMstData data)
        {
            return data == null ? 0 : data.Id;
        }

        /// <summary>A return credits the party with the bill value and debits the header's (sales return) account.</summary>
        public XElement GetLedgerDataXElementRowWiseForSalesReturnsForAT()
        {
            XElement xeLedger = GetLedgerDataXElementRowWiseForSOPayments();
            if (_footerData.BillValue != 0)
                new VoucherDataHelper().AddLedgerDataXElement(xeLedger, _menuItemId, _transId, xeLedger.Elements().Count() + 1, _headerData.DateAsyyyyMMdd,
                    _headerData.Branch.Id, _headerData.Party.Id, _headerData.ContraAccount.Id, 0.00M, _footerData.BillValue, _headerData.Remarks, 1, 0.00M, _footerData.BillValue * _headerData.ExchangeRate);
            return xeLedger;
        }

        /// <summary>The returned rows come into the header's bin.</summary>
        public XElement GetStockLedgerDataXElementRowWiseForInput()
        {
            XElement stockLedger = new XElement("StockLedger");
            foreach (JewellerySalesInvoicesBodyData data in SavedRows())
                stockLedger.Add(new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, data.RNo, _headerData.DateAsString, _headerData.Branch.Id,
                    _headerData.Location.Id, data.Product.Id, data.QtyInBase, data.TotalAmount, 0, 0, IdOf(data.Size), IdOf(data.Color), _headerData.StorageBin.Id, 0, string.Empty, 0));
            return stockLedger;
        }

        public XElement GetStockValuationDataXElementRowWiseForInput()
        {
            XElement stockValuation = new XElement("StockValuation");
            foreach (JewellerySalesInvoicesBodyData data in SavedRows())
                stockValuation.Add(new VoucherDataHelper().GetStockValuationDataXElement(_menuItemId, _transId, data.RNo, _headerData.DateAsString, _headerData.StorageBin.Id,
                    data.Product.Id, data.QtyInBase, data.TotalAmount, data.TotalAmount * _headerData.ExchangeRate, 0, 0, 0, IdOf(_headerData.Currency), _headerData.ExchangeRate, 0));
            return stockValuation;
        }

        /// <summary>The rows GetProductsDataXElementRowWise writes: all but the last, with a quantity.</summary>
        private List<JewellerySalesInvoicesBodyData> SavedRows()
        {
            return _bodyDataSource.Take(Math.Max(_bodyDataSource.Count - 1, 0)).Where(x => x.Qty > 0).ToList();
        }

        /// <summary>Each row's tax accounts: those of the tax class for sales.</summary>
        public XElement GetBodyTaxAccountsDataXElement()
        {
            XElement bodyTaxAccounts = new XElement("BodyTaxAccounts");
            MasterPropertiesHelper mph = new MasterPropertiesHelper();
            foreach (JewellerySalesInvoicesBodyData item in SavedRows())
            {
                TalleTor.DataModel.TaxRatesData rate = PrivoLia.Helpers.BodyRatesHelper.GetTaxRates(mph, item.Product, _headerData.TaxClass, _headerData.Date, item.GrossMinusDisc, item.Qty).TaxRate ?? new TalleTor.DataModel.TaxRatesData();
                bodyTaxAccounts.Add(new XElement("BodyTaxAccountsData",
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _transId),
                    new XAttribute("RNo", item.RNo),
                    new XAttribute("VATAccountId", rate.VATAccountIdForSales),
                    new XAttribute("CSTAccountId", rate.CSTAccountIdForSales),
                    new XAttribute("STAccountId", rate.ServiceTaxAccountIdForSales),
                    new XAttribute("BEDAccountId", rate.BEDAccountIdForSales),
                    new XAttribute("EdCessAccountId", rate.EdCessAccountIdForSales),
                    new XAttribute("SHEdCessAccountId", rate.SHEdCessAccountIdForSales)));
            }
            return bodyTaxAccounts;
        }

        /// <summary>The walk-in customer's details of the bill.</summary>
        public XElement GetCollectionDataXElement()
        {
            return new XElement("Collection", new XElement("CollectionData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("BillValue", _footerData.BillValue),
                new XAttribute("Customer", _headerData.Customer ?? string.Empty),
                new XAttribute("MobileNo", _headerData.MobileNo ?? string.Empty),
                new XAttribute("Email", _headerData.Email ?? string.Empty),
                new XAttribute("Remarks", _headerData.Remarks ?? string.Empty),
                new XAttribute("LoyalityAccId", IdOf(_headerData.LoyalityAccount))));
        }

        public XElement GetBillsAdjustmentDataXElement()
        {
            XElement records = new XElement("BillsAdjusment");
            int rNo = 0;
            foreach (BillsAdjustmentsData item in _billsAdjustmentsDataSource.Where(x => x.Adjustments > 0))
                records.Add(new XElement("BillsAdjusmentData",
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _transId),
                    new XAttribute("RNo", ++rNo),
                    new XAttribute("PendingSetoffValue", item.Adjustments),
                    new XAttribute("PendingId", item.PendingId),
                    new XAttribute("Date", item.Date),
                    new XAttribute("VoucherNo", item.VoucherNo),
                    new XAttribute("AgainstTransId", item.AgainstTransId),
                    new XAttribute("PendingRaised", item.PendingRaised),
                    new XAttribute("Balance", item.Balance),
                    new XAttribute("AmountAdjust", item.Adjustments),
                    new XAttribute("TabId", 0)));
            return records;
        }

        /// <summary>The voucher's attached documents, when any is given.</summary>
        public XElement GetDocumentAttachmentsDataXElementRowWise()
        {
            XElement attachments = new XElement("DocumentAttachments");
            if (!string.IsNullOrEmpty(_documentAttachmentsData.DocumentPath1) || !string.IsNullOrEmpty(_documentAttachmentsData.DocumentPath2) || !string.IsNullOrEmpty(_documentAttachmentsData.DocumentPath3))
                attachments.Add(new XElement("DocumentAttachmentsData",
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _transId),
                    new XAttribute("DocumentPath1", _documentAttachmentsData.DocumentPath1 ?? string.Empty),
                    new XAttribute("DocumentPath2", _documentAttachmentsData.DocumentPath2 ?? string.Empty),
                    new XAttribute("DocumentPath3", _documentAttachmentsData.DocumentPath3 ?? string.Empty)));
            return attachments;
        }
        #endregion

        #region Barcodes
        /// <summary>One record per barcode of each barcoded row (quantity 1 for unique barcodes).</summary>
        public XElement GetProductsBarcodeSalesDataXElementRowWiseForMultiBarcodes()
        {
            XElement records = new XElement("AccountingBarcodes");
            int refRowNo = 0, rNo = 0;
            foreach (JewellerySalesInvoicesBodyData item in _bodyDataSource)
            {
                refRowNo++;
                if (IsSet(item.Product) && item.RMADataSource != null && IsBarcoded(item))
                    foreach (RMAData rma in item.RMADataSource)
                        records.Add(BarcodeRecord(++rNo, refRowNo, rma.SerialNo, item, item.IsUnique.Equals(1) ? 1 : item.Qty));
            }
            return records;
        }

        /// <summary>One record per returned barcoded row, its barcode being the row's line info.</summary>
        public XElement GetProductsBarcodeDataXElementRowWiseForSalesReturnAgainstInvoice()
        {
            XElement records = new XElement("AccountingBarcodes");
            int refRowNo = 0;
            foreach (JewellerySalesInvoicesBodyData item in _bodyDataSource.Where(x => x.Qty > 0 && IsSet(x.Product)))
            {
                refRowNo++;
                if (IsBarcoded(item))
                    records.Add(BarcodeRecord(refRowNo, refRowNo, item.LineInfo, item, item.Qty));
            }
            return records;
        }

        public XElement GetProductsBarcodeAttributesDataXElement()
        {
            XElement records = new XElement("BarcodeAttribute");
            foreach (JewellerySalesInvoicesBodyData item in _bodyDataSource.Where(x => IsSet(x.Product) && x.RMADataSource != null))
                if (IsBarcoded(item))
                    foreach (RMAData rma in item.RMADataSource)
                        records.Add(new VoucherDataHelper().GetBarcodeAttributesXelementData(rma.SerialNo, _headerData.Party.Id, IdOf(item.Brand), IdOf(item.Category), IdOf(item.SubCategory),
                            item.ConsignmentNo, item.PartNo2, item.RatioWithVAT, item.RatioWithoutVAT, item.CurrencyId, item.ExchangeRate, item.ExpiryDateAsString, item.RawWeight, 0, 0, 0, 0));
            return records;
        }

        private bool IsBarcoded(JewellerySalesInvoicesBodyData item)
        {
            return bvh.ValidationForAllBarcodeTypes(new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(item.Product.Id).IsSerialNoProduct);
        }

        private XElement BarcodeRecord(int rNo, int refRowNo, string barcode, JewellerySalesInvoicesBodyData item, decimal qty)
        {
            return new VoucherDataHelper().GetAccountingBarcodesXelementData(_menuItemId, _transId, rNo, refRowNo, _headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id,
                barcode, item.Product.Id, IdOf(item.Color), IdOf(item.Size), IdOf(item.Brand), IdOf(item.Category), IdOf(item.SubCategory), 0, qty, 0, item.Rate,
                item.ConsignmentNo, item.PartNo2, item.PRate, item.RatioWithVAT, item.RatioWithoutVAT, item.SalesRate, item.CurrencyId, item.ExchangeRate, item.ExpiryDateAsString,
                item.RawWeight, IdOf(item.Type), IdOf(item.SubType), IdOf(item.Style), IdOf(item.Variant), item.MarginPercentage, item.SaleDiscPercentage, IdOf(item.Rack), item.StyleNo,
                item.UPLUG, item.SchemeQty, item.BSchemeDiscRate);
        }
        #endregion
    }
}
