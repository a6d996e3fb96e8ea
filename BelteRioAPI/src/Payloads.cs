using System.Collections.Generic;

namespace BelteRio.API
{
    // Request and response payloads of the e-invoice API, as eInvoiceAPI, APITools and SharedAPI
    // send and read them.

    /// <summary>Envelope of every request: the encrypted payload.</summary>
    public class ReqPl
    {
        public string Data { get; set; }
    }

    /// <summary>Envelope of every reply. Status 1 carries encrypted Data, status 0 the errors.</summary>
    public class RespPl
    {
        public int Status { get; set; }
        public string Data { get; set; }
        public List<RespErrDetailsPl> ErrorDetails { get; set; }
        public List<RespInfoDtlsPl> InfoDtls { get; set; }
    }

    public class RespErrDetailsPl
    {
        public string ErrorCode { get; set; }
        public string ErrorMessage { get; set; }
    }

    public class RespInfoDtlsPl
    {
        public string InfCd { get; set; }
        public object Desc { get; set; }
    }

    /// <summary>Error of the service provider itself (status_cd "0").</summary>
    public class RespGSPErr
    {
        public string status_cd { get; set; }
        public ErrorPl error { get; set; }

        public class ErrorPl
        {
            public string error_cd { get; set; }
            public string message { get; set; }
        }
    }

    /// <summary>Error reply of the e-way bill endpoints: error is Base64 text of UTF-8 JSON.</summary>
    public class EWBRespErrPl
    {
        public string status { get; set; }
        public string error { get; set; }
    }

    public class EWBRespErrCode
    {
        public string errorCodes { get; set; }
    }

    public class AuthReqPl
    {
        public string UserName { get; set; }
        public string Password { get; set; }
        public string AppKey { get; set; }
        public bool ForceRefreshAccessToken { get; set; }
    }

    public class RespAuthPl
    {
        public int Status { get; set; }
        public RespAuthDataPl Data { get; set; }
        public List<RespErrDetailsPl> ErrorDetails { get; set; }
    }

    public class RespAuthDataPl
    {
        public string ClientId { get; set; }
        public string UserName { get; set; }
        public string AuthToken { get; set; }
        public string Sek { get; set; }
        public string TokenExpiry { get; set; }
    }

    /// <summary>The invoice that an IRN is asked for.</summary>
    public class ReqPlGenIRN
    {
        public string Version { get; set; }
        public TranDetails TranDtls { get; set; }
        public DocDetails DocDtls { get; set; }
        public SellerDetails SellerDtls { get; set; }
        public BuyerDetails BuyerDtls { get; set; }
        public DispatchedDetails DispDtls { get; set; }
        public ShippedDetails ShipDtls { get; set; }
        public List<ItemDetails> ItemList { get; set; }
        public ValueDetails ValDtls { get; set; }
        public EwbDetails EwbDtls { get; set; }

        public class TranDetails
        {
            public string TaxSch { get; set; }
            public string SupTyp { get; set; }
        }

        public class DocDetails
        {
            public string Typ { get; set; }
            public string No { get; set; }
            /// <summary>dd/MM/yyyy</summary>
            public string Dt { get; set; }
        }

        public class SellerDetails
        {
            public string Gstin { get; set; }
            public string LglNm { get; set; }
            public string TrdNm { get; set; }
            public string Addr1 { get; set; }
            public string Addr2 { get; set; }
            public string Loc { get; set; }
            public int Pin { get; set; }
            public string Stcd { get; set; }
        }

        public class BuyerDetails : SellerDetails
        {
            public string Pos { get; set; }
        }

        public class DispatchedDetails : API.DispatchedDetails { }

        public class ShippedDetails : ExportShipDetails
        {
            public string Gstin { get; set; }
            public string LglNm { get; set; }
            public string TrdNm { get; set; }
        }

        public class ItemDetails
        {
            public string SlNo { get; set; }
            public string PrdDesc { get; set; }
            public string IsServc { get; set; }
            public string HsnCd { get; set; }
            public decimal Qty { get; set; }
            public string Unit { get; set; }
            public decimal UnitPrice { get; set; }
            public decimal TotAmt { get; set; }
            public decimal AssAmt { get; set; }
            public decimal GstRt { get; set; }
            public decimal IgstAmt { get; set; }
            public decimal CgstAmt { get; set; }
            public decimal SgstAmt { get; set; }
            public decimal TotItemVal { get; set; }
        }

        public class ValueDetails
        {
            public decimal AssVal { get; set; }
            public decimal CgstVal { get; set; }
            public decimal SgstVal { get; set; }
            public decimal IgstVal { get; set; }
            public decimal TotInvVal { get; set; }
        }

