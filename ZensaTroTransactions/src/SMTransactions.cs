/*
 * Holds scheme data for a transaction in two structs with the same fields: a list of XML elements
 * and five strings. Each constructor fills every field with a new list or an empty string, so code
 * reading them meets no nulls.
 */
using System.Collections.Generic;
using System.Xml.Linq;

namespace ZensaTro.Transactions
{
    public struct SMSchemesTypes
    {
        public List<XElement> soFreeProXEleList;
        public string qtyBaseDiscSchemeData;
        public string discSchemeData;
        public string comboSchemeDataNew;
        public string lMRPSchemeData;
        public string fixedRateSchemeData;

        /// <summary>
        /// n is never read; calling this, unlike default(SMSchemesTypes), leaves no field null.
        /// </summary>
        public SMSchemesTypes(int n)
        {
            soFreeProXEleList = new List<XElement>();
            qtyBaseDiscSchemeData = string.Empty; discSchemeData = string.Empty;comboSchemeDataNew = string.Empty;lMRPSchemeData = string.Empty;fixedRateSchemeData = string.Empty;
        }

        /// <summary>No scheme: a new empty set, as the other callers pass new SMSchemesTypes(0).</summary>
        public static SMSchemesTypes None => new SMSchemesTypes(0);
    }
    public struct FISchemes
    {
        public List<XElement> soFreeProXEleList;
        public string qtyBaseDiscSchemeData;
        public string discSchemeData;
        public string comboSchemeDataNew;
        public string lMRPSchemeData;
        public string fixedRateSchemeData;

        /// <summary>
        /// As in SMSchemesTypes(int), n is never read, and each call gets its own empty list.
        /// </summary>
        public FISchemes(int n)
        {
            this.soFreeProXEleList = new List<XElement>();
            this.qtyBaseDiscSchemeData = string.Empty;this.discSchemeData = string.Empty;this.comboSchemeDataNew = string.Empty;this.lMRPSchemeData = string.Empty;this.fixedRateSchemeData = string.Empty;
        }
    }
}
