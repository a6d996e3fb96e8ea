using System.Threading.Tasks;
using BelteRio.API;
using FensaLia.Helpers;
using TaxProEWB.API;

namespace ZendaVan.EInvoiceReports
{
    /// <summary>
    /// The e-invoice settings screen's token request: the saved session (API settings and the
    /// taxpayer's login) first, then a fresh token from the API when the login was found.
    /// </summary>
    public class EInvHelper
    {
        private readonly eInvoiceSession _session = new eInvoiceSession(false, false);
        private int _status;

        public async Task GetEInvStatus()
        {
            _status = await new EInvEwbAPIHelper().GetEInvSessionDetails(_session);
        }

        public async Task GetAuthToken()
        {
            if (new EInvEwbAPIHelper().ValidateStatus(_status, "EInv"))
                await eInvoiceAPI.GetAuthTokenAsync(_session, true);
        }

        /// <summary>
        /// Registers the sales invoice (B2B, regular tax scheme) once GetEInvStatus has found the
        /// login: the company is the seller, the party the buyer, one item a row with a product.
        /// Tax is IGST when the party's state (first two characters of PartyState) is not the
        /// company's, or when the header asks IGST on intra-state supply ("Y"); else it is split
        /// into CGST and SGST. On success the IRN, acknowledgement and signed QR code go to the
        /// header, and the answer is kept in dbo.GSP_TransData under the voucher's TransId (the
        /// e-way bill by IRN and cancellation screens list it from there); otherwise the outcome
        /// is shown.
        /// </summary>
        public async Task<bool> GenerateIRN(GarlaRex.CompanyData compData, PrivoLia.TransactionsModel.AccountingSalesViewModel viewModel)
        {
            if (!new EInvEwbAPIHelper().ValidateStatus(_status, "EInv"))
                return false;
            var h = viewModel._headerData;
            string buyerState = !string.IsNullOrEmpty(h.PartyState) && h.PartyState.Length >= 2 ? h.PartyState.Substring(0, 2) : compData.StateCode;
            bool igst = h.EInvIGSTOnINTRA == "Y" || buyerState != compData.StateCode;
            int pin;
            ReqPlGenIRN request = new ReqPlGenIRN
            {
                Version = "1.1",
                TranDtls = new ReqPlGenIRN.TranDetails { TaxSch = "GST", SupTyp = h.EInvCategory },
                DocDtls = new ReqPlGenIRN.DocDetails { Typ = h.EInvDocType, No = h.EInvDocNo, Dt = h.EInvDocDate },
                SellerDtls = new ReqPlGenIRN.SellerDetails { Gstin = compData.GST, LglNm = compData.CompanyName, TrdNm = compData.CompanyName, Addr1 = compData.Address1, Addr2 = compData.Address2, Loc = compData.City, Pin = int.TryParse(compData.PIN, out pin) ? pin : 0, Stcd = compData.StateCode },
                BuyerDtls = new ReqPlGenIRN.BuyerDetails { Gstin = h.PartyGST, LglNm = h.Party.Name, TrdNm = h.Party.Name, Addr1 = h.PartyAddress1, Addr2 = h.PartyAddress2, Loc = h.PartyCity, Pin = int.TryParse(h.PartyPIN, out pin) ? pin : 0, Stcd = buyerState, Pos = buyerState },
                ItemList = new System.Collections.Generic.List<ReqPlGenIRN.ItemDetails>(),
                ValDtls = new ReqPlGenIRN.ValueDetails()
            };
            int slNo = 0;
            foreach (var row in viewModel._bodyDataSource)
            {
                if (row.Product == null || row.Product.Id <= 0)
                    continue;
                var item = new ReqPlGenIRN.ItemDetails
                {
                    SlNo = (++slNo).ToString(), PrdDesc = row.Product.Name, IsServc = "N", HsnCd = row.HSN, Qty = row.Qty, Unit = row.Unit.Name,
                    UnitPrice = row.Rate, TotAmt = row.Gross, AssAmt = row.Net, GstRt = row.VATRate, TotItemVal = row.Net + row.VAT
                };
                if (igst)
                    item.IgstAmt = row.VAT;
                else
                    item.CgstAmt = item.SgstAmt = row.VAT / 2;
                request.ItemList.Add(item);
                request.ValDtls.AssVal += item.AssAmt;
                request.ValDtls.IgstVal += item.IgstAmt;
                request.ValDtls.CgstVal += item.CgstAmt;
                request.ValDtls.SgstVal += item.SgstAmt;
            }
            request.ValDtls.TotInvVal = viewModel._footerData.BillValue;
            TxnRespWithObj<RespPlGenIRN> response = await eInvoiceAPI.GenIRNAsync(_session, request, 250);
            if (response.IsSuccess && response.RespObj != null)
            {
                h.EInvIRN = response.RespObj.Irn;
                h.EInvAckNo = response.RespObj.AckNo;
                h.EInvAckDate = response.RespObj.AckDt;
                h.EInvQRCode = response.RespObj.SignedQRCode;
                new GSPInsertHelper().SaveGSPTransData(viewModel._transId, response.RespObj);
                return true;
            }
            new GarlaRex.MSGHelper().MessageBox(TalleTor.LandevelEnums.MessageType.OK, response.TxnOutcome);
            return false;
        }

