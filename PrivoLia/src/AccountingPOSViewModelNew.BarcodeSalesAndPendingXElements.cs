/*
 * Builds LINQ to XML trees from this POS view model's state for saving a transaction. It covers
 * product rows, barcode rows for regular, scheme and exchange lines, a credit-bill pending
 * balance, and pending set-offs. Every element is stamped with _menuItemId and _transId. Most
 * barcode builders look up each product's base unit data through MasterPropertiesHelper, and a row
 * is emitted only when bvh.ValidationForAllBarcodeTypes accepts that product's IsSerialNoProduct
 * flag. The methods read _bodyDataSource, _exchangebodyDataSource, _headerData and _summaryData.
 * GetProductsDataXElementRowWiseForImporting also rewrites RNo on the rows it is given, and
 * GetPendingBalanceDataXElement may advance _pendingId.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using PrivoLia.TransactionsModel;

namespace PrivoLia
{
    public partial class AccountingPOSViewModelNew
    {
        #region Methods

        /// <summary>
        /// Emits one ProductsData element per row of filterList under a Products root and renumbers
        /// the rows as it goes. Rno is always overwritten with j, so rows get 1, 2, 3 in list
        /// order; that value is stored back into b.RNo before RefRowNo reads it, so RNo and
        /// RefRowNo match. Quantities are sent against the product's base unit with CF 1. Several
        /// attributes are filled from differently named fields, for example AgentId from
        /// RefProductRNo, TransporterId from Scheme.Id and ProjectId from SchemeType.Id. DueDate,
        /// Date2 and Date3 take today's local date as yyyy-MM-dd.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseForImporting(List<AccountingPOSBodyDataNew> filterList)
        {
            XElement x = new XElement("Products");
            int j = 0;
            int Rno = 0;
            foreach (AccountingPOSBodyDataNew b in filterList)
            {
                Rno++;
                if (j < filterList.Count)
                {
                    j++;
                    Rno = j;
                    b.RNo = Rno;
                    // A new helper is created for every row, so the lookup runs once per row. A
                    // null result would throw when mbu.BaseUnit is read below.
                    MstBaseUnitData mbu = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(b.Product.Id);
                    x.Add(new XElement("ProductsData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("RNo", Rno),
                        new XAttribute("PendingId", 0),
                        new XAttribute("ProductId", b.Product.Id),
                        new XAttribute("ContraAccountId", b.SalesAccount.Id),
                        new XAttribute("UnitId", mbu.BaseUnit.Id),
                        new XAttribute("CF", 1),
                        new XAttribute("Qty", b.Qty),
                        new XAttribute("FreeUnitId", 0),
                        new XAttribute("FreeCF", 0),
                        new XAttribute("FreeQty", 0),
                        new XAttribute("MRP", b.MRP),
                        new XAttribute("MRPAmount", b.MRPAmount),
                        new XAttribute("Rate", b.Rate),
                        new XAttribute("Gross", b.Gross),
                        new XAttribute("DiscRate", b.DiscRate),
                        new XAttribute("Disc", b.Disc),
                        new XAttribute("AddlDiscRate", 0),
                        new XAttribute("AddlDisc", 0),
                        new XAttribute("GrossMinusDisc", b.GrossMinusDisc),
                        new XAttribute("AssVal", b.AssVal),
                        new XAttribute("ServiceTaxRate", b.STRate),
                        new XAttribute("ServiceTax", b.ST),
                        new XAttribute("BEDRate", b.MinRate),
                        new XAttribute("BED", 0.00),
                        new XAttribute("EdCessRate", b.CessRate),
                        new XAttribute("EdCess", b.Cess),
                        new XAttribute("SHEdCessRate", 0.00),
                        new XAttribute("SHEdCess", b.AddlComm),
                        new XAttribute("CSTRate", b.CSTRate),
                        new XAttribute("CST", b.CST),
                        new XAttribute("VATRate", b.VATRate),
                        new XAttribute("VAT", b.VAT),
                        new XAttribute("Net", b.Net),
                        new XAttribute("LocationId", _headerData.Location.Id),
                        new XAttribute("WarehouseId", 0),
                        new XAttribute("AgentId", b.RefProductRNo),
                        new XAttribute("TransporterId", b.Scheme.Id),
                        new XAttribute("ExecutiveId", b.Executive.Id),
                        new XAttribute("DepartmentId", 0),
                        new XAttribute("DivisionId", 0),
                        new XAttribute("ProjectId", b.SchemeType.Id),
                        new XAttribute("ProfitCentreId", 0),
                        new XAttribute("CostCentreId", 0),
                        new XAttribute("BinId", _headerData.StorageBin.Id),
                        new XAttribute("AreaId", b.Brand.Id),
                        new XAttribute("BeatId", b.Category.Id),
                        new XAttribute("RouteId", b.SubCategory.Id),
                        new XAttribute("LineInfo", b.Barcode),
                        new XAttribute("Barcode", b.Barcode),
                        new XAttribute("BatchId", 0),
                        new XAttribute("SizeId", b.Size.Id),
                        new XAttribute("ColorId", b.Color.Id),
                        new XAttribute("BrandId", b.Brand.Id),
                        new XAttribute("CategoryId", b.Category.Id),
                        new XAttribute("SubCategoryId", b.SubCategory.Id),
                        new XAttribute("RefRowNo", b.RNo),
                        new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute("Narration1", b.Narration1),
                        new XAttribute("Narration2", b.PartNo2),
                        new XAttribute("Narration3", b.ConsignmentNo),
                        new XAttribute("Narration4", b.Narration4),
                        new XAttribute("Narration5", b.Narration5),
                        new XAttribute("Date1", b.ExpiryDateAsString),
                         new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                         new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute("CustomsDutyRate", b.MaxRate),
                        new XAttribute("CustomsDuty", b.NLC),
                        new XAttribute("AddlDutyRate", b.AddlCommissionRate),
                        new XAttribute("AddlDuty", b.BillDiscAfterNet),
                        new XAttribute("PartNo2", string.Empty),
                        new XAttribute("TypeId", b.Type.Id),
                        new XAttribute("SubTypeId", b.SubType.Id),
                        new XAttribute("StyleId", b.Style.Id),
                        new XAttribute("VariantId", b.Variant.Id),
                        new XAttribute("MarginRate", b.MarginPercentage),
                        new XAttribute("SDiscRate", b.SaleDiscPercentage),
                        new XAttribute("RackId", b.Rack.Id),
                        new XAttribute("StyleNo", b.StyleNo),
                        new XAttribute("UPLUG", b.UPLUG)
                    ));
                }
            }
            return x;
        }

        /// <summary>
        /// Emits barcode rows only for lines whose RefProductRNo is below 1.
        /// GetSchemeProductsBarcodeSalesDataXElementRowWise takes the lines above 0, so each body
        /// row is considered by exactly one of the two methods. Both row-number arguments reuse the
        /// row's own RNo, so any gaps in RNo carry into the XML.
        /// </summary>
        public XElement GetProductsBarcodeSalesDataXElementRowWise()
        {
            VoucherDataHelper vdh = new VoucherDataHelper();
            XElement x = new XElement("AccountingBarcodes");
            foreach (AccountingPOSBodyDataNew b in _bodyDataSource)
            {
                if (b.RefProductRNo < 1)
                {
                    MstBaseUnitData mbu = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(b.Product.Id);

                    // Rows whose product fails the barcode-type check are skipped silently and
                    // leave no element.
                    if (bvh.ValidationForAllBarcodeTypes(mbu.IsSerialNoProduct))
                    {
                        // The arguments are positional. In the run 0, 0, b.Qty the quantity goes
                        // in the third slot, while the exchange builders pass 0, b.Qty, 0 and so
                        // place it in the second.
                        XElement y = vdh.GetAccountingBarcodesXelementData(_menuItemId, _transId, b.RNo, b.RNo, 
                        _headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id,
                        b.Barcode, b.Product.Id, b.Color.Id, b.Size.Id, b.Brand.Id, b.Category.Id, b.SubCategory.Id,
                         0, 0, b.Qty, b.Rate, b.ConsignmentNo, b.PartNo2, b.PRate, b.RatioWithVAT, b.RatioWithoutVAT, b.SalesRate, b.Currency.Id,
                         b.ExchangeRate, b.ExpiryDateAsString, b.MRP, b.Type.Id, b.SubType.Id, b.Style.Id, b.Variant.Id, b.MarginPercentage,
                         b.SaleDiscPercentage, b.Rack.Id, b.StyleNo, b.UPLUG, b.SchemeQty, b.BSchemeDiscRate);
                        x.Add(y);
                    }
                }
            }
            return x;
        }

        /// <summary>
        /// Emits one barcode element for every body row without filtering or validation, numbering
        /// them 1, 2, 3 by position with i. It sends EANCode as the barcode and PLUCode in the slot
        /// where the sales builder passes PartNo2. Currency and exchange rate come from the header,
        /// expiry uses the yyyyMMdd form, and most classification ids are zero.
        /// </summary>
        public XElement GetSMProductsBarcodeDataXElementRowWise()
        {
            VoucherDataHelper vdh = new VoucherDataHelper();
            XElement x = new XElement("AccountingBarcodes");
            int i = 0;
            foreach (AccountingPOSBodyDataNew b in _bodyDataSource)
            {
                i = i + 1;

                XElement y = vdh.GetAccountingBarcodesXelementData(_menuItemId, _transId, i, i, 
                                        _headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id,
                                        b.EANCode, b.Product.Id, 0, 0, 0, 0, 0, 
                                         0, 0, b.Qty, 0, string.Empty, b.PLUCode, 0, 0, 0, b.SalesRate, _headerData.Currency.Id,
                                         _headerData.ExchangeRate, b.ExpiryDateAsyyyyMMdd, b.MRP, 0, 0,
                                         0, 0, 0, b.SaleDiscPercentage, 0, string.Empty, 0, 0, 0);
                x.Add(y);
            }
            return x;
        }

        /// <summary>
        /// Counterpart of the regular sales builder for lines with RefProductRNo above 0, written
        /// under an AccountingSchemeBarcodes root. It passes zero or empty values for rack, style
        /// number, UPLUG, scheme quantity and scheme discount rate instead of the row's values.
        /// </summary>
        public XElement GetSchemeProductsBarcodeSalesDataXElementRowWise()
        {
            VoucherDataHelper vdh = new VoucherDataHelper();
            XElement x = new XElement("AccountingSchemeBarcodes");
            foreach (AccountingPOSBodyDataNew b in _bodyDataSource)
            {
                if (b.RefProductRNo > 0)
                {
                    MstBaseUnitData mbu = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(b.Product.Id);

                    if (bvh.ValidationForAllBarcodeTypes(mbu.IsSerialNoProduct))
                    {
                        XElement y = vdh.GetAccountingBarcodesXelementData(_menuItemId, _transId, b.RNo, b.RNo, 
                        _headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, b.Barcode, b.Product.Id, 
                        b.Color.Id, b.Size.Id, b.Brand.Id, b.Category.Id, b.SubCategory.Id,
                        0, 0, b.Qty, b.Rate, b.ConsignmentNo, b.PartNo2, b.PRate, b.RatioWithVAT, b.RatioWithoutVAT, b.SalesRate, b.Currency.Id,
                        b.ExchangeRate, b.ExpiryDateAsString, b.MRP, b.Type.Id, b.SubType.Id, b.Style.Id, b.Variant.Id, b.MarginPercentage,
                        b.SaleDiscPercentage, 0, string.Empty, 0, 0, 0); 
                        x.Add(y);
                    } 
                }
            }
            return x;
        }

        /// <summary>
        /// Emits exchange rows with a positive Qty under AccountingExchangeBarcodes. Two counters
        /// are kept: i counts rows with Qty above 0, while Rno counts only rows that also pass
        /// validation. For example, with Qty values 2, 0, 1 and 3, where the third row fails
        /// validation, the emitted rows get (Rno, i) pairs of (1, 1) and (2, 3).
        /// </summary>
        public XElement GetExchangeProductsBarcodeSalesDataXElementRowWise()
        {
            VoucherDataHelper vdh = new VoucherDataHelper();
            XElement x = new XElement("AccountingExchangeBarcodes");
            int i = 0;
            int Rno = 0;
            foreach (AccountingExchangeData b in _exchangebodyDataSource)
            {
                if (b.Qty > 0)
                {
                    i = i + 1;

                    MstBaseUnitData mbu = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(b.Product.Id);

                    if (bvh.ValidationForAllBarcodeTypes(mbu.IsSerialNoProduct))
                    {
                        Rno++;
                        XElement y = vdh.GetAccountingBarcodesXelementData(_menuItemId, _transId, Rno, i, 
                            _headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id,
                            b.Barcode, b.Product.Id, b.Color.Id, b.Size.Id, b.Brand.Id, b.Category.Id, b.SubCategory.Id,
                            0, b.Qty, 0, b.Rate, b.ConsignmentNo, b.PartNo2, b.PRate, b.RatioWithVAT, b.RatioWithoutVAT, b.SRate, 
                             b.CurrencyId, b.ExchangeRate, b.ExpiryDateAsString, b.MRP, b.Type.Id, b.SubType.Id, b.Style.Id, b.Variant.Id,
                             b.MarginPercentage, b.SaleDiscPercentage, b.Rack.Id, b.StyleNo, 
                             b.UPLUG, 0, 0);
                        x.Add(y);
                    }


                }
            }
            return x;
        }
        /// <summary>
        /// Builds one AccountingBarcodes root from the imported filterList followed by every
        /// exchange row. Unlike GetExchangeProductsBarcodeSalesDataXElementRowWise, exchange rows
        /// here are not filtered on Qty. In each part, i counts rows seen and Rno counts rows
        /// emitted.
        /// </summary>
        public XElement GetProductsBarcodeSalesDataXElementRowWiseForImporting(List<AccountingPOSBodyDataNew> filterList)
        {
            VoucherDataHelper vdh = new VoucherDataHelper();
            XElement x = new XElement("AccountingBarcodes");
            int i = 0;
            int Rno = 0;
            foreach (AccountingPOSBodyDataNew b in filterList)
            {
                i = i + 1;
                MstBaseUnitData mbu = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(b.Product.Id);

                if (bvh.ValidationForAllBarcodeTypes(mbu.IsSerialNoProduct))
                {
                    Rno++;
                    XElement y = vdh.GetAccountingBarcodesXelementData(_menuItemId, _transId, Rno, i, _headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id,
                        b.Barcode, b.Product.Id, b.Color.Id, b.Size.Id, b.Brand.Id, b.Category.Id, b.SubCategory.Id, 0, 0, b.Qty, b.Rate, b.ConsignmentNo, b.PartNo2, b.PRate,
                        b.RatioWithVAT, b.RatioWithoutVAT, b.SalesRate, b.Currency.Id, b.ExchangeRate, b.ExpiryDateAsString, b.MRP, b.Type.Id, b.SubType.Id, b.Style.Id, b.Variant.Id,
                        b.MarginPercentage, b.SaleDiscPercentage, b.Rack.Id, b.StyleNo, b.UPLUG, b.SchemeQty, b.BSchemeDiscRate);
                    x.Add(y);
                }
            }
            // Numbering restarts for the exchange part, so the same row numbers can appear twice
            // under this root.
            i = 0;
            Rno = 0;
            foreach (AccountingExchangeData b in _exchangebodyDataSource)
            {
                i = i + 1;
                MstBaseUnitData mbu = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(b.Product.Id);

                // Exchange products with no base unit data are skipped here instead of throwing.
                // The filterList loop above has no such check.
                if (mbu != null)
                {
                    if (bvh.ValidationForAllBarcodeTypes(mbu.IsSerialNoProduct))
                    {
                        Rno++;
                        // For exchange rows the currency, exchange rate, MRP, expiry and
                        // type-to-margin slots are sent as zero or empty, and UPLUG is zero.
                        XElement y = vdh.GetAccountingBarcodesXelementData(_menuItemId, _transId, Rno, i, 
                            _headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id,
                            b.Barcode, b.Product.Id, b.Color.Id, b.Size.Id, b.Brand.Id, b.Category.Id, b.SubCategory.Id,
                             0, b.Qty, 0, b.Rate, b.ConsignmentNo, b.PartNo2, b.PRate, b.RatioWithVAT, b.RatioWithoutVAT, b.SRate,0, 
                             0, string.Empty, 0, 0, 0, 0, 0, 0, 0, b.Rack.Id, b.StyleNo, 0, 0, 0);

                        x.Add(y);
                    }
                }
            }
            return x;
        }
        /// <summary>
        /// Returns an empty Pending root unless _summaryData.CreditBill is 1. In that case a single
        /// row records BalanceTotal as the amount outstanding against the header's party and
        /// branch.
        /// </summary>
        public XElement GetPendingBalanceDataXElement()
        {

            XElement x = new XElement("Pending");

            if (_summaryData.CreditBill == 1)
            {
                long FooterPendingId = 0;
                // With no footer pending id, a new one is taken by incrementing _pendingId, for
                // example 41 becomes 42. FooterPendingId is not written back, so each such call
                // consumes another id.
                if (_summaryData.FooterPendingId == 0)
                {
                    _pendingId++;
                    FooterPendingId = _pendingId;
                }
                else
                {
                    FooterPendingId = _summaryData.FooterPendingId;
                }
                x.Add(new XElement("PendingData",
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _transId),
                    new XAttribute("PendingId", FooterPendingId),
                    new XAttribute("RNo", 1),
                    new XAttribute("PendingTypeId", 2012011),
                    new XAttribute("PendingBranchId", _headerData.Branch.Id),
                    new XAttribute("PendingBaseId", _headerData.Party.Id),
                    new XAttribute("PendingItemId", 0),
                    new XAttribute("PendingValue", _summaryData.BalanceTotal),
                    new XAttribute("PendingToBranchId", 0)));
            }
            return x;
        }
        /// <summary>
        /// Collects set-offs from three sources into one PendingSetoff root: credit vouchers,
        /// qualifying body rows and bill adjustments. The root and every child both repeat
        /// MenuItemId and TransId. Each source numbers its own RNo from 1, so RNo is unique only
        /// within a source.
        /// </summary>
        public XElement GetPendingSetoffDataXElement()
        {
            XElement x = new XElement("PendingSetoff", new XAttribute("MenuItemId", _menuItemId),
                         new XAttribute("TransId", _transId));
            int j = 0;


            // Only this source is checked for null. The body list and _billsAdjustmentsDataSource
            // are iterated directly.
            if (_creditVoucherDataSource != null && _creditVoucherDataSource.Count > 0)
            {
                foreach (AccountingCreditVoucherData item in _creditVoucherDataSource)
                {
                    // Vouchers without a pending id are skipped, and the voucher amount is the
                    // value set off.
                    if (item.PendingId > 0)
                    {
                        j++;
                        x.Add(new XElement("PendingSetoffData",
                                       new XAttribute("PendingId", item.PendingId),
                                       new XAttribute("MenuItemId", _menuItemId),
                                       new XAttribute("TransId", _transId),
                                       new XAttribute("RNo", j),
                                       new XAttribute("PendingSetoffValue", item.CreditVoucherAmount)));
                    }
                }
            }

            j = 0;
            for (int i = 0; i < _bodyDataSource.Count; i++)//this only for running sales bills
            {
                // A row qualifies when it references a pending type other than CollectionReceipt
                // or DebitVoucher and has a positive base quantity. The value set off is that base
                // quantity, not an amount.
                if (_bodyDataSource[i].PendingTypeId > 0 &&
                    !_bodyDataSource[i].PendingTypeId.Equals(Convert.ToInt32(PendingType.CollectionReceipt)) &&
                    !_bodyDataSource[i].PendingTypeId.Equals(Convert.ToInt32(PendingType.DebitVoucher)) &&
                    _bodyDataSource[i].QtyInBase > 0)
                {
                    j++;
                    x.Add(new XElement("PendingSetoffData",
                        new XAttribute("PendingId", _bodyDataSource[i].PendingId),
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("RNo", j),
                        new XAttribute("PendingSetoffValue", _bodyDataSource[i].QtyInBase)));
                }
            }

            int k = 0;
            // Adjustments of zero or less produce no element. Each positive one is set off against
            // its own PendingId.
            foreach (BillsAdjustmentsData item in _billsAdjustmentsDataSource)
            {
                if (item.Adjustments > 0)
                {
                    k++;
                    x.Add(new XElement("PendingSetoffData",
                                   new XAttribute("PendingId", item.PendingId),
                                   new XAttribute("MenuItemId", _menuItemId),
                                   new XAttribute("TransId", _transId),
                                   new XAttribute("RNo", k),
                                   new XAttribute("PendingSetoffValue", item.Adjustments)));
                }
            }


            return x;
        }
        #endregion

    }
}
