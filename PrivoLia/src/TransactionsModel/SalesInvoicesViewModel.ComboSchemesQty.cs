/*
 * Finds the invoice body lines for the product named in an XML element, either to total their
 * quantity for combo schemes or to clear their discount when a scheme fails. Both methods read
 * ProductId, and when IsBarcodeWise is "1" they also match EANCode against LineInfo, ignoring
 * case.
 */
using TalleTor;
using System;
using System.Linq;
using System.Windows.Controls;
using System.Windows;
using System.Runtime.CompilerServices;
using System.Xml.Linq;

namespace PrivoLia.TransactionsModel
{
    public partial class SalesInvoicesViewModel
    {
        /// <summary>
        /// Returns the summed Qty of matching lines not marked FreeQtyGiven, while count includes
        /// the free lines too; for example, paid lines of 3 and 2 plus one free line give 5 with
        /// count 3.
        /// </summary>
        private decimal GetAvailbleQtyForComboSchemes(XElement xele,out int count)
        {
            decimal retheldqty = 0;
            long productId = 0;
            productId = Convert.ToInt64(xele.Attribute("ProductId").Value);
            count = 0;
            if (xele.Attribute("IsBarcodeWise") != null && xele.Attribute("IsBarcodeWise").Value == "1")
            {
                decimal sliderqty = 0;
                string eanCode = string.Empty;
                if (xele.Attribute("EANCode") != null)
                    eanCode = xele.Attribute("EANCode").Value;
                sliderqty = _bodyDataSource.Where(x => (x.Product.Id.Equals(productId) && x.LineInfo.ToLower().Equals(eanCode.ToLower()) && x.FreeQtyGiven == false)).Sum(x => x.Qty);
                retheldqty = sliderqty;
                // The Select sets ApplyComboSchemes to true on every matched line, and ToList
                // forces that to run, so counting also flags the lines.
                count = _bodyDataSource.Where(x => (x.Product.Id.Equals(productId) && x.LineInfo.ToLower().Equals(eanCode.ToLower()))).Select(x => x.ApplyComboSchemes = true).ToList().Count();
            }
            else
            {
                retheldqty = _bodyDataSource.Where(x => (x.Product.Id.Equals(productId) && x.FreeQtyGiven == false)).Sum(x => x.Qty);
                count = _bodyDataSource.Where(x => (x.Product.Id.Equals(productId))).Select(x => x.ApplyComboSchemes = true).ToList().Count();
            }
            return retheldqty;
        }

        /// <summary>
        /// Zeroes Disc only on matching lines that are not FreeQtyGiven, so free lines keep their
        /// discount.
        /// </summary>
        private void RemoveDiscWhileCSFailed(XElement xele)
        {
            long productId = 0;
            productId = Convert.ToInt64(xele.Attribute("ProductId").Value);
            if (xele.Attribute("IsBarcodeWise") != null && xele.Attribute("IsBarcodeWise").Value == "1")
            {
                string eanCode = string.Empty;
                if (xele.Attribute("EANCode") != null)
                    eanCode = xele.Attribute("EANCode").Value;
                // ToList is what runs the lazy Select; without it no Disc would change.
                _bodyDataSource.Where(x => (x.Product.Id.Equals(productId) && x.LineInfo.ToLower().Equals(eanCode.ToLower()) && x.FreeQtyGiven == false)).Select(x=>{x.Disc=0;return x;}).ToList();
            }
            else
            {
                _bodyDataSource.Where(x => (x.Product.Id.Equals(productId) && x.FreeQtyGiven == false)).Select(x => { x.Disc = 0; return x; }).ToList();
            }
        }
    }
}
