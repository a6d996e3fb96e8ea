/*
 * Turns the POS voucher's in-memory state into XML fragments. The state is the body rows, exchange
 * rows, credit vouchers, bill adjustments, header and summary, and the fragments are product
 * lines, barcode lines (sale, scheme, exchange and import), pending balances and pending set-offs.
 * Each method builds a fresh parent XElement, walks one or two collections, filters rows and
 * numbers the kept rows with local counters, then returns the tree, which is empty when nothing
 * qualifies. The barcode methods hand each row's values by position to
 * VoucherDataHelper.GetAccountingBarcodesXelementData, so argument order decides the columns.
 * Shared state matters: the returns product builder rewrites row.RNo, which later barcode builders
 * read, and both pending-balance builders advance _pendingId.
 */
using System;
using System.Collections.ObjectModel;
using System.Xml.Linq;
using System.Collections.Generic;
using TalleTor.DataModel;
using TalleTor.Helpers;
using TalleTor.LandevelEnums;
using PrivoLia.TransactionsModel;

namespace PrivoLia
{
    public partial class AccountingPOSViewModel
    {
        /// <summary>
        /// Credit vouchers read only by GetPendingSetoffDataXElement, which treats null or empty as
        /// having no vouchers to set off.
        /// </summary>
        public ObservableCollection<AccountingCreditVoucherData> _creditVoucherDataSource;

