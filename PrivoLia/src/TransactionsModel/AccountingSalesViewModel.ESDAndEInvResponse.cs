/*
 * Copies values from XML header elements into the view model's shared _headerData object.
 * FillESDResponseData runs only when IsZRA is 1. It resolves the invoice and payment modes by id,
 * sets the sale type from IsCashBill, copies the fiscal device attributes, and splits a compact
 * timestamp into date and time text. FillEInvResponseData sets the e-invoice and e-waybill flags
 * and, when either is 1, copies acknowledgement, waybill, dispatch and ship-to details from
 * EInvData children. HeaderPendingData reads the pending voucher number and date from the first
 * child element, but only when that element is named ProductsData.
 */
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia.TransactionsModel
{
    public partial class AccountingSalesViewModel
    {
        /// <summary>
        /// This function is used to fill ESD Response data
        /// </summary>
        /// <param name="headerDataXEle">Xelement data</param>
        public void FillESDResponseData(XElement headerDataXEle)
        {
            // When IsZRA is not 1, nothing in _headerData changes, not even the sale type, so
            // callers see the earlier values.
            if (_headerData.IsZRA.Equals(1))
            {
                if (headerDataXEle.Attribute("ServiceTaxAccountId") != null)
                {

                    // The ServiceTaxAccountId attribute carries the invoice mode id.
                    // Convert.ToInt64 throws on empty or non-numeric text, and this method does
                    // not catch that exception.
                    long InvoiceModeId = Convert.ToInt64(headerDataXEle.Attribute("ServiceTaxAccountId").Value);

                    // set invoice mode
                    List<MstType> InvoiceModeLists = InvoiceModeList.Where(x => x.Id.Equals(InvoiceModeId)).ToList();
                    // If no entry in InvoiceModeList has this id, InvoiceMode keeps its earlier
                    // value. If several entries share the id, the first one in list order wins.
                    if (InvoiceModeLists != null && InvoiceModeLists.Count > 0)
                    {
                        this._headerData.InvoiceMode = InvoiceModeLists[0];
                    }
                }
                if (headerDataXEle.Attribute("DepartmentId") != null)
                {
                    // The DepartmentId attribute holds the payment mode id. It is matched against
                    // PaymentModeList the same way, with the same rules for a missing match and
                    // for duplicates.
                    long PaymentModeId = Convert.ToInt64(headerDataXEle.Attribute("DepartmentId").Value);

                    // set payment mode
                    List<MstType> PaymentModeLists = PaymentModeList.Where(x => x.Id.Equals(PaymentModeId)).ToList();
                    if (PaymentModeLists != null && PaymentModeLists.Count > 0)
                    {
                        this._headerData.PaymentMode = PaymentModeLists[0];
                    }
                }

                // set sale type
                if (this._headerData.IsCashBill.Equals(1))
                    this._headerData.InvoiceSaleType = LoginUserSession.GetEnumDescription(SaleType.CashBill);
                else
                    this._headerData.InvoiceSaleType = LoginUserSession.GetEnumDescription(SaleType.NormalBill);

                #region Fill ESD Response

                // The fiscal device attributes are copied as raw strings with no checks. An
                // attribute that is absent leaves the matching field at its previous value and
                // does not clear it.
                if (headerDataXEle.Attribute("TerminalID") != null)
                {
                    this._headerData.TerminalId = headerDataXEle.Attribute("TerminalID").Value;
                }
                if (headerDataXEle.Attribute("InvoiceCode") != null)
                {
                    this._headerData.InvoiceCode = headerDataXEle.Attribute("InvoiceCode").Value;
                }
                if (headerDataXEle.Attribute("InvoiceNumber") != null)
                {
                    this._headerData.InvoiceNumber = headerDataXEle.Attribute("InvoiceNumber").Value;
                }
                if (headerDataXEle.Attribute("FiscalCode") != null)
                {
                    this._headerData.InvoiceFiscalCode = headerDataXEle.Attribute("FiscalCode").Value;
                }
                if (headerDataXEle.Attribute("Date_Time") != null)
                {
                    this._headerData.InvoiceDate_Time = headerDataXEle.Attribute("Date_Time").Value;
                }
                // fill date and time
                if (!string.IsNullOrEmpty(this._headerData.InvoiceDate_Time))
                {
                    // ParseExact throws FormatException when the text does not follow the 14-digit
                    // pattern exactly, for example a wrong length or month 13. The empty catch
                    // swallows it, so InvoiceDate and InvoiceTime keep their previous values.
                    try
                    {
                        // Example: a value whose hour digits are 14, minute digits 30 and seconds
                        // 05 gives InvoiceTime "14:30", and the seconds are dropped. The invariant
                        // culture fixes how the input is parsed, but ToShortDateString formats the
                        // output in the current culture.
                        DateTime InvDate_Time = DateTime.ParseExact(this._headerData.InvoiceDate_Time, "yyyyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture);
                        this._headerData.InvoiceDate = InvDate_Time.ToShortDateString();
                        this._headerData.InvoiceTime = InvDate_Time.ToString("HH:mm");
                    }
                    catch
                    {

                    }
                }
                #endregion
            }
        }
        /// <summary>
        /// This function is used to fill EInvce Response data
        /// </summary>
        public void FillEInvResponseData(XElement headerDataXEle)
        {
            // The BEDAccountId attribute is read as the e-invoice flag and MRVNoId as the
            // e-waybill flag. Both use Convert.ToInt32, which throws on non-numeric text.
            if (headerDataXEle.Attribute("BEDAccountId") != null)
            {
                this._headerData.IsEInvoice = Convert.ToInt32(headerDataXEle.Attribute("BEDAccountId").Value);
            }
            if (headerDataXEle.Attribute("MRVNoId") != null)
            {
                this._headerData.IsEWaybill = Convert.ToInt32(headerDataXEle.Attribute("MRVNoId").Value);
            }
            // The test reads the stored flags, not the attributes. A flag set to 1 by an earlier
            // call therefore still enables parsing when this element omits both attributes.
            if (this._headerData.IsEInvoice.Equals(1) || this._headerData.IsEWaybill.Equals(1))
            {
                if (headerDataXEle.HasElements)
                {
                    // Each EInvData child is processed in document order, so a later child
                    // overwrites any field an earlier one set.
                    foreach (XElement xele in headerDataXEle.Elements("EInvData"))
                    {
                        if (xele.Attribute("IRN") != null)
                        {
                            // A present IRN also sets fixed category, document type and flag
                            // values. It sets EInvDocDate from the header Date as dd/MM/yyyy under
                            // the invariant culture, so day 5 of month 3 gives "05/03/" followed
                            // by the four-digit year, whatever the machine's culture.
                            this._headerData.EInvIRN = xele.Attribute("IRN").Value;
                            this._headerData.EInvCategory = "B2B";
                            this._headerData.EInvRegRev = "Y";
                            this._headerData.EInvDocType = "INV";
                            this._headerData.EInvIGSTOnINTRA = "N";
                            this._headerData.EInvDocDate = this._headerData.Date.ToString("dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                        }
                        if (xele.Attribute("AckNo") != null)
                        {
                            this._headerData.EInvAckNo = xele.Attribute("AckNo").Value;
                        }
                        if (xele.Attribute("AckDt") != null)
                        {
                            this._headerData.EInvAckDate = xele.Attribute("AckDt").Value;
                        }
                        if (xele.Attribute("DocNo") != null)
                        {
                            this._headerData.EInvDocNo = xele.Attribute("DocNo").Value;
                        }
                        if (xele.Attribute("SignedQRCode") != null)
                        {
                            this._headerData.EInvQRCode = xele.Attribute("SignedQRCode").Value;
                        }
                        // This tests for attributes on the EInvData element, not for child
                        // elements. An EInvData without attributes skips the waybill block even if
                        // it has children.
                        if (xele.HasAttributes)
                        {
                            // Only the first child element is ever read, because the loop ends
                            // with an unconditional break. Its name is not checked.
                            foreach (XElement EwbXele in xele.Elements())
                            {
                                if (EwbXele.Attribute("EWBNo") != null)
                                {
                                    this._headerData.EWbNo = EwbXele.Attribute("EWBNo").Value;
                                }
                                if (EwbXele.Attribute("EWBDt") != null)
                                {
                                    this._headerData.EWbDt = EwbXele.Attribute("EWBDt").Value;
                                }
                                if (EwbXele.Attribute("EWBValidTill") != null)
                                {
                                    this._headerData.EWbValidTill = EwbXele.Attribute("EWBValidTill").Value;
                                }
                                if (EwbXele.Attribute("EwbTransId") != null)
                                {
                                    this._headerData.EWbTrpId = EwbXele.Attribute("EwbTransId").Value;
                                }
                                if (EwbXele.Attribute("TransName") != null)
                                {
                                    this._headerData.EWbTrpName = EwbXele.Attribute("TransName").Value;
                                }
                                if (EwbXele.Attribute("TransMode") != null)
                                {
                                    // An empty TransMode is skipped. Non-numeric text makes
                                    // Convert.ToInt32 inside the loop throw.
                                    if (!string.IsNullOrEmpty(EwbXele.Attribute("TransMode").Value))
                                    {
                                        // get modeof transportation
                                        foreach (GSPModeOfTransportation dItem in Enum.GetValues(typeof(GSPModeOfTransportation)))
                                        {
                                            // The attribute is matched against each enum member's
                                            // numeric value. The pair stored in EWbModeOfTrp is
                                            // that number and the member's description text. If no
                                            // member matches, EWbModeOfTrp keeps its previous
                                            // value.
                                            if (Convert.ToInt32(dItem).Equals(Convert.ToInt32(EwbXele.Attribute("TransMode").Value)))
                                            {
                                                CommonMstData cmResult = new CommonMstData(Convert.ToInt32(dItem), LoginUserSession.GetEnumDescription(dItem));
                                                this._headerData.EWbModeOfTrp = cmResult;
                                                break;
                                            }
                                        }
                                    }
                                }
                                if (EwbXele.Attribute("Distance") != null)
                                {
                                    // Distance, DPIN and SPIN are converted with Convert.ToInt32,
                                    // which throws on empty or non-numeric text. None of these
                                    // conversions is guarded.
                                    this._headerData.EWbDistance = Convert.ToInt32(EwbXele.Attribute("Distance").Value);
                                }
                                if (EwbXele.Attribute("TransDocNo") != null)
                                {
                                    this._headerData.EWbTrpDocNo = EwbXele.Attribute("TransDocNo").Value;
                                }
                                if (EwbXele.Attribute("TransDocDate") != null)
                                {
                                    // Convert.ToDateTime parses using the current culture, so the
                                    // same text can give different dates, or fail, on machines
                                    // with different regional settings.
                                    this._headerData.EWbTrpDocDate = Convert.ToDateTime(EwbXele.Attribute("TransDocDate").Value);
                                }
                                if (EwbXele.Attribute("VehNo") != null)
                                {
                                    this._headerData.EWbVehicleNo = EwbXele.Attribute("VehNo").Value;
                                }
                                if (EwbXele.Attribute("VehType") != null)
                                {
                                    foreach (GSPVehicleType eVehType in Enum.GetValues(typeof(GSPVehicleType)))
                                    {
                                        // Unlike TransMode, VehType is matched by the enum
                                        // member's name using case-sensitive string equality. An
                                        // attribute that names no member leaves EWbVehicleType
                                        // unchanged.
                                        if (eVehType.ToString() == EwbXele.Attribute("VehType").Value)
                                        {
                                            CommonMstData rtValue = new CommonMstData(Convert.ToInt32(eVehType), LoginUserSession.GetEnumDescription(eVehType));
                                            // After construction, Description is set to the member
                                            // name that matched VehType.
                                            rtValue.Description = eVehType.ToString();
                                            this._headerData.EWbVehicleType = rtValue;
                                            break;
                                        }
                                    }
                                }
                                if (EwbXele.Attribute("Name") != null)
                                {
                                    this._headerData.EWbDispName = EwbXele.Attribute("Name").Value;
                                }
                                if (EwbXele.Attribute("DAddress1") != null)
                                {
                                    this._headerData.EWbDispAddress1 = EwbXele.Attribute("DAddress1").Value;
                                }
                                if (EwbXele.Attribute("DAddress2") != null)
                                {
                                    this._headerData.EWbDispAddress2 = EwbXele.Attribute("DAddress2").Value;
                                }
                                if (EwbXele.Attribute("DLocation") != null)
                                {
                                    this._headerData.EWbDispLocation = EwbXele.Attribute("DLocation").Value;
                                }
                                if (EwbXele.Attribute("DPIN") != null)
                                {
                                    this._headerData.EWbDispPin = Convert.ToInt32(EwbXele.Attribute("DPIN").Value);
                                }
                                if (EwbXele.Attribute("DSateCode") != null)
                                {
                                    // The state id is parsed inside the lambda, once per list
                                    // item, and looked up in LoginUserSession._StatesList. A new
                                    // CommonMstData copies the first match's Id and Name. An
                                    // unknown id leaves EWbDispStatecode unchanged.
                                    List<CommonMstData> lstDisPlaceState = LoginUserSession._StatesList.Where(x => x.Id.Equals(Convert.ToInt32(EwbXele.Attribute("DSateCode").Value))).ToList();
                                    if (lstDisPlaceState != null && lstDisPlaceState.Count > 0)
                                    {
                                        CommonMstData cmData = new CommonMstData(lstDisPlaceState[0].Id, lstDisPlaceState[0].Name);
                                        this._headerData.EWbDispStatecode = cmData;
                                    }
                                }
                                if (EwbXele.Attribute("GSTIN") != null)
                                {
                                    this._headerData.EWbShipGSTIN = EwbXele.Attribute("GSTIN").Value;
                                }
                                if (EwbXele.Attribute("LegalName") != null)
                                {
                                    this._headerData.EWbShipLegalName = EwbXele.Attribute("LegalName").Value;
                                }
                                if (EwbXele.Attribute("TradeName") != null)
                                {
                                    this._headerData.EWbShipTradeName = EwbXele.Attribute("TradeName").Value;
                                }
                                if (EwbXele.Attribute("SAddress1") != null)
                                {
                                    this._headerData.EWbShipAddress1 = EwbXele.Attribute("SAddress1").Value;
                                }
                                if (EwbXele.Attribute("SAddress2") != null)
                                {
                                    this._headerData.EWbShipAddress2 = EwbXele.Attribute("SAddress2").Value;
                                }
                                if (EwbXele.Attribute("SLocation") != null)
                                {
                                    this._headerData.EWbShipLocation = EwbXele.Attribute("SLocation").Value;
                                }
                                if (EwbXele.Attribute("SPIN") != null)
                                {
                                    this._headerData.EWbShipPin = Convert.ToInt32(EwbXele.Attribute("SPIN").Value);
                                }
                                if (EwbXele.Attribute("SSateCode") != null)
                                {
                                    // This is the same lookup as for the dispatch state, applied
                                    // to the ship-to state code. An unknown id leaves
                                    // EWbShipStatecode at its previous value.
                                    List<CommonMstData> lstDisPlaceState = LoginUserSession._StatesList.Where(x => x.Id.Equals(Convert.ToInt32(EwbXele.Attribute("SSateCode").Value))).ToList();
                                    if (lstDisPlaceState != null && lstDisPlaceState.Count > 0)
                                    {
                                        CommonMstData cmData = new CommonMstData(lstDisPlaceState[0].Id, lstDisPlaceState[0].Name);
                                        this._headerData.EWbShipStatecode = cmData;
                                    }
                                }
                                // This break ends the inner loop after its first pass, so any
                                // later waybill children under this EInvData are ignored.
                                break;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// This function is used to fill pending bill data
        /// </summary>
        public void HeaderPendingData(XElement dateXEle)
        {
            // Only the first child element of dateXEle is examined, because the loop ends with an
            // unconditional break.
            foreach (XElement xele in dateXEle.Elements())
            {
                if (xele.Name.ToString() == "ProductsData")
                {
                    if (xele.HasElements)
                    {
                        // When the ProductsData element has child elements, the code assumes both
                        // PendingVNo and PendingVNoDate are present. A missing one raises a
                        // NullReferenceException here. Both values are stored as raw strings.
                        this._headerData.PendingVNo = xele.Attribute("PendingVNo").Value;
                        this._headerData.PendingDate = xele.Attribute("PendingVNoDate").Value;
                    }
                }
                // The break runs whatever the first child's name is. A ProductsData element that
                // is not the first child is therefore never read, and the pending fields keep
                // their earlier values.
                break;
            }
        }
    }
}