        /// <summary>The same for a sales return (the caller sets the document type, CRN).</summary>
        public async Task<bool> GenerateIRNForSR(GarlaRex.CompanyData compData, PrivoLia.TransactionsModel.SalesInvoicesViewModel viewModel)
        {
            if (!new EInvEwbAPIHelper().ValidateStatus(_status, "EInv"))
                return false;
            var h = viewModel._headerData;
            string buyerState = !string.IsNullOrEmpty(h.PartyState) && h.PartyState.Length >= 2 ? h.PartyState.Substring(0, 2) : compData.StateCode;
            bool igst = h.EInvIGSTOnINTRA == "Y" || buyerState != compData.StateCode;
            int pin;
            ReqPlGenIRN request = new ReqPlGenIRN
            {
                Version = "1.1",
                TranDtls = new ReqPlGenIRN.TranDetails { TaxSch = "GST", SupTyp = h.EInvCategory },
                DocDtls = new ReqPlGenIRN.DocDetails { Typ = h.EInvDocType, No = h.EInvDocNo, Dt = h.EInvDocDate },
                SellerDtls = new ReqPlGenIRN.SellerDetails { Gstin = compData.GST, LglNm = compData.CompanyName, TrdNm = compData.CompanyName, Addr1 = compData.Address1, Addr2 = compData.Address2, Loc = compData.City, Pin = int.TryParse(compData.PIN, out pin) ? pin : 0, Stcd = compData.StateCode },
                BuyerDtls = new ReqPlGenIRN.BuyerDetails { Gstin = h.PartyGST, LglNm = h.Party.Name, TrdNm = h.Party.Name, Addr1 = h.PartyAddress1, Addr2 = h.PartyAddress2, Loc = h.PartyCity, Pin = int.TryParse(h.PartyPIN, out pin) ? pin : 0, Stcd = buyerState, Pos = buyerState },
                ItemList = new System.Collections.Generic.List<ReqPlGenIRN.ItemDetails>(),
                ValDtls = new ReqPlGenIRN.ValueDetails()
            };
            int slNo = 0;
            foreach (var row in viewModel._bodyDataSource)
            {
                if (row.Product == null || row.Product.Id <= 0)
                    continue;
                var item = new ReqPlGenIRN.ItemDetails
                {
                    SlNo = (++slNo).ToString(), PrdDesc = row.Product.Name, IsServc = "N", HsnCd = row.HSN, Qty = row.Qty, Unit = row.Unit.Name,
                    UnitPrice = row.Rate, TotAmt = row.Gross, AssAmt = row.Net, GstRt = row.VATRate, TotItemVal = row.Net + row.VAT
                };
                if (igst)
                    item.IgstAmt = row.VAT;
                else
                    item.CgstAmt = item.SgstAmt = row.VAT / 2;
                request.ItemList.Add(item);
                request.ValDtls.AssVal += item.AssAmt;
                request.ValDtls.IgstVal += item.IgstAmt;
                request.ValDtls.CgstVal += item.CgstAmt;
                request.ValDtls.SgstVal += item.SgstAmt;
            }
            request.ValDtls.TotInvVal = viewModel._footerData.BillValue;
            TxnRespWithObj<RespPlGenIRN> response = await eInvoiceAPI.GenIRNAsync(_session, request, 250);
            if (response.IsSuccess && response.RespObj != null)
            {
                h.EInvIRN = response.RespObj.Irn;
                h.EInvAckNo = response.RespObj.AckNo;
                h.EInvAckDate = response.RespObj.AckDt;
                h.EInvQRCode = response.RespObj.SignedQRCode;
                new GSPInsertHelper().SaveGSPTransData(viewModel._transId, response.RespObj);
                return true;
            }
            new GarlaRex.MSGHelper().MessageBox(TalleTor.LandevelEnums.MessageType.OK, response.TxnOutcome);
            return false;
        }
    }

    /// <summary>
    /// The same for the e-way bill settings screen.
    /// </summary>
    public class EWBCancelHelper
    {
        private readonly EWBSession _session = new EWBSession(false, false);
        private int _status;

        public async Task GetEwbStatus()
        {
            _status = await new EInvEwbAPIHelper().GetEwbSessionDetails(_session);
        }

        public async Task GetAuthToken()
        {
            if (new EInvEwbAPIHelper().ValidateStatus(_status, "EWB"))
                await EWBAPI.GetAuthTokenAsync(_session);
        }

        /// <summary>
        /// The e-way bill cancellation report's Cancel: sends the bill's cancellation (reason 2,
        /// "Data Entry Mistake", as the e-invoice cancellation sends) once GetEwbStatus has found
        /// the login; on success the bill's local status becomes CNL and the cancellation is
        /// recorded, else the outcome is shown.
        /// </summary>
        public async Task<bool> CancelEWBByGivenEWB_No(string transId, string ewbNo)
        {
            long ewbNumber;
            if (!new EInvEwbAPIHelper().ValidateStatus(_status, "EWB") || !long.TryParse(ewbNo, out ewbNumber))
                return false;
            ReqCancelEwbPl request = new ReqCancelEwbPl() { ewbNo = ewbNumber, cancelRsnCode = 2, cancelRmrk = "Data Entry Mistake" };
            TxnRespWithObjAndInfo<RespCancelEwbPl> result = await EWBAPI.CancelEWBAsync(_session, request);
            if (result.IsSuccess)
            {
                GSPInsertHelper gsp = new GSPInsertHelper();
                gsp.UpdateEWBStatus(transId);
                gsp.SaveGSPTransEWBCancelData(transId, result.RespObj, request);
                return true;
            }
            new GarlaRex.MSGHelper().MessageBox(TalleTor.LandevelEnums.MessageType.OK, result.TxnOutcome);
            return false;
        }
    }
}
