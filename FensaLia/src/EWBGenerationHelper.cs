/*
 * Builds and sends e-way bill generation requests and e-invoice cancellations, recording each
 * request and outcome through GSPInsertHelper and showing failures in a message box. Every public
 * call first refreshes one of the two session fields held by the class through EInvEwbAPIHelper,
 * and only goes on when ValidateStatus accepts the returned status. The IRN-based path maps keyed
 * header values straight into a request object. Each of the four non-IRN generators pairs with a
 * builder that turns a view model into request JSON, using a private item builder, and the builder
 * returns an empty string when any conversion throws. For those generators the order is: build,
 * write the request file, store request metadata, call the service, then either save the reply and
 * detail rows or write an error file, store the error and show it.
 */
using GarlaRex;
using GarlaRex.Rules;
using TalleTor.Helpers;
using FensaLia.Helpers;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Threading.Tasks;
using static BelteRio.API.eInvoiceAPI;
using static BelteRio.API.RepoDBConstant;
using static TaxProEWB.API.EWBAPI;

namespace FensaLia
{
    /// <summary>
    /// One instance keeps an e-invoice session and an EWB session as fields and reuses them across
    /// calls; each call reloads the session it needs before use, and the status fields only hold
    /// the result of the latest load.
    /// </summary>
    public class EWBGenerationHelper
    {
        /// <summary>
        /// Used by GenerateEWayBill, EInvcancelByGivenIRN and GetEInvStatus, and filled in by
        /// GetEInvSessionDetails on each of those calls rather than at construction.
        /// </summary>
        private BelteRio.API.eInvoiceSession eInvSession = new BelteRio.API.eInvoiceSession(false, false);
        /// <summary>
        /// Passed to GetEwbSessionDetails and GenEWBAsync by all four non-IRN generators; being
        /// public, it can also be read or replaced from outside between calls.
        /// </summary>
        public TaxProEWB.API.EWBSession EwbSession = new TaxProEWB.API.EWBSession(false, false);

        /// <summary>
        /// Every write to the store goes through this helper: request, response and error metadata,
        /// e-way bill numbers, detail, ship and dispatch rows, and the cancel record.
        /// </summary>
        private GSPInsertHelper _gspH;
        /// <summary>
        /// Loads sessions and judges their status; GenerateEWB loads its session through a separate
        /// instance but still validates through this one.
        /// </summary>
        private EInvEwbAPIHelper _invHelp;
        public string response = string.Empty;
        /// <summary>
        /// Set from the latest e-invoice session load and checked straight away by ValidateStatus;
        /// GetEInvStatus sets it without checking it.
        /// </summary>
        private int _EInvStatus = 0;
        /// <summary>
        /// Set from the latest EWB session load by the non-IRN generators and checked straight
        /// away; the IRN and cancel paths leave it alone.
        /// </summary>
        private int _EwbStatus = 0;

        /// <summary>
        /// Only the two helpers are created here and no session is loaded; each public method does
        /// its own session load when called.
        /// </summary>
        public EWBGenerationHelper()
        {
            _gspH = new GSPInsertHelper();
            _invHelp = new EInvEwbAPIHelper();
        }

