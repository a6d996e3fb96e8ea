/*
 * Builds the XML payloads for saving purchase-voucher rows. Each method walks one row collection
 * and returns a root element (Products or ProductsBarcode) holding one child per row, with every
 * column written as an attribute. Two methods take a caller-supplied list for import saves. The
 * others read the view model's own collections: _bodyDataSource, _debodyDataSource and
 * _retailPurchaseVouchersProductsBodyDataSource. Every method stamps each child with _menuItemId,
 * _transId and ids taken from _headerData, so those fields must be set before any of them is
 * called, and row numbers restart at 1 in each call.
 */
using System.Windows;
using System;
using System.Xml.Linq;
using System.Collections.Generic;
using System.Data.SqlClient;
using TalleTor;
using System.Drawing;
using System.Drawing.Imaging;
using System.Data.OleDb;
using System.Windows.Documents;
using System.Windows.Media.Media3D;
using System.ComponentModel;
using System.Data.SqlTypes;
using Newtonsoft.Json;

namespace PrivoLia
{
    public partial class RetailPurchaseVouchersABViewModel
    {
        /// <summary>
        /// Builds the Products element for an import save from the given rows, numbering them 1, 2,
        /// 3 in list order and writing that number back into each row's RNo, so the caller's list
        /// is changed. Every row is emitted, with no check on product or quantity. An empty list
        /// yields an empty Products element, and a null list throws when the loop starts.
        /// </summary>
        public XElement GetProductsDataXElementForRetailPurchaseVouchersForImportSave(List<RetailPurchaseVouchersBodyData> filterList)
        {
            // Running row number, incremented before use so the first row gets 1.
            int rNo = 0;
            // Root element that collects one ProductsData child per input row, in list order.
            XElement productData = new XElement("Products");

            foreach (RetailPurchaseVouchersBodyData row in filterList)
            {
                #region Xml

                rNo++;

                // Writing the number back keeps the row and its XML element in agreement on RNo
                // after the call.
                row.RNo = rNo;
                // Stays empty unless the option below is on and the row has an image path, and
                // always ends up in Narration4.
                string path = string.Empty;
                // When the option is off, Narration4 is written empty even if the row carries an
                // image path.
                if (TalleTor.Constants.LoginUserOptions.EnableBarcodeImage)
                {
                    if (!string.IsNullOrEmpty(row.ImagePath))
                    {
                        string appPath = AppDomain.CurrentDomain.BaseDirectory;
                        // Drops as many leading characters as the base directory has, leaving a
                        // path relative to it. For example, base C:\App\ (7 characters) with
                        // ImagePath C:\App\Img\a.png gives Img\a.png. The prefix itself is not
                        // compared, and an ImagePath shorter than the base directory makes Remove
                        // throw ArgumentOutOfRangeException.
                        path = row.ImagePath.Remove(0, appPath.Length);
                    }
                }

                // Several attributes carry row values under other names: AddlDiscRate and AddlDisc
                // take Margin and SalesRate, ServiceTaxRate and ServiceTax take LBTRate and LBT,
                // BeatId takes SizeOrderNo, RouteId takes ReferenceRNo, and LineInfo takes
                // BarcodeNumber. Numbers are converted through XmlConvert, so they are
                // culture-invariant; 0.00 is written as 0. DueDate is a full XML dateTime with the
                // time of the call, while Date1 to Date3 are date-only yyyy-MM-dd strings.
                XElement productData1 = new XElement("ProductsData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("RNo", rNo),
                new XAttribute("PendingId", 0),
                new XAttribute("PriceListId", _headerData.PriceList.Id),
                new XAttribute("ProductId", row.Product.BaseData.Id),
                new XAttribute("ContraAccountId", row.ContraAccount.BaseData.Id),
                new XAttribute("UnitId", row.Product.BaseUnit.Id),
                new XAttribute("Qty", row.Qty),
                new XAttribute("CF", 1),
                new XAttribute("FreeUnitId", 0),
                new XAttribute("FreeQty", 0),
                new XAttribute("FreeCF", 0),
                new XAttribute("MRP", row.MRP),
                new XAttribute("MRPAmount", row.MRP),
                new XAttribute("Rate", row.Rate),
                new XAttribute("Gross", row.Gross),
                new XAttribute("DiscRate", row.DiscRate),
                new XAttribute("Disc", row.Disc),
                new XAttribute("AddlDiscRate", row.Margin),
                new XAttribute("AddlDisc", row.SalesRate),
                new XAttribute("GrossMinusDisc", row.GrossMinusDisc),
                new XAttribute("AssVal", row.AssVal),
                new XAttribute("ServiceTaxRate", row.LBTRate),
                new XAttribute("ServiceTax", row.LBT),
                new XAttribute("BEDRate", 0.00),
                new XAttribute("BED", 0.00),
                new XAttribute("EdCessRate", row.EdCessRate),
                new XAttribute("EdCess", row.EdCess),
                new XAttribute("SHEdCessRate", row.SHEdCessRate),
                new XAttribute("SHEdCess", row.SHEdCess),
                new XAttribute("CSTRate", row.CSTRate),
                new XAttribute("CST", row.CST),
                new XAttribute("VATRate", row.VATRate),
                new XAttribute("VAT", row.VAT),
                new XAttribute("Net", row.Net),
                new XAttribute("LocationId", 0),
                new XAttribute("WarehouseId", 0),
                new XAttribute("AgentId", 0),
                new XAttribute("TransporterId", 0),
                new XAttribute("ExecutiveId", row.Executive.Id),
                new XAttribute("DepartmentId", 0),
                new XAttribute("DivisionId", 0),
                new XAttribute("ProjectId", 0),
                new XAttribute("ProfitCentreId", 0),
                new XAttribute("CostCentreId", 0),
                new XAttribute("BinId", _headerData.StorageBin.Id),
                new XAttribute("AreaId", 0),
                new XAttribute("BeatId", row.SizeOrderNo),
                new XAttribute("RouteId", row.ReferenceRNo),
                new XAttribute("LineInfo", row.BarcodeNumber),
                new XAttribute("SizeId", row.SizeCommonmstData.Id),
                new XAttribute("DueDate", DateTime.Now),
                new XAttribute("ColorId", row.Color.Id),
                new XAttribute("Narration1", string.Empty),
                new XAttribute("Narration2", string.Empty),
                new XAttribute("Narration3", string.Empty),
                new XAttribute("Narration4", path),
                new XAttribute("Narration5", string.Empty),
                new XAttribute("Date1", DateTime.Now.ToString("yyyy-MM-dd")),
                new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                new XAttribute("CustomsDutyRate", decimal.Zero),
                new XAttribute("CustomsDuty", decimal.Zero),
                new XAttribute("AddlDutyRate", decimal.Zero),
                new XAttribute("AddlDuty", decimal.Zero),
                new XAttribute("TypeId", 0),
                new XAttribute("SubTypeId", 0),
                new XAttribute("StyleId", 0),
                new XAttribute("VariantId", 0),
                new XAttribute("MarginRate", decimal.Zero),
                new XAttribute("SDiscRate", decimal.Zero),
                new XAttribute("RackId", 0),
                new XAttribute("StyleNo", string.Empty),
                new XAttribute("UPLUG", 0)
                );

                productData.Add(productData1);

                #endregion
            }
            return productData;
        }

