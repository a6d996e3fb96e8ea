/*
 * Builds the XML fragments that saving a multi-row medicine return writes out. These are product
 * rows, pending set-offs, ledger postings, stock ledger and stock valuation entries, body tax
 * accounts, barcode rows and multi-currency amounts. Each method takes the body rows, or the
 * summary source, and returns one root element holding one child per row or posting. Every child
 * is stamped with the shared _menuItemId and _transId, plus header values from _headerData. The
 * products method writes each row's RNo back onto the item, and the stock valuation method reads
 * item.RNo instead of counting, so valuation rows match product rows only when the products method
 * has numbered the same list first.
 */
using PrivoLia.TransactionsModel;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia.HospitalManagementModel
{
    public partial class HSPMedicinesReturnsViewModel
    {
        /// <summary>
        /// Emits one ProductsData element per body row, in list order, under a Products root; an
        /// empty list yields an empty Products element.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseSalesInvoiceMultiple(List<HSPMedicinesReturnsNewBodyData> filterList)
        {
            XElement xmlDoc3 = new XElement("Products");
            int RNo = 0;
            foreach (HSPMedicinesReturnsNewBodyData item in filterList)
            {
                // RNo is 1-based and is stored on the item as well as in the XML, so later methods
                // such as the stock valuation one can reuse it.
                RNo = RNo + 1;
                item.RNo = RNo;
                decimal gstEd = 0;
                decimal gstEdRate = 0;
                // For CGSTSGST and IGST rows the Cess figures travel in the EdCess attributes;
                // other tax types send the real EdCess figures. For example, an IGST row with
                // CessRate 1 and Cess 2.50 writes EdCessRate 1 and EdCess 2.50.
                if (item.taxTypeId.Equals(Convert.ToInt32(TaxType.CGSTSGST)) || item.taxTypeId.Equals(Convert.ToInt32(TaxType.IGST)))
                {
                    gstEdRate = item.CessRate;
                    gstEd = item.Cess;
                }
                else
                {
                    gstEdRate = item.EdCessRate;
                    gstEd = item.EdCess;
                }
                // Several slots are filled from differently named fields as they stand: AreaId,
                // BeatId and RouteId take the brand, category and subcategory ids, Narration2 and
                // Narration3 take PartNo2 and ConsignmentNo, and both FreeCF and FreeQty take
                // ConversionQty. Fixed zeros fill the unused duty, warehouse and cost-centre
                // slots. DueDate and Date3 use the machine's current date when the XML is built,
                // not the header date.
                XElement xmlDoc4 = new XElement("ProductsData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("RNo", RNo),
                        new XAttribute("PendingId", item.PendingId),
                        new XAttribute("ProductId", item.Product.Id),
                        new XAttribute("ContraAccountId", item.ContraAccount.Id),
                        new XAttribute("UnitId", item.Unit.Id),
                        new XAttribute("Qty", item.Qty),
                        new XAttribute("CF", item.CF),
                        new XAttribute("FreeUnitId", 0),
                        new XAttribute("FreeCF", item.ConversionQty),
                        new XAttribute("FreeQty", item.ConversionQty),
                        new XAttribute("MRP", item.MRP),
                        new XAttribute("MRPAmount", item.MRPAmount),
                        new XAttribute("Rate", item.Rate),
                        new XAttribute("Gross", item.Gross),
                        new XAttribute("DiscRate", item.DiscRate),
                        new XAttribute("Disc", item.Disc),
                        new XAttribute("AddlDiscRate", item.AddlDiscRate),
                        new XAttribute("AddlDisc", item.AddlDisc),
                        new XAttribute("GrossMinusDisc", item.GrossMinusDisc),
                        new XAttribute("AssVal", item.AssVal),
                        new XAttribute("ServiceTaxRate", item.STRate),
                        new XAttribute("ServiceTax", item.ST),
                        new XAttribute("BEDRate", 0.0000),
                        new XAttribute("BED", 0.0000),
                        new XAttribute("EdCessRate", gstEdRate),
                        new XAttribute("EdCess", gstEd),
                        new XAttribute("SHEdCessRate", item.SHEdCessRate),
                        new XAttribute("SHEdCess", item.SHEdCess),
                        new XAttribute("CSTRate", item.CSTRate),
                        new XAttribute("CST", item.CST),
                        new XAttribute("VATRate", item.VATRate),
                        new XAttribute("VAT", item.VAT),
                        new XAttribute("Net", item.Net),
                        new XAttribute("LocationId", _headerData.Location.Id),
                        new XAttribute("WarehouseId", 0),
                        new XAttribute("AgentId", _headerData.Agent.Id),
                        new XAttribute("TransporterId", _headerData.Transporter.Id),
                        new XAttribute("ExecutiveId", item.Executive.Id),
                        new XAttribute("DepartmentId", 0),
                        new XAttribute("DivisionId", _headerData.Division.Id),
                        new XAttribute("ProjectId", 0),
                        new XAttribute("ProfitCentreId", 0),
                        new XAttribute("CostCentreId", 0),
                        new XAttribute("BinId", _headerData.StorageBin.Id),
                        new XAttribute("AreaId", item.Brand.Id),
                        new XAttribute("BeatId", item.Category.Id),
                        new XAttribute("RouteId", item.SubCategory.Id),
                        new XAttribute("LineInfo", item.LineInfo),
                        new XAttribute("SizeId", item.Size.Id),
                        new XAttribute("ColorId", item.Color.Id),
                        new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute("Narration1", item.Narration1),
                        new XAttribute("Narration2", item.PartNo2),
                        new XAttribute("Narration3", item.ConsignmentNo),
                        new XAttribute("Narration4", item.Narration4),
                        new XAttribute("Narration5", item.Narration5),
                        new XAttribute("Date1", item.ExpiryDateAsString),
                        new XAttribute("Date2", item.DeliveryDateAsyyyyMMdd),
                        new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute("CustomsDutyRate", 0.0000),
                        new XAttribute("CustomsDuty", 0.0000),
                        new XAttribute("AddlDutyRate", 0.0000),
                        new XAttribute("AddlDuty", 0.0000),
                        new XAttribute("TypeId", 0),
                        new XAttribute("SubTypeId", 0),
                        new XAttribute("StyleId", 0),
                        new XAttribute("VariantId", 0),
                        new XAttribute("MarginRate", 0.0000),
                        new XAttribute("SDiscRate", 0.0000),
                        new XAttribute("RackId", item.Rack.Id),
                        new XAttribute("StyleNo", item.StyleNo),
                        new XAttribute("UPLUG", item.UPLUG)
                    );
                // Rows are appended in iteration order, so element order matches RNo order.
                xmlDoc3.Add(xmlDoc4);
            }
            return xmlDoc3;
        }

        /// <summary>
        /// Groups the summary rows by PendingId and writes one PendingSetoffData per distinct id,
        /// carrying the summed QtyInBase. For example, rows with PendingId 7, 7, 9 and QtyInBase 2,
        /// 3, 4 give two elements: id 7 with 5 and id 9 with 4. It reads
        /// _salesInvoiceMultipleSummaryBodyDataSource rather than a parameter; when that source is
        /// empty the result is an empty PendingSetoff element.
        /// </summary>
        public XElement GetPendingSetoffDataXElementForSaleInvoicesMultiple()
        {

            XElement xmlDoc = new XElement("PendingSetoff");

            List<string> comPenIdStrList;
            List<HSPMedicinesReturnsNewBodyData> comPendingList = new List<HSPMedicinesReturnsNewBodyData>();

            XElement xmlDoc3;
            if (_salesInvoiceMultipleSummaryBodyDataSource.Count > 0)
            {
                // Ids are compared by their string form, so grouping and the PendingId attribute
                // both use the ToString value.
                comPenIdStrList = _salesInvoiceMultipleSummaryBodyDataSource.Select(x => x.PendingId.ToString()).Distinct().ToList();
                if (comPenIdStrList != null && comPenIdStrList.Count > 0)
                {
                    foreach (string item in comPenIdStrList)
                    {
                        comPendingList = _salesInvoiceMultipleSummaryBodyDataSource.Where(x => x.PendingId.ToString().Equals(item)).ToList();
                        // RNo is fixed at 1 for every set-off element rather than counting groups.
                        xmlDoc3 = new XElement("PendingSetoffData",
                                   new XAttribute("PendingId", item),
                                   new XAttribute("MenuItemId", _menuItemId),
                                   new XAttribute("TransId", _transId),
                                   new XAttribute("RNo", 1),
                                   new XAttribute("PendingSetoffValue", comPendingList.Sum(x => x.QtyInBase))
                               );
                        xmlDoc.Add(xmlDoc3);
                    }
                }
            }
            return xmlDoc;

        }
        /// <summary>
        /// Writes ledger postings per row under a Ledger root through VoucherDataHelper: the
        /// assessable value and then each nonzero tax. A final round-off posting follows when the
        /// summed Net is not a whole number. Every posting of a row shares that row's RNo.
        /// </summary>
        public XElement GetLedgerDataXElementRowWiseForSalesInvoicesMultiple(List<HSPMedicinesReturnsNewBodyData> filterList)
        {
            int RNo = 0;
            XElement xmlSQLCommand8 = new XElement("Ledger");
            foreach (HSPMedicinesReturnsNewBodyData item in filterList)
            {
                RNo++;
                // Zero amounts produce no posting. The assessable value goes to the row's contra
                // account, with AssValInCC as its converted amount, instead of being multiplied
                // here by the exchange rate.
                if (item.AssVal != decimal.Zero)
                    new VoucherDataHelper().AddLedgerDataXElement(xmlSQLCommand8, _menuItemId, _transId, RNo, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, item.Party.Id, item.ContraAccount.Id, item.AssVal, decimal.Zero, item.LineInfo, 0, item.AssValInCC, decimal.Zero);

                // Each tax block uses the row's own tax account when its id is above zero and
                // otherwise posts to the contra account. The converted value is the tax times
                // _headerData.ExchangeRate.
                if (item.ST != decimal.Zero)
                {
                    long stAcId = 0;
                    if (item.STAccountId > 0)
                        stAcId = item.STAccountId;
                    else
                        stAcId = item.ContraAccount.Id;

                    decimal stValue = item.ST * _headerData.ExchangeRate;
                    // As in the other row postings, the amount goes in the argument position that
                    // the round-off call fills with crAmt, with zero in the next slot.
                    new VoucherDataHelper().AddLedgerDataXElement(xmlSQLCommand8, _menuItemId, _transId, RNo, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, item.Party.Id, stAcId, item.ST, decimal.Zero, item.LineInfo, 0, stValue, decimal.Zero);
                }


                if (item.Cess != decimal.Zero)
                {
                    long cessAcId = 0;
                    if (item.CessAccountId > 0)
                        cessAcId = item.CessAccountId;
                    else
                        cessAcId = item.ContraAccount.Id;

                    decimal cessValue = item.Cess * _headerData.ExchangeRate;
                    new VoucherDataHelper().AddLedgerDataXElement(xmlSQLCommand8, _menuItemId, _transId, RNo, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, item.Party.Id, cessAcId, item.Cess, decimal.Zero, item.LineInfo, 0, cessValue, decimal.Zero);
                }



                if (item.EdCess != decimal.Zero)
                {
                    long edcessAcId = 0;
                    if (item.EdCessAccountId > 0)
                        edcessAcId = item.EdCessAccountId;
                    else
                        edcessAcId = item.ContraAccount.Id;

                    decimal edcesValue = item.EdCess * _headerData.ExchangeRate;
                    new VoucherDataHelper().AddLedgerDataXElement(xmlSQLCommand8, _menuItemId, _transId, RNo, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, item.Party.Id, edcessAcId, item.EdCess, decimal.Zero, item.LineInfo, 0, edcesValue, decimal.Zero);
                }

                if (item.SHEdCess != decimal.Zero)
                {
                    long shEdcessAcId = 0;
                    if (item.SHEdCessAccountId > 0)
                        shEdcessAcId = item.SHEdCessAccountId;
                    else
                        shEdcessAcId = item.ContraAccount.Id;

                    decimal shEdCessValue = item.SHEdCess * _headerData.ExchangeRate;
                    new VoucherDataHelper().AddLedgerDataXElement(xmlSQLCommand8, _menuItemId, _transId, RNo, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, item.Party.Id, shEdcessAcId, item.SHEdCess, decimal.Zero, item.LineInfo, 0, shEdCessValue, decimal.Zero);
                }

                // A single posting covers VAT or CST. When VAT is nonzero, only VAT is posted and
                // any CST on the same row is not. CST is posted only when VAT is zero.
                if (item.VAT != decimal.Zero || item.CST != decimal.Zero)
                {
                    decimal vatOrCstAmt = 0;
                    decimal vatOrCstAmtInCC = 0;
                    long vatorCstAcId = 0;

                    if (item.VAT != decimal.Zero)
                    {
                        if (item.VATAccountId > 0)
                            vatorCstAcId = item.VATAccountId;
                        else
                            vatorCstAcId = item.ContraAccount.Id;
                        vatOrCstAmt = item.VAT;
                        vatOrCstAmtInCC = item.VAT * _headerData.ExchangeRate;
                    }
                    else
                    {
                        if (item.CSTAccountId > 0)
                            vatorCstAcId = item.CSTAccountId;
                        else
                            vatorCstAcId = item.ContraAccount.Id;
                        vatOrCstAmt = item.CST;
                        vatOrCstAmtInCC = item.CST * _headerData.ExchangeRate;
                    }
                    new VoucherDataHelper().AddLedgerDataXElement(xmlSQLCommand8, _menuItemId, _transId, RNo, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, item.Party.Id, vatorCstAcId, vatOrCstAmt, decimal.Zero, item.LineInfo, 0, vatOrCstAmtInCC, decimal.Zero);

                }


            }
            // The round-off is the whole-number rounding of the total Net minus the exact total.
            // For example, Nets of 100.40 and 50.25 sum to 150.65, round to 151 and give +0.35.
            // Totals of 150.40 give -0.40, and 150.50 rounds away from zero to 151.
            decimal currNetSum = Math.Round(filterList.Sum(x => x.Net), 0, System.MidpointRounding.AwayFromZero);
            decimal roundOff = currNetSum - filterList.Sum(x => x.Net);
            // For an empty list the sums are zero, so this block is skipped and filterList[0] is
            // never read.
            if (roundOff != decimal.Zero)
            {
                decimal drAmt = decimal.Zero;
                decimal crAmt = decimal.Zero;
                decimal drAmtInCC = decimal.Zero;
                decimal crAmtInCC = decimal.Zero;
                // A negative round-off becomes drAmt with its converted value in crAmtInCC. A
                // positive one becomes crAmt with its converted value in drAmtInCC. The posting
                // uses RNo 0, an empty line info, the first row's party and the header round-off
                // account.
                if (roundOff < decimal.Zero)
                {
                    drAmt = Math.Abs(roundOff);
                    crAmtInCC = Math.Abs(drAmt * _headerData.ExchangeRate);
                }
                else
                {
                    crAmt = roundOff;
                    drAmtInCC = Math.Abs(crAmt * _headerData.ExchangeRate);
                }
                new VoucherDataHelper().AddLedgerDataXElement(xmlSQLCommand8, _menuItemId, _transId, 0, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, filterList[0].Party.Id, _headerData.RoundoffAccount.Id, crAmt, drAmt, string.Empty, 0, drAmtInCC, crAmtInCC);
            }
            return xmlSQLCommand8;
        }
        /// <summary>
        /// Emits one stock ledger entry per row through VoucherDataHelper, using the header
        /// location and bin and the row's base quantity and assessable value.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForSalesInvoicesMultiple(List<HSPMedicinesReturnsNewBodyData> filterList)
        {
            XElement xmlSQLCommand = new XElement("StockLedger");
            int RNo = 0;
            foreach (HSPMedicinesReturnsNewBodyData item in filterList)
            {
                // RNo is incremented before the ProcessPending check. Skipped rows therefore still
                // use up a number, and the remaining entries keep the same RNo as their product
                // rows.
                RNo++;
                if (item.PendingTypeId != Convert.ToInt32(PendingType.ProcessPending))
                {
                    XElement xmlDoc3 = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, RNo, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id,
                               _headerData.Location.Id, item.Product.Id, decimal.Zero, decimal.Zero, item.QtyInBase, item.AssVal, item.Size.Id, item.Color.Id,
                               _headerData.StorageBin.Id, 0, string.Empty, 0);
                    xmlSQLCommand.Add(xmlDoc3);
                }
            }
            return xmlSQLCommand;
        }
        /// <summary>
        /// Emits one stock valuation entry per row that is not ProcessPending. The converted value
        /// is AssVal times the header exchange rate, passed along with the currency id and the rate
        /// itself.
        /// </summary>
        public XElement GetStockValuationDataXElementRowWiseForOutput(List<HSPMedicinesReturnsNewBodyData> filterList)
        {
            XElement xDoc1 = new XElement("StockValuation");
            foreach (HSPMedicinesReturnsNewBodyData item in filterList)
            {
                if (item.PendingTypeId != Convert.ToInt32(PendingType.ProcessPending))
                {
                    // This call uses item.RNo, as set by the products method, not a local counter,
                    // and takes the header date as DateAsString rather than the yyyyMMdd form used
                    // by the ledger methods.
                    XElement xmlDoc3 = new VoucherDataHelper().GetStockValuationDataXElement(_menuItemId, _transId, item.RNo, _headerData.DateAsString, _headerData.StorageBin.Id,
                        item.Product.Id, decimal.Zero, decimal.Zero, decimal.Zero, item.QtyInBase, item.AssVal, item.AssVal * _headerData.ExchangeRate, _headerData.Currency.Id, _headerData.ExchangeRate, 0);
                    xDoc1.Add(xmlDoc3);
                }
            }
            return xDoc1;
        }
        /// <summary>
        /// Emits one BodyTaxAccountsData per row, numbered from 1, listing the row's tax account
        /// ids.
        /// </summary>
        public XElement GetBodyTaxAccountsDataXElementForSalesInvoicesMultiple(List<HSPMedicinesReturnsNewBodyData> filterList)
        {
            XElement xmlDoc3 = new XElement("BodyTaxAccounts");
            int RNo = 0;
            foreach (HSPMedicinesReturnsNewBodyData item in filterList)
            {
                RNo = RNo + 1;
                long edCessAcId = 0;
                // This follows the same GST switch as the products method: CGSTSGST and IGST rows
                // report CessAccountId in the EdCessAccountId slot, so the account matches the
                // amount sent there.
                if (item.taxTypeId.Equals(Convert.ToInt32(TaxType.CGSTSGST)) || item.taxTypeId.Equals(Convert.ToInt32(TaxType.IGST)))
                    edCessAcId = item.CessAccountId;
                else
                    edCessAcId = item.EdCessAccountId;

                XElement xmlDoc4 = new XElement("BodyTaxAccountsData",
                                      new XAttribute("MenuItemId", _menuItemId),
                                      new XAttribute("TransId", _transId),
                                      new XAttribute("RNo", RNo),
                                      new XAttribute("VATAccountId", item.VATAccountId),
                                      new XAttribute("CSTAccountId", item.CSTAccountId),
                                      new XAttribute("STAccountId", item.STAccountId),
                                      new XAttribute("BEDAccountId", item.BEDAccountId),
                                      new XAttribute("EdCessAccountId", edCessAcId),
                                      new XAttribute("SHEdCessAccountId", item.SHEdCessAccountId)
                                      );
                xmlDoc3.Add(xmlDoc4);
            }
            return xmlDoc3;
        }
        /// <summary>
        /// Builds AccountingBarcodes from the RMA serial entries. Each row that passes the
        /// barcode-type check and has entries emits one element per serial. Rows without RMA
        /// entries emit nothing. RNo counts elements across all rows, while whileCount is the
        /// 1-based position of the source row.
        /// </summary>
        public XElement GetProductsBarcodeSalesDataXElementRowWiseForMultiBarcodesImportSave(List<HSPMedicinesReturnsNewBodyData> filterList)
        {
            VoucherDataHelper vDataHelper = new VoucherDataHelper();
            XElement xmlSQLCommand9 = new XElement("AccountingBarcodes");
            int whileCount = 0;
            int RNo = 0;

            foreach (HSPMedicinesReturnsNewBodyData item in filterList)
            {

                if (whileCount < filterList.Count)
                {
                    whileCount = whileCount + 1;
                    // The base-unit master data is fetched for every row, and its
                    // IsSerialNoProduct value decides whether the row takes part.
                    MstBaseUnitData baseUnitData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(item.Product.Id);
                    if (bvh.ValidationForAllBarcodeTypes(baseUnitData.IsSerialNoProduct))
                    {
                        if (item.RMADataSource != null && item.RMADataSource.Count > 0)
                        {
                            decimal barqty = 0;
                            // With IsUnique equal to 1 each serial element carries quantity 1;
                            // otherwise each carries the row's full Qty. For example, a row with
                            // Qty 5 and three serials writes three elements of 5 each, or three of
                            // 1 when IsUnique is 1.
                            if (item.IsUnique.Equals(1))
                                barqty = 1;
                            else
                                barqty = item.Qty;

                            foreach (RMAData rmaData in item.RMADataSource)
                            {
                                RNo = RNo + 1;
                                XElement xmlDoc3 = vDataHelper.GetAccountingBarcodesXelementData(_menuItemId, _transId, RNo,
                                        whileCount, _headerData.Branch.Id, _headerData.Location.Id,
                                        _headerData.StorageBin.Id, rmaData.SerialNo, item.Product.Id, item.Color.Id,
                                        item.Size.Id, item.Brand.Id, item.Category.Id, item.SubCategory.Id, decimal.Zero,
                                        barqty, decimal.Zero, item.Rate, item.ConsignmentNo, item.PartNo2, item.PRate, item.RatioWithVAT, item.RatioWithoutVAT, item.SalesRate, item.CurrencyId, item.ExchangeRate, item.ExpiryDateAsString, item.MRP, item.Type.Id, item.SubType.Id, item.Style.Id, item.Variant.Id, item.MarginPercentage, item.SaleDiscPercentage, item.Rack.Id, item.StyleNo, item.UPLUG,item.SchemeQty,item.BSchemeDiscRate);
                                xmlSQLCommand9.Add(xmlDoc3);
                            }

                        }
                    }
                }
            }
            return xmlSQLCommand9;
        }
        /// <summary>
        /// Import variant of the barcode builder: each qualifying row emits a single element, using
        /// LineInfo in the serial number position and the row's Qty. RNo counts only emitted
        /// elements, while whileCount keeps the row position.
        /// </summary>
        public XElement GetProductsBarcodeSalesDataXElementRowWiseImportSave(List<HSPMedicinesReturnsNewBodyData> filterList)
        {
            VoucherDataHelper vDataHelper = new VoucherDataHelper();
            XElement xmlSQLCommand9 = new XElement("AccountingBarcodes");
            int whileCount = 0;
            int RNo = 0;

            foreach (HSPMedicinesReturnsNewBodyData item in filterList)
            {
                if (whileCount < filterList.Count)
                {
                    whileCount = whileCount + 1;
                    MstBaseUnitData baseUnitData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(item.Product.Id);
                    if (bvh.ValidationForAllBarcodeTypes(baseUnitData.IsSerialNoProduct))
                    {

                        RNo = RNo + 1;
                        XElement xmlDoc3 = vDataHelper.GetAccountingBarcodesXelementData(_menuItemId, _transId, RNo,
                                whileCount, _headerData.Branch.Id, _headerData.Location.Id,
                                _headerData.StorageBin.Id, item.LineInfo, item.Product.Id, item.Color.Id,
                                item.Size.Id, item.Brand.Id, item.Category.Id, item.SubCategory.Id, decimal.Zero,
                                item.Qty, decimal.Zero, item.Rate, item.ConsignmentNo, item.PartNo2, item.PRate, item.RatioWithVAT, item.RatioWithoutVAT, item.SalesRate, item.CurrencyId, item.ExchangeRate, item.ExpiryDateAsString, item.MRP, item.Type.Id, item.SubType.Id, item.Style.Id, item.Variant.Id, item.MarginPercentage, item.SaleDiscPercentage, item.Rack.Id, item.StyleNo, item.UPLUG,item.SchemeQty,item.BSchemeDiscRate);
                        xmlSQLCommand9.Add(xmlDoc3);


                    }
                }
            }
            return xmlSQLCommand9;
        }
        /// <summary>
        /// Emits MultiCurrencyBodyData with the row's converted gross, discount, assessable, VAT
        /// and net amounts, numbered from 1.
        /// </summary>
        public XElement GetMultiCurrencyBodyDataXElementForSalesInvoicesMultiple(List<HSPMedicinesReturnsNewBodyData> filterList)
        {
            XElement xmlDoc3 = new XElement("MultiCurrencyBody");
            int RNo = 0;
            foreach (HSPMedicinesReturnsNewBodyData item in filterList)
            {
                RNo = RNo + 1;
                // The row limit compares RNo with _bodyDataSource.Count, not with filterList. With
                // 4 entries in _bodyDataSource, only rows numbered 1 to 3 are written, however
                // long filterList is.
                if (RNo < _bodyDataSource.Count)
                {
                    XElement xmlDoc4 = new XElement("MultiCurrencyBodyData",
                                           new XAttribute("MenuItemId", _menuItemId),
                                           new XAttribute("TransId", _transId),
                                           new XAttribute("RNo", RNo),
                                           new XAttribute("GrossMinusDiscInCC", item.GMDInCC),
                                           new XAttribute("AssValInCC", item.AssValInCC),
                                           new XAttribute("GrossInCC", item.GrossInCC),
                                           new XAttribute("DiscInCC", item.DiscInCC),
                                           new XAttribute("VATInCC", item.VATInCC),
                                           new XAttribute("NetInCC", item.NetInCC)
                                           );
                    xmlDoc3.Add(xmlDoc4);
                }

            }
            return xmlDoc3;
        }
    }
}
