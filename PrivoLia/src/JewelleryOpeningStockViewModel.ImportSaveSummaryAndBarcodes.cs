using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using PrivoLia.TransactionsModel;
using TalleTor.Constants;

namespace PrivoLia
{
    /// <summary>
    /// The import save's sections that the jewellery purchase and purchase return screens name and
    /// no piece held, as the purchase voucher's view model builds them, from the rows of one
    /// imported voucher (rows sharing a ref bill no).
    /// </summary>
    public partial class JewelleryOpeningStockViewModel
    {
        /// <summary>The header, with the date, party, agent, transporter, voucher type, executive and bill fields of the voucher's first row.</summary>
        public XElement GetHeaderDataXElementForImportSave(JewelleryOpeningStockBodyData data)
        {
            XElement headerXEle = GetHeaderDataXElement();
            XElement headerDataXEle = headerXEle.Element("HeaderData");
            headerDataXEle.SetAttributeValue("Date", data.DateAsString);
            headerDataXEle.SetAttributeValue("AccountId", data.Party.Id);
            headerDataXEle.SetAttributeValue("AgentId", data.Agent.Id);
            headerDataXEle.SetAttributeValue("TransporterId", data.Transporter.Id);
            headerDataXEle.SetAttributeValue("VoucherTypeId", data.VoucherType.Id);
            headerDataXEle.SetAttributeValue("ExecutiveId", data.Executive.Id);
            headerDataXEle.SetAttributeValue("RefBillNo", data.RefBillNo);
            headerDataXEle.SetAttributeValue("RefBillDate", data.RefBillDateAsString);
            headerDataXEle.SetAttributeValue("Remarks", data.Remarks);
            return headerXEle;
        }

        public XElement GetAcceptedRejectedInfoDataXElementForImportSave(List<JewelleryOpeningStockBodyData> filterList)
        {
            XElement xelementParent = new XElement("AcceptedRejectedInfo");
            int rNo = 0;
            foreach (JewelleryOpeningStockBodyData data in filterList)
            {
                rNo++;
                xelementParent.Add(new XElement("AcceptedRejectedInfoData",
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _transId),
                    new XAttribute("RNo", rNo),
                    new XAttribute("AcceptedBinId", _headerData.StorageBin.Id),
                    new XAttribute("RejectedBinId", 0),
                    new XAttribute("AcceptedQty", data.AcceptedQty),
                    new XAttribute("RejectedQty", 0)));
            }
            return xelementParent;
        }

