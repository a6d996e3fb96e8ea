/*
 * Builds T-SQL INSERT and UPDATE statements as strings and runs them to record e-invoice and e-way
 * bill data. The data covers request metadata, IRN acknowledgements, raw responses, transporter,
 * ship-to and dispatch-from details, e-way bill numbers and cancellations. Each public method
 * joins its values into one statement, with quoted text passed through EscapeSql, and hands the
 * string to a new GetDataBaseResultHelper. Inserts go through GetResultFromDB and the two status
 * updates through ExecuteQueryFromDB. There is no shared state, so methods can be called in any
 * order, and rows are tied together only by the transaction id each call is given.
 */
using TalleTor.Helpers;
using BelteRio.API;

namespace FensaLia.Helpers
{
    /// <summary>
    /// Has no fields, and every method creates its own GetDataBaseResultHelper, so one instance can
    /// be reused freely. Every INSERT uses the positional Values(...) form with no column list. The
    /// order and count of the joined values must therefore match the column order of the target
    /// table. Adding or reordering a column in the database means changing every method here that
    /// writes that table, including the near-identical ForSR, ForPR and ForDL copies.
    /// </summary>
    public class GSPInsertHelper
    {
        /// <summary>
        /// Turns any value into text for a single-quoted SQL literal by calling ToString and
        /// doubling every single quote, so it's becomes it''s and the quote no longer ends the
        /// literal. A null value returns null, and C# string concatenation treats null as empty, so
        /// a null field ends up in the statement as ''.
        /// </summary>
        private static string EscapeSql(object value)
        {
            return value == null ? null : value.ToString().Replace("'", "''");
        }

        /// <summary>
        /// Makes a bracket-quoted SQL Server identifier. Every closing bracket is doubled and the
        /// whole name is wrapped in [ ], so Resp]Data becomes [Resp]]Data] and is read as one name.
        /// It is used only for the table name in SaveGSPResponseData.
        /// </summary>
        private static string EscapeSqlIdentifier(string value)
        {
            return value == null ? null : "[" + value.Replace("]", "]]") + "]";
        }

        /// <summary>
        /// Writes one metadata row with the server's current time from GETDATE(), then category and
        /// type as unquoted integers, then transId and metaData as quoted text. Here transId is a
        /// string and is quoted, while most of the other methods take it as a long.
        /// </summary>
        public void SaveGSPMetaData(string transId, int category, int type, string metaData)
        {
            string queryStr1 = "Insert into dbo.GSP_MetaData Values(" +
                               "GETDATE()," +
                               category.ToString() + "," +
                               type.ToString() + "," +
                               "'" + EscapeSql(transId) + "'" + "," +
                               "'" + EscapeSql(metaData) + "'" +
                               ")";
            // The result of GetResultFromDB is discarded and the method returns void, so callers
            // get no row count or key back. This pattern repeats in every insert method below.
            new GetDataBaseResultHelper().GetResultFromDB(queryStr1);
        }

        /// <summary>
        /// Stores the acknowledgement from a generate-IRN response in GSP_TransData, in column
        /// order: transaction id, AckNo, AckDt, Irn, document number, Status. The document number
        /// is reached through ExtractedSignedInvoiceData.DocDtls. If either of those is null, the
        /// chain throws NullReferenceException before any SQL is built. The Status written is
        /// whatever the response carries, not a fixed value.
        /// </summary>
        public void SaveGSPTransData(long transId, RespPlGenIRN respGenIRN)
        {
            string queryStr1 = "Insert into dbo.GSP_TransData Values(" +
                                transId.ToString() + "," +
                                "'" + EscapeSql(respGenIRN.AckNo) + "'" + "," +
                                "'" + EscapeSql(respGenIRN.AckDt) + "'" + "," +
                                "'" + EscapeSql(respGenIRN.Irn) + "'" + "," +
                                "'" + EscapeSql(respGenIRN.ExtractedSignedInvoiceData.DocDtls.No) + "'" + "," +
                                "'" + EscapeSql(respGenIRN.Status) + "'" +
                                ")";
            new GetDataBaseResultHelper().GetResultFromDB(queryStr1);
        }

        /// <summary>
        /// Keeps the raw response text together with a server timestamp. The whole response becomes
        /// one quoted literal, so any apostrophes in it are doubled by EscapeSql before it is
        /// embedded, and the stored text reads as the original.
        /// </summary>
        public void SaveGSPTransResponseData(long transId,string response)
        {
            string queryStr1 = "Insert into dbo.GSP_TransResponseMetaData Values(" +
                                "GETDATE()," + 
                                transId.ToString() + "," +
                                "'" + EscapeSql(response) + "'"  + 
                               ")";
            new GetDataBaseResultHelper().GetResultFromDB(queryStr1);
        }

        /// <summary>
        /// Writes the transaction id and one text value into a dbo table whose name the caller
        /// supplies. The name is bracket-quoted and the value quote-escaped. For example, a
        /// tableName of Foo and a value of x yield Insert into dbo.[Foo] Values(&lt;id&gt;,'x').
        /// The named table must accept exactly these two values in this order.
        /// </summary>
        public void SaveGSPResponseData(long transId,string tableName, string columnValue)
        {
            string queryStr1 = "Insert into dbo." + EscapeSqlIdentifier(tableName) + " Values(" +
                               transId.ToString() + "," +
                               "'" + EscapeSql(columnValue) + "'" +
                               ")";
            new GetDataBaseResultHelper().GetResultFromDB(queryStr1);
        }

