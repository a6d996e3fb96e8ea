/*
 * Carries a bool and a string as WCF data-contract members. A new instance starts with true and
 * "Hello ". Only the two properties marked as data members are serialized.
 */
using System.Runtime.Serialization;
using System.Data;

namespace FusilWcfService
{
    [DataContract]
    public class CompositeType
    {
        private bool boolValue = true;
        [DataMember]
        public bool BoolValue
        {
            get { return boolValue; }
            set { boolValue = value; }
        }
       
        private string stringValue = "Hello ";
        [DataMember]
        public string StringValue
        {
            get { return stringValue; }
            set { stringValue = value; }
        }

        private DataTable sampleDataTable = new DataTable();
    }
}
