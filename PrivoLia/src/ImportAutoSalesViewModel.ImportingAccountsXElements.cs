/*
 * Builds the XML payloads for an auto-sales import: a room check-in record filled from the header
 * data, and an Import element describing one account master record with its optional detail
 * sections. GetImportingAccountsDataXElement calls the Prepare methods in a fixed order.
 * PrepareMstDataXElement must run first because it writes TypeId, RoleId and ParentId onto the
 * passed data, and every later section reads data.TypeId. Each detail section always yields its
 * container element, which holds a table element from _vdh only when the matching
 * Entered...IsValid check passes. SetPartyBalance separately refreshes the party balance kept in
 * the header data.
 */
using TalleTor;
using TalleTor.Helpers;
using System;
using System.Xml.Linq;

namespace PrivoLia
{
    public partial class ImportAutoSalesViewModel
    {
        /// <summary>
        /// Wraps one RoomCheckInData element in a RoomCheckIn root. Only identity, contact, remarks
        /// and lookup ids come from _headerData. Counts, room, tax and amount fields are fixed at
        /// zero, text fields such as IdProofPath and ReservationNo are empty, RNo is 1, and both
        /// check-in dates are the current local time. The header's Branch.BaseData, Executive,
        /// PriceList and Agent are dereferenced directly, and string fields such as Name must be
        /// non-null because an XAttribute cannot take a null value.
        /// </summary>
        public XElement GetCheckInDataXElement()
        {
            XElement saleXElement = new XElement("RoomCheckIn");
            // DateTime values passed to XAttribute are written in XmlConvert round-trip form,
            // while Date comes preformatted as text from the header; decimal zeros serialize as
            // "0".
            XElement checkInDataXElement = new XElement("RoomCheckInData"
                , new XAttribute("MenuItemId", this._menuItemId)
                , new XAttribute("TransId", this._transId)
                , new XAttribute("Date", this._headerData.DateAsyyyyMMdd)
                , new XAttribute("BranchId", this._headerData.Branch.BaseData.Id)
                , new XAttribute("ExecutiveId", this._headerData.Executive.Id)
                , new XAttribute("PriceListId", this._headerData.PriceList.Id)
                , new XAttribute("AgentId", this._headerData.Agent.Id)
                , new XAttribute("Name", this._headerData.Name)
                , new XAttribute("LastName", this._headerData.LastName)
                , new XAttribute("Age", this._headerData.Age)
                , new XAttribute("GenderId", 0)
                , new XAttribute("CompanyId", 0)
                , new XAttribute("Address1", this._headerData.Address1)
                , new XAttribute("Address2", this._headerData.Address2)
                , new XAttribute("City", this._headerData.City)
                , new XAttribute("Pin", this._headerData.PIN)
                , new XAttribute("Phone", this._headerData.Phone)
                , new XAttribute("Mobile", this._headerData.MobileNo)
                , new XAttribute("Email", this._headerData.Email)
                , new XAttribute("ComingFrom", this._headerData.ComingFrom)
                , new XAttribute("PurposeId", 0)
                , new XAttribute("IdProofId", 0)
                , new XAttribute("IdProofPath", string.Empty)
                , new XAttribute("Gents", 0)
                , new XAttribute("Ladies", 0)
                , new XAttribute("Children", 0)
                , new XAttribute("TotalNumbers", 0)
                , new XAttribute("CheckInDate", DateTime.Now)
                , new XAttribute("CheckInTime", string.Empty)
                , new XAttribute("Days", 0)
                , new XAttribute("RoomId", 0)

                , new XAttribute("RoomTypeId", 0)

                , new XAttribute("SingleOccupancy", 0)
                , new XAttribute("RoomRent", 0M)
                , new XAttribute("DiscRate", 0M)
                , new XAttribute("Disc", 0M)
                , new XAttribute("GuestCharge", 0M)
                , new XAttribute("TotalAmount", 0M)
                , new XAttribute("AdvanceAccountId", 0)
                , new XAttribute("AdvancePaid", 0M)
                , new XAttribute("Balance", 0M)
                , new XAttribute("ReservationNo", string.Empty)
                , new XAttribute("Remarks", this._headerData.Remarks)
                , new XAttribute("TaxClassId", 0)
                , new XAttribute("VATRate", 0M)
                , new XAttribute("VAT", 0M)
                , new XAttribute("STRate", 0M)
                , new XAttribute("ST", 0M)
                , new XAttribute("EffectiveCheckInDate", DateTime.Now)
                , new XAttribute("EffectiveCheckInTime", string.Empty)
                , new XAttribute("RoomRentPerDay", 0M)
                , new XAttribute("DiscPerDay", 0M)
                , new XAttribute("VATPerDay", 0M)
                , new XAttribute("STPerDay", 0M)
                , new XAttribute("GuestChargePerDay", 0M)
                , new XAttribute("TotalAmountPerDay", 0M)
                , new XAttribute("LuxuryTaxRate", 0M)
                , new XAttribute("LuxuryTaxPerDay", 0M)
                , new XAttribute("LuxuryTax", 0M)
                , new XAttribute("FinalDiscRate", 0M)
                , new XAttribute("FinalDisc", 0M)
                , new XAttribute("FinalDiscPerDay", 0M)
                , new XAttribute("RNo", 1)
                , new XAttribute("EffectiveDays", 0)

                );

            saleXElement.Add(checkInDataXElement);

            return saleXElement;
        }