        /// <summary>
        /// Builds the Products element from _bodyDataSource, skipping rows with no product or no
        /// positive quantity and numbering only the rows it keeps, so RNo has no gaps. Unlike the
        /// import builder, it leaves row.RNo untouched and writes the row's PendingId. It also
        /// sends STRate and ST in BEDRate and BED, and fixes ServiceTax, ExecutiveId, BeatId and
        /// RouteId at zero.
        /// </summary>
        public XElement GetProductsDataXElementForBranchTransffers()
        {
            int rNo = 0;
            XElement productData = new XElement("Products");

            foreach (RetailPurchaseVouchersABBodyData row in _bodyDataSource)
            {
                // rNo counts emitted rows, so this caps the output at Count - 1 elements. With 5
                // valid rows, rows 1 to 4 pass (rNo 0 to 3 is less than 4), and the fifth sees rNo
                // 4 and is dropped. If row 2 were invalid instead, rows 1, 3, 4 and 5 would all be
                // emitted.
                if (rNo < _bodyDataSource.Count - 1)
                {
                    // A row whose product id is zero or negative, or whose quantity is zero or
                    // negative, produces nothing and does not advance rNo.
                    if (!(row.Product.BaseData.Id <= 0 || row.Qty <= 0))
                    {
                        // Incremented only for kept rows, so numbering stays consecutive.
                        rNo++;
                        // Here LineInfo carries the row's Barcode and SizeId comes from BaseSize.
                        // The import builder uses BarcodeNumber and SizeCommonmstData for these
                        // instead.
                        XElement productData1 = new XElement("ProductsData",
                            new XAttribute("MenuItemId", _menuItemId),
                            new XAttribute("TransId", _transId),
                            new XAttribute("RNo", rNo),
                            new XAttribute("PendingId", row.PendingId),
                            new XAttribute("PriceListId", _headerData.PriceList.Id),
                            new XAttribute("ProductId", row.Product.BaseData.Id),
                            new XAttribute("ContraAccountId", row.ContraAccount.BaseData.Id),
                            new XAttribute("UnitId", row.Product.BaseUnit.Id),
                            new XAttribute("Qty", row.Qty),
                            new XAttribute("CF", 1),
                            new XAttribute("FreeUnitId", 0),
                            new XAttribute("FreeQty", 0),
                            new XAttribute("FreeCF", 0),
                            new XAttribute("MRP", row.MRP),
                            new XAttribute("MRPAmount", row.MRP),
                            new XAttribute("Rate", row.Rate),
                            new XAttribute("Gross", row.Gross),
                            new XAttribute("DiscRate", row.DiscRate),
                            new XAttribute("Disc", row.Disc),
                            new XAttribute("AddlDiscRate", row.Margin),
                            new XAttribute("AddlDisc", row.SalesRate),
                            new XAttribute("GrossMinusDisc", row.GrossMinusDisc),
                            new XAttribute("AssVal", row.AssVal),
                            new XAttribute("ServiceTaxRate", 0.00),
                            new XAttribute("ServiceTax", 0.00),
                            new XAttribute("BEDRate", row.STRate), //Sale TaxRate
                            new XAttribute("BED", row.ST), //Sale Tax
                            new XAttribute("EdCessRate", row.EdCessRate),
                            new XAttribute("EdCess", row.EdCess),
                            new XAttribute("SHEdCessRate", row.SHEdCessRate),
                            new XAttribute("SHEdCess", row.SHEdCess),
                            new XAttribute("CSTRate", row.CSTRate),
                            new XAttribute("CST", row.CST),
                            new XAttribute("VATRate", row.VATRate),
                            new XAttribute("VAT", row.VAT),
                            new XAttribute("Net", row.Net),
                            new XAttribute("LocationId", 0),
                            new XAttribute("WarehouseId", 0),
                            new XAttribute("AgentId", 0),
                            new XAttribute("TransporterId", 0),
                            new XAttribute("ExecutiveId", 0),
                            new XAttribute("DepartmentId", 0),
                            new XAttribute("DivisionId", 0),
                            new XAttribute("ProjectId", 0),
                            new XAttribute("ProfitCentreId", 0),
                            new XAttribute("CostCentreId", 0),
                            new XAttribute("BinId", _headerData.StorageBin.Id),
                            new XAttribute("AreaId", 0),
                            new XAttribute("BeatId", 0),
                            new XAttribute("RouteId", 0),
                            new XAttribute("LineInfo", row.Barcode),
                            new XAttribute("SizeId", row.BaseSize.BaseData.Id),
                            new XAttribute("ColorId", row.Color.Id),
                            new XAttribute("DueDate", DateTime.Now),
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
                            new XAttribute("AddlDuty", decimal.Zero),
                            new XAttribute("TypeId", 0),
                            new XAttribute("SubTypeId", 0),
                            new XAttribute("StyleId", 0),
                            new XAttribute("VariantId", 0),
                            new XAttribute("MarginRate", decimal.Zero),
                            new XAttribute("SDiscRate", decimal.Zero),
                            new XAttribute("RackId", 0),
                            new XAttribute("StyleNo", string.Empty),
                            new XAttribute("UPLUG", 0)
                        );

                        // Only kept rows reach this point, so the final child count equals the
                        // final rNo.
                        productData.Add(productData1);
                    }
                }
            }

            return productData;
        }

