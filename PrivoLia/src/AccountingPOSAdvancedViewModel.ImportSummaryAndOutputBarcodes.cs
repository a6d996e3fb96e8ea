/*
 * Builds the XML fragments for saving an imported POS accounting voucher and its barcode output:
 * stock valuation rows, exchange product rows, per-row tax account rows, one summary row, one
 * collection row and accounting barcode rows, each under its own named root element. Every builder
 * reads shared instance state (_menuItemId, _transId, _headerData, and _summaryData or
 * _bodyDataSource in some of them), so that state must be filled before any of them is called. Row
 * builders number their rows from 1 in list order, and the summary and collection builders round
 * the summed Net the same way so their bill values match. Two helpers at the end decide an RMA
 * quantity and whether rates should be set when the product changes.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia
{
    public partial class AccountingPOSAdvancedViewModel
    {
        #region Methods

        /// <summary>
        /// Builds one StockValuation root holding a row for each body item followed by a row for
        /// each exchange item, all created through VoucherDataHelper.GetStockValuationDataXElement.
        /// The two groups fill the helper's positional value arguments differently: body rows pass
        /// zeros in the three slots after the product id and put QtyInBase, AssVal and the
        /// converted AssVal in the next three, while exchange rows put Qty, AssVal and the
        /// converted AssVal in the first three and zeros in the next three.
        /// </summary>
        public XElement GetStockValuationDataXElementRowWiseForImporting(List<AccountingPOSAdvancedBodyData> filterList, List<SMPOSExchangeData> accountingExchangeList)
        {
            XElement stockValuationXelementRoot = new XElement("StockValuation");
            // Starts at 0 and is incremented before use, so the first body row gets RNo 1.
            int rNo = 0;
            foreach (AccountingPOSAdvancedBodyData item in filterList)
            {
                rNo += 1;
                // The converted value is AssVal times the header exchange rate; for example,
                // AssVal 200 at rate 1.5 gives 300. Body rows use each item's own date string, and
                // a new helper instance is created for every row.
                XElement stockValuationXelementData = new VoucherDataHelper().GetStockValuationDataXElement(_menuItemId, _transId, rNo, item.DateAsString, _headerData.StorageBin.Id, item.Product.Id, 0, 0, 0, item.QtyInBase, item.AssVal, item.AssVal * _headerData.ExchangeRate, _headerData.Currency.Id, _headerData.ExchangeRate, 0);
                stockValuationXelementRoot.Add(stockValuationXelementData);
            }

            // Numbering starts again at 1 for the exchange group, so an exchange row can carry the
            // same RNo as a body row under the same root.
            int rno = 0;
            foreach (SMPOSExchangeData item in accountingExchangeList)
            {
                rno += 1;
                // Exchange rows take the header date rather than a per-item date, with the same
                // header bin, currency and rate as the body rows.
                XElement stockValuationXelementData = new VoucherDataHelper().GetStockValuationDataXElement(_menuItemId, _transId, rno, _headerData.DateAsString, _headerData.StorageBin.Id, item.Product.Id, item.Qty, item.AssVal, item.AssVal * _headerData.ExchangeRate, 0, 0, 0, _headerData.Currency.Id, _headerData.ExchangeRate, 0);
                stockValuationXelementRoot.Add(stockValuationXelementData);
            }

            return stockValuationXelementRoot;
        }

        /// <summary>
        /// Maps each exchange item to one ExchangeProductsData element under an ExchangeProducts
        /// root, numbered from 1 in list order. CF is fixed at 1 and the size, colour, brand,
        /// category, type, style and variant ids are written as 0. Barcode fills both LineInfo and
        /// Barcode, StyleNo comes from ENCode, and SalesRate and SDiscRate repeat Rate and
        /// DiscRate. VoucherNo is taken from the item's own TransId, while the TransId attribute
        /// holds this view model's _transId. An empty list gives a root with no children.
        /// </summary>
        public XElement GetExchangeXElementDataForImporting(List<SMPOSExchangeData> accountingExchangeList)
        {
            XElement accountingExchangeXelementRoot = new XElement("ExchangeProducts");

            int rno = 0;
            foreach (SMPOSExchangeData item in accountingExchangeList)
            {
                rno += 1;
                XElement accountingExchangeXelementData =
                    new XElement("ExchangeProductsData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("RNo", rno),
                        new XAttribute("ProductId", item.Product.Id),
                        new XAttribute("UnitId", item.Unit.Id),
                        new XAttribute("CF", 1),
                        new XAttribute("Qty", item.Qty),
                        new XAttribute("Rate", item.Rate),
                        new XAttribute("Gross", item.Gross),
                        new XAttribute("DiscRate", item.DiscRate),
                        new XAttribute("Disc", item.Disc),
                        new XAttribute("GrossMinusDisc", item.GMD),
                        new XAttribute("AssVal", item.AssVal),
                        new XAttribute("CSTRate", item.CSTRate),
                        new XAttribute("CST", item.CST),
                        new XAttribute("VATRate", item.VATRate),
                        new XAttribute("VAT", item.VAT),
                        new XAttribute("Net", item.Net),
                        new XAttribute("ExecutiveId", 0),
                        new XAttribute("LineInfo", item.Barcode),
                        new XAttribute("Barcode", item.Barcode),
                        new XAttribute("SizeId", 0),
                        new XAttribute("ColorId", 0),
                        new XAttribute("BrandId", 0),
                        new XAttribute("CategoryId", 0),
                        new XAttribute("SubCategoryId", 0),
                        new XAttribute("TypeId", 0),
                        new XAttribute("SubTypeId", 0),
                        new XAttribute("StyleId", 0),
                        new XAttribute("VariantId", 0),
                        new XAttribute("StyleNo", item.ENCode),
                        new XAttribute("SalesRate", item.Rate),
                        new XAttribute("Margin", 0),
                        new XAttribute("SDiscRate", item.DiscRate),
                        new XAttribute("LocationId", _headerData.Location.Id),
                        new XAttribute("VoucherNo", item.TransId),
                        new XAttribute("ServiceTaxRate", item.STRate),
                        new XAttribute("ServiceTax", item.ST),
                        new XAttribute("CessRate", item.CessRate),
                        new XAttribute("Cess", item.Cess)
                       );
                accountingExchangeXelementRoot.Add(accountingExchangeXelementData);
            }

            return accountingExchangeXelementRoot;
        }

        /// <summary>
        /// Writes one BodyTaxAccountsData row per body item carrying only the VAT and CST account
        /// ids, with every other tax account id written as 0.
        /// GetBodyTaxAccountsDataXElementForImport builds the same element names but also carries
        /// the service tax and cess account ids.
        /// </summary>
        public XElement GetBodyTaxAccountsDataXElement(List<AccountingPOSAdvancedBodyData> filterList)
        {
            XElement bodyTaxAccountsXelementRoot = new XElement("BodyTaxAccounts");

            int rNo = 0;
            foreach (AccountingPOSAdvancedBodyData item in filterList)
            {
                rNo += 1;
                XElement bodyTaxAccountsXelementData =
                    new XElement("BodyTaxAccountsData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("RNo", rNo),
                        new XAttribute("VATAccountId", item.VATAccountId),
                        new XAttribute("CSTAccountId", item.CSTAccountId),
                        new XAttribute("STAccountId", 0),
                        new XAttribute("BEDAccountId", 0),
                        new XAttribute("EdCessAccountId", 0),
                        new XAttribute("SHEdCessAccountId", 0)
                        );
                bodyTaxAccountsXelementRoot.Add(bodyTaxAccountsXelementData);
            }

            return bodyTaxAccountsXelementRoot;
        }

        /// <summary>
        /// Produces a single SummaryData row whose totals are sums over the given body rows.
        /// ServiceTax and EdCess come from _summaryData instead of the list, and charges,
        /// deductions, payments and bill discount are written as 0. With an empty list every sum is
        /// 0, so Net, Roundoff and BillValue are all 0.
        /// </summary>
        public XElement GetSummaryDataXElementForImport(List<AccountingPOSAdvancedBodyData> filterList)
        {
            decimal net = 0;
            net = filterList.Sum(x => x.Net);

            // Rounds the summed Net to a whole number with midpoint values moved away from zero.
            // For example, Net 1234.50 gives a BillValue of 1235 and a Roundoff of 0.50, while Net
            // 1234.49 gives 1234 and -0.49.
            decimal roundoff = Math.Round(net, 0, MidpointRounding.AwayFromZero);
            decimal diffrenceRoundAba = roundoff - net;

            XElement summaryXelementRoot = new XElement("Summary");

            XElement summaryXelementData =
                    new XElement("SummaryData",
                     new XAttribute("MenuItemId", _menuItemId),
                     new XAttribute("TransId", _transId),
                     new XAttribute("Qty", filterList.Sum(x => x.Qty)),
                     new XAttribute("QtyInBase", filterList.Sum(x => x.QtyInBase)),
                     new XAttribute("Gross", filterList.Sum(x => x.Gross)),
                     new XAttribute("Disc", filterList.Sum(x => x.Disc)),
                     new XAttribute("AddlDisc", 0),
                     new XAttribute("GrossMinusDisc", (filterList.Sum(x => (x.Gross)) - filterList.Sum(x => (x.Disc)))),
                     new XAttribute("AssVal", filterList.Sum(x => x.AssVal)),
                     new XAttribute("ServiceTax", _summaryData.ST),
                     new XAttribute("BED", 0),
                     new XAttribute("EdCess", _summaryData.Cess),
                     new XAttribute("SHEdCess", 0),
                     new XAttribute("CST", filterList.Sum(x => x.CST)),
                     new XAttribute("VAT", filterList.Sum(x => x.VAT)),
                     new XAttribute("AddlVAT", 0),
                     new XAttribute("Net", net),
                     new XAttribute("Charges", 0),
                     new XAttribute("Deductions", 0),
                     new XAttribute("RoundoffTypeId", _summaryData.RoundoffType.Id),
                     new XAttribute("Roundoff", diffrenceRoundAba),
                     new XAttribute("BillValue", roundoff),
                     new XAttribute("Adjusted", 0),
                     new XAttribute("Payment", 0),
                     new XAttribute("Balance", 0),
                     new XAttribute("BillDiscRate", 0),
                     new XAttribute("BillDisc", 0),
                     new XAttribute("TDS", 0),
                     new XAttribute("OtherCosts", 0)
                    );
            summaryXelementRoot.Add(summaryXelementData);

            return summaryXelementRoot;
        }

        /// <summary>
        /// Import variant of the tax account rows: each body item yields one row with its VAT, CST,
        /// service tax and cess account ids. Cess goes into the EdCessAccountId attribute, and BED
        /// and SHEdCess stay 0. Rows are numbered from 1 in list order.
        /// </summary>
        public XElement GetBodyTaxAccountsDataXElementForImport(List<AccountingPOSAdvancedBodyData> filterList)
        {
            XElement bodyTaxAccountsXelementRoot = new XElement("BodyTaxAccounts");

            int rNo = 0;
            foreach (AccountingPOSAdvancedBodyData item in filterList)
            {
                rNo += 1;
                XElement bodyTaxAccountsXelementData =
                    new XElement("BodyTaxAccountsData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("RNo", rNo),
                        new XAttribute("VATAccountId", item.VATAccountId),
                        new XAttribute("CSTAccountId", item.CSTAccountId),
                        new XAttribute("STAccountId", item.STAccountId),
                        new XAttribute("BEDAccountId", 0),
                        new XAttribute("EdCessAccountId", item.CessAccountId),
                        new XAttribute("SHEdCessAccountId", 0)
                        );
                bodyTaxAccountsXelementRoot.Add(bodyTaxAccountsXelementData);
            }

            return bodyTaxAccountsXelementRoot;
        }

        /// <summary>
        /// Produces one CollectionData row that books the whole rounded bill as cash, with Card,
        /// Refund, coupon, exchange and loyalty redemption amounts all 0. The account ids, customer
        /// details, remarks and card number come from _headerData.
        /// </summary>
        public XElement GetCollectionDataXElementForImport(List<AccountingPOSAdvancedBodyData> filterList)
        {
            decimal net = 0;
            net = filterList.Sum(x => x.Net);

            // Repeats the rounding done in GetSummaryDataXElementForImport, so Cash, AfterRoundoff
            // and BillValue here match the summary's BillValue when both are given the same list.
            // For example, Net 99.50 gives Cash 100 and Roundoff 0.50.
            decimal roundoff = Math.Round(net, 0, MidpointRounding.AwayFromZero);
            decimal diffrenceRoundAba = roundoff - net;


            XElement collectionXelementRoot = new XElement("Collection");

            XElement collectionXelementData =
                new XElement("CollectionData",
                 new XAttribute("MenuItemId", _menuItemId),
                 new XAttribute("TransId", _transId),
                 new XAttribute("CashAccountId", _headerData.CashAccount.Id),
                 new XAttribute("CardAccountId", _headerData.CardAccount.Id),
                 new XAttribute("VATAccountId", _headerData.VATAccount.Id),
                 new XAttribute("RoundoffAccountId", _headerData.RoundoffAccount.Id),
                 new XAttribute("Cash", roundoff),
                 new XAttribute("Card", 0),
                 new XAttribute("Roundoff", diffrenceRoundAba),
                 new XAttribute("AfterRoundoff", roundoff),
                 new XAttribute("BillDiscount", 0),
                 new XAttribute("BillValue", roundoff),
                 new XAttribute("Refund", 0),
                 new XAttribute("Customer", _headerData.Customer),
                 new XAttribute("MobileNo", _headerData.MobileNo),
                 new XAttribute("Email", _headerData.Email),
                 new XAttribute("DOB", DateTime.Now.ToString("yyyy-MM-dd")),
                 new XAttribute("Remarks", _headerData.Remarks),
                 new XAttribute("BillNo", string.Empty),
                 new XAttribute("InstrumentNo", _headerData.CardNo),
                 new XAttribute("InstrumentDetails", string.Empty),
                 new XAttribute("CreditVoucherAmount", 0),
                 new XAttribute("LoyalityAccId", _headerData.LoyalityAccount.Id),
                 new XAttribute("RedimValue", 0),
                 new XAttribute("ExchangeAmount", 0),
                 new XAttribute("CouponsAmount", 0),
                 new XAttribute("CouponAccId", 0)
                );
            collectionXelementRoot.Add(collectionXelementData);

            return collectionXelementRoot;
        }

        public XElement GetProductsBarcodeSalesDataXElementRowWiseForImport(List<AccountingPOSAdvancedBodyData> filterList)
        {
            XElement barcodesXelementRoot = new XElement("SMBarcodes");

            return barcodesXelementRoot;
        }

        public XElement GetExchangeProductsBarcodeSalesDataXElementRowWiseForImport(List<SMPOSExchangeData> accountingExchangeList)
        {
            XElement barcodesXelementRoot = new XElement("SMBarcodes");

            return barcodesXelementRoot;
        }

        /// <summary>
        /// Builds AccountingBarcodes rows from _bodyDataSource rather than from a passed list,
        /// creating one row per body item through a single VoucherDataHelper instance. The running
        /// row number fills both of the helper's first two numeric slots, and branch, location,
        /// bin, currency and exchange rate come from the header. The element content is the same as
        /// what GetProductsBarcodeDataXElementRowWiseForOutput returns for the same body data.
        /// </summary>
        public XElement GetProductsBarcodeDataXElementRowWiseForOutputEditMode()
        {
            VoucherDataHelper vdh = new VoucherDataHelper();
            XElement accountingBarcodesXelementRoot = new XElement("AccountingBarcodes");

            int rNo = 0;
            foreach (AccountingPOSAdvancedBodyData item in _bodyDataSource)
            {
                rNo += 1;

                XElement accountingBarcodesXelementData =
                    vdh.GetAccountingBarcodesXelementData(
                        _menuItemId,
                        _transId,
                        rNo,
                        rNo,
                        _headerData.Branch.Id,
                        _headerData.Location.Id,
                        _headerData.StorageBin.Id,
                        item.EANCode,
                        item.Product.Id,
                        item.Color.Id,
                        item.Size.Id,
                        item.Brand.Id,
                        item.Category.Id,
                        item.SubCategory.Id,
                        0,
                        0,
                        item.Qty,
                        item.Rate,
                        item.ConsignmentNo,
                        item.PLUCode,
                        item.PRate,
                        item.Disc1Percentage,
                        item.Disc2Percentage,
                        item.SalesRate,
                        _headerData.Currency.Id,
                        _headerData.ExchangeRate,
                        item.ExpiryDateAsyyyyMMdd,
                        item.MRP,
                        item.Type.Id,
                        item.SubType.Id,
                        item.Style.Id,
                        item.Variant.Id,
                        item.MarginPercentage,
                        item.SDiscRate,
                        0,
            string.Empty,
            0,0,0);

                accountingBarcodesXelementRoot.Add(accountingBarcodesXelementData);
            }

            return accountingBarcodesXelementRoot;
        }

        /// <summary>
        /// Maps every row of _bodyDataSource to an accounting barcode element. Each item's
        /// classification ids, rates, discount percentages, consignment number, PLU code, expiry
        /// date, MRP, margin and SDiscRate are passed positionally, and the remaining tail
        /// arguments are zeros and an empty string.
        /// </summary>
        public XElement GetProductsBarcodeDataXElementRowWiseForOutput()
        {
            VoucherDataHelper vdh = new VoucherDataHelper();
            XElement accountingBarcodesXelementRoot = new XElement("AccountingBarcodes");

            int rNo = 0;
            foreach (AccountingPOSAdvancedBodyData item in _bodyDataSource)
            {
                rNo += 1;

                XElement accountingBarcodesXelementData =
                    vdh.GetAccountingBarcodesXelementData(
                        _menuItemId,
                        _transId,
                        rNo,
                        rNo,
                        _headerData.Branch.Id,
                        _headerData.Location.Id,
                        _headerData.StorageBin.Id,
                        item.EANCode,
                        item.Product.Id,
                        item.Color.Id,
                        item.Size.Id,
                        item.Brand.Id,
                        item.Category.Id,
                        item.SubCategory.Id,
                        0,
                        0,
                        item.Qty,
                        item.Rate,
                        item.ConsignmentNo,
                        item.PLUCode,
                        item.PRate,
                        item.Disc1Percentage,
                        item.Disc2Percentage,
                        item.SalesRate,
                        _headerData.Currency.Id,
                        _headerData.ExchangeRate,
                        item.ExpiryDateAsyyyyMMdd,
                        item.MRP,
                        item.Type.Id,
                        item.SubType.Id,
                        item.Style.Id,
                        item.Variant.Id,
                        item.MarginPercentage,
                        item.SDiscRate,
                        0,
            string.Empty,
            0,0,0);

                accountingBarcodesXelementRoot.Add(accountingBarcodesXelementData);
            }

            return accountingBarcodesXelementRoot;
        }

        /// <summary>
        /// Import variant of the barcode rows, built from the given list. Only the EAN code,
        /// product id, Qty, PLU code, SalesRate, expiry date, MRP and DiscRate come from each item,
        /// together with the header's branch, location, bin, currency and exchange rate. Every
        /// other slot, including the colour, size, brand, category and style ids, Rate, PRate and
        /// the consignment number, is written as 0 or an empty string.
        /// </summary>
        public XElement GetProductsBarcodeDataXElementRowWiseForOutputImport(List<AccountingPOSAdvancedBodyData> filterlist)
        {
            VoucherDataHelper vdh = new VoucherDataHelper();
            XElement accountingBarcodesXelementRoot = new XElement("AccountingBarcodes");

            int rNo = 0;
            foreach (AccountingPOSAdvancedBodyData item in filterlist)
            {
                rNo += 1;

                XElement accountingBarcodesXelementData =
                    vdh.GetAccountingBarcodesXelementData(
                        _menuItemId,
                        _transId,
                        rNo,
                        rNo,
                        _headerData.Branch.Id,
                        _headerData.Location.Id,
                        _headerData.StorageBin.Id,
                        item.EANCode,
                        item.Product.Id,
                        0,
                        0,
                        0,
                        0,
                        0,
                        0,
                        0,
                        item.Qty,
                        0,
                        string.Empty,
                        item.PLUCode,
                        0,
                        0,
                        0,
                        item.SalesRate,
                        _headerData.Currency.Id,
                        _headerData.ExchangeRate,
                        item.ExpiryDateAsyyyyMMdd,
                        item.MRP,
                        0,
                        0,
                        0,
                        0,
                        0,
                        item.DiscRate,
                        0,
                        string.Empty,
                        0,
                        0,
                        0);

                accountingBarcodesXelementRoot.Add(accountingBarcodesXelementData);
            }

            return accountingBarcodesXelementRoot;
        }

        #endregion

        #region Others

        /// <summary>
        /// Gives the RMA quantity for a product. When isUnique is 1, the product's base unit record
        /// is looked up through _mph, and the method returns qty if that record's IsSerialNoProduct
        /// equals BarcodeTypeId.Unique, or 1 otherwise. For example, with isUnique 1, qty 5 and a
        /// product whose serial type is not Unique, the result is 1. Any other isUnique value
        /// returns qty unchanged without a lookup.
        /// </summary>
        public decimal GetRMAQty(int isUnique, decimal qty, CommonMstData product)
        {
            if (isUnique == 1)
            {
                MstBaseUnitData mstBaseUnitData = _mph.GetMstBaseUnitDataByGivenId(product.Id);
                if (mstBaseUnitData.IsSerialNoProduct == (int)BarcodeTypeId.Unique)
                    return qty;
                else
                    return 1;
            }
            else
            {
                return qty;
            }
        }

        /// <summary>
        /// Returns true at once when barcode-wise rates are disabled, without reading the product.
        /// Otherwise it loads the product's base unit record through a new MasterPropertiesHelper
        /// and returns false when IsSerialNoProduct is Normal, PLU or Unique, and true for any
        /// other serial type value.
        /// </summary>
        public bool SetRateAndMRPByChangeOfProductOrUnit(long productId)
        {
            if (!LoginUserOptions.EnableBarcodeWiseRates)
            {
                return true;
            }

            MstBaseUnitData mstBaseUnitData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(productId);

            if (mstBaseUnitData.IsSerialNoProduct == (int)BarcodeTypeId.Normal
                || mstBaseUnitData.IsSerialNoProduct == (int)BarcodeTypeId.PLU
                || mstBaseUnitData.IsSerialNoProduct == (int)BarcodeTypeId.Unique)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        #endregion
    }
}