        /// <summary>
        /// Returns an Import root whose seven children always appear in this order: Mst,
        /// MstVoucherSeriesText, MstWebLoginInfo, MstPreferences, MstAddress, MstDeliveryAddress,
        /// MstRegistrationInfo. The passed data is modified along the way, so the caller's object
        /// carries the assigned TypeId, RoleId and ParentId afterwards.
        /// </summary>
        public XElement GetImportingAccountsDataXElement(ImportAutoSalesBodyData data)
        {
            XElement saleXElement = new XElement("Import");

            // Must come before the other sections, because it assigns data.TypeId, which each of
            // them passes to _vdh as both the source id and the new source id.
            XElement mstDataXElement = this.PrepareMstDataXElement(data);
            saleXElement.Add(mstDataXElement);

            XElement voucherSeriesTextXElement = this.PrepareVoucherSeriesTextDataXElement(data);
            saleXElement.Add(voucherSeriesTextXElement);

            XElement webLoginInfoXElement = this.PrepareWebLoginInfoDataXElement(data);
            saleXElement.Add(webLoginInfoXElement);

            XElement preferencesXElement = this.PreparePreferencesDataXElement(data);
            saleXElement.Add(preferencesXElement);

            XElement addressXElement = this.PrepareAddressDataXElement(data);
            saleXElement.Add(addressXElement);

            XElement deliveryAddressXElement = this.PrepareDeliveryAddressDataXElement(data);
            saleXElement.Add(deliveryAddressXElement);

            XElement registrationInfoXElement = this.PrepareRegistrationInfoDataXElement(data);
            saleXElement.Add(registrationInfoXElement);

            return saleXElement;
        }

        /// <summary>
        /// Fills in the classification fields on data from this view model's state, then writes
        /// them with the trimmed name, code and description into a single MstData row under a Mst
        /// element.
        /// </summary>
        private XElement PrepareMstDataXElement(ImportAutoSalesBodyData data)
        {
            XElement mstXElement = new XElement("Mst");

            // Creation stamps come from the local clock as separate text attributes: a date such
            // as 2024-03-05 and a 24-hour time such as 14:07:09.
            string createdDate = DateTime.Now.ToString("yyyy-MM-dd");
            string createdTime = string.Format("{0:HH:mm:ss}", DateTime.Now);

            // The incoming TypeId is always replaced by the view model's master type, so any value
            // set by the caller is ignored.
            data.TypeId = this._masterTypeId;

            // Types whose enum value is below Customer get the MiscellaneousParty role. Customer
            // and any higher type reuse the type value as the role, so a record typed as Customer
            // gets RoleId equal to its TypeId.
            if (data.TypeId < (int)LandevelEnums.MstTypeId.Customer)
            {
                data.RoleId = Convert.ToInt32(LandevelEnums.MstRoleId.MiscellaneousParty);
            }
            else
            {
                data.RoleId = data.TypeId;
            }

            // Every imported record is placed under the customer group chosen in the header.
            data.ParentId = this._headerData.CustomerGroup.Id; ;

            // MstName, MstCode and MstDescription are trimmed here, so they must be non-null.
            // UserId comes from the static login session rather than from data.
            XElement mstDataXElement = new XElement("MstData",
                new XAttribute("MstId", data.MstId),
                new XAttribute("Name", data.MstName.Trim()),
                new XAttribute("TypeId", data.TypeId),
                new XAttribute("ParentId", data.ParentId),
                new XAttribute("Code", data.MstCode.Trim()),
                new XAttribute("Description", data.MstDescription.Trim()),
                new XAttribute("Inactive", data.Inactive),
                new XAttribute("GroupId", data.GroupId),
                new XAttribute("RoleId", data.RoleId),
                new XAttribute("UserId", TalleTor.Constants.LoginUserSession._userId),
                new XAttribute("CreatedDate", createdDate),
                new XAttribute("CreatedTime", createdTime)
                );

            mstXElement.Add(mstDataXElement);

            return mstXElement;
        }