        /// <summary>
        /// Sales Products Xelement For POS Returns Against Invocie
        /// </summary>
        /// <returns></returns>
        public XElement GetSMProductsDataXElementRowWiseForPOSReturnsAgainstInvoice()
        {
            XElement ParentElement = new XElement("Products");
            // localRNo and usedRNo are incremented together here, so they always hold the same
            // value; localRNo is written to the XML and usedRNo is written back to the row.
            int localRNo = 0;
            int usedRNo = 0;

            foreach (AccountingPOSBodyData row in _bodyDataSource)
            {
                // Rows with zero or negative quantity produce no element and get no number, so the
                // numbering stays gapless over the kept rows only.
                if (row.Qty > System.Convert.ToDecimal(0))
                {
                    localRNo = localRNo + 1;
                    usedRNo = usedRNo + 1;
                    // This changes the body row itself, which is a side effect: rows with Qty 2,
                    // 0, 1 become RNo 1, unchanged, 2. GetProductsBarcodeSalesDataXElementRowWise
                    // and GetSchemeProductsBarcodeSalesDataXElementRowWise pass row.RNo, so they
                    // match these numbers only if this method runs first.
                    row.RNo = usedRNo;
                    // Several attribute names do not describe the value they carry. FreeUnitId
                    // holds FromExcessAdvWindow as 1 or 0, FreeQty holds DiscPerQty, and
                    // AreaId/BeatId/RouteId hold Brand/Category/SubCategory ids.
                    // Narration2/Narration3 hold PartNo2/ConsignmentNo, CustomsDuty holds NLC and
                    // AddlDuty holds BillDiscAfterNet. PendingId carries the row's AgainstRNo.
                    // DueDate, Date2 and Date3 are stamped with today's local date as yyyy-MM-dd.
                    // Every navigation property read here (Product, Unit, Executive, Size and so
                    // on) must be non-null, or building the element throws.
                    XElement ChildElement = new XElement("ProductsData",
                        //MenuItemId,TransId,RNo,PendingId
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("RNo", localRNo),
                        new XAttribute("PendingId", row.AgainstRNo),
                        //BaseId,ItemId,UnitId,CF,Qty,FreeUnitId,FreeCF,FreeQty,MRP,MRPAmount,Rate,Gross,
                        new XAttribute("ProductId", row.Product.Id),
                        new XAttribute("ContraAccountId", row.SalesAccount.Id),
                        new XAttribute("UnitId", row.Unit.Id),
                        new XAttribute("CF", row.CF),
                        new XAttribute("Qty", row.Qty),
                        new XAttribute("FreeUnitId", Convert.ToInt32(row.FromExcessAdvWindow)),
                        new XAttribute("FreeCF", 0),
                        new XAttribute("FreeQty", row.DiscPerQty),
                        new XAttribute("MRP", row.MRP),
                        new XAttribute("MRPAmount", row.MRPAmount),
                        new XAttribute("Rate", row.Rate),
                        new XAttribute("Gross", row.Gross),
                        //DiscRate,Disc,AddlDiscRate,AddlDisc,GrossMinusDisc,AssVal,ServiceTaxRate,ServiceTax,BEDRate,BED,
                        new XAttribute("DiscRate", row.DiscRate),
                        new XAttribute("Disc", row.Disc),
                        new XAttribute("AddlDiscRate", 0),
                        new XAttribute("AddlDisc", 0),
                        new XAttribute("GrossMinusDisc", row.GrossMinusDisc),
                        new XAttribute("AssVal", row.AssVal),
                        new XAttribute("ServiceTaxRate", row.STRate),
                        new XAttribute("ServiceTax", row.ST),
                        new XAttribute("BEDRate", 0),
                        new XAttribute("BED", 0),
                        //EdCessRate,EdCess,SHEdCessRate,SHEdCess,CSTRate,CST,VATRate,VAT,Net,
                        new XAttribute("EdCessRate", row.CessRate),
                        new XAttribute("EdCess", row.Cess),
                        new XAttribute("SHEdCessRate", 0),
                        new XAttribute("SHEdCess", 0),
                        new XAttribute("CSTRate", row.CSTRate),
                        new XAttribute("CST", row.CST),
                        new XAttribute("VATRate", row.VATRate),
                        new XAttribute("VAT", row.VAT),
                        new XAttribute("Net", row.Net),
                        //LocationId,WarehouseId,AgentId,TransporterId,ExecutiveId,DepartmentId,DivisionId,ProjectId,ProfitCentreId,CostCentreId,
                        new XAttribute("LocationId", _headerData.Location.Id),
                        new XAttribute("WarehouseId", 0),
                        new XAttribute("AgentId", 0),
                        new XAttribute("TransporterId", 0),
                        new XAttribute("ExecutiveId", row.Executive.Id),
                        new XAttribute("DepartmentId", 0),
                        new XAttribute("DivisionId", 0),
                        new XAttribute("ProjectId", 0),
                        new XAttribute("ProfitCentreId", 0),
                        new XAttribute("CostCentreId", 0),
                        //BinId,
                        new XAttribute("BinId", _headerData.StorageBin.Id),
                        //AreaId,BeatId,RouteId,LineInfo,Barcode,BatchId,SizeId,ColorId,DueDate,Narration1,Narration2,Narration3,Narration4,Narration5,Date1,Date2,Date3,
                        new XAttribute("AreaId", row.Brand.Id),
                        new XAttribute("BeatId", row.Category.Id),
                        new XAttribute("RouteId", row.SubCategory.Id),
                        new XAttribute("LineInfo", row.Barcode),
                        new XAttribute("Barcode", row.Barcode),
                        new XAttribute("BatchId", 0),
                        new XAttribute("SizeId", row.Size.Id),
                        new XAttribute("ColorId", row.Color.Id),
                        new XAttribute("DueDate", System.DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute("Narration1", row.Narration1),
                        new XAttribute("Narration2", row.PartNo2),
                        new XAttribute("Narration3", row.ConsignmentNo),
                        new XAttribute("Narration4", row.Narration4),
                        new XAttribute("Narration5", row.Narration5),
                        new XAttribute("Date1", row.ExpiryDateAsString),
                        new XAttribute("Date2", System.DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute("Date3", System.DateTime.Now.ToString("yyyy-MM-dd")),
                        //CustomsDutyRate,CustomsDuty,AddlDutyRate,AddlDuty,TypeId,SubTypeId,StyleId,VariantId,MarginRate,SDiscRate,RackId,StyleNo,UPLUG,
                        new XAttribute("CustomsDutyRate", 0),
                        new XAttribute("CustomsDuty", row.NLC),
                        new XAttribute("AddlDutyRate", 0),
                        new XAttribute("AddlDuty", row.BillDiscAfterNet),
                        new XAttribute("TypeId", row.Type.Id),
                        new XAttribute("SubTypeId", row.SubType.Id),
                        new XAttribute("StyleId", row.Style.Id),
                        new XAttribute("VariantId", row.Variant.Id),
                        new XAttribute("MarginRate", row.MarginPercentage),
                        new XAttribute("SDiscRate", row.SaleDiscPercentage),
                        new XAttribute("RackId", row.Rack.Id),
                        new XAttribute("StyleNo", row.StyleNo),
                        new XAttribute("UPLUG", row.UPLUG)
                        );
                    // Each kept row becomes one ProductsData child; with no positive-quantity rows
                    // the caller gets a bare Products element.
                    ParentElement.Add(ChildElement);
                }
            }
            return ParentElement;
        }

        /// <summary>
        /// Old Getting the Barcode Xelement
        /// </summary>
        /// <returns></returns>
        public XElement GetProductsBarcodeSalesDataXElementRowWise()
        {
            // The helpers are created per call, and the master lookup below runs once per
            // qualifying row.
            MasterPropertiesHelper mpropsHelper = new MasterPropertiesHelper();
            VoucherDataHelper vdh = new VoucherDataHelper();
            XElement ParentElement = new XElement("AccountingBarcodes");
            foreach (AccountingPOSBodyData row in _bodyDataSource)
            {
                // Only rows with RefProductRNo below 1 are handled here. Rows pointing at a parent
                // product (RefProductRNo 1 or more) are emitted by
                // GetSchemeProductsBarcodeSalesDataXElementRowWise instead, so the two methods
                // split the body rows with no overlap.
                if (row.RefProductRNo < 1)
                {
                    // Rows pending against the mirror-location purchase indent type are left out
                    // of the barcode output.
                    if (row.PendingTypeId != Convert.ToInt32(PendingType.PurchaseIndentForPendingManagementMirrorLocation))
                    {
                        // The lookup result is dereferenced without a null check, so every product
                        // id on a qualifying row must resolve to a base-unit record.
                        MstBaseUnitData baseProd = mpropsHelper.GetMstBaseUnitDataByGivenId(row.Product.Id);
                        // Whether a row gets a barcode line depends on the boolean that
                        // bvh.ValidationForAllBarcodeTypes returns for the product's
                        // IsSerialNoProduct flag.
                        if (bvh.ValidationForAllBarcodeTypes(baseProd.IsSerialNoProduct))
                        {
                            // The helper takes its values purely by position. Here row.RNo fills
                            // both row-number slots, and Qty sits in the third slot after the two
                            // literal zeros. Moving an argument shifts every later column.
                            XElement RowElement = vdh.GetAccountingBarcodesXelementData(_menuItemId,
                            _transId,
                            row.RNo,
                            row.RNo,
                            _headerData.Branch.Id,
                            _headerData.Location.Id,
                            _headerData.StorageBin.Id,
                            row.Barcode,
                            row.Product.Id,
                            row.Color.Id,
                            row.Size.Id,
                            row.Brand.Id,
                            row.Category.Id,
                            row.SubCategory.Id,
                            0,
                            0,
                            row.Qty,
                            row.Rate,
                            row.ConsignmentNo,
                            row.PartNo2,
                            row.PRate,
                            row.RatioWithVAT,
                            row.RatioWithoutVAT,
                            row.SalesRate,
                            row.Currency.Id,
                            row.ExchangeRate,
                            row.ExpiryDateAsString,
                            row.MRP,
                            row.Type.Id,
                            row.SubType.Id,
                            row.Style.Id,
                            row.Variant.Id,
                            row.MarginPercentage,
                            row.SaleDiscPercentage,
                            row.Rack.Id,
                            row.StyleNo,
                            row.UPLUG,
                            row.SchemeQty,
                            row.BSchemeDiscRate
                            );
                            ParentElement.Add(RowElement);
                        }
                    }
                }
            }
            // No Qty filter is applied here, so zero-quantity rows that pass the checks are still
            // emitted.
            return ParentElement;
        }

        /// <summary>
        /// Added New Voucher Data Helper Method
        /// </summary>
        /// <returns></returns>
        public XElement GetSMProductsBarcodeDataXElementRowWise()
        {
            // No helper lookup or barcode-type check happens here: every body row is emitted,
            // including zero-quantity and scheme rows.
            VoucherDataHelper vdh = new VoucherDataHelper();
            XElement ParentElement = new XElement("AccountingBarcodes");
            int localRNo = 0;
            foreach (AccountingPOSBodyData row in _bodyDataSource)
            {
                // Numbering follows the row's position in _bodyDataSource, ignoring row.RNo. For
                // three rows the elements get 1, 2, 3 in both row-number slots.
                localRNo = localRNo + 1;
                // This call differs from the other sale builders. It uses EANCode in the barcode
                // slot and PLUCode where they pass PartNo2, and takes currency and exchange rate
                // from the header instead of the row. It passes ExpiryDateAsyyyyMMdd, and zero or
                // empty for most classification ids and rates.
                XElement RowElement = vdh.GetAccountingBarcodesXelementData(_menuItemId, _transId,
                localRNo, localRNo, _headerData.Branch.Id, _headerData.Location.Id,
                _headerData.StorageBin.Id, row.EANCode, row.Product.Id, 0, 0, 0, 0, 0,
                Convert.ToDecimal(0), Convert.ToDecimal(0), row.Qty,
                Convert.ToDecimal(0), string.Empty, row.PLUCode, Convert.ToDecimal(0),
                Convert.ToDecimal(0), Convert.ToDecimal(0), row.SalesRate,
                _headerData.Currency.Id, _headerData.ExchangeRate,
                row.ExpiryDateAsyyyyMMdd, row.MRP, 0, 0, 0, 0, 0, row.SaleDiscPercentage, 0,
                string.Empty, 0, 0, 0);
                ParentElement.Add(RowElement);
            }
            // The result is an AccountingBarcodes element with exactly one child per body row, so
            // an empty body gives an empty element.
            return ParentElement;
        }

        /// <summary>
        /// Access all the Bar Codes of a Row having PendingTypeId
        /// </summary>
        /// <returns></returns>
        public XElement GetSchemeProductsBarcodeSalesDataXElementRowWise()
        {
            MasterPropertiesHelper mpropsHelper = new MasterPropertiesHelper();
            VoucherDataHelper vdh = new VoucherDataHelper();
            // The parent tag differs from the main barcode builder, so scheme lines are kept apart
            // from ordinary sale lines in the output.
            XElement ParentElement = new XElement("AccountingSchemeBarcodes");
            foreach (AccountingPOSBodyData row in _bodyDataSource)
            {
                // Only rows linked to a parent product line (RefProductRNo of 1 or more) are
                // scheme lines. There is no pending-type exclusion here, unlike the main sale
                // builder.
                if (row.RefProductRNo > 0)
                {
                    // As in the main sale builder, the lookup result is used without a null check.
                    MstBaseUnitData baseProd = mpropsHelper.GetMstBaseUnitDataByGivenId(row.Product.Id);
                    if (bvh.ValidationForAllBarcodeTypes(baseProd.IsSerialNoProduct))
                    {
                        // The first part of the argument list matches the main sale builder. The
                        // trailing Rack, StyleNo, UPLUG, SchemeQty and BSchemeDiscRate slots are
                        // sent as 0 or empty for scheme lines.
                        XElement RowElement = vdh.GetAccountingBarcodesXelementData(_menuItemId,
                        _transId,
                        row.RNo,
                        row.RNo,
                        _headerData.Branch.Id,
                        _headerData.Location.Id,
                        _headerData.StorageBin.Id,
                        row.Barcode,
                        row.Product.Id,
                        row.Color.Id,
                        row.Size.Id,
                        row.Brand.Id,
                        row.Category.Id,
                        row.SubCategory.Id,
                        0,
                        0,
                        row.Qty,
                        row.Rate,
                        row.ConsignmentNo,
                        row.PartNo2,
                        row.PRate,
                        row.RatioWithVAT,
                        row.RatioWithoutVAT,
                        row.SalesRate,
                        row.Currency.Id,
                        row.ExchangeRate,
                        row.ExpiryDateAsString,
                        row.MRP,
                        row.Type.Id,
                        row.SubType.Id,
                        row.Style.Id,
                        row.Variant.Id,
                        row.MarginPercentage,
                        row.SaleDiscPercentage,
                        0,
                        string.Empty,
                        0,
                        0,
                        0
                        );
                        ParentElement.Add(RowElement);
                    }
                }
            }
            return ParentElement;
        }

        /// <summary>
        /// Exchanging Barcode Products With Ladger
        /// </summary>
        /// <returns></returns>
        public XElement GetExchangeProductsBarcodeSalesDataXElementRowWise()
        {
            MasterPropertiesHelper mpropsHelper = new MasterPropertiesHelper();
            VoucherDataHelper vdh = new VoucherDataHelper();
            XElement ParentElement = new XElement("AccountingExchangeBarcodes");
            // Two counters: usedRNo counts every positive-quantity exchange row, and localRNo
            // counts only those that also pass the barcode-type check.
            int usedRNo = 0;
            int localRNo = 0;

            foreach (AccountingExchangeData row in _exchangebodyDataSource)
            {
                // Exchange rows with zero or negative quantity are skipped before any lookup and
                // do not advance either counter.
                if (row.Qty > System.Convert.ToDecimal(0))
                {
                    // This counter advances before the barcode check, so it keeps the row's
                    // position among positive-quantity rows even when the row yields no element.
                    usedRNo = usedRNo + 1;
                    MstBaseUnitData baseProd = mpropsHelper.GetMstBaseUnitDataByGivenId(row.Product.Id);
                    if (bvh.ValidationForAllBarcodeTypes(baseProd.IsSerialNoProduct))
                    {
                        // Example: exchange rows with Qty 1 (passes), 2 (fails), 3 (passes)
                        // produce elements numbered (1,1) and (2,3). The first value is the output
                        // sequence and the second is the row's position.
                        localRNo = localRNo + 1;
                        // For exchange rows Qty goes in the slot just after the first literal
                        // zero, one place earlier than the sale builders, so it lands in a
                        // different column. SRate fills the sales-rate slot, and currency comes
                        // from row.CurrencyId rather than a Currency object.
                        XElement RowElement = vdh.GetAccountingBarcodesXelementData(_menuItemId,
                            _transId,
                            localRNo,
                            usedRNo,
                            _headerData.Branch.Id,
                            _headerData.Location.Id,
                            _headerData.StorageBin.Id,
                            row.Barcode,
                            row.Product.Id,
                            row.Color.Id,
                            row.Size.Id,
                            row.Brand.Id,
                            row.Category.Id,
                            row.SubCategory.Id,
                            0,
                            row.Qty,
                            0,
                            row.Rate,
                            row.ConsignmentNo,
                            row.PartNo2,
                            row.PRate,
                            row.RatioWithVAT,
                            row.RatioWithoutVAT,
                            row.SRate,
                            row.CurrencyId,
                            row.ExchangeRate,
                            row.ExpiryDateAsString,
                            row.MRP,
                            row.Type.Id,
                            row.SubType.Id,
                            row.Style.Id,
                            row.Variant.Id,
                            row.MarginPercentage,
                            row.SaleDiscPercentage,
                            row.Rack.Id,
                            row.StyleNo,
                            row.UPLUG,
                            0,
                            0
                            );
                        ParentElement.Add(RowElement);
                    }
                }
            }
            // The parent is AccountingExchangeBarcodes; with no qualifying exchange rows it is
            // returned empty.
            return ParentElement;
        }

        /// <summary>
        /// Filtering the Product Based on Pending Id and Returns the Rows as Required
        /// </summary>
        /// <returns></returns>
        public XElement GetProductsBarcodeSalesDataXElementRowWiseForImporting(List<AccountingPOSBodyData> filterList)
        {
            // This builder takes the rows to import as a parameter instead of reading
            // _bodyDataSource. It then appends the exchange rows into the same AccountingBarcodes
            // element.
            VoucherDataHelper vdh = new VoucherDataHelper();
            XElement ParentElement = new XElement("AccountingBarcodes");
            int localRNo = 0;
            int usedRNo = 0;
            foreach (AccountingPOSBodyData row in filterList)
            {
                // localRNo counts every row in filterList, including ones filtered out below, so
                // it records the row's position in the list.
                localRNo = localRNo + 1;
                if (row.PendingTypeId != Convert.ToInt32(PendingType.PurchaseIndentForPendingManagementMirrorLocation))
                {
                    MstBaseUnitData baseProd = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(row.Product.Id);
                    if (bvh.ValidationForAllBarcodeTypes(baseProd.IsSerialNoProduct))
                    {
                        // usedRNo counts only emitted rows. The call passes usedRNo first and
                        // localRNo second, the reverse order of
                        // GetExchangeProductsBarcodeSalesDataXElementRowWise. Example: rows 1
                        // (kept), 2 (mirror indent, skipped), 3 (kept) yield (1,1) and (2,3).
                        usedRNo = usedRNo + 1;
                        XElement RowElement = vdh.GetAccountingBarcodesXelementData(_menuItemId,
                        _transId,
                        usedRNo,
                        localRNo,
                        _headerData.Branch.Id,
                        _headerData.Location.Id,
                        _headerData.StorageBin.Id,
                        row.Barcode,
                        row.Product.Id,
                        row.Color.Id,
                        row.Size.Id,
                        row.Brand.Id,
                        row.Category.Id,
                        row.SubCategory.Id,
                        0,
                        0,
                        row.Qty,
                        row.Rate,
                        row.ConsignmentNo,
                        row.PartNo2,
                        row.PRate,
                        row.RatioWithVAT,
                        row.RatioWithoutVAT,
                        row.SalesRate,
                        row.Currency.Id,
                        row.ExchangeRate,
                        row.ExpiryDateAsString,
                        row.MRP,
                        row.Type.Id,
                        row.SubType.Id,
                        row.Style.Id,
                        row.Variant.Id,
                        row.MarginPercentage,
                        row.SaleDiscPercentage,
                        row.Rack.Id,
                        row.StyleNo,
                        row.UPLUG,
                        row.SchemeQty,
                        row.BSchemeDiscRate
                        );
                        ParentElement.Add(RowElement);
                    }
                }
            }

            // Both counters restart for the exchange rows, so their row numbers begin again at 1
            // and can repeat numbers already used by import rows in the same parent element.
            localRNo = 0;
            usedRNo = 0;
            // Unlike the exchange-only builder, this loop has no Qty filter, so zero-quantity
            // exchange rows that pass the check are emitted too.
            foreach (AccountingExchangeData row in _exchangebodyDataSource)
            {
                localRNo = localRNo + 1;

                MstBaseUnitData baseProd = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(row.Product.Id);
                // Here a missing base-unit record skips the row instead of throwing, and such a
                // row still advances localRNo.
                if (baseProd != null && bvh.ValidationForAllBarcodeTypes(baseProd.IsSerialNoProduct))
                {
                    usedRNo = usedRNo + 1;

                    // Exchange lines in an import carry only identity, quantity, rates and
                    // rack/style fields. Currency, exchange rate, expiry, MRP and the other
                    // classification ids are sent as 0 or empty.
                    XElement RowElement = vdh.GetAccountingBarcodesXelementData(_menuItemId,
                        _transId,
                        usedRNo,
                        localRNo,
                        _headerData.Branch.Id,
                        _headerData.Location.Id,
                        _headerData.StorageBin.Id,
                        row.Barcode,
                        row.Product.Id,
                        row.Color.Id,
                        row.Size.Id,
                        row.Brand.Id,
                        row.Category.Id,
                        row.SubCategory.Id,
                        0,
                        row.Qty,
                        0,
                        row.Rate,
                        row.ConsignmentNo,
                        row.PartNo2,
                        row.PRate,
                        row.RatioWithVAT,
                        row.RatioWithoutVAT,
                        row.SRate,
                        0,
                        0,
                        string.Empty,
                        0,
                        0,
                        0,
                        0,
                        0,
                        0,
                        0,
                        row.Rack.Id,
                        row.StyleNo,
                        0,
                        0,
                        0
                        );
                    ParentElement.Add(RowElement);
                }
            }
            // Import rows come first in the returned element, followed by exchange rows, each
            // group numbered from 1.
            return ParentElement;
        }

        /// <summary>
        /// Getting Pending or Balance Data In Normal Cash Or Credit Bill
        /// </summary>
        /// <returns></returns>
        public XElement GetPendingBalanceDataXElement()
        {
            XElement ParentElement = new XElement("Pending");
            // A pending balance is produced only for credit bills (CreditBill == 1); otherwise an
            // empty Pending element is returned.
            if (_summaryData.CreditBill == 1)
            {
                long usedPendingId = 0;
                // A footer pending id of 0 means no pending record exists yet. A new id is taken
                // by incrementing the shared _pendingId, so every such call consumes one id. With
                // a nonzero footer id the existing record's id is reused.
                if (_summaryData.FooterPendingId == 0)
                {
                    _pendingId = _pendingId + 1;
                    usedPendingId = _pendingId;
                }
                else
                {
                    usedPendingId = _summaryData.FooterPendingId;
                }
                // The record is typed Debtor against the header party, for the summary's
                // BalanceTotal, with a fixed RNo of 1 since a bill has at most one balance line.
                XElement ChildElement = new XElement("PendingData",
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _transId),
                    new XAttribute("PendingId", usedPendingId),
                    new XAttribute("RNo", 1),
                    new XAttribute("PendingTypeId", Convert.ToInt32(PendingType.Debtor)),
                    new XAttribute("PendingBranchId", _headerData.Branch.Id),
                    new XAttribute("PendingBaseId", _headerData.Party.Id),
                    new XAttribute("PendingItemId", 0),
                    new XAttribute("PendingValue", _summaryData.BalanceTotal),
                    new XAttribute("PendingToBranchId", 0)
                    );
                ParentElement.Add(ChildElement);
            }
            return ParentElement;
        }

        /// <summary>
        /// PendingGenearation Due to Excess Exchange Amount
        /// </summary>
        /// <returns></returns>
        public XElement GetPendingBalanceDataXElementForExchange()
        {
            XElement ParentElement = new XElement("Pending");
            // All three conditions are required: credit-voucher generation is on, the bill value
            // is nonzero, and the exchange amount exceeds it. A zero bill value yields no pending
            // record even when exchange goods were taken in.
            if (_summaryData.GenerateCV == 1
                && _summaryData.BillValue != 0
                && _summaryData.ExchangeAmount > _summaryData.BillValue
                )
            {
                long usedPendingId = 0;
                // Example: ExchangeAmount 1500 and BillValue 1200 give an ExcessValue of 300,
                // recorded as money owed to the party.
                decimal ExcessValue = _summaryData.ExchangeAmount - _summaryData.BillValue;
                // This uses the same id rule and the same _pendingId counter as
                // GetPendingBalanceDataXElement. With FooterPendingId 0, calling both methods
                // gives their records consecutive ids; with a nonzero footer id both reuse it.
                if (_summaryData.FooterPendingId == 0)
                {
                    _pendingId = _pendingId + 1;
                    usedPendingId = _pendingId;
                }
                else
                {
                    usedPendingId = _summaryData.FooterPendingId;
                }
                // The record is typed Creditor, the opposite side of the Debtor record a credit
                // bill produces, and carries the excess rather than the bill balance.
                XElement ChildElement = new XElement("PendingData",
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _transId),
                    new XAttribute("RNo", 1),
                    new XAttribute("PendingId", usedPendingId),
                    new XAttribute("PendingTypeId", Convert.ToInt32(PendingType.Creditor)),
                    new XAttribute("PendingBranchId", _headerData.Branch.Id),
                    new XAttribute("PendingBaseId", _headerData.Party.Id),
                    new XAttribute("PendingItemId", 0),
                    new XAttribute("PendingValue", ExcessValue),
                    new XAttribute("PendingToBranchId", 0)
                    );
                ParentElement.Add(ChildElement);
            }
            return ParentElement;
        }

