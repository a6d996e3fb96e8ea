/*
 * Loads a saved sale from XML into this view model's state and recalculates the exchange total.
 * Product rows are appended to _bodyDataSource, payment and customer attributes overwrite
 * _headerData and _footerData, and exchange lines are rebuilt into beforeEditingExchangeList.
 * Master ids in the XML are resolved through lh lookups, and numbers are parsed with
 * Convert.ToDecimal. UpdateExchangeSummaryData reads _exchangebodyDataSource and overwrites the
 * ExchangeAmount that CollectionValuesFillingProcessForPOS may have set, so whichever of the two
 * runs last decides that value.
 */
using System;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia.HospitalManagementModel
{
    public partial class HSPMedicinesSalesViewModel
    {
        /// <summary>
        /// Builds one body row per child element named ProductsBarcodesData and ignores children
        /// with any other name.
        /// </summary>
        void ProductBarcodesFillingValues(XElement headerXEle)
        {
            foreach (XElement xe in headerXEle.Elements())
            {
                if (xe.Name.ToString() == "ProductsBarcodesData")
                {
                    // ProductId, Barcode, ColorId, SizeId, Qty and Rate are read without a null
                    // check, so a row lacking any of them fails at that point; the other
                    // attributes are optional and leave the row's defaults when absent.
                    HSPMedicinesSalesBodyData _tempProductData = new HSPMedicinesSalesBodyData(this);
                    _tempProductData.Product = lh.GetMasterDataFromDataBaseUsingMstId(xe.Attribute("ProductId").Value);
                    _tempProductData.SKUCode = xe.Attribute("Barcode").Value;
                    _tempProductData.Color = lh.GetCommonMstData(xe.Attribute("ColorId").Value);
                    _tempProductData.Size = lh.GetCommonMstData(xe.Attribute("SizeId").Value);
                    if (xe.Attribute("StyleNo") != null) { _tempProductData.StyleNo = xe.Attribute("StyleNo").Value; }
                    _tempProductData.Qty = Convert.ToDecimal(xe.Attribute("Qty").Value);
                    _tempProductData.Rate = Convert.ToDecimal(xe.Attribute("Rate").Value);
                    if (xe.Attribute("PRate") != null) { _tempProductData.PRate = Convert.ToDecimal(xe.Attribute("PRate").Value); }
                    // One SalesRate attribute feeds both SalesRate and SRate, so the two start out
                    // equal.
                    if (xe.Attribute("SalesRate") != null)
                    {
                        _tempProductData.SalesRate = Convert.ToDecimal(xe.Attribute("SalesRate").Value);
                        _tempProductData.SRate = Convert.ToDecimal(xe.Attribute("SalesRate").Value);
                    }
                    if (xe.Attribute("RatioWithVAT") != null) { _tempProductData.RatioWithVAT = Convert.ToDecimal(xe.Attribute("RatioWithVAT").Value); }
                    if (xe.Attribute("RatioWithoutVAT") != null) { _tempProductData.RatioWithoutVAT = Convert.ToDecimal(xe.Attribute("RatioWithoutVAT").Value); }
                    // Searches grandchildren, one level below the row's own children; if several
                    // are named ProductsData, each overwrites the previous one and the last wins,
                    // and if none exist, unit and amounts keep their defaults.
                    foreach (XElement FEle in xe.Elements().Elements())
                    {
                        if (FEle.Name.ToString() == "ProductsData")
                        {
                            _tempProductData.Unit = lh.GetCommonMstData(FEle.Attribute("UnitId").Value);
                            _tempProductData.Gross = Convert.ToDecimal(FEle.Attribute("Gross").Value);
                            _tempProductData.DiscRate = Convert.ToDecimal(FEle.Attribute("DiscRate").Value);
                            _tempProductData.Disc = Convert.ToDecimal(FEle.Attribute("Disc").Value);
                            _tempProductData.VATRate = Convert.ToDecimal(FEle.Attribute("VATRate").Value);
                            _tempProductData.VAT = Convert.ToDecimal(FEle.Attribute("VAT").Value);
                            _tempProductData.Net = Convert.ToDecimal(FEle.Attribute("Net").Value);
                        }
                    }
                    // Appends without clearing, so calling this twice on the same XML duplicates
                    // every row.
                    _bodyDataSource.Add(_tempProductData);
                }
            }
        }

        /// <summary>
        /// Every child element overwrites the same header and footer fields, so with several
        /// children only the last one's values remain.
        /// </summary>
        public void CollectionValuesFillingProcessForPOS(XElement headerXEle)
        {
            foreach (XElement xe in headerXEle.Elements())
            {
                if (xe.Attribute("CreditVoucherAmount") != null)
                {
                }
                // ExchangeAmount is optional and keeps its current value if absent, while the
                // following attributes are read unconditionally.
                if (xe.Attribute("ExchangeAmount") != null) { _footerData.ExchangeAmount = Convert.ToDecimal(xe.Attribute("ExchangeAmount").Value); }
                _footerData.Roundoff = Convert.ToDecimal(xe.Attribute("Roundoff").Value);
                _footerData.BillValue = Convert.ToDecimal(xe.Attribute("BillValue").Value);
                _headerData.Customer = xe.Attribute("Customer").Value;
                _headerData.MobileNo = xe.Attribute("MobileNo").Value;
                _headerData.Email = xe.Attribute("Email").Value;
                // Convert.ToDateTime parses with the current culture, so the DOB text must match
                // that culture's date format.
                _headerData.DOB = Convert.ToDateTime(xe.Attribute("DOB").Value);
                if (xe.Attribute("InstrumentNo") != null) { }
                if (xe.Attribute("InstrumentDetails") != null) { }
                if (xe.Attribute("CouponAccId") != null) { }
                if (xe.Attribute("CouponsAmount") != null) { }
                _footerData.Card = Convert.ToDecimal(xe.Attribute("Card").Value);
                _footerData.Cash = Convert.ToDecimal(xe.Attribute("Cash").Value);
                _footerData.Refund = Convert.ToDecimal(xe.Attribute("Refund").Value);
            }
        }

        /// <summary>
        /// Sums FinalNet over the exchange rows and rounds to a whole number, with halves going
        /// away from zero: rows of 100.25 and 52.25 give 152.5, stored as 153, and a total of -2.5
        /// becomes -3; an empty list gives 0.
        /// </summary>
        public void UpdateExchangeSummaryData()
        {
            _footerData.ExchangeAmount = decimal.Round(_exchangebodyDataSource.Sum(x => x.FinalNet), 0, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Replaces the list instead of adding to it, which keeps a snapshot of the exchange lines
        /// as they were loaded; every child element is parsed whatever its name, and every
        /// attribute is required.
        /// </summary>
        void BeforeEditingExchangeProductsDataList(XElement XEle)
        {
            beforeEditingExchangeList = new System.Collections.Generic.List<HSPMedicinesSalesExchangeBodyData>();
            foreach (XElement xe in XEle.Elements())
            {
                HSPMedicinesSalesExchangeBodyData _temppd = new HSPMedicinesSalesExchangeBodyData();
                _temppd.VoucherNo = xe.Attribute("VoucherNo").Value;
                _temppd.Barcode = xe.Attribute("Barcode").Value;
                _temppd.Product = lh.GetMasterDataFromDataBaseUsingMstId(xe.Attribute("ProductId").Value);
                // Description is copied from the looked-up product, so it depends on ProductId
                // resolving to a product.
                _temppd.Description = _temppd.Product.Description;
                _temppd.Executive = lh.GetCommonMstData(xe.Attribute("ExecutiveId").Value);
                _temppd.Color = lh.GetCommonMstData(xe.Attribute("ColorId").Value);
                _temppd.Size = lh.GetCommonMstData(xe.Attribute("SizeId").Value);
                _temppd.Qty = Convert.ToDecimal(xe.Attribute("Qty").Value);
                _temppd.CF = Convert.ToDecimal(xe.Attribute("CF").Value);
                _temppd.Rate = Convert.ToDecimal(xe.Attribute("Rate").Value);
                _temppd.Gross = Convert.ToDecimal(xe.Attribute("Gross").Value);
                _temppd.DiscRate = Convert.ToDecimal(xe.Attribute("DiscRate").Value);
                _temppd.Disc = Convert.ToDecimal(xe.Attribute("Disc").Value);
                _temppd.VATRate = Convert.ToDecimal(xe.Attribute("VATRate").Value);
                _temppd.VAT = Convert.ToDecimal(xe.Attribute("VAT").Value);
                _temppd.CSTRate = Convert.ToDecimal(xe.Attribute("CSTRate").Value);
                _temppd.CST = Convert.ToDecimal(xe.Attribute("CST").Value);
                _temppd.Net = Convert.ToDecimal(xe.Attribute("Net").Value);
                // The value is read from the GrossMinusDisc attribute, whose name differs from the
                // property it fills.
                _temppd.GMD = Convert.ToDecimal(xe.Attribute("GrossMinusDisc").Value);
                _temppd.AssVal = Convert.ToDecimal(xe.Attribute("AssVal").Value);
                beforeEditingExchangeList.Add(_temppd);
            }
        }
    }
}