        /// <summary>
        /// Yields an empty MstVoucherSeriesText element unless the voucher series text contains
        /// something other than whitespace.
        /// </summary>
        private XElement PrepareVoucherSeriesTextDataXElement(ImportAutoSalesBodyData data)
        {
            XElement mstXElement = new XElement("MstVoucherSeriesText");
            
            // The blank check uses the trimmed text, but the untrimmed value is what gets passed
            // on.
            if (!string.IsNullOrEmpty(data.VoucherSeriesText.Trim()))
            {
                XElement voucherSeiesTextTableXElement = this._vdh.GetMstVoucherSeriesTextTableXElement(data.TypeId, (long)data.TypeId, data.MstId, data.VoucherSeriesText);
                mstXElement.Add(voucherSeiesTextTableXElement);
            }

            return mstXElement;
        }

        /// <summary>
        /// Adds a login table only when both the login name and the password are non-empty. There
        /// is no trim here, so a name of "  " still counts as entered, unlike the other sections.
        /// </summary>
        private XElement PrepareWebLoginInfoDataXElement(ImportAutoSalesBodyData data)
        {
            XElement mstXElement = new XElement("MstWebLoginInfo");

            if (!string.IsNullOrEmpty(data.MstLoginName) && !string.IsNullOrEmpty(data.MstLoginPassword))
            {
                XElement webLoingInfoTableXElement = this._vdh.GetMstWebLoginInfoTableXElement(data.TypeId, (long)data.TypeId, data.MstId, data.MstLoginName, data.MstLoginPassword);
                mstXElement.Add(webLoingInfoTableXElement);
            }

            return mstXElement;
        }

        /// <summary>
        /// True when at least one of credit limit, due days or lead days is positive. For example,
        /// limit 0, due days 30 and lead days 0 gives true, while all three at 0 or below give
        /// false.
        /// </summary>
        public bool EnteredPreferencesDataIsValid(ImportAutoSalesBodyData data)
        {
            return !(data.MstCreditLimit <= 0 && data.MstDueDays <= 0 && data.MstLeadDays <= 0) ? true : false;
        }

        /// <summary>
        /// The preferences table is built only when EnteredPreferencesDataIsValid holds; otherwise
        /// MstPreferences stays empty.
        /// </summary>
        private XElement PreparePreferencesDataXElement(ImportAutoSalesBodyData data)
        {
            XElement mstXElement = new XElement("MstPreferences");

            if (this.EnteredPreferencesDataIsValid(data))
            {
                // Only credit limit, due days and lead days come from the data. Budget, stock,
                // cash-flow, commission, rep, the five pvt values and the delivery address id are
                // all passed as 0.
                XElement preferencesTableXElement = this._vdh.GetMstPreferencesTableXElement(
                    data.TypeId, //int sourceId, 
                    (long)data.TypeId, //long sourceNewId, 
                    data.MstId, //long mstId, 
                    0, //long budgetAllocatedAmount, 
                    0, //long desiredStockQty, 
                    0, //long cashFlowCategoryId, 
                    0, //long cashFlowSubCategoryId, 
                    data.MstCreditLimit, //decimal creditLimit, 
                    data.MstDueDays, //int dueDays, 
                    0, //long commisionRate, 
                    0, //long commisionCategoryId, 
                    0, //long commisionSubCategoryId, 
                    0, //long repId, 
                    0, //decimal pvt1, 
                    0, //decimal pvt2, 
                    0, //decimal pvt3, 
                    0, //decimal pvt4, 
                    0, //decimal pvt5, 
                    data.MstLeadDays, //int leadDays, 
                    0
                //long DeliveryAddressId
                );
                mstXElement.Add(preferencesTableXElement);
            }

            return mstXElement;
        }

