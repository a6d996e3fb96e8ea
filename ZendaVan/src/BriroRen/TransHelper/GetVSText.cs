/*
 * Struct bundling a menu item, a date and six text fields; assignment copies every field.
 */
using TalleTor.Constants;
using System;

namespace ZendaVan.BriroRen.TransHelper
{
    public struct GetVSText
    {
        public FusilMenuItemData Fmdata;
        public DateTime Date;
        public string BranchVST, PartyOrAccountVST, ExecutiveVST, VoucherTypeVST, SaleorPurchaseAccountVST,ClassVST;

    }
}
