/*
 * Sums the cart quantity a combo scheme can use for one scheme product described by an XML
 * element, and flags the matching cart rows for combo scheme handling. Rows come from the view
 * model's body data source, matched by product id and, in barcode-wise mode, also by barcode.
 */
#region Using Directives

using System;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Core;
using TalleTor;
using System.Data.SqlClient;
using DevExpress.Xpf.Printing;
using ValdaVio;
using PrivoLia;
using BrivaVio;
using ZendaVan;
using GarlaRex;
using System.Windows.Markup;
using System.Net.Http;
using Newtonsoft.Json;
using System.Windows.Documents.DocumentStructures;
using System.Windows.Forms;

#endregion Using Directives


namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for AccRetailPOSUC.xaml
    /// </summary>
    public partial class AccRetailPOSUC : System.Windows.Controls.UserControl
    {
        #region SCHEMES

        private decimal GetAvailbleQtyForComboSchemes(XElement xele, out int count)
        {
            Decimal qty = 0;
            long productId = 0;
            // The ProductId attribute is required; a missing attribute or a non-numeric value
            // throws here.
            productId = Convert.ToInt64(xele.Attribute("ProductId").Value);
            count = 0;
            if (xele.Attribute("IsBarcodeWise") != null && xele.Attribute("IsBarcodeWise").Value == "1")
            {
                Decimal Qty = 0;
                String EanCode = String.Empty;
                if (xele.Attribute("EANCode") != null) EanCode = xele.Attribute("EANCode").Value;
                // Barcodes are compared case-insensitively, and rows already marked FreeQtyGiven
                // are left out of the sum.
                Qty = _viewModel._bodyDataSource.Where(x => x.Product.Id.Equals(productId) && x.Barcode.ToLower().Equals(EanCode.ToLower()) && !x.FreeQtyGiven).Sum(x => x.Qty);
                qty = Qty;
                // ToList forces the Select to run, setting ApplyComboSchemes on every matching
                // row, free-given ones included; count is a row count, not a quantity.
                count = _viewModel._bodyDataSource.Where(x => x.Product.Id.Equals(productId) && x.Barcode.ToLower().Equals(EanCode.ToLower())).Select(x => x.ApplyComboSchemes = true).ToList().Count;
            }
            else
            {
                // For example, two rows of this product with Qty 2 (not free-given) and Qty 3
                // (free-given) give qty 2 and count 2.
                qty = _viewModel._bodyDataSource.Where(x => x.Product.Id.Equals(productId) && !x.FreeQtyGiven).Sum(x => x.Qty);
                count = _viewModel._bodyDataSource.Where(x => x.Product.Id.Equals(productId)).Select(x => x.ApplyComboSchemes = true).ToList().Count;
            }
            return qty;
        }
        #endregion
    }
}