        public bool EnteredAddressDataIsValid(ImportAutoSalesBodyData data)
        {
            bool valid = !(string.IsNullOrEmpty(data.MstAddress1.Trim())
                    && string.IsNullOrEmpty(data.MstAddress2.Trim())
                    && string.IsNullOrEmpty(data.MstCity.Trim())
                    && string.IsNullOrEmpty(data.MstPin.Trim())
                    && string.IsNullOrEmpty(data.MstMobileNo.Trim())
                    && string.IsNullOrEmpty(data.MstAltMobileNo.Trim())
                    && string.IsNullOrEmpty(data.MstOfficeNo.Trim())
                    && string.IsNullOrEmpty(data.MstResidenceNo.Trim())
                    && string.IsNullOrEmpty(data.MstContactPerson.Trim())
                    && string.IsNullOrEmpty(data.MstEmail.Trim())
                    && string.IsNullOrEmpty(data.MstAltEmail.Trim())
                    && string.IsNullOrEmpty(data.MstAddress3.Trim())
                    && string.IsNullOrEmpty(data.MstState.Trim())
                    && string.IsNullOrEmpty(data.MstCountry.Trim())
                    ) ? true : false;

            return valid;
        }

        private XElement PrepareAddressDataXElement(ImportAutoSalesBodyData data)
        {
            XElement mstXElement = new XElement("MstAddress");

            if (this.EnteredAddressDataIsValid(data))
            {
                // Arguments are positional, and the alternate mobile and alternate email come
                // last, after country, not in the order they are checked. Any reordering must
                // follow the helper's parameter list.
                XElement addressTableXElement = this._vdh.GetMstAddressTableXElement(
                    data.TypeId, //int sourceId, 
                    (long)data.TypeId, //long sourceNewId, 
                    data.MstId, //long mstId, 
                    data.MstAddress1, 
                    data.MstAddress2, 
                    data.MstCity, 
                    data.MstPin, 
                    data.MstMobileNo, 
                    data.MstOfficeNo, 
                    data.MstResidenceNo, 
                    data.MstContactPerson, 
                    data.MstEmail, 
                    data.MstAddress3, 
                    data.MstState, 
                    data.MstCountry, 
                    data.MstAltMobileNo, 
                    data.MstAltEmail
                    );
                mstXElement.Add(addressTableXElement);
            }

            return mstXElement;
        }

        /// <summary>
        /// Same rule as EnteredAddressDataIsValid, applied to the fourteen secondary (MstSec...)
        /// fields used for the delivery address.
        /// </summary>
        public bool EnteredDeliveryAddressDataIsValid(ImportAutoSalesBodyData data)
        {
            bool valid = !(string.IsNullOrEmpty(data.MstSecAddress1.Trim())
                    && string.IsNullOrEmpty(data.MstSecAddress2.Trim())
                    && string.IsNullOrEmpty(data.MstSecCity.Trim())
                    && string.IsNullOrEmpty(data.MstSecPin.Trim())
                    && string.IsNullOrEmpty(data.MstSecMobileNo.Trim())
                    && string.IsNullOrEmpty(data.MstSecAltMobileNo.Trim())
                    && string.IsNullOrEmpty(data.MstSecOfficeNo.Trim())
                    && string.IsNullOrEmpty(data.MstSecResidenceNo.Trim())
                    && string.IsNullOrEmpty(data.MstSecContactPerson.Trim())
                    && string.IsNullOrEmpty(data.MstSecEmail.Trim())
                    && string.IsNullOrEmpty(data.MstSecAltEmail.Trim())
                    && string.IsNullOrEmpty(data.MstSecAddress3.Trim())
                    && string.IsNullOrEmpty(data.MstSecState.Trim())
                    && string.IsNullOrEmpty(data.MstSecCountry.Trim())
                    ) ? true : false;

            return valid;
        }

