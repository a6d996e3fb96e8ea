/*
 * Copies attributes of a header XML element into the shared _headerData, but only when
 * _summaryData.IsZRA equals 1; otherwise nothing changes. Two attributes hold ids that select
 * entries from InvoiceModeList and PaymentModeList. The rest are copied as raw strings. The
 * Date_Time text is then split into separate date and time fields. A missing attribute leaves the
 * earlier value in place.
 */
using System;
using System.Xml.Linq;
using System.Linq;
using TalleTor.Constants;

namespace PrivoLia
{
    public partial class AccountingPOSViewModel
    {
        #region ZRA Phase-II
        public void FillESDResponseData(XElement headerDataXEle)
        {
            if (_summaryData.IsZRA.Equals(1))
            {
                if (headerDataXEle.Attribute("ServiceTaxAccountId") != null)
                {
                    // Non-numeric text makes Convert.ToInt64 throw, and nothing here catches it.
                    long id = Convert.ToInt64(headerDataXEle.Attribute("ServiceTaxAccountId").Value);
                    // The ServiceTaxAccountId value picks the invoice mode, and the first entry
                    // with that Id wins. With no match, InvoiceMode keeps its earlier value.
                    var invModeList = InvoiceModeList.Where(x => x.Id.Equals(id)).ToList();
                    if (invModeList != null && invModeList.Count > 0)
                    {
                        _headerData.InvoiceMode = invModeList[0];
                    }
                }

                if (headerDataXEle.Attribute("CostCentreId") != null)
                {
                    long id = Convert.ToInt64(headerDataXEle.Attribute("CostCentreId").Value);
                    // CostCentreId picks the payment mode the same way, first match by Id.
                    var payModeList = PaymentModeList.Where(x => x.Id.Equals(id)).ToList();
                    if (payModeList != null && payModeList.Count > 0)
                    {
                        _headerData.PaymentMode = payModeList[0];
                    }
                }

                if (headerDataXEle.Attribute("AGNInvoiceCode") != null)
                {
                    _headerData.OriginalInvCode = headerDataXEle.Attribute("AGNInvoiceCode").Value;
                }
                if (headerDataXEle.Attribute("AGNInvoiceNumber") != null)
                {
                    _headerData.OriginalInvNo = headerDataXEle.Attribute("AGNInvoiceNumber").Value;
                }
                if (headerDataXEle.Attribute("TerminalID") != null)
                {
                    _headerData.TerminalId = headerDataXEle.Attribute("TerminalID").Value;
                }
                if (headerDataXEle.Attribute("InvoiceCode") != null)
                {
                    _headerData.InvoiceCode = headerDataXEle.Attribute("InvoiceCode").Value;
                }
                if (headerDataXEle.Attribute("InvoiceNumber") != null)
                {
                    _headerData.InvoiceNumber = headerDataXEle.Attribute("InvoiceNumber").Value;
                }
                if (headerDataXEle.Attribute("FiscalCode") != null)
                {
                    _headerData.InvoiceFiscalCode = headerDataXEle.Attribute("FiscalCode").Value;
                }
                if (headerDataXEle.Attribute("Date_Time") != null)
                {
                    _headerData.InvoiceDate_Time = headerDataXEle.Attribute("Date_Time").Value;
                }

                // This runs even when Date_Time was absent, so a value left by an earlier call is
                // parsed again.
                if (!string.IsNullOrEmpty(_headerData.InvoiceDate_Time))
                {
                    // Text not in the 14-digit format is silently ignored, which leaves
                    // InvoiceDate and InvoiceTime unchanged.
                    try
                    {
                        // The time part is the last six digits, so a value ending in 154500 gives
                        // InvoiceTime "15:45". InvoiceDate uses the current culture's short date
                        // pattern.
                        DateTime timeStamp = DateTime.ParseExact(_headerData.InvoiceDate_Time,
                            "yyyyMMddHHmmss",
                            System.Globalization.CultureInfo.InvariantCulture);
                        _headerData.InvoiceDate = timeStamp.ToShortDateString();
                        _headerData.InvoiceTime = timeStamp.ToString(@"HH:mm");
                    }
                    catch
                    {
                    }
                }

            }
        }

        #endregion
    }
}
