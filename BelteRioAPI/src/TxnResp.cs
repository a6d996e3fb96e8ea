using System;
using System.Collections.Generic;

namespace BelteRio.API
{
    /// <summary>Outcome of one API transaction: success flag and the message shown to the user.</summary>
    public class TxnResp
    {
        public bool IsSuccess { get; set; }
        public string TxnOutcome { get; set; }
    }

    /// <summary>Outcome of an API transaction with the object that the reply carried.</summary>
    public class TxnRespWithObj<T> : TxnResp
    {
        public T RespObj { get; set; }
        public List<RespErrDetailsPl> ErrorDetails { get; set; }
        public List<RespInfoDtlsPl> InfoDetails { get; set; }
    }

    /// <summary>One API transaction as it is logged.</summary>
    public class APITxnLogArgs
    {
        public DateTime TxnDateTime { get; set; }
        public bool IsSuccess { get; set; }
        public string ApiAction { get; set; }
        public string OutcomeMsg { get; set; }
        public string ErrCode { get; set; }
        public string ErrInfo { get; set; }
        public List<RespErrDetailsPl> ErrorDetails { get; set; }
    }
}