        /// <summary>
        /// Pending Balance Set off
        /// </summary>
        /// <returns></returns>
        public XElement GetPendingSetoffDataXElement()
        {
            // Unlike the other builders, the set-off root carries MenuItemId and TransId itself,
            // and every child repeats them as well.
            XElement ParentElement = new XElement("PendingSetoff",
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _transId)
                    );
            // Row numbers restart at 1 for each of the three sources below, so RNo is unique only
            // within one source, not across the whole element.
            int localRNo = 0;

            //part 1
            if (_creditVoucherDataSource != null && _creditVoucherDataSource.Count > 0 && _summaryData.AllowCVPartialConsumption == 1)
            {
                foreach (AccountingCreditVoucherData row in _creditVoucherDataSource)
                {
                    // Example: vouchers with CurrentConsuming 200, 0 and 50 produce two children,
                    // RNo 1 for 200 and RNo 2 for 50.
                    if (row.PendingId > 0 && row.CurrentConsuming > Convert.ToDecimal(0))
                    {
                        localRNo = localRNo + 1;
                        XElement ChildElement = new XElement("PendingSetoffData",
                            new XAttribute("PendingId", row.PendingId),
                            new XAttribute("MenuItemId", _menuItemId),
                            new XAttribute("TransId", _transId),
                            new XAttribute("RNo", localRNo),
                            new XAttribute("PendingSetoffValue", row.CurrentConsuming)
                            );
                        ParentElement.Add(ChildElement);
                    }
                }
            }
            else if (_creditVoucherDataSource != null && _creditVoucherDataSource.Count > 0)
            {
                foreach (AccountingCreditVoucherData row in _creditVoucherDataSource)
                {
                    if (row.PendingId > 0)
                    {
                        localRNo = localRNo + 1;
                        XElement ChildElement = new XElement("PendingSetoffData",
                            new XAttribute("PendingId", row.PendingId),
                            new XAttribute("MenuItemId", _menuItemId),
                            new XAttribute("TransId", _transId),
                            new XAttribute("RNo", localRNo),
                            new XAttribute("PendingSetoffValue", row.PendingBalance)
                            );
                        ParentElement.Add(ChildElement);
                    }
                }
            }

