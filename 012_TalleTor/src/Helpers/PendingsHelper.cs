using System.Xml.Linq;
using TalleTor.LandevelEnums;

namespace TalleTor.Helpers
{
    /// <summary>
    /// Reads the products of pending documents (orders, requests, production orders) from the
    /// database: the pending documents go to the given procedure under the given trans type, and
    /// the product rows come back as XML.
    /// </summary>
    public class PendingsHelper
    {
        /// <summary>
        /// The product rows of the pending documents, or null when the procedure returns nothing.
        /// </summary>
        public XElement GetProductsXElementByGivenPendingsXElement(XElement pendingsXElement, SPName spName, TransType transType)
        {
            string result = new DataConnHelper().GetResultFromDataBase(spName.ToString(), pendingsXElement, transType.ToString());
            return string.IsNullOrEmpty(result) ? null : XElement.Parse(result);
        }
    }
}
