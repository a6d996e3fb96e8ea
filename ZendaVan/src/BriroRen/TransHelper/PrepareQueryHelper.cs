/*
 * Builds SQL insert and update statements as text from column-to-value dictionaries, for tables in
 * the dbo schema. Values are written with their ToString output, so string values must already be
 * quoted, which GetStringValueForPosting does by doubling embedded quotes and wrapping the text.
 * The list helper supplies every comma-separated column and value list.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZendaVan.BriroRen.TransHelper
{
    public struct PrepareQueryHelper
    {
        /// <summary>
        /// Keys and Values of one dictionary enumerate in matching order, so {Name: "'A'", Qty: 2}
        /// on table T gives Insert into dbo.T(Name,Qty) Values('A',2); an empty table name or empty
        /// dictionary gives an empty string.
        /// </summary>
        public string PrepareInsertQuery(string tableName, Dictionary<string, object> dict)
        {
            if (!string.IsNullOrEmpty(tableName))
            {
                if (dict.Count() > 0)
                {
                    return string.Format("Insert into dbo." + tableName + "({0}) Values({1})"
                       , list<string>(dict.Keys), list<object>(dict.Values));
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Column names come from the first dictionary only, so every dictionary must hold the same
        /// keys in the same order; two rows give Values(1,2),(3,4).
        /// </summary>
        public string PrepareInsertQueryForCollection(string tableName, List<Dictionary<string, object>> dictList)
        {
            if (!string.IsNullOrEmpty(tableName))
            {
                if (dictList.Count() > 0)
                {
                    string valuesStr = string.Empty;
                    for (int i = 0; i < dictList.Count(); i++)
                    {
                        var list = this.list<object>(dictList[i].Values);

                        if (!string.IsNullOrEmpty(valuesStr))
                            valuesStr = valuesStr + ",(" + list + ")";
                        else
                            valuesStr = valuesStr + "(" + list + ")";
                    }

                    return "Insert into dbo." + tableName + "(" + this.list<string>(dictList[0].Keys) + ") Values"
                        + valuesStr
                        ;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Joins items with commas and no spaces; null items become empty text, and a null sequence
        /// gives an empty string.
        /// </summary>
        public string list<T>(IEnumerable<T> enumerable)
        {
            if (enumerable != null)
            {
                var l = new List<T>(enumerable);
                return string.Join<T>(",", l.ToArray());
            }
            else
                return string.Empty;
        }

        /// <summary>
        /// Builds Key=Value pairs joined by commas and appends condition verbatim, so the caller
        /// supplies the whole where clause; a null value leaves Key= with nothing after it.
        /// </summary>
        public string PrepareUpdateQuery(string tableName, Dictionary<string, object> dict, string condition)
        {
            if (dict.Count > 0)
            {
                List<string> arrs = new List<string>();
                for (int i = 0; i < dict.Count(); i++)
                {
                    var kvp = dict.ElementAt(i);
                    arrs.Add(kvp.Key + "=" + kvp.Value?.ToString());
                }
                string str = list(arrs);
                return " Update dbo." + tableName + " Set " + str + " " + condition;
            }
            else return string.Empty;
        }

        /// <summary>
        /// A null value becomes '' and it's becomes 'it''s'.
        /// </summary>
        public string GetStringValueForPosting(string value)
        {
            return "'" + (value ?? string.Empty).Replace("'", "''") + "'";
        }

        /// <summary>
        /// Gives the same result as GetStringValueForPosting for non-null text.
        /// </summary>
        public string GetStringValueForPostingNew(string value)
        {
            if (value.Contains("'"))
            {
                value = value.Replace("'", "''");
            }

            return "'" + value + "'";
        }
        /// <summary>
        /// this method will replaced the single quote values with double quote values, if the string 
        /// contains the single qoute.
        /// </summary>
        /// <param name="value"></param>
        /// <returns> the double quote values </returns>
        public string ReplaceSingleQuoteToDoubleQuoteInAString(string value)
        {
            if (value.Contains("'"))
            {
                value = value.Replace("'", "''");
            }

            return value;
        }
    }
}