            //part2
            localRNo = 0;
            foreach (AccountingPOSBodyData row in _bodyDataSource)
            {
                // Body rows set off the pending document they were drawn from, except
                // purchase-order dispatch and inwarding types. Only positive base-unit quantities
                // count, so the set-off value here is a quantity, not an amount.
                if (row.PendingTypeId > 0 && !row.PendingTypeId.Equals(Convert.ToInt32(PendingType.PurchaseOrderForDispatch))
                    && !row.PendingTypeId.Equals(Convert.ToInt32(PendingType.PurchaseOrderForInwarding))
                    && row.QtyInBase > Convert.ToDecimal(0))
                {
                    localRNo = localRNo + 1;
                    XElement ChildElement = new XElement("PendingSetoffData",
                        new XAttribute("PendingId", row.PendingId),
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("RNo", localRNo),
                        new XAttribute("PendingSetoffValue", row.QtyInBase)
                        );
                    ParentElement.Add(ChildElement);
                }
            }

            //part3
            localRNo = 0;
            // _billsAdjustmentsDataSource is iterated without a null check, so it must be non-null
            // by the time this method runs.
            foreach (BillsAdjustmentsData row in _billsAdjustmentsDataSource)
            {
                // Only positive adjustments become set-off lines; zero or negative entries are
                // ignored.
                if (row.Adjustments > Convert.ToDecimal(0))
                {
                    localRNo = localRNo + 1;
                    XElement ChildElement = new XElement("PendingSetoffData",
                        new XAttribute("PendingId", row.PendingId),
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("RNo", localRNo),
                        new XAttribute("PendingSetoffValue", row.Adjustments)
                        );
                    ParentElement.Add(ChildElement);
                }
            }

            // The element can come back with no children when there are no vouchers, qualifying
            // body rows or adjustments.
            return ParentElement;
        }
    }
}
