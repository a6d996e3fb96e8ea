/*
 * Builds the XML filters sent to a VAT/CST report and turns the XML rows that come back into
 * VATReportData objects, plus one summary row. The filter methods produce a ReportData root
 * holding an Options element with the date range. Two of them also add the logged-in user id and
 * MenuItemId elements grouped by category. The row readers walk each child element of the returned
 * XML and number rows from 1. The VAT and CST readers map fixed attributes, while GetReportData
 * fills properties by reflection. The SummaryData overloads write totals into _data, which is the
 * only item in _summartDataSource, so anything reading that list sees the totals once SummaryData
 * has run.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Controls;
using System.Xml.Linq;
using System.Windows;
using BrivaVio;
using System.Data.SqlClient;
using Newtonsoft.Json;
using System.Reflection;
using TalleTor.Helpers;
using TalleTor;

namespace PrivoLia.ReportsModel
{
    /// <summary>
    /// State lives per instance: _data is reused by every SummaryData call and its fields are
    /// overwritten, never reset, so a field one overload does not touch keeps its value from an
    /// earlier call.
    /// </summary>
    public class VATReportViewModel
    {
        #region Local Variables

        /// <summary>
        /// Summary row; it is the same object held in _summartDataSource, so changing its fields
        /// changes that list's content, while assigning a new object here would leave the list
        /// holding the old one.
        /// </summary>
        public VATReportData _data;
        /// <summary>
        /// Replaced by whichever of GetVATReportDataList or GetCSTReportDataList ran last;
        /// GetReportDataList does not touch it.
        /// </summary>
        public List<VATReportData> _vatReportDataSource;
        public List<VATReportData> _summartDataSource;

        #endregion  Local Variables

        #region Construction
        
        /// <summary>
        /// _data must exist before it is added, so the summary list starts with exactly one element
        /// that SummaryData later fills in.
        /// </summary>
        public VATReportViewModel()
        {
            _data = new VATReportData();
            _vatReportDataSource = new List<VATReportData>();
            _summartDataSource = new List<VATReportData>();
            _summartDataSource.Add(_data);
        }
        /// <summary>
        /// Produces &lt;ReportData&gt;&lt;Options FromDate ToDate/&gt;&lt;/ReportData&gt; with the
        /// date strings passed through unparsed; a null date makes the XAttribute constructor throw
        /// ArgumentNullException.
        /// </summary>
        public XElement GetReportFilterXElement(string fromDate, string toDate)
        {
            XElement options = new XElement("ReportData",
                new XElement("Options",
                new XAttribute("FromDate", fromDate),
                new XAttribute("ToDate", toDate)
                ));
            return options;
        }

        /// <summary>
        /// Same Options element plus UserId from the login session, followed by one element per
        /// menu item id whose element name is the category, so a reader collects every element with
        /// a given name to get that category's ids.
        /// </summary>
        public XElement GetReportFilterXElementForMenuItemIds(string fromDate, string toDate)
        {
            XElement options = new XElement("ReportData");

            options.Add(new XElement("Options",
                new XAttribute("FromDate", fromDate),
                new XAttribute("ToDate", toDate),
                new XAttribute("UserId", TalleTor.Constants.LoginUserSession._userId)

                ));

            // SalesData lists eight ids; each enum value is stored as its integer via
            // Convert.ToInt32.
            options.Add(new XElement("SalesData", new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.Sales))));
            options.Add(new XElement("SalesData", new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.Proforma))));
            options.Add(new XElement("SalesData", new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.RetailSales))));
            options.Add(new XElement("SalesData", new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.DeliveryChallan))));

            options.Add(new XElement("SalesData", new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.CustomerChallan))));
            options.Add(new XElement("SalesData", new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.ConsignmentSales))));
            options.Add(new XElement("SalesData", new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.LabourBillEntry))));
            options.Add(new XElement("SalesData", new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.ServiceReceipt))));

            // PurchaseData lists six ids.
            options.Add(new XElement("PurchaseData", new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.Purchase))));
            options.Add(new XElement("PurchaseData", new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.PurchaseIndent))));
            options.Add(new XElement("PurchaseData", new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.PurchaseReceipt))));
            options.Add(new XElement("PurchaseData", new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.PurchaseOrder))));
            options.Add(new XElement("PurchaseData", new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.ExpenseBillEntry))));
            options.Add(new XElement("PurchaseData", new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.ServicePurchase))));

            // SalesReturnData lists seven ids.
            options.Add(new XElement("SalesReturnData", new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.SalesReturn))));
            options.Add(new XElement("SalesReturnData", new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.SalesCreditNote))));
            options.Add(new XElement("SalesReturnData", new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.ExchangeReceipt))));
            options.Add(new XElement("SalesReturnData", new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.DeliveryChallanReturn))));
            options.Add(new XElement("SalesReturnData", new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.ConsignmentSalesReturn))));
            options.Add(new XElement("SalesReturnData", new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.CustomerChallanReturn))));
            options.Add(new XElement("SalesReturnData", new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.ServiceReceiptReturn))));

            // PurchaseReturnData lists five ids, SaleReIssue and SaleReIssueReceipt among them.
            options.Add(new XElement("PurchaseReturnData", new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.PurchaseReturn))));
            options.Add(new XElement("PurchaseReturnData", new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.PurchaseDebitNote))));
            options.Add(new XElement("PurchaseReturnData", new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.SaleReIssue))));
            options.Add(new XElement("PurchaseReturnData", new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.SaleReIssueReceipt))));
            options.Add(new XElement("PurchaseReturnData", new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.ServicePurchaseReturn))));

            // FinanceData and SalesFinanceData, three ids each, appear only in this method's
            // output.
            options.Add(new XElement("FinanceData", new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.JournalVoucher))));
            options.Add(new XElement("FinanceData", new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.ReceiptVoucher))));
            options.Add(new XElement("FinanceData", new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.PaymentVoucher))));

            options.Add(new XElement("SalesFinanceData", new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.SalesInvoice))));
            options.Add(new XElement("SalesFinanceData", new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.CreditNote))));
            options.Add(new XElement("SalesFinanceData", new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.ProductOrSchemePointsRedeemption))));

            // RetailSales and Proforma also appear in SalesData above, so the same id is sent
            // under two category names.
            options.Add(new XElement("RetailSalesExchangeData", new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.RetailSales))));
            options.Add(new XElement("RetailSalesExchangeData", new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.Proforma))));


            return options;
        }

        /// <summary>
        /// Same layout as the method above but with a different, smaller id set: no
        /// DeliveryChallan, ServiceReceipt, PurchaseReceipt or ServicePurchase, no FinanceData or
        /// SalesFinanceData groups, and LabourBillEntry listed under both SalesData and
        /// RetailSalesExchangeData.
        /// </summary>
        public XElement GetReportFilterXElementForAllMenuItemIds(string fromDate, string toDate)
        {
            XElement options = new XElement("ReportData");

            options.Add(new XElement("Options",
                new XAttribute("FromDate", fromDate),
                new XAttribute("ToDate", toDate),
                new XAttribute("UserId", TalleTor.Constants.LoginUserSession._userId)

                ));

            options.Add(new XElement("SalesData", new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.Sales))));
            options.Add(new XElement("SalesData", new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.Proforma))));
            options.Add(new XElement("SalesData", new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.RetailSales))));

            options.Add(new XElement("SalesData", new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.CustomerChallan))));
            options.Add(new XElement("SalesData", new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.ConsignmentSales))));
            options.Add(new XElement("SalesData", new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.LabourBillEntry))));

            options.Add(new XElement("PurchaseData", new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.Purchase))));
            options.Add(new XElement("PurchaseData", new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.PurchaseIndent))));
            options.Add(new XElement("PurchaseData", new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.PurchaseOrder))));
            options.Add(new XElement("PurchaseData", new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.ExpenseBillEntry))));

            options.Add(new XElement("SalesReturnData", new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.SalesReturn))));
            options.Add(new XElement("SalesReturnData", new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.SalesCreditNote))));
            options.Add(new XElement("SalesReturnData", new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.ExchangeReceipt))));
            options.Add(new XElement("SalesReturnData", new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.ConsignmentSalesReturn))));
            options.Add(new XElement("SalesReturnData", new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.CustomerChallanReturn))));

            options.Add(new XElement("PurchaseReturnData", new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.PurchaseReturn))));
            options.Add(new XElement("PurchaseReturnData", new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.PurchaseDebitNote))));
            options.Add(new XElement("PurchaseReturnData", new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.SaleReIssueReceipt))));

            options.Add(new XElement("RetailSalesExchangeData", new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.RetailSales))));
            options.Add(new XElement("RetailSalesExchangeData", new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.Proforma))));
            options.Add(new XElement("RetailSalesExchangeData", new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.LabourBillEntry))));

            return options;
        }
        #endregion  Construction

        #region DataSourceManager
        /// <summary>
        /// Each direct child of dataXElement becomes one row, numbered in document order, so three
        /// children give RNo 1, 2, 3. An element with no children yields an empty list that still
        /// replaces _vatReportDataSource.
        /// </summary>
        public List<VATReportData> GetVATReportDataList(XElement dataXElement)
        {
            List<VATReportData> dataSource = new List<VATReportData>();
            int rowNo = 0;

            foreach (XElement vat in dataXElement.Elements())
            {
                rowNo = rowNo + 1;
                // GetVATReportData catches its own errors, so a malformed row is still added here
                // with whatever fields were set before the failure.
                VATReportData vatReportData = GetVATReportData(vat);
                vatReportData.RNo = rowNo;
                dataSource.Add(vatReportData);
            }
            _vatReportDataSource = dataSource;
            return dataSource;
        }

        /// <summary>
        /// VATRate, AssValPurchase, VATPaid, AssValSales and VATCollected are read without a null
        /// check. If any is missing, .Value throws, the fields before it stay set, and the later
        /// fields and both differences keep their defaults. The InCC values, Branch and BranchZone
        /// are optional. Convert.ToDecimal parses with the current culture, so a non-numeric value
        /// takes the same catch path.
        /// </summary>
        private VATReportData GetVATReportData(XElement reportDataXEle)
        {
            VATReportData vatReportData = new VATReportData();
            try
            {
                vatReportData.VATRate = Convert.ToDecimal(reportDataXEle.Attribute("VATRate").Value);

                if (reportDataXEle.Attribute("Branch") != null)
                    vatReportData.Branch = reportDataXEle.Attribute("Branch").Value;

                if (reportDataXEle.Attribute("BranchZone") != null)
                    vatReportData.BranchZone = reportDataXEle.Attribute("BranchZone").Value;

                vatReportData.AssValPurchase = Convert.ToDecimal(reportDataXEle.Attribute("AssValPurchase").Value);
                if (reportDataXEle.Attribute("AssValPurchaseInCC") != null)
                    vatReportData.AssValPurchaseInCC = Convert.ToDecimal(reportDataXEle.Attribute("AssValPurchaseInCC").Value);

                vatReportData.VATPaid = Convert.ToDecimal(reportDataXEle.Attribute("VATPaid").Value);
                if (reportDataXEle.Attribute("VATPaidInCC") != null)
                    vatReportData.VATPaidInCC = Convert.ToDecimal(reportDataXEle.Attribute("VATPaidInCC").Value);

                vatReportData.AssValSales = Convert.ToDecimal(reportDataXEle.Attribute("AssValSales").Value);                
                if (reportDataXEle.Attribute("AssValSalesInCC") != null)
                    vatReportData.AssValSalesInCC = Convert.ToDecimal(reportDataXEle.Attribute("AssValSalesInCC").Value);

                vatReportData.VATCollected= Convert.ToDecimal(reportDataXEle.Attribute("VATCollected").Value);
                if (reportDataXEle.Attribute("VATCollectedInCC") != null)
                    vatReportData.VATCollectedInCC = Convert.ToDecimal(reportDataXEle.Attribute("VATCollectedInCC").Value);

                // Collected minus paid, for example 180 - 120 = 60; it is negative when more VAT
                // was paid than collected.
                vatReportData.VATDifference = vatReportData.VATCollected - vatReportData.VATPaid;
                // Uses the InCC fields, which keep whatever default VATReportData gives when their
                // attributes are absent, so this can be non-zero even if only one InCC attribute
                // was present.
                vatReportData.VATDifferenceInCC = vatReportData.VATCollectedInCC - vatReportData.VATPaidInCC;
            }
            catch (Exception ex)
            {
                // The dialog is modal and shown once per failing row; the partly filled row is
                // still returned.
                DataLibCustomMessageBox cmBox = new DataLibCustomMessageBox(MessageType.Exception, ex.Message);
                cmBox.ShowDialog();
            }
            return vatReportData;
        }

        /// <summary>
        /// Overwrites ten fields of _data with column sums and leaves the rate and CST fields
        /// alone. An empty list gives 0 for each sum, and a null list makes Sum throw. Summing the
        /// differences matches differencing the sums, for example (180-120) + (50-70) = 40 = 230 -
        /// 190.
        /// </summary>
        public void SummaryData(List<VATReportData> list)
        {
            _data.AssValPurchase = list.Sum(x => x.AssValPurchase);
            _data.AssValPurchaseInCC = list.Sum(x => x.AssValPurchaseInCC);

            _data.VATPaid = list.Sum(x => x.VATPaid);
            _data.VATPaidInCC = list.Sum(x => x.VATPaidInCC);

            _data.AssValSales = list.Sum(x => x.AssValSales);
            _data.AssValSalesInCC = list.Sum(x => x.AssValSalesInCC);

            _data.VATCollected = list.Sum(x => x.VATCollected);
            _data.VATCollectedInCC = list.Sum(x => x.VATCollectedInCC);

            _data.VATDifference = list.Sum(x => x.VATDifference);
            _data.VATDifferenceInCC = list.Sum(x => x.VATDifferenceInCC);
        }

        /// <summary>
        /// Sums only the columns the layout marks: each child of bodyXEle with Total="1" and a
        /// Binding naming a public VATReportData property gets that property on _data set to the
        /// sum over the list. When bodyXEle is null the loop is skipped, but the formula step still
        /// runs.
        /// </summary>
        public void SummaryData(List<VATReportData> list, XElement bodyXEle, XElement formulaXEle)
        {
            if(bodyXEle != null)
            {
                foreach (XElement item in bodyXEle.Elements())
                {
                    if (item.Attribute("Total") != null)
                    {
                        // Total must be integer text; a value such as "true" makes Convert.ToInt32
                        // throw FormatException, which is not caught here.
                        int isTotal = Convert.ToInt32(item.Attribute("Total").Value);
                        if(isTotal == 1)
                        {
                            if (item.Attribute("Binding") != null)
                            {
                                var binding = item.Attribute("Binding").Value;
                                // GetProperty is case-sensitive, so a Binding that does not match
                                // a property name exactly is skipped without any message.
                                var sample = _data.GetType().GetProperty(binding);

                                if (sample != null)
                                {
                                    // Each row's value goes through Convert.ToDecimal, which turns
                                    // a null into 0. The decimal total is then assigned back, so
                                    // the bound property must be a type that accepts a decimal.
                                    _data.GetType().GetProperty(binding).SetValue(_data, (list.Sum(x => Convert.ToDecimal(x.GetType().GetProperty(binding).GetValue(x, null)))), null);
                                }
                            }
                        }
                    }
                }
            }
              
          // Runs after the Total sums and gets the same list and _data, so any property it writes
          // ends with its value rather than the plain sum.
          new ListHelper().GetSummaryDataForFormulaXEle(list, formulaXEle, _data);
        }

        /// <summary>
        /// Rows are numbered 1, 2, 3 after GetReportData, so an RNo attribute in the XML is
        /// overwritten by position. The result is returned but not stored in _vatReportDataSource.
        /// </summary>
        public List<VATReportData> GetReportDataList(XElement dataXEle, XElement formulaXEle)
        {
            List<VATReportData> dataSource = new List<VATReportData>();
            int rowNo = 0;

            foreach (XElement xele in dataXEle.Elements())
            {
                 VATReportData data = GetReportData(xele);
                rowNo = rowNo + 1;
                data.RNo = rowNo;
                dataSource.Add(data);
            }
           
            return dataSource;
        }

        /// <summary>
        /// Matches each public property of VATReportData to an attribute of the same name,
        /// case-sensitive, and skips missing or empty attributes. There is no try/catch, so a
        /// non-numeric Decimal or Int32 value throws to the caller.
        /// </summary>
        public VATReportData GetReportData(XElement xele)
        {
            VATReportData data = new VATReportData();
            PropertyInfo[] att = data.GetType().GetProperties();
            List<XElement> xeleList = new List<XElement>();
            
            foreach (PropertyInfo item in att)
            {
                xeleList.Add(xele);

                if (xele.Attribute(item.Name) != null)
                {
                    if(!string.IsNullOrEmpty(xele.Attribute(item.Name).Value))
                    {
                        // Compares the short type name, so a nullable decimal, whose Name is
                        // "Nullable`1", a bool or a DateTime matches no branch and is left at its
                        // default.
                        string typeName = item.PropertyType.Name.ToString();
                        if (typeName.Equals("Decimal"))
                        {
                            data.GetType().GetProperty(item.Name).SetValue(data, Convert.ToDecimal(xele.Attribute(item.Name).Value), null);
                        }
                        else if (typeName.Equals("Int32"))
                        {
                            data.GetType().GetProperty(item.Name).SetValue(data, Convert.ToInt32(xele.Attribute(item.Name).Value), null);
                        }
                        else if (typeName.Equals("CommonMstData"))
                        {
                            // The three master-data types are resolved by looking up the attribute
                            // text as a name through ListHelper, and whatever the lookup returns
                            // is assigned.
                            data.GetType().GetProperty(item.Name).SetValue(data, new ListHelper().GetCommonMstDataByMstName(xele.Attribute(item.Name).Value), null);
                        }
                        else if (typeName.Equals("PartyMstData"))
                        {
                            data.GetType().GetProperty(item.Name).SetValue(data, new ListHelper().GetPartyMstDataByPartyName(xele.Attribute(item.Name).Value), null);
                        }
                        else if (typeName.Equals("ItemMstData"))
                        {
                            data.GetType().GetProperty(item.Name).SetValue(data, new ListHelper().GetItemMstDataByItemName(xele.Attribute(item.Name).Value), null);
                        }
                        else if (typeName.Equals("String"))
                        {
                            data.GetType().GetProperty(item.Name).SetValue(data, xele.Attribute(item.Name).Value, null);
                        }
                    }                                       
                }
            }

            return data;
        }
        #endregion  DataSourceManager

        /// <summary>
        /// Same numbering loop as GetVATReportDataList but with the CST mapping; it also replaces
        /// _vatReportDataSource, so only the list built most recently is kept there.
        /// </summary>
        public List<VATReportData> GetCSTReportDataList(XElement dataXElement)
        {
            List<VATReportData> dataSource = new List<VATReportData>();
            int rowNo = 0;

            foreach (XElement vat in dataXElement.Elements())
            {
                rowNo = rowNo + 1;
                VATReportData vatReportData = GetCSTReportData(vat);
                vatReportData.RNo = rowNo;
                dataSource.Add(vatReportData);
            }
            _vatReportDataSource = dataSource;
            return dataSource;
        }

        /// <summary>
        /// Every attribute here is optional, so a missing one leaves its field at the default. Only
        /// an unparseable number reaches the catch, and then the later fields and CSTPayble are not
        /// set.
        /// </summary>
        private VATReportData GetCSTReportData(XElement reportDataXEle)
        {
            VATReportData vatReportData = new VATReportData();
            try
            {
                if (reportDataXEle.Attribute("CSTRate") != null)
                    vatReportData.CSTRate = Convert.ToDecimal(reportDataXEle.Attribute("CSTRate").Value);

                if (reportDataXEle.Attribute("Branch") != null)
                    vatReportData.Branch = reportDataXEle.Attribute("Branch").Value;

                if (reportDataXEle.Attribute("BranchZone") != null)
                    vatReportData.BranchZone = reportDataXEle.Attribute("BranchZone").Value;

                if (reportDataXEle.Attribute("AssValPurchase") != null)
                    vatReportData.AssValPurchase = Convert.ToDecimal(reportDataXEle.Attribute("AssValPurchase").Value);

                if (reportDataXEle.Attribute("AssValPurchaseInCC") != null)
                    vatReportData.AssValPurchaseInCC = Convert.ToDecimal(reportDataXEle.Attribute("AssValPurchaseInCC").Value);

                if (reportDataXEle.Attribute("CSTPaid") != null)
                    vatReportData.CSTPaid = Convert.ToDecimal(reportDataXEle.Attribute("CSTPaid").Value);

                if (reportDataXEle.Attribute("CSTPaidInCC") != null)
                    vatReportData.CSTPaidInCC = Convert.ToDecimal(reportDataXEle.Attribute("CSTPaidInCC").Value);

                if (reportDataXEle.Attribute("AssValSales") != null)
                    vatReportData.AssValSales = Convert.ToDecimal(reportDataXEle.Attribute("AssValSales").Value);

                if (reportDataXEle.Attribute("AssValSalesInCC") != null)
                    vatReportData.AssValSalesInCC = Convert.ToDecimal(reportDataXEle.Attribute("AssValSalesInCC").Value);

                if (reportDataXEle.Attribute("CSTCollected") != null)
                    vatReportData.CSTCollected = Convert.ToDecimal(reportDataXEle.Attribute("CSTCollected").Value);

                if (reportDataXEle.Attribute("CSTCollectedInCC") != null)
                    vatReportData.CSTCollectedInCC = Convert.ToDecimal(reportDataXEle.Attribute("CSTCollectedInCC").Value);             
                
                // Payable is a copy of the amount collected, with nothing subtracted for CST paid:
                // collected 90 and paid 30 give a payable of 90.
                vatReportData.CSTPayble = vatReportData.CSTCollected;
                vatReportData.CSTPaybleInCC = vatReportData.CSTCollectedInCC;
            }
            catch (Exception ex)
            {
                // Same modal error path as the VAT reader; the row is still returned and added by
                // the caller.
                DataLibCustomMessageBox cmBox = new DataLibCustomMessageBox(MessageType.Exception, ex.Message);
                cmBox.ShowDialog();
            }
            return vatReportData;
        }
    }
}
