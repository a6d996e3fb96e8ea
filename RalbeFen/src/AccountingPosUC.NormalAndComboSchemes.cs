using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace RalbeFen {
    
    
    public partial class AccountingPosUC : System.Windows.Controls.UserControl, TalleTor.Rules.ITransaction, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector {
        
        /// <summary>
        /// Sets the fixed discount schemes in the product data.
        /// </summary>
        /// <param name="schemeData">The scheme data.</param>
        private void SetNormalSchemes(string schemeData) {
            try {
                
                var resetDiscRate = _viewModel._bodyDataSource.Select(y => { if (y.TemporaryDiscRate > 0)y.DiscRate = y.TemporaryDiscRate; y.TemporaryDiscRate = 0; y.TempFreeQty = 0; y.FreeQtyGiven = false; return y; }).ToList();
                var searchItems = _viewModel._bodyDataSource.Select(y => { y.DiscRate = y.DiscRate; return y; }).ToList();
                if (!string.IsNullOrEmpty(schemeData) && _viewModel._bodyDataSource.Count() > 0) {
                    Dictionary<long, decimal> productDetails = new Dictionary<long, decimal>();
                    var xele = XElement.Parse(schemeData);
                    foreach (var items in xele.Elements().Elements()) {
                        int selectall = 0;
                        bool flag = false;
                        if (items.Attribute("SelectAll") != null) {
                            selectall = Convert.ToInt32(items.Attribute("SelectAll").Value);
                        }
                        if (selectall == 1) {
                            flag = true;
                        }
                        foreach (var childItems in items.Elements()) {
                            if (!flag)
                                flag = BranchValidationForSchemesAndOffers(items, childItems);
                            if (flag) {
                                if (childItems.Attribute("ProductId") != null && childItems.Attribute("Qty") != null && childItems.Attribute("IsSameProduct") != null && childItems.Attribute("FreeProduct") != null && childItems.Attribute("FreeQty") != null)
                                    foreach (var data in _viewModel._bodyDataSource) {
                                        if (!productDetails.Keys.Contains(data.Product.Id)) {
                                            if (data.Product.Id.Equals(Convert.ToInt64(childItems.Attribute("ProductId").Value)))
                                                productDetails.Add(data.Product.Id, _viewModel._bodyDataSource.Where(x => x.Product.Id.Equals(data.Product.Id)).Sum(x => x.Qty));
                                            else if (data.Product.Id.Equals(Convert.ToInt64(childItems.Attribute("FreeProduct").Value)))
                                                productDetails.Add(data.Product.Id, _viewModel._bodyDataSource.Where(x => x.Product.Id.Equals(data.Product.Id)).Sum(x => x.Qty));
                                        }
                                    }
                            }
                        }
                    }
                    if (productDetails != null && productDetails.Count() > 0) {
                        Dictionary<Int64, decimal> temporalProductsList = new Dictionary<Int64, decimal>();
                        foreach (var items in xele.Elements().Elements()) {
                            int selectall = 0;
                            bool flag = false;
                            if (items.Attribute("SelectAll") != null) {
                                selectall = Convert.ToInt32(items.Attribute("SelectAll").Value);
                            }
                            if (selectall == 1) {
                                flag = true;
                            }
                            foreach (XElement xele1 in items.Elements()) {
                                if (!flag)
                                    flag = BranchValidationForSchemesAndOffers(items, xele1);
                                if (flag) {
                                    if (xele1.Attribute("ProductId") != null) {
                                        if (productDetails.Keys.Contains(Convert.ToInt64(xele1.Attribute("ProductId").Value)) && (xele1.Attribute("IsSameProduct").Value == "1" || productDetails.Keys.Contains(Convert.ToInt64(xele1.Attribute("FreeProduct").Value)))) {
                                            var ProductQty = productDetails.Where(x => x.Key.Equals((Convert.ToInt64(xele1.Attribute("ProductId").Value)))).Sum(x => x.Value);
                                            var FreeQty = productDetails.Where(x => x.Key.Equals((Convert.ToInt64(xele1.Attribute("FreeProduct").Value)))).Sum(x => x.Value);
                                            var totalfreeQty = temporalProductsList.Where(x => x.Key.Equals((Convert.ToInt64(xele1.Attribute("FreeProduct").Value)))).Sum(x => x.Value);
                                            if (xele1.Attribute("IsSameProduct").Value != "1") {
                                                if (ProductQty >= Convert.ToDecimal(xele1.Attribute("Qty").Value) && FreeQty >= Convert.ToDecimal(xele1.Attribute("FreeQty").Value)) {
                                                    int balance = 0;
                                                    string[] items1 = ((Convert.ToDecimal(xele1.Attribute("FreeQty").Value) * ProductQty) / Convert.ToDecimal(xele1.Attribute("Qty").Value)).ToString(System.Globalization.CultureInfo.InvariantCulture).Split('.');
                                                    if (items1 != null && items1.Count() > 0) {
                                                        Int32.TryParse(items1[0], out balance);
                                                        if (balance == 0) {
                                                            balance = 1;
                                                        }
                                                        if (!(FreeQty >= balance)) {
                                                            balance = Convert.ToInt32(FreeQty);
                                                        }
                                                        FreeQty = FreeQty - balance;
                                                        ProductQty = ProductQty - (balance * Convert.ToDecimal(xele1.Attribute("Qty").Value) / Convert.ToDecimal(xele1.Attribute("FreeQty").Value));
                                                        totalfreeQty = totalfreeQty + balance;
                                                    }
                                                    productDetails.Remove(Convert.ToInt64(xele1.Attribute("FreeProduct").Value));
                                                    productDetails.Add(Convert.ToInt64(xele1.Attribute("FreeProduct").Value), FreeQty);
                                                    productDetails.Remove(Convert.ToInt64(xele1.Attribute("ProductId").Value));
                                                    productDetails.Add(Convert.ToInt64(xele1.Attribute("ProductId").Value), ProductQty);
                                                    temporalProductsList.Remove(Convert.ToInt64(xele1.Attribute("FreeProduct").Value));
                                                    temporalProductsList.Add(Convert.ToInt64(xele1.Attribute("FreeProduct").Value), totalfreeQty);
                                                }
                                            }
                                            else {
                                                if (ProductQty >= (Convert.ToDecimal(xele1.Attribute("Qty").Value) + Convert.ToDecimal(xele1.Attribute("FreeQty").Value))) {
                                                    totalfreeQty = temporalProductsList.Where(x => x.Key.Equals((Convert.ToInt64(xele1.Attribute("ProductId").Value)))).Sum(x => x.Value);
                                                    int balance = 0;
                                                    string[] items1 = (ProductQty / (Convert.ToDecimal(xele1.Attribute("Qty").Value) + Convert.ToDecimal(xele1.Attribute("FreeQty").Value))).ToString(System.Globalization.CultureInfo.InvariantCulture).Split('.');
                                                    if (items1 != null && items1.Count() > 0) {
                                                        Int32.TryParse(items1[0], out balance);
                                                        if (balance == 0) {
                                                            balance = 1;
                                                        }
                                                        if (!(ProductQty >= balance)) {
                                                            balance = Convert.ToInt32(ProductQty);
                                                        }
                                                        ProductQty = ProductQty - (balance * Convert.ToDecimal(xele1.Attribute("FreeQty").Value)) - (balance * Convert.ToDecimal(xele1.Attribute("Qty").Value));
                                                        totalfreeQty = totalfreeQty + (balance * Convert.ToDecimal(xele1.Attribute("FreeQty").Value));
                                                    }
                                                    productDetails.Remove(Convert.ToInt64(xele1.Attribute("ProductId").Value));
                                                    productDetails.Add(Convert.ToInt64(xele1.Attribute("ProductId").Value), ProductQty);
                                                    temporalProductsList.Remove(Convert.ToInt64(xele1.Attribute("ProductId").Value));
                                                    temporalProductsList.Add(Convert.ToInt64(xele1.Attribute("ProductId").Value), totalfreeQty);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        if (temporalProductsList != null && temporalProductsList.Count() > 0) {
                            foreach (var data in _viewModel._bodyDataSource) {
                                if (temporalProductsList.Keys.Contains(data.Product.Id)) {
                                    var list = temporalProductsList.Where(x => x.Key.Equals(data.Product.Id)).Sum(x => x.Value);
                                    if (list > 0) {
                                        if (!data.FreeQtyGiven) {
                                            if (data.Qty < list) {
                                                data.TemporaryDiscRate = data.DiscRate;
                                                data.DiscRate = decimal.Zero;
                                                data.Disc = data.Rate * data.Qty;
                                                list = list - data.Qty;
                                                temporalProductsList.Remove(data.Product.Id);
                                                temporalProductsList.Add(data.Product.Id, list);
                                                data.TempFreeQty = 0;
                                                data.FreeQtyGiven = true;
                                                if (list <= 0)
                                                    temporalProductsList.Remove(data.Product.Id);
                                            }
                                            else {
                                                data.TemporaryDiscRate = data.DiscRate;
                                                data.DiscRate = decimal.Zero;
                                                data.Disc = data.Rate * (list);
                                                data.TempFreeQty = data.Qty - list;
                                                list = list - list;
                                                temporalProductsList.Remove(data.Product.Id);
                                                temporalProductsList.Add(data.Product.Id, list);
                                                data.FreeQtyGiven = true;
                                                if (list <= 0)
                                                    temporalProductsList.Remove(data.Product.Id);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch { }
        }
        
        /// <summary>
        /// Sets the combo schemes in the product data.
        /// </summary>
        /// <param name="comboSchemeData">The combo scheme data.</param>
        private void SetComboSchemes(string comboSchemeData) {
            try {
                if (!string.IsNullOrEmpty(comboSchemeData) && _viewModel._bodyDataSource.Count() > 0) {
                    var xele = XElement.Parse(comboSchemeData);
                    bool productlistValidate = false;
                    bool comboFailed = false;
                    Dictionary<Int64, decimal> productlist = new Dictionary<Int64, decimal>();
                    foreach (var row in xele.Elements().Elements()) {
                        int selectall = 0;
                        bool flag = false;
                        if (row.Attribute("SelectAll") != null) {
                            selectall = Convert.ToInt32(row.Attribute("SelectAll").Value);
                        }
                        if (selectall == 1) {
                            flag = true;
                        }
                        foreach (var row1 in row.Elements()) {
                            if (!flag)
                                flag = BranchValidationForSchemesAndOffers(row, row1);
                            if (flag) {
                                if (row1.Attribute("ProductId") != null && row1.Attribute("Qty") != null && row1.Attribute("Discount") != null) {
                                    var validQty = _viewModel._bodyDataSource.Where(x => x.Product.Id.Equals((Convert.ToInt64(row1.Attribute("ProductId").Value))) && !x.FreeQtyGiven).Sum(x => x.Qty) + _viewModel._bodyDataSource.Where(x => x.Product.Id.Equals((Convert.ToInt64(row1.Attribute("ProductId").Value))) && x.FreeQtyGiven).Sum(x => x.TempFreeQty);
                                    if (!(_viewModel._bodyDataSource.Count(x => x.Product.Id.Equals((Convert.ToInt64(row1.Attribute("ProductId").Value)))) <= 0) && !(validQty < Convert.ToDecimal(row1.Attribute("Qty").Value))) {
                                        productlistValidate = true;
                                        productlist.Add(Convert.ToInt64(row1.Attribute("ProductId").Value), validQty);
                                    }
                                    else {
                                        productlistValidate = false;
                                        comboFailed = true;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    if (productlistValidate && !comboFailed && productlist != null && productlist.Count() > 0) {
                        Dictionary<Int64, decimal> fixedProducts = new Dictionary<Int64, decimal>();
                        while (!productlist.Values.Contains(0)) {
                            foreach (var row in xele.Elements().Elements()) {
                                int selectall = 0;
                                bool flag = false;
                                if (row.Attribute("SelectAll") != null) {
                                    selectall = Convert.ToInt32(row.Attribute("SelectAll").Value);
                                }
                                if (selectall == 1) {
                                    flag = true;
                                }
                                foreach (var row1 in row.Elements()) {
                                    if (!flag)
                                        flag = BranchValidationForSchemesAndOffers(row, row1);
                                    if (flag) {
                                        if (row1.Attribute("ProductId") != null) {
                                            if (productlist.Keys.Contains(Convert.ToInt64(row1.Attribute("ProductId").Value))) {
                                                var list = productlist.Where(x => x.Key.Equals(Convert.ToInt64(row1.Attribute("ProductId").Value))).Sum(x => x.Value);
                                                list = list - Convert.ToDecimal(row1.Attribute("Qty").Value);
                                                if (list < decimal.Zero) {
                                                    list = 0;
                                                    productlist.Remove(Convert.ToInt64(row1.Attribute("ProductId").Value));
                                                    productlist.Add(Convert.ToInt64(row1.Attribute("ProductId").Value), list);
                                                    break;
                                                }
                                                else {
                                                    productlist.Remove(Convert.ToInt64(row1.Attribute("ProductId").Value));
                                                    productlist.Add(Convert.ToInt64(row1.Attribute("ProductId").Value), list);
                                                }
                                            }
                                            if (fixedProducts.Keys.Contains(Convert.ToInt64(row1.Attribute("ProductId").Value))) {
                                                decimal qty = fixedProducts.Where(x => x.Key.Equals(Convert.ToInt64(row1.Attribute("ProductId").Value))).Sum(x => x.Value);
                                                qty = qty + Convert.ToDecimal(row1.Attribute("Qty").Value);
                                                fixedProducts.Remove(Convert.ToInt64(row1.Attribute("ProductId").Value));
                                                fixedProducts.Add(Convert.ToInt64(row1.Attribute("ProductId").Value), qty);
                                            }
                                            else {
                                                fixedProducts.Add(Convert.ToInt64(row1.Attribute("ProductId").Value), Convert.ToDecimal(row1.Attribute("Qty").Value));
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        if (fixedProducts.Sum(x => x.Value) != decimal.Zero) {
                            foreach (var data in _viewModel._bodyDataSource) {
                                var productQty = fixedProducts.Where(x => x.Key.Equals(data.Product.Id)).Sum(x => x.Value);
                                decimal discount = 0;
                                foreach (var row in xele.Elements().Elements()) {
                                    int selectall = 0;
                                    bool flag = false;
                                    if (row.Attribute("SelectAll") != null) {
                                        selectall = Convert.ToInt32(row.Attribute("SelectAll").Value);
                                    }
                                    if (selectall == 1) {
                                        flag = true;
                                    }
                                    foreach (var row1 in row.Elements()) {
                                        if (!flag)
                                            flag = BranchValidationForSchemesAndOffers(row, row1);
                                        if (flag) {
                                            if (row1.Attribute("ProductId") != null) {
                                                if (row1.Attribute("ProductId").Value.Equals(data.Product.Id.ToString())) {
                                                    discount = Convert.ToDecimal(row1.Attribute("Discount").Value);
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }

                                if (productQty > 0 && discount > 0) {
                                    if (!data.FreeQtyGiven) {
                                        if (data.Qty < productQty) {
                                            if ((data.Disc + data.Qty * discount) <= data.Gross) {
                                                data.Disc = data.Disc + data.Qty * (discount);
                                                productQty = productQty - data.Qty;
                                                fixedProducts.Remove(data.Product.Id);
                                                fixedProducts.Add(data.Product.Id, productQty);
                                                data.TempFreeQty = 0;
                                                data.FreeQtyGiven = true;
                                            }
                                        }
                                        else {
                                            if ((data.Disc + productQty * discount) <= data.Gross) {
                                                data.Disc = data.Disc + (productQty) * discount;
                                                data.TempFreeQty = data.Qty - productQty;
                                                productQty = productQty - productQty;
                                                fixedProducts.Remove(data.Product.Id);
                                                fixedProducts.Add(data.Product.Id, productQty);
                                                data.FreeQtyGiven = true;
                                            }
                                        }

                                    }
                                    else {
                                        if (data.TempFreeQty < productQty) {
                                            if ((data.Disc + data.TempFreeQty * discount) <= data.Gross) {
                                                data.Disc = data.Disc + data.TempFreeQty * (discount);
                                                productQty = productQty - data.TempFreeQty;
                                                data.TempFreeQty = 0;
                                                fixedProducts.Remove(data.Product.Id);
                                                fixedProducts.Add(data.Product.Id, productQty);
                                                data.FreeQtyGiven = true;
                                            }
                                        }
                                        else {
                                            if ((data.Disc + productQty * discount) <= data.Gross) {
                                                data.Disc = data.Disc + productQty * (discount);
                                                data.TempFreeQty = data.TempFreeQty - productQty;
                                                productQty = productQty - productQty;
                                                fixedProducts.Remove(data.Product.Id);
                                                fixedProducts.Add(data.Product.Id, productQty);
                                                data.FreeQtyGiven = true;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch { }
        }
    }
}