        /// <summary>
        /// Marks an e-invoice as cancelled by setting Status to 'CNL' on every GSP_TransData row
        /// whose TransId equals the given id, which is compared as a quoted string. If no row
        /// matches, nothing changes. This runs through ExecuteQueryFromDB rather than
        /// GetResultFromDB.
        /// </summary>
        public void UpdateEInvoiceStatus(string transId)
        {
            string queryStr1 = "update dbo.GSP_TransData set Status = 'CNL' where TransId = '" + EscapeSql(transId) + "'";
            new GetDataBaseResultHelper().ExecuteQueryFromDB(queryStr1);
        }

        /// <summary>
        /// Records a cancelled IRN in this order: transaction id, the logged-in user's id read from
        /// the static LoginUserSession, the cancel date from the response, then the reason and
        /// remark from the request. Whatever user id the session holds at call time is written,
        /// unquoted, as a number. The other four values are quoted text.
        /// </summary>
        public void SaveGSPTransEInvCancelData(string transId, RespPlCancelIRN respCancel, ReqPlCancelIRN reqPlCancelIRN)
        {
            string queryStr1 = "Insert into dbo.GSP_TransEInCancelData Values(" +
                                "'" + EscapeSql(transId) + "'" + "," +
                                TalleTor.Constants.LoginUserSession._userId.ToString() + "," +
                                "'" + EscapeSql(respCancel.CancelDate) + "'" + "," +
                                "'" + EscapeSql(reqPlCancelIRN.CnlRsn) + "'" + "," +
                                "'" + EscapeSql(reqPlCancelIRN.CnlRem) + "'" + 
                                ")";

            new GetDataBaseResultHelper().GetResultFromDB(queryStr1);
        }

