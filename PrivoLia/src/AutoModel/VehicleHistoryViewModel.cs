/*
 * Turns an XML list of job card records into report rows for a vehicle history view. The
 * constructor loads the service type and voucher type lookup lists once.
 * GetVehicleHistoryReportDataList then maps each child element to a row through
 * GetJobcardStatusReportData, which resolves the numeric service type against the cached list.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;

namespace PrivoLia.AutoModel
{
    public class VehicleHistoryViewModel
    {
        public List<DynamicAutoReportData> _reportDataSource;
        ListHelper lh=null;

        public List<CommonMstData> ServiceTypeList = new List<CommonMstData>();
        public List<CommonMstData> VoucherTypeList = new List<CommonMstData>();

        public VehicleHistoryViewModel()
        {
            lh = new ListHelper();
            _reportDataSource = new List<DynamicAutoReportData>();

            ServiceTypeList = new TalleTor.Helpers.ListHelper().GetServiceTypeData();
            VoucherTypeList = new List<CommonMstData>();

            VoucherTypeList = lh.GetCommonMstDataList(MstTypeId.SalesVoucherViewType);
        }

        public List<DynamicAutoReportData> GetVehicleHistoryReportDataList(XElement dataXele)
        {
            List<DynamicAutoReportData> reportAutoDataList = new List<DynamicAutoReportData>();
            // Only direct children are read, one row each in document order; an element without
            // children yields an empty list.
            foreach (XElement xele in dataXele.Elements())
            {
                DynamicAutoReportData cmp = GetJobcardStatusReportData(xele);
                reportAutoDataList.Add(cmp);
            }

            return reportAutoDataList;
        }

        private DynamicAutoReportData GetJobcardStatusReportData(XElement xele)
        {
            DynamicAutoReportData cmp = new DynamicAutoReportData();
            // These attributes must be present, or reading Value throws.
            cmp.Date = xele.Attribute("Date").Value;
            cmp.VoucherNo = xele.Attribute("JobcardNo").Value;
            int ServiceType = Convert.ToInt32(xele.Attribute("ServiceType").Value);
            // A zero or negative code skips the lookup, leaving ServiceType unset.
            if (ServiceType > 0)
            {
                CommonMstData cm = lh.GetCommonMstDataByGivenList(ServiceType, ServiceTypeList);
                cmp.ServiceType = cm.Name;
            }

            cmp.BillNo = xele.Attribute("InvoiceNo").Value;
            cmp.BillDate = xele.Attribute("InvoiceDate").Value;
            // Decimal.Round defaults to banker's rounding, so 10.125 becomes 10.12.
            cmp.BillValue = Decimal.Round(Convert.ToDecimal(xele.Attribute("BillValue").Value), 2);
            cmp.VoucherType = xele.Attribute("VoucherType").Value;
            // Remarks is optional and stays at its default when absent.
            if (xele.Attribute("Remarks") != null)
                cmp.Remarks = xele.Attribute("Remarks").Value;

            return cmp;
        }
    }
}
