/*
 * Code-behind for a user control that handles point-of-sale returns without financial posting. It
 * validates scanned return barcodes, asks the database for return details and fills the body rows
 * of the view model's grid. Database calls send XML built with LINQ to XML and read an XML result.
 * Most methods read or change the shared `_viewModel._bodyDataSource` collection, and problems are
 * shown to the user through `msh.MessageBox` instead of being thrown.
 * `AddRMADatatoDataGridForReturn` expects the row to fill to already be the last item in that
 * collection.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using FensaLia;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for AccPOSReturnsWithoutFinancialPostingUC.xaml
    /// </summary>
    public partial class AccPOSReturnsWithoutFinancialPostingUC : UserControl, ITransaction
    {
        #region Event Handles
        /// <summary>
        /// Opens the add-products dialog for the grid's current row so it can be edited, but only
        /// for rows flagged `FromExcessAdvWindow`. Other rows, a current item that is not an
        /// `AccountingPOSBodyData`, or an empty grid leave everything unchanged.
        /// </summary>
        private void miEdit_Click(object sender, RoutedEventArgs e)
        {
            if (_viewModel._bodyDataSource.Count > 0)
            {
                // get the current cell item
                var selectedRow = dgBody.CurrentCell.Item;
                AccountingPOSBodyData datafromGrid = selectedRow as AccountingPOSBodyData;

                if (datafromGrid != null && datafromGrid.FromExcessAdvWindow)
                {
                    // The dialog's header is filled from the row field by field, so it opens
                    // showing the row's current values. The product is looked up by Id in the
                    // dialog's own `ProductList`, so the dialog gets its own list entry and not
                    // the row's object.
                    var cw = new Transactions.ExcessAdvAddProductsWindowUC(_viewModel);
                    cw._headerdata.Currency = datafromGrid.Currency;
                    cw._headerdata.ExchangeRate = datafromGrid.ExchangeRate;
                    cw._headerdata.Product = lh.GetCommonMstDataByGivenList(datafromGrid.Product.Id, cw.ProductList);
                    cw._headerdata.Color = datafromGrid.Color;
                    cw._headerdata.Size = datafromGrid.Size;
                    cw._headerdata.Brand = datafromGrid.Brand;
                    cw._headerdata.Category = datafromGrid.Category;
                    cw._headerdata.SubCategory = datafromGrid.SubCategory;
                    cw._headerdata.Qty = datafromGrid.Qty;
                    cw._headerdata.ConsignmentNo = datafromGrid.ConsignmentNo;
                    cw._headerdata.PartNo2 = datafromGrid.PartNo2;
                    cw._headerdata.PRate = datafromGrid.PRate;
                    cw._headerdata.RatioWithoutVAT = datafromGrid.RatioWithoutVAT;
                    cw._headerdata.RatioWithVAT = datafromGrid.RatioWithVAT;
                    cw._headerdata.SalesRate = datafromGrid.SalesRate;
                    cw._headerdata.ExpiryDate = datafromGrid.ExpiryDate;
                    cw._headerdata.SchemeQty = datafromGrid.SchemeQty;
                    cw._headerdata.BSchemeDiscRate = datafromGrid.BSchemeDiscRate;

                    CustomWindow ctWindow = new CustomWindow(cw, "Add", "Close", "Add Products To Body") { Width = 900, Height = 400 };
                    ctWindow.ShowDialog();
                    
                    // If the dialog is closed without OK, the row keeps its old values. Only the
                    // OK path writes the edited header back.
                    if (ctWindow.OKClicked)
                    {
                        datafromGrid.Product = cw._headerdata.Product;
                        // The product's master data is read after the product is replaced, so the
                        // barcode-type check below uses the newly chosen product.
                        MstBaseUnitData mstData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(datafromGrid.Product.Id);
                        datafromGrid.FromExcessAdvWindow = true;

                        datafromGrid.Currency = cw._headerdata.Currency;
                        datafromGrid.ExchangeRate = cw._headerdata.ExchangeRate;
                        datafromGrid.Color = cw._headerdata.Color;
                        datafromGrid.Size = cw._headerdata.Size;
                        datafromGrid.Brand = cw._headerdata.Brand;
                        datafromGrid.Category = cw._headerdata.Category;
                        datafromGrid.SubCategory = cw._headerdata.SubCategory;
                        datafromGrid.Qty = cw._headerdata.Qty;
                        // The row's `Rate` takes the dialog's `SalesRate`. `SalesRate` is also
                        // copied to its own field further down.
                        datafromGrid.Rate = cw._headerdata.SalesRate;
                        datafromGrid.ConsignmentNo = cw._headerdata.ConsignmentNo;
                        datafromGrid.PartNo2 = cw._headerdata.PartNo2;
                        datafromGrid.PRate = cw._headerdata.PRate;
                        datafromGrid.RatioWithVAT = cw._headerdata.RatioWithVAT;
                        datafromGrid.RatioWithoutVAT = cw._headerdata.RatioWithoutVAT;
                        datafromGrid.SalesRate = cw._headerdata.SalesRate;
                        datafromGrid.ExpiryDate = cw._headerdata.ExpiryDate;
                        datafromGrid.SchemeQty = cw._headerdata.SchemeQty;
                        datafromGrid.BSchemeDiscRate = cw._headerdata.BSchemeDiscRate;
                        // Only burst-pack UPC products get their barcode from the dialog's
                        // `LineInfo`. `ManualBarcode` is set to 1 for them, and other product
                        // types keep their existing barcode.
                        if (mstData.IsSerialNoProduct.Equals((long)Convert.ToInt32(BarcodeTypeId.Burst_Pack_UPC)))
                        {
                            datafromGrid.Barcode = cw._headerdata.LineInfo;
                            datafromGrid.RMADataSource = cw._headerdata.RMADataSource;
                            datafromGrid.LineInfo = cw._headerdata.LineInfo;
                            datafromGrid.ManualBarcode = 1;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns true when no body row has this barcode, and false as soon as one does. It does
        /// not mean "the barcode exists". A null or empty collection returns true.
        /// </summary>
        public bool CheckSameBarcodeExist(string barCode)
        {
            if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
            {
                foreach (AccountingPOSBodyData accountingPOSBody in _viewModel._bodyDataSource)
                {
                    if (accountingPOSBody.Barcode.Equals(barCode))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Asks the database for the sale behind a return barcode and checks that it is still
        /// inside the exchange period. Returns the parsed result on success, or null when the
        /// result is empty or the period is over.
        /// </summary>
        private XElement GettingValuesOfTheEnteredBarcode(string barcodeString)
        {
            XElement barcoderoot = new XElement("ReportData",
             new XElement("Options",
             new XAttribute("BarcodeString", barcodeString),
             new XAttribute("POSReturnMenuItemId", (Int32)MenuItemId.POSReturn)));
            // The query is tagged with the POS return menu item, and the call uses the
            // sales-return transaction type.
            string result = dch.GetResultFromDataBase(SPName.GetRMAProductAccounting.ToString(),
                 barcoderoot, TransType.DA_SalesReturn.ToString());

            DateTime billdate = _viewModel._headerData.Date;
            DateTime invoicedate = DateTime.Now;

            if (!string.IsNullOrEmpty(result))
            {
                XElement xeresult = XElement.Parse(result);
                // Each child element overwrites `invoicedate`, so the last element's `Date` is the
                // one used. `ExchangeDays` is kept in a field and is replaced only by a positive
                // value from the result. Otherwise it keeps whatever value it already had.
                foreach (XElement xe in xeresult.Elements())
                {
                    invoicedate = Convert.ToDateTime(xe.Attribute("Date").Value);
                    if (xe.Attribute("ExchangeDays").Value != null && Convert.ToInt32(xe.Attribute("ExchangeDays").Value) > 0)
                        ExchangeDays = Convert.ToInt32(xe.Attribute("ExchangeDays").Value);
                }

                // Days are counted from the invoice date to the header's bill date. For example,
                // an invoice on the 3rd and a bill on the 10th gives 7. With ExchangeDays = 7 the
                // result is returned, but with ExchangeDays = 6 the user sees the message and null
                // is returned.
                TimeSpan daysdifference = billdate.Subtract(invoicedate);
                Int32 noofdays = daysdifference.Days;

                if (noofdays <= ExchangeDays)
                {
                    return xeresult;
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Exchange Period is Over For This Product");
                }

            }

            return null;
        }

        /// <summary>
        /// Fills the last row of the body collection from a return-details XML string, or adds the
        /// quantity to a matching existing row. Any exception, including an empty collection or
        /// unparsable XML, is caught and shown as a message.
        /// </summary>
        public void AddRMADatatoDataGridForReturn(string result)
        {
            try
            {
                XElement xeresult = XElement.Parse(result);
                AccountingPOSBodyData posbody = _viewModel._bodyDataSource[_viewModel._bodyDataSource.Count - 1];
                // The `break` at the end of the loop means only the first child element is ever
                // processed.
                foreach (XElement xe in xeresult.Elements())
                {
                    if (xe.Attribute("IsReturn") != null)
                    {
                        // `IsReturn` "0" means the item has not been returned yet. Any other value
                        // shows "already return" and changes no row. A missing `IsReturn`
                        // attribute does nothing.
                        if (xe.Attribute("IsReturn").Value.Equals("0"))
                        {
                            CommonMstData productFromDB = new CommonMstData();
                            CommonMstData unitFromDB = new CommonMstData();
                            // When both an Id and a name are present, the name lookup runs second
                            // and its result is kept. The same holds for the unit.
                            if (xe.Attribute("ProductId") != null)
                                productFromDB = lh.GetMasterDataFromDataBaseUsingMstId(xe.Attribute("ProductId").Value);
                            if (xe.Attribute("Product") != null)
                                productFromDB = lh.GetMasterDataFromDataBaseUsingName(xe.Attribute("Product").Value,
                                Convert.ToInt32(MstTypeId.Stock_Item));
                            if (xe.Attribute("UnitId") != null)
                                unitFromDB = lh.GetCommonMstData(xe.Attribute("UnitId").Value);
                            if (xe.Attribute("Unit") != null)
                                unitFromDB = lh.GetCommonMstDataByMstName(xe.Attribute("Unit").Value);

                            if (productFromDB != null && unitFromDB != null)
                            {
                                MstBaseUnitData mstData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(productFromDB.Id);

                                // A unit with Id 0 means no unit was resolved, so the product's
                                // base unit is used instead.
                                if (unitFromDB.Id == 0)
                                {
                                    unitFromDB = mstData.BaseUnit;
                                }
                                List<AccountingPOSBodyData> dupPOS = new List<AccountingPOSBodyData>();
                                // Rows can be merged only when they have the same product and unit
                                // and the product's barcode type is none of Ratio, Burst_Pack_UPC,
                                // Batch, Variant or NonSerializedMultiPack. Products of those
                                // types are left out of the merge.
                                foreach (AccountingPOSBodyData pos in _viewModel._bodyDataSource)
                                {
                                    MstBaseUnitData mstRateTwo = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(pos.Product.Id);
                                    if (!mstRateTwo.IsSerialNoProduct.Equals((long)Convert.ToInt32(BarcodeTypeId.Ratio)) &&
                            !mstRateTwo.IsSerialNoProduct.Equals((long)Convert.ToInt32(BarcodeTypeId.Burst_Pack_UPC)) &&
                            !mstRateTwo.IsSerialNoProduct.Equals((long)Convert.ToInt32(BarcodeTypeId.Batch)) &&
                            !mstRateTwo.IsSerialNoProduct.Equals((long)Convert.ToInt32(BarcodeTypeId.Variant)) &&
                            !mstRateTwo.IsSerialNoProduct.Equals((long)Convert.ToInt32(BarcodeTypeId.NonSerializedMultiPack)) &&
                            pos.Product.Id.Equals(productFromDB.Id) && pos.Unit.Id.Equals(unitFromDB.Id))
                                    {
                                        dupPOS.Add(pos);
                                    }
                                }
                                // Only the first matching row gets the extra quantity, which is
                                // the `Qty` attribute or 1 when it is missing. In this path the
                                // last row is not filled.
                                if (dupPOS != null && dupPOS.Count > 0)
                                {
                                    if (xe.Attribute("Qty") != null)
                                    {
                                        dupPOS[0].Qty += Convert.ToDecimal(xe.Attribute("Qty").Value);
                                    }
                                    else
                                    {
                                        dupPOS[0].Qty += Decimal.One;
                                    }
                                    _viewModel._articlesData.Barcode = string.Empty;
                                }
                                else
                                {
                                    // No match was found, so the last row becomes the new line:
                                    // product, unit and quantity (defaulting to 1), plus colour,
                                    // size, rate and barcode when present.
                                    posbody.Product = productFromDB;
                                    posbody.Unit = unitFromDB;
                                    if (xe.Attribute("Qty") != null)
                                    {
                                        posbody.Qty = Convert.ToDecimal(xe.Attribute("Qty").Value);

                                    }
                                    else
                                    {
                                        posbody.Qty = Decimal.One;

                                    }
                                    if (xe.Attribute("ColorId") != null)
                                        posbody.Color = lh.GetCommonMstData(xe.Attribute("ColorId").Value);
                                    if (xe.Attribute("SizeId") != null)
                                        posbody.Size = lh.GetCommonMstData(xe.Attribute("SizeId").Value);
                                    if (xe.Attribute("Rate") != null)
                                        posbody.Rate = Convert.ToDecimal(xe.Attribute("Rate").Value);

                                    if (xe.Attribute("Barcode") != null)
                                        posbody.LineInfo = xe.Attribute("Barcode").Value;

                                    // In both paths the article barcode entry is cleared after the
                                    // row is updated.
                                    _viewModel._articlesData.Barcode = string.Empty;
                                }
                            }
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Information, "This Product already return", true);
                        }
                    }
                    break;
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Information, ex.Message);
            }
        }


        /// <summary>
        /// Returns true only when the serial number is not empty and a bin with a positive Id is
        /// chosen. The bin is checked first, so a missing bin always gives "Please select Bin." and
        /// focuses the branch combo box, even when the barcode is also empty.
        /// </summary>
        private Boolean IsValidSerialNoandBranchForReturns(string serialNo, CommonMstData bin,TextBox txtSerialNo, ComboBox comboBranch)
        {
            if (!string.IsNullOrEmpty(serialNo) && bin != null && bin.Id > 0)
            {
                return true;
            }
            else
            {
                if (bin != null && bin.Id > 0)
                {
                    msh.MessageBox(MessageType.Information, "Barcode should not be empty.");
                    txtSerialNo.Focus();
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Please select Bin.");
                    comboBranch.Focus();
                }
                return false;
            }
        }
        /// <summary>
        /// Returns false when scanning this barcode again into the given collection should be
        /// refused, and true otherwise. Only rows with the same barcode are looked at. Their
        /// product's barcode type decides the outcome.
        /// </summary>
        private bool CheckSameBarcodeExistForReturns(string barCode, CommonMstData bin, ObservableCollection<AccountingPOSBodyData> _bodyDataSource)
        {
            
            if (_bodyDataSource != null && _bodyDataSource.Count > 0)
            {
                foreach (AccountingPOSBodyData accountingPOSBody in _bodyDataSource)
                {
                    if (accountingPOSBody.Barcode.Equals(barCode))
                    {
                        MstBaseUnitData mstRate = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(accountingPOSBody.Product.Id);
                        // For Ratio products, any earlier row with the same barcode is enough to
                        // refuse.
                        if (mstRate.IsSerialNoProduct.Equals((long)Convert.ToInt32(BarcodeTypeId.Ratio)))
                        {
                            return false;
                        }
                        else if (mstRate.IsSerialNoProduct.Equals((long)Convert.ToInt32(BarcodeTypeId.Burst_Pack_UPC)))
                        {
                            // For burst-pack UPC products, the quantities of all rows with this
                            // barcode are added up. The total is sent with the bin and both menu
                            // item Ids so the database can decide. A result of exactly 1 refuses
                            // the scan, and any other count lets the loop go on.
                            decimal scannedQty = Convert.ToDecimal(_bodyDataSource.Where(x => x.Barcode.Equals(barCode)).Sum(x => x.Qty).ToString());
                            XElement barcoderoot = new XElement("RMA",
                      new XElement("RMAData",new XAttribute("BarcodeString", barCode),
                                                     new XAttribute("BinId", bin.Id),
                                                     new XAttribute("ScannedQty", scannedQty),
                                                     new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.POSReturnWithoutFinancialPosting)),
                                                     new XAttribute("ReturnMenuItemId", Convert.ToInt32(MenuItemId.POSReturn))));
                            string result = dch.GetResultFromDataBase(SPName.IsIMEXistedforCurrentMenuItem.ToString(),
                            barcoderoot, TransType.IsIMEXistedforCurrentMenuItem.ToString());
                            int Count = Convert.ToInt32(result);
                            if (Count == 1)
                            {
                                return false;
                            }

                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Splits a barcode into three named fields from a configuration of exactly three
        /// separators, and returns an `RMA/RMAData` XML string. It returns an empty string when the
        /// configuration has a different count or the barcode does not fit the pattern.
        /// </summary>
        private string SetSplitableBarcodeConfigurationXElement(List<SplitableBarcodeConfigurationData> sBarcodeConfigList, string barcodeString)
        {
            try
            {
                if (sBarcodeConfigList.Count == 3)
                {
                    string sTempBarcodeString = barcodeString;
                    // Each separator must appear after the previous one. After the third separator
                    // is removed nothing may remain, so the barcode has to end with it. For
                    // example, with separators "*", "/", ";", "A12*5000/X9;" passes, but
                    // "A12*5000/X9;Z" fails.
                    if (sTempBarcodeString.Contains(sBarcodeConfigList[0].Separator))
                    {
                        sTempBarcodeString = sTempBarcodeString.Remove(0, sTempBarcodeString.IndexOf(sBarcodeConfigList[0].Separator) + 1);
                        if (sTempBarcodeString.Contains(sBarcodeConfigList[1].Separator))
                        {
                            sTempBarcodeString = sTempBarcodeString.Remove(0, sTempBarcodeString.IndexOf(sBarcodeConfigList[1].Separator) + 1);
                            if (sTempBarcodeString.Contains(sBarcodeConfigList[2].Separator))
                            {
                                sTempBarcodeString = sTempBarcodeString.Remove(0, sTempBarcodeString.IndexOf(sBarcodeConfigList[2].Separator) + 1);
                                if (sTempBarcodeString.Length == 0)
                                {
                                    string[] splitString = new string[] { sBarcodeConfigList[0].Separator, sBarcodeConfigList[1].Separator, sBarcodeConfigList[2].Separator };

                                    // Splitting on all three separators and dropping empty entries
                                    // gives the field values in configuration order. For
                                    // "A12*5000/X9;" that is "A12", "5000", "X9".
                                    string[] orderOfFields = barcodeString.Split(splitString, 50, StringSplitOptions.RemoveEmptyEntries);
                                    int i = 0;
                                    foreach (SplitableBarcodeConfigurationData sData in sBarcodeConfigList)
                                    {
                                        // A field named "Qty" is divided by 1000, so "5000"
                                        // becomes "5". A value that is not a number throws, and
                                        // the exception is caught and shown as a message.
                                        if (sData.VariableName == "Qty")
                                        {
                                            orderOfFields[i] = (Convert.ToDecimal(orderOfFields[i]) / 1000).ToString();
                                        }
                                        i++;
                                    }

                                    if (sBarcodeConfigList.Count == splitString.Count())
                                    {
                                        // Each configured variable name becomes an attribute
                                        // holding its field, and the full barcode is kept in a
                                        // `Barcode` attribute.
                                        XElement barcoderoot = new XElement("RMA",
                                      new XElement("RMAData",
                                      new XAttribute(sBarcodeConfigList[0].VariableName, orderOfFields[0]),
                                                     new XAttribute(sBarcodeConfigList[1].VariableName, orderOfFields[1]),
                                                     new XAttribute(sBarcodeConfigList[2].VariableName, orderOfFields[2]),
                                                     new XAttribute("Barcode", barcodeString)));
                                        return barcoderoot.ToString();
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex1)
            {
                msh.MessageBox(MessageType.Information, ex1.Message);
            }
            return string.Empty;
        }



        #endregion
    }
}
