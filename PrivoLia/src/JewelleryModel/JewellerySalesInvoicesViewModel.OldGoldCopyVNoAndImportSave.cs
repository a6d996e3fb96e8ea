using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;
using PrivoLia.TransactionsModel;
using RalbeFen.Jewellery;
using TalleTor.Constants;
using TalleTor.Helpers;

namespace PrivoLia.JewelleryModel
{
    /// <summary>
    /// The jewellery sales invoice's own members: loyalty and exchange data, the party balance, old
    /// gold and stones taken with a barcode, the sale's ledger and stock going out, copying a
    /// voucher, and the import save, whose sections are those of a normal save written for the
    /// rows of one bill.
    /// </summary>
    public partial class JewellerySalesInvoicesViewModel
    {
        public LoyalityPointsData _loyalityPointsDefData = new LoyalityPointsData();
        public ObservableCollection<JewelleryExchangeData> _exchangebodyDataSource = new ObservableCollection<JewelleryExchangeData>();

        #region Party, old gold, credit vouchers, charges
        /// <summary>The balance of the party found by the card number.</summary>
        public void SetPartyBalanceByLCardNo()
        {
            _headerData.PartyBalance = IsSet(_headerData.Party) ? new MasterPropertiesHelper().GetAccountBalanceData(_headerData.Party.Id) : 0;
        }

        /// <summary>An old ornament of an exchange barcode becomes a row of the old gold taken.</summary>
        public void OldGoldExchangeProductsDataFilling(XElement xele)
        {
            OldGoldDetailsBodyData row = new OldGoldDetailsBodyData(new OldGoldDetailsViewModel());
            if (xele.Attribute("ProductId") != null)
                row.Product = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("ProductId").Value);
            row.Qty = Dec(xele, "Qty");
            row.RawWeight = Dec(xele, "RawWeight");
            row.GrossWeight = Dec(xele, "GrossWeight");
            row.Net = Dec(xele, "Net");
            _oldGoldDataSource.Add(row);
        }

        public void UpdateOldGoldSummary()
        {
            _footerData.OldGoldValue = _oldGoldDataSource.Sum(x => x.Net);
        }

        /// <summary>Old gold taken needs the header's old gold account.</summary>
        public bool ValidationForOldGoldAccount()
        {
            return _footerData.OldGoldValue == 0 || IsSet(_headerData.OldGoldAccount);
        }

        /// <summary>The chosen credit vouchers' numbers and pending balances go to the summary.</summary>
        public void AssignCreditVoucherAndAmountToSummaryField()
        {
            _footerData.CreditVoucherNo = string.Join(",", _creditVoucherDataSource.Select(x => x.CreditVoucher));
            _footerData.CreditVoucherAmount = _creditVoucherDataSource.Sum(x => x.PendingBalance);
        }

        /// <summary>Each charge line takes the bill's total quantity.</summary>
        public void SetChargesValueBasedOnTotalQty()
        {
            foreach (ChargesDeductionData cData in _chargesDeductionDataSource)
                cData.TotalQty = _footerData.Qty;
        }

        /// <summary>Sales orders' advances are adjusted against the rows filled from each order, up to the order's balance.</summary>
        public void DoSalesOrderBillsAdjustmentByPendingVoucherWiseProcess()
        {
            foreach (BillsAdjustmentsData data in _billsAdjustmentsDataSource)
            {
                decimal orderNet = _bodyDataSource.Where(x => data.VoucherNo.Equals(x.PendingOrderVNo)).Sum(x => x.Net);
                data.Adjustments = Math.Max(Math.Min(orderNet, data.Balance), 0);
            }
            UpdateBillsAdjustmentsSummary();
        }
        #endregion

