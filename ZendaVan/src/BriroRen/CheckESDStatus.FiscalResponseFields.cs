/*
 * Registers empty custom header fields that later hold the fiscal device's response, but only when
 * the session flag IsZRA equals 1. The six general fields are added for every transaction type,
 * and two original-invoice fields are added only for sales returns.
 */
using ZendaVan.BriroRen.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using GarlaRex.Rules;
using TalleTor.FusilEnums;

namespace ZendaVan.BriroRen
{
    public partial struct CheckESDStatus
    {
        #region Document

        public void AssignMembersToDict(FTransFeaturesData configData, int i)
        {
            if (LoginUserSession.IsZRA == 1)
            {
                //Header
                configData._headerData.AddMemberToDict("TerminalId", FDataTypes.Custom.ToString(), (object)string.Empty);
                configData._headerData.AddMemberToDict("InvoiceCode", FDataTypes.Custom.ToString(), (object)string.Empty);
                configData._headerData.AddMemberToDict("InvoiceNumber", FDataTypes.Custom.ToString(), (object)string.Empty);
                configData._headerData.AddMemberToDict("FiscalCode", FDataTypes.Custom.ToString(), (object)string.Empty);
                configData._headerData.AddMemberToDict("InvoiceTime", FDataTypes.Custom.ToString(), (object)string.Empty);
                configData._headerData.AddMemberToDict("InvoiceDate", FDataTypes.Custom.ToString(), (object)string.Empty);

                // The transaction type arrives as an int, so it is compared with the enum cast.
                // Returns also need the original invoice code and number, which the return script
                // reads back from these header fields.
                if (i == (int)FTypeOfTransaction.SalesReturn)
                {
                    configData._headerData.AddMemberToDict("OriginalInvoiceNo", FDataTypes.Custom.ToString(), (object)string.Empty);
                    configData._headerData.AddMemberToDict("OriginalInvoiceCode", FDataTypes.Custom.ToString(), (object)string.Empty);
                }
            }
        }

        #endregion Document
    }
}
