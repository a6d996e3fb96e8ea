/*
 * Turns the medicine sale held in this view model into XML fragments that are presumably handed on
 * when the voucher is saved. Each method reads the header, footer, body, payment, bill-adjustment,
 * exchange, attachment or copy-voucher data already loaded on the instance and returns one root
 * element that holds zero or more data children. Every child carries MenuItemId and TransId so its
 * rows can be tied to the same voucher, and most also carry a one-based RNo from a local counter.
 * The barcode builders look up each product's base-unit master data and ask bvh whether a barcode
 * row should be written. None of the methods assign to the instance's fields, so they can be
 * called in any order once the data is loaded.
 */
using PrivoLia.TransactionsModel;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia.HospitalManagementModel
{
    public partial class HSPMedicinesSalesViewModel
    {
        /// <summary>
        /// Builds a Summary root with exactly one SummaryData child, filled from the footer totals.
        /// Footer values are copied as they stand, with no rounding or recalculation here.
        /// </summary>
        public XElement GetSummaryDataXElement()
        {
            XElement xElementMain = new XElement("Summary");
            // Some attributes do not map one-to-one to a footer member of the same name. EdCess
            // carries EdCess plus Cess, so footer values of 3 and 2 write 5. SHEdCess carries WHT,
            // ServiceTax carries ST, and OtherCosts carries TotalBillDisc. BED, AddlVAT and TDS
            // are always written as 0. RoundoffTypeId dereferences RoundoffType, so the footer
            // must hold a round-off type object before this is called.
            XElement xElement = new XElement("SummaryData",
                                                new XAttribute("MenuItemId", this._menuItemId),
                                                new XAttribute("TransId", this._transId),
                                                new XAttribute("Qty", this._footerData.Qty),
                                                new XAttribute("QtyInBase", this._footerData.QtyInBase),
                                                new XAttribute("Gross", this._footerData.Gross),
                                                new XAttribute("Disc", this._footerData.Disc),
                                                new XAttribute("AddlDisc", this._footerData.AddlDisc),
                                                new XAttribute("GrossMinusDisc", this._footerData.GrossMinusDisc),
                                                new XAttribute("AssVal", this._footerData.AssVal),
                                                new XAttribute("ServiceTax", this._footerData.ST),
                                                new XAttribute("BED", 0),
                                                new XAttribute("EdCess", this._footerData.EdCess + this._footerData.Cess),
                                                new XAttribute("SHEdCess", this._footerData.WHT),
                                                new XAttribute("CST", this._footerData.CST),
                                                new XAttribute("VAT", this._footerData.VAT),
                                                new XAttribute("AddlVAT", 0),
                                                new XAttribute("Net", this._footerData.Net),
                                                new XAttribute("Charges", this._footerData.Charges),
                                                new XAttribute("Deductions", this._footerData.Deductions),
                                                new XAttribute("RoundoffTypeId", this._footerData.RoundoffType.Id),
                                                new XAttribute("Roundoff", this._footerData.Roundoff),
                                                new XAttribute("BillValue", this._footerData.BillValue),
                                                new XAttribute("Adjusted", this._footerData.Adjusted),
                                                new XAttribute("Payment", this._footerData.Payments),
                                                new XAttribute("Balance", this._footerData.Balance),
                                                new XAttribute("BillDiscRate", this._footerData.BillDiscRate),
                                                new XAttribute("BillDisc", this._footerData.BillDisc),
                                                new XAttribute("TDS", 0),
                                                new XAttribute("OtherCosts", this._footerData.TotalBillDisc));
            xElementMain.Add(xElement);
            return xElementMain;
        }
        /// <summary>
        /// Builds a Collection root with one CollectionData child that records how the bill was
        /// settled. Cash and card amounts, refund and bill value come from the footer, and the
        /// account ids and customer details come from the header.
        /// </summary>
        public XElement GetCollectionDataXElement()
        {
            XElement xElementMain = new XElement("Collection");
            // Several attributes are fixed: VATAccountId, AfterRoundoff, BillDiscount,
            // CreditVoucherAmount, LoyalityAccId and CouponAccId are 0, and Email, Remarks, BillNo
            // and the instrument fields are empty. DOB takes the session default date. Others are
            // filled from differently named footer members: RoundoffAccountId takes
            // RoundoffType.Id, RedimValue takes TotalAmount, and CouponsAmount takes Balance.
            // CashAccount and CardAccount must both be set on the header, because their Id is read
            // without a null check.
            XElement xElement = new XElement("CollectionData",
                                                new XAttribute("MenuItemId", this._menuItemId),
                                                new XAttribute("TransId", this._transId),
                                                new XAttribute("CashAccountId", this._headerData.CashAccount.Id),
                                                new XAttribute("CardAccountId", this._headerData.CardAccount.Id),
                                                new XAttribute("VATAccountId", 0),
                                                new XAttribute("RoundoffAccountId", this._footerData.RoundoffType.Id),
                                                new XAttribute("Cash", this._footerData.Cash),
                                                new XAttribute("Card", this._footerData.Card),
                                                new XAttribute("Roundoff", this._footerData.Roundoff),
                                                new XAttribute("AfterRoundoff", 0),
                                                new XAttribute("BillDiscount", 0),
                                                new XAttribute("BillValue", this._footerData.BillValue),
                                                new XAttribute("Refund", this._footerData.Refund),
                                                new XAttribute("Customer", this._headerData.Customer),
                                                new XAttribute("MobileNo", this._headerData.MobileNo),
                                                new XAttribute("Email", string.Empty),
                                                new XAttribute("DOB", LoginUserSession._defaultDate),
                                                new XAttribute("Remarks", string.Empty),
                                                new XAttribute("BillNo", string.Empty),
                                                new XAttribute("InstrumentNo", string.Empty),
                                                new XAttribute("InstrumentDetails", string.Empty),
                                                 new XAttribute("CreditVoucherAmount", 0),
                                                       new XAttribute("LoyalityAccId", 0),
                                                new XAttribute("RedimValue", this._footerData.TotalAmount),
                                                       new XAttribute("ExchangeAmount", this._footerData.ExchangeAmount),
                                                        new XAttribute("CouponsAmount", this._footerData.Balance),
                                                         new XAttribute("CouponAccId", 0)
                                                       );
            xElementMain.Add(xElement);
            return xElementMain;
        }
        /// <summary>
        /// Builds an Accounts root with one child per payment entry. The child element itself is
        /// produced by VoucherDataHelper from a long positional argument list.
        /// </summary>
        public XElement GetPaymentsDataXElement()
        {
            VoucherDataHelper vdh = new VoucherDataHelper();
            XElement xElementMain = new XElement("Accounts");
            int rNo = 0;
            // The payment entries are read in collection order, so RNo follows the order in which
            // the entries appear in the grid source.
            foreach (PaymentsData paymentsData in this._paymentsDataSource)
            {
                // rNo counts the elements already written, so the test allows exactly Count - 1 of
                // them. With four entries, the first three get RNo 1, 2 and 3 and the fourth is
                // not written. With one entry or none, the root stays empty.
                if (rNo < this._paymentsDataSource.Count - 1)
                {
                    rNo = rNo + 1;
                    // Party and division come from the header. The account, executive, line info,
                    // instrument fields and AmountInCC come from the payment entry. Amount is
                    // passed in two positions of the argument list, and every other numeric
                    // position is 0.
                    XElement xElement = vdh.GetAccountsDataXElement(_menuItemId, _transId, rNo, _headerData.Party.Id, paymentsData.Account.Id, paymentsData.Amount, 0, 0, 0, 0, paymentsData.Amount, paymentsData.Executive.Id, 0, _headerData.Division.Id, 0, 0, 0, 0, 0, 0, 0, 0, paymentsData.LineInfo, string.Empty, 0, paymentsData.InstrumentType, paymentsData.InstrumentNo, paymentsData.InstrumentDate, paymentsData.InstrumentDetails, 0, 0, paymentsData.AmountInCC, 0, 0);
                    xElementMain.Add(xElement);
                }
            }
            return xElementMain;
        }

        /// <summary>
        /// Builds a BillsAdjusment root from the bill-adjustment grid. Only bills the user actually
        /// set off against are written.
        /// </summary>
        public XElement GetBillsAdjustmentDataXElement()
        {
            XElement xElementMain = new XElement("BillsAdjusment");
            int rNo = 0;
            foreach (BillsAdjustmentsData billsAdjustmentsData in this._billsAdjustmentsDataSource)
            {
                // Rows with Adjustments of zero or less are skipped, and rNo counts only the rows
                // that are written. Adjustments of 0, 50 and 20 produce two children: RNo 1
                // carrying 50 and RNo 2 carrying 20.
                if (billsAdjustmentsData.Adjustments > 0)
                {
                    rNo = rNo + 1;
                    // The adjusted amount is written twice, as PendingSetoffValue and as
                    // AmountAdjust, next to the pending bill's original PendingRaised and Balance.
                    // TabId is always 0.
                    XElement xElement = new XElement("BillsAdjusmentData",
                                                    new XAttribute("MenuItemId", this._menuItemId),
                                                    new XAttribute("TransId", this._transId),
                                                    new XAttribute("RNo", rNo),
                                                    new XAttribute("PendingSetoffValue", billsAdjustmentsData.Adjustments),
                                                    new XAttribute("PendingId", billsAdjustmentsData.PendingId),
                                                    new XAttribute("Date", billsAdjustmentsData.Date),
                                                    new XAttribute("VoucherNo", billsAdjustmentsData.VoucherNo),
                                                    new XAttribute("AgainstTransId", billsAdjustmentsData.AgainstTransId),
                                                    new XAttribute("PendingRaised", billsAdjustmentsData.PendingRaised),
                                                    new XAttribute("Balance", billsAdjustmentsData.Balance),
                                                    new XAttribute("AmountAdjust", billsAdjustmentsData.Adjustments),
                                                    new XAttribute("TabId", 0));
                    xElementMain.Add(xElement);
                }
            }
            return xElementMain;
        }
        /// <summary>
        /// Builds a BodyTaxAccounts root that gives, for each body row, the ledger accounts its
        /// taxes post to. RNo matches the row's one-based position in the body source.
        /// </summary>
        public XElement GetBodyTaxAccountsDataXElement()
        {
            XElement xElementMain = new XElement("BodyTaxAccounts");
            int rNo = 0;
            foreach (HSPMedicinesSalesBodyData hspMedicineSalesBodyData in this._bodyDataSource)
            {
                rNo = rNo + 1;
                // rNo is raised before the test, so the last body row is never written. With three
                // rows, only rows 1 and 2 produce children.
                if (rNo < this._bodyDataSource.Count)
                {
                    long EdCessAccountId = 0;
                    // For rows whose tax type is GST or IGST, the EdCessAccountId attribute takes
                    // the row's CessAccountId. All other tax types use the row's own
                    // EdCessAccountId. The enum values are converted to int to compare them with
                    // taxTypeId.
                    if (hspMedicineSalesBodyData.taxTypeId.Equals(Convert.ToInt32(TaxType.GST)) || hspMedicineSalesBodyData.taxTypeId.Equals(Convert.ToInt32(TaxType.IGST)))
                        EdCessAccountId = hspMedicineSalesBodyData.CessAccountId;
                    else EdCessAccountId = hspMedicineSalesBodyData.EdCessAccountId;

                    XElement xElement = new XElement("BodyTaxAccountsData",
                                                    new XAttribute("MenuItemId", this._menuItemId),
                                                    new XAttribute("TransId", this._transId),
                                                    new XAttribute("RNo", rNo),
                                                    new XAttribute("VATAccountId", hspMedicineSalesBodyData.VATAccountId),
                                                    new XAttribute("CSTAccountId", hspMedicineSalesBodyData.CSTAccountId),
                                                    new XAttribute("STAccountId", hspMedicineSalesBodyData.STAccountId),
                                                    new XAttribute("BEDAccountId", hspMedicineSalesBodyData.BEDAccountId),
                                                    new XAttribute("EdCessAccountId", EdCessAccountId),
                                                    new XAttribute("SHEdCessAccountId", hspMedicineSalesBodyData.SHEdCessAccountId));

                    xElementMain.Add(xElement);
                }
            }
            return xElementMain;
        }
        /// <summary>
        /// Builds a VoucherDocuments root that holds either no child or one VoucherDocumentsData
        /// child with up to three attachment paths.
        /// </summary>
        public XElement GetDocumentAttachmentsDataXElement()
        {
            XElement xElementMain = new XElement("VoucherDocuments");
            // If all three paths are null or empty, the root is returned with no children.
            if ((!string.IsNullOrEmpty(this._documentAttachmentsData.DocumentPath1)) || (!string.IsNullOrEmpty(this._documentAttachmentsData.DocumentPath2)) || (!string.IsNullOrEmpty(this._documentAttachmentsData.DocumentPath3)))
            {
                // Attachment paths are stored relative to the application's base directory. Each
                // non-empty path is shortened by cutting as many leading characters as the base
                // directory has.
                string dir = AppDomain.CurrentDomain.BaseDirectory;
                string docPath1 = string.Empty;
                if (!string.IsNullOrEmpty(this._documentAttachmentsData.DocumentPath1))
                {                     
                     // Remove cuts by length and does not check that the path really starts with
                     // the base directory. A path shorter than the base directory makes Remove
                     // throw ArgumentOutOfRangeException. For a base directory "C:\App\" (7
                     // characters), the path "C:\App\Docs\scan.pdf" is stored as "Docs\scan.pdf".
                     docPath1 = this._documentAttachmentsData.DocumentPath1.Remove(0, dir.Length);
                }
                string docPath2 = string.Empty;
                if (!string.IsNullOrEmpty(this._documentAttachmentsData.DocumentPath2))
                {                    
                    docPath2 = this._documentAttachmentsData.DocumentPath2.Remove(0, dir.Length);
                }
                string docPath3 = string.Empty;
                if (!string.IsNullOrEmpty(this._documentAttachmentsData.DocumentPath3))
                {                    
                    docPath3 = this._documentAttachmentsData.DocumentPath3.Remove(0, dir.Length);
                }

                // Empty paths are written as empty strings, and the three DocumentPhoto attributes
                // are always empty.
                XElement xElement = new XElement("VoucherDocumentsData",
                                                new XAttribute("MenuItemId", this._menuItemId),
                                                new XAttribute("TransId", this._transId),
                                                new XAttribute("DocumentPath1", docPath1),
                                                new XAttribute("DocumentPhoto1", ""),
                                                new XAttribute("DocumentPath2", docPath2),
                                                new XAttribute("DocumentPhoto2", ""),
                                                new XAttribute("DocumentPath3", docPath3),
                                                new XAttribute("DocumentPhoto3", ""));
                xElementMain.Add(xElement);


            }
            return xElementMain;
        }

        /// <summary>
        /// Builds an AccountingBarcodes root with one barcode line per sold body row. sNo is the
        /// row's position in the body source, and rNo counts only the lines actually written.
        /// </summary>
        public XElement GetProductsBarcodeSalesDataXElementRowWise()
        {
            VoucherDataHelper vdh = new VoucherDataHelper();
            XElement xElementMain = new XElement("AccountingBarcodes");
            int sNo = 0, rNo = 0;
            foreach (HSPMedicinesSalesBodyData hspMedicineSalesBodyData in this._bodyDataSource)
            {
                // sNo equals the row's zero-based index when this is tested, so the test holds for
                // every row. Every row therefore raises sNo, including rows that are skipped
                // below.
                if (sNo < this._bodyDataSource.Count)
                {
                    sNo = sNo + 1;
                    // Rows whose PendingTypeId is ServiceWork are left out, but they still use up
                    // an sNo. Service, stock, service gives one line with sNo 2 and rNo 1.
                    if (hspMedicineSalesBodyData.PendingTypeId != Convert.ToInt32(PendingType.ServiceWork))
                    {
                        MasterPropertiesHelper mph = new MasterPropertiesHelper();
                        // A fresh helper fetches the product's base-unit master data for each row.
                        // The result must not be null, because IsSerialNoProduct is read from it
                        // directly.
                        MstBaseUnitData mstBaseUnitData = mph.GetMstBaseUnitDataByGivenId(hspMedicineSalesBodyData.Product.Id);
                        // The line is written only when bvh.ValidationForAllBarcodeTypes returns
                        // true for the product's serial-number flag.
                        bool isValidate = bvh.ValidationForAllBarcodeTypes(mstBaseUnitData.IsSerialNoProduct);
                        if (isValidate)
                        {
                            rNo = rNo + 1;
                            // The quantity passed in the slot after the ones marked open and out
                            // is Qty + FreeQty, so 5 sold plus 1 free records 6. LineInfo is
                            // passed in the barcode position. Branch, location, storage bin and
                            // exchange rate come from the header, and everything else comes from
                            // the body row.
                            XElement xElement = vdh.GetAccountingBarcodesXelementData(
                                 this._menuItemId,
                                 this._transId,
                                 rNo,
                                 sNo,
                                 this._headerData.Branch.Id,//branch
                                 this._headerData.Location.Id,//location
                                 this._headerData.StorageBin.Id,//storage bin
                                 hspMedicineSalesBodyData.LineInfo,
                                 hspMedicineSalesBodyData.Product.Id,//product 
                                 hspMedicineSalesBodyData.Color.Id,//color
                                 hspMedicineSalesBodyData.Size.Id,// size
                                 hspMedicineSalesBodyData.Brand.Id,//brand
                                 hspMedicineSalesBodyData.Category.Id,//cat
                                 hspMedicineSalesBodyData.SubCategory.Id,//subcat
                                 0,//open
                                 0,//out
                                 hspMedicineSalesBodyData.Qty + hspMedicineSalesBodyData.FreeQty,
                                 hspMedicineSalesBodyData.Rate,//rate
                                 hspMedicineSalesBodyData.ConsignmentNo,//cons no
                                 hspMedicineSalesBodyData.PartNo2,
                                 hspMedicineSalesBodyData.PRate,
                                 hspMedicineSalesBodyData.RatioWithVAT,
                                 hspMedicineSalesBodyData.RatioWithoutVAT,
                                 hspMedicineSalesBodyData.SalesRate,
                                 hspMedicineSalesBodyData.CurrencyId,
                                 this._headerData.ExchangeRate,
                                 hspMedicineSalesBodyData.ExpiryDateAsString,
                                 hspMedicineSalesBodyData.MRP,
                                 hspMedicineSalesBodyData.Type.Id,
                                 hspMedicineSalesBodyData.SubType.Id,
                                 hspMedicineSalesBodyData.Style.Id,
                                 hspMedicineSalesBodyData.Variant.Id,
                                 hspMedicineSalesBodyData.MarginPercentage,
                                 hspMedicineSalesBodyData.SaleDiscPercentage,
                                 hspMedicineSalesBodyData.Rack.Id,
                                 hspMedicineSalesBodyData.StyleNo,
                                 hspMedicineSalesBodyData.UPLUG,
                                 hspMedicineSalesBodyData.SchemeQty,
                                 hspMedicineSalesBodyData.BSchemeDiscRate);
                            xElementMain.Add(xElement);
                        }
                    }
                }
            }
            return xElementMain;
        }

        /// <summary>
        /// Builds an AccountingExchangeBarcodes root with one barcode line per exchanged item whose
        /// quantity is positive, using the same helper as the sale barcodes.
        /// </summary>
        public XElement GetExchangeProductsBarcodeSalesDataXElementRowWise()
        {
            VoucherDataHelper vdh = new VoucherDataHelper();
            XElement xElementMain = new XElement("AccountingExchangeBarcodes");
            int sNo = 0, rNo = 0;
            foreach (HSPMedicinesSalesExchangeBodyData hspMedicineSalesBodyData in this._exchangebodyDataSource)
            {
                // Rows with Qty of zero or less are skipped and do not raise sNo. Here sNo counts
                // only positive-quantity exchange rows, unlike the sale builder.
                if (hspMedicineSalesBodyData.Qty > 0)
                {
                    sNo = sNo + 1;

                    // The product lookup and the bvh check work as in the sale barcode builder,
                    // and a failed check skips the line without raising rNo.
                    MasterPropertiesHelper mph = new MasterPropertiesHelper();
                    MstBaseUnitData mstBaseUnitData = mph.GetMstBaseUnitDataByGivenId(hspMedicineSalesBodyData.Product.Id);
                    bool isValidate = bvh.ValidationForAllBarcodeTypes(mstBaseUnitData.IsSerialNoProduct);
                    if (isValidate)
                    {
                        rNo = rNo + 1;
                        // Exchange rows pass Qty in the slot marked out and 0 in the slot after
                        // it. Sale rows do the reverse, passing 0 as out and the quantity after
                        // it. The row's Barcode fills the barcode position, SRate fills the
                        // sales-rate position, and the last two arguments are always 0.
                        XElement xElement = vdh.GetAccountingBarcodesXelementData(
                             this._menuItemId,
                             this._transId,
                             rNo,
                             sNo,

                             this._headerData.Branch.Id,//branch
                             this._headerData.Location.Id,//location
                             this._headerData.StorageBin.Id,//storage bin
                             hspMedicineSalesBodyData.Barcode,
                            hspMedicineSalesBodyData.Product.Id,//product 
                             hspMedicineSalesBodyData.Color.Id,//color
                             hspMedicineSalesBodyData.Size.Id,// size
                             hspMedicineSalesBodyData.Brand.Id,//brand
                             hspMedicineSalesBodyData.Category.Id,//cat
                             hspMedicineSalesBodyData.SubCategory.Id,//subcat
                             0,//open
                             hspMedicineSalesBodyData.Qty,//out
                             0,
                                hspMedicineSalesBodyData.Rate,//rate
                             hspMedicineSalesBodyData.ConsignmentNo,//cons no
                                 hspMedicineSalesBodyData.PartNo2,
                                 hspMedicineSalesBodyData.PRate,
                                 hspMedicineSalesBodyData.RatioWithVAT,
                                 hspMedicineSalesBodyData.RatioWithoutVAT,
                                 hspMedicineSalesBodyData.SRate,
                                 hspMedicineSalesBodyData.CurrencyId,
                                 this._headerData.ExchangeRate,
                                 hspMedicineSalesBodyData.ExpiryDateAsString,
                                 hspMedicineSalesBodyData.MRP,
                                 hspMedicineSalesBodyData.Type.Id,
                                 hspMedicineSalesBodyData.SubType.Id,
                                 hspMedicineSalesBodyData.Style.Id,
                                 hspMedicineSalesBodyData.Variant.Id,
                                 hspMedicineSalesBodyData.MarginPercentage,
                                 hspMedicineSalesBodyData.SaleDiscPercentage,
                                 hspMedicineSalesBodyData.Rack.Id,
                                 hspMedicineSalesBodyData.StyleNo,
                                 hspMedicineSalesBodyData.UPLUG,
                                 0,
                                 0);
                        xElementMain.Add(xElement);

                    }
                }
            }
            return xElementMain;
        }

        /// <summary>
        /// Builds an ExchangeProducts root with the priced detail of each exchanged item whose
        /// quantity is positive. RNo counts only the rows that are written.
        /// </summary>
        public XElement GetExchangeXElementData()
        {
            XElement xElementMain = new XElement("ExchangeProducts");
            int rNo = 0;
            foreach (HSPMedicinesSalesExchangeBodyData hspMedicineSalesExchangeBodyData in this._exchangebodyDataSource)
            {
                if (hspMedicineSalesExchangeBodyData.Qty > 0)
                {
                    rNo = rNo + 1;
                    // Several attributes take differently named members. GrossMinusDisc carries
                    // BillDiscAfterNet. Both LineInfo and Barcode carry Barcode. SalesRate repeats
                    // Rate, SDiscRate repeats DiscRate, and VoucherNo carries the row's TransId.
                    // LocationId comes from the header, not the row.
                    XElement xElement = new XElement("ExchangeProductsData",
                                                    new XAttribute("MenuItemId", this._menuItemId),
                                                     new XAttribute("TransId", this._transId),
                                                            new XAttribute("RNo", rNo),
                                                            new XAttribute("ProductId", hspMedicineSalesExchangeBodyData.Product.Id),
                                                            new XAttribute("UnitId", hspMedicineSalesExchangeBodyData.Unit.Id),
                                                            new XAttribute("CF", hspMedicineSalesExchangeBodyData.CF),
                                                            new XAttribute("Qty", hspMedicineSalesExchangeBodyData.Qty),
                                                            new XAttribute("Rate", hspMedicineSalesExchangeBodyData.Rate),
                                                            new XAttribute("Gross", hspMedicineSalesExchangeBodyData.Gross),
                                                            new XAttribute("DiscRate", hspMedicineSalesExchangeBodyData.DiscRate),
                                                            new XAttribute("Disc", hspMedicineSalesExchangeBodyData.Disc),
                                                            new XAttribute("GrossMinusDisc", hspMedicineSalesExchangeBodyData.BillDiscAfterNet),
                                                            new XAttribute("AssVal", hspMedicineSalesExchangeBodyData.AssVal),
                                                            new XAttribute("CSTRate", hspMedicineSalesExchangeBodyData.CSTRate),
                                                            new XAttribute("CST", hspMedicineSalesExchangeBodyData.CST),
                                                            new XAttribute("VATRate", hspMedicineSalesExchangeBodyData.VATRate),
                                                            new XAttribute("VAT", hspMedicineSalesExchangeBodyData.VAT),
                                                            new XAttribute("Net", hspMedicineSalesExchangeBodyData.Net),
                                                            new XAttribute("ExecutiveId", hspMedicineSalesExchangeBodyData.Executive.Id),
                                                            new XAttribute("LineInfo", hspMedicineSalesExchangeBodyData.Barcode),
                                                            new XAttribute("Barcode", hspMedicineSalesExchangeBodyData.Barcode),
                                                            new XAttribute("SizeId", hspMedicineSalesExchangeBodyData.Size.Id),
                                                            new XAttribute("ColorId", hspMedicineSalesExchangeBodyData.Color.Id),
                                                            new XAttribute("BrandId", hspMedicineSalesExchangeBodyData.Brand.Id),
                                                            new XAttribute("CategoryId", hspMedicineSalesExchangeBodyData.Category.Id),
                                                            new XAttribute("SubCategoryId", hspMedicineSalesExchangeBodyData.SubCategory.Id),
                                                            new XAttribute("TypeId", hspMedicineSalesExchangeBodyData.Type.Id),
                                                            new XAttribute("SubTypeId", hspMedicineSalesExchangeBodyData.SubType.Id),
                                                            new XAttribute("StyleId", hspMedicineSalesExchangeBodyData.Style.Id),
                                                            new XAttribute("VariantId", hspMedicineSalesExchangeBodyData.Variant.Id),
                                                            new XAttribute("StyleNo", hspMedicineSalesExchangeBodyData.StyleNo),
                                                            new XAttribute("SalesRate", hspMedicineSalesExchangeBodyData.Rate),
                                                            new XAttribute("Margin", hspMedicineSalesExchangeBodyData.Margin),
                                                            new XAttribute("SDiscRate", hspMedicineSalesExchangeBodyData.DiscRate),
                                                            new XAttribute("LocationId", this._headerData.Location.Id),
                                                            new XAttribute("VoucherNo", hspMedicineSalesExchangeBodyData.TransId),
                                                            new XAttribute("ServiceTaxRate", hspMedicineSalesExchangeBodyData.STRate),
                                                            new XAttribute("ServiceTax", hspMedicineSalesExchangeBodyData.ST),
                                                            new XAttribute("CessRate", hspMedicineSalesExchangeBodyData.CessRate),
                                                            new XAttribute("Cess", hspMedicineSalesExchangeBodyData.Cess)

                                                            );
                    xElementMain.Add(xElement);
                }
            }
            return xElementMain;
        }

        /// <summary>
        /// Builds a CopyVNo root with one CopyVNoData child per entry in the copy-voucher list,
        /// numbering every entry with no filtering.
        /// </summary>
        public XElement GetCopyVNoDataXElement()
        {
            XElement xElementMain = new XElement("CopyVNo");
            int rNo = 0;
            foreach (MultipleCopyVNoBodyData multipleCopyVNoBodyData in this._copyVNoDataSource)
            {
                rNo = rNo + 1;
                // ChitName holds the copied voucher's CopyVoucher text and ChitNameId holds its
                // TransId. The remaining fields are fixed as zero or empty.
                XElement xElement = new XElement("CopyVNoData",
                                                new XAttribute("MenuItemId", this._menuItemId),
                                                new XAttribute("TransId", this._transId),
                                                new XAttribute("Date", multipleCopyVNoBodyData.VoucherDateAsString),
                                                new XAttribute("BranchId", 0),
                                                new XAttribute("ChitName", multipleCopyVNoBodyData.CopyVoucher),
                                                new XAttribute("ChitNo", 0),
                                                new XAttribute("Raised", 0),
                                                new XAttribute("RNo", rNo),
                                                new XAttribute("MemberName", string.Empty),
                                                new XAttribute("MemberRec", 0),
                                                new XAttribute("Remarks", string.Empty),
                                                new XAttribute("ProcessingFee", 0),
                                                new XAttribute("ChitNameId", multipleCopyVNoBodyData.TransId),
                                                new XAttribute("MstId", 0));
                xElementMain.Add(xElement);
            }
            return xElementMain;
        }

        /// <summary>
        /// Works like the row-wise sale barcode builder, but reads the rows from the supplied
        /// filterList instead of the body grid. filterList must not be null, since Count is read
        /// from it.
        /// </summary>
        public XElement GetProductsBarcodeSalesDataXElementRowWiseImportSave(List<AccountingSalesBodyData> filterList)
        {
            VoucherDataHelper vdh = new VoucherDataHelper();
            XElement xElementMain = new XElement("AccountingBarcodes");
            int sNo = 0, rNo = 0;
            foreach (AccountingSalesBodyData hspMedicineSalesBodyData in filterList)
            {
                // This test also holds for every row, because sNo is the row's zero-based index
                // when it is tested.
                if (sNo < filterList.Count)
                {
                    sNo = sNo + 1;
                    if (hspMedicineSalesBodyData.PendingTypeId != Convert.ToInt32(PendingType.ServiceWork))
                    {
                        MasterPropertiesHelper mph = new MasterPropertiesHelper();
                        MstBaseUnitData mstBaseUnitData = mph.GetMstBaseUnitDataByGivenId(hspMedicineSalesBodyData.Product.Id);
                        bool isValidate = bvh.ValidationForAllBarcodeTypes(mstBaseUnitData.IsSerialNoProduct);
                        if (isValidate)
                        {
                            rNo = rNo + 1;
                            // Unlike the grid version, the exchange rate is taken from each
                            // imported row rather than from the header. Branch, location and
                            // storage bin still come from the header.
                            XElement xElement = vdh.GetAccountingBarcodesXelementData(
                                 this._menuItemId,
                                 this._transId,
                                 rNo,
                                 sNo,
                                 this._headerData.Branch.Id,//branch
                                 this._headerData.Location.Id,//location
                                 this._headerData.StorageBin.Id,//storage bin
                                 hspMedicineSalesBodyData.LineInfo,
                                 hspMedicineSalesBodyData.Product.Id,//product 
                                 hspMedicineSalesBodyData.Color.Id,//color
                                 hspMedicineSalesBodyData.Size.Id,// size
                                 hspMedicineSalesBodyData.Brand.Id,//brand
                                 hspMedicineSalesBodyData.Category.Id,//cat
                                 hspMedicineSalesBodyData.SubCategory.Id,//subcat
                                 0,//open
                                 0,//out
                                 hspMedicineSalesBodyData.Qty + hspMedicineSalesBodyData.FreeQty,
                                 hspMedicineSalesBodyData.Rate,//rate
                                 hspMedicineSalesBodyData.ConsignmentNo,//cons no
                                 hspMedicineSalesBodyData.PartNo2,
                                 hspMedicineSalesBodyData.PRate,
                                 hspMedicineSalesBodyData.RatioWithVAT,
                                 hspMedicineSalesBodyData.RatioWithoutVAT,
                                 hspMedicineSalesBodyData.SalesRate,
                                 hspMedicineSalesBodyData.CurrencyId,
                                 hspMedicineSalesBodyData.ExchangeRate,
                                 hspMedicineSalesBodyData.ExpiryDateAsString,
                                 hspMedicineSalesBodyData.MRP,
                                 hspMedicineSalesBodyData.Type.Id,
                                 hspMedicineSalesBodyData.SubType.Id,
                                 hspMedicineSalesBodyData.Style.Id,
                                 hspMedicineSalesBodyData.Variant.Id,
                                 hspMedicineSalesBodyData.MarginPercentage,
                                 hspMedicineSalesBodyData.SaleDiscPercentage,
                                 hspMedicineSalesBodyData.Rack.Id,
                                 hspMedicineSalesBodyData.StyleNo,
                                 hspMedicineSalesBodyData.UPLUG,
                                 hspMedicineSalesBodyData.SchemeQty,
                                 hspMedicineSalesBodyData.BSchemeDiscRate);
                            xElementMain.Add(xElement);
                        }
                    }
                }
            }
            return xElementMain;
        }

        /// <summary>
        /// Builds an AccountingBarcodes root with one line per serial number recorded on each sold
        /// row, rather than one line per row. sNo identifies the body row and rNo numbers every
        /// serial line across the whole voucher.
        /// </summary>
        public XElement GetProductsBarcodeSalesDataXElementRowWiseForMultiBarcodes()
        {
            VoucherDataHelper vdh = new VoucherDataHelper();
            XElement xElementMain = new XElement("AccountingBarcodes");
            int sNo = 0, rNo = 0;

            foreach (HSPMedicinesSalesBodyData hspMedicineSalesBodyData in this._bodyDataSource)
            {
                if (sNo < this._bodyDataSource.Count)
                {
                    sNo = sNo + 1;
                    if (hspMedicineSalesBodyData.PendingTypeId != Convert.ToInt32(PendingType.ServiceWork))
                    {
                        MasterPropertiesHelper mph = new MasterPropertiesHelper();
                        MstBaseUnitData mstBaseUnitData = mph.GetMstBaseUnitDataByGivenId(hspMedicineSalesBodyData.Product.Id);
                        bool isValidate = bvh.ValidationForAllBarcodeTypes(mstBaseUnitData.IsSerialNoProduct);
                        if (isValidate)
                        {
                            // Rows with a null or empty RMADataSource produce no lines, even when
                            // the product passes the barcode check. They still use up an sNo.
                            if (hspMedicineSalesBodyData.RMADataSource != null && hspMedicineSalesBodyData.RMADataSource.Count > 0)
                            {
                                decimal qty = 0;
                                // The quantity is fixed once per body row and reused for each of
                                // its serials. If IsUnique equals 1, each serial counts as 1.
                                // Otherwise each serial line repeats the row's full Qty + FreeQty.
                                if (hspMedicineSalesBodyData.IsUnique.Equals(1))
                                {
                                    qty = 1;
                                }
                                else qty = hspMedicineSalesBodyData.Qty + hspMedicineSalesBodyData.FreeQty;
                                // A row with three serials and IsUnique 1 gives three lines that
                                // share the row's sNo, each with quantity 1 and the next rNo
                                // values, for example 1, 2 and 3.
                                foreach (RMAData rmaData in hspMedicineSalesBodyData.RMADataSource)
                                {
                                    rNo = rNo + 1;
                                    // The serial number fills the barcode position. The exchange
                                    // rate is taken from the body row rather than the header, and
                                    // all other values match the row-wise sale builder.
                                    XElement xElement = vdh.GetAccountingBarcodesXelementData(
                                         this._menuItemId,
                                         this._transId,
                                         rNo,
                                         sNo,
                                         this._headerData.Branch.Id,//branch
                                         this._headerData.Location.Id,//location
                                         this._headerData.StorageBin.Id,//storage bin
                                         rmaData.SerialNo,
                                         hspMedicineSalesBodyData.Product.Id,//product 
                                         hspMedicineSalesBodyData.Color.Id,//color
                                         hspMedicineSalesBodyData.Size.Id,// size
                                         hspMedicineSalesBodyData.Brand.Id,//brand
                                         hspMedicineSalesBodyData.Category.Id,//cat
                                         hspMedicineSalesBodyData.SubCategory.Id,//subcat
                                         0,//open
                                         0,//out
                                         qty,
                                         hspMedicineSalesBodyData.Rate,//rate
                                         hspMedicineSalesBodyData.ConsignmentNo,//cons no
                                         hspMedicineSalesBodyData.PartNo2,
                                         hspMedicineSalesBodyData.PRate,
                                         hspMedicineSalesBodyData.RatioWithVAT,
                                         hspMedicineSalesBodyData.RatioWithoutVAT,
                                         hspMedicineSalesBodyData.SalesRate,
                                         hspMedicineSalesBodyData.CurrencyId,
                                         hspMedicineSalesBodyData.ExchangeRate,
                                         hspMedicineSalesBodyData.ExpiryDateAsString,
                                         hspMedicineSalesBodyData.MRP,
                                         hspMedicineSalesBodyData.Type.Id,
                                         hspMedicineSalesBodyData.SubType.Id,
                                         hspMedicineSalesBodyData.Style.Id,
                                         hspMedicineSalesBodyData.Variant.Id,
                                         hspMedicineSalesBodyData.MarginPercentage,
                                         hspMedicineSalesBodyData.SaleDiscPercentage,
                                         hspMedicineSalesBodyData.Rack.Id,
                                         hspMedicineSalesBodyData.StyleNo,
                                         hspMedicineSalesBodyData.UPLUG,
                                         hspMedicineSalesBodyData.SchemeQty,
                                         hspMedicineSalesBodyData.BSchemeDiscRate);
                                    xElementMain.Add(xElement);
                                }
                            }
                        }
                    }
                }
            }
            return xElementMain;
        }

    }
}