        /// <summary>
        /// Generates an e-way bill for an invoice that already has an IRN, reading transport, ship
        /// and dispatch values from headerData by string key, so each key must match a field the
        /// caller filled. On success the bill number, the request details and the ship and dispatch
        /// rows are saved and true is returned.
        /// </summary>
        public async Task<bool> GenerateEWayBill(string transId, string irn, FTransDynamicData headerData)
        {
            // The session is loaded before each call, and the request is only built when
            // ValidateStatus accepts the returned status; otherwise the method returns false with
            // nothing sent.
            _EInvStatus = await _invHelp.GetEInvSessionDetails(eInvSession);
            // The "EInv" label goes to ValidateStatus together with the status; the non-IRN
            // generators use the same helper with "EWB".
            if (_invHelp.ValidateStatus(_EInvStatus, "EInv"))
            {
                BelteRio.API.ReqPlGenEwbByIRN ewbIrnObj = new BelteRio.API.ReqPlGenEwbByIRN();
                // The IRN is not checked here; whatever the caller passes is sent.
                ewbIrnObj.Irn = irn;
                // Optional transport fields are only set when they have a value, leaving them null
                // in the serialized request otherwise.
                if (!string.IsNullOrEmpty(headerData.GetStringTValue("TrpId")))
                    ewbIrnObj.TransId = headerData.GetStringTValue("TrpId");
                // A mode or vehicle type with Id 0 or less counts as not chosen and is left out of
                // the request.
                if (headerData.GetCMDTValue("ModeOfTrp").Id > 0)
                    ewbIrnObj.TransMode = headerData.GetCMDTValue("ModeOfTrp").Id.ToString();
                if (!string.IsNullOrEmpty(headerData.GetStringTValue("TrpDocNo")))
                    ewbIrnObj.TransDocNo = headerData.GetStringTValue("TrpDocNo");
                // The transport document date is always sent in dd/MM/yyyy with invariant culture,
                // so the machine's regional settings never change the format.
                ewbIrnObj.TransDocDt = headerData.GetDateTimeTValue("TrpDocDate").ToString("dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                if (!string.IsNullOrEmpty(headerData.GetStringTValue("VehicleNo")))
                    ewbIrnObj.VehNo = headerData.GetStringTValue("VehicleNo");
                // Distance is always sent, unlike the optional transport strings, so a missing
                // value goes out as whatever GetIntTValue returns for that key.
                ewbIrnObj.Distance = headerData.GetIntTValue("Distance");
                // The vehicle type sends its Description, while the mode of transport above sends
                // its Id as text.
                if (headerData.GetCMDTValue("VehicleType").Id > 0)
                    ewbIrnObj.VehType = headerData.GetCMDTValue("VehicleType").Description;
                if (!string.IsNullOrEmpty(headerData.GetStringTValue("TrpName")))
                    ewbIrnObj.TransName = headerData.GetStringTValue("TrpName");


                // The ship and dispatch blocks are always created and filled, even when the header
                // fields are empty, so the request always carries both objects.
                ewbIrnObj.ExpShipDtls = new BelteRio.API.ExportShipDetails();
                ewbIrnObj.ExpShipDtls.Addr1 = headerData.GetStringTValue("ShipAddress1");
                ewbIrnObj.ExpShipDtls.Addr2 = headerData.GetStringTValue("ShipAddress2");
                ewbIrnObj.ExpShipDtls.Loc = headerData.GetStringTValue("ShipLocation");
                ewbIrnObj.ExpShipDtls.Pin = headerData.GetIntTValue("ShipPin");
                // The state code is the Id of the chosen entry as text, so an unchosen entry with
                // Id 0 is sent as "0" rather than left out.
                ewbIrnObj.ExpShipDtls.Stcd = headerData.GetCMDTValue("ShipStatecode").Id.ToString();

                // The dispatch block also sets a name; the ship names are kept apart and only
                // saved from headerData after a successful reply.
                ewbIrnObj.DispDtls = new BelteRio.API.DispatchedDetails();
                ewbIrnObj.DispDtls.Nm = headerData.GetStringTValue("DispName");
                ewbIrnObj.DispDtls.Addr1 = headerData.GetStringTValue("DispAddress1");
                ewbIrnObj.DispDtls.Addr2 = headerData.GetStringTValue("DispAddress2");
                ewbIrnObj.DispDtls.Loc = headerData.GetStringTValue("DispLocation");
                ewbIrnObj.DispDtls.Pin = headerData.GetIntTValue("DispPin");
                // Same Id-to-text rule as the ship state code, so an entry with Id 5 is sent as
                // "5".
                ewbIrnObj.DispDtls.Stcd = headerData.GetCMDTValue("DispStatecode").Id.ToString();

                // The request is stored before the call so it is kept even when the service call
                // fails.
                string requestJson = JsonConvert.SerializeObject(ewbIrnObj);
                _gspH.SaveGSPMetaData(transId, Enums.GSPDataCodes.GenEWB, Enums.GSPDataTypes.request, requestJson);

                // The request object is passed as is; the reply's IsSuccess, RespObj and
                // ErrorDetails decide which of the branches below runs.
                BelteRio.API.TxnRespWithObj<BelteRio.API.RespPlGenEwbByIRN> result = await GenEwbByIRNAsync(eInvSession, ewbIrnObj, false);
                // Both strings start empty, so when a failed reply carries no ErrorDetails, the
                // stored response and the message box both hold empty text.
                string ErrorCodes = "";
                string ErrorDesc = "";
                if (result.IsSuccess)
                {
                    // An e-way bill number is only stored when the reply carries one greater than
                    // zero; the detail, ship and dispatch rows are saved on any successful reply.
                    if (result.RespObj != null && result.RespObj.EwbNo > 0)
                    {
                        // EwbDt and EwbValidTill are passed on as the reply gives them, whereas
                        // the non-IRN generators reparse their dates with an en-IN culture before
                        // saving.
                        _gspH.SaveGSPTransEwbData(transId, result.RespObj.EwbNo.ToString(), result.RespObj.EwbDt, result.RespObj.EwbValidTill);
                    }

                    // The saved details come from the request object, so they record what was
                    // sent, not what the service echoed back.
                    _gspH.SaveGSPTransEwbDetails(transId, ewbIrnObj);
                    // Ship GSTIN and the legal and trade names are read from headerData here
                    // because they are not set on ExpShipDtls.
                    _gspH.SaveGSPTransShipDetails(transId, ewbIrnObj.ExpShipDtls, headerData.GetStringTValue("ShipGSTIN"), headerData.GetStringTValue("ShipLegalName"), headerData.GetStringTValue("ShipTradeName"));
                    _gspH.SaveGSPTransDispDetails(transId, ewbIrnObj.DispDtls);

                    return true;
                }
                // Each error becomes "code: message" on its own line; ErrorCodes collects codes
                // with a trailing comma but is not used afterwards.
                if (result.ErrorDetails != null)
                {
                    // For two errors with codes X1 and X2, ErrorDesc becomes "X1: first message"
                    // and "X2: second message", each followed by a newline.
                    foreach (BelteRio.API.RespErrDetailsPl err in result.ErrorDetails)
                    {
                        ErrorCodes = ErrorCodes + err.ErrorCode + ",";
                        ErrorDesc = ErrorDesc + err.ErrorCode + ": " + err.ErrorMessage + Environment.NewLine;
                    }
                }

                // On failure the joined error text is stored as the response and shown to the
                // user; the method then returns false.
                _gspH.SaveGSPMetaData(transId, Enums.GSPDataCodes.GenEWB, Enums.GSPDataTypes.response, ErrorDesc);

                // The response record is saved before the dialog is shown, so it is already in the
                // store whatever the user does with the message.
                new MSGHelper().MessageBox(TalleTor.LandevelEnums.MessageType.OK, ErrorDesc);
            }
            // Reached both when the session is rejected and when the service call fails, so a
            // false return alone does not tell the caller which one happened.
            return false;
        }

        /// <summary>
        /// Cancels the e-invoice for the given IRN with a fixed reason code and remark, recording
        /// the request and either the cancel data or the error outcome.
        /// </summary>
        public async Task<bool> EInvcancelByGivenIRN(string transId, string irn)
        {
            // Cancellation reloads the same eInvSession field that generation uses, so a call here
            // also refreshes it for later calls.
            _EInvStatus = await _invHelp.GetEInvSessionDetails(eInvSession);
            if (_invHelp.ValidateStatus(_EInvStatus, "EInv"))
            {
                // TLS 1.2 is forced for the whole process before calling the service, since
                // ServicePointManager settings are global.
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;

                BelteRio.API.ReqPlCancelIRN requestObj = new BelteRio.API.ReqPlCancelIRN();
                // The remark and reason code are fixed, so every cancellation is sent with the
                // same reason.
                requestObj.CnlRem = "Data Entry Mistake";
                requestObj.CnlRsn = "2";
                requestObj.Irn = irn;

                // The request is saved under the Cancel code before the call, so it is kept even
                // when the call fails.
                _gspH.SaveGSPMetaData(transId, Enums.GSPDataCodes.Cancel, Enums.GSPDataTypes.request, JsonConvert.SerializeObject(requestObj));

                // Awaited against the freshly loaded session; the reply's IsSuccess picks between
                // the update-and-save path and the error path.
                BelteRio.API.TxnRespWithObj<BelteRio.API.RespPlCancelIRN> result = await BelteRio.API.eInvoiceAPI.CancelIRNIRNAsync(eInvSession, requestObj, false);

                if (result.IsSuccess)
                {
                    // The local e-invoice status is only updated after the service reports
                    // success.
                    _gspH.UpdateEInvoiceStatus(transId);
                    // Reply and request are saved together, so the stored cancel record carries
                    // the fixed reason and remark alongside what the service returned.
                    _gspH.SaveGSPTransEInvCancelData(transId, result.RespObj, requestObj);
                    return true;
                }

                // Failures store TxnOutcome under the error data type, whereas GenerateEWayBill
                // stores its joined error list under the response type.
                _gspH.SaveGSPMetaData(transId, Enums.GSPDataCodes.Cancel, Enums.GSPDataTypes.error, result.TxnOutcome);
                new MSGHelper().MessageBox(TalleTor.LandevelEnums.MessageType.OK, result.TxnOutcome);
            }
            // False covers both a rejected session and a failed cancel; in neither case is the
            // local e-invoice status changed.
            return false;
        }
        #region Non IRN EWB

        /// <summary>
        /// Builds an e-way bill without an IRN for accounting sales, sales returns or purchase
        /// returns, writes the request to an export file, sends it and stores the result.
        /// </summary>
        public async Task<bool> GenerateEWB(CompanyData compData, PrivoLia.TransactionsModel.AccountingSalesViewModel viewModel, string transType)
        {
            // The session is loaded through a new EInvEwbAPIHelper instance, while the status is
            // validated through _invHelp; the three sibling generators use _invHelp for both
            // steps.
            _EwbStatus = await new EInvEwbAPIHelper().GetEwbSessionDetails(EwbSession);
            if (_invHelp.ValidateStatus(_EwbStatus, "EWB"))
            {
                // This is set on every call before the request is sent, so it holds even if other
                // code changed the global setting in between.
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;

                // The builder catches its own errors, so bad view-model data does not throw out of
                // this call; failure shows up only as an empty string.
                string ReqJson = GenerateReqJSONForEWB(compData, viewModel, transType);
                // An empty string means GenerateReqJSONForEWB already failed and showed its own
                // message, so nothing is written, saved or sent.
                if (!string.IsNullOrEmpty(ReqJson))
                {
                    // The base path is joined without a separator, so GetBaseDirectoryPath must
                    // return a path ending in a backslash for the folder to sit inside it.
                    string basePath = new TrailVersionHelper().GetBaseDirectoryPath();
                    // The path uses Windows separators; the folder is created on first use and
                    // reused afterwards.
                    String fileBasePath = basePath + "ExportFiles\\WithoutIRN\\";
                    var fileDirectory = new System.IO.DirectoryInfo(fileBasePath);
                    if (!fileDirectory.Exists)
                    {
                        fileDirectory.Create();
                    }

                    // The request and error files are named from the transaction id, so a retry
                    // for the same transaction overwrites the earlier files.
                    System.IO.File.WriteAllText(fileBasePath + "WithoutIRN" + viewModel._transId.ToString() + " Request.json", ReqJson);
                    // This path stores its metadata under the GenIRN code even though it generates
                    // an e-way bill.
                    _gspH.SaveGSPMetaData(viewModel._transId.ToString(), Enums.GSPDataCodes.GenIRN, Enums.GSPDataTypes.request, ReqJson);

                    // The JSON string built above is sent as is, so the file, the stored metadata
                    // and the sent request all hold the same text.
                    TaxProEWB.API.TxnRespWithObjAndInfo<TaxProEWB.API.RespGenEwbPl> TxnResp = await GenEWBAsync(EwbSession, ReqJson, false);

                    if (TxnResp.IsSuccess)
                    {
                        // Header fields and the dated record are only filled when the reply
                        // carries a bill number; the other save calls run on any successful reply.
                        if (!string.IsNullOrEmpty(TxnResp.RespObj.ewayBillNo))
                        {
                            // These header values are set in memory from the reply's raw strings,
                            // so the caller's view model shows the bill number and dates once the
                            // call returns true.
                            viewModel._headerData.EWbNo = TxnResp.RespObj.ewayBillNo;
                            viewModel._headerData.EWbDt = TxnResp.RespObj.ewayBillDate;
                            viewModel._headerData.EWbValidTill = TxnResp.RespObj.validUpto;
                            // The reply dates are reparsed with Convert.ToDateTime using a
                            // day-first culture and stored as "yyyy-MM-dd HH:mm:ss".
                            _gspH.SaveGSPTransEwbDataWithoutIRN(viewModel._transId.ToString(), TxnResp.RespObj.ewayBillNo, Convert.ToDateTime(TxnResp.RespObj.ewayBillDate, System.Globalization.CultureInfo.GetCultureInfo("en-IN")).ToString("yyyy-MM-dd HH:mm:ss"),
                                Convert.ToDateTime(TxnResp.RespObj.validUpto, System.Globalization.CultureInfo.GetCultureInfo("en-IN")).ToString("yyyy-MM-dd HH:mm:ss"));
                        }

                        // If either reply date cannot be parsed with en-IN, the exception leaves
                        // the method before this line: the header fields are already set, but none
                        // of the saves below runs.
                        _gspH.SaveGSPTransDataForWithoutIRN(viewModel._transId, viewModel._headerData.EInvDocNo);
                        // The detail, ship and dispatch saves read straight from the view model,
                        // so they record its values as they stand at the time of the call.
                        _gspH.SaveGSPTransEwbDetailsWithoutIRN(viewModel);
                        _gspH.SaveGSPTransShipDetailsWithoutIRN(viewModel);
                        _gspH.SaveGSPTransDispDetailsWithoutIRN(viewModel);

                        return true;
                    }

                    // The error file is only written on failure and nothing here removes it on a
                    // later success, so an old Error.json can sit beside a newer Request.json.
                    System.IO.File.WriteAllText(fileBasePath + "WithoutIRN" + viewModel._transId.ToString() + " Error.json", TxnResp.TxnOutcome);
                    // The error is stored under the GenIRN code, matching the request record saved
                    // above for this path.
                    _gspH.SaveGSPMetaData(viewModel._transId.ToString(), Enums.GSPDataCodes.GenIRN, Enums.GSPDataTypes.error, TxnResp.TxnOutcome);

                    // TxnOutcome goes to the file, the store and the dialog unchanged.
                    new MSGHelper().MessageBox(TalleTor.LandevelEnums.MessageType.OK, TxnResp.TxnOutcome);
                }
            }

            // False is returned for a rejected EWB session, for an empty request from the builder,
            // and for a failed service call.
            return false;
        }

        /// <summary>
        /// Builds the generation request JSON; "SalRet" takes the inward branch with the party as
        /// sender and the company as receiver, every other transType the outward branch with the
        /// company as sender.
        /// </summary>
        public string GenerateReqJSONForEWB(CompanyData compData, PrivoLia.TransactionsModel.AccountingSalesViewModel viewModel, string transType)
        {
            // Stays empty unless the whole request builds and serializes; an empty result is the
            // only failure signal the caller reads.
            string jsonBody = string.Empty;
            TaxProEWB.API.ReqGenEwbPl ewbJson = new TaxProEWB.API.ReqGenEwbPl();
            // Any conversion failure while building the request is shown to the user and leaves
            // jsonBody empty, which the caller treats as "nothing to send" and returns false
            // without calling the service.
            try
            {
                // The comparison is exact and case-sensitive, so "salret" or a null transType
                // takes the outward branch.
                if (transType == "SalRet")
                {
                    // The inward branch fixes the supply type, sub-supply type and document type
                    // whatever is on the header, and sends an empty sub-supply description.
                    ewbJson.supplyType = "I";
                    ewbJson.subSupplyType = "7";
                    ewbJson.subSupplyDesc = "";
                    ewbJson.docType = "CHL";
                    ewbJson.docNo = viewModel._headerData.EInvDocNo;
                    // The document date is passed as it is stored on the header, not reformatted
                    // like the transport document date further down.
                    ewbJson.docDate = viewModel._headerData.EInvDocDate; ;

                    // In this branch the party is the sender, so its GSTIN, name and address fill
                    // the from fields.
                    ewbJson.fromGstin = viewModel._headerData.PartyGST;
                    // A party without a GSTIN is sent as "URP" rather than an empty value.
                    if (string.IsNullOrEmpty(ewbJson.fromGstin)) ewbJson.fromGstin = "URP";
                    // Party must not be null, or this line throws and the catch below returns an
                    // empty request.
                    ewbJson.fromTrdName = viewModel._headerData.Party.Name;
                    ewbJson.fromAddr1 = viewModel._headerData.PartyAddress1;
                    ewbJson.fromAddr2 = viewModel._headerData.PartyAddress2;
                    ewbJson.fromPlace = viewModel._headerData.PartyCity;
                    // Convert.ToInt32 on a null PIN gives 0, but an empty or non-numeric PIN
                    // throws; unlike the company PIN, the party PIN is not checked for empty
                    // first.
                    ewbJson.fromPincode = Convert.ToInt32(viewModel._headerData.PartyPIN);
                    // The state code is the first two characters of PartyState, so PartyState must
                    // be at least two characters and start with digits; "27-Maharashtra" gives 27,
                    // while a shorter or non-numeric value throws and the catch below returns an
                    // empty string.
                    ewbJson.fromStateCode = Convert.ToInt32(viewModel._headerData.PartyState.Substring(0, 2));
                    // The actual from-state repeats the same two-character prefix, so both state
                    // fields always agree.
                    ewbJson.actFromStateCode = Convert.ToInt32(viewModel._headerData.PartyState.Substring(0, 2));

                    // The company is the receiver here, the reverse of the outward branch.
                    ewbJson.toGstin = compData.GST;
                    ewbJson.toTrdName = compData.CompanyName;
                    ewbJson.toAddr1 = compData.Address1;
                    ewbJson.toAddr2 = compData.Address2;
                    ewbJson.toPlace = compData.City;
                    // The company PIN is only converted when present, so an empty PIN leaves
                    // toPincode at its default instead of throwing.
                    if (!string.IsNullOrEmpty(compData.PIN)) ewbJson.toPincode = Convert.ToInt32(compData.PIN);
                    // The company state code is converted with Convert.ToInt32, so a value that is
                    // not numeric text throws into the catch below, as does a failed PIN
                    // conversion.
                    ewbJson.toStateCode = Convert.ToInt32(compData.StateCode);
                    ewbJson.actToStateCode = Convert.ToInt32(compData.StateCode);

                    // The transaction type is fixed at 4 in both branches and in every other
                    // builder in this class.
                    ewbJson.transactionType = 4;

                    // Dispatch-from always names the company's GSTIN, even in this branch where
                    // the party is the sender.
                    ewbJson.dispatchFromGSTIN = compData.GST;
                    // The dispatch and ship trade names are copied as they are; an empty name is
                    // not replaced the way an empty GSTIN is.
                    ewbJson.dispatchFromTradeName = viewModel._headerData.EWbDispName;


                    ewbJson.shipToGSTIN = viewModel._headerData.EWbShipGSTIN;
                    // An empty ship-to GSTIN is also sent as "URP".
                    if (string.IsNullOrEmpty(ewbJson.shipToGSTIN)) ewbJson.shipToGSTIN = "URP";
                    ewbJson.shipToTradeName = viewModel._headerData.EWbShipTradeName;

                    // The header totals are fixed here: otherValue is -100, the tax totals and
                    // totInvValue are 0, and the bill value is sent in cessNonAdvolValue.
                    ewbJson.otherValue = -100;
                    ewbJson.totalValue = 0;
                    ewbJson.cgstValue = 0;
                    ewbJson.sgstValue = 0;
                    ewbJson.igstValue = 0;
                    ewbJson.cessValue = 0;
                    ewbJson.cessNonAdvolValue = Convert.ToDouble(viewModel._footerData.BillValue);

                    // Transporter id, name and document number are only set when non-empty,
                    // matching the optional fields of the IRN-based request.
                    if (!string.IsNullOrEmpty(viewModel._headerData.EWbTrpId)) ewbJson.transporterId = viewModel._headerData.EWbTrpId;
                    if (!string.IsNullOrEmpty(viewModel._headerData.EWbTrpName)) ewbJson.transporterName = viewModel._headerData.EWbTrpName;
                    if (!string.IsNullOrEmpty(viewModel._headerData.EWbTrpDocNo)) ewbJson.transDocNo = viewModel._headerData.EWbTrpDocNo;
                    ewbJson.totInvValue = 0;
                    // A mode Id of 0 or less leaves transMode unset; an Id of 1 is sent as "1".
                    if (viewModel._headerData.EWbModeOfTrp.Id > 0) ewbJson.transMode = viewModel._headerData.EWbModeOfTrp.Id.ToString();
                    // Distance is always sent as text, so a distance of 0 goes out as "0" rather
                    // than being left out.
                    ewbJson.transDistance = viewModel._headerData.EWbDistance.ToString();
                    // A DateTime left at its default formats as "01/01/0001", so a missing
                    // transport document date is still sent rather than left out.
                    ewbJson.transDocDate = viewModel._headerData.EWbTrpDocDate.ToString("dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    if (!string.IsNullOrEmpty(viewModel._headerData.EWbVehicleNo)) ewbJson.vehicleNo = viewModel._headerData.EWbVehicleNo;
                    if (viewModel._headerData.EWbVehicleType.Id > 0) ewbJson.vehicleType = viewModel._headerData.EWbVehicleType.Description;
                }
                else
                {
                    // Every transType except "SalRet" lands here, including null and any value
                    // this method does not name.
                    ewbJson.supplyType = "O";
                    // The sub-supply type starts at "1" and is set again below, so only "PurRet"
                    // changes it.
                    ewbJson.subSupplyType = "1";
                    ewbJson.subSupplyDesc = "";

                    // "PurRet" sends sub-supply type 8 with the description "PURCHASE RETURN"; any
                    // other type sends 1.
                    if (transType == "PurRet")
                    {
                        ewbJson.docType = "OTH";
                        ewbJson.subSupplyType = "8";
                        ewbJson.subSupplyDesc = "PURCHASE RETURN";
                    }
                    else
                        ewbJson.subSupplyType = "1";

                    // This overwrites the "OTH" set for purchase returns just above, so the
                    // document type sent is always the one on the header, whatever transType is.
                    ewbJson.docType = viewModel._headerData.EInvDocType;
                    // Document number and date come from the header in both branches, with the
                    // date passed unformatted.
                    ewbJson.docNo = viewModel._headerData.EInvDocNo;
                    ewbJson.docDate = viewModel._headerData.EInvDocDate; ;

                    // The company is the sender here, so its PIN and state code fill the from
                    // fields under the same conversion rules as in the inward branch.
                    ewbJson.fromGstin = compData.GST;
                    ewbJson.fromTrdName = compData.CompanyName;
                    ewbJson.fromAddr1 = compData.Address1;
                    ewbJson.fromAddr2 = compData.Address2;
                    ewbJson.fromPlace = compData.City;
                    if (!string.IsNullOrEmpty(compData.PIN)) ewbJson.fromPincode = Convert.ToInt32(compData.PIN);
                    ewbJson.fromStateCode = Convert.ToInt32(compData.StateCode);
                    ewbJson.actFromStateCode = Convert.ToInt32(compData.StateCode);

                    // The party is the receiver, and an empty GSTIN is sent as "URP", as on the
                    // inward side.
                    ewbJson.toGstin = viewModel._headerData.PartyGST;
                    if (string.IsNullOrEmpty(ewbJson.toGstin)) ewbJson.toGstin = "URP";
                    ewbJson.toTrdName = viewModel._headerData.Party.Name;
                    ewbJson.toAddr1 = viewModel._headerData.PartyAddress1;
                    ewbJson.toAddr2 = viewModel._headerData.PartyAddress2;
                    ewbJson.toPlace = viewModel._headerData.PartyCity;
                    ewbJson.toPincode = Convert.ToInt32(viewModel._headerData.PartyPIN);
                    // The state code is the first two characters of PartyState, so PartyState must
                    // be at least two characters and start with digits; a shorter or non-numeric
                    // value throws and the catch below returns an empty string.
                    ewbJson.toStateCode = Convert.ToInt32(viewModel._headerData.PartyState.Substring(0, 2));
                    ewbJson.actToStateCode = Convert.ToInt32(viewModel._headerData.PartyState.Substring(0, 2));

                    ewbJson.transactionType = 4;

                    ewbJson.dispatchFromGSTIN = compData.GST;
                    ewbJson.dispatchFromTradeName = viewModel._headerData.EWbDispName;


                    ewbJson.shipToGSTIN = viewModel._headerData.EWbShipGSTIN;
                    if (string.IsNullOrEmpty(ewbJson.shipToGSTIN)) ewbJson.shipToGSTIN = "URP";
                    ewbJson.shipToTradeName = viewModel._headerData.EWbShipTradeName;

                    ewbJson.otherValue = -100;
                    ewbJson.totalValue = 0;
                    ewbJson.cgstValue = 0;
                    ewbJson.sgstValue = 0;
                    ewbJson.igstValue = 0;
                    // The outward branch takes cess from the footer, so a non-numeric Cess value
                    // also empties the request.
                    ewbJson.cessValue = Convert.ToDouble(viewModel._footerData.Cess);
                    ewbJson.cessNonAdvolValue = Convert.ToDouble(viewModel._footerData.BillValue);

                    if (!string.IsNullOrEmpty(viewModel._headerData.EWbTrpId)) ewbJson.transporterId = viewModel._headerData.EWbTrpId;
                    if (!string.IsNullOrEmpty(viewModel._headerData.EWbTrpName)) ewbJson.transporterName = viewModel._headerData.EWbTrpName;
                    if (!string.IsNullOrEmpty(viewModel._headerData.EWbTrpDocNo)) ewbJson.transDocNo = viewModel._headerData.EWbTrpDocNo;
                    ewbJson.totInvValue = 0;
                    if (viewModel._headerData.EWbModeOfTrp.Id > 0) ewbJson.transMode = viewModel._headerData.EWbModeOfTrp.Id.ToString();
                    ewbJson.transDistance = viewModel._headerData.EWbDistance.ToString();
                    ewbJson.transDocDate = viewModel._headerData.EWbTrpDocDate.ToString("dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    if (!string.IsNullOrEmpty(viewModel._headerData.EWbVehicleNo)) ewbJson.vehicleNo = viewModel._headerData.EWbVehicleNo;
                    if (viewModel._headerData.EWbVehicleType.Id > 0) ewbJson.vehicleType = viewModel._headerData.EWbVehicleType.Description;
                }

                // Item building runs inside the same try, so a bad HSN, quantity or rate on any
                // body row also empties the whole request.
                ewbJson.itemList = new List<TaxProEWB.API.ReqGenEwbPl.ItemListInReqEWBpl>();
                ewbJson.itemList.AddRange(GenerateReqJSONForIRNBody(viewModel));
                // Serialization uses Json.NET defaults, so fields this method never assigns keep
                // the request type's default values in the JSON.
                jsonBody = JsonConvert.SerializeObject(ewbJson);
            }
            catch (Exception exc)
            {
                // The exception message is shown through System.Windows.MessageBox directly, not
                // through MSGHelper as service errors are.
                System.Windows.MessageBox.Show(exc.Message.ToString());
            }

            // Returns the JSON text on success and an empty string after any exception, never a
            // partial request.
            return jsonBody;
        }

        /// <summary>
        /// Turns the body rows into request items; the product name is used for both name and
        /// description.
        /// </summary>
        private List<TaxProEWB.API.ReqGenEwbPl.ItemListInReqEWBpl> GenerateReqJSONForIRNBody(PrivoLia.TransactionsModel.AccountingSalesViewModel viewModel)
        {
            // A new list on every call; the request's own itemList is filled from it by AddRange.
            List<TaxProEWB.API.ReqGenEwbPl.ItemListInReqEWBpl> itmList = new List<TaxProEWB.API.ReqGenEwbPl.ItemListInReqEWBpl>();

            // Counts rows from 1, so on the last row it equals the body source count.
            int localIndex = 0;
            foreach (PrivoLia.TransactionsModel.AccountingSalesBodyData item in viewModel._bodyDataSource)
            {
                localIndex = localIndex + 1;
                // The loop skips the last row of the body source, so with N rows only the first
                // N-1 become items; with a single row the item list is empty.
                if (viewModel._bodyDataSource.Count == localIndex) continue;

                TaxProEWB.API.ReqGenEwbPl.ItemListInReqEWBpl itm = new TaxProEWB.API.ReqGenEwbPl.ItemListInReqEWBpl();
                // Product must not be null, or the exception empties the request in the caller.
                itm.productName = item.Product.Name;
                itm.productDesc = item.Product.Name;
                // The HSN must be numeric and fit an int, or the conversion throws and the whole
                // request is dropped by the caller's catch.
                itm.hsnCode = Convert.ToInt32(item.HSN);
                itm.quantity = Convert.ToDouble(item.Qty);
                // The unit code is preferred, falling back to the unit name when the code is
                // empty.
                if (!string.IsNullOrEmpty(item.Unit.Code)) itm.qtyUnit = item.Unit.Code; else itm.qtyUnit = item.Unit.Name;
                // STRate is sent as the CGST rate, VATRate as SGST and CSTRate as IGST.
                itm.cgstRate = Convert.ToDouble(item.STRate);
                itm.sgstRate = Convert.ToDouble(item.VATRate);
                itm.igstRate = Convert.ToDouble(item.CSTRate);
                // CessRate is sent for each item, while cessNonAdvol is always 0.
                itm.cessRate = Convert.ToDouble(item.CessRate);
                itm.cessNonAdvol = 0;
                // The row's Net value is sent as the taxable amount, with no tax added.
                itm.taxableAmount = Convert.ToDouble(item.Net);
                itmList.Add(itm);
            }

            // Empty when the body source has zero or one row; the caller still builds and sends
            // the request with an empty item list.
            return itmList;
        }

        #region
        /// <summary>
        /// Same flow as GenerateEWB, for sales-invoice view models, using the ForSR save calls.
        /// </summary>
        public async Task<bool> GenerateEWBForSR(CompanyData compData, PrivoLia.TransactionsModel.SalesInvoicesViewModel viewModel, string transType)
        {
            // Unlike GenerateEWB, the session is both loaded and validated through _invHelp.
            _EwbStatus = await _invHelp.GetEwbSessionDetails(EwbSession);
            if (_invHelp.ValidateStatus(_EwbStatus, "EWB"))
            {
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;

                // The SR builder ignores transType, so every call here sends an inward request.
                string ReqJson = GenerateReqJSONForEWBForSR(compData, viewModel, transType);
                if (!string.IsNullOrEmpty(ReqJson))
                {
                    string basePath = new TrailVersionHelper().GetBaseDirectoryPath();
                    String fileBasePath = basePath + "ExportFiles\\WithoutIRN\\";
                    var fileDirectory = new System.IO.DirectoryInfo(fileBasePath);
                    if (!fileDirectory.Exists)
                    {
                        fileDirectory.Create();
                    }

                    // Every non-IRN generator uses this same file name pattern, so the files are
                    // told apart only by transaction id.
                    System.IO.File.WriteAllText(fileBasePath + "WithoutIRN" + viewModel._transId.ToString() + " Request.json", ReqJson);
                    // Request metadata is stored under GenIRN here too, as in GenerateEWB.
                    _gspH.SaveGSPMetaData(viewModel._transId.ToString(), Enums.GSPDataCodes.GenIRN, Enums.GSPDataTypes.request, ReqJson);

                    TaxProEWB.API.TxnRespWithObjAndInfo<TaxProEWB.API.RespGenEwbPl> TxnResp = await GenEWBAsync(EwbSession, ReqJson, false);

                    if (TxnResp.IsSuccess)
                    {
                        if (!string.IsNullOrEmpty(TxnResp.RespObj.ewayBillNo))
                        {
                            // As in GenerateEWB, the sales-invoice header takes the reply's bill
                            // number and raw date strings before the dates are reparsed for
                            // saving.
                            viewModel._headerData.EWbNo = TxnResp.RespObj.ewayBillNo;
                            viewModel._headerData.EWbDt = TxnResp.RespObj.ewayBillDate;
                            viewModel._headerData.EWbValidTill = TxnResp.RespObj.validUpto;
                            _gspH.SaveGSPTransEwbDataWithoutIRN(viewModel._transId.ToString(), TxnResp.RespObj.ewayBillNo, Convert.ToDateTime(TxnResp.RespObj.ewayBillDate, System.Globalization.CultureInfo.GetCultureInfo("en-IN")).ToString("yyyy-MM-dd HH:mm:ss"),
                                Convert.ToDateTime(TxnResp.RespObj.validUpto, System.Globalization.CultureInfo.GetCultureInfo("en-IN")).ToString("yyyy-MM-dd HH:mm:ss"));
                        }

                        // A reply date that en-IN cannot parse throws before this line, so none of
                        // these saves runs in that case.
                        _gspH.SaveGSPTransDataForWithoutIRN(viewModel._transId, viewModel._headerData.EInvDocNo);
                        // The ForSR save calls take the sales-invoice view model and mirror the
                        // three detail saves in GenerateEWB.
                        _gspH.SaveGSPTransEwbDetailsWithoutIRNForSR(viewModel);
                        _gspH.SaveGSPTransShipDetailsWithoutIRNForSR(viewModel);
                        _gspH.SaveGSPTransDispDetailsWithoutIRNForSR(viewModel);

                        return true;
                    }

                    // Written only on failure; an earlier error file for the same transaction id
                    // is overwritten.
                    System.IO.File.WriteAllText(fileBasePath + "WithoutIRN" + viewModel._transId.ToString() + " Error.json", TxnResp.TxnOutcome);
                    _gspH.SaveGSPMetaData(viewModel._transId.ToString(), Enums.GSPDataCodes.GenIRN, Enums.GSPDataTypes.error, TxnResp.TxnOutcome);

                    new MSGHelper().MessageBox(TalleTor.LandevelEnums.MessageType.OK, TxnResp.TxnOutcome);
                }
            }

            // False for a rejected session, an empty request or a failed call, as in the other
            // generators.
            return false;
        }

        /// <summary>
        /// Always builds an inward request with document type "CHL" and sub-supply type 7, with the
        /// party as sender and the company as receiver; transType is not read.
        /// </summary>
        public string GenerateReqJSONForEWBForSR(CompanyData compData, PrivoLia.TransactionsModel.SalesInvoicesViewModel viewModel, string transType)
        {
            // An empty result means failure to the caller, as in GenerateReqJSONForEWB.
            string jsonBody = string.Empty;
            TaxProEWB.API.ReqGenEwbPl ewbJson = new TaxProEWB.API.ReqGenEwbPl();
            try
            {
                // These fixed codes match the sales-return branch of GenerateReqJSONForEWB.
                ewbJson.supplyType = "I";
                ewbJson.subSupplyType = "7";
                ewbJson.subSupplyDesc = "";
                ewbJson.docType = "CHL";
                ewbJson.docNo = viewModel._headerData.EInvDocNo;
                ewbJson.docDate = viewModel._headerData.EInvDocDate; ;

                // The party is the sender, so its GSTIN, falling back to "URP", and its address
                // fill the from fields.
                ewbJson.fromGstin = viewModel._headerData.PartyGST;
                if (string.IsNullOrEmpty(ewbJson.fromGstin)) ewbJson.fromGstin = "URP";
                ewbJson.fromTrdName = viewModel._headerData.Party.Name;
                ewbJson.fromAddr1 = viewModel._headerData.PartyAddress1;
                ewbJson.fromAddr2 = viewModel._headerData.PartyAddress2;
                ewbJson.fromPlace = viewModel._headerData.PartyCity;
                // Party PIN and state follow the same conversion rules as the sales-return branch:
                // an empty PIN or a state shorter than two characters throws into the catch below.
                ewbJson.fromPincode = Convert.ToInt32(viewModel._headerData.PartyPIN);
                ewbJson.fromStateCode = Convert.ToInt32(viewModel._headerData.PartyState.Substring(0, 2));
                ewbJson.actFromStateCode = Convert.ToInt32(viewModel._headerData.PartyState.Substring(0, 2));

                // The company is the receiver; its PIN is only converted when present.
                ewbJson.toGstin = compData.GST;
                ewbJson.toTrdName = compData.CompanyName;
                ewbJson.toAddr1 = compData.Address1;
                ewbJson.toAddr2 = compData.Address2;
                ewbJson.toPlace = compData.City;
                if (!string.IsNullOrEmpty(compData.PIN)) ewbJson.toPincode = Convert.ToInt32(compData.PIN);
                ewbJson.toStateCode = Convert.ToInt32(compData.StateCode);
                ewbJson.actToStateCode = Convert.ToInt32(compData.StateCode);

                ewbJson.transactionType = 4;

                ewbJson.dispatchFromGSTIN = compData.GST;
                ewbJson.dispatchFromTradeName = viewModel._headerData.EWbDispName;


                ewbJson.shipToGSTIN = viewModel._headerData.EWbShipGSTIN;
                if (string.IsNullOrEmpty(ewbJson.shipToGSTIN)) ewbJson.shipToGSTIN = "URP";
                ewbJson.shipToTradeName = viewModel._headerData.EWbShipTradeName;

                // The header totals are fixed as in the other builders: otherValue is -100, the
                // tax totals and totInvValue are 0, and the bill value goes in cessNonAdvolValue.
                ewbJson.otherValue = -100;
                ewbJson.totalValue = 0;
                ewbJson.cgstValue = 0;
                ewbJson.sgstValue = 0;
                ewbJson.igstValue = 0;
                // Here cess is taken from the footer, unlike the sales-return branch of
                // GenerateReqJSONForEWB, which sends 0.
                ewbJson.cessValue = Convert.ToDouble(viewModel._footerData.Cess);
                ewbJson.cessNonAdvolValue = Convert.ToDouble(viewModel._footerData.BillValue);

                // Transport fields follow the same rules as the other builders: strings are set
                // only when non-empty, and mode and vehicle type only with an Id above 0.
                if (!string.IsNullOrEmpty(viewModel._headerData.EWbTrpId)) ewbJson.transporterId = viewModel._headerData.EWbTrpId;
                if (!string.IsNullOrEmpty(viewModel._headerData.EWbTrpName)) ewbJson.transporterName = viewModel._headerData.EWbTrpName;
                if (!string.IsNullOrEmpty(viewModel._headerData.EWbTrpDocNo)) ewbJson.transDocNo = viewModel._headerData.EWbTrpDocNo;
                ewbJson.totInvValue = 0;
                if (viewModel._headerData.EWbModeOfTrp.Id > 0) ewbJson.transMode = viewModel._headerData.EWbModeOfTrp.Id.ToString();
                ewbJson.transDistance = viewModel._headerData.EWbDistance.ToString();
                // The transport document date uses dd/MM/yyyy with invariant culture, while
                // docDate above is sent as stored.
                ewbJson.transDocDate = viewModel._headerData.EWbTrpDocDate.ToString("dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                if (!string.IsNullOrEmpty(viewModel._headerData.EWbVehicleNo)) ewbJson.vehicleNo = viewModel._headerData.EWbVehicleNo;
                if (viewModel._headerData.EWbVehicleType.Id > 0) ewbJson.vehicleType = viewModel._headerData.EWbVehicleType.Description;

                ewbJson.itemList = new List<TaxProEWB.API.ReqGenEwbPl.ItemListInReqEWBpl>();
                // Items come from the SR item builder inside the same try, so a bad body row
                // empties the request.
                ewbJson.itemList.AddRange(GenerateReqJSONForIRNBodyForSR(viewModel));
                jsonBody = JsonConvert.SerializeObject(ewbJson);
            }
            catch (Exception exc)
            {
                System.Windows.MessageBox.Show(exc.Message.ToString());
            }

            return jsonBody;
        }

        /// <summary>
        /// Maps sales-invoice body rows to request items with the same field rules as
        /// GenerateReqJSONForIRNBody: the product name for both name and description, the unit code
        /// before the unit name, and STRate, VATRate and CSTRate as the three tax rates.
        /// </summary>
        private List<TaxProEWB.API.ReqGenEwbPl.ItemListInReqEWBpl> GenerateReqJSONForIRNBodyForSR(PrivoLia.TransactionsModel.SalesInvoicesViewModel viewModel)
        {
            List<TaxProEWB.API.ReqGenEwbPl.ItemListInReqEWBpl> itmList = new List<TaxProEWB.API.ReqGenEwbPl.ItemListInReqEWBpl>();

            int localIndex = 0;
            foreach (PrivoLia.TransactionsModel.SalesInvoicesBodyData item in viewModel._bodyDataSource)
            {
                localIndex = localIndex + 1;
                // The final row of the body source is never sent; three rows produce two items,
                // and one row produces none.
                if (viewModel._bodyDataSource.Count == localIndex) continue;

                TaxProEWB.API.ReqGenEwbPl.ItemListInReqEWBpl itm = new TaxProEWB.API.ReqGenEwbPl.ItemListInReqEWBpl();
                itm.productName = item.Product.Name;
                itm.productDesc = item.Product.Name;
                // A non-numeric HSN throws here, and the SR builder returns an empty request.
                itm.hsnCode = Convert.ToInt32(item.HSN);
                itm.quantity = Convert.ToDouble(item.Qty);
                // An empty unit code falls back to the unit name; Unit must not be null.
                if (!string.IsNullOrEmpty(item.Unit.Code)) itm.qtyUnit = item.Unit.Code; else itm.qtyUnit = item.Unit.Name;
                itm.cgstRate = Convert.ToDouble(item.STRate);
                itm.sgstRate = Convert.ToDouble(item.VATRate);
                itm.igstRate = Convert.ToDouble(item.CSTRate);
                itm.cessRate = Convert.ToDouble(item.CessRate);
                itm.cessNonAdvol = 0;
                itm.taxableAmount = Convert.ToDouble(item.Net);
                itmList.Add(itm);
            }

            // Empty for a body source of zero or one row.
            return itmList;
        }
        #endregion

        #region
        /// <summary>
        /// Same flow as GenerateEWB, for purchase-voucher view models, using the ForPR save calls.
        /// </summary>
        public async Task<bool> GenerateEWBForPR(CompanyData compData, PrivoLia.TransactionsModel.PurchaseVouchersViewModel viewModel, string transType)
        {
            // Loads and validates the EWB session through _invHelp before anything is built.
            _EwbStatus = await _invHelp.GetEwbSessionDetails(EwbSession);
            if (_invHelp.ValidateStatus(_EwbStatus, "EWB"))
            {
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;

                // transType reaches the PR builder, where only "PurRet" changes the sub-supply
                // fields.
                string ReqJson = GenerateReqJSONForEWBForPR(compData, viewModel, transType);
                if (!string.IsNullOrEmpty(ReqJson))
                {
                    string basePath = new TrailVersionHelper().GetBaseDirectoryPath();
                    String fileBasePath = basePath + "ExportFiles\\WithoutIRN\\";
                    var fileDirectory = new System.IO.DirectoryInfo(fileBasePath);
                    if (!fileDirectory.Exists)
                    {
                        fileDirectory.Create();
                    }

                    // Shares the WithoutIRN folder and name pattern with the other generators.
                    System.IO.File.WriteAllText(fileBasePath + "WithoutIRN" + viewModel._transId.ToString() + " Request.json", ReqJson);
                    _gspH.SaveGSPMetaData(viewModel._transId.ToString(), Enums.GSPDataCodes.GenIRN, Enums.GSPDataTypes.request, ReqJson);

                    TaxProEWB.API.TxnRespWithObjAndInfo<TaxProEWB.API.RespGenEwbPl> TxnResp = await GenEWBAsync(EwbSession, ReqJson, false);

                    if (TxnResp.IsSuccess)
                    {
                        if (!string.IsNullOrEmpty(TxnResp.RespObj.ewayBillNo))
                        {
                            // The purchase-voucher header takes the bill number and the raw reply
                            // dates.
                            viewModel._headerData.EWbNo = TxnResp.RespObj.ewayBillNo;
                            viewModel._headerData.EWbDt = TxnResp.RespObj.ewayBillDate;
                            viewModel._headerData.EWbValidTill = TxnResp.RespObj.validUpto;
                            _gspH.SaveGSPTransEwbDataWithoutIRN(viewModel._transId.ToString(), TxnResp.RespObj.ewayBillNo, Convert.ToDateTime(TxnResp.RespObj.ewayBillDate, System.Globalization.CultureInfo.GetCultureInfo("en-IN")).ToString("yyyy-MM-dd HH:mm:ss"),
                                Convert.ToDateTime(TxnResp.RespObj.validUpto, System.Globalization.CultureInfo.GetCultureInfo("en-IN")).ToString("yyyy-MM-dd HH:mm:ss"));
                        }

                        // The document number is saved with the transaction id on every successful
                        // reply, before the ForPR detail saves.
                        _gspH.SaveGSPTransDataForWithoutIRN(viewModel._transId, viewModel._headerData.EInvDocNo);
                        _gspH.SaveGSPTransEwbDetailsWithoutIRNForPR(viewModel);
                        _gspH.SaveGSPTransShipDetailsWithoutIRNForPR(viewModel);
                        _gspH.SaveGSPTransDispDetailsWithoutIRNForPR(viewModel);

                        return true;
                    }

                    // The error file and the error record are both written before the dialog is
                    // shown.
                    System.IO.File.WriteAllText(fileBasePath + "WithoutIRN" + viewModel._transId.ToString() + " Error.json", TxnResp.TxnOutcome);
                    _gspH.SaveGSPMetaData(viewModel._transId.ToString(), Enums.GSPDataCodes.GenIRN, Enums.GSPDataTypes.error, TxnResp.TxnOutcome);

                    new MSGHelper().MessageBox(TalleTor.LandevelEnums.MessageType.OK, TxnResp.TxnOutcome);
                }
            }

            return false;
        }

        /// <summary>
        /// Outward request with the company as sender; "PurRet" changes only the sub-supply type
        /// and description.
        /// </summary>
        public string GenerateReqJSONForEWBForPR(CompanyData compData, PrivoLia.TransactionsModel.PurchaseVouchersViewModel viewModel, string transType)
        {
            // An empty result marks failure to GenerateEWBForPR.
            string jsonBody = string.Empty;
            TaxProEWB.API.ReqGenEwbPl ewbJson = new TaxProEWB.API.ReqGenEwbPl();
            try
            {
                // Outward, with the company as sender; this is the same header shape as the
                // outward branch of GenerateReqJSONForEWB.
                ewbJson.supplyType = "O";
                ewbJson.subSupplyType = "1";
                ewbJson.subSupplyDesc = "";

                // Exact, case-sensitive match on "PurRet"; any other value, including null, keeps
                // sub-supply type "1".
                if (transType == "PurRet")
                {
                    ewbJson.docType = "OTH";
                    ewbJson.subSupplyType = "8";
                    ewbJson.subSupplyDesc = "PURCHASE RETURN";
                }
                else
                    ewbJson.subSupplyType = "1";

                // This overwrites the "OTH" set for purchase returns just above, so the document
                // type sent is always the one on the header, whatever transType is.
                ewbJson.docType = viewModel._headerData.EInvDocType;
                ewbJson.docNo = viewModel._headerData.EInvDocNo;
                ewbJson.docDate = viewModel._headerData.EInvDocDate; ;

                // The company PIN is converted only when present; its state code is always
                // converted, so non-numeric state text throws.
                ewbJson.fromGstin = compData.GST;
                ewbJson.fromTrdName = compData.CompanyName;
                ewbJson.fromAddr1 = compData.Address1;
                ewbJson.fromAddr2 = compData.Address2;
                ewbJson.fromPlace = compData.City;
                if (!string.IsNullOrEmpty(compData.PIN)) ewbJson.fromPincode = Convert.ToInt32(compData.PIN);
                ewbJson.fromStateCode = Convert.ToInt32(compData.StateCode);
                ewbJson.actFromStateCode = Convert.ToInt32(compData.StateCode);

                // The party is the receiver, and an empty GSTIN is sent as "URP".
                ewbJson.toGstin = viewModel._headerData.PartyGST;
                if (string.IsNullOrEmpty(ewbJson.toGstin)) ewbJson.toGstin = "URP";
                ewbJson.toTrdName = viewModel._headerData.Party.Name;
                ewbJson.toAddr1 = viewModel._headerData.PartyAddress1;
                ewbJson.toAddr2 = viewModel._headerData.PartyAddress2;
                ewbJson.toPlace = viewModel._headerData.PartyCity;
                // An empty party PIN or a PartyState shorter than two characters throws here, and
                // the catch below returns an empty string.
                ewbJson.toPincode = Convert.ToInt32(viewModel._headerData.PartyPIN);
                ewbJson.toStateCode = Convert.ToInt32(viewModel._headerData.PartyState.Substring(0, 2));
                ewbJson.actToStateCode = Convert.ToInt32(viewModel._headerData.PartyState.Substring(0, 2));

                ewbJson.transactionType = 4;

                ewbJson.dispatchFromGSTIN = compData.GST;
                ewbJson.dispatchFromTradeName = viewModel._headerData.EWbDispName;


                ewbJson.shipToGSTIN = viewModel._headerData.EWbShipGSTIN;
                if (string.IsNullOrEmpty(ewbJson.shipToGSTIN)) ewbJson.shipToGSTIN = "URP";
                ewbJson.shipToTradeName = viewModel._headerData.EWbShipTradeName;

                // Same fixed header totals as the other builders, with cess and bill value taken
                // from the footer.
                ewbJson.otherValue = -100;
                ewbJson.totalValue = 0;
                ewbJson.cgstValue = 0;
                ewbJson.sgstValue = 0;
                ewbJson.igstValue = 0;
                ewbJson.cessValue = Convert.ToDouble(viewModel._footerData.Cess);
                ewbJson.cessNonAdvolValue = Convert.ToDouble(viewModel._footerData.BillValue);

                if (!string.IsNullOrEmpty(viewModel._headerData.EWbTrpId)) ewbJson.transporterId = viewModel._headerData.EWbTrpId;
                if (!string.IsNullOrEmpty(viewModel._headerData.EWbTrpName)) ewbJson.transporterName = viewModel._headerData.EWbTrpName;
                if (!string.IsNullOrEmpty(viewModel._headerData.EWbTrpDocNo)) ewbJson.transDocNo = viewModel._headerData.EWbTrpDocNo;
                ewbJson.totInvValue = 0;
                // Mode and vehicle type are only sent when their Id is above 0.
                if (viewModel._headerData.EWbModeOfTrp.Id > 0) ewbJson.transMode = viewModel._headerData.EWbModeOfTrp.Id.ToString();
                ewbJson.transDistance = viewModel._headerData.EWbDistance.ToString();
                ewbJson.transDocDate = viewModel._headerData.EWbTrpDocDate.ToString("dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                if (!string.IsNullOrEmpty(viewModel._headerData.EWbVehicleNo)) ewbJson.vehicleNo = viewModel._headerData.EWbVehicleNo;
                if (viewModel._headerData.EWbVehicleType.Id > 0) ewbJson.vehicleType = viewModel._headerData.EWbVehicleType.Description;

                ewbJson.itemList = new List<TaxProEWB.API.ReqGenEwbPl.ItemListInReqEWBpl>();
                // Built from purchase-voucher rows by the PR item builder, inside the same try.
                ewbJson.itemList.AddRange(GenerateReqJSONForIRNBodyForPR(viewModel));
                jsonBody = JsonConvert.SerializeObject(ewbJson);
            }
            catch (Exception exc)
            {
                // Conversion errors are shown here and not rethrown, so GenerateEWBForPR only sees
                // an empty string.
                System.Windows.MessageBox.Show(exc.Message.ToString());
            }

            return jsonBody;
        }

        /// <summary>
        /// Same mapping as the other item builders, over purchase-voucher body rows.
        /// </summary>
        private List<TaxProEWB.API.ReqGenEwbPl.ItemListInReqEWBpl> GenerateReqJSONForIRNBodyForPR(PrivoLia.TransactionsModel.PurchaseVouchersViewModel viewModel)
        {
            List<TaxProEWB.API.ReqGenEwbPl.ItemListInReqEWBpl> itmList = new List<TaxProEWB.API.ReqGenEwbPl.ItemListInReqEWBpl>();

            int localIndex = 0;
            foreach (PrivoLia.TransactionsModel.PurchaseVouchersBodyData item in viewModel._bodyDataSource)
            {
                localIndex = localIndex + 1;
                // The final row of the body source is never sent; three rows produce two items,
                // and one row produces none.
                if (viewModel._bodyDataSource.Count == localIndex) continue;

                TaxProEWB.API.ReqGenEwbPl.ItemListInReqEWBpl itm = new TaxProEWB.API.ReqGenEwbPl.ItemListInReqEWBpl();
                itm.productName = item.Product.Name;
                itm.productDesc = item.Product.Name;
                // Any conversion error on a row, from the HSN down to Net, ends the item loop and
                // lands in the PR builder's catch.
                itm.hsnCode = Convert.ToInt32(item.HSN);
                itm.quantity = Convert.ToDouble(item.Qty);
                // Unit must not be null; an empty code falls back to the unit name.
                if (!string.IsNullOrEmpty(item.Unit.Code)) itm.qtyUnit = item.Unit.Code; else itm.qtyUnit = item.Unit.Name;
                itm.cgstRate = Convert.ToDouble(item.STRate);
                itm.sgstRate = Convert.ToDouble(item.VATRate);
                itm.igstRate = Convert.ToDouble(item.CSTRate);
                itm.cessRate = Convert.ToDouble(item.CessRate);
                itm.cessNonAdvol = 0;
                itm.taxableAmount = Convert.ToDouble(item.Net);
                itmList.Add(itm);
            }

            // Empty for zero or one body row, and the request is still sent with no items.
            return itmList;
        }
        #endregion
        #region
        /// <summary>
        /// Same flow as GenerateEWB, for delivery documents on sales-invoice view models, using the
        /// ForDL save calls.
        /// </summary>
        public async Task<bool> GenerateEWBForDL(CompanyData compData, PrivoLia.TransactionsModel.SalesInvoicesViewModel viewModel, string transType)
        {
            // Loads and validates the EWB session through _invHelp, like the SR and PR generators.
            _EwbStatus = await _invHelp.GetEwbSessionDetails(EwbSession);
            if (_invHelp.ValidateStatus(_EwbStatus, "EWB"))
            {
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;

                // The DL builder ignores transType, so every call sends the same outward request
                // shape.
                string ReqJson = GenerateReqJSONForEWBForDL(compData, viewModel, transType);
                if (!string.IsNullOrEmpty(ReqJson))
                {
                    string basePath = new TrailVersionHelper().GetBaseDirectoryPath();
                    String fileBasePath = basePath + "ExportFiles\\WithoutIRN\\";
                    var fileDirectory = new System.IO.DirectoryInfo(fileBasePath);
                    if (!fileDirectory.Exists)
                    {
                        fileDirectory.Create();
                    }

                    // The request file name carries no DL marker, so it is the same file
                    // GenerateEWBForSR writes for the same transaction id.
                    System.IO.File.WriteAllText(fileBasePath + "WithoutIRN" + viewModel._transId.ToString() + " Request.json", ReqJson);
                    _gspH.SaveGSPMetaData(viewModel._transId.ToString(), Enums.GSPDataCodes.GenIRN, Enums.GSPDataTypes.request, ReqJson);

                    TaxProEWB.API.TxnRespWithObjAndInfo<TaxProEWB.API.RespGenEwbPl> TxnResp = await GenEWBAsync(EwbSession, ReqJson, false);

                    if (TxnResp.IsSuccess)
                    {
                        if (!string.IsNullOrEmpty(TxnResp.RespObj.ewayBillNo))
                        {
                            // The bill number and raw reply dates go onto the sales-invoice header
                            // before the dates are reparsed.
                            viewModel._headerData.EWbNo = TxnResp.RespObj.ewayBillNo;
                            viewModel._headerData.EWbDt = TxnResp.RespObj.ewayBillDate;
                            viewModel._headerData.EWbValidTill = TxnResp.RespObj.validUpto;
                            _gspH.SaveGSPTransEwbDataWithoutIRN(viewModel._transId.ToString(), TxnResp.RespObj.ewayBillNo, Convert.ToDateTime(TxnResp.RespObj.ewayBillDate, System.Globalization.CultureInfo.GetCultureInfo("en-IN")).ToString("yyyy-MM-dd HH:mm:ss"),
                                Convert.ToDateTime(TxnResp.RespObj.validUpto, System.Globalization.CultureInfo.GetCultureInfo("en-IN")).ToString("yyyy-MM-dd HH:mm:ss"));
                        }

                        // On any successful reply, the document number and the ForDL detail, ship
                        // and dispatch rows are saved.
                        _gspH.SaveGSPTransDataForWithoutIRN(viewModel._transId, viewModel._headerData.EInvDocNo);
                        _gspH.SaveGSPTransEwbDetailsWithoutIRNForDL(viewModel);
                        _gspH.SaveGSPTransShipDetailsWithoutIRNForDL(viewModel);
                        _gspH.SaveGSPTransDispDetailsWithoutIRNForDL(viewModel);

                        return true;
                    }

                    // The raw TxnOutcome text is written to the error file and stored under GenIRN
                    // before it is shown.
                    System.IO.File.WriteAllText(fileBasePath + "WithoutIRN" + viewModel._transId.ToString() + " Error.json", TxnResp.TxnOutcome);
                    _gspH.SaveGSPMetaData(viewModel._transId.ToString(), Enums.GSPDataCodes.GenIRN, Enums.GSPDataTypes.error, TxnResp.TxnOutcome);

                    new MSGHelper().MessageBox(TalleTor.LandevelEnums.MessageType.OK, TxnResp.TxnOutcome);
                }
            }

            return false;
        }

        /// <summary>
        /// Outward request with sub-supply type 4 and the header's document type; transType is not
        /// read.
        /// </summary>
        public string GenerateReqJSONForEWBForDL(CompanyData compData, PrivoLia.TransactionsModel.SalesInvoicesViewModel viewModel, string transType)
        {
            // An empty result marks failure to GenerateEWBForDL.
            string jsonBody = string.Empty;
            TaxProEWB.API.ReqGenEwbPl ewbJson = new TaxProEWB.API.ReqGenEwbPl();
            try
            {
                // Outward, with a fixed sub-supply type of "4"; no transType value changes it.
                ewbJson.supplyType = "O";
                ewbJson.subSupplyType = "4";
                ewbJson.subSupplyDesc = "";

                // In this builder the document type always comes from the header, with no fixed
                // value set first.
                ewbJson.docType = viewModel._headerData.EInvDocType;
                ewbJson.docNo = viewModel._headerData.EInvDocNo;
                ewbJson.docDate = viewModel._headerData.EInvDocDate; ;

                // The company is the sender, with the same PIN and state-code conversions as the
                // other outward builders.
                ewbJson.fromGstin = compData.GST;
                ewbJson.fromTrdName = compData.CompanyName;
                ewbJson.fromAddr1 = compData.Address1;
                ewbJson.fromAddr2 = compData.Address2;
                ewbJson.fromPlace = compData.City;
                if (!string.IsNullOrEmpty(compData.PIN)) ewbJson.fromPincode = Convert.ToInt32(compData.PIN);
                ewbJson.fromStateCode = Convert.ToInt32(compData.StateCode);
                ewbJson.actFromStateCode = Convert.ToInt32(compData.StateCode);

                // The party is the receiver; its PIN and state prefix are converted without empty
                // checks, so missing values empty the request.
                ewbJson.toGstin = viewModel._headerData.PartyGST;
                if (string.IsNullOrEmpty(ewbJson.toGstin)) ewbJson.toGstin = "URP";
                ewbJson.toTrdName = viewModel._headerData.Party.Name;
                ewbJson.toAddr1 = viewModel._headerData.PartyAddress1;
                ewbJson.toAddr2 = viewModel._headerData.PartyAddress2;
                ewbJson.toPlace = viewModel._headerData.PartyCity;
                ewbJson.toPincode = Convert.ToInt32(viewModel._headerData.PartyPIN);
                ewbJson.toStateCode = Convert.ToInt32(viewModel._headerData.PartyState.Substring(0, 2));
                ewbJson.actToStateCode = Convert.ToInt32(viewModel._headerData.PartyState.Substring(0, 2));

                ewbJson.transactionType = 4;

                ewbJson.dispatchFromGSTIN = compData.GST;
                ewbJson.dispatchFromTradeName = viewModel._headerData.EWbDispName;


                ewbJson.shipToGSTIN = viewModel._headerData.EWbShipGSTIN;
                if (string.IsNullOrEmpty(ewbJson.shipToGSTIN)) ewbJson.shipToGSTIN = "URP";
                ewbJson.shipToTradeName = viewModel._headerData.EWbShipTradeName;

                // Same fixed totals as the other builders, with cess and bill value taken from the
                // footer.
                ewbJson.otherValue = -100;
                ewbJson.totalValue = 0;
                ewbJson.cgstValue = 0;
                ewbJson.sgstValue = 0;
                ewbJson.igstValue = 0;
                ewbJson.cessValue = Convert.ToDouble(viewModel._footerData.Cess);
                ewbJson.cessNonAdvolValue = Convert.ToDouble(viewModel._footerData.BillValue);

                if (!string.IsNullOrEmpty(viewModel._headerData.EWbTrpId)) ewbJson.transporterId = viewModel._headerData.EWbTrpId;
                if (!string.IsNullOrEmpty(viewModel._headerData.EWbTrpName)) ewbJson.transporterName = viewModel._headerData.EWbTrpName;
                if (!string.IsNullOrEmpty(viewModel._headerData.EWbTrpDocNo)) ewbJson.transDocNo = viewModel._headerData.EWbTrpDocNo;
                ewbJson.totInvValue = 0;
                if (viewModel._headerData.EWbModeOfTrp.Id > 0) ewbJson.transMode = viewModel._headerData.EWbModeOfTrp.Id.ToString();
                // Distance is always sent as text and the transport date as dd/MM/yyyy, even when
                // neither was filled in.
                ewbJson.transDistance = viewModel._headerData.EWbDistance.ToString();
                ewbJson.transDocDate = viewModel._headerData.EWbTrpDocDate.ToString("dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                if (!string.IsNullOrEmpty(viewModel._headerData.EWbVehicleNo)) ewbJson.vehicleNo = viewModel._headerData.EWbVehicleNo;
                if (viewModel._headerData.EWbVehicleType.Id > 0) ewbJson.vehicleType = viewModel._headerData.EWbVehicleType.Description;

                ewbJson.itemList = new List<TaxProEWB.API.ReqGenEwbPl.ItemListInReqEWBpl>();
                // Items come from the DL body builder inside the same try.
                ewbJson.itemList.AddRange(GenerateReqJSONForIRNBodyForDL(viewModel));
                jsonBody = JsonConvert.SerializeObject(ewbJson);
            }
            catch (Exception exc)
            {
                System.Windows.MessageBox.Show(exc.Message.ToString());
            }

            return jsonBody;
        }

        /// <summary>
        /// Maps sales-invoice body rows for delivery documents, with the same rules as the other
        /// item builders.
        /// </summary>
        private List<TaxProEWB.API.ReqGenEwbPl.ItemListInReqEWBpl> GenerateReqJSONForIRNBodyForDL(PrivoLia.TransactionsModel.SalesInvoicesViewModel viewModel)
        {
            List<TaxProEWB.API.ReqGenEwbPl.ItemListInReqEWBpl> itmList = new List<TaxProEWB.API.ReqGenEwbPl.ItemListInReqEWBpl>();

            int localIndex = 0;
            foreach (PrivoLia.TransactionsModel.SalesInvoicesBodyData item in viewModel._bodyDataSource)
            {
                localIndex = localIndex + 1;
                // The final row of the body source is never sent; three rows produce two items,
                // and one row produces none.
                if (viewModel._bodyDataSource.Count == localIndex) continue;

                TaxProEWB.API.ReqGenEwbPl.ItemListInReqEWBpl itm = new TaxProEWB.API.ReqGenEwbPl.ItemListInReqEWBpl();
                itm.productName = item.Product.Name;
                itm.productDesc = item.Product.Name;
                // A non-numeric HSN, or any bad row value below it, throws, and the DL request
                // comes back empty.
                itm.hsnCode = Convert.ToInt32(item.HSN);
                itm.quantity = Convert.ToDouble(item.Qty);
                if (!string.IsNullOrEmpty(item.Unit.Code)) itm.qtyUnit = item.Unit.Code; else itm.qtyUnit = item.Unit.Name;
                itm.cgstRate = Convert.ToDouble(item.STRate);
                itm.sgstRate = Convert.ToDouble(item.VATRate);
                itm.igstRate = Convert.ToDouble(item.CSTRate);
                itm.cessRate = Convert.ToDouble(item.CessRate);
                itm.cessNonAdvol = 0;
                itm.taxableAmount = Convert.ToDouble(item.Net);
                itmList.Add(itm);
            }

            // Empty for zero or one body row.
            return itmList;
        }
        #endregion
        #endregion

        /// <summary>
        /// Loads the e-invoice session and its login status, as the e-invoice cancellation report
        /// does before it cancels an IRN.
        /// </summary>
        public async Task GetEInvStatus()
        {
            // The status is stored in _EInvStatus but neither validated nor returned, so the
            // caller only gets the side effect of a loaded eInvSession.
            _EInvStatus = await _invHelp.GetEInvSessionDetails(eInvSession);
        }
    }
}
