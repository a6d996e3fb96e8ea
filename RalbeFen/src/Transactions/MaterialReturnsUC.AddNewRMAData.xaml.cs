/*
 * Fills one purchase-voucher body row for a material return from the attributes of a barcode
 * looked up by serial number. BarcodeAttributesAddingProcessForRMA asks abh to build a barcode
 * string from the RMA serial number, the header's storage bin, the serial-number box, the branch
 * combo and sBConfigList. It then parses that string into XElements and hands the first one to
 * AddNewRMADatatoBody, which copies each attribute present onto the row.
 */
using PrivoLia;
using PrivoLia.TransactionsModel;
using GarlaRex.ControlFactory;
using TalleTor.DataModel;
using TalleTor.Helpers;
using TalleTor.Rules;
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;

namespace RalbeFen.Transactions
{
    public partial class MaterialReturnsUC : UserControl, ITransaction
    {
        private void BarcodeAttributesAddingProcessForRMA(PurchaseVouchersBodyData data, RMAData rmaData)
        {
            // When the row-wise single barcode option is off, the row is left untouched.
            if(TalleTor.Constants.LoginUserOptions.EnableRowWiseSingleBarcode)
            {
                string strBarcode = abh.BarcodeDataAddedtoBodyByEnteringSerialNo(rmaData.SerialNo, _viewModel._headerData.StorageBin, txtSerialNo, comboBranch, sBConfigList);

                List<XElement> attList = abh.GetXelementListByGivenString(strBarcode);
                // A null or empty list leaves the row unchanged, and any elements after the first
                // are ignored.
                if (attList != null && attList.Count > 0)
                {
                    AddNewRMADatatoBody(attList[0], data);
                }
            }
        }

        public void AddNewRMADatatoBody(XElement xele, PurchaseVouchersBodyData data)
        {
            // If a conversion throws, copying stops at that attribute. Fields set before it keep
            // their new values, and the rest are skipped without any error reaching the caller.
            try
            {
             
                // Every attribute is optional, so a missing one keeps the row's current value.
                if (xele.Attribute("ColorId") != null)
                    data.Color = lh.GetCommonMstData(xele.Attribute("ColorId").Value);


                if (xele.Attribute("SizeId") != null)
                    data.Size = lh.GetCommonMstData(xele.Attribute("SizeId").Value);

                if (xele.Attribute("MarginRate") != null)
                    data.MarginPercentage = Convert.ToDecimal(xele.Attribute("MarginRate").Value);

                if (xele.Attribute("SDiscRate") != null)
                    data.SaleDiscPercentage = Convert.ToDecimal(xele.Attribute("SDiscRate").Value);

                if (xele.Attribute("ExpiryDate") != null)
                    data.ExpiryDate = Convert.ToDateTime(xele.Attribute("ExpiryDate").Value);

                if (xele.Attribute("SalesRate") != null)
                    data.Rate = Convert.ToDecimal(xele.Attribute("SalesRate").Value);

                if (xele.Attribute("MRP") != null)
                    data.MRP = Convert.ToDecimal(xele.Attribute("MRP").Value);

                if (xele.Attribute("AddlCommissionRate") != null)
                    data.AddlCommissionRate = Convert.ToDecimal(xele.Attribute("AddlCommissionRate").Value);

                if (xele.Attribute("PRate") != null)
                    data.PRate = Convert.ToDecimal(xele.Attribute("PRate").Value);
                // SalesRate is read for Rate above and again here, so Rate, SalesRate and SRate
                // all end up with the same number.
                if (xele.Attribute("SalesRate") != null)
                {
                    data.SalesRate = Convert.ToDecimal(xele.Attribute("SalesRate").Value);
                    data.SRate = Convert.ToDecimal(xele.Attribute("SalesRate").Value);
                }
            }
            catch
            {
            }
        }

   
    }
}
