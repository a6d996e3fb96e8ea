/*
 * Turns the invoice held by this view model into LINQ to XML fragments for a retail sales save,
 * one root element per kind of record: barcode sale rows, POS product rows, stock ledger attribute
 * rows, pending balance and set-off entries, and ledger postings. Every method reads the shared
 * fields _bodyDataSource, _headerData, _summaryData, _menuItemId and _transId and returns a new
 * root element. That root has no children when nothing qualifies. The row-wise product methods
 * also renumber each body row by writing item.RNo, and the pending balance method advances
 * _pendingId, so calling them changes view-model state as well as producing XML.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Xml.Linq;
using TalleTor;
using TalleTor.DataModel;
using TalleTor.Helpers;
using TalleTor.LandevelEnums;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Drawing.Printing;
using System.Windows.Threading;

namespace PrivoLia
{
    public partial class RetailSalesInvoicesViewModel
    {
        /// <summary>
        /// Builds one ProductsBarcodeSalesData child per body row, with no quantity filter, so rows
        /// with zero quantity appear too. Rows are numbered from 1 in list order. The same number
        /// is written into item.RNo and then read back for RefRowNo, so RNo and RefRowNo match
        /// within a row. Product, Size, Color and the brand, category, type, style and variant
        /// lookups must all be non-null on every row, because their members are read without a
        /// check.
        /// </summary>
        public XElement GetProductBarcodeSalesDataXElement()
        {
            XElement productsDataXElement = new XElement("ProductsBarcodeSales");

            int serialNo = 0;
            int saleRowNumber = 0;
            foreach (RetailSalesInvoicesBodyData item in _bodyDataSource)
            {
                if (serialNo < _bodyDataSource.Count)
                {
                    serialNo++;
                    saleRowNumber++;
                    // Writing the number back renumbers the body rows as a side effect, and any
                    // later code that reads item.RNo sees these values.
                    item.RNo = saleRowNumber;                    

                    // BatchId is fixed at 0 and PartNo2 is always an empty string in this element.
                    XElement xel = new XElement("ProductsBarcodeSalesData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("RNo", serialNo),
                        new XAttribute("Barcode", item.Barcode),
                        new XAttribute("ProductId", item.Product.BaseData.Id),
                        new XAttribute("BatchId", 0),
                        new XAttribute("SizeId", item.Size.Id),
                        new XAttribute("ColorId", item.Color.Id),
                        new XAttribute("BrandId", item.ProductBrand.Id),
                        new XAttribute("CategoryId", item.ProductCategory.Id),
                        new XAttribute("SubCategoryId", item.ProductSubCategory.Id),
                        new XAttribute("TypeId", item.ProductType.Id),
                        new XAttribute("SubTypeId", item.ProductSubType.Id),
                        new XAttribute("StyleId", item.ProductStyle.Id),
                        new XAttribute("VariantId", item.ProductVariant.Id),
                        new XAttribute("StyleNo", item.StyleNo),
                        new XAttribute("Qty", item.Qty),
                        new XAttribute("Rate", item.Rate),
                        new XAttribute("RefRowNo", item.RNo),
                        new XAttribute("PartNo2", string.Empty),
                        new XAttribute("MRP", item.MRP)
                        );

                    productsDataXElement.Add(xel);
                }
            }

            return productsDataXElement;
        }

        /// <summary>
        /// Builds POSProductsData children for a POS return, one per body row whose Qty is above
        /// zero. The row counter advances for every row, including skipped ones, so RNo keeps each
        /// row's list position: rows with Qty 2, 0 and 1 produce children with RNo 1 and 3.
        /// Attributes for features not used here are fixed zeros or empty strings, and the
        /// conversion factor CF is fixed at 1.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseForPOSReturns()
        {
            XElement productsDataXElement = new XElement("POSProducts");
            int serialNo = 0, saleRowNumber = 0;

            foreach (var item in _bodyDataSource)
            {
                if (serialNo < _bodyDataSource.Count)
                {
                    serialNo++;
                    saleRowNumber++;
                    // Every row is renumbered here, whether or not it is emitted below.
                    item.RNo = saleRowNumber;

                    
                    // Rows with zero or negative quantity keep their number but produce no
                    // element.
                    if (item.Qty > 0)
                    {
                        // DueDate and Date1 to Date3 take the current local date as yyyy-MM-dd
                        // rather than a header date. AddlDuty carries item.BillDiscAfterNet, and
                        // LineInfo repeats the barcode. Location and storage bin come from the
                        // header, so every child shares them.
                        XElement xel = new XElement("POSProductsData",
                                            new XAttribute("MenuItemId", _menuItemId),
                                            new XAttribute("TransId", _transId),
                                            new XAttribute("RNo", serialNo),
                                            new XAttribute("PendingId", 0),
                                            new XAttribute("ProductId", item.Product.BaseData.Id),
                                            new XAttribute("ContraAccountId", item.SalesAccount.BaseData.Id),
                                            new XAttribute("UnitId", item.Product.BaseUnit.Id),
                                            new XAttribute("CF", 1),
                                            new XAttribute("Qty", item.Qty),
                                            new XAttribute("FreeUnitId", 0),
                                            new XAttribute("FreeCF", 0),
                                            new XAttribute("FreeQty", 0),

                                            new XAttribute("MRP", item.MRP),
                                            new XAttribute("MRPAmount", item.MRPAmount),

                                            new XAttribute("Rate", item.Rate),
                                            new XAttribute("Gross", item.Gross),

                                            new XAttribute("DiscRate", item.DiscRate),
                                            new XAttribute("Disc", item.Disc),

                                            new XAttribute("AddlDiscRate", 0),
                                            new XAttribute("AddlDisc", 0),

                                            new XAttribute("GrossMinusDisc", item.GMD),

                                            new XAttribute("AssVal", item.AssVal),

                                            new XAttribute("ServiceTaxRate", item.STRate),
                                            new XAttribute("ServiceTax", item.ST),

                                            new XAttribute("BEDRate", 0),
                                            new XAttribute("BED", 0),

                                            new XAttribute("EdCessRate", 0),
                                            new XAttribute("EdCess", 0),

                                            new XAttribute("SHEdCessRate", 0),
                                            new XAttribute("SHEdCess", 0),

                                            new XAttribute("CSTRate", item.CSTRate),
                                            new XAttribute("CST", item.CST),

                                            new XAttribute("VATRate", item.VATRate),
                                            new XAttribute("VAT", item.VAT),

                                            new XAttribute("Net", item.Net),

                                            new XAttribute("LocationId", _headerData.Location.Id),
                                            new XAttribute("WarehouseId", 0),

                                            new XAttribute("AgentId", 0),
                                            new XAttribute("TransporterId", 0),
                                            new XAttribute("ExecutiveId", item.Executive.Id),
                                            new XAttribute("DepartmentId", 0),
                                            new XAttribute("DivisionId", 0),
                                            new XAttribute("ProjectId", 0),
                                            new XAttribute("ProfitCentreId", 0),
                                            new XAttribute("CostCentreId", 0),
                                            new XAttribute("BinId", _headerData.StorageBin.Id),

                                            new XAttribute("AreaId", 0),
                                            new XAttribute("BeatId", 0),
                                            new XAttribute("RouteId", 0),

                                            new XAttribute("LineInfo", item.Barcode),

                                            new XAttribute("Barcode", item.Barcode),
                                            new XAttribute("BatchId", 0),
                                            new XAttribute("SizeId", item.Size.Id),
                                            new XAttribute("ColorId", item.Color.Id),

                                            new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),

                                            new XAttribute("Narration1", string.Empty),
                                            new XAttribute("Narration2", string.Empty),
                                            new XAttribute("Narration3", string.Empty),
                                            new XAttribute("Narration4", string.Empty),
                                            new XAttribute("Narration5", string.Empty),
                                            new XAttribute("Date1", DateTime.Now.ToString("yyyy-MM-dd")),
                                            new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                                            new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),

                                            new XAttribute("CustomsDutyRate", decimal.Zero),
                                            new XAttribute("CustomsDuty", decimal.Zero),
                                            new XAttribute("AddlDutyRate", decimal.Zero),
                                            new XAttribute("AddlDuty", item.BillDiscAfterNet),

                                            new XAttribute("TypeId", 0),
                                            new XAttribute("SubTypeId", 0),
                                            new XAttribute("StyleId", 0),
                                            new XAttribute("VariantId", 0),

                                            new XAttribute("MarginRate", decimal.Zero),

                                            new XAttribute("SDiscRate", decimal.Zero),

                                            new XAttribute("RackId", 0),

                                            new XAttribute("StyleNo", String.Empty),
                                            new XAttribute("UPLUG", 0)
                                           );

                        productsDataXElement.Add(xel);
                    }
                       
                }
            }

            return productsDataXElement;
        }

        /// <summary>
        /// Builds StockLedgerAttributesData children for rows with Qty above zero, numbered by list
        /// position so that skipped rows leave gaps, as the POS product rows do. Besides the
        /// product classification ids, each child carries DiscRate and AddlCommissionRate. When
        /// that option is on, it also carries a barcode image path in PartNo2, relative to the
        /// application folder.
        /// </summary>
        public XElement GetStockLedgerAttributesDataXElementRowWise()
        {
            XElement stockLedgerAttributesDataXElementRowWise = new XElement("StockLedgerAttributes");

            int sno = 0;
            foreach (var item in _bodyDataSource)
            {
                // sno advances before the quantity test, so RNo and RefRowNo both hold the row's
                // list position.
                sno++;
                item.RNo = sno;
                if (item.Qty > 0)
                {
                    #region---PartNo2 Image---
                    string relativeBarcodeImage = String.Empty;
                    XElement xel;
                    // PartNo2 stays empty unless the logged-in user's EnableBarcodeImage option is
                    // set and the row has an image path.
                    if (TalleTor.Constants.LoginUserOptions.EnableBarcodeImage)
                    {
                        if (!string.IsNullOrEmpty(item.BarcodeImage))
                        {

                            string baseDirectory = AppDomain.CurrentDomain.BaseDirectory;

                            // Drops as many leading characters as the base directory has, without
                            // comparing them to it, so the stored path must begin with the base
                            // directory for the result to be relative. For a base directory of 20
                            // characters, the first 20 characters are cut. A path shorter than the
                            // base directory makes Remove throw ArgumentOutOfRangeException.
                            relativeBarcodeImage = item.BarcodeImage.Remove(0, baseDirectory.Length);
                        }
                    }
                    #endregion---PartNo2 Image---

                    xel = new XElement("StockLedgerAttributesData",
                                        new XAttribute("MenuItemId", _menuItemId),
                                        new XAttribute("TransId", _transId),
                                        new XAttribute("RNo", sno),
                                        new XAttribute("ProductId", item.Product.BaseData.Id),
                                        new XAttribute("BatchId", 0),
                                        new XAttribute("BrandId", item.ProductBrand.Id),
                                        new XAttribute("CategoryId", item.ProductCategory.Id),
                                        new XAttribute("SubCategoryId", item.ProductSubCategory.Id),
                                        new XAttribute("TypeId", item.ProductType.Id),
                                        new XAttribute("SubTypeId", item.ProductSubType.Id),
                                        new XAttribute("StyleId", item.ProductStyle.Id),
                                        new XAttribute("SizeId", item.Size.Id),
                                        new XAttribute("StyleNo", item.StyleNo),
                                        new XAttribute("Barcode", item.Barcode),
                                        new XAttribute("ColorId", item.Color.Id),
                                        new XAttribute("Qty", item.Qty),
                                        new XAttribute("Rate", item.Rate),
                                        new XAttribute("DiscRate", item.DiscRate),
                                        new XAttribute("RefRowNo", item.RNo),
                                        new XAttribute("LocationId", _headerData.Location.Id),
                                        new XAttribute("VariantId", item.ProductVariant.Id),
                                        new XAttribute("AddlCommissionRate", item.AddlCommissionRate),

                                        new XAttribute("PartNo2", relativeBarcodeImage),
                                        new XAttribute("MRP", item.MRP)
                                       );

                    stockLedgerAttributesDataXElementRowWise.Add(xel);
                }
            }

            return stockLedgerAttributesDataXElementRowWise;
        }

        /// <summary>
        /// Returns an empty Pending element unless CreditBill is 1. In that case it adds one
        /// PendingData child that records the whole BillValue against the header party and branch.
        /// </summary>
        public XElement GetPendingBalanceDataXElement()
        {
            XElement pendingDataXElement = new XElement("Pending");
            if (_summaryData.CreditBill == 1)
            {
                // _pendingId is a field, so each call on a credit bill increments it again;
                // calling this twice for one save produces two ids one apart.
                _pendingId++;
                XElement xelPendingData = new XElement("PendingData",
                                            new XAttribute("MenuItemId", _menuItemId),
                                            new XAttribute("TransId", _transId),
                                            new XAttribute("PendingId", _pendingId),
                                            new XAttribute("RNo", 1),
                                            new XAttribute("PendingTypeId", Convert.ToInt32(PendingType.InvoiceAgainstRetailIndividual)),
                                            new XAttribute("PendingBranchId", _headerData.Branch.BaseData.Id),
                                            new XAttribute("PendingBaseId", _headerData.Party.BaseData.Id),
                                            new XAttribute("PendingItemId", 0),
                                            new XAttribute("PendingValue", _summaryData.BillValue),
                                            new XAttribute("PendingToBranchId", 0)
                                            );
                pendingDataXElement.Add(xelPendingData);
            }

            return pendingDataXElement;
        }

        /// <summary>
        /// Unlike the other roots, PendingSetoff carries MenuItemId and TransId on itself, so it is
        /// never attribute-free even when it has no children.
        /// </summary>
        public XElement GetPendingSetoffDataXElement()
        {
            XElement pendingSetoffDataXElement = new XElement("PendingSetoff",
                                                            new XAttribute("MenuItemId", _menuItemId),
                                                            new XAttribute("TransId", _transId)
                                                            );
            // A set-off child is added only when _summaryData.PendingId is above zero. It applies
            // CreditVoucherAmount against that pending id as row 1.
            if (_summaryData.PendingId > 0)
            {
                XElement xelPendingSetoffData = new XElement("PendingSetoffData",
                                                     new XAttribute("PendingId", _summaryData.PendingId),
                                                     new XAttribute("MenuItemId", _menuItemId),
                                                     new XAttribute("TransId", _transId),
                                                     new XAttribute("RNo", 1),
                                                     new XAttribute("PendingSetoffValue", _summaryData.CreditVoucherAmount)
                                                    );
                pendingSetoffDataXElement.Add(xelPendingSetoffData);
            }

            return pendingSetoffDataXElement;
        }

        #region---Retail---
        /// <summary>
        /// Assembles the invoice's ledger postings by calling
        /// VoucherDataHelper.AddLedgerDataXElement with the shared Ledger element once per posting.
        /// Body rows come first, each with its value and taxes. Then come bill-level lines with row
        /// number 0, then charge and deduction lines, then reversing lines for exchange rows.
        /// Sales, taxes, refunds, charges and positive round-off use the first amount pair. Bill
        /// discount, cash, card, RedimValue, deductions, negative round-off and exchanges use the
        /// second. Each pair is passed twice, in both amount positions.
        /// </summary>
        public XElement GetLedgerDataXElementRowWise()
        {
            XElement ledgerDataXElement = new XElement("Ledger");
            int serialNo = 0;

            foreach (var item in _bodyDataSource)
            {
                if (serialNo < _bodyDataSource.Count)
                {
                    serialNo++;

                    // A new helper is created per row, but every call is handed the same
                    // ledgerDataXElement, so all postings collect under one root.
                    var ledger = new VoucherDataHelper();
                    ledger.AddLedgerDataXElement(ledgerDataXElement, _menuItemId, _transId, serialNo, _headerData.DateAsString, _headerData.Branch.BaseData.Id,
                                    _headerData.Party.BaseData.Id, _headerData.SalesAccount.BaseData.Id, item.AssVal, decimal.Zero,
                                    string.Empty, 0, item.AssVal, decimal.Zero);


                    // Service tax gets its own line, posted to STAccountId when that is above zero
                    // and otherwise to the header sales account.
                    if (item.ST != decimal.Zero)
                    {
                        long accId = 0;
                        if (item.STAccountId > 0)
                        {
                            accId = item.STAccountId;
                        }
                        else
                        {
                            accId = _headerData.SalesAccount.BaseData.Id;
                        }
                        ledger.AddLedgerDataXElement(ledgerDataXElement, _menuItemId, _transId, serialNo, _headerData.DateAsString, _headerData.Branch.BaseData.Id,
                                      _headerData.Party.BaseData.Id, accId, item.ST, decimal.Zero,
                                      string.Empty, 0, item.ST, decimal.Zero);
                    }

                    // VAT and CST share one posting and VAT takes precedence: with VAT 5 and CST
                    // 2, a single line of 5 goes to the VAT account and the CST is not posted. CST
                    // is used only when VAT is zero. A tax account id of zero or less falls back
                    // to the header sales account.
                    if (item.VAT != decimal.Zero || item.CST != decimal.Zero)
                    {
                        decimal tax = default(decimal);
                        long acc = 0;
                        if (item.VAT != decimal.Zero)
                        {
                            if (item.VATAccountId > 0)
                            {
                                acc = item.VATAccountId;
                            }
                            else
                            {
                                acc = _headerData.SalesAccount.BaseData.Id;
                            }

                            tax = item.VAT;
                        }
                        else
                        {
                            if (item.CSTAccountId > 0)
                            {
                                acc = item.CSTAccountId;
                            }
                            else
                            {
                                acc = _headerData.SalesAccount.BaseData.Id;
                            }

                            tax = item.CST;
                        }

                        ledger.AddLedgerDataXElement(ledgerDataXElement, _menuItemId, _transId, serialNo, _headerData.DateAsString, _headerData.Branch.BaseData.Id,
                                      _headerData.Party.BaseData.Id, acc, tax, decimal.Zero,
                                      string.Empty, 0, tax, decimal.Zero);
                    }
                }
            }
            // Bill discount is posted in the second pair against the sales account with row number
            // 0. It takes its date from DateAsyyyyMMdd, as do the charge VAT and CST lines, while
            // the other postings use DateAsString.
            if (_summaryData.BillDisc != decimal.Zero)
            {
                VoucherDataHelper ledger = new VoucherDataHelper();
                ledger.AddLedgerDataXElement(ledgerDataXElement, _menuItemId, _transId, 0, _headerData.DateAsyyyyMMdd, _headerData.Branch.BaseData.Id,
                               _headerData.Party.BaseData.Id, _headerData.SalesAccount.BaseData.Id, decimal.Zero, _summaryData.BillDisc,
                               string.Empty, 0, decimal.Zero, _summaryData.BillDisc);
            }

            if (_summaryData.Cash > decimal.Zero)
            {
                // No cash line is posted when the party's type is Employee, StaffSales or
                // Corporate. The same three types also suppress the card line below.
                if (_headerData.Party.BaseData.TypeId != Convert.ToInt32(MstTypeId.Employee) &&
                                _headerData.Party.BaseData.TypeId != Convert.ToInt32(MstTypeId.StaffSales) &&
                                    _headerData.Party.BaseData.TypeId != Convert.ToInt32(MstTypeId.Corporate))
                {
                    VoucherDataHelper ledger = new VoucherDataHelper();
                    ledger.AddLedgerDataXElement(ledgerDataXElement, _menuItemId, _transId, 0, _headerData.DateAsString, _headerData.Branch.BaseData.Id,
                                   _headerData.Party.BaseData.Id, _headerData.CashAccount.Id, decimal.Zero, _summaryData.Cash,
                                   string.Empty, 0, decimal.Zero, _summaryData.Cash);
                }
            }

            if (_summaryData.Card > decimal.Zero)
            {
                if (_headerData.Party.BaseData.TypeId != Convert.ToInt32(MstTypeId.Employee) &&
                                _headerData.Party.BaseData.TypeId != Convert.ToInt32(MstTypeId.StaffSales) &&
                                    _headerData.Party.BaseData.TypeId != Convert.ToInt32(MstTypeId.Corporate))
                {
                    VoucherDataHelper ledger = new VoucherDataHelper();
                    ledger.AddLedgerDataXElement(ledgerDataXElement, _menuItemId, _transId, 0, _headerData.DateAsString, _headerData.Branch.BaseData.Id,
                                   _headerData.Party.BaseData.Id, _headerData.CardAccount.Id, decimal.Zero, _summaryData.Card,
                                   string.Empty, 0, decimal.Zero, _summaryData.Card);
                }
            }

            // A refund goes to the cash account in the first pair, the opposite side from cash
            // received. Unlike cash and card, it is posted for every party type.
            if (_summaryData.Refund > decimal.Zero)
            {
                VoucherDataHelper ledger = new VoucherDataHelper();
                ledger.AddLedgerDataXElement(ledgerDataXElement, _menuItemId, _transId, 0, _headerData.DateAsString, _headerData.Branch.BaseData.Id,
                               _headerData.Party.BaseData.Id, _headerData.CashAccount.Id, _summaryData.Refund, decimal.Zero,
                               string.Empty, 0, _summaryData.Refund, decimal.Zero);
            }

            // RedimValue is posted in the second pair to the header's LoyalityAccount, for every
            // party type.
            if (_summaryData.RedimValue > decimal.Zero)
            {
                VoucherDataHelper ledger = new VoucherDataHelper();
                ledger.AddLedgerDataXElement(ledgerDataXElement, _menuItemId, _transId, 0, _headerData.DateAsString, _headerData.Branch.BaseData.Id,
                               _headerData.Party.BaseData.Id, _headerData.LoyalityAccount.Id, decimal.Zero, _summaryData.RedimValue,
                               string.Empty, 0, decimal.Zero, _summaryData.RedimValue);
            }

            // The sign of Roundoff picks the side. A Roundoff of -0.40 puts 0.40 in debitRoundoff,
            // which is passed in the second pair, while 0.30 goes to creditRoundoff in the first
            // pair. A Roundoff of zero posts nothing.
            if (_summaryData.Roundoff != decimal.Zero)
            {
                decimal debitRoundoff = default(decimal);
                decimal creditRoundoff = default(decimal);
                
                if (_summaryData.Roundoff < decimal.Zero)
                {
                    debitRoundoff = Math.Abs(_summaryData.Roundoff);
                }
                else
                {
                    creditRoundoff = _summaryData.Roundoff;
                }

                VoucherDataHelper ledger = new VoucherDataHelper();


                ledger.AddLedgerDataXElement(ledgerDataXElement, _menuItemId, _transId, 0, _headerData.DateAsString, _headerData.Branch.BaseData.Id,
                               _headerData.Party.BaseData.Id, _headerData.RoundoffAccount.BaseData.Id, creditRoundoff,
                               debitRoundoff, string.Empty, 0, creditRoundoff, debitRoundoff);
            }

            // The charges list is read only when the summary shows a non-zero Charges or
            // Deductions total.
            if (_summaryData.Charges != decimal.Zero || _summaryData.Deductions != decimal.Zero)
            {
                int serialNoCharge = 0;
                foreach (var item in _chargesDeductionDataSource)
                {
                    // The counter is incremented before the comparison, so only rows 1 to Count-1
                    // pass: with three charge rows, rows 1 and 2 are posted and the third is not.
                    serialNoCharge++;

                    if (serialNoCharge < _chargesDeductionDataSource.Count)
                    {
                        // Unlike body rows, a charge row's VAT and CST are posted independently of
                        // each other. Each falls back to the charge's own account and passes
                        // LineInfo with a flag of 1, where body-row postings pass an empty string
                        // and 0.
                        if (item.VAT != decimal.Zero)
                        {
                            long acc = 0;
                            if (item.VATAccountId > 0)
                            {
                                acc = item.VATAccountId;
                            }
                            else
                            {
                                acc = item.Account.Id;
                            }

                            VoucherDataHelper ledger = new VoucherDataHelper();
                            ledger.AddLedgerDataXElement(ledgerDataXElement, _menuItemId, _transId, serialNoCharge, _headerData.DateAsyyyyMMdd, _headerData.Branch.BaseData.Id,
                                           _headerData.Party.BaseData.Id, acc, item.VAT, decimal.Zero,
                                           item.LineInfo, 1, item.VAT, decimal.Zero);
                        }

                        if (item.CST != decimal.Zero)
                        {
                            long acc = 0;
                            if (item.CSTAccountId > 0)
                            {
                                acc = item.CSTAccountId;
                            }
                            else
                            {
                                acc = item.Account.Id;
                            }

                            VoucherDataHelper ledger = new VoucherDataHelper();
                            ledger.AddLedgerDataXElement(ledgerDataXElement, _menuItemId, _transId, serialNoCharge, _headerData.DateAsyyyyMMdd, _headerData.Branch.BaseData.Id,
                                           _headerData.Party.BaseData.Id, acc, item.CST, decimal.Zero,
                                           item.LineInfo, 1, item.CST, decimal.Zero);
                        }

                        // The charge itself is posted after its taxes, with Charges in the first
                        // pair and Deductions in the second, both against the charge's account.
                        VoucherDataHelper ledgerchargemain = new VoucherDataHelper();
                        ledgerchargemain.AddLedgerDataXElement(ledgerDataXElement, _menuItemId, _transId, serialNoCharge, _headerData.DateAsString, _headerData.Branch.BaseData.Id,
                                       _headerData.Party.BaseData.Id, item.Account.Id, item.Charges, item.Deductions,
                                       string.Empty, 1, item.Charges, item.Deductions);
                    }
                }
            }

            // Exchange rows are numbered again from 1, so their row numbers repeat those used by
            // the body rows.
            int RNo = 0;
            foreach (var item in _exchangebodyDataSource)
            {
                if (RNo < _exchangebodyDataSource.Count)
                {
                    RNo++;

                    VoucherDataHelper ledger = new VoucherDataHelper();
                    // Mirrors the body-row sales posting, but places the exchange item's AssVal in
                    // the second pair against the sales account.
                    ledger.AddLedgerDataXElement(ledgerDataXElement, _menuItemId, _transId, RNo, _headerData.DateAsString, _headerData.Branch.BaseData.Id,
                                    _headerData.Party.BaseData.Id, _headerData.SalesAccount.BaseData.Id, decimal.Zero, item.AssVal,
                                    string.Empty, 0, decimal.Zero, item.AssVal);
                    // Tax follows the same VAT-before-CST choice as body rows but is also placed
                    // in the second pair. Exchange rows post no service tax line.
                    if (item.VAT != decimal.Zero || item.CST != decimal.Zero)
                    {
                        decimal tax = default(decimal);
                        long acc = 0;
                        if (item.VAT != decimal.Zero)
                        {
                            if (item.VATAccountId > 0)
                            {
                                acc = item.VATAccountId;
                            }
                            else
                            {
                                acc = _headerData.SalesAccount.BaseData.Id;
                            }

                            tax = item.VAT;
                        }
                        else
                        {
                            if (item.CSTAccountId > 0)
                            {
                                acc = item.CSTAccountId;
                            }
                            else
                            {
                                acc = _headerData.SalesAccount.BaseData.Id;
                            }

                            tax = item.CST;
                        }

                        ledger.AddLedgerDataXElement(ledgerDataXElement, _menuItemId, _transId, RNo, _headerData.DateAsString, _headerData.Branch.BaseData.Id,
                                      _headerData.Party.BaseData.Id, acc, decimal.Zero, tax,
                                      string.Empty, 0, decimal.Zero, tax);
                    }
                }
            }

            // Every posting comes back under one Ledger root. An invoice with no body, charge or
            // exchange rows and zero totals yields an empty element.
            return ledgerDataXElement;
        }
        #endregion---Retail---
    }
}
