/*
 * Works on the bill's body rows in _bodyDataSource, matching them by the ProductId and, for
 * barcode-wise items, the EANCode read from a scheme XElement. One method totals the non-free
 * quantity available to a combo scheme and flags the matching rows for combo schemes. Another
 * clears the discount on the same non-free rows. A separate check blocks adding expired stock from
 * the search panel when the login option asks for it.
 */
using PrivoLia.TransactionsModel;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;

namespace PrivoLia.HospitalManagementModel
{
    public partial class HSPMedicinesReturnsViewModel
    {
        /// <summary>
        /// Returns the summed Qty of matching rows whose FreeQtyGiven is false, and through count
        /// the number of matching rows including free ones; counting also sets ApplyComboSchemes on
        /// each of them.
        /// </summary>
        private decimal GetAvailbleQtyForComboSchemes(XElement xele, out int count)
        {
            decimal avlComboQty = default(decimal);
            long productId = 0;
            // The ProductId attribute is required, since .Value on an absent attribute throws.
            productId = Convert.ToInt64(xele.Attribute("ProductId").Value);           
            count = 0;
            if (xele.Attribute("IsBarcodeWise") != null && xele.Attribute("IsBarcodeWise").Value == "1")
            {
                decimal totalWithoutFree = 0;
                string eanCode = string.Empty;
                if (xele.Attribute("EANCode") != null) eanCode = xele.Attribute("EANCode").Value;
                // LineInfo is compared with the EAN code after lowercasing both, so the match
                // ignores case.
                totalWithoutFree = _bodyDataSource.Where(x => x.Product.Id.Equals(productId) && x.LineInfo.ToLower().Equals(eanCode.ToLower()) && x.FreeQtyGiven == false).Sum(x => x.Qty);
                avlComboQty = totalWithoutFree;
                // ToList forces the lazy Select, so the ApplyComboSchemes assignment runs on every
                // matching row.
                count = _bodyDataSource.Where(x => x.Product.Id.Equals(productId) && x.LineInfo.ToLower().Equals(eanCode.ToLower())).Select(x => x.ApplyComboSchemes = true).ToList().Count();
            }
            else
            {
                avlComboQty = _bodyDataSource.Where(x => x.Product.Id.Equals(productId) && x.FreeQtyGiven == false).Sum(x => x.Qty);
                count = _bodyDataSource.Where(x => x.Product.Id.Equals(productId)).Select(x => x.ApplyComboSchemes = true).ToList().Count();
            }
            return avlComboQty;     
        }

        private void RemoveDiscWhileCSFailed(XElement xele)
        {
            long productId = 0;
            productId = Convert.ToInt64(xele.Attribute("ProductId").Value);
            if (xele.Attribute("IsBarcodeWise") != null && xele.Attribute("IsBarcodeWise").Value == "1")
            {
                string eanCode = string.Empty;
                if (xele.Attribute("EANCode") != null) eanCode = xele.Attribute("EANCode").Value;
                // Only non-free rows lose their discount, and ToList is what makes the Select's
                // assignment execute.
                _bodyDataSource.Where(x => x.Product.Id.Equals(productId) && x.LineInfo.ToLower().Equals(eanCode.ToLower()) && x.FreeQtyGiven == false).Select(x => { x.Disc = 0; return x; }).ToList();
            }
            else
            {
                _bodyDataSource.Where(x => x.Product.Id.Equals(productId) && x.FreeQtyGiven == false).Select(x => { x.Disc = 0; return x; }).ToList();
            }
        }
        #region Expiry stock restriction for hospital in down bill entry
        public bool DoNotAllowExpiryStockForSearchPanel(long productId, DateTime expiryDate)
        {
            bool canAdd = true;
            if (LoginUserOptions.DoNotAllowExpiryStockForSales)
            {
                DateTime crntDate = lh.GetServerDate();
                MstBaseUnitData bdss = new PrivoLia.MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(productId);

                if (bvh.ValidationForAllBarcodeTypes(bdss.IsSerialNoProduct))
                {
                    // Compares dates only: with a server date of the 10th, an expiry on the 9th
                    // blocks the item and one on the 10th is allowed.
                    if (expiryDate.Date < crntDate.Date)
                    {
                        canAdd = false;
                    }
                }
            }
            return canAdd;
        }
        #endregion
    }
}
