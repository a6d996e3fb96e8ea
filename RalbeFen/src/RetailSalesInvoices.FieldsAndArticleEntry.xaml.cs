using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Xml.Linq;
using PrivoLia;
using GarlaRex.ControlFactory;
using GarlaRex;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.Rules;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace RalbeFen
{
    /// <summary>
    /// The retail sales invoice's fields that the other pieces use, its constructor, the article
    /// entry's key handlers (Enter moves to the next shown field, as in the point of sale) and
    /// the adding of the entered article to the bill.
    /// </summary>
    public partial class RetailSalesInvoices : UserControl, ITransaction
    {
        private FusilMenuItemData _fmData;
        private MenuItemId _menuItemId;
        private RetailSalesInvoicesViewModel _viewModel;
        private ConfigurationHelper ch;
        private DataConnHelper dch;
        private VoucherSeriesNoDisplayHelper vsd;
        private ListHelper lh;
        private TrailVersionHelper tvh;
        private MSGHelper msh;
        private Dictionary<string, string> userRequiredBodyDict;
        private ItemMstData productConfigDefValue;
        private string _voucherSeries = string.Empty;
        private string editedVoucherSeries = string.Empty;
        private int voucherNo = 0;
        private int editedVoucherNo = 0;
        private bool editMode = false;
        private bool newCard = false;

        public RetailSalesInvoices(FusilMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            PrepareConstructorObjects();
        }

        public static T GetVisualChild<T>(Visual parent) where T : Visual
        {
            T child = default(T);
            int count = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < count && child == null; i++)
            {
                Visual v = (Visual)VisualTreeHelper.GetChild(parent, i);
                child = v as T ?? GetVisualChild<T>(v);
            }
            return child;
        }

        /// <summary>
        /// The entered article goes into the bill (merged into a line of the same product, unit,
        /// barcode, rate and discount), the totals are worked out again and the entry starts anew.
        /// </summary>
        private void AddingProductsDataToBody()
        {
            if (_viewModel._articlesData.Product == null || _viewModel._articlesData.Product.BaseData.Id <= 0)
            {
                msh.MessageBox(MessageType.Warning, "Please Select Article.");
                return;
            }
            if (!_viewModel.DoArticleUserDefinedRequiredValidation())
            {
                msh.MessageBox(MessageType.Warning, "Please Enter Required Fields.");
                return;
            }
            _viewModel.AddingProductsToBody(_viewModel._articlesData);
            _viewModel.UpdateSummaryData();
            _viewModel._articlesData.Qty = 1;
            _viewModel._articlesData.Barcode = string.Empty;
            _viewModel._articlesData.Rate = 0m;
            _viewModel._articlesData.MRP = 0m;
            _viewModel._articlesData.DiscRate = 0m;
            if (productConfigDefValue == null || productConfigDefValue.BaseData.Id <= 0)
            {
                _viewModel._articlesData.Article = new ItemMstData();
                _viewModel._articlesData.Product = new ItemMstData();
            }
            comboColor.IsEnabled = true;
            comboSize.IsEnabled = true;
            txtBarcode.Text = string.Empty;
            if (spBarcode.Visibility == Visibility.Visible)
                txtBarcode.Focus();
            else
                comboArticle.Focus();
        }

        private void btnAdd_Click(object sender, RoutedEventArgs e)
        {
            AddingProductsDataToBody();
        }

        /// <summary>Enter moves to the first of the given fields that is shown and enabled, else to Add.</summary>
        private void MoveToNextArticleField(KeyEventArgs e, params Control[] fields)
        {
            if (e.Key != Key.Return)
                return;
            Control next = fields.FirstOrDefault(x => x.IsEnabled && (x.Parent as UIElement ?? x).Visibility == Visibility.Visible);
            if (next == null)
            {
                btnAdd.Focus();
                return;
            }
            next.Focus();
            if (next is TextBox)
                ((TextBox)next).SelectAll();
        }

        private void comboExecutive_KeyDown(object sender, KeyEventArgs e)
        {
            MoveToNextArticleField(e, txtBarcode, comboArticle);
        }

        private void comboArticle_KeyDown(object sender, KeyEventArgs e)
        {
            MoveToNextArticleField(e, comboColor, comboSize, txtQty, txtMRP, txtRate, txtDiscRate, txtDisc);
        }

        private void comboColor_KeyDown(object sender, KeyEventArgs e)
        {
            MoveToNextArticleField(e, comboSize, txtQty, txtMRP, txtRate, txtDiscRate, txtDisc);
        }

        private void comboSize_KeyDown(object sender, KeyEventArgs e)
        {
            MoveToNextArticleField(e, txtQty, txtMRP, txtRate, txtDiscRate, txtDisc);
        }

        private void txtQty_KeyDown(object sender, KeyEventArgs e)
        {
            MoveToNextArticleField(e, txtMRP, txtRate, txtDiscRate, txtDisc);
        }

        private void txtMRP_KeyDown(object sender, KeyEventArgs e)
        {
            MoveToNextArticleField(e, txtRate, txtDiscRate, txtDisc);
        }

        private void txtRate_KeyDown(object sender, KeyEventArgs e)
        {
            MoveToNextArticleField(e, txtDiscRate, txtDisc);
        }

        private void txtDiscRate_KeyDown(object sender, KeyEventArgs e)
        {
            MoveToNextArticleField(e, txtDisc);
        }

        private void txtDisc_KeyDown(object sender, KeyEventArgs e)
        {
            MoveToNextArticleField(e);
        }

        private void txtCash_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                txtCard.Focus();
                txtCard.SelectAll();
            }
        }

        /// <summary>After the payment boxes, entry starts again at the executive, the barcode or the article.</summary>
        private void txtCard_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                if (spExecutive.Visibility == Visibility.Visible)
                    comboExecutive.Focus();
                else if (spBarcode.Visibility == Visibility.Visible)
                    txtBarcode.Focus();
                else
                    comboArticle.Focus();
            }
        }

        /// <summary>Tab leaves the remarks for the barcode or the article.</summary>
        private void txtRemarks_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Tab)
            {
                if (spBarcode.Visibility == Visibility.Visible)
                    txtBarcode.Focus();
                else
                    comboArticle.Focus();
            }
        }

        /// <summary>
        /// The quantity scheme's gift products that the line earns (read as the retail gift
        /// window reads them: the scheme's rows for the line's product, brand or
        /// category, then their parent, whose ApplicableQty the line's quantity reaches, one gift
        /// row per unit), shown in a window; on OK they become the line's gifts.
        /// </summary>
        private void QtyBasedSchemeWindow(RetailSalesInvoicesBodyData data)
        {
            List<AccountingGiftProductsBodyData> gifts = new List<AccountingGiftProductsBodyData>();
            XElement input = new XElement("Scheme", new XElement("SchemeData", new XAttribute("SchemeId", data.Scheme.Id)));
            string result = dch.GetResultFromDataBase(SPName.FSP_GetSchemeById.ToString(), input, TalleTor.LandevelEnums.TransType.SchemeRetail.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                foreach (XElement scheme in XElement.Parse(result).Elements().Where(x => x.Attribute("QtyBased") != null && x.Attribute("QtyBased").Value == "1"))
                {
                    string criteria = scheme.Attribute("ApplicableCriteria") != null ? scheme.Attribute("ApplicableCriteria").Value : string.Empty;
                    CommonMstData item = criteria == "Product" ? data.Product.BaseData : criteria == "Product Brand" ? data.ProductBrand : criteria == "Product Category" ? data.ProductCategory : null;
                    if (item == null)
                        continue;
                    List<XElement> rows = scheme.Elements().Elements().Where(x => x.Attribute("ItemId") != null && x.Attribute("ItemId").Value.Equals(item.Id.ToString())).ToList();
                    if (rows.Count == 0)
                        rows = scheme.Elements().Elements().Where(x => x.Attribute("ItemId") != null && x.Attribute("ItemId").Value.Equals(item.ParentId.ToString())).ToList();
                    foreach (XElement row in rows.Where(x => Convert.ToDecimal(x.Attribute("ApplicableQty").Value) <= data.Qty))
                    {
                        bool sameProduct = row.Attribute("SameProduct") != null && row.Attribute("SameProduct").Value == "1";
                        for (int unit = 0; unit < Convert.ToDecimal(row.Attribute("Qty").Value); unit++)
                        {
                            AccountingGiftProductsBodyData gift = new AccountingGiftProductsBodyData();
                            gift.Product = sameProduct ? data.Product.BaseData : lh.GetMasterDataFromDataBaseUsingMstId(row.Attribute("OtherProductId").Value);
                            gift.Brand = data.ProductBrand;
                            gift.Category = data.ProductCategory;
                            gift.Qty = 1;
                            gift.QtyBased = 1;
                            gift.Select = 1;
                            gifts.Add(gift);
                        }
                    }
                }
            }
            DataGrid dg = new DataGrid { AutoGenerateColumns = false, CanUserAddRows = false, IsReadOnly = true, ItemsSource = gifts };
            dg.Columns.Add(new DataGridTextColumn { Header = "Product", Binding = new Binding("Product.Name") });
            dg.Columns.Add(new DataGridTextColumn { Header = "Qty", Binding = new Binding("Qty") });
            CustomWindow cwin = new CustomWindow(new UserControl { Content = dg }, "OK", "Cancel", "Schemes");
            cwin.Width = 500;
            cwin.Height = 350;
            cwin.ShowDialog();
            if (cwin.OKClicked)
            {
                data.GiftDataSource.Clear();
                foreach (AccountingGiftProductsBodyData gift in gifts)
                    data.GiftDataSource.Add(gift);
                _viewModel.UpdateSummaryData();
            }
        }

        /// <summary>
        /// A body-wise (value) scheme has no products to pick in the retail invoice: its discount
        /// is worked out again for the line.
        /// </summary>
        private void ValueBasedSchemeWindow(RetailSalesInvoicesBodyData data)
        {
            ApplyBodyWiseSchemesFunctionality(data);
            _viewModel.UpdateSummaryData();
        }
    }
}
