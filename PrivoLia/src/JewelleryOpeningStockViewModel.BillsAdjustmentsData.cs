/*
 * Converts one XML element's attributes into a BillsAdjustmentsData row, backed by a fresh
 * BillsAdjustmentsViewModel, with numeric attributes parsed and text attributes copied as strings.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Printing;
using System.Xml.Linq;
using System.Windows.Xps;
using System.Windows.Xps.Packaging;
using System.Windows.Xps.Serialization;
using Newtonsoft.Json;

namespace PrivoLia
{
    public partial class JewelleryOpeningStockViewModel
    {
        public BillsAdjustmentsData GetBillsAdjustmentsData(XElement xele)
        {
            BillsAdjustmentsData dr = new BillsAdjustmentsData(new BillsAdjustmentsViewModel());
            // PendingId, Date, VoucherNo, AgainstTransId, PendingRaised and PendingBalance are
            // required: if one is absent, Attribute returns null and reading Value throws.
            dr.PendingId = Convert.ToInt64(xele.Attribute("PendingId").Value);
            dr.Date = xele.Attribute("Date").Value;
            dr.VoucherNo = xele.Attribute("VoucherNo").Value;
            // The reference bill number and date are optional and keep their defaults when absent.
            if (xele.Attribute("RefBillNo") != null) dr.RefBillNo = xele.Attribute("RefBillNo").Value;
            if (xele.Attribute("RefBillDate") != null) dr.RefBillDate = xele.Attribute("RefBillDate").Value;
            dr.AgainstTransId = Convert.ToInt64(xele.Attribute("AgainstTransId").Value);
            dr.PendingRaised = Convert.ToDecimal(xele.Attribute("PendingRaised").Value);
            // Balance is read from the attribute named PendingBalance.
            dr.Balance = Convert.ToDecimal(xele.Attribute("PendingBalance").Value);

            return dr;
        }
    }
}