        /// <summary>
        /// Builds the ProductsBarcode element from _debodyDataSource, with one child per row, no
        /// filtering and numbering from 1. Each child points back to its product row through
        /// RefRowNo, and LocationId comes from the header rather than the row.
        /// </summary>
        public XElement GetProductsBarcodeDataXElementRowWise()
        {
            XElement productsBarcode = new XElement("ProductsBarcode");

            int rNo = 0;
            // The row's position in _debodyDataSource, not any number stored on the row, becomes
            // its RNo.
            foreach (RPVDetailsData row in _debodyDataSource)
            {
                rNo++;

                // Unlike the retail voucher variants below, this element has no AddlCommissionRate
                // or MRP attribute and writes PartNo2 as an empty string. BatchId and PendingId
                // are fixed at zero.
                XElement productsBarcodeData = new XElement("ProductsBarcodeData",
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _transId),
                    new XAttribute("RNo", rNo),
                    new XAttribute("RefRowNo", row.ReferenceRNo),
                    new XAttribute("Barcode", row.BarcodeNumber),
                    new XAttribute("PendingId", 0),
                    new XAttribute("ProductId", row.Product.BaseData.Id),
                    new XAttribute("BatchId", 0),
                    new XAttribute("ColorId", row.Color.Id),
                    new XAttribute("SizeId", row.Size.BaseData.Id),
                    new XAttribute("BrandId", row.Brand.Id),
                    new XAttribute("CategoryId", row.Category.Id),
                    new XAttribute("SubCategoryId", row.SubCategory.Id),
                    new XAttribute("TypeId", row.Type.Id),
                    new XAttribute("SubTypeId", row.SubType.Id),
                    new XAttribute("StyleId", row.Style.Id),
                    new XAttribute("VariantId", row.Variant.Id),
                    new XAttribute("Qty", row.Qty),
                    new XAttribute("Rate", row.Rate),
                    new XAttribute("Margin", row.Margin),
                    new XAttribute("StyleNo", row.StyleNo),
                    new XAttribute("SalesRate", row.SalesRate),
                    new XAttribute("LocationId", _headerData.Location.Id),
                    new XAttribute("SDiscRate", row.SDiscRate),
                    new XAttribute("PartNo2", string.Empty)
                    );

                productsBarcode.Add(productsBarcodeData);
            }