        /// <summary>
        /// MstDeliveryAddress stays empty unless at least one secondary address or contact field
        /// has text.
        /// </summary>
        private XElement PrepareDeliveryAddressDataXElement(ImportAutoSalesBodyData data)
        {
            XElement mstXElement = new XElement("MstDeliveryAddress");

            if (this.EnteredDeliveryAddressDataIsValid(data))
            {
                // Positional like the main address call: secondary alternate mobile and alternate
                // email go after country.
                XElement deliveryAddressTableXElement = this._vdh.GetMstDeliveryAddressTableXElement(
                    data.TypeId, //int sourceId, 
                    (long)data.TypeId, //long sourceNewId, 
                    data.MstId, //long mstId, 
                    data.MstSecAddress1, 
                    data.MstSecAddress2, 
                    data.MstSecCity, 
                    data.MstSecPin, 
                    data.MstSecMobileNo, 
                    data.MstSecOfficeNo, 
                    data.MstSecResidenceNo, 
                    data.MstSecContactPerson, 
                    data.MstSecEmail, 
                    data.MstSecAddress3, 
                    data.MstSecState, 
                    data.MstSecCountry, 
                    data.MstSecAltMobileNo, 
                    data.MstSecAltEmail
                    );
                mstXElement.Add(deliveryAddressTableXElement);
            }

            return mstXElement;
        }

        /// <summary>
        /// True when any of Variable1 to Variable5, MstCeNo or MstCeDivision is non-blank after
        /// trimming. All seven must be non-null because each is trimmed.
        /// </summary>
        public bool EnteredRegistrationInfoDataIsValid(ImportAutoSalesBodyData data)
        {
            bool valid = !(string.IsNullOrEmpty(data.Variable1.Trim())
                    && string.IsNullOrEmpty(data.Variable2.Trim())
                    && string.IsNullOrEmpty(data.Variable3.Trim())
                    && string.IsNullOrEmpty(data.Variable4.Trim())
                    && string.IsNullOrEmpty(data.Variable5.Trim())
                    && string.IsNullOrEmpty(data.MstCeNo.Trim())
                    && string.IsNullOrEmpty(data.MstCeDivision.Trim())
                    ) ? true : false;

            return valid;
        }

        /// <summary>
        /// MstRegistrationInfo gets a table only when registration data passes the check. The
        /// untrimmed values are passed through.
        /// </summary>
        private XElement PrepareRegistrationInfoDataXElement(ImportAutoSalesBodyData data)
        {
            XElement mstXElement = new XElement("MstRegistrationInfo");

            if (this.EnteredRegistrationInfoDataIsValid(data))
            {
                XElement registrationInfoTableXElement = this._vdh.GetMstRegistrationInfoTableXElement(
                    data.TypeId, //int sourceId, 
                    (long)data.TypeId, //long sourceNewId, 
                    data.MstId, //long mstId, 
                    data.Variable1, 
                    data.Variable2, 
                    data.Variable3, 
                    data.Variable4, 
                    data.Variable5, 
                    data.MstCeNo, 
                    data.MstCeDivision
                );
                mstXElement.Add(registrationInfoTableXElement);
            }

            return mstXElement;
        }

        /// <summary>
        /// Looks up the selected party's account balance and stores it in the header. When there is
        /// no party, or its id is zero or negative, nothing is assigned and any earlier
        /// PartyBalance is left as it was.
        /// </summary>
        public void SetPartyBalance()
        {
            if (this._headerData.Party != null && this._headerData.Party.BaseData.Id > 0)
            {
                // A new MasterPropertiesHelper is created on each call to fetch the balance for
                // the party id.
                this._headerData.PartyBalance = new MasterPropertiesHelper().GetAccountBalanceData(this._headerData.Party.BaseData.Id);
            }
        }
    }
}