        public class EwbDetails
        {
            public string TransId { get; set; }
            public string TransName { get; set; }
            public string TransMode { get; set; }
            public int Distance { get; set; }
            public string TransDocNo { get; set; }
            /// <summary>dd/MM/yyyy</summary>
            public string TransDocDt { get; set; }
            public string VehNo { get; set; }
            public string VehType { get; set; }
        }
    }

    /// <summary>The signed invoice as the portal registered it (the "data" of SignedInvoice).</summary>
    public class RespGenIRNInvData : ReqPlGenIRN
    {
        public string Irn { get; set; }
        public long AckNo { get; set; }
        public string AckDt { get; set; }
    }

    /// <summary>The "data" of SignedQRCode.</summary>
    public class RespGenIRNQrCodeData
    {
        public string SellerGstin { get; set; }
        public string BuyerGstin { get; set; }
        public string DocNo { get; set; }
        public string DocTyp { get; set; }
        public string DocDt { get; set; }
        public decimal TotInvVal { get; set; }
        public int ItemCnt { get; set; }
        public string MainHsnCode { get; set; }
        public string Irn { get; set; }
        public string IrnDt { get; set; }
    }

    /// <summary>Payload of a signed JWT: its data (JSON text) and issuer.</summary>
    public class ExtractedRespGenIRN
    {
        public string data { get; set; }
        public string iss { get; set; }
    }

    public class RespPlGenIRN
    {
        public string AckNo { get; set; }
        public string AckDt { get; set; }
        public string Irn { get; set; }
        public string SignedInvoice { get; set; }
        public string SignedQRCode { get; set; }
        public string Status { get; set; }
        public long EwbNo { get; set; }
        public string EwbDt { get; set; }
        public string EwbValidTill { get; set; }
        public string Remarks { get; set; }
        public RespGenIRNInvData ExtractedSignedInvoiceData { get; set; }
        public RespGenIRNQrCodeData ExtractedSignedQrCode { get; set; }
        public string JwtIssuer { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public System.Drawing.Bitmap QrCodeImage { get; set; }
    }

    public class ReqPlCancelIRN
    {
        public string Irn { get; set; }
        public string CnlRsn { get; set; }
        public string CnlRem { get; set; }
    }

    public class RespPlCancelIRN
    {
        public string Irn { get; set; }
        public string CancelDate { get; set; }
    }

    public class RespPlGetGSTIN
    {
        public string Gstin { get; set; }
        public string TradeName { get; set; }
        public string LegalName { get; set; }
        public string AddrLoc { get; set; }
        public int StateCode { get; set; }
        public int AddrPncd { get; set; }
        public string TxpType { get; set; }
        public string Status { get; set; }
    }

    public class ExportShipDetails
    {
        public string Addr1 { get; set; }
        public string Addr2 { get; set; }
        public string Loc { get; set; }
        public int Pin { get; set; }
        public string Stcd { get; set; }
    }

    public class DispatchedDetails
    {
        public string Nm { get; set; }
        public string Addr1 { get; set; }
        public string Addr2 { get; set; }
        public string Loc { get; set; }
        public int Pin { get; set; }
        public string Stcd { get; set; }
    }

    /// <summary>E-way bill for a registered invoice: its IRN and the transport details.</summary>
    public class ReqPlGenEwbByIRN : ReqPlGenIRN.EwbDetails
    {
        public string Irn { get; set; }
        public ExportShipDetails ExpShipDtls { get; set; }
        public DispatchedDetails DispDtls { get; set; }
    }

    public class RespPlGenEwbByIRN
    {
        public long EwbNo { get; set; }
        public string EwbDt { get; set; }
        public string EwbValidTill { get; set; }
        public string Remarks { get; set; }
    }

    public class RespGetEWBByIRN
    {
        public string Irn { get; set; }
        public long EwbNo { get; set; }
        public string EwbDt { get; set; }
        public string EwbValidTill { get; set; }
        public string Status { get; set; }
        public string GenGstin { get; set; }
    }

    public class ReqPlCancelEWB
    {
        public long ewbNo { get; set; }
        public int cancelRsnCode { get; set; }
        public string cancelRmrk { get; set; }
    }

    public class RespPlCancelEWB
    {
        public string ewayBillNo { get; set; }
        public string cancelDate { get; set; }
    }

    /// <summary>Outcome of the check of a signed invoice against the portal's signature.</summary>
    public class VerifyRespPl
    {
        public bool IsVerified { get; set; }
        public string Message { get; set; }
    }
}