            return productsBarcode;
        }

        /// <summary>
        /// Uses the same layout as the import variant below but reads
        /// _retailPurchaseVouchersProductsBodyDataSource instead of a passed list. Every row is
        /// emitted and numbered from 1, and the rows are not modified.
        /// </summary>
        public XElement GetProductsBarcodeDataXElementRowWiseForRetailPurhaseVouchers()
        {
            XElement productsBarcode = new XElement("ProductsBarcode");

            int rNo = 0;
            foreach (RetailPurchaseVouchersBodyData row in _retailPurchaseVouchersProductsBodyDataSource)
            {
                rNo++;

                // SizeId comes from SizeCommonmstData, matching the SizeId written by the import
                // Products builder. RefRowNo comes from ReferenceRNo, which that builder also
                // writes into RouteId.
                XElement productsBarcodeData = new XElement("ProductsBarcodeData",
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _transId),
                    new XAttribute("RNo", rNo),
                    new XAttribute("RefRowNo", row.ReferenceRNo),
                    new XAttribute("Barcode", row.BarcodeNumber),
                    new XAttribute("PendingId", 0),
                    new XAttribute("ProductId", row.Product.BaseData.Id),
                    new XAttribute("BatchId", 0),
                    new XAttribute("ColorId", row.Color.Id),
                    new XAttribute("SizeId", row.SizeCommonmstData.Id),
                    new XAttribute("BrandId", row.Brand.Id),
                    new XAttribute("CategoryId", row.Category.Id),
                    new XAttribute("SubCategoryId", row.SubCategory.Id),
                    new XAttribute("TypeId", row.Type.Id),
                    new XAttribute("SubTypeId", row.SubType.Id),
                    new XAttribute("StyleId", row.Style.Id),
                    new XAttribute("VariantId", row.Variant.Id),
                    new XAttribute("Qty", row.Qty),
                    new XAttribute("Rate", row.Rate),
                    new XAttribute("Margin", row.Margin),
                    new XAttribute("StyleNo", row.StyleNo),
                    new XAttribute("SalesRate", row.SalesRate),
                    new XAttribute("LocationId", _headerData.Location.Id),
                    new XAttribute("SDiscRate", row.SDiscRate),
                    new XAttribute("AddlCommissionRate", row.AddlCommissionRate),
                    new XAttribute("PartNo2", row.PartNo2),
                    new XAttribute("MRP", row.MRP)
                    );

                productsBarcode.Add(productsBarcodeData);
            }

