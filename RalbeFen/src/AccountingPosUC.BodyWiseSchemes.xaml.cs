/*
 * Applies item schemes to the rows of a point-of-sale grid. When a row's scheme changes, the row's
 * gift list and scheme figures are reset and the scheme's details are fetched from the database as
 * XML. A quantity-based scheme only sets the row's scheme type. A value-based body-wise scheme
 * stores the tiers that match the product, brand or category, falling back to the parent id. For
 * brand and category criteria, the tier is chosen from the quantity summed over all rows with the
 * same brand or category and scheme, and it is written to each of them. The scheme button opens a
 * dialog for the row's scheme type, and on confirmation rebuilds the generated rows linked to the
 * owner row through RefProductRNo, then recomputes the summary.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Xml.Linq;
using PrivoLia;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
using GarlaRex;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using RalbeFen.Transactions;
using System.ComponentModel;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using MessageType = TalleTor.LandevelEnums.MessageType;


namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for AccountingPosUC.xaml
    /// </summary>
    public partial class AccountingPosUC : UserControl, ITransaction
    {
        #region "Declare Variables -->"

        /// <summary>
        /// Holds the grid rows in _bodyDataSource and the header in _headerData, whose SalesAccount
        /// is copied onto generated rows; every handler here reads or changes these rows.
        /// </summary>
        public AccountingPOSViewModel _viewModel = null;

        /// <summary>
        /// Runs the stored procedure that returns a scheme's header and tier XML in
        /// ApplyBodyWiseSchemesFunctionality.
        /// </summary>
        DataConnHelper dch = new DataConnHelper();

        /// <summary>
        /// Shows the prompt when the scheme button is pressed on a row that has no scheme selected.
        /// </summary>
        MSGHelper msh;

        #endregion

        #region "Event Handlers -->"

        /// <summary>
        /// The row's gift list, applicable quantity and scheme rate are cleared before the new
        /// scheme is applied, so figures from the scheme chosen before do not carry over. If the
        /// combo's DataContext is not a grid row, nothing happens.
        /// </summary>
        private void comboScheme_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox cmb = sender as ComboBox;

            AccountingPOSBodyData data = cmb.DataContext as AccountingPOSBodyData;

            if (data != null)
            {
                data.GiftDataSource.Clear();

                data.ApplicableQty = 0;

                data.SchemeDiscRate = 0;

                ApplyBodyWiseSchemesFunctionality(data);
            }
        }

        /// <summary>
        /// Does nothing unless both the scheme and the product have a positive id. The request sent
        /// is a Scheme element wrapping one SchemeData element with a SchemeId attribute. Each
        /// child of the response root is read as one scheme header, and its flags decide the row's
        /// SchemeType and which tiers are stored on the row.
        /// </summary>
        private void ApplyBodyWiseSchemesFunctionality(AccountingPOSBodyData data)
        {
            if (data != null && data.Scheme != null && data.Scheme.Id > 0 && data.Product != null && data.Product.Id > 0)
            {
                XElement XmlBody = new XElement("Scheme",
                                  new XElement("SchemeData",
                                  new XAttribute("SchemeId", data.Scheme.Id)));

                string xmlResponse = dch.GetResultFromDataBase(SPName.spFsGetLatestDetails.ToString(), XmlBody, TransType.ApplySchemesFunctionality.ToString());

                if (!string.IsNullOrEmpty(xmlResponse))
                {
                    XElement xmlResp = XElement.Parse(xmlResponse);

                    foreach (XElement item in xmlResp.Elements())
                    {
                        // QtyBased="1" is checked first and wins over ValueBased; for such a
                        // scheme only the type is set here, and gift products are chosen later in
                        // the quantity dialog.
                        if (item.Attribute("QtyBased") != null && item.Attribute("QtyBased").Value == "1")
                        {
                            data.SchemeType = new MstType(Convert.ToInt64(SchemeType.QtyBased), LoginUserSession.GetEnumDescription(SchemeType.QtyBased));
                        }
                        else if (item.Attribute("ValueBased") != null && item.Attribute("ValueBased").Value == "1")
                        {
                            // A value-based header changes the row only when BodyWiseScheme is
                            // also "1"; otherwise the row's SchemeType is left as it was.
                            if (item.Attribute("BodyWiseScheme") != null && item.Attribute("BodyWiseScheme").Value == "1")
                            {
                                data.SchemeType = new MstType(Convert.ToInt64(SchemeType.BodyWiseScheme), LoginUserSession.GetEnumDescription(SchemeType.BodyWiseScheme));

                                if (item.Attribute("ApplicableCriteria") != null && item.Attribute("ApplicableCriteria").Value == "Product")
                                {
                                    // Elements().Elements() yields the grandchildren of the
                                    // header, which are the tier elements. With the Product
                                    // criterion only this row is updated; no other row is
                                    // recomputed.
                                    ProductWiseApplicableValueAndSchemeRate(item.Elements().Elements().ToList(), data);
                                }
                                else if (item.Attribute("ApplicableCriteria") != null && item.Attribute("ApplicableCriteria").Value == "Product Brand")
                                {
                                    BrandWiseApplicableValueAndSchemeRate(item.Elements().Elements().ToList(), data);

                                    // Has to run after the brand tiers are stored, because it
                                    // reads data.BodyWiseSchemeValuesList to pick the tier for
                                    // every row of the brand.
                                    ApplyWholeBodyWiseSchemeBrandWise(data);
                                }
                                else if (item.Attribute("ApplicableCriteria") != null && item.Attribute("ApplicableCriteria").Value == "Product Category")
                                {
                                    // Same order as for brands: the category tiers are stored on
                                    // the row first, then read back to set every row of the
                                    // category.
                                    CategoryWiseApplicableValueAndSchemeRate(item.Elements().Elements().ToList(), data);

                                    ApplyWholeBodyWiseSchemeCategoryWise(data);
                                }
                            }
                        }

                        // Stamps each stored tier with its header's ApplicableCriteria. The null
                        // check keeps the attribute from being added a second time when the list
                        // is revisited, since XElement.Add throws on a duplicate attribute name.
                        foreach (var bi in data.BodyWiseSchemeValuesList)
                        {
                            if (bi.Attribute("ApplicableCriteria") == null)
                                bi.Add(new XAttribute("ApplicableCriteria", item.Attribute("ApplicableCriteria").Value));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Chooses one tier of a brand-wise scheme from the total quantity of the brand and writes
        /// it to all rows of that brand using this scheme. Example: tiers with ApplicableQty 10, 5
        /// and 1, and two matching rows with Qty 3 and 4. The total is 7, the tiers are scanned as
        /// 10, 5, 1, and the first threshold not above 7 is 5, so that tier's DiscRate is used. A
        /// total of 0.5 reaches no tier and every rate becomes zero.
        /// </summary>
        private void ApplyWholeBodyWiseSchemeBrandWise(AccountingPOSBodyData data)
        {
            decimal applicableQty = 0;

            decimal schemeRate = 0;

            decimal schemeValue = 0;

            bool schemeExists = false;

            // Rows are grouped by each row's Brand.Id, so every grid row needs a Brand; the
            // changed row is included when it is in the grid.
            List<AccountingPOSBodyData> bodyDataList = _viewModel._bodyDataSource.Where(x => x.Brand.Id.Equals(data.Brand.Id) && x.Scheme != null && x.Scheme.Id > 0 && x.Scheme.Id == data.Scheme.Id).ToList();

            if (bodyDataList != null && bodyDataList.Count > 0)
            {
                // The quantity is summed over every grid row of the same brand that has this
                // scheme selected. Adding or removing such a row can therefore move every such
                // row of the brand into a different tier.
                decimal totalQty = bodyDataList.Sum(x => x.Qty);

                // With a total of zero or below, the tier search is skipped and rate and value
                // stay zero, so the loop further down clears the scheme discount of the brand's
                // rows.
                if (totalQty > 0)
                {
                    // Only tiers whose MstId equals the scheme id count, and they are taken from
                    // the changed row's list; the other rows' stored tiers are not consulted.
                    List<XElement> bodyWiseSchemeValuesList = data.BodyWiseSchemeValuesList.Where(x => x.Attribute("MstId").Value.Equals(data.Scheme.Id.ToString())).ToList();

                    if (bodyWiseSchemeValuesList != null && bodyWiseSchemeValuesList.Count > 0)
                    {
                        // Sorted by threshold from high to low so that the first tier the total
                        // reaches is the highest one reached.
                        List<XElement> bodyWiseSchemeValuesSortedList = bodyWiseSchemeValuesList.OrderByDescending(x => Convert.ToDecimal(x.Attribute("ApplicableQty").Value)).ToList();

                        if (bodyWiseSchemeValuesSortedList != null && bodyWiseSchemeValuesSortedList.Count > 0)
                        {
                            foreach (XElement xml in bodyWiseSchemeValuesSortedList)
                            {
                                if (totalQty >= Convert.ToDecimal(xml.Attribute("ApplicableQty").Value))
                                {
                                    applicableQty = Convert.ToDecimal(xml.Attribute("ApplicableQty").Value);

                                    // A positive DiscRate is a percentage; at zero or below the
                                    // tier's fixed DiscValue is read instead.
                                    schemeRate = Convert.ToDecimal(xml.Attribute("DiscRate").Value);

                                    if (schemeRate <= 0)
                                    {
                                        schemeValue = Convert.ToDecimal(xml.Attribute("DiscValue").Value);
                                    }
                                    schemeExists = true;

                                    break;
                                }
                            }
                        }
                    }

                    // When no threshold is reached, rate and value are both zero.
                    if (!schemeExists)
                    {
                        applicableQty = 0;

                        schemeRate = 0;

                        schemeValue = 0;
                    }
                }

                // The result is written to every matching row, not just the row that changed, so
                // all rows of the brand with this scheme always share one rate. When the rate is
                // positive, Disc is left as it was.
                foreach (AccountingPOSBodyData bodyData in _viewModel._bodyDataSource)
                {
                    if (bodyData.Brand.Id.Equals(data.Brand.Id) && bodyData.Scheme != null && bodyData.Scheme.Id > 0 && bodyData.Scheme.Id == data.Scheme.Id)
                    {
                        bodyData.DiscRate = schemeRate;

                        if (schemeRate <= 0)
                        {
                            bodyData.Disc = schemeValue;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Works like the brand-wise method, but groups rows by the row's Category.Id, so each row
        /// needs a Category. The tier list comes from the changed row, and only entries whose MstId
        /// equals the scheme id are used.
        /// </summary>
        private void ApplyWholeBodyWiseSchemeCategoryWise(AccountingPOSBodyData data)
        {
            decimal applicableQty = 0;

            decimal schemeRate = 0;

            decimal schemeValue = 0;

            bool schemeExists = false;

            // The row's own Category property is used for grouping here, while
            // CategoryWiseApplicableValueAndSchemeRate finds the tiers through the product's
            // master attributes.
            List<AccountingPOSBodyData> bodyDataList = _viewModel._bodyDataSource.Where(x => x.Category.Id.Equals(data.Category.Id) && x.Scheme != null && x.Scheme.Id > 0 && x.Scheme.Id == data.Scheme.Id).ToList();

            if (bodyDataList != null && bodyDataList.Count > 0)
            {
                // The quantity is summed over every grid row of the same category that has this
                // scheme selected. The tier is then chosen from the highest threshold down, in the
                // same way as the brand-wise method.
                decimal totalQty = bodyDataList.Sum(x => x.Qty);

                // A total of zero or below skips the tier search, leaving rate and value at zero.
                if (totalQty > 0)
                {
                    List<XElement> bodyWiseSchemeValuesList = data.BodyWiseSchemeValuesList.Where(x => x.Attribute("MstId").Value.Equals(data.Scheme.Id.ToString())).ToList();

                    if (bodyWiseSchemeValuesList != null && bodyWiseSchemeValuesList.Count > 0)
                    {
                        // Sorted from the highest ApplicableQty down, so the break below stops at
                        // the highest threshold the total reaches.
                        List<XElement> bodyWiseSchemeValuesSortedList = bodyWiseSchemeValuesList.OrderByDescending(x => Convert.ToDecimal(x.Attribute("ApplicableQty").Value)).ToList();

                        if (bodyWiseSchemeValuesSortedList != null && bodyWiseSchemeValuesSortedList.Count > 0)
                        {
                            foreach (XElement xml in bodyWiseSchemeValuesSortedList)
                            {
                                if (totalQty >= Convert.ToDecimal(xml.Attribute("ApplicableQty").Value))
                                {
                                    applicableQty = Convert.ToDecimal(xml.Attribute("ApplicableQty").Value);

                                    // A positive DiscRate is taken as the rate; at zero or below
                                    // the fixed DiscValue is used.
                                    schemeRate = Convert.ToDecimal(xml.Attribute("DiscRate").Value);

                                    if (schemeRate <= 0)
                                    {
                                        schemeValue = Convert.ToDecimal(xml.Attribute("DiscValue").Value);
                                    }
                                    schemeExists = true;

                                    break;
                                }
                            }
                        }
                    }

                    if (!schemeExists)
                    {
                        applicableQty = 0;

                        schemeRate = 0;

                        schemeValue = 0;
                    }
                }

                // Every row of the category with this scheme gets the same rate, or the fixed value
                // when the rate is zero or below. When no tier is met, both are zero and the scheme
                // discount is cleared.
                foreach (AccountingPOSBodyData bodyData in _viewModel._bodyDataSource)
                {
                    if (bodyData.Category.Id.Equals(data.Category.Id) && bodyData.Scheme != null && bodyData.Scheme.Id > 0 && bodyData.Scheme.Id == data.Scheme.Id)
                    {
                        bodyData.DiscRate = schemeRate;

                        if (schemeRate <= 0)
                        {
                            bodyData.Disc = schemeValue;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Keeps the tiers whose ItemId equals the product id; if there are none, it uses those
        /// whose ItemId equals the product's ParentId. Example: product 42 with parent 7 uses the
        /// tiers for 42 if any exist, and otherwise the tiers for 7. If neither matches, the row's
        /// stored tiers are left unchanged and ApplyBodyWiseSchemeValue is not called.
        /// </summary>
        private void ProductWiseApplicableValueAndSchemeRate(List<XElement> valueBasedList, AccountingPOSBodyData data)
        {
            if (valueBasedList != null && valueBasedList.Count > 0)
            {
                // Ids are compared as strings against the ItemId attribute; tiers without ItemId
                // are skipped.
                List<XElement> ProductSchemeList = valueBasedList.Where(x => x.Attribute("ItemId") != null && x.Attribute("ItemId").Value.Equals(data.Product.Id.ToString())).ToList();

                if (ProductSchemeList != null && ProductSchemeList.Count > 0)
                {
                    data.BodyWiseSchemeValuesList = ProductSchemeList;

                    data.ApplyBodyWiseSchemeValue();
                }
                else
                {
                    // The fallback to the parent group is tried only when no tier names the
                    // product itself; the two sets are never merged.
                    List<XElement> productGroupSchemeList = valueBasedList.Where(x => x.Attribute("ItemId") != null && x.Attribute("ItemId").Value.Equals(data.Product.ParentId.ToString())).ToList();

                    if (productGroupSchemeList != null && productGroupSchemeList.Count > 0)
                    {
                        data.BodyWiseSchemeValuesList = productGroupSchemeList;

                        data.ApplyBodyWiseSchemeValue();
                    }
                }
            }
        }

        /// <summary>
        /// Finds the tiers for the product's category, taken from the master attributes of the
        /// product id rather than from the row, with a fallback to the category's ParentId. When
        /// neither matches, the row is not changed.
        /// </summary>
        private void CategoryWiseApplicableValueAndSchemeRate(List<XElement> valueBasedList, AccountingPOSBodyData data)
        {
            if (valueBasedList != null && valueBasedList.Count > 0)
            {
                // Each call creates a new MasterPropertiesHelper and looks up the product's
                // attributes by id.
                ItemAttributesData mstProductAttributesData = new MasterPropertiesHelper().GetMstAttributesDataByGivenId(data.Product.Id);

                List<XElement> ProductCategorySchemeList = valueBasedList.Where(x => x.Attribute("ItemId") != null 
                                                                         && x.Attribute("ItemId").Value.Equals(mstProductAttributesData.Category.Id.ToString())).ToList();
                if (ProductCategorySchemeList != null && ProductCategorySchemeList.Count > 0)
                {
                    data.BodyWiseSchemeValuesList = ProductCategorySchemeList;

                    data.ApplyBodyWiseSchemeValue();
                }
                else
                {
                    // The parent category is used only when no tier names the category itself.
                    List<XElement> productCategoryGroupSchemeList = valueBasedList.Where(x => x.Attribute("ItemId") != null
                                                                        && x.Attribute("ItemId").Value.Equals(mstProductAttributesData.Category.ParentId.ToString())).ToList();
                    if (productCategoryGroupSchemeList != null && productCategoryGroupSchemeList.Count > 0)
                    {
                        data.BodyWiseSchemeValuesList = productCategoryGroupSchemeList;

                        data.ApplyBodyWiseSchemeValue();
                    }
                }
            }
        }

        /// <summary>
        /// Finds the tiers for the product's brand, taken from its master attributes, with a
        /// fallback to the brand's ParentId. The tiers stored here are what
        /// ApplyWholeBodyWiseSchemeBrandWise then reads.
        /// </summary>
        private void BrandWiseApplicableValueAndSchemeRate(List<XElement> valueBasedList, AccountingPOSBodyData data)
        {
            if (valueBasedList != null && valueBasedList.Count > 0)
            {
                ItemAttributesData mstProductsAttributesData = new MasterPropertiesHelper().GetMstAttributesDataByGivenId(data.Product.Id);

                List<XElement> productBrandSchemeList = valueBasedList.Where(x => x.Attribute("ItemId") != null
                                                                          && x.Attribute("ItemId").Value.Equals(mstProductsAttributesData.Brand.Id.ToString())).ToList();

                if (productBrandSchemeList != null && productBrandSchemeList.Count > 0)
                {
                    data.BodyWiseSchemeValuesList = productBrandSchemeList;

                    data.ApplyBodyWiseSchemeValue();
                }
                else
                {
                    // Tiers for the parent brand are used only when none name the brand itself.
                    List<XElement> productBrandGroupSchemeList = valueBasedList.Where(x => x.Attribute("ItemId") != null
                                                                          && x.Attribute("ItemId").Value.Equals(mstProductsAttributesData.Brand.ParentId.ToString())).ToList();

                    if (productBrandGroupSchemeList != null && productBrandGroupSchemeList.Count > 0)
                    {
                        data.BodyWiseSchemeValuesList = productBrandGroupSchemeList;

                        data.ApplyBodyWiseSchemeValue();
                    }
                }
            }
        }

        /// <summary>
        /// Opens the dialog that matches the row's SchemeType, which
        /// ApplyBodyWiseSchemesFunctionality set earlier. Nothing opens while editMode is true, or
        /// when the type is neither quantity-based nor body-wise. A row without a scheme gets an
        /// information message.
        /// </summary>
        private void btnScheme_Click(object sender, RoutedEventArgs e)
        {
            Button btn = sender as Button;

            AccountingPOSBodyData data = btn.DataContext as AccountingPOSBodyData;

            if (data != null && data.Scheme != null && data.Scheme.Id > 0)
            {
                if (!editMode)
                {
                    if (data.SchemeType.Id == Convert.ToInt64(SchemeType.QtyBased))
                    {
                        QtyBasedSchemeWindow(data);
                    }
                    else if (data.SchemeType.Id == Convert.ToInt64(SchemeType.BodyWiseScheme))
                    {
                        ValueBasedSchemeWindow(data);
                    }
                }
            }
            else
            {
                msh.MessageBox(MessageType.Information, "please Select Scheme.");
                return;
            }
        }

        /// <summary>
        /// Lets the user pick gift products for a quantity-based scheme in a modal dialog that
        /// starts from the row's current gift list. When the dialog is confirmed, the gift list is
        /// rebuilt, the old linked rows are replaced with new ones, those rows are locked, the
        /// owner's scheme combo state is set, and the totals are recomputed.
        /// </summary>
        private void QtyBasedSchemeWindow(AccountingPOSBodyData data)
        {
            if (data != null && data.Scheme != null && data.Scheme.Id > 0)
            {
                AccountingPOSGiftProductsUC win = new AccountingPOSGiftProductsUC(_viewModel, data, data.GiftDataSource);

                // ShowDialog blocks until the dialog closes, so validClick and _giftDataSource are
                // read only after the user is done.
                win.cwin.ShowDialog();

                if (win.validClick)
                {
                    // The gift list is refilled with new objects copied from the dialog entries
                    // marked QtyBased, not with the dialog's own objects.
                    data.GiftDataSource.Clear();

                    foreach (AccountingGiftProductsBodyData d in win._giftDataSource)
                    {
                        if (d.QtyBased == 1)
                        {
                            AccountingGiftProductsBodyData giftDataList = new AccountingGiftProductsBodyData() { Select = d.Select };

                            giftDataList.Barcode = d.Barcode;
                            giftDataList.Product = d.Product;
                            giftDataList.Unit = d.Unit;
                            giftDataList.QtyBased = 1;
                            giftDataList.Qty = d.Qty;
                            giftDataList.Brand = d.Brand;
                            giftDataList.Category = d.Category;
                            giftDataList.SubCategory = d.Category;
                            giftDataList.ConsignmentNo = d.ConsignmentNo;
                            giftDataList.PartNo2 = d.PartNo2;

                            giftDataList.Color = d.Color;
                            giftDataList.Size = d.Size;
                            giftDataList.Type = d.Type;
                            giftDataList.SubType = d.SubType;
                            giftDataList.Style = d.Style;
                            giftDataList.Variant = d.Variant;
                            giftDataList.Rate = d.Rate;
                            giftDataList.PRate = d.PRate;
                            giftDataList.MRP = d.MRP;
                            giftDataList.SalesRate = d.SalesRate;
                            giftDataList.MarginPercentage = d.MarginPercentage;
                            giftDataList.SaleDiscPercentage = d.SaleDiscPercentage;
                            giftDataList.RatioWithVAT = d.RatioWithVAT;
                            giftDataList.RatioWithoutVAT = d.RatioWithoutVAT;
                            giftDataList.ExpiryDate = d.ExpiryDate;
                            giftDataList.Currency = d.Currency;
                            giftDataList.ExchangeRate = d.ExchangeRate;

                            data.GiftDataSource.Add(giftDataList);
                        }
                    }

                    // A generated row points to its owner through the owner's one-based grid
                    // position: an owner at index 2 gives linked rows RefProductRNo 3. ToList
                    // takes a snapshot, so removing rows inside the loop does not change the
                    // sequence being looped over.
                    List<AccountingPOSBodyData> dataSource = _viewModel._bodyDataSource.Where(x => x.RefProductRNo.Equals((_viewModel._bodyDataSource.IndexOf(data) + 1))).ToList();

                    if (dataSource != null && dataSource.Count > 0)
                    {
                        foreach (AccountingPOSBodyData rowData in dataSource)
                        {
                            // For each linked row being removed, the first gift entry with the
                            // same barcode gets an empty Barcode.
                            List<AccountingGiftProductsBodyData> gifDataList = data.GiftDataSource.Where(x => x.Barcode.Equals(rowData.Barcode)).ToList();

                            if (gifDataList != null && gifDataList.Count > 0)
                            {
                                gifDataList[0].Barcode = string.Empty;
                            }

                            _viewModel._bodyDataSource.Remove(rowData);
                        }
                    }

                    // This loop reads the dialog's list, not the copied gift list, so a row is
                    // added for every entry with Select equal to 1, whatever its QtyBased value.
                    foreach (AccountingGiftProductsBodyData d in win._giftDataSource)
                    {
                        if (d.Select == 1)
                        {
                            AccountingPOSBodyData pd = new AccountingPOSBodyData(_viewModel);

                            // The owner's index is taken after the old linked rows were removed,
                            // so the link matches the owner's position at this point.
                            pd.RefProductRNo = _viewModel._bodyDataSource.IndexOf(data) + 1;

                            pd.SchemeType = new MstType(Convert.ToInt64(SchemeType.QtyBased), LoginUserSession.GetEnumDescription(SchemeType.QtyBased));

                            pd.Barcode = d.Barcode;
                            pd.Product = d.Product;
                            pd.Unit = d.Unit;
                            pd.Qty = d.Qty;
                            pd.Brand = d.Brand;
                            pd.Category = d.Category;
                            pd.SubCategory = d.SubCategory;
                            pd.ConsignmentNo = d.ConsignmentNo;
                            pd.PartNo2 = d.PartNo2;
                            pd.Color = d.Color;
                            pd.Size = d.Size;
                            pd.Type = d.Type;
                            pd.SubType = d.SubType;
                            pd.Style = d.Style;
                            pd.Variant = d.Variant;
                            pd.SalesAccount = _viewModel._headerData.SalesAccount;
                            // Rate is set to zero here rather than copied from the gift entry; the
                            // purchase rate, MRP and sales rate are still copied.
                            pd.Rate = 0;
                            pd.PRate = d.PRate;
                            pd.MRP = d.MRP;
                            pd.SalesRate = d.SalesRate;
                            pd.MarginPercentage = d.MarginPercentage;
                            pd.SaleDiscPercentage = d.SaleDiscPercentage;
                            pd.RatioWithVAT = d.RatioWithVAT;
                            pd.RatioWithoutVAT = d.RatioWithoutVAT;
                            // If ExpiryDate is null, Convert.ToDateTime returns DateTime.MinValue.
                            pd.ExpiryDate = Convert.ToDateTime(d.ExpiryDate);
                            pd.Currency = d.Currency;
                            pd.ExchangeRate = d.ExchangeRate;

                            _viewModel._bodyDataSource.Add(pd);

                            // The row was just added, so this index is the last position in the
                            // grid.
                            SetSchemeProductsInBodyToNonEditableMode(_viewModel._bodyDataSource.IndexOf(pd));
                        }
                    }

                    // The owner's scheme combo state depends on whether any linked rows exist
                    // after the rebuild, checked again by position.
                    bool isSchemeComboBoxInEditMode = false;

                    List<AccountingPOSBodyData> dSources = _viewModel._bodyDataSource.Where(x => x.RefProductRNo.Equals((_viewModel._bodyDataSource.IndexOf(data) + 1))).ToList();

                    if (dSources != null && dSources.Count > 0)
                    {
                        isSchemeComboBoxInEditMode = true;
                    }

                    SetSchemeComboBoxToNonEditableForOriginalProduct(_viewModel._bodyDataSource.IndexOf(data), isSchemeComboBoxInEditMode);

                    // Totals are recomputed only after all removals and additions, so they include
                    // the whole new set of rows.
                    _viewModel.UpdateSummaryData();
                }
            }
        }
        /// <summary>
        /// Handles the body-wise scheme dialog in the same way as QtyBasedSchemeWindow, with these
        /// differences: gift entries are kept only when ValueBased is 1, every dialog entry becomes
        /// a row, Rate is copied, the unit is the base unit of the owner row's product, and the
        /// owner then recomputes its scheme value. The data argument is not null-checked here;
        /// btnScheme_Click checks it before calling.
        /// </summary>
        private void ValueBasedSchemeWindow(AccountingPOSBodyData data)
        {

            ValueBasedSchemeProductsUC win = new ValueBasedSchemeProductsUC(_viewModel, data);

            win.cwin.ShowDialog();

            if (win.okClicked)
            {
                data.GiftDataSource.Clear();

                foreach (AccountingGiftProductsBodyData d in win._dataSource)
                {
                    AccountingGiftProductsBodyData giftDataList = new AccountingGiftProductsBodyData();

                    if (d.ValueBased == 1)
                    {
                        giftDataList.Barcode = d.Barcode;
                        giftDataList.Product = d.Product;
                        
                        // The base unit is looked up from data.Product.Id, the owner row's
                        // product, once for each kept entry.
                        MstBaseUnitData unitData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(data.Product.Id);

                        giftDataList.Unit = unitData.BaseUnit;
                        giftDataList.ValueBased = 1;
                        giftDataList.Qty = d.Qty;
                        giftDataList.Rate = d.Rate;
                        giftDataList.Brand = d.Brand;
                        giftDataList.Category = d.Category;
                        giftDataList.Type = d.Type;
                        giftDataList.SubType = d.SubType;
                        giftDataList.Style = d.Style;
                        giftDataList.Variant = d.Variant;

                        data.GiftDataSource.Add(giftDataList);
                    }
                }

                // Old linked rows are found by the owner's one-based position and removed from a
                // snapshot; the gift list barcodes are not changed here.
                List<AccountingPOSBodyData> dataSource = _viewModel._bodyDataSource.Where(x => x.RefProductRNo.Equals((_viewModel._bodyDataSource.IndexOf(data) + 1))).ToList();

                if (dataSource != null && dataSource.Count > 0)
                {
                    foreach (AccountingPOSBodyData rowData in dataSource)
                    {
                        _viewModel._bodyDataSource.Remove(rowData);
                    }
                }

                // Unlike the quantity dialog, no selection flag is checked, so every entry in the
                // dialog's list becomes a grid row.
                foreach (AccountingGiftProductsBodyData d in win._dataSource)
                {
                    AccountingPOSBodyData pd = new AccountingPOSBodyData(_viewModel);

                    pd.RefProductRNo = _viewModel._bodyDataSource.IndexOf(data) + 1;

                    pd.SchemeType = new MstType(Convert.ToInt64(SchemeType.BodyWiseScheme), LoginUserSession.GetEnumDescription(SchemeType.BodyWiseScheme));

                    pd.Barcode = d.Barcode;
                    pd.Product = d.Product;

                    // As for the gift list, the unit comes from the owner row's product, not from
                    // d.Product.
                    MstBaseUnitData unitData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(data.Product.Id);

                    pd.Unit = unitData.BaseUnit;
                    pd.Qty = d.Qty;
                    pd.Rate = d.Rate;
                    pd.Brand = d.Brand;
                    pd.Category = d.Category;
                    pd.Type = d.Type;
                    pd.SubType = d.SubType;
                    pd.Style = d.Style;
                    pd.Variant = d.Variant;
                    pd.SalesAccount = _viewModel._headerData.SalesAccount;

                    _viewModel._bodyDataSource.Add(pd);

                    // The new row is the last in the grid, and that index is passed on to lock it.
                    SetSchemeProductsInBodyToNonEditableMode(_viewModel._bodyDataSource.IndexOf(pd));
                }

                bool isSchemeComboBoxInEditMode = false;

                // Linked rows are looked up again after the rebuild to decide the owner's scheme
                // combo state.
                List<AccountingPOSBodyData> dSources = _viewModel._bodyDataSource.Where(x => x.RefProductRNo.Equals((_viewModel._bodyDataSource.IndexOf(data) + 1))).ToList();

                if (dSources != null && dSources.Count > 0)
                {
                    isSchemeComboBoxInEditMode = true;
                }

                SetSchemeComboBoxToNonEditableForOriginalProduct(_viewModel._bodyDataSource.IndexOf(data), isSchemeComboBoxInEditMode);

                // Runs after the linked rows are in the grid and before the totals are recomputed.
                data.ApplyMultiProductsOfDiffBarcodeBodyWiseSchemeValue();

                _viewModel.UpdateSummaryData();
            }
        }

        #endregion
    }
}
