/*
 * Builds and maintains the invoice's line collection from scanned articles, turns lines into XML
 * elements for barcode stock updates, and checks stock shortfalls. AddingProductsToBody either
 * merges a scan into an existing matching line or appends a new one. Both paths refresh the shared
 * _articlesData.Balance from the header's current branch, location and bin. The XElement builders
 * and the two validation methods read branch, location and storage bin from _headerData, so the
 * header must be filled before they run. The validations walk _bodyDataSource and, as a side
 * effect, write Balance or ReturnBalance back onto each line.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using TalleTor.Constants;
using TalleTor.Helpers;
using BrivaVio;
using TalleTor.FusilEnums;
using System.Xml.Linq;
using System.Data;
using System.Windows;
using TalleTor.DataModel;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PrivoLia.TransactionsModel;



namespace PrivoLia
{
    public partial class RetailSalesInvoicesViewModel
    {
        /// <summary>
        /// Adds one scanned article to _bodyDataSource, or adds its quantity to an existing line.
        /// Articles with a null product or a base-data Id of 0 or less are ignored. The new
        /// bodyData object is built up front but is added only in the no-match branch, so on a
        /// merge it is simply dropped.
        /// </summary>
        public void AddingProductsToBody(RetailSalesInvoicesArticlesData data)
        {
           
            // Product code is read only after the null check below, so a null data.Product is
            // skipped.
            RetailSalesInvoicesBodyData bodyData = new RetailSalesInvoicesBodyData(this);
            bodyData.Product = data.Product;
            
            if (data.Product != null && data.Product.BaseData.Id > 0)
            {
                bodyData.ProductCode = data.Product.BaseData.Code;
               
                // Matching keys off the product's base unit, the same unit a new line takes, so a
                // later scan merges.
                List<RetailSalesInvoicesBodyData> qtyBasedProductView = _bodyDataSource.Where(x => x.Product.Id.Equals(data.Product.Id) &&
                    x.Unit.Id.Equals(data.Product.BaseUnit.Id) && x.Barcode.ToLower().Equals(data.Barcode.ToLower())
                    && x.Rate.Equals(data.Rate) && x.DiscRate.Equals(data.DiscRate)).ToList();
                
                
                // Looked up by the product's base-data Id. Only its IsSerialNoProduct value is
                // used, to stop re-scanning serial items past their available quantity.
                MstBaseUnitData mstBaseUnitData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(data.Product.BaseData.Id);
                
                // A match means the same product, base unit, barcode (compared
                // case-insensitively), rate and discount rate. Only the first match, at index 0,
                // is updated.
                if (qtyBasedProductView != null && qtyBasedProductView.Count > 0)
                {
                    // When IsSerialNoProduct is non-zero, a scan is rejected once the line already
                    // holds the available quantity: with Qty 1 and AvailableQty 1 the message box
                    // shows and nothing changes. When the value is 0, this check is skipped and
                    // the scan always merges.
                    if (!mstBaseUnitData.IsSerialNoProduct.Equals(0L) && qtyBasedProductView[0].Qty >= data.AvailableQty)
                    {
                        DataLibCustomMessageBox customMessageBox = new DataLibCustomMessageBox(MessageType.Info, "Already Scanned or Qty exceeded.");
                        
                        customMessageBox.ShowDialog();
                        
                        // Returning here leaves both the line and _articlesData.Balance unchanged.
                        return;
                    }
                    qtyBasedProductView[0].Qty = qtyBasedProductView[0].Qty + data.Qty;
                    // Balance is fetched again for the header's branch, location and bin instead
                    // of being adjusted by the added quantity.
                    qtyBasedProductView[0].Balance = qtyBasedProductView[0].GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.BaseData.Id, _headerData.Location.Id,_headerData.StorageBin.Id, qtyBasedProductView[0].Product);

                    // When the header's bin equals EditBinId, the line's PendingRaisedQty is added
                    // back. For example, a fetched balance of 3 with 2 pending gives 5.
                    if (_headerData.StorageBin.Id.Equals(_headerData.EditBinId))
                    {
                        qtyBasedProductView[0].Balance = qtyBasedProductView[0].Balance + qtyBasedProductView[0].PendingRaisedQty;
                    }
                    // _articlesData.Balance is kept equal to the merged line's balance.
                    _articlesData.Balance = qtyBasedProductView[0].Balance;
                    
                }
                else
                {
                    bodyData.PurchaseRate = data.PurchaseRate;
                    bodyData.Qty = data.Qty;
                    bodyData.Margin = data.Margin;
                    bodyData.Unit = data.Product.BaseUnit;
                    bodyData.Description = data.Description;
                    bodyData.HSN = data.HSN;
                    SetProductGroup(bodyData,data.Product);
                    // This copied balance is replaced further down by a fresh lookup for the
                    // header's branch, location and bin.
                    bodyData.Balance = data.Balance;
                    bodyData.Executive = data.Executive;
                    // With barcode images enabled, the line uses the scanned barcode's image path
                    // and carries its Image object. Otherwise it falls back to the product's own
                    // ImagePath, and Image is not set here.
                    if (TalleTor.Constants.LoginUserOptions.EnableBarcodeImage)
                    {
                        bodyData.ImagePath = data.BarcodeImage;
                        bodyData.Image = data.Image;
                    }
                    else
                    {
                        bodyData.ImagePath = bodyData.Product.ImagePath;
                    }
                    bodyData.Barcode = data.Barcode;
                    bodyData.BarcodeImage = data.BarcodeImage;
                    bodyData.Color = data.Color;
                    bodyData.Size = data.Size;
                    bodyData.ProductBrand = data.ProductBrand;
                    bodyData.ProductCategory = data.ProductCategory;
                    bodyData.ProductSubCategory = data.ProductSubCategory;
                    bodyData.ProductType = data.ProductType;
                    bodyData.ProductSubType = data.ProductSubType;
                    bodyData.ProductStyle = data.ProductStyle;
                    bodyData.StyleNo = data.StyleNo;
                    bodyData.PartNo2 = data.PartNo2;
                    bodyData.ProductVariant = data.ProductVariant;
                    bodyData.Qty = data.Qty;
                    bodyData.Rate = data.Rate;
                    bodyData.MRP = data.MRP;
                    bodyData.IncRate = data.IncRate;
                    bodyData.DiscRate = data.DiscRate;
                    bodyData.Disc = data.Disc;
                    bodyData.VATRate = data.VATRate;
                    bodyData.CSTRate = data.CSTRate;
                    bodyData.Executive = data.Executive;
                    bodyData.AddlCommissionRate = data.AddlCommissionRate;
                    // The sales account comes from the header, not the article, so each new line
                    // takes the header's current account.
                    bodyData.SalesAccount = _headerData.SalesAccount;
                    // Unlike the merge path, no EditBinId adjustment is made to this balance.
                    bodyData.Balance = bodyData.GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.BaseData.Id, _headerData.Location.Id, _headerData.StorageBin.Id, bodyData.Product);
                    _articlesData.Balance = bodyData.Balance;
                    // The line is added last, after all of its fields and its balance are set.
                    _bodyDataSource.Add(bodyData);
                }
            }
        }

        /// <summary>
        /// Appends each scheme row as given, without the merging or balance lookup that scanned
        /// articles get. A null or empty collection adds nothing.
        /// </summary>
        public void AddingSchemesDataToBody(ObservableCollection<RetailSalesInvoicesBodyData> schemeDataSource)
        {
            if (schemeDataSource != null && schemeDataSource.Count > 0)
            {
                foreach (var data in schemeDataSource)
                {
                    _bodyDataSource.Add(data);
                }
            }
        }

        /// <summary>
        /// Serializes one line as a ProductsBarcodeData element holding the product's
        /// classification Ids, barcode, quantity, pricing and the header's branch, location and
        /// bin. Each referenced property (brand, category, size, color, variant and so on) must be
        /// non-null, because its Id is read directly.
        /// </summary>
        public XElement GetProductsDataXElementForBarcodeUpDating(RetailSalesInvoicesBodyData data)
        {
            XElement xEle = new XElement("ProductsBarcodeData",
                                          new XAttribute("ProductId", data.Product.BaseData.Id),
                                          new XAttribute("BrandId", data.ProductBrand.Id),
                                          new XAttribute("CategoryId", data.ProductCategory.Id),
                                          new XAttribute("SubCategoryId", data.ProductSubCategory.Id),
                                          new XAttribute("TypeId", data.ProductType.Id),
                                          new XAttribute("SubTypeId", data.ProductSubType.Id),
                                          new XAttribute("StyleId", data.ProductStyle.Id),
                                          new XAttribute("SizeId", data.Size.Id),
                                          new XAttribute("StyleNo", data.StyleNo),
                                          new XAttribute("Barcode", data.Barcode),
                                          new XAttribute("ColorId", data.Color.Id),
                                          new XAttribute("Qty", data.Qty),
                                          new XAttribute("Rate", data.Rate),
                                          new XAttribute("DiscRate", data.DiscRate),
                                          new XAttribute("LocationId", _headerData.Location.Id),
                                          new XAttribute("VariantId", data.ProductVariant.Id),
                                          new XAttribute("AddlCommissionRate", data.AddlCommissionRate),
                                          new XAttribute("BranchId", _headerData.Branch.BaseData.Id),
                                          new XAttribute("BinId", _headerData.StorageBin.Id),
                                          new XAttribute("PartNo2", data.PartNo2),
                                          new XAttribute("MRP",data.MRP));
            return xEle;
        }

        /// <summary>
        /// The attributes and their order are identical to the edit-or-delete builder. The only
        /// difference in the element is its ProductsBarcodeSalesData name.
        /// </summary>
        public XElement GetUniqueProductBarcodeXElementForSave(RetailSalesInvoicesBodyData data)
        {
            string _imagePath = string.Empty;
            XElement xEle;
            if (TalleTor.Constants.LoginUserOptions.EnableBarcodeImage)
            {
                if (!string.IsNullOrEmpty(data.BarcodeImage))
                {
                    string appPath = AppDomain.CurrentDomain.BaseDirectory;
                    _imagePath = data.BarcodeImage.Remove(0, appPath.Length);
                }
            }
           


            xEle = new XElement("ProductsBarcodeSalesData",
                                          new XAttribute("Barcode", data.Barcode),
                                          new XAttribute("ProductId", data.Product.BaseData.Id),
                                          new XAttribute("ColorId", data.Color.Id),
                                          new XAttribute("SizeId", data.Size.Id),
                                          new XAttribute("BrandId", data.ProductBrand.Id),
                                          new XAttribute("CategoryId", data.ProductCategory.Id),
                                          new XAttribute("SubCategoryId", data.ProductSubCategory.Id),
                                          new XAttribute("TypeId", data.ProductType.Id),
                                          new XAttribute("SubTypeId", data.ProductSubType.Id),
                                          new XAttribute("StyleId", data.ProductStyle.Id),
                                          new XAttribute("VariantId", data.ProductVariant.Id),
                                          new XAttribute("Qty", data.Qty),
                                          new XAttribute("Rate", data.Rate),
                                          new XAttribute("StyleNo", data.StyleNo),
                                          new XAttribute("DiscRate", data.DiscRate),
                                          new XAttribute("AddlCommissionRate", data.AddlCommissionRate),
                                          new XAttribute("PartNo2", data.PartNo2),
                                          new XAttribute("MRP",data.MRP),
                                          new XAttribute("BranchId", _headerData.Branch.BaseData.Id),
                                          new XAttribute("LocationId", _headerData.Location.Id),
                                          new XAttribute("BinId", _headerData.StorageBin.Id));
            return xEle;
        }

        /// <summary>
        /// Shares the ProductsBarcodeData element name with the barcode-updating and exchange
        /// builders, but uses the same attribute order as the save builder.
        /// </summary>
        public XElement GetUniqueProductBarcodeXElementForEditOrDelete(RetailSalesInvoicesBodyData data)
        {
            XElement xEle = new XElement("ProductsBarcodeData",
                                          new XAttribute("Barcode", data.Barcode),
                                          new XAttribute("ProductId", data.Product.BaseData.Id),
                                          new XAttribute("ColorId", data.Color.Id),
                                          new XAttribute("SizeId", data.Size.Id),
                                          new XAttribute("BrandId", data.ProductBrand.Id),
                                          new XAttribute("CategoryId", data.ProductCategory.Id),
                                          new XAttribute("SubCategoryId", data.ProductSubCategory.Id),
                                          new XAttribute("TypeId", data.ProductType.Id),
                                          new XAttribute("SubTypeId", data.ProductSubType.Id),
                                          new XAttribute("StyleId", data.ProductStyle.Id),
                                          new XAttribute("VariantId", data.ProductVariant.Id),
                                          new XAttribute("Qty", data.Qty),
                                          new XAttribute("Rate", data.Rate),
                                          new XAttribute("StyleNo", data.StyleNo),
                                          new XAttribute("DiscRate", data.DiscRate),
                                          new XAttribute("AddlCommissionRate", data.AddlCommissionRate),
                                          new XAttribute("PartNo2", data.PartNo2),
                                          new XAttribute("MRP",data.MRP),
                                          new XAttribute("BranchId", _headerData.Branch.BaseData.Id),
                                          new XAttribute("LocationId", _headerData.Location.Id),
                                          new XAttribute("BinId", _headerData.StorageBin.Id));
            return xEle;
        }

        /// <summary>
        /// Builds the same element from an exchange row, whose classification properties are named
        /// Brand, Category, Type and so on. AddlCommissionRate is always written as decimal zero,
        /// whatever the row holds.
        /// </summary>
        public XElement GetUniqueProductBarcodeXElementForExchange(RetailExchangeData data)
        {
            XElement xEle = new XElement("ProductsBarcodeData",
                                          new XAttribute("Barcode", data.Barcode),
                                          new XAttribute("ProductId", data.Product.BaseData.Id),
                                          new XAttribute("ColorId", data.Color.Id),
                                          new XAttribute("SizeId", data.Size.Id),
                                          new XAttribute("BrandId", data.Brand.Id),
                                          new XAttribute("CategoryId", data.Category.Id),
                                          new XAttribute("SubCategoryId", data.SubCategory.Id),
                                          new XAttribute("TypeId", data.Type.Id),
                                          new XAttribute("SubTypeId", data.SubType.Id),
                                          new XAttribute("StyleId", data.Style.Id),
                                          new XAttribute("VariantId", data.Variant.Id),
                                          new XAttribute("Qty", data.Qty),
                                          new XAttribute("Rate", data.Rate),
                                          new XAttribute("StyleNo", data.StyleNo),
                                          new XAttribute("DiscRate", data.DiscRate),
                                          new XAttribute("AddlCommissionRate", decimal.Zero),
                                          new XAttribute("PartNo2", data.PartNo2),
                                          new XAttribute("MRP",data.MRP),
                                          new XAttribute("BranchId", _headerData.Branch.BaseData.Id),
                                          new XAttribute("LocationId", _headerData.Location.Id),
                                          new XAttribute("BinId", _headerData.StorageBin.Id));
            return xEle;
        }
        /// <summary>
        /// Returns one entry per product name whose stock falls short. With both negative-stock
        /// options off, it returns an empty list without touching any line. Otherwise each line's
        /// Balance is overwritten with the fetched balance, plus its PendingRaisedQty when the
        /// header's bin equals EditBinId.
        /// </summary>
        public List<NegativeBalancesData> DoNotAllowNegativeStockValidation()
        {
            List<NegativeBalancesData> negativeBalancesDataSource = new List<NegativeBalancesData>();

            if (LoginUserOptions.EnableNegativeStockWarnings || LoginUserOptions.DoNotAllowNegativeStock)
            {
                foreach (var data in _bodyDataSource)
                {
                    decimal _balance = data.GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.BaseData.Id, _headerData.Location.Id,_headerData.StorageBin.Id, data.Product);
                    decimal _pendingQty = 0, _qty = 0;

                    // For these three barcode types, each line is checked on its own quantity. Any
                    // other type is checked on the total Qty and PendingRaisedQty of all lines
                    // with the same product Id. Example: a balance of 5 and two such lines of 3
                    // and 4 give a _qty of 7, so the product is flagged.
                    if (data.IsSerialNoProduct.Equals((long)Convert.ToInt32(BarcodeTypeId.None)) ||
                    data.IsSerialNoProduct.Equals((long)Convert.ToInt32(BarcodeTypeId.SerialProduct)) ||
                    data.IsSerialNoProduct.Equals((long)Convert.ToInt32(BarcodeTypeId.MultiColorProduct)))
                    {
                        _qty = data.Qty;
                        _pendingQty = data.PendingRaisedQty;
                    }
                    else
                    {
                        _qty = this._bodyDataSource.Where(x => x.Product.Id.Equals(data.Product.Id)).Sum(x => x.Qty);
                        _pendingQty = this._bodyDataSource.Where(x => x.Product.Id.Equals(data.Product.Id)).Sum(x => x.PendingRaisedQty);
                    }

                    data.Balance = _balance;

                    // The line's Balance gets its own PendingRaisedQty, while the comparison
                    // figure gets _pendingQty, which is the product-wide sum for aggregated types.
                    // Continuing the example with pending quantities of 1 and 1, _balance becomes
                    // 7, and 7 is not below 7, so nothing is flagged.
                    if (_headerData.StorageBin != null && _headerData.StorageBin.Id == _headerData.EditBinId)
                    {
                        data.Balance = data.Balance + data.PendingRaisedQty;
                        _balance = _balance + _pendingQty;
                    }

                    // A shortfall is either a balance already below zero or a balance smaller than
                    // the quantity on the invoice.
                    if (_balance < 0 || _balance < _qty)
                    {
                       
                        // Entries are deduplicated by product name. An aggregated product reached
                        // once per line appears only once, and so do different products that share
                        // a name.
                        if (negativeBalancesDataSource != null && negativeBalancesDataSource.Where(x => x.Product.Equals(data.Product.Name)).Count() == 0)
                        {
                            NegativeBalancesData neg = new NegativeBalancesData();
                            neg.Product = data.Product.Name;
                            neg.Description = data.Product.Description;
                            
                            negativeBalancesDataSource.Add(neg);


                        }


                    }
                }
            }


            return negativeBalancesDataSource;
        }


        /// <summary>
        /// Runs the same check as the sales validation, but against the return balance fetched by
        /// storage bin and product only. The result is written into each line's ReturnBalance
        /// instead of Balance.
        /// </summary>
        public List<NegativeBalancesData> DoNotAllowNegativeStockValidationForReturns()
        {
            List<NegativeBalancesData> negativeBalancesDataSource = new List<NegativeBalancesData>();

            if (LoginUserOptions.EnableNegativeStockWarnings || LoginUserOptions.DoNotAllowNegativeStock)
            {
                foreach (var data in _bodyDataSource)
                {
                    decimal _balance = data.GetBarcodeProductReturnBalanceByBranchAndLocation(_headerData.StorageBin.Id, data.Product);
                    decimal _pendingQty = 0, _qty = 0;


                    if (data.IsSerialNoProduct.Equals((long)Convert.ToInt32(BarcodeTypeId.None)) ||
                    data.IsSerialNoProduct.Equals((long)Convert.ToInt32(BarcodeTypeId.SerialProduct)) ||
                    data.IsSerialNoProduct.Equals((long)Convert.ToInt32(BarcodeTypeId.MultiColorProduct)))
                    {
                        _qty = data.Qty;
                        _pendingQty = data.PendingRaisedQty;
                    }
                    else
                    {
                        _qty = this._bodyDataSource.Where(x => x.Product.Id.Equals(data.Product.Id)).Sum(x => x.Qty);
                        _pendingQty = this._bodyDataSource.Where(x => x.Product.Id.Equals(data.Product.Id)).Sum(x => x.PendingRaisedQty);
                    }

                    data.ReturnBalance = _balance;

                    // As in the sales check, ReturnBalance takes the line's own pending quantity,
                    // while the comparison uses _pendingQty.
                    if (_headerData.StorageBin != null && _headerData.StorageBin.Id == _headerData.EditBinId)
                    {
                        data.ReturnBalance = data.ReturnBalance + data.PendingRaisedQty;
                        _balance = _balance + _pendingQty;
                    }




                    if (_balance < 0 || _balance < _qty)
                    {
                        

                        // The list holds one entry per product name, as in the sales check.
                        if (negativeBalancesDataSource != null && negativeBalancesDataSource.Where(x => x.Product.Equals(data.Product.Name)).Count() == 0)
                        {
                            NegativeBalancesData neg = new NegativeBalancesData();
                            neg.Product = data.Product.Name;
                            neg.Description = data.Product.Description;
                           
                            negativeBalancesDataSource.Add(neg);
                        }


                    }
                }
            }


            return negativeBalancesDataSource;
        }


    }
}