        /// <summary>The return's pending balance against the party, unless it is a cash, bank or own-company account.</summary>
        public XElement GetPendingBalanceDataXElementPurchaseReturnsForImport(List<JewelleryOpeningStockBodyData> filterList)
        {
            XElement xele = new XElement("Pending");
            CommonMstData party = filterList[0].Party;
            if (!party.TypeId.Equals(Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Cash))
                && !party.TypeId.Equals(Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Bank))
                && !party.TypeId.Equals(Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.OwnCompany)))
            {
                _pendingId++;
                xele.Add(new XElement("PendingData",
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("PendingId", _pendingId),
                    new XAttribute("TransId", _transId),
                    new XAttribute("RNo", 1),
                    new XAttribute("PendingTypeId", Convert.ToInt32(TalleTor.LandevelEnums.PendingType.PurchaseReturns)),
                    new XAttribute("PendingBranchId", _headerData.Branch.Id),
                    new XAttribute("PendingBaseId", party.Id),
                    new XAttribute("PendingItemId", 0L),
                    new XAttribute("PendingToBranchId", 0L),
                    new XAttribute("PendingValue", filterList.Sum(x => x.Net))));
            }
            return xele;
        }

        /// <summary>The voucher's totals, with the charges, deductions and payments of its ref bill no and the round-off.</summary>
        public XElement GetSummaryDataXElementForPurchaseVoucherMultiple(List<JewelleryOpeningStockBodyData> filterList)
        {
            List<ChargesDeductionData> chargesDeductions = _chargesDeductionDataSource.Where(x => x.RefBillNo.Equals(filterList[0].RefBillNo) && x.Account.Id > 0).ToList();
            decimal charges = chargesDeductions.Sum(x => x.Charges);
            decimal deductions = chargesDeductions.Sum(x => x.Deductions);
            decimal payments = _paymentsDataSource.Where(x => x.RefBillNo.Equals(filterList[0].RefBillNo) && x.Account.Id > 0).Sum(x => x.Amount);
            decimal net = filterList.Sum(x => x.Net) + charges - deductions;
            if (!LoginUserOptions.CalculateRowWiseBillDiscRateInPurchase)
                net -= _footerData.BillDisc;
            decimal billValue = RoundOffCalculationForRoundOffTypeForImport(net);

            return new XElement("Summary", new XElement("SummaryData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("Qty", filterList.Sum(x => x.Qty)),
                new XAttribute("QtyInBase", filterList.Sum(x => x.QtyInBase)),
                new XAttribute("Gross", filterList.Sum(x => x.TotalAmount)),
                new XAttribute("Disc", 0m),
                new XAttribute("AddlDisc", 0m),
                new XAttribute("GrossMinusDisc", filterList.Sum(x => x.TotalAmount)),
                new XAttribute("AssVal", filterList.Sum(x => x.AssVal)),
                new XAttribute("ServiceTax", filterList.Sum(x => x.ST)),
                new XAttribute("BED", 0m),
                new XAttribute("EdCess", filterList.Sum(x => x.EdCess) + filterList.Sum(x => x.Cess)),
                new XAttribute("SHEdCess", filterList.Sum(x => x.SHEdCess)),
                new XAttribute("CST", filterList.Sum(x => x.CST)),
                new XAttribute("VAT", filterList.Sum(x => x.VAT)),
                new XAttribute("AddlVAT", 0m),
                new XAttribute("Net", filterList.Sum(x => x.Net)),
                new XAttribute("Charges", charges),
                new XAttribute("Deductions", deductions),
                new XAttribute("RoundoffTypeId", _footerData.RoundoffType.Id),
                new XAttribute("Roundoff", billValue - net),
                new XAttribute("BillValue", billValue),
                new XAttribute("Adjusted", 0m),
                new XAttribute("Payment", payments),
                new XAttribute("Balance", billValue - payments),
                new XAttribute("BillDiscRate", 0m),
                new XAttribute("BillDisc", 0m),
                new XAttribute("TDS", 0m),
                new XAttribute("OtherCosts", 0m)));
        }

        public XElement GetBillsAdjustmentDataXElement()
        {
            XElement billsAdjustmentXEle = new XElement("BillsAdjusment");
            int index = 0;
            foreach (BillsAdjustmentsData data in _billsAdjustmentsDataSource.Where(x => x.Adjustments > 0))
            {
                index++;
                billsAdjustmentXEle.Add(new XElement("BillsAdjusmentData",
                    new XAttribute("MenuItemId", _menuItemId), new XAttribute("TransId", _transId), new XAttribute("RNo", index),
                    new XAttribute("PendingSetoffValue", data.Adjustments), new XAttribute("PendingId", data.PendingId),
                    new XAttribute("Date", data.Date), new XAttribute("VoucherNo", data.VoucherNo),
                    new XAttribute("AgainstTransId", data.AgainstTransId), new XAttribute("PendingRaised", data.PendingRaised),
                    new XAttribute("Balance", data.Balance), new XAttribute("AmountAdjust", data.Adjustments), new XAttribute("TabId", 0)));
            }
            return billsAdjustmentXEle;
        }

        /// <summary>Each row's tax accounts.</summary>
        public XElement GetBodyTaxAccountsDataXElementForImportSave(List<JewelleryOpeningStockBodyData> filterList)
        {
            XElement xele = new XElement("BodyTaxAccounts");
            int count = 0;
            foreach (JewelleryOpeningStockBodyData item in filterList)
            {
                count++;
                xele.Add(new XElement("BodyTaxAccountsData",
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _transId),
                    new XAttribute("RNo", count),
                    new XAttribute("VATAccountId", item.VATAccountId),
                    new XAttribute("CSTAccountId", item.CSTAccountId),
                    new XAttribute("STAccountId", item.STAccountId),
                    new XAttribute("BEDAccountId", item.BEDAccountId),
                    new XAttribute("EdCessAccountId", item.EdCessAccountId),
                    new XAttribute("SHEdCessAccountId", item.SHEdCessAccountId)));
            }
            return xele;
        }

        /// <summary>The barcodes of the rows whose product takes barcodes, each under its row.</summary>
        public XElement GetProductsBarcodeSalesDataXElementRowWiseImportSave(List<JewelleryOpeningStockBodyData> filterList)
        {
            VoucherDataHelper voucherDataHelper = new VoucherDataHelper();
            XElement xele = new XElement("AccountingBarcodes");
            int count = 0, count1 = 0;
            foreach (JewelleryOpeningStockBodyData item in filterList)
            {
                count++;
                MstBaseUnitData bud = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(item.Product.Id);
                if (bvh.ValidationForAllBarcodeTypes(bud.IsSerialNoProduct))
                {
                    count1++;
                    xele.Add(voucherDataHelper.GetAccountingBarcodesXelementData(_menuItemId, _transId, count1, count,
                        _headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id,
                        item.LineInfo, item.Product.Id, item.Color.Id, item.Size.Id,
                        item.Brand.Id, item.Category.Id, item.SubCategory.Id,
                        decimal.Zero, decimal.Zero, item.Qty, item.PRate,
                        item.ConsignmentNo, string.Empty, item.PRate,
                        item.RatioWithVAT, item.RatioWithoutVAT, item.SalesRate,
                        _headerData.Currency.Id, _headerData.ExchangeRate, item.ExpiryDateAsString,
                        decimal.Zero, 0L, 0L, 0L, 0L,
                        item.MarginPercentage, item.SaleDiscPercentage, 0L, string.Empty, 0, decimal.Zero, decimal.Zero));
                }
            }
            return xele;
        }
        /// <summary>The payments of the voucher's ref bill no, against its party.</summary>
        public XElement GetPaymentsDataXElementForPurchaseVoucherImportSave(List<JewelleryOpeningStockBodyData> filterList)
        {
            VoucherDataHelper voucherDataHelper = new VoucherDataHelper();
            XElement xele = new XElement("Accounts");
            int count = 0;
            foreach (PaymentsData item in _paymentsDataSource.Where(x => x.RefBillNo.Equals(filterList[0].RefBillNo) && x.Account.Id > 0L))
            {
                count++;
                xele.Add(voucherDataHelper.GetAccountsDataXElement(_menuItemId, _transId, count, filterList[0].Party.Id,
                    item.Account.Id, item.Amount, decimal.Zero, decimal.Zero, decimal.Zero, decimal.Zero,
                    item.Amount, item.Executive.Id, 0L, 0L, 0L, 0L, 0L, 0L, 0L, 0L, 0L, 0L, item.LineInfo,
                    string.Empty, decimal.Zero, item.InstrumentType, item.InstrumentNo, item.InstrumentDate,
                    item.InstrumentDetails, 0L, 0L, item.AmountInCC, 0L, decimal.Zero));
            }
            return xele;
        }

        /// <summary>Each serial of the rows whose product takes barcodes, under its row.</summary>
        public XElement GetAccountingBarcodesDataXElementRowWiseForImportSave(List<JewelleryOpeningStockBodyData> filterList)
        {
            VoucherDataHelper voucherDataHelper = new VoucherDataHelper();
            XElement xele = new XElement("AccountingBarcodes");
            int count = 0, count1 = 0;
            foreach (JewelleryOpeningStockBodyData item in filterList)
            {
                count++;
                MstBaseUnitData bud = _mph.GetMstBaseUnitDataByGivenId(item.Product.Id);
                if (!bvh.ValidationForAllBarcodeTypes(bud.IsSerialNoProduct))
                    continue;
                foreach (RMAData rmaItem in item.RMADataSource)
                {
                    count1++;
                    xele.Add(voucherDataHelper.GetAccountingBarcodesXelementData(_menuItemId, _transId, count1, count,
                        _headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id,
                        rmaItem.SerialNo, item.Product.Id, item.Color.Id, item.Size.Id, item.Brand.Id,
                        item.Category.Id, item.SubCategory.Id, decimal.Zero,
                        GetRMAQty(item.IsUnique, item.Qty, item.Product), decimal.Zero,
                        item.PRate, item.ConsignmentNo, item.PartNo2,
                        item.PRate, item.RatioWithVAT, item.RatioWithoutVAT,
                        item.SalesRate, _headerData.Currency.Id, _headerData.ExchangeRate, item.ExpiryDateAsString, decimal.Zero,
                        0L, 0L, 0L, 0L, item.MarginPercentage, item.SaleDiscPercentage, 0L, string.Empty, 0, decimal.Zero, decimal.Zero));
                }
            }
            return xele;
        }

        /// <summary>Each serial's attributes, once.</summary>
        public XElement GetBarcodeAttributesDataXElementForImporting(List<JewelleryOpeningStockBodyData> filterList)
        {
            VoucherDataHelper voucherDataHelper = new VoucherDataHelper();
            XElement xele = new XElement("BarcodeAttributes");
            List<string> serials = new List<string>();
            foreach (JewelleryOpeningStockBodyData item in filterList)
            {
                MstBaseUnitData bud = _mph.GetMstBaseUnitDataByGivenId(item.Product.Id);
                if (!bvh.ValidationForAllBarcodeTypes(bud.IsSerialNoProduct))
                    continue;
                foreach (RMAData rmaItem in item.RMADataSource.Where(x => !serials.Contains(x.SerialNo)))
                {
                    xele.Add(voucherDataHelper.GetBarcodeAttributesXelementData(rmaItem.SerialNo, item.Party.Id,
                        item.Brand.Id, item.Category.Id, item.SubCategory.Id, item.ConsignmentNo, item.PartNo2,
                        item.RatioWithVAT, item.RatioWithoutVAT, _headerData.Currency.Id, _headerData.ExchangeRate,
                        item.ExpiryDateAsString, decimal.Zero, 0L, 0L, 0L, 0L));
                    serials.Add(rmaItem.SerialNo);
                }
            }
            return xele;
        }

        /// <summary>Each row's purchase and sales rates.</summary>
        public XElement GetProductsBarcodeDataXElementRowWiseForMarginDetailsOfPVImport(List<JewelleryOpeningStockBodyData> filterList)
        {
            VoucherDataHelper voucherDataHelper = new VoucherDataHelper();
            XElement xele = new XElement("ProductsMarginDetails");
            int rNo = 0;
            foreach (JewelleryOpeningStockBodyData item in filterList)
            {
                rNo++;
                xele.Add(voucherDataHelper.GetProductMarginsXelementData(_menuItemId, _transId, rNo, string.Empty,
                    0L, decimal.Zero, item.PRate, item.SalesRate, item.MarginPercentage, decimal.Zero,
                    item.RatioWithVAT, item.RatioWithoutVAT, decimal.Zero, decimal.Zero));
            }
            return xele;
        }
    }
}
