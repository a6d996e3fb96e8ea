/*
 * Reads company settings from the database through DataConnHelper: each method builds an XElement
 * request, passes a stored procedure name and a transaction type, and parses the XML string that
 * comes back. Values are read from the child elements of the parsed root, so when several children
 * are returned the last one sets the result. GetCompanyDetails builds on GetCompanyInfo, while the
 * other methods make their own database calls. Currency lookups pass the returned
 * CompanyCurrencyId to ListHelper.GetCommonMstData.
 */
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

        /// <summary>
        /// Returns the parsed root, or null when the database gives an empty result. A malformed
        /// result makes XElement.Parse throw, and nothing here catches it.
        /// </summary>
        public XElement GetCompanyInfo()
        {
            var elements = new XElement("CompanyInfo");

            string result = "";
            result = new DataConnHelper().GetResultFromDataBase(SPName.misp_GetCompanyInfo.ToString(), elements, TransType.Select.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                var serializeElement = XElement.Parse(result);
                if (serializeElement != null)
                    return serializeElement;

            }
            return null;
        }

        /// <summary>
        /// The date starts as DateTime.Now and keeps that value if the result is empty or an
        /// exception is raised. Any exception is caught, and the values set up to that point are
        /// returned.
        /// </summary>
        public CommonMstData GetCompanyCurrencyForOpeningStock(out DateTime date)
        {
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
                        // The currency and the date are both overwritten on each pass, so they
                        // come from the last child element. If the date conversion fails after the
                        // currency is set, the method returns that currency with the date
                        // unchanged.
                        currency = new ListHelper().GetCommonMstData(element.Attribute("CompanyCurrencyId").Value);
                        date = Convert.ToDateTime(element.Attribute("AccountingYearFromDate").Value);
                    }
                }
            }
            catch
            {
            }
            return currency;

        }

        /// <summary>
        /// Uses a different stored procedure and transaction type from the other lookups. It reads
        /// only CompanyCurrencyId and ignores any date, and an exception returns an empty
        /// CommonMstData.
        /// </summary>
        public CommonMstData GetCompanyCurrency()
        {
            var currency = new CommonMstData();
            try
            {
                var elements = new XElement("CompanyInfo");
                string result = "";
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


        /// <summary>
        /// The date is sent as a date only in yyyy-MM-dd form, so the time of day never changes the
        /// lookup.
        /// </summary>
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

                    // A result that is not empty but has no child elements leaves the rate at 0,
                    // unlike the empty case.
                    foreach (var element in serializeElement.Elements())
                    {
                        exchageRate =Convert.ToDecimal( element.Attribute("ExchangeRate").Value);

                    }
                }
                else
                {
                    // Only an empty result gives 1. Any exception, such as a missing or
                    // non-numeric ExchangeRate attribute, is passed on to the caller.
                    exchageRate = 1;
                }
            }
            catch
            {
                throw;
            }
            return exchageRate;

        }

        /// <summary>
        /// The company's GST details from the company info, for the e-invoice and e-way bill
        /// requests.
        /// </summary>
        public CompanyData GetCompanyDetails()
        {
            CompanyData companyData = new CompanyData();
            XElement companyInfo = GetCompanyInfo();
            if (companyInfo != null)
            {
                foreach (XElement element in companyInfo.Elements())
                {
                    // The ?? keeps the earlier value when an attribute is missing. Across several
                    // elements, each field therefore takes its value from the last element that
                    // has it, and with no elements every field keeps the CompanyData default.
                    companyData.CompanyName = (string)element.Attribute("Name") ?? companyData.CompanyName;
                    companyData.GST = (string)element.Attribute("GST") ?? companyData.GST;
                    companyData.Address1 = (string)element.Attribute("Address1") ?? companyData.Address1;
                    companyData.Address2 = (string)element.Attribute("Address2") ?? companyData.Address2;
                    companyData.City = (string)element.Attribute("City") ?? companyData.City;
                    companyData.PIN = (string)element.Attribute("PIN") ?? companyData.PIN;
                    companyData.StateCode = (string)element.Attribute("StateCode") ?? companyData.StateCode;
                }
            }
            return companyData;
        }
    }
}