        /// <summary>
        /// Builds the transporter row of GSP_TransEWBDetails for an e-way bill without an IRN, from
        /// a sales view model's header. Optional text fields stay '' unless the header holds a
        /// non-empty value. The column order matches the SaveGSPTransEwbDetails overloads, so both
        /// paths fill the table in the same layout.
        /// </summary>
        public void SaveGSPTransEwbDetailsWithoutIRN(PrivoLia.TransactionsModel.AccountingSalesViewModel viewModel)
        {
            // Starting every field at empty string means a missing value is still written, as '',
            // which keeps the positional value count fixed at nine.
            string ewbTrpId = string.Empty;
            string ewbTrpName = string.Empty;
            string ewbTrpDocNo = string.Empty;
            string ewbModeOfTrp = string.Empty;
            string ewbDistance = string.Empty;
            string ewbTrpDocDate = string.Empty;
            string ewbVehicleNo = string.Empty;
            string ewbVehicleType = string.Empty;

            if(!string.IsNullOrEmpty(viewModel._headerData.EWbTrpId))
                ewbTrpId = viewModel._headerData.EWbTrpId;
            if (!string.IsNullOrEmpty(viewModel._headerData.EWbTrpName))
                ewbTrpName = viewModel._headerData.EWbTrpName;
            if (!string.IsNullOrEmpty(viewModel._headerData.EWbTrpDocNo))
                ewbTrpDocNo = viewModel._headerData.EWbTrpDocNo;
            // An Id of zero or less counts as no mode chosen and leaves the column ''. Otherwise
            // the numeric Id itself is stored as text, so a mode with Id 1 is written as '1'.
            if (viewModel._headerData.EWbModeOfTrp.Id > 0)
                ewbModeOfTrp = viewModel._headerData.EWbModeOfTrp.Id.ToString();
            // The distance is checked through its string form and is later placed in the statement
            // without quotes, so it is read as a numeric literal. For example, a distance of 120
            // puts ,120, between the mode and the document number.
            if (!string.IsNullOrEmpty(viewModel._headerData.EWbDistance.ToString()))
                ewbDistance = viewModel._headerData.EWbDistance.ToString();
            // The document date is always written, with no emptiness check, as a two-digit day,
            // two-digit month and four-digit year separated by slashes. InvariantCulture is needed
            // because "/" in a custom format means the culture's date separator. With the
            // invariant culture the output keeps slashes whatever the machine locale is.
            ewbTrpDocDate = viewModel._headerData.EWbTrpDocDate.ToString("dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
            if (!string.IsNullOrEmpty(viewModel._headerData.EWbVehicleNo))
                ewbVehicleNo = viewModel._headerData.EWbVehicleNo;
            // Unlike the transport mode, the vehicle type column gets the lookup's Description
            // text. The Id only decides whether anything is written.
            if (viewModel._headerData.EWbVehicleType.Id > 0)
                ewbVehicleType = viewModel._headerData.EWbVehicleType.Description;

            string queryStr1 = "Insert into dbo.GSP_TransEWBDetails Values(" +
                                viewModel._transId.ToString() + "," +
                                "'" + EscapeSql(ewbTrpId) + "'" + "," +
                                "'" + EscapeSql(ewbTrpName) + "'" + "," +
                                "'" + EscapeSql(ewbModeOfTrp) + "'" + "," +
                                ewbDistance + "," +
                                "'" + EscapeSql(ewbTrpDocNo) + "'" + "," +
                                "'" + EscapeSql(ewbTrpDocDate) + "'" + "," +
                                "'" + EscapeSql(ewbVehicleNo) + "'" + "," +
                                "'" + EscapeSql(ewbVehicleType) + "'" +
                                ")";
            new GetDataBaseResultHelper().GetResultFromDB(queryStr1);
        }

        /// <summary>
        /// Copies the ship-to party from the sales header into GSP_TransShipDetails as nine values.
        /// The fields are taken as they are, with no emptiness checks, so a null text field becomes
        /// '' through EscapeSql. The pin code goes in unquoted as a number, and the state code is
        /// the selected state lookup's Id, quoted as text.
        /// </summary>
        public void SaveGSPTransShipDetailsWithoutIRN(PrivoLia.TransactionsModel.AccountingSalesViewModel viewModel)
        {
            // These empty defaults are always overwritten by the assignments below. They only
            // matter if one of those assignments is removed.
            string Gstin = string.Empty;
            string LglNm = string.Empty;
            string TrdNm = string.Empty;
            string Addr1 = string.Empty;
            string Addr2 = string.Empty;
            string Loc = string.Empty;
            string Pin = string.Empty;
            string Statecode = string.Empty;

            Gstin = viewModel._headerData.EWbShipGSTIN;
            LglNm = viewModel._headerData.EWbShipLegalName;
            TrdNm = viewModel._headerData.EWbShipTradeName;
            Addr1 = viewModel._headerData.EWbShipAddress1;
            Addr2 = viewModel._headerData.EWbShipAddress2;
            Loc = viewModel._headerData.EWbShipLocation;
            // Pin is joined outside quotes, so its ToString form has to be a plain number for the
            // INSERT to parse.
            Pin = viewModel._headerData.EWbShipPin.ToString();
            // The ship-to state code comes from the lookup's Id, whereas the dispatch methods take
            // the first two characters of the lookup's Name.
            Statecode = viewModel._headerData.EWbShipStatecode.Id.ToString();

            string queryStr1 = "Insert into dbo.GSP_TransShipDetails Values(" +
                                   viewModel._transId.ToString() + "," +
                                   "'" + EscapeSql(Gstin) + "'" + "," +
                                   "'" + EscapeSql(LglNm) + "'" + "," +
                                   "'" + EscapeSql(TrdNm) + "'" + "," +
                                   "'" + EscapeSql(Addr1) + "'" + "," +
                                   "'" + EscapeSql(Addr2) + "'" + "," +
                                   "'" + EscapeSql(Loc) + "'" + "," +
                                   Pin + "," +
                                   "'" + EscapeSql(Statecode) + "'" +
                                   ")";
            new GetDataBaseResultHelper().GetResultFromDB(queryStr1);
        }

        /// <summary>
        /// Writes the dispatch-from block for an e-way bill without an IRN: name, two address
        /// lines, location, pin and state code, after the transaction id. There is no GSTIN or
        /// trade name, so GSP_TransDispDetails takes seven values against nine for the ship-to
        /// table.
        /// </summary>
        public void SaveGSPTransDispDetailsWithoutIRN(PrivoLia.TransactionsModel.AccountingSalesViewModel viewModel)
        {
            string LglNm = string.Empty;
            string Addr1 = string.Empty;
            string Addr2 = string.Empty;
            string Loc = string.Empty;
            string Pin = string.Empty;
            string Statecode = string.Empty;

            LglNm = viewModel._headerData.EWbDispName;
            Addr1 = viewModel._headerData.EWbDispAddress1;
            Addr2 = viewModel._headerData.EWbDispAddress2;
            Loc = viewModel._headerData.EWbDispLocation;
            Pin = viewModel._headerData.EWbDispPin.ToString();
            // The state code is the first two characters of the state's display Name, so a Name
            // starting with 27 gives "27". A Name shorter than two characters makes Substring
            // throw ArgumentOutOfRangeException, and a null Name throws NullReferenceException, in
            // both cases before any SQL is built.
            Statecode = viewModel._headerData.EWbDispStatecode.Name.Substring(0,2);

            string queryStr1 = "Insert into dbo.GSP_TransDispDetails Values(" +
                                   viewModel._transId.ToString() + "," +
                                   "'" + EscapeSql(LglNm) + "'" + "," +
                                   "'" + EscapeSql(Addr1) + "'" + "," +
                                   "'" + EscapeSql(Addr2) + "'" + "," +
                                   "'" + EscapeSql(Loc) + "'" + "," +
                                   Pin + "," +
                                   "'" + EscapeSql(Statecode) + "'" +
                                   ")";
            new GetDataBaseResultHelper().GetResultFromDB(queryStr1);
        }

        /// <summary>
        /// Records a newly generated e-way bill number, its date and its validity end, and stamps
        /// the row 'ACT'. The dates are passed through as the text they arrive in, with no
        /// reformatting. UpdateEWBStatus later changes this status to 'CNL'.
        /// </summary>
        public void SaveGSPTransEwbDataWithoutIRN(string transId,string EwbNo, string EwbDt, string EwbValidTill)
        {
            string queryStr1 = "Insert into dbo.GSP_TransEWBData Values(" +
                                   "'" + EscapeSql(transId) + "'" + "," +
                                   "'" + EscapeSql(EwbNo) + "'" + "," +
                                   "'" + EscapeSql(EwbDt) + "'" + "," +
                                   "'" + EscapeSql(EwbValidTill) + "'" + "," +
                                   "'ACT'" +
                                   ")";
            new GetDataBaseResultHelper().GetResultFromDB(queryStr1);
        }

        /// <summary>
        /// Creates the GSP_TransData row for a document that has no IRN. AckNo and AckDt are empty
        /// literals, the Irn column holds the marker text 'WithoutIRN', then come the document
        /// number and status 'ACT'. The column order is the same as in SaveGSPTransData, so such
        /// rows are told apart by their Irn value.
        /// </summary>
        public void SaveGSPTransDataForWithoutIRN(long transId, string docNo)
        {
            string queryStr1 = "Insert into dbo.GSP_TransData Values(" +
                                transId.ToString() + "," +
                                "''" + "," +
                                "''" + "," +
                                "'WithoutIRN'" + "," +
                                "'" + EscapeSql(docNo) + "'" + "," +
                                "'ACT'" +
                                ")";
            new GetDataBaseResultHelper().GetResultFromDB(queryStr1);
        }

        /// <summary>
        /// Builds exactly the same statement as SaveGSPTransEwbDataWithoutIRN. Any change to the
        /// GSP_TransEWBData columns has to be made in both methods.
        /// </summary>
        public void SaveGSPTransEwbData(string transId, string EwbNo,string EwbDt, string EwbValidTill)
        {
            string queryStr1 = "Insert into dbo.GSP_TransEWBData Values(" +
                                   "'" + EscapeSql(transId) + "'" + "," +
                                   "'" + EscapeSql(EwbNo) + "'" + "," +
                                   "'" + EscapeSql(EwbDt) + "'" + "," +
                                   "'" + EscapeSql(EwbValidTill) + "'" + "," +
                                   "'ACT'" +
                                   ")";
            new GetDataBaseResultHelper().GetResultFromDB(queryStr1);
        }

        /// <summary>
        /// Stores transporter details from the e-way bill section of a generate-IRN response. The
        /// long transaction id and Distance go in unquoted. Every other field, including TransMode,
        /// is quoted text as received, without the Id-or-empty handling of the view-model variants.
        /// </summary>
        public void SaveGSPTransEwbDetails(long transId, RespGenIRNInvData.EwbDetails ewbDtls)
        {
            string queryStr1 = "Insert into dbo.GSP_TransEWBDetails Values(" +
                                    transId.ToString() + "," +
                                    "'" + EscapeSql(ewbDtls.TransId) + "'" + "," +
                                    "'" + EscapeSql(ewbDtls.TransName) + "'" + "," +
                                    "'" + EscapeSql(ewbDtls.TransMode) + "'" + "," +
                                    ewbDtls.Distance.ToString() + "," +
                                    "'" + EscapeSql(ewbDtls.TransDocNo) + "'" + "," +
                                    "'" + EscapeSql(ewbDtls.TransDocDt) + "'" + "," +
                                    "'" + EscapeSql(ewbDtls.VehNo) + "'" + "," +
                                    "'" + EscapeSql(ewbDtls.VehType) + "'" +
                                   ")";
            new GetDataBaseResultHelper().GetResultFromDB(queryStr1);
        }

        /// <summary>
        /// Stores the ship-to block from a generate-IRN response in the same nine-value layout as
        /// the view-model ship methods. Here the state code is the response's Stcd text rather than
        /// a lookup Id.
        /// </summary>
        public void SaveGSPTransShipDetails(long transId, RespGenIRNInvData.ShippedDetails shipDtls)
        {
            string queryStr1 = "Insert into dbo.GSP_TransShipDetails Values(" +
                               transId.ToString() + "," +
                               "'" + EscapeSql(shipDtls.Gstin) + "'" + "," +
                               "'" + EscapeSql(shipDtls.LglNm) + "'" + "," +
                               "'" + EscapeSql(shipDtls.TrdNm) + "'" + "," +
                               "'" + EscapeSql(shipDtls.Addr1) + "'" + "," +
                               "'" + EscapeSql(shipDtls.Addr2) + "'" + "," +
                               "'" + EscapeSql(shipDtls.Loc) + "'" + "," +
                               shipDtls.Pin.ToString() + "," +
                               "'" + EscapeSql(shipDtls.Stcd) + "'" +
                               ")";
            new GetDataBaseResultHelper().GetResultFromDB(queryStr1);
        }

        /// <summary>
        /// Stores the dispatch-from block from a generate-IRN response. Nm fills the name column,
        /// in the same seven-value layout as the view-model dispatch methods, and Pin goes in
        /// unquoted.
        /// </summary>
        public void SaveGSPTransDispDetails(long transId, RespGenIRNInvData.DispatchedDetails dispDtls)
        {
            string queryStr1 = "Insert into dbo.GSP_TransDispDetails Values(" +
                               transId.ToString() + "," +
                               "'" + EscapeSql(dispDtls.Nm) + "'" + "," +
                               "'" + EscapeSql(dispDtls.Addr1) + "'" + "," +
                               "'" + EscapeSql(dispDtls.Addr2) + "'" + "," +
                               "'" + EscapeSql(dispDtls.Loc) + "'" + "," +
                               dispDtls.Pin.ToString() + "," +
                               "'" + EscapeSql(dispDtls.Stcd) + "'" +
                               ")";
            new GetDataBaseResultHelper().GetResultFromDB(queryStr1);
        }

        /// <summary>
        /// Overload that records transporter details from a ReqPlGenEwbByIRN request. The
        /// transaction id is a string and is quoted here, whereas the long overload writes it
        /// unquoted. The remaining eight values follow the same order, with Distance unquoted.
        /// </summary>
        public void SaveGSPTransEwbDetails(string transId, ReqPlGenEwbByIRN ewbDtls)
        {
            string queryStr1 = "Insert into dbo.GSP_TransEWBDetails Values(" +
                               "'" + EscapeSql(transId) + "'" + "," +
                               "'" + EscapeSql(ewbDtls.TransId) + "'" + "," +
                               "'" + EscapeSql(ewbDtls.TransName) + "'" + "," +
                               "'" + EscapeSql(ewbDtls.TransMode) + "'" + "," +
                               ewbDtls.Distance.ToString() + "," +
                               "'" + EscapeSql(ewbDtls.TransDocNo) + "'" + "," +
                               "'" + EscapeSql(ewbDtls.TransDocDt) + "'" + "," +
                               "'" + EscapeSql(ewbDtls.VehNo) + "'" + "," +
                               "'" + EscapeSql(ewbDtls.VehType) + "'" +
                              ")";
            new GetDataBaseResultHelper().GetResultFromDB(queryStr1);
        }

        /// <summary>
        /// Ship-to overload in which GSTIN, legal name and trade name come from the separate
        /// parameters. Only the address lines, location, pin and state code come from shipDtls. The
        /// transaction id is written as quoted text.
        /// </summary>
        public void SaveGSPTransShipDetails(string transId, ExportShipDetails shipDtls, string Gstin, string LglNm, string TrdNm)
        {
            string queryStr1 = "Insert into dbo.GSP_TransShipDetails Values(" +
                               "'" + EscapeSql(transId) + "'" + "," +
                               "'" + EscapeSql(Gstin) + "'" + "," +
                               "'" + EscapeSql(LglNm) + "'" + "," +
                               "'" + EscapeSql(TrdNm) + "'" + "," +
                               "'" + EscapeSql(shipDtls.Addr1) + "'" + "," +
                               "'" + EscapeSql(shipDtls.Addr2) + "'" + "," +
                               "'" + EscapeSql(shipDtls.Loc) + "'" + "," +
                               shipDtls.Pin.ToString() + "," +
                               "'" + EscapeSql(shipDtls.Stcd) + "'" +
                               ")";
            new GetDataBaseResultHelper().GetResultFromDB(queryStr1);
        }

        /// <summary>
        /// String-id overload of the dispatch insert. Apart from quoting the id, it builds the same
        /// seven-value statement as the overload that takes a long.
        /// </summary>
        public void SaveGSPTransDispDetails(string transId, DispatchedDetails dispDtls)
        {
            string queryStr1 = "Insert into dbo.GSP_TransDispDetails Values(" +
                               "'" + EscapeSql(transId) + "'" + "," +
                               "'" + EscapeSql(dispDtls.Nm) + "'" + "," +
                               "'" + EscapeSql(dispDtls.Addr1) + "'" + "," +
                               "'" + EscapeSql(dispDtls.Addr2) + "'" + "," +
                               "'" + EscapeSql(dispDtls.Loc) + "'" + "," +
                               dispDtls.Pin.ToString() + "," +
                               "'" + EscapeSql(dispDtls.Stcd) + "'" +
                               ")";
            new GetDataBaseResultHelper().GetResultFromDB(queryStr1);
        }

        /// <summary>
        /// Sets Status to 'CNL' on every GSP_TransEWBData row with this id, which covers the rows
        /// the EWB data methods inserted as 'ACT'. SaveGSPTransEWBCancelData is a separate call
        /// that records who cancelled and why.
        /// </summary>
        public void UpdateEWBStatus(string transId)
        {
            string queryStr1 = "update dbo.GSP_TransEWBData set Status = 'CNL' where TransId = '" + EscapeSql(transId) + "'";
            new GetDataBaseResultHelper().ExecuteQueryFromDB(queryStr1);
        }

        /// <summary>
        /// Records an e-way bill cancellation: the quoted id, the session user's id unquoted, the
        /// cancel date from the response, the reason code turned to text with ToString and quoted,
        /// and the remark. Its five values mirror the column order of the IRN cancel table.
        /// </summary>
        public void SaveGSPTransEWBCancelData(string transId, TaxProEWB.API.RespCancelEwbPl respCancel, TaxProEWB.API.ReqCancelEwbPl reqPlCancelIRN)
        {
            string queryStr1 = "Insert into dbo.GSP_TransEWBCancelData Values(" +
                                "'" + EscapeSql(transId) + "'" + "," +
                                TalleTor.Constants.LoginUserSession._userId.ToString() + "," +
                                "'" + EscapeSql(respCancel.cancelDate) + "'" + "," +
                                "'" + EscapeSql(reqPlCancelIRN.cancelRsnCode.ToString()) + "'" + "," +
                                "'" + EscapeSql(reqPlCancelIRN.cancelRmrk) + "'" +
                                ")";

            new GetDataBaseResultHelper().GetResultFromDB(queryStr1);
        }

        /// <summary>
        /// The same transporter insert as SaveGSPTransEwbDetailsWithoutIRN, reading the header of a
        /// SalesInvoicesViewModel instead. It has the same emptiness checks, Id-above-zero gates,
        /// unquoted distance and slash date format. A change to one copy has to be repeated in the
        /// ForPR and ForDL copies too.
        /// </summary>
        public void SaveGSPTransEwbDetailsWithoutIRNForSR(PrivoLia.TransactionsModel.SalesInvoicesViewModel viewModel)
        {
            string ewbTrpId = string.Empty;
            string ewbTrpName = string.Empty;
            string ewbTrpDocNo = string.Empty;
            string ewbModeOfTrp = string.Empty;
            string ewbDistance = string.Empty;
            string ewbTrpDocDate = string.Empty;
            string ewbVehicleNo = string.Empty;
            string ewbVehicleType = string.Empty;

            if (!string.IsNullOrEmpty(viewModel._headerData.EWbTrpId))
                ewbTrpId = viewModel._headerData.EWbTrpId;
            if (!string.IsNullOrEmpty(viewModel._headerData.EWbTrpName))
                ewbTrpName = viewModel._headerData.EWbTrpName;
            if (!string.IsNullOrEmpty(viewModel._headerData.EWbTrpDocNo))
                ewbTrpDocNo = viewModel._headerData.EWbTrpDocNo;
            if (viewModel._headerData.EWbModeOfTrp.Id > 0)
                ewbModeOfTrp = viewModel._headerData.EWbModeOfTrp.Id.ToString();
            if (!string.IsNullOrEmpty(viewModel._headerData.EWbDistance.ToString()))
                ewbDistance = viewModel._headerData.EWbDistance.ToString();
            ewbTrpDocDate = viewModel._headerData.EWbTrpDocDate.ToString("dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
            if (!string.IsNullOrEmpty(viewModel._headerData.EWbVehicleNo))
                ewbVehicleNo = viewModel._headerData.EWbVehicleNo;
            if (viewModel._headerData.EWbVehicleType.Id > 0)
                ewbVehicleType = viewModel._headerData.EWbVehicleType.Description;

            // Uses the same nine-value order as every other GSP_TransEWBDetails insert: id,
            // transporter id, name, mode, distance, document number, document date, vehicle
            // number, vehicle type.
            string queryStr1 = "Insert into dbo.GSP_TransEWBDetails Values(" +
                                viewModel._transId.ToString() + "," +
                                "'" + EscapeSql(ewbTrpId) + "'" + "," +
                                "'" + EscapeSql(ewbTrpName) + "'" + "," +
                                "'" + EscapeSql(ewbModeOfTrp) + "'" + "," +
                                ewbDistance + "," +
                                "'" + EscapeSql(ewbTrpDocNo) + "'" + "," +
                                "'" + EscapeSql(ewbTrpDocDate) + "'" + "," +
                                "'" + EscapeSql(ewbVehicleNo) + "'" + "," +
                                "'" + EscapeSql(ewbVehicleType) + "'" +
                                ")";
            new GetDataBaseResultHelper().GetResultFromDB(queryStr1);
        }

        /// <summary>
        /// Ship-to insert for a SalesInvoicesViewModel header, with the same layout as
        /// SaveGSPTransShipDetailsWithoutIRN. The state code is again the lookup's Id, and Pin is
        /// written unquoted.
        /// </summary>
        public void SaveGSPTransShipDetailsWithoutIRNForSR(PrivoLia.TransactionsModel.SalesInvoicesViewModel viewModel)
        {
            string Gstin = string.Empty;
            string LglNm = string.Empty;
            string TrdNm = string.Empty;
            string Addr1 = string.Empty;
            string Addr2 = string.Empty;
            string Loc = string.Empty;
            string Pin = string.Empty;
            string Statecode = string.Empty;

            Gstin = viewModel._headerData.EWbShipGSTIN;
            LglNm = viewModel._headerData.EWbShipLegalName;
            TrdNm = viewModel._headerData.EWbShipTradeName;
            Addr1 = viewModel._headerData.EWbShipAddress1;
            Addr2 = viewModel._headerData.EWbShipAddress2;
            Loc = viewModel._headerData.EWbShipLocation;
            Pin = viewModel._headerData.EWbShipPin.ToString();
            Statecode = viewModel._headerData.EWbShipStatecode.Id.ToString();

            string queryStr1 = "Insert into dbo.GSP_TransShipDetails Values(" +
                                   viewModel._transId.ToString() + "," +
                                   "'" + EscapeSql(Gstin) + "'" + "," +
                                   "'" + EscapeSql(LglNm) + "'" + "," +
                                   "'" + EscapeSql(TrdNm) + "'" + "," +
                                   "'" + EscapeSql(Addr1) + "'" + "," +
                                   "'" + EscapeSql(Addr2) + "'" + "," +
                                   "'" + EscapeSql(Loc) + "'" + "," +
                                   Pin + "," +
                                   "'" + EscapeSql(Statecode) + "'" +
                                   ")";
            new GetDataBaseResultHelper().GetResultFromDB(queryStr1);
        }

        /// <summary>
        /// Dispatch insert for a SalesInvoicesViewModel header. Taking the state code as a
        /// two-character slice of the Name throws for a null Name or a Name shorter than two
        /// characters.
        /// </summary>
        public void SaveGSPTransDispDetailsWithoutIRNForSR(PrivoLia.TransactionsModel.SalesInvoicesViewModel viewModel)
        {
            string LglNm = string.Empty;
            string Addr1 = string.Empty;
            string Addr2 = string.Empty;
            string Loc = string.Empty;
            string Pin = string.Empty;
            string Statecode = string.Empty;

            LglNm = viewModel._headerData.EWbDispName;
            Addr1 = viewModel._headerData.EWbDispAddress1;
            Addr2 = viewModel._headerData.EWbDispAddress2;
            Loc = viewModel._headerData.EWbDispLocation;
            Pin = viewModel._headerData.EWbDispPin.ToString();
            Statecode = viewModel._headerData.EWbDispStatecode.Name.Substring(0, 2);

            string queryStr1 = "Insert into dbo.GSP_TransDispDetails Values(" +
                                   viewModel._transId.ToString() + "," +
                                   "'" + EscapeSql(LglNm) + "'" + "," +
                                   "'" + EscapeSql(Addr1) + "'" + "," +
                                   "'" + EscapeSql(Addr2) + "'" + "," +
                                   "'" + EscapeSql(Loc) + "'" + "," +
                                   Pin + "," +
                                   "'" + EscapeSql(Statecode) + "'" +
                                   ")";
            new GetDataBaseResultHelper().GetResultFromDB(queryStr1);
        }

        /// <summary>
        /// Transporter insert for a purchase voucher. The header is read through
        /// PurchaseVouchersViewModel, but the same fields, gates, date format and
        /// GSP_TransEWBDetails layout apply as in the sales versions.
        /// </summary>
        public void SaveGSPTransEwbDetailsWithoutIRNForPR(PrivoLia.TransactionsModel.PurchaseVouchersViewModel viewModel)
        {
            string ewbTrpId = string.Empty;
            string ewbTrpName = string.Empty;
            string ewbTrpDocNo = string.Empty;
            string ewbModeOfTrp = string.Empty;
            string ewbDistance = string.Empty;
            string ewbTrpDocDate = string.Empty;
            string ewbVehicleNo = string.Empty;
            string ewbVehicleType = string.Empty;

            if (!string.IsNullOrEmpty(viewModel._headerData.EWbTrpId))
                ewbTrpId = viewModel._headerData.EWbTrpId;
            if (!string.IsNullOrEmpty(viewModel._headerData.EWbTrpName))
                ewbTrpName = viewModel._headerData.EWbTrpName;
            if (!string.IsNullOrEmpty(viewModel._headerData.EWbTrpDocNo))
                ewbTrpDocNo = viewModel._headerData.EWbTrpDocNo;
            if (viewModel._headerData.EWbModeOfTrp.Id > 0)
                ewbModeOfTrp = viewModel._headerData.EWbModeOfTrp.Id.ToString();
            if (!string.IsNullOrEmpty(viewModel._headerData.EWbDistance.ToString()))
                ewbDistance = viewModel._headerData.EWbDistance.ToString();
            ewbTrpDocDate = viewModel._headerData.EWbTrpDocDate.ToString("dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
            if (!string.IsNullOrEmpty(viewModel._headerData.EWbVehicleNo))
                ewbVehicleNo = viewModel._headerData.EWbVehicleNo;
            if (viewModel._headerData.EWbVehicleType.Id > 0)
                ewbVehicleType = viewModel._headerData.EWbVehicleType.Description;

            string queryStr1 = "Insert into dbo.GSP_TransEWBDetails Values(" +
                                viewModel._transId.ToString() + "," +
                                "'" + EscapeSql(ewbTrpId) + "'" + "," +
                                "'" + EscapeSql(ewbTrpName) + "'" + "," +
                                "'" + EscapeSql(ewbModeOfTrp) + "'" + "," +
                                ewbDistance + "," +
                                "'" + EscapeSql(ewbTrpDocNo) + "'" + "," +
                                "'" + EscapeSql(ewbTrpDocDate) + "'" + "," +
                                "'" + EscapeSql(ewbVehicleNo) + "'" + "," +
                                "'" + EscapeSql(ewbVehicleType) + "'" +
                                ")";
            new GetDataBaseResultHelper().GetResultFromDB(queryStr1);
        }

        /// <summary>
        /// Ship-to insert for a purchase voucher header. It uses the same nine values in the same
        /// order, with the state lookup's Id as the state code.
        /// </summary>
        public void SaveGSPTransShipDetailsWithoutIRNForPR(PrivoLia.TransactionsModel.PurchaseVouchersViewModel viewModel)
        {
            string Gstin = string.Empty;
            string LglNm = string.Empty;
            string TrdNm = string.Empty;
            string Addr1 = string.Empty;
            string Addr2 = string.Empty;
            string Loc = string.Empty;
            string Pin = string.Empty;
            string Statecode = string.Empty;

            Gstin = viewModel._headerData.EWbShipGSTIN;
            LglNm = viewModel._headerData.EWbShipLegalName;
            TrdNm = viewModel._headerData.EWbShipTradeName;
            Addr1 = viewModel._headerData.EWbShipAddress1;
            Addr2 = viewModel._headerData.EWbShipAddress2;
            Loc = viewModel._headerData.EWbShipLocation;
            Pin = viewModel._headerData.EWbShipPin.ToString();
            Statecode = viewModel._headerData.EWbShipStatecode.Id.ToString();

            string queryStr1 = "Insert into dbo.GSP_TransShipDetails Values(" +
                                   viewModel._transId.ToString() + "," +
                                   "'" + EscapeSql(Gstin) + "'" + "," +
                                   "'" + EscapeSql(LglNm) + "'" + "," +
                                   "'" + EscapeSql(TrdNm) + "'" + "," +
                                   "'" + EscapeSql(Addr1) + "'" + "," +
                                   "'" + EscapeSql(Addr2) + "'" + "," +
                                   "'" + EscapeSql(Loc) + "'" + "," +
                                   Pin + "," +
                                   "'" + EscapeSql(Statecode) + "'" +
                                   ")";
            new GetDataBaseResultHelper().GetResultFromDB(queryStr1);
        }

        /// <summary>
        /// Dispatch insert for a purchase voucher header, with the same seven values and the same
        /// two-character state code slice as the sales versions.
        /// </summary>
        public void SaveGSPTransDispDetailsWithoutIRNForPR(PrivoLia.TransactionsModel.PurchaseVouchersViewModel viewModel)
        {
            string LglNm = string.Empty;
            string Addr1 = string.Empty;
            string Addr2 = string.Empty;
            string Loc = string.Empty;
            string Pin = string.Empty;
            string Statecode = string.Empty;

            LglNm = viewModel._headerData.EWbDispName;
            Addr1 = viewModel._headerData.EWbDispAddress1;
            Addr2 = viewModel._headerData.EWbDispAddress2;
            Loc = viewModel._headerData.EWbDispLocation;
            Pin = viewModel._headerData.EWbDispPin.ToString();
            Statecode = viewModel._headerData.EWbDispStatecode.Name.Substring(0, 2);

            string queryStr1 = "Insert into dbo.GSP_TransDispDetails Values(" +
                                   viewModel._transId.ToString() + "," +
                                   "'" + EscapeSql(LglNm) + "'" + "," +
                                   "'" + EscapeSql(Addr1) + "'" + "," +
                                   "'" + EscapeSql(Addr2) + "'" + "," +
                                   "'" + EscapeSql(Loc) + "'" + "," +
                                   Pin + "," +
                                   "'" + EscapeSql(Statecode) + "'" +
                                   ")";
            new GetDataBaseResultHelper().GetResultFromDB(queryStr1);
        }

        /// <summary>
        /// Takes the same SalesInvoicesViewModel as SaveGSPTransEwbDetailsWithoutIRNForSR and
        /// builds an identical statement; the two differ only in name.
        /// </summary>
        public void SaveGSPTransEwbDetailsWithoutIRNForDL(PrivoLia.TransactionsModel.SalesInvoicesViewModel viewModel)
        {
            string ewbTrpId = string.Empty;
            string ewbTrpName = string.Empty;
            string ewbTrpDocNo = string.Empty;
            string ewbModeOfTrp = string.Empty;
            string ewbDistance = string.Empty;
            string ewbTrpDocDate = string.Empty;
            string ewbVehicleNo = string.Empty;
            string ewbVehicleType = string.Empty;

            if (!string.IsNullOrEmpty(viewModel._headerData.EWbTrpId))
                ewbTrpId = viewModel._headerData.EWbTrpId;
            if (!string.IsNullOrEmpty(viewModel._headerData.EWbTrpName))
                ewbTrpName = viewModel._headerData.EWbTrpName;
            if (!string.IsNullOrEmpty(viewModel._headerData.EWbTrpDocNo))
                ewbTrpDocNo = viewModel._headerData.EWbTrpDocNo;
            if (viewModel._headerData.EWbModeOfTrp.Id > 0)
                ewbModeOfTrp = viewModel._headerData.EWbModeOfTrp.Id.ToString();
            if (!string.IsNullOrEmpty(viewModel._headerData.EWbDistance.ToString()))
                ewbDistance = viewModel._headerData.EWbDistance.ToString();
            ewbTrpDocDate = viewModel._headerData.EWbTrpDocDate.ToString("dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
            if (!string.IsNullOrEmpty(viewModel._headerData.EWbVehicleNo))
                ewbVehicleNo = viewModel._headerData.EWbVehicleNo;
            if (viewModel._headerData.EWbVehicleType.Id > 0)
                ewbVehicleType = viewModel._headerData.EWbVehicleType.Description;

            string queryStr1 = "Insert into dbo.GSP_TransEWBDetails Values(" +
                                viewModel._transId.ToString() + "," +
                                "'" + EscapeSql(ewbTrpId) + "'" + "," +
                                "'" + EscapeSql(ewbTrpName) + "'" + "," +
                                "'" + EscapeSql(ewbModeOfTrp) + "'" + "," +
                                ewbDistance + "," +
                                "'" + EscapeSql(ewbTrpDocNo) + "'" + "," +
                                "'" + EscapeSql(ewbTrpDocDate) + "'" + "," +
                                "'" + EscapeSql(ewbVehicleNo) + "'" + "," +
                                "'" + EscapeSql(ewbVehicleType) + "'" +
                                ")";
            new GetDataBaseResultHelper().GetResultFromDB(queryStr1);
        }

        /// <summary>
        /// Identical to SaveGSPTransShipDetailsWithoutIRNForSR, reading the same ship-to header
        /// fields of a SalesInvoicesViewModel.
        /// </summary>
        public void SaveGSPTransShipDetailsWithoutIRNForDL(PrivoLia.TransactionsModel.SalesInvoicesViewModel viewModel)
        {
            string Gstin = string.Empty;
            string LglNm = string.Empty;
            string TrdNm = string.Empty;
            string Addr1 = string.Empty;
            string Addr2 = string.Empty;
            string Loc = string.Empty;
            string Pin = string.Empty;
            string Statecode = string.Empty;

            Gstin = viewModel._headerData.EWbShipGSTIN;
            LglNm = viewModel._headerData.EWbShipLegalName;
            TrdNm = viewModel._headerData.EWbShipTradeName;
            Addr1 = viewModel._headerData.EWbShipAddress1;
            Addr2 = viewModel._headerData.EWbShipAddress2;
            Loc = viewModel._headerData.EWbShipLocation;
            Pin = viewModel._headerData.EWbShipPin.ToString();
            Statecode = viewModel._headerData.EWbShipStatecode.Id.ToString();

            string queryStr1 = "Insert into dbo.GSP_TransShipDetails Values(" +
                                   viewModel._transId.ToString() + "," +
                                   "'" + EscapeSql(Gstin) + "'" + "," +
                                   "'" + EscapeSql(LglNm) + "'" + "," +
                                   "'" + EscapeSql(TrdNm) + "'" + "," +
                                   "'" + EscapeSql(Addr1) + "'" + "," +
                                   "'" + EscapeSql(Addr2) + "'" + "," +
                                   "'" + EscapeSql(Loc) + "'" + "," +
                                   Pin + "," +
                                   "'" + EscapeSql(Statecode) + "'" +
                                   ")";
            new GetDataBaseResultHelper().GetResultFromDB(queryStr1);
        }

        /// <summary>
        /// Identical to SaveGSPTransDispDetailsWithoutIRNForSR, including the Substring(0, 2) on
        /// the dispatch state Name, which throws for a null Name or a Name shorter than two
        /// characters.
        /// </summary>
        public void SaveGSPTransDispDetailsWithoutIRNForDL(PrivoLia.TransactionsModel.SalesInvoicesViewModel viewModel)
        {
            string LglNm = string.Empty;
            string Addr1 = string.Empty;
            string Addr2 = string.Empty;
            string Loc = string.Empty;
            string Pin = string.Empty;
            string Statecode = string.Empty;

            LglNm = viewModel._headerData.EWbDispName;
            Addr1 = viewModel._headerData.EWbDispAddress1;
            Addr2 = viewModel._headerData.EWbDispAddress2;
            Loc = viewModel._headerData.EWbDispLocation;
            Pin = viewModel._headerData.EWbDispPin.ToString();
            Statecode = viewModel._headerData.EWbDispStatecode.Name.Substring(0, 2);

            string queryStr1 = "Insert into dbo.GSP_TransDispDetails Values(" +
                                   viewModel._transId.ToString() + "," +
                                   "'" + EscapeSql(LglNm) + "'" + "," +
                                   "'" + EscapeSql(Addr1) + "'" + "," +
                                   "'" + EscapeSql(Addr2) + "'" + "," +
                                   "'" + EscapeSql(Loc) + "'" + "," +
                                   Pin + "," +
                                   "'" + EscapeSql(Statecode) + "'" +
                                   ")";
            new GetDataBaseResultHelper().GetResultFromDB(queryStr1);
        }
    }
}
