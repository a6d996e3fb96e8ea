/*
 * Shows a modal warning that lists products whose available stock has fallen below their reorder
 * level. The constructor does all the work in order: it creates the helpers, sends the incoming
 * product elements to a stored procedure, turns each returned element into a grid row, then wraps
 * the control in a window. The helpers and the row list must exist before the data is loaded,
 * because loading uses them. The window opens only when at least one row came back.
 */
using PrivoLia;
using GarlaRex.ControlFactory;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;

namespace RalbeFen.Helpers
{
    /// <summary>
    /// Interaction logic for ProductReorderLevelWarningsWindowUC.xaml
    /// </summary>
    public partial class ProductReorderLevelWarningsWindowUC : UserControl
    {
        #region "Properties"
        /// <summary>
        /// Bound to the grid as its row source; it is created empty in the constructor before
        /// GetBodyDataSource appends to it.
        /// </summary>
        public List<ProductsReorderLevelWarningsWindowData> _bodyDataSource;
        public CustomWindow cwin;
        DataConnHelper dch;
        ListHelper lh;
        #endregion
        /// <summary>
        /// ShowDialog blocks, so the constructor returns only after the user closes the window.
        /// When there are no rows, the window is built but never shown.
        /// </summary>
        public ProductReorderLevelWarningsWindowUC(List<XElement> bodyList)
        {
            InitializeComponent();
            dch = new DataConnHelper();
            lh = new ListHelper();
            _bodyDataSource = new List<ProductsReorderLevelWarningsWindowData>();
            lblText.Text = "The below products avilable stock is less than reorder level of the product.";
            GetBodyDataSource(bodyList);
            dgBody.ItemsSource = _bodyDataSource;
            dgBody.LoadingRow += dgBody_LoadingRow;
            cwin = new CustomWindow(this, FusilEnums.ButtonNames.Ok.ToString(), "", "Message");
            cwin.Height = 445;
            cwin.Width = 800;
            // An empty result means no product crossed its level, so nothing is displayed.
            if (_bodyDataSource != null && _bodyDataSource.Count > 0)
                cwin.ShowDialog();
        }

        #region "DataGrid Events"

        private void dgBody_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // GetIndex is zero-based, so the first row gets the header "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        #endregion

        #region "Methods"

        /// <summary>
        /// Each returned element becomes one row. The branch, location and product ids are turned
        /// into master data through lh. A missing attribute leaves that field at its default, while
        /// non-numeric text in MinLevel, AvailQty or Qty makes Convert.ToDecimal throw.
        /// </summary>
        void GetBodyDataSource(List<XElement> bodyList)
        {
            List<XElement> xel = GetReorderLevelCrossedProducts(bodyList);
            if(xel != null && xel.Count > 0)
            {
                foreach (XElement item in xel)
                {
                    ProductsReorderLevelWarningsWindowData bdata = new ProductsReorderLevelWarningsWindowData();
                    if (item.Attribute("BranchId") != null)
                        bdata.Branch = lh.GetMasterDataFromDataBaseUsingMstId(item.Attribute("BranchId").Value.ToString());
                    if (item.Attribute("LocationId") != null)
                        bdata.Location = lh.GetMasterDataFromDataBaseUsingMstId(item.Attribute("LocationId").Value.ToString());
                    if (item.Attribute("MstId") != null)
                        bdata.Product = lh.GetMasterDataFromDataBaseUsingMstId(item.Attribute("MstId").Value.ToString());
                    if (item.Attribute("MinLevel") != null)
                        bdata.MinLevel = Convert.ToDecimal(item.Attribute("MinLevel").Value);
                    if (item.Attribute("AvailQty") != null)
                        bdata.AvailableQty = Convert.ToDecimal(item.Attribute("AvailQty").Value);
                    if (item.Attribute("Qty") != null)
                        bdata.Qty = Convert.ToDecimal(item.Attribute("Qty").Value);
                    _bodyDataSource.Add(bdata);
                }
            }
        }

        /// <summary>
        /// Sends every input item to the database in one call and returns the result's child
        /// elements. It returns an empty list when the result string is null or empty, or when the
        /// result has no children.
        /// </summary>
        public List<XElement> GetReorderLevelCrossedProducts(List<XElement> list)
        {
            List<XElement> _reorderXeleList = new List<XElement>();
            XElement xelements = new XElement("Products");
            foreach (XElement item in list)
            {
                // Missing attributes are sent as "0". For example, an item with only ProductId="5"
                // and Qty="3" is sent as ProductId="5" BranchId="0" LocationId="0" Qty="3".
                XElement xp = new XElement("ProductsData", new XAttribute("ProductId", (item.Attribute("ProductId") != null ? item.Attribute("ProductId").Value.ToString() : "0")),
                                                           new XAttribute("BranchId", (item.Attribute("BranchId") != null ? item.Attribute("BranchId").Value.ToString() : "0")),
                                                           new XAttribute("LocationId", (item.Attribute("LocationId") != null ? item.Attribute("LocationId").Value.ToString() : "0")),
                                                           new XAttribute("Qty", (item.Attribute("Qty") != null ? item.Attribute("Qty").Value.ToString() : "0")));
                xelements.Add(xp);
            }

            string result = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.Fuz_SP_GetReorderLevelCrossedProducts.ToString(), xelements, TalleTor.LandevelEnums.TransType.ProductReorderLevelWarnings.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                // Throws if the returned text is not well-formed XML.
                XElement xel = XElement.Parse(result);
                if (xel != null && xel.HasElements)
                {
                    _reorderXeleList = xel.Elements().ToList();
                }
            }
            return _reorderXeleList;
        }
        #endregion
    }
}