        #region Rows and stock checks
        /// <summary>A scanned barcode (an RMAData element) becomes a row, or one more piece on its row.</summary>
        public void AddRMADatatoDataGrid(XElement rmaXEle, bool editMode)
        {
            if (rmaXEle.Attribute("ProductId") == null)
                return;
            string barcode = Attr(rmaXEle, "Barcode", Attr(rmaXEle, "SerialNo", string.Empty));
            JewellerySalesInvoicesBodyData row = _bodyDataSource.FirstOrDefault(x => IsSet(x.Product) && !string.IsNullOrEmpty(barcode) && barcode.Equals(x.LineInfo));
            if (row == null)
            {
                row = _bodyDataSource[_bodyDataSource.Count - 1];
                row.Product = lh.GetMasterDataFromDataBaseUsingMstId(rmaXEle.Attribute("ProductId").Value);
                row.LineInfo = barcode;
                row.Barcode = barcode;
                AddNewRowToTheDataGridWithHeaderMstValues();
            }
            row.Qty = row.Qty + 1;
            row.Balance = row.GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, row.Product);
            GetStoneDetails(row);
        }

        /// <summary>The stones of the row's barcode, as the jewellery purchase and opening stock entered them.</summary>
        public void GetStoneDetails(JewellerySalesInvoicesBodyData data)
        {
            string no = !string.IsNullOrEmpty(_headerData.SerialNo) ? _headerData.SerialNo : data.LineInfo;
            if (string.IsNullOrEmpty(no))
                return;
            XElement xele = new XElement("StoneDetails", new XElement("StoneDetailsData", new XAttribute("BarcodeString", no)));
            xele.Add(new XElement("MenuData", new XAttribute("MenuItemId", Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.JewelleryPurchaseInvoice))));
            xele.Add(new XElement("MenuData", new XAttribute("MenuItemId", Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.JewelleryOpeningStock))));
            string stonesXml = new DataConnHelper().GetResultFromDataBase(TalleTor.LandevelEnums.SPName.GetStoneDetails.ToString(), xele, TalleTor.LandevelEnums.TransType.Save.ToString());
            if (string.IsNullOrEmpty(stonesXml))
                return;
            data.StonesDataSource.Clear();
            foreach (XElement item in XElement.Parse(stonesXml).Elements("StoneData"))
                data.StonesDataSource.Add(new StoneDeatilsData
                {
                    Stone = lh.GetMasterDataFromDataBaseUsingMstId(item.Attribute("Item").Value),
                    StoneCarat = Dec(item, "NetWeight"),
                    StoneCF = Dec(item, "CurrentRate"),
                    StoneWeight = Dec(item, "Weight"),
                    StoneCharge = Dec(item, "EligibleAmount"),
                    TotalValue = Dec(item, "AmountGiven")
                });
            data.StoneCarat = data.StonesDataSource.Sum(x => x.StoneCarat);
        }

        /// <summary>The products whose rows take more than the bin's balance.</summary>
        public List<NegativeBalancesData> DoNotAllowNegativeStockValidation()
        {
            List<NegativeBalancesData> list = new List<NegativeBalancesData>();
            if (!LoginUserOptions.EnableNegativeStockWarnings && !LoginUserOptions.DoNotAllowNegativeStock)
                return list;
            foreach (var product in SavedRows().Where(x => x.PendingId == 0).GroupBy(x => x.Product.Id))
            {
                JewellerySalesInvoicesBodyData first = product.First();
                if (first.GetBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, first.Product) < product.Sum(x => x.QtyInBase))
                    list.Add(new NegativeBalancesData { Product = first.Product.Name, Description = first.Product.Description });
            }
            return list;
        }

        /// <summary>With expired stock not allowed, a barcoded product past its expiry date may not be sold.</summary>
        public bool DoNotAllowExpiryStockForSearchPanel(long productId, DateTime expiryDate)
        {
            if (!LoginUserOptions.DoNotAllowExpiryStockForSales)
                return true;
            MstBaseUnitData mbud = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(productId);
            return !bvh.ValidationForAllBarcodeTypes(mbud.IsSerialNoProduct) || expiryDate.Date >= lh.GetServerDate().Date;
        }

        /// <summary>As DoNotAllowDuplicateProductsInJewellerySales, for the rows the search panel adds.</summary>
        public void DoNotAllowDuplicateProductsInSales()
        {
            DoNotAllowDuplicateProductsInJewellerySales();
        }
        #endregion

        #region Copying a voucher
        /// <summary>A copied voucher fills the screen as a new one (no transaction id, today's date).</summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNoForCopyVNo(XElement copiedDataXEle, bool requiredClear, bool editMode)
        {
            FillValuesOfTheTransactionForTheEditedVoucherNo(copiedDataXEle, requiredClear, editMode);
            foreach (XElement collection in copiedDataXEle.Elements("Collection"))
                CollectionsFillingValuesForCopyVNo(collection, false);
        }

        /// <summary>The walk-in customer's details saved with the voucher (GetCollectionDataXElement).</summary>
        public void CollectionsFillingValuesForCopyVNo(XElement collectionXEle, bool editMode)
        {
            foreach (XElement ele in collectionXEle.Elements())
            {
                _headerData.Customer = Attr(ele, "Customer", _headerData.Customer);
                _headerData.MobileNo = Attr(ele, "MobileNo", _headerData.MobileNo);
                _headerData.Email = Attr(ele, "Email", _headerData.Email);
            }
        }
        #endregion

        #region Sale sections
        /// <summary>The sale debits the party with the bill value and credits the header's sales account, beside the payments and old gold.</summary>
        public XElement GetLedgerDataXElementRowWiseForSales()
        {
            XElement xeLedger = GetLedgerDataXElementRowWiseForSOPayments();
            if (_footerData.BillValue != 0)
                new VoucherDataHelper().AddLedgerDataXElement(xeLedger, _menuItemId, _transId, xeLedger.Elements().Count() + 1, _headerData.DateAsyyyyMMdd,
                    _headerData.Branch.Id, _headerData.Party.Id, _headerData.ContraAccount.Id, _footerData.BillValue, 0.00M, _headerData.Remarks, 1, 0.00M, _footerData.BillValue * _headerData.ExchangeRate);
            return xeLedger;
        }

        /// <summary>The sold rows leave the header's bin.</summary>
        public XElement GetStockLedgerDataXElementRowWiseForOutput()
        {
            XElement stockLedger = new XElement("StockLedger");
            foreach (JewellerySalesInvoicesBodyData data in SavedRows())
                stockLedger.Add(new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, data.RNo, _headerData.DateAsString, _headerData.Branch.Id,
                    _headerData.Location.Id, data.Product.Id, 0, 0, data.QtyInBase, data.TotalAmount, IdOf(data.Size), IdOf(data.Color), _headerData.StorageBin.Id, 0, string.Empty, 0));
            return stockLedger;
        }

        /// <summary>The value of the given rows going out of the header's bin.</summary>
        public XElement GetStockValuationDataXElementRowWiseForOutput(List<JewellerySalesInvoicesBodyData> rows)
        {
            XElement stockValuation = new XElement("StockValuation");
            foreach (JewellerySalesInvoicesBodyData data in rows.Where(x => IsSet(x.Product) && x.Qty > 0))
                stockValuation.Add(new VoucherDataHelper().GetStockValuationDataXElement(_menuItemId, _transId, data.RNo, _headerData.DateAsString, _headerData.StorageBin.Id,
                    data.Product.Id, 0, 0, 0, data.QtyInBase, data.TotalAmount, data.TotalAmount * _headerData.ExchangeRate, IdOf(_headerData.Currency), _headerData.ExchangeRate, 0));
            return stockValuation;
        }
        #endregion

        #region Import save: the sections of one bill's rows
        /// <summary>
        /// Runs a section writer on the rows of one imported bill (with the empty last row the
        /// writers leave out), then puts the invoice's rows back.
        /// </summary>
        private XElement ForRows(List<JewellerySalesInvoicesBodyData> rows, Func<XElement> write)
        {
            ObservableCollection<JewellerySalesInvoicesBodyData> invoiceRows = _bodyDataSource;
            _bodyDataSource = new ObservableCollection<JewellerySalesInvoicesBodyData>(rows);
            _bodyDataSource.Add(new JewellerySalesInvoicesBodyData(this));
            try
            {
                return write();
            }
            finally
            {
                _bodyDataSource = invoiceRows;
            }
        }

        /// <summary>The header of an imported bill: its date, party, executive and voucher type come from its first row.</summary>
        public XElement GetHeaderDataXElementForImport(JewellerySalesInvoicesBodyData data)
        {
            XElement header = GetHeaderDataXElement();
            XElement headerData = header.Element("HeaderData");
            headerData.SetAttributeValue("Date", data.Date.ToString("yyyy-MM-dd"));
            headerData.SetAttributeValue("AccountId", IdOf(data.Party));
            headerData.SetAttributeValue("ExecutiveId", IdOf(data.Executive));
            headerData.SetAttributeValue("VoucherTypeId", IdOf(data.VoucherType));
            headerData.SetAttributeValue("RefBillNo", data.RefBillNo ?? string.Empty);
            return header;
        }

        public XElement GetProductsDataXElementRowWiseSalesInvoiceMultiple(List<JewellerySalesInvoicesBodyData> rows)
        {
            return ForRows(rows, GetProductsDataXElementRowWise);
        }

        public XElement GetPendingBalanceDataXElementForSalesInvoicesMultiple(List<JewellerySalesInvoicesBodyData> rows)
        {
            return ForRows(rows, GetPendingBalanceDataXElement);
        }

        public XElement GetPendingSetoffDataXElementForImportSave(List<JewellerySalesInvoicesBodyData> rows)
        {
            return ForRows(rows, GetPendingSetoffDataXElement);
        }

        public XElement GetStockLedgerDataXElementRowWiseForSIForImportSave(List<JewellerySalesInvoicesBodyData> rows)
        {
            return ForRows(rows, GetStockLedgerDataXElementRowWiseForOutput);
        }

        public XElement GetBodyTaxAccountsDataXElementForSalesInvoicesMultiple(List<JewellerySalesInvoicesBodyData> rows)
        {
            return ForRows(rows, GetBodyTaxAccountsDataXElement);
        }

        public XElement GetProductsBarcodeSalesDataXElementRowWiseForMultiBarcodesImportSave(List<JewellerySalesInvoicesBodyData> rows)
        {
            return ForRows(rows, GetProductsBarcodeSalesDataXElementRowWiseForMultiBarcodes);
        }

        public XElement GetProductsBarcodeSalesDataXElementRowWiseImportSave(List<JewellerySalesInvoicesBodyData> rows)
        {
            return ForRows(rows, GetProductsBarcodeDataXElementRowWiseForSalesReturnAgainstInvoice);
        }

        /// <summary>The summary of one bill: its rows' totals with its charges and payments.</summary>
        public XElement GetSummaryDataXElementForSalesInvoicesMultiple(List<JewellerySalesInvoicesBodyData> rows)
        {
            XElement summary = ForRows(rows, () => { UpdateFooterData(); return GetSummaryDataXElementForSI(); });
            UpdateFooterData();
            return summary;
        }

        /// <summary>The payments entered for the bill number of the first row.</summary>
        public XElement GetPaymentsDataXElementForSIImportSave(List<JewellerySalesInvoicesBodyData> rows)
        {
            ObservableCollection<PaymentsData> invoicePayments = _paymentsDataSource;
            _paymentsDataSource = new ObservableCollection<PaymentsData>(invoicePayments.Where(x => x.RefBillNo == rows[0].RefBillNo));
            _paymentsDataSource.Add(new PaymentsData());
            try
            {
                return GetPaymentsDataXElement();
            }
            finally
            {
                _paymentsDataSource = invoicePayments;
            }
        }

        /// <summary>
        /// One bill's ledger: the party is debited with its rows' net and charges and the sales
        /// account credited, and each payment credits the party.
        /// </summary>
        public XElement GetLedgerDataXElementRowWiseForSIImportSave(List<JewellerySalesInvoicesBodyData> rows, List<ChargesDeductionData> charges, List<PaymentsData> payments, int invoiceCount)
        {
            XElement xeLedger = new XElement("Ledger");
            VoucherDataHelper vdh = new VoucherDataHelper();
            JewellerySalesInvoicesBodyData first = rows[0];
            decimal billValue = rows.Sum(x => x.Net) + charges.Sum(x => x.TotalCharges) - charges.Sum(x => x.Deductions);
            int rNo = 0;
            vdh.AddLedgerDataXElement(xeLedger, _menuItemId, _transId, ++rNo, first.Date.ToString("yyyy-MM-dd"), _headerData.Branch.Id, IdOf(first.Party), IdOf(first.ContraAccount),
                billValue, 0.00M, first.RefBillNo, 1, 0.00M, billValue * _headerData.ExchangeRate);
            foreach (PaymentsData pd in payments.Where(x => IsSet(x.Account)))
                vdh.AddLedgerDataXElement(xeLedger, _menuItemId, _transId, ++rNo, first.Date.ToString("yyyy-MM-dd"), _headerData.Branch.Id, IdOf(first.Party), pd.Account.Id,
                    0.00M, pd.Amount, pd.LineInfo, 2, 0.00M, pd.AmountInCC);
            return xeLedger;
        }
        #endregion
    }
}
