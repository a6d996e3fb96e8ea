/*
 * Holds the code-behind logic for a schemes-and-offers editor: validators for each kind of scheme
 * grid, row-numbering handlers, and methods that switch which normal-scheme grid panel is shown.
 * The panel-switching methods keep one grid visible and reset every other normal-scheme collection
 * in the view model to a single fresh SchemesAndOffersData row, so only the shown grid keeps the
 * rows entered in it. The validators walk these same view-model collections, leave out the last
 * row of each, and return false at the first row that breaks their rule. The repeated-product
 * check also queries the database for existing schemes and tells the user about a clash.
 * Bill-scheme rows flagged with 1 in IsBillWiseProduct get their own product list, edited in a
 * modal dialog that is reopened while its rows fail ValidateBSProduct.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

using TalleTor.FusilEnums;
using FensaLia;
using GarlaRex.ControlFactory;
using PrivoLia;
using PrivoLia.SchemesAndOffers;
using System.ComponentModel;
using DevExpress.Xpf.Grid;
using System.Xml.Linq;
using DevExpress.Data;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for SchemesAndOffersUC.xaml
    /// </summary>
    public partial class SchemesAndOffersUC : UserControl
    {
        /// <summary>
        /// Checks the quantity-based normal scheme grid. Every row except the last must have a
        /// product with Id above zero, Qty above zero, and a DiscPercentage or Discount above zero;
        /// the first row that fails returns false at once. The result is true only when at least
        /// one checked row passed, so a collection holding one row or none returns false. For rows
        /// [A: Id 7, Qty 2, 5%; last row] the loop checks A, sets the flag, skips the last row and
        /// returns true.
        /// </summary>
        private bool ValidationForQtyBaseDiscount()
        {
            bool isSaveQtyBaseDiscount = false;
            int count = 0;
            foreach (SchemesAndOffersData data in _viewModel._normalSchemesQtyBaseDataSource)
            {
                count++;
                // True for every row but the last: with 3 rows, count runs 1, 2, 3 and only the
                // first two are checked.
                if (_viewModel._normalSchemesQtyBaseDataSource.Count > count)
                {
                    if (data.Product != null && data.Product.Id > 0 && data.Qty > 0 && (data.DiscPercentage > 0 || data.Discount > 0))
                    {
                        isSaveQtyBaseDiscount = true;
                    }
                    else
                    {
                        return false;
                    }

                }

            }
            return isSaveQtyBaseDiscount;
        }

        /// <summary>
        /// Checks the combo scheme grid in the same way as ValidationForQtyBaseDiscount, except
        /// that each checked row needs a positive Discount and a DiscPercentage is not accepted.
        /// All rows other than the last must pass, and at least one such row must exist, for the
        /// result to be true.
        /// </summary>
        private bool ValidationForCSDiscount()
        {
            bool isSaveBSDiscount = false;
            int count = 0;
            foreach (SchemesAndOffersData data in _viewModel._comboSchemesDataSource)
            {
                count++;
                if (_viewModel._comboSchemesDataSource.Count > count)
                {
                    if (data.Product != null && data.Product.Id > 0 && data.Qty > 0 && data.Discount > 0)
                    {
                        isSaveBSDiscount = true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            return isSaveBSDiscount;
        }
        /// <summary>
        /// Checks that no combo scheme row uses a product already held in the schemes list returned
        /// by the database. For each row except the last, it asks the database through dch for the
        /// list at the combo header's ToDate and compares every returned ProductId with the row's
        /// product. A match whose TransId differs from this control's _transId shows a message
        /// naming the product and returns false. Unlike the other validators, this one returns true
        /// when it has nothing to compare.
        /// </summary>
        private bool ValidationForRepeatedProducts()
        {
            int count = 0;
            foreach (SchemesAndOffersData data in _viewModel._comboSchemesDataSource)
            {
                count++;
                if (_viewModel._comboSchemesDataSource.Count > count)
                {
                    // The request is the same for every row: one SchemeData element carrying
                    // ToDate formatted as yyyy-MM-dd and SchemeType 3, wrapped in a Scheme root.
                    XElement schemeXml = new XElement("Scheme",
                      new XElement("SchemeData",
                      new XAttribute("Date", _viewModel._comboSchemesData.ToDate.ToString("yyyy-MM-dd")),
                      new XAttribute("SchemeType", 3)
                      ));

                    // The stored procedure name and the transaction type are passed as the names
                    // of their enum members, through ToString.
                    string schemesResult = dch.GetResultFromDataBase(SPName.ap_GetSchemesList.ToString(), schemeXml, TransType.Common.ToString());

                    if (!string.IsNullOrEmpty(schemesResult))
                    {
                        XElement Xresult = XElement.Parse(schemesResult);

                        if (Xresult.HasElements)
                        {
                            // Walks the grandchildren of the parsed root, one level below its
                            // direct children; elements without a ProductId attribute are passed
                            // over.
                            foreach (var data1 in Xresult.Elements().Elements())
                            {
                                if (data1.Attribute("ProductId") != null)
                                {

                                    // Both attributes are read as 64-bit integers, and TransId is
                                    // taken from the same element as ProductId.
                                    long productId = Convert.ToInt64(data1.Attribute("ProductId").Value);
                                    long transId = Convert.ToInt64(data1.Attribute("TransId").Value);

                                    // An entry with the same product counts as a clash only when
                                    // its TransId differs from _transId; an entry whose TransId
                                    // equals _transId is not reported.
                                    if (data.Product.Id == productId && _transId != transId)
                                    {
                                        msh.MessageBox(MessageType.Information, data.Product.Name + " has already Combo Offer \n Please Select another Product");
                                        return false;
                                    }

                                }
                            }
                        }

                    }
                    else
                    {
                        // An empty or null reply returns true straight away, so rows after this
                        // one are not compared.
                        return true;
                    }

                }
            }
            // Also reached when the collection has one row or none, since no row is checked then.
            return true;
        }
        /// <summary>
        /// Checks the bill scheme grid. Each row except the last needs FromValue and ToValue above
        /// zero, plus either a DiscPercentage above zero or IsBillWiseProduct equal to 1. A row
        /// flagged with 1 must also carry a non-empty BillSchemesList in which every entry has a
        /// product Id and a Qty above zero. Any failure returns false, and success needs at least
        /// one checked row. Example: From 100, To 500, no percentage, flag set, one entry with
        /// product Id 12 and Qty 1 passes; the same row with an empty list fails.
        /// </summary>
        private bool ValidationForBSDiscount()
        {
            bool isSaveBSDiscount = false;
            int count = 0;
            foreach (SchemesAndOffersData data in _viewModel._billSchemesDataSource)
            {
                count++;
                if (_viewModel._billSchemesDataSource.Count > count)
                {
                    if (data.FromValue > 0 && data.ToValue > 0 && (data.DiscPercentage > 0 || data.IsBillWiseProduct.Equals(1)))
                    {
                        if (data.DiscPercentage > 0)
                        {
                            isSaveBSDiscount = true;
                        }
                        // A row can hold both a percentage and the flag; when it is flagged, its
                        // product list is checked as well, even though the percentage alone
                        // already set the result.
                        if (data.IsBillWiseProduct.Equals(1))
                        {
                            if (data.BillSchemesList != null && data.BillSchemesList.Count > 0)
                            {
                                foreach (BillSchemesData billData in data.BillSchemesList)
                                {
                                    // Unlike the outer rows, every entry of BillSchemesList is
                                    // checked, including its last one.
                                    if (billData.Product.Id > 0 && billData.Qty > 0)
                                    {
                                        isSaveBSDiscount = true;
                                    }
                                    else
                                    {
                                        return false;
                                    }
                                }
                            }
                            else
                            {
                                return false;
                            }
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            return isSaveBSDiscount;
        }
        /// <summary>
        /// Checks the LMRPD normal scheme grid: each row except the last needs a product with Id
        /// above zero, Qty above zero, and at least one of FreeQty, Discount or DiscPercentage
        /// above zero. As in the other grid checks, the first failing row returns false, and a
        /// collection with no checked rows returns false.
        /// </summary>
        private bool ValidationForNSLMRPD()
        {
            bool isSave = false;
            int count = 0;
            foreach (SchemesAndOffersData data in _viewModel._normalSchemesLMRPDataSource)
            {
                count++;
                if (_viewModel._normalSchemesLMRPDataSource.Count > count)
                {
                    if (data.Product != null && data.Product.Id > 0 && data.Qty > 0 && (data.FreeQty > 0 || data.Discount > 0 || data.DiscPercentage > 0))
                    {
                        isSave = true;
                    }
                    else
                    {
                        return false;
                    }

                }

            }
            return isSave;
        }
        /// <summary>
        /// Checks the FRD normal scheme grid. Each row except the last needs a product, FromValue
        /// and ToValue above zero with FromValue not greater than ToValue, and at least one of
        /// FixedRate, Discount or DiscPercentage above zero. For example, From 10 and To 50 with
        /// FixedRate 20 passes, while From 50 and To 10 fails on the range test even with a rate
        /// set.
        /// </summary>
        private bool ValidationForNSFRD()
        {
            bool isSave = false;
            int count = 0;
            foreach (SchemesAndOffersData data in _viewModel._normalSchemesFRDataSource)
            {
                count++;
                if (_viewModel._normalSchemesFRDataSource.Count > count)
                {
                    if (data.Product != null && data.Product.Id > 0 && data.FromValue > 0 && data.ToValue > 0 && (data.FixedRate > 0 || data.Discount > 0 || data.DiscPercentage > 0) && data.FromValue <= data.ToValue)
                    {
                        isSave = true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            return isSave;
        }

        /// <summary>
        /// Numbers each row header from 1: GetIndex is zero-based, so the first row gets 0 + 1,
        /// shown as 1. The other LoadingRow handlers below do the same for their own grids.
        /// </summary>
        private void dgNSQty_LoadingRow(object sender, System.Windows.Controls.DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        private void dgNSDiscount_LoadingRow(object sender, System.Windows.Controls.DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        private void dgNSQtyBase_LoadingRow(object sender, System.Windows.Controls.DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        private void dgNSFRD_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        private void dgNSLMRPD_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        private void dgCSDiscount_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }
        private void dgBSDiscount_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }
        /// <summary>
        /// Shows the quantity grid panel and hides the discount and quantity-base panels. The two
        /// hidden grids' collections are emptied and given one fresh row each, so entries typed
        /// there are discarded on switching, while the quantity collection keeps its rows. The
        /// LMRPD and FRD panels and collections are not touched here.
        /// </summary>
        private void rbQty_Checked(object sender, RoutedEventArgs e)
        {
            spNSQtyDataGrid.Visibility = System.Windows.Visibility.Visible;
            spNSDiscountDataGrid.Visibility = System.Windows.Visibility.Collapsed;
            spNSQtyBaseDataGrid.Visibility = System.Windows.Visibility.Collapsed;
            _viewModel._normalSchemesDiscountDataSource.Clear();
            _viewModel._normalSchemesDiscountDataSource.Add(new SchemesAndOffersData(_viewModel));
            _viewModel._normalSchemesQtyBaseDataSource.Clear();
            _viewModel._normalSchemesQtyBaseDataSource.Add(new SchemesAndOffersData(_viewModel));
        }

        /// <summary>
        /// Same switch as rbQty_Checked with the discount panel shown; the quantity and
        /// quantity-base collections are reset to a single fresh row.
        /// </summary>
        private void rbDiscount_Checked(object sender, RoutedEventArgs e)
        {

            spNSDiscountDataGrid.Visibility = System.Windows.Visibility.Visible;
            spNSQtyDataGrid.Visibility = System.Windows.Visibility.Collapsed;
            spNSQtyBaseDataGrid.Visibility = System.Windows.Visibility.Collapsed;
            _viewModel._normalSchemesQtyDataSource.Clear();
            _viewModel._normalSchemesQtyDataSource.Add(new SchemesAndOffersData(_viewModel));
            _viewModel._normalSchemesQtyBaseDataSource.Clear();
            _viewModel._normalSchemesQtyBaseDataSource.Add(new SchemesAndOffersData(_viewModel));
        }

        /// <summary>
        /// Shows the quantity-base panel and resets the quantity and discount collections to one
        /// fresh row each.
        /// </summary>
        private void rbQtyBase_Checked(object sender, RoutedEventArgs e)
        {

            spNSQtyBaseDataGrid.Visibility = System.Windows.Visibility.Visible;
            spNSDiscountDataGrid.Visibility = System.Windows.Visibility.Collapsed;
            spNSQtyDataGrid.Visibility = System.Windows.Visibility.Collapsed;
            _viewModel._normalSchemesQtyDataSource.Clear();
            _viewModel._normalSchemesQtyDataSource.Add(new SchemesAndOffersData(_viewModel));
            _viewModel._normalSchemesDiscountDataSource.Clear();
            _viewModel._normalSchemesDiscountDataSource.Add(new SchemesAndOffersData(_viewModel));
        }

        /// <summary>
        /// Lays out the quantity normal scheme grid for the current SchemePropertyType and makes it
        /// the only visible normal-scheme panel. An Allproducts type shows the check column, hides
        /// the barcode, rate and free-barcode columns, and relabels the product columns as brand
        /// columns; AllCategories does the same with category labels. Any other type, or none,
        /// restores the product columns. The four other normal-scheme collections are then reset to
        /// one fresh row each, while the quantity collection keeps its rows.
        /// </summary>
        private void GetNormalQtySchemeBody()
        {
            // The null test comes first, so a missing property type falls through to the product
            // layout instead of throwing on Id.
            if (_viewModel._normalSchemesData.SchemePropertyType != null && _viewModel._normalSchemesData.SchemePropertyType.Id.Equals(Convert.ToInt32(TalleTor.LandevelEnums.SchemeOffersPropertyTypes.Allproducts)))
            {
                dgtmpNSChkProduct.Visibility = System.Windows.Visibility.Visible;
                dgtcNSBarcode.Visibility = System.Windows.Visibility.Collapsed;
                dgtcNSSRate.Visibility = System.Windows.Visibility.Collapsed;
                dgtcNSFreeBarcode.Visibility = System.Windows.Visibility.Collapsed;

                dgtmpNSProduct.Header = "Brand";
                dgcbxNSSameProduct.Header = "Same Brand";
                dgtmpNSFreeProduct.Header = "Free Brand";
            }
            else if (_viewModel._normalSchemesData.SchemePropertyType != null && _viewModel._normalSchemesData.SchemePropertyType.Id.Equals(Convert.ToInt32(TalleTor.LandevelEnums.SchemeOffersPropertyTypes.AllCategories)))
            {
                dgtmpNSChkProduct.Visibility = System.Windows.Visibility.Visible;
                dgtcNSBarcode.Visibility = System.Windows.Visibility.Collapsed;
                dgtcNSSRate.Visibility = System.Windows.Visibility.Collapsed;
                dgtcNSFreeBarcode.Visibility = System.Windows.Visibility.Collapsed;

                dgtmpNSProduct.Header = "Category";
                dgcbxNSSameProduct.Header = "Same Category";
                dgtmpNSFreeProduct.Header = "Free Category";
            }
            else
            {
                dgtmpNSChkProduct.Visibility = System.Windows.Visibility.Collapsed;
                dgtcNSBarcode.Visibility = System.Windows.Visibility.Visible;
                dgtcNSSRate.Visibility = System.Windows.Visibility.Visible;
                dgtcNSFreeBarcode.Visibility = System.Windows.Visibility.Visible;

                dgtmpNSProduct.Header = "Product";
                dgcbxNSSameProduct.Header = "Same Product";
                dgtmpNSFreeProduct.Header = "Free Product";
            }
            spNSQtyDataGrid.Visibility = System.Windows.Visibility.Visible;
            spNSDiscountDataGrid.Visibility = System.Windows.Visibility.Collapsed;
            spNSQtyBaseDataGrid.Visibility = System.Windows.Visibility.Collapsed;
            spNSLMRPDDataGrid.Visibility = System.Windows.Visibility.Collapsed;
            spNSFRDDataGrid.Visibility = System.Windows.Visibility.Collapsed;
            // Each reset collection is left with exactly one new SchemesAndOffersData built on the
            // view model; the validators skip that last row, so a grid left in this state never
            // validates as true.
            _viewModel._normalSchemesDiscountDataSource.Clear();
            _viewModel._normalSchemesDiscountDataSource.Add(new SchemesAndOffersData(_viewModel));
            _viewModel._normalSchemesQtyBaseDataSource.Clear();
            _viewModel._normalSchemesQtyBaseDataSource.Add(new SchemesAndOffersData(_viewModel));
            _viewModel._normalSchemesLMRPDataSource.Clear();
            _viewModel._normalSchemesLMRPDataSource.Add(new SchemesAndOffersData(_viewModel));
            _viewModel._normalSchemesFRDataSource.Clear();
            _viewModel._normalSchemesFRDataSource.Add(new SchemesAndOffersData(_viewModel));
        }

        /// <summary>
        /// Same pattern as GetNormalQtySchemeBody for the discount grid: the property type picks
        /// the check column or the barcode and rate columns and sets the header text, then only the
        /// discount panel stays visible and the other four collections are reset. This grid has no
        /// free-product columns to relabel.
        /// </summary>
        private void GetNormalDiscountSchemeBody()
        {
            if (_viewModel._normalSchemesData.SchemePropertyType != null && _viewModel._normalSchemesData.SchemePropertyType.Id.Equals(Convert.ToInt32(TalleTor.LandevelEnums.SchemeOffersPropertyTypes.Allproducts)))
            {
                dgtmpNSDiscountChkProduct.Visibility = System.Windows.Visibility.Visible;
                dgtcNSDSBarcode.Visibility = System.Windows.Visibility.Collapsed;
                dgtcNSDSSRate.Visibility = System.Windows.Visibility.Collapsed;
                dgtmpNSDiscountProduct.Header = "Brand";
            }
            else if (_viewModel._normalSchemesData.SchemePropertyType != null && _viewModel._normalSchemesData.SchemePropertyType.Id.Equals(Convert.ToInt32(TalleTor.LandevelEnums.SchemeOffersPropertyTypes.AllCategories)))
            {
                dgtmpNSDiscountChkProduct.Visibility = System.Windows.Visibility.Visible;
                dgtcNSDSBarcode.Visibility = System.Windows.Visibility.Collapsed;
                dgtcNSDSSRate.Visibility = System.Windows.Visibility.Collapsed;
                dgtmpNSDiscountProduct.Header = "Category";
            }
            else
            {
                dgtmpNSDiscountChkProduct.Visibility = System.Windows.Visibility.Collapsed;
                dgtcNSDSBarcode.Visibility = System.Windows.Visibility.Visible;
                dgtcNSDSSRate.Visibility = System.Windows.Visibility.Visible;
                dgtmpNSDiscountProduct.Header = "Product";
            }
            spNSDiscountDataGrid.Visibility = System.Windows.Visibility.Visible;
            spNSQtyDataGrid.Visibility = System.Windows.Visibility.Collapsed;
            spNSQtyBaseDataGrid.Visibility = System.Windows.Visibility.Collapsed;
            spNSLMRPDDataGrid.Visibility = System.Windows.Visibility.Collapsed;
            spNSFRDDataGrid.Visibility = System.Windows.Visibility.Collapsed;
            _viewModel._normalSchemesQtyDataSource.Clear();
            _viewModel._normalSchemesQtyDataSource.Add(new SchemesAndOffersData(_viewModel));
            _viewModel._normalSchemesQtyBaseDataSource.Clear();
            _viewModel._normalSchemesQtyBaseDataSource.Add(new SchemesAndOffersData(_viewModel));
            _viewModel._normalSchemesLMRPDataSource.Clear();
            _viewModel._normalSchemesLMRPDataSource.Add(new SchemesAndOffersData(_viewModel));
            _viewModel._normalSchemesFRDataSource.Clear();
            _viewModel._normalSchemesFRDataSource.Add(new SchemesAndOffersData(_viewModel));
        }

        /// <summary>
        /// Quantity-base counterpart of GetNormalQtySchemeBody: sets its columns and header from
        /// the property type, shows only its panel, and resets the quantity, discount, LMRPD and
        /// FRD collections.
        /// </summary>
        private void GetNormalQtyBaseSchemeBody()
        {
            if (_viewModel._normalSchemesData.SchemePropertyType != null && _viewModel._normalSchemesData.SchemePropertyType.Id.Equals(Convert.ToInt32(TalleTor.LandevelEnums.SchemeOffersPropertyTypes.Allproducts)))
            {
                dgtmpNSQtyBaseChkProduct.Visibility = System.Windows.Visibility.Visible;
                dgtcNSQbBarcode.Visibility = System.Windows.Visibility.Collapsed;
                dgtcNSQbSRate.Visibility = System.Windows.Visibility.Collapsed;
                dgtmpNSQtyBaseProduct.Header = "Brand";
            }
            else if (_viewModel._normalSchemesData.SchemePropertyType != null && _viewModel._normalSchemesData.SchemePropertyType.Id.Equals(Convert.ToInt32(TalleTor.LandevelEnums.SchemeOffersPropertyTypes.AllCategories)))
            {
                dgtmpNSQtyBaseChkProduct.Visibility = System.Windows.Visibility.Visible;
                dgtcNSQbBarcode.Visibility = System.Windows.Visibility.Collapsed;
                dgtcNSQbSRate.Visibility = System.Windows.Visibility.Collapsed;
                dgtmpNSQtyBaseProduct.Header = "Category";
            }
            else
            {
                dgtmpNSQtyBaseChkProduct.Visibility = System.Windows.Visibility.Collapsed;
                dgtcNSQbBarcode.Visibility = System.Windows.Visibility.Visible;
                dgtcNSQbSRate.Visibility = System.Windows.Visibility.Visible;
                dgtmpNSQtyBaseProduct.Header = "Product";
            }
            spNSQtyBaseDataGrid.Visibility = System.Windows.Visibility.Visible;
            spNSDiscountDataGrid.Visibility = System.Windows.Visibility.Collapsed;
            spNSQtyDataGrid.Visibility = System.Windows.Visibility.Collapsed;
            spNSLMRPDDataGrid.Visibility = System.Windows.Visibility.Collapsed;
            spNSFRDDataGrid.Visibility = System.Windows.Visibility.Collapsed;
            _viewModel._normalSchemesQtyDataSource.Clear();
            _viewModel._normalSchemesQtyDataSource.Add(new SchemesAndOffersData(_viewModel));
            _viewModel._normalSchemesDiscountDataSource.Clear();
            _viewModel._normalSchemesDiscountDataSource.Add(new SchemesAndOffersData(_viewModel));


            _viewModel._normalSchemesLMRPDataSource.Clear();
            _viewModel._normalSchemesLMRPDataSource.Add(new SchemesAndOffersData(_viewModel));
            _viewModel._normalSchemesFRDataSource.Clear();
            _viewModel._normalSchemesFRDataSource.Add(new SchemesAndOffersData(_viewModel));
        }

        /// <summary>
        /// LMRPD counterpart: the same layout choice for its columns, then only the LMRPD panel is
        /// shown, and the quantity, discount, quantity-base and FRD collections are reset.
        /// </summary>
        private void GetNormalLMRPDSchemeBody()
        {
            if (_viewModel._normalSchemesData.SchemePropertyType != null && _viewModel._normalSchemesData.SchemePropertyType.Id.Equals(Convert.ToInt32(TalleTor.LandevelEnums.SchemeOffersPropertyTypes.Allproducts)))
            {
                dgtmpNSLMRPDChkProduct.Visibility = System.Windows.Visibility.Visible;
                dgtcNSMRPBarcode.Visibility = System.Windows.Visibility.Collapsed;
                dgtcNSMRPSRate.Visibility = System.Windows.Visibility.Collapsed;
                dgtmpNSLMRPDProduct.Header = "Brand";
            }
            else if (_viewModel._normalSchemesData.SchemePropertyType != null && _viewModel._normalSchemesData.SchemePropertyType.Id.Equals(Convert.ToInt32(TalleTor.LandevelEnums.SchemeOffersPropertyTypes.AllCategories)))
            {
                dgtmpNSLMRPDChkProduct.Visibility = System.Windows.Visibility.Visible;
                dgtcNSMRPBarcode.Visibility = System.Windows.Visibility.Collapsed;
                dgtcNSMRPSRate.Visibility = System.Windows.Visibility.Collapsed;
                dgtmpNSLMRPDProduct.Header = "Category";
            }
            else
            {
                dgtmpNSLMRPDChkProduct.Visibility = System.Windows.Visibility.Collapsed;
                dgtcNSMRPBarcode.Visibility = System.Windows.Visibility.Visible;
                dgtcNSMRPSRate.Visibility = System.Windows.Visibility.Visible;
                dgtmpNSLMRPDProduct.Header = "Product";
            }
            spNSQtyBaseDataGrid.Visibility = System.Windows.Visibility.Collapsed;
            spNSDiscountDataGrid.Visibility = System.Windows.Visibility.Collapsed;
            spNSQtyDataGrid.Visibility = System.Windows.Visibility.Collapsed;
            spNSLMRPDDataGrid.Visibility = System.Windows.Visibility.Visible;
            spNSFRDDataGrid.Visibility = System.Windows.Visibility.Collapsed;
            _viewModel._normalSchemesQtyDataSource.Clear();
            _viewModel._normalSchemesQtyDataSource.Add(new SchemesAndOffersData(_viewModel));
            _viewModel._normalSchemesDiscountDataSource.Clear();
            _viewModel._normalSchemesDiscountDataSource.Add(new SchemesAndOffersData(_viewModel));
            _viewModel._normalSchemesQtyBaseDataSource.Clear();
            _viewModel._normalSchemesQtyBaseDataSource.Add(new SchemesAndOffersData(_viewModel));
            _viewModel._normalSchemesFRDataSource.Clear();
            _viewModel._normalSchemesFRDataSource.Add(new SchemesAndOffersData(_viewModel));
        }

        /// <summary>
        /// FRD counterpart: the same layout choice, then only the FRD panel is shown and the other
        /// four normal-scheme collections are reset, while the FRD collection keeps its rows.
        /// </summary>
        private void GetNormalFRDSchemeBody()
        {
            if (_viewModel._normalSchemesData.SchemePropertyType != null && _viewModel._normalSchemesData.SchemePropertyType.Id.Equals(Convert.ToInt32(TalleTor.LandevelEnums.SchemeOffersPropertyTypes.Allproducts)))
            {
                dgtcNSFRDChkProduct.Visibility = System.Windows.Visibility.Visible;
                dgtcNSBVBarcode.Visibility = System.Windows.Visibility.Collapsed;
                dgtcNSBVSRate.Visibility = System.Windows.Visibility.Collapsed;
                dgtmpNSFRDProduct.Header = "Brand";
            }
            else if (_viewModel._normalSchemesData.SchemePropertyType != null && _viewModel._normalSchemesData.SchemePropertyType.Id.Equals(Convert.ToInt32(TalleTor.LandevelEnums.SchemeOffersPropertyTypes.AllCategories)))
            {
                dgtcNSFRDChkProduct.Visibility = System.Windows.Visibility.Visible;
                dgtcNSBVBarcode.Visibility = System.Windows.Visibility.Collapsed;
                dgtcNSBVSRate.Visibility = System.Windows.Visibility.Collapsed;
                dgtmpNSFRDProduct.Header = "Category";
            }
            else
            {
                dgtcNSFRDChkProduct.Visibility = System.Windows.Visibility.Collapsed;
                dgtcNSBVBarcode.Visibility = System.Windows.Visibility.Visible;
                dgtcNSBVSRate.Visibility = System.Windows.Visibility.Visible;
                dgtmpNSFRDProduct.Header = "Product";
            }
            spNSQtyBaseDataGrid.Visibility = System.Windows.Visibility.Collapsed;
            spNSDiscountDataGrid.Visibility = System.Windows.Visibility.Collapsed;
            spNSQtyDataGrid.Visibility = System.Windows.Visibility.Collapsed;
            spNSLMRPDDataGrid.Visibility = System.Windows.Visibility.Collapsed;
            spNSFRDDataGrid.Visibility = System.Windows.Visibility.Visible;
            _viewModel._normalSchemesQtyDataSource.Clear();
            _viewModel._normalSchemesQtyDataSource.Add(new SchemesAndOffersData(_viewModel));
            _viewModel._normalSchemesDiscountDataSource.Clear();
            _viewModel._normalSchemesDiscountDataSource.Add(new SchemesAndOffersData(_viewModel));
            _viewModel._normalSchemesQtyBaseDataSource.Clear();
            _viewModel._normalSchemesQtyBaseDataSource.Add(new SchemesAndOffersData(_viewModel));
            _viewModel._normalSchemesLMRPDataSource.Clear();
            _viewModel._normalSchemesLMRPDataSource.Add(new SchemesAndOffersData(_viewModel));
        }

        /// <summary>
        /// Opens the product list for the bill scheme row under the current cell of dgBSDiscount.
        /// Only a row with IsBillWiseProduct equal to 1 opens the dialog; other rows get a message
        /// asking for the checkbox. If the current cell's item is not a SchemesAndOffersData, the
        /// as cast gives null and nothing happens, and any exception raised here is caught and
        /// dropped.
        /// </summary>
        private void btnProductButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var data = dgBSDiscount.CurrentCell.Item as SchemesAndOffersData;
                if (data != null)
                {
                    if (data.IsBillWiseProduct.Equals(1))
                        FillBSProductsList(data, data.BillSchemesList);
                    else
                        msh.MessageBox(MessageType.Information, "Please select 'Is Product' checkbox.");
                }
            }
            catch { }
        }
        /// <summary>
        /// Edits a bill scheme row's product list in a modal 420 by 400 dialog. The dialog is given
        /// a List built from billSchemesList by ToList, and the row's BillSchemesList is replaced
        /// only after OK and a passing check. On OK with more than one row in the dialog's
        /// collection, the last row is dropped and the rest go to ValidateBSProduct; rows that pass
        /// become data.BillSchemesList, and rows that fail reopen the dialog by running this same
        /// method again.
        /// </summary>
        private void FillBSProductsList(SchemesAndOffersData data,ObservableCollection<BillSchemesData> billSchemesList)
        {
             try
            {

                BillSchemesUC _billUC = new BillSchemesUC(billSchemesList.ToList());

                // The dialog's buttons read Ok and Cancel; OKClicked below tells whether OK closed
                // it, and Cancel leaves the row unchanged.
                CustomWindow _window = new CustomWindow(_billUC, "Ok", "Cancel", "Scheme Products");
                _window.Width = 420;
                _window.Height = 400;
                _window.ShowDialog();

                if (_window.OKClicked)
                {

                    // With one row or none, OK changes nothing and the row keeps its previous
                    // list. Example: rows [P1 Qty 2, P2 Qty 1, last row] lose the last row, and
                    // the remaining two are checked.
                    if (_billUC._billsSchemesDataSource != null && _billUC._billsSchemesDataSource.Count > 1)
                    {
                        // The final row of the dialog's collection is removed before validation,
                        // so it is never stored in data.BillSchemesList.
                        _billUC._billsSchemesDataSource.RemoveAt(_billUC._billsSchemesDataSource.Count - 1);
                        if (ValidateBSProduct(_billUC._billsSchemesDataSource))
                        {
                            data.BillSchemesList = _billUC._billsSchemesDataSource;
                        }
                        else
                        {
                            // The dialog opens again on the rows just rejected, and this call
                            // returns only after the inner one finishes.
                            FillBSProductsList(data, _billUC._billsSchemesDataSource);
                        }
                    }
                }
            }
            catch { }
        }
        /// <summary>
        /// True only when the collection is non-empty and every entry has a product Id and a Qty
        /// above zero; an empty collection returns false. Unlike the grid validators, no last row
        /// is skipped here, because FillBSProductsList removes it before calling.
        /// </summary>
        private bool ValidateBSProduct(ObservableCollection<BillSchemesData> _billsSchemesDataSource)
        {
            bool isSave = false;
            foreach (BillSchemesData data in _billsSchemesDataSource)
            {
                if (data.Product.Id > 0 && data.Qty > 0)
                {
                    isSave = true;
                }
                else
                {
                    return false;
                }
            }
            return isSave;
        }
    }
}
