using System;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.FusilEnums;
using TalleTor.LandevelEnums;
using System.Xml.Linq;


namespace GarlaRex.Helpers
{
    public class CompanyDetailsHelper
    {

        public XElement GetCompanyInfo()
        {
            var elements = new XElement("CompanyInfo");

            string result = "";
            result = new DataConnHelper().GetResultFromDataBase(SPName.misp_GetCompanyInfo.ToString(), elements, TransType.Select.ToString());
            // There is no catch here, so malformed XML throws. An empty result gives null.
            if (!string.IsNullOrEmpty(result))
            {
                var serializeElement = XElement.Parse(result);
                if (serializeElement != null)
                    return serializeElement;

            }
            return null;
        }

        public CommonMstData GetCompanyCurrencyForOpeningStock(out DateTime date)
        {
            // Stays at the current time unless a row is read. If parsing fails after the currency
            // is set, that currency is returned with this date.
            date = DateTime.Now;
            var currency = new CommonMstData();
            try
            {
                var elements = new XElement("CompanyInfo");
                string result = "";
                result = new DataConnHelper().GetResultFromDataBase(SPName.misp_GetCompanyInfo.ToString(), elements, TransType.Select.ToString());
                if (!string.IsNullOrEmpty(result))
                {
                    var serializeElement = XElement.Parse(result);

                    foreach (var element in serializeElement.Elements())
                    {
                        currency = new ListHelper().GetCommonMstData(element.Attribute("CompanyCurrencyId").Value);
                        // Parsed with the current culture. The last row's values win.
                        date = Convert.ToDateTime(element.Attribute("AccountingYearFromDate").Value);
                    }
                }
            }
            catch
            {
            }
            return currency;

        }

        public CommonMstData GetCompanyCurrency()
        {
            // On any failure an empty CommonMstData is returned, never null.
            var currency = new CommonMstData();
            try
            {
                var elements = new XElement("CompanyInfo");
                string result = "";
                // Uses a different procedure and transaction type than GetCompanyInfo.
                result = new DataConnHelper().GetResultFromDataBase(SPName.GetselectfortableLocationMapping.ToString(), elements, TransType.ForGarlaRex.ToString());
                if (!string.IsNullOrEmpty(result))
                {
                    var serializeElement = XElement.Parse(result);

                    foreach (var element in serializeElement.Elements())
                    {
                        currency = new ListHelper().GetCommonMstData(element.Attribute("CompanyCurrencyId").Value);

                    }
                }
            }
            catch
            {
            }
            return currency;

        }


        public decimal GetExchangeRate(long currencyId, long exchangeRateTypeId, DateTime date)
        {
            decimal exchageRate = 0;
            try
            {
                var elements = new XElement("CompanyInfo",
                                             new XAttribute("CurrencyId", currencyId),
                                             new XAttribute("ExchangeRateTypeId", exchangeRateTypeId),
                                             new XAttribute("Date", date.Date.ToString("yyyy-MM-dd")));
                string result = "";
                result = new DataConnHelper().GetResultFromDataBase(SPName.misp_setListExchangeRate.ToString(), elements, TransType.GetExchangeRate.ToString());
                if (!string.IsNullOrEmpty(result))
                {
                    var serializeElement = XElement.Parse(result);

                    foreach (var element in serializeElement.Elements())
                    {
                        // Each child overwrites the rate, so the last row wins. A result with no
                        // children leaves the rate at 0, not 1.
                        exchageRate =Convert.ToDecimal( element.Attribute("ExchangeRate").Value);

                    }
                }
                else
                {
                    // Only an empty result gives 1. Any exception, such as a missing or
                    // non-numeric ExchangeRate attribute, is swallowed and returns 0.
                    exchageRate = 1;
                }
            }
            catch
            {
            }
            return exchageRate;

        }

    
        /// <summary>
        /// The company's name, GST number and address from the company info, as the e-invoice
        /// and e-way bill requests put them on the document.
        /// </summary>
        public CompanyData GetCompanyDetails()
        {
            CompanyData data = new CompanyData();
            XElement info = GetCompanyInfo();
            if (info != null)
            {
                foreach (XElement row in info.DescendantsAndSelf())
                {
                    data.CompanyName = (string)row.Attribute("CompanyName") ?? data.CompanyName;
                    data.GST = (string)row.Attribute("GST") ?? data.GST;
                    data.Address1 = (string)row.Attribute("Address1") ?? data.Address1;
                    data.Address2 = (string)row.Attribute("Address2") ?? data.Address2;
                    data.City = (string)row.Attribute("City") ?? data.City;
                    data.PIN = (string)row.Attribute("PIN") ?? data.PIN;
                    data.StateCode = (string)row.Attribute("StateCode") ?? data.StateCode;
                }
            }
            return data;
        }
    }
}
