/*
 * Builds the XML used to save a gift voucher master record, and resets its editable fields.
 * GetXElementForSave asks a list helper for the base-data element, nests a ValidationData child
 * inside it, and wraps both in a Mst root. ClearingValues works on the same shared data object.
 */
using TalleTor.Constants;
using TalleTor.Helpers;
using System.Collections.Generic;
using System.Xml.Linq;

namespace PrivoLia
{
    public class GiftVouchersMstViewModel
    {
        public GiftVouchersMstData _giftVouchersData;
        #region Init
        public List<MstType> GroupList;

        ListHelper lh = new ListHelper();
        public GiftVouchersMstViewModel()
        {
            _giftVouchersData = new GiftVouchersMstData();
        }
        #endregion

        #region Generic Functions

        public XElement GetXElementForSave()
        {
            XElement xl = new XElement("Mst");

            XElement xlm = lh.GetMasterDataXElement(_giftVouchersData.BaseData);
            XElement xlv = PrepareValidationDataXElement();

            // The validation element goes inside the master element, not beside it, so the result
            // is Mst, then the master element, then ValidationData.
            xlm.Add(xlv);
            xl.Add(xlm);

            return xl;
        }
        private XElement PrepareValidationDataXElement()
        {
            // TypeId fills both MenuItemId and TransId. The Validation value is stored as
            // TicketNo, and the chit name, auction number and amount are fixed empty or zero.
            XElement xl = new
                XElement("ValidationData",
                new XAttribute("MenuItemId", _giftVouchersData.BaseData.TypeId),
                new XAttribute("TransId", _giftVouchersData.BaseData.TypeId),
                new XAttribute("ChitName", string.Empty),
                new XAttribute("TicketNo", _giftVouchersData.Validation),
                new XAttribute("AuctionNo", 0),
                new XAttribute("Amount", 0M),
                new XAttribute("ChitNameId", _giftVouchersData.BaseData.Id)
                );
            return xl;
        }
        /// <summary>
        /// TypeId and Id are left unchanged, so a later save keeps the same type and record ids.
        /// </summary>
        public void ClearingValues()
        {
            _giftVouchersData.BaseData.Name = string.Empty;
            _giftVouchersData.BaseData.Code = string.Empty;
            _giftVouchersData.BaseData.Description = string.Empty;
            _giftVouchersData.Validation = 0;
        }
        #endregion
    }
}