            return productsBarcode;
        }


        /// <summary>
        /// Builds the barcode element for an import save from a caller-supplied list, like
        /// GetProductsDataXElementForRetailPurchaseVouchersForImportSave. Both methods number rows
        /// in list order from 1, so given the same list their RNo values line up between the
        /// Products and ProductsBarcode elements. Unlike that method, this one does not write RNo
        /// back to the rows.
        /// </summary>
        public XElement GetProductsBarcodeDataXElementRowWiseForRetailPurhaseVouchersForImportSave(List<RetailPurchaseVouchersBodyData> filterList)
        {
            XElement productsBarcode = new XElement("ProductsBarcode");

            // Local counter, independent of row.RNo, starting at 0 and incremented before the
            // first element is built.
            int rNo = 0;
            foreach (RetailPurchaseVouchersBodyData row in filterList)
            {
                rNo++;

                XElement productsBarcodeData = new XElement("ProductsBarcodeData",
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _transId),
                    new XAttribute("RNo", rNo),
                    new XAttribute("RefRowNo", row.ReferenceRNo),
                    new XAttribute("Barcode", row.BarcodeNumber),
                    new XAttribute("PendingId", 0),
                    new XAttribute("ProductId", row.Product.BaseData.Id),
                    new XAttribute("BatchId", 0),
                    new XAttribute("ColorId", row.Color.Id),
                    new XAttribute("SizeId", row.SizeCommonmstData.Id),
                    new XAttribute("BrandId", row.Brand.Id),
                    new XAttribute("CategoryId", row.Category.Id),
                    new XAttribute("SubCategoryId", row.SubCategory.Id),
                    new XAttribute("TypeId", row.Type.Id),
                    new XAttribute("SubTypeId", row.SubType.Id),
                    new XAttribute("StyleId", row.Style.Id),
                    new XAttribute("VariantId", row.Variant.Id),
                    new XAttribute("Qty", row.Qty),
                    new XAttribute("Rate", row.Rate),
                    new XAttribute("Margin", row.Margin),
                    new XAttribute("StyleNo", row.StyleNo),
                    new XAttribute("SalesRate", row.SalesRate),
                    new XAttribute("LocationId", _headerData.Location.Id),
                    new XAttribute("SDiscRate", row.SDiscRate),
                    new XAttribute("AddlCommissionRate", row.AddlCommissionRate),
                    new XAttribute("PartNo2", row.PartNo2),
                    new XAttribute("MRP", row.MRP)
                    );

                productsBarcode.Add(productsBarcodeData);
            }

            return productsBarcode;
        }

    }
}
