/*
 * Defines the WCF contract that clients call: each operation takes a name or query string, some
 * also an XElement and a type string, and returns a string or a DataTable.
 */
using System.ServiceModel;
using System.Data;
using System.Xml.Linq;

namespace FusilWcfService
{
    [ServiceContract]
    public interface IServerServices
    {
        [OperationContract]
        string CommonMst(string spName, XElement parameter, string transType);

        [OperationContract]
        string CommonMstForSync(string spName, XElement parameter, string transType);

        /// <summary>
        /// WCF serializes the returned DataTable, which needs a non-empty TableName to serialize.
        /// </summary>
        [OperationContract]
        DataTable CommonList(string spName, XElement parameter, string transType);

        [OperationContract]
        string ExecuteSQLQuery(string query);

        [OperationContract]
        string GetResultByXML(XElement inputXEle, string query);

        [OperationContract]
        DataTable GetReportsResult(string query);
    }
}
