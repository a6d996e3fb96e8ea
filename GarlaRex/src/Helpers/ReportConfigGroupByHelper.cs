/*
 * Prepares report rows for grouped and filtered display. It reads column bindings, group-by keys,
 * summed value columns and filter conditions from configuration XML, and shows or collapses grid
 * columns to match. Rows arrive either as objects, which GetXElement turns into a ReportData
 * element of Data rows with one text attribute per property, or as such an element directly.
 * GetSummaryDataList then picks a nested summary method by key count, which emits one Data row per
 * key combination with the value columns totalled, while GroupingTheGivenListByUsingKeysAndValues
 * does the same grouping on objects by reflection. Conditions read by GetConditionsDataList are
 * applied one after another by its object overload, older ones through GetFilterList and
 * expression strings through GetAdvanceFilterList and GetAdvFilterList. The only state that lasts
 * between calls is the _andOccured flag used by the expression parser, plus the message helper
 * that reports its errors.
 */
using GarlaRex.ControlFactory;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using DevExpress.Xpf.Grid;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Xml.Linq;

namespace GarlaRex.Helpers
{
    /// <summary>
    /// Apart from _andOccured and the message helper, every method works only on its arguments and
    /// on new objects it creates. The visibility methods and FilterationProcess change the grid
    /// controls passed in, and the summary methods return new ReportData elements rather than
    /// editing the input.
    /// </summary>
    public class ReportConfigGroupByHelper
    {
        /// <summary>
        /// Shared by every call of GetAdvanceFilterList on this instance, including the recursive
        /// calls made for parenthesised groups. A new helper starts with it false.
        /// </summary>
        bool _andOccured = false;

        /// <summary>
        /// Used only in the catch block of GetAdvanceFilterList. An exception raised while a
        /// condition string is parsed or applied is shown there as an error message with its full
        /// text, and does not reach the caller.
        /// </summary>
        MSGHelper msh = new MSGHelper();
        /// <summary>
        /// The constructor adds nothing to the field initialisers, so each new instance starts with
        /// _andOccured false and its own message helper.
        /// </summary>
        public ReportConfigGroupByHelper()
        {

        }

        /// <summary>
        /// Returns the binding names of the report's columns. RNo, FromDate, ToDate and Party
        /// always come first. When no configuration is given, the Column elements one level inside
        /// the default list's children are used. The direct Column children of whichever element
        /// ends up in use are then added, so an entry can appear twice.
        /// </summary>
        public List<String> GetBindingMembersList(XElement configColumnsListXEle, XElement defaultColumnsList)
        {
            // The list is built fresh on each call, so repeated calls do not pile entries onto one
            // another.
            List<String> bindingMembersList = new List<string>();
            // These four fixed entries come first, so callers find them at indexes 0 to 3 even
            // when the configuration lists no columns at all.
            bindingMembersList.Add("RNo");
            bindingMembersList.Add("FromDate");
            bindingMembersList.Add("ToDate");
            bindingMembersList.Add("Party");

            // The parameter is replaced by the default list here, so the check below reads the
            // defaults in that case. A null default list as well raises a null reference.
            if (configColumnsListXEle == null)
            {
                configColumnsListXEle = defaultColumnsList;
                // Each child of the default root is treated as a group. Only its direct Column
                // children are read, and a child with no Column elements adds nothing.
                foreach (XElement element in configColumnsListXEle.Elements())
                {
                    if (element.HasElements)
                    {
                        var columsXele = element.Elements("Column").ToList();
                        if (columsXele != null && columsXele.Count > 0)
                        {
                            foreach (var colXEle in columsXele)
                            {
                                // Attribute("Binding") returns null for a Column without a Binding
                                // attribute, and reading Value on it then raises a null reference.
                                // Every Column element therefore needs this attribute.
                                bindingMembersList.Add(colXEle.Attribute("Binding").Value);
                            }
                        }
                    }
                }
            }

            // For a supplied configuration this is the only place columns are read. With the
            // defaults in use, any Column elements sitting directly under the default root are
            // added here after the nested ones, which is where a binding can be listed twice.
            if (configColumnsListXEle.HasElements)
            {
                // Elements("Column") matches only the name Column with no XML namespace, so column
                // elements in a namespace are not picked up.
                var columsXele = configColumnsListXEle.Elements("Column").ToList();
                if (columsXele != null && columsXele.Count > 0)
                {
                    foreach (var colXEle in columsXele)
                    {
                        // Values are added in document order and never sorted, so the column order
                        // of the configuration is kept after the four fixed names.
                        bindingMembersList.Add(colXEle.Attribute("Binding").Value);
                    }
                }
            }

            // Duplicates are not removed. A binding that also appears among the four fixed names,
            // or at both levels of the default list, shows up more than once.
            return bindingMembersList;
        }

        /// <summary>
        /// Collects ColumnName from direct GroupByKeysData children in document order. That order
        /// becomes the grouping order. An element without ColumnName raises a null reference.
        /// </summary>
        public List<string> GetKeysList(XElement element)
        {
            // The list is new on each call, and its order is the document order of the matching
            // children.
            List<String> keysList = new List<string>();
            // Only direct children are scanned. GroupByKeysData elements nested deeper are
            // ignored, and other names such as GroupByValuesData are skipped, so keys and values
            // can share one parent element.
            foreach (XElement keyItem in element.Elements())
            {
                // Name.ToString() gives "{namespace}local" for an element in an XML namespace, so
                // such an element does not equal the plain name here and is skipped.
                if (keyItem.Name.ToString().Equals("GroupByKeysData"))
                {
                    keysList.Add(keyItem.Attribute("ColumnName").Value);
                }
            }
            // An element with no matching children gives an empty list. GetSummaryDataList treats
            // that as the no-key case and reduces the rows to one totals row.
            return keysList;
        }

        /// <summary>
        /// Collects ColumnName from direct GroupByValuesData children. These are the columns that
        /// get summed.
        /// </summary>
        public List<string> GetValuesList(XElement element)
        {
            List<String> valuesList = new List<string>();
            // Values follow the same rules as GetKeysList: direct children only, matched on the
            // full name text, kept in document order.
            foreach (XElement valueItem in element.Elements())
            {
                if (valueItem.Name.ToString().Equals("GroupByValuesData"))
                {
                    // A GroupByValuesData element without ColumnName raises a null reference here,
                    // so every entry needs that attribute.
                    valuesList.Add(valueItem.Attribute("ColumnName").Value);
                }
            }
            // The names returned are matched against Data attribute names in the summary methods
            // and against property names in GetFinalGroupByList. They must be spelled exactly as
            // those names, including case.
            return valuesList;
        }

        /// <summary>
        /// Shows only columns whose BindingMember is in the list and collapses the rest. The same
        /// grid is changed in place and returned. Every column must be an EntryDataGridTextColumn
        /// or the loop's cast fails.
        /// </summary>
        public StaticReportDataGrid GetReportColumnVisibilityforHeaderGrid(StaticReportDataGrid headerReport, List<string> keysValuesList)
        {
            List<string> visibleGridColumns = new List<string>();
            // The foreach casts each column to EntryDataGridTextColumn. A column of another type
            // raises InvalidCastException partway through, and the columns before it have already
            // been changed.
            foreach (EntryDataGridTextColumn entryCol in headerReport.Columns)
            {
                // List.Contains uses ordinal, case-sensitive equality, so "Amount" and "amount"
                // are treated as different columns.
                if (!keysValuesList.Contains(entryCol.BindingMember))
                {
                    // Columns outside the list are collapsed, so they take no layout space, not
                    // merely hidden.
                    entryCol.Visibility = Visibility.Collapsed;
                }
                else
                {
                    // Only a collapsed column is made visible again. A column set to Hidden stays
                    // Hidden even when its binding is in the list.
                    if (entryCol.Visibility == Visibility.Collapsed)
                        entryCol.Visibility = Visibility.Visible;
                }
            }
            // The grid passed in already carries the changes. Returning it only lets callers chain
            // the call.
            return headerReport;
        }

        /// <summary>
        /// Like the header version, but matches on the column's Binding path. Columns with no
        /// Binding are left as they are. The Binding must be a WPF Binding, since the as-cast
        /// result is used without a check.
        /// </summary>
        public StaticReportDataGrid GetReportColumnVisibilityForBodyGrid(StaticReportDataGrid dgReport, List<string> keysValuesList)
        {
            List<string> visibleGridColumns = new List<string>();
            // Each column must be an EntryDataGridTextColumn here too, or the cast in the foreach
            // fails.
            foreach (EntryDataGridTextColumn entryCol in dgReport.Columns)
            {
                // A column without a Binding keeps whatever visibility it already had, visible or
                // collapsed.
                if (entryCol.Binding != null)
                {
                    // Path.Path is the full property path text. A column bound to "Party.Name"
                    // matches only if the list holds "Party.Name" itself, not "Party" or "Name". A
                    // Binding of another kind makes the as-cast give null, and reading Path then
                    // raises a null reference.
                    if (!keysValuesList.Contains((entryCol.Binding as Binding).Path.Path.ToString()))
                    {
                        entryCol.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        if (entryCol.Visibility == Visibility.Collapsed)
                            entryCol.Visibility = Visibility.Visible;
                    }
                }
            }
            // The body grid is changed in place, and the same instance is returned.
            return dgReport;
        }

        /// <summary>
        /// Footer counterpart of the header version, matched on BindingMember.
        /// </summary>
        public EntryFooterDataGrid GetReportColumnVisibilityForFooterGrid(EntryFooterDataGrid dgFooter, List<string> keysValuesList)
        {
            List<string> visibleGridColumns = new List<string>();
            // The footer grid's columns must all be EntryDataGridTextColumn, as in the header
            // version, or the cast raises InvalidCastException.
            foreach (EntryDataGridTextColumn entryCol in dgFooter.Columns)
            {
                // Matching is on BindingMember with case-sensitive equality, so the footer needs
                // the same key and value names as the header to line up with it.
                if (!keysValuesList.Contains(entryCol.BindingMember))
                {
                    entryCol.Visibility = Visibility.Collapsed;
                }
                else
                {
                    // A column set to Hidden is left Hidden. Only collapsed columns are brought
                    // back.
                    if (entryCol.Visibility == Visibility.Collapsed)
                        entryCol.Visibility = Visibility.Visible;
                }
            }
            // The returned footer is the instance passed in, already updated.
            return dgFooter;
        }

        /// <summary>
        /// Builds a ReportData element with one Data child per item and one attribute per public
        /// property. Values are formatted by GetPropertyValue, so master-data properties hold names
        /// and dates hold dd-MM-yyyy text.
        /// </summary>
        private XElement GetXElement(IEnumerable<object> list)
        {
            List<XElement> rootElementsList = new List<XElement>();
            // Items may be of different types. Each row's attributes come from its own runtime
            // type, so rows can carry different attribute sets, while the summary methods later
            // take the column names from the first row only.
            foreach (var item in list)
            {
                XElement rootEle = new XElement("Data");
                // GetProperties with no arguments returns the public properties, static ones
                // included. The attribute order follows the order this call returns them in.
                PropertyInfo[] pinfo = item.GetType().GetProperties();
                foreach (PropertyInfo p in pinfo)
                {
                    if (!String.IsNullOrEmpty(p.Name))
                    {
                        // The name is looked up again on the item's type inside GetPropertyValue,
                        // which picks a formatting branch from the property's type name.
                        var pval = GetPropertyValue(item, p.Name);

                        // XAttribute does not accept a null value. GetPropertyValue returns text
                        // instead, and its final Convert.ToString gives an empty string for a null
                        // value, so a null reference on the row produces an empty attribute.
                        rootEle.Add(new XAttribute(p.Name, pval));
                    }
                }
                // Each item becomes exactly one Data element, so the element keeps the row count
                // and order of the input sequence.
                rootElementsList.Add(rootEle);
            }
            // The root is named ReportData and each child Data. Every summary method and
            // GetXAttributeNamesAndTypeDictionary expect exactly this shape.
            return new XElement("ReportData", rootElementsList);
        }

        /// <summary>
        /// Returns a display string for one property. Master-data types are matched by the type's
        /// short name only and give their Name. Party data gives the name from BaseData. Dates come
        /// back as dd-MM-yyyy, for example 5 March 2024 gives "05-03-2024". A property the type
        /// lacks gives an empty string.
        /// </summary>
        public string GetPropertyValue(Object obj, string pname)
        {
            // obj must not be null, since GetType on null raises a null reference. The lookup is
            // case-sensitive and finds public properties only.
            PropertyInfo prop = obj.GetType().GetProperty(pname);
            if (prop != null)
            {
                Type t = prop.PropertyType;
                // Any type named CommonMstData, in any namespace, takes this branch. The cast that
                // follows succeeds only for the PrivoLia type.
                if (t.Name == "CommonMstData")
                {
                    var subPropVal = (PrivoLia.CommonMstData)prop.GetValue(obj, null);
                    // A null value skips the return and falls through to the Convert.ToString at
                    // the end, which yields an empty string.
                    if (subPropVal != null)
                        return subPropVal.Name;
                }
                else if (t.Name == "PartyMstData")
                {
                    var subPropVal = (PrivoLia.PartyMstData)prop.GetValue(obj, null);
                    // A non-null PartyMstData whose BaseData is null raises a null reference here.
                    // A null PartyMstData falls through and yields an empty string.
                    if (subPropVal != null)
                        return subPropVal.BaseData.Name;
                }
                else if (t.Name == "ItemMstData")
                {
                    var subPropVal = (PrivoLia.ItemMstData)prop.GetValue(obj, null);
                    // Same handling as CommonMstData: the item's Name, or an empty string when the
                    // reference is null.
                    if (subPropVal != null)
                        return subPropVal.Name;
                }
                else if (t.Name == "DateTime")
                {
                    // The value goes through ToString and back to DateTime, so the round trip
                    // relies on the current culture reading its own date text.
                    return Convert.ToDateTime(prop.GetValue(obj, null).ToString()).ToString("dd-MM-yyyy");
                }
                // Other types print with Convert.ToString and the current culture, so decimals use
                // the culture's decimal separator. A nullable DateTime has the type name
                // Nullable`1 and also lands here, unformatted.
                return Convert.ToString(prop.GetValue(obj, null));
            }
            else
                return String.Empty;
        }

        /// <summary>
        /// Same as the overload above, except decimal properties are formatted with the user's
        /// preferred numeric format for the given number of decimal places.
        /// </summary>
        public string GetPropertyValue(Object obj, string pname,int noofDecimalPlaces)
        {
            // Apart from the decimal branch, this overload follows the same steps as the one
            // above. A change to one of the master-data branches needs the same change in both
            // methods.
            PropertyInfo prop = obj.GetType().GetProperty(pname);
            if (prop != null)
            {
                Type t = prop.PropertyType;
                if (t.Name == "CommonMstData")
                {
                    var subPropVal = (PrivoLia.CommonMstData)prop.GetValue(obj, null);
                    // A null CommonMstData returns nothing here. Control reaches the final
                    // Convert.ToString, which gives an empty string.
                    if (subPropVal != null)
                        return subPropVal.Name;
                }
                else if (t.Name == "PartyMstData")
                {
                    var subPropVal = (PrivoLia.PartyMstData)prop.GetValue(obj, null);
                    // BaseData must be set whenever the party reference is not null, or reading
                    // its Name raises a null reference.
                    if (subPropVal != null)
                        return subPropVal.BaseData.Name;
                }
                else if (t.Name == "ItemMstData")
                {
                    var subPropVal = (PrivoLia.ItemMstData)prop.GetValue(obj, null);
                    // A null item reference falls through to the empty-string result at the end of
                    // the method.
                    if (subPropVal != null)
                        return subPropVal.Name;
                }
                else if (t.Name == "Decimal")
                {
                    // Only non-nullable decimal properties reach this branch, because a nullable
                    // decimal reports the type name Nullable`1. The value goes to text and is
                    // parsed back, both with the current culture.
                    decimal val;
                    var resVal = decimal.TryParse(prop.GetValue(obj, null).ToString(), out val);
                    if (resVal)
                    {
                        // The format string comes from VoucherDataHelper for noofDecimalPlaces. If
                        // the value does not parse, the plain ToString text is returned instead.
                        string numFormatStr = new VoucherDataHelper().GetUserPreferedNumericFormatString(noofDecimalPlaces);
                        // The result depends on both the format string returned for
                        // noofDecimalPlaces and the current culture. The same value can therefore
                        // print differently on machines with different regional settings.
                        return val.ToString(numFormatStr);
                    }
                    // Reached only when the culture's own text for the value fails to parse, which
                    // returns that text unformatted.
                    return prop.GetValue(obj, null).ToString();
                }
                else if (t.Name == "DateTime")
                {
                    // Same dd-MM-yyyy output as the overload without decimal places.
                    // noofDecimalPlaces affects decimal properties only.
                    return Convert.ToDateTime(prop.GetValue(obj, null).ToString()).ToString("dd-MM-yyyy");
                }
                // Int32, Double and other numeric types take this path and print with plain
                // Convert.ToString, ignoring noofDecimalPlaces.
                return Convert.ToString(prop.GetValue(obj, null));
            }
            else
                return String.Empty;
        }


        /// <summary>
        /// Groups the Data elements of a ReportData element by up to ten key attributes, in the
        /// order of keysList, and totals the value attributes. With more than ten keys no case
        /// matches and the input element is returned unchanged.
        /// </summary>
        public XElement GetSummaryDataList(XElement dataXEle, List<string> keysList, List<string> valuesList)
        {
            // Not read by the switch below.
            List<XElement> dataXEleList = dataXEle.Elements().ToList();

            // Each summary method reads keysList by fixed indexes 0 to count minus 1 in its nested
            // loops, so the method must match the key count exactly.
            switch (keysList.Count)
            {
                case 0:
                    // With no keys the rows collapse into one Data row of totals, and keysList is
                    // not read.
                    dataXEle = Get0KeysSummaryReportDataXElement(dataXEle, keysList, valuesList);
                    // List of Sum only(No groups)
                    break;
                case 1:
                    // With one key, each distinct value of keysList[0] becomes one output row.
                    dataXEle = Get1KeysSummaryReportDataXElement(dataXEle, keysList, valuesList);

                    //List of Records group by one Key bindings
                    break;
                case 2:
                    // From two keys on, each extra key adds one nesting level, and the output rows
                    // are ordered by key 1, then key 2, and so on.
                    dataXEle = Get2KeysSummaryReportDataXElement(dataXEle, keysList, valuesList);
                    break;

                case 3:
                    dataXEle = Get3KeysSummaryReportDataXElement(dataXEle, keysList, valuesList);
                    break;
                case 4:
                    dataXEle = Get4KeysSummaryReportDataXElement(dataXEle, keysList, valuesList);
                    break;
                case 5:
                    dataXEle = Get5KeysSummaryReportDataXElement(dataXEle, keysList, valuesList);
                    break;
                case 6:
                    dataXEle = Get6KeysSummaryReportDataXElement(dataXEle, keysList, valuesList);
                    break;
                case 7:
                    dataXEle = Get7KeysSummaryReportDataXElement(dataXEle, keysList, valuesList);
                    break;
                case 8:
                    dataXEle = Get8KeysSummaryReportDataXElement(dataXEle, keysList, valuesList);
                    break;
                case 9:
                    dataXEle = Get9KeysSummaryReportDataXElement(dataXEle, keysList, valuesList);
                    break;
                case 10:
                    // Ten keys is the deepest level handled. The count of output rows is the
                    // number of distinct ten-key combinations that actually occur.
                    dataXEle = Get10KeysSummaryReportDataXElement(dataXEle, keysList, valuesList);
                    break;
            }
            // For zero to ten keys this is a new ReportData element and the input is left
            // untouched. For more keys it is the input element itself.
            return dataXEle;
        }

        /// <summary>
        /// Groups the objects by the keys in keysList order and returns one new object per distinct
        /// key combination, with the value properties summed. With no keys, or no rows, an empty
        /// list is returned.
        /// </summary>
        public List<object> GroupingTheGivenListByUsingKeysAndValues(IEnumerable<object> reportDataList, List<string> keysList, List<string> valuesList, object obj)
        {
            // obj is used only for its type. The results are new instances of that type, not the
            // rows passed in.
            List<object> finalDataList = new List<object>();
            // With no keys, the recursion never starts and the returned list is empty, even when
            // there are rows.
            if (keysList.Count > 0)
            {
                // Key values are compared as ToString text, so 1 and "1" fall in the same group. A
                // null key value raises an exception.
                List<string> firstKeysPropertyValuesDistinctList = reportDataList.Select(x => x.GetType().GetProperty(keysList[0]).GetValue(x, null).ToString()).Distinct().ToList();
                // The distinct list is empty only when reportDataList has no rows, and grouping is
                // then skipped.
                if (firstKeysPropertyValuesDistinctList != null && firstKeysPropertyValuesDistinctList.Count > 0)
                {
                    // When grouping by VoucherNo, MenuItemId is added as an extra innermost key.
                    // This changes the caller's own keysList, and the key is added again on every
                    // call with the same list.
                    if (keysList.Contains("VoucherNo"))
                    {
                        // If the row type has no MenuItemId property, GetProperty returns null in
                        // GetRec, and reading the value from it raises a null reference once the
                        // recursion reaches that level.
                        keysList.Add("MenuItemId");
                    }
                    // The recursion starts at depth 0 with the distinct first-key values. Results
                    // are appended to finalDataList in first-key order, then by each deeper key,
                    // in order of first appearance.
                    GetRec(reportDataList, firstKeysPropertyValuesDistinctList, keysList, 0, finalDataList, valuesList, obj);
                }
            }
            // Each object in the result stands for one distinct key combination and holds that
            // combination's summed values.
            return finalDataList;
        }

        /// <summary>
        /// Recursive step: i is the key depth. At each level the rows are split by keysList[i].
        /// Below the last key, each group is folded into one object by GetFinalGroupByList.
        /// </summary>
        private void GetRec(IEnumerable<object> reportDataList, List<string> distincList, List<string> keysList, int i, List<object> finalDataList, List<string> valuesList, object obj)
        {
            // For each distinct value, all rows of this level are scanned again with Where, so the
            // work at a level grows with rows times distinct values.
            foreach (string key1 in distincList)
            {
                // Matching uses the same ToString text from which distincList was built, so each
                // value in distincList finds at least one row. A null property value raises a null
                // reference at ToString.
                List<object> subList = reportDataList.Where(x => x.GetType().GetProperty(keysList[i]).GetValue(x, null).ToString().Equals(key1)).ToList();

                // A deeper key exists while Count is greater than i + 1. With keys A and B, i = 0
                // gives 2 > 1 and the method recurses with i = 1. There 2 > 2 fails, so the group
                // is folded into one object.
                if (keysList.Count() > i + 1)
                {
                    // The next key's distinct values are taken only from this group's rows, so
                    // combinations that never occur produce no group.
                    List<string> newDistinctList = subList.Select(x => x.GetType().GetProperty(keysList[i + 1]).GetValue(x, null).ToString()).Distinct().ToList();
                    int count = i + 1;
                    // finalDataList and valuesList are passed down unchanged, so every level
                    // appends to the one shared result list.
                    GetRec(subList, newDistinctList, keysList, count, finalDataList, valuesList, obj);
                }
                else
                {
                    if (subList != null && subList.Count > 0)
                    {
                        // The result objects are created as the type of obj, which is found by
                        // name among the loaded assemblies.
                        Type listItemType = GetTypeOfObject(obj);
                        // T is object here, so the cast inside GetFinalGroupByList succeeds for
                        // whatever instance Activator creates.
                        var finalList = GetFinalGroupByList<object>(subList, listItemType, valuesList, keysList);
                        if (finalList != null && finalList.Count > 0)
                        {
                            // Each complete key combination adds at most one object.
                            finalDataList.AddRange(finalList);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Finds the type with the same namespace and name in the first loaded assembly that has
        /// it. Returns null when none does, and GetFinalGroupByList then fails in CreateInstance.
        /// </summary>
        private Type GetTypeOfObject(object data)
        {
            // Name alone does not hold the outer type of a nested class. Assembly.GetType expects
            // "Outer+Inner" for those, so a nested row type is not found and null is returned.
            var clrName = data.GetType().Name;
            // Namespace is null for a type in the global namespace. The name then starts with a
            // dot and no assembly matches it.
            var namespaceName = data.GetType().Namespace;
            var fidClrName = namespaceName + "." + clrName;

            int i = 0;
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                ++i;
                // Assembly.GetType returns null when the name is absent, without throwing, so the
                // loop simply moves on to the next assembly.
                var t = assembly.GetType(fidClrName);
                if (t != (Type)null)
                {
                    // Assemblies are searched in the order GetAssemblies returns them. When two
                    // loaded assemblies define the same full name, the one found first is used.
                    return t;
                }
            }
            return null;
        }

        /// <summary>
        /// Builds one new dataType instance for the group. Decimal and Int32 value properties get
        /// their sums. String value properties get the sum of the entries that parse as decimals,
        /// stored back as text, so "1.5", "x" and "2" give "3.5". Key properties are copied from
        /// the group's first row. A group with no rows gives an empty list.
        /// </summary>
        public static List<T> GetFinalGroupByList<T>(List<object> subList, Type dataType, List<string> valuesList, List<string> keysList)
        {
            // The list holds at most one item: the folded result for this group.
            var finalList = new List<T>();
            T singleItem = default(T);

            if (subList != null && subList.Count > 0)
            {
                // Activator.CreateInstance needs a public parameterless constructor on dataType. A
                // null dataType raises ArgumentNullException.
                singleItem = (T)Activator.CreateInstance(dataType);

                // The value sums are recomputed for every key property found. The result is the
                // same each time. The item is added even when no key property exists on the type,
                // and it then holds only default values.
                foreach (var key in keysList)
                {
                    // Properties are looked up on the new instance's type. A key name that the
                    // type lacks is skipped, and no value is summed for that pass.
                    PropertyInfo keyXInfo = singleItem.GetType().GetProperty(key);
                    if (keyXInfo != null)
                    {
                        foreach (var value in valuesList)
                        {
                            // A value name that the type lacks is skipped, and nothing is written
                            // for it.
                            PropertyInfo valueInfo = singleItem.GetType().GetProperty(value);
                            if (valueInfo != null)
                            {
                                // Only the exact type names Decimal, Int32 and String are summed.
                                // Nullable decimals report Nullable`1, so those properties keep
                                // their default.
                                var valueType = valueInfo.PropertyType.Name.ToString();
                                if (valueType.Equals("Decimal"))
                                {
                                    // valueInfo comes from the new instance's type, so every row
                                    // in subList must be of that type or derive from it.
                                    singleItem.GetType().GetProperty(value).SetValue(singleItem, subList.Sum(x => Convert.ToDecimal(valueInfo.GetValue(x, null))), null);
                                }
                                else if (valueType.Equals("Int32"))
                                {
                                    // Convert.ToInt32 is applied to each value, and Enumerable.Sum
                                    // over int uses checked arithmetic, so a total beyond the
                                    // Int32 range raises OverflowException.
                                    singleItem.GetType().GetProperty(value).SetValue(singleItem, subList.Sum(x => Convert.ToInt32(valueInfo.GetValue(x, null))), null);
                                }
                                else if (valueType.Equals("String"))
                                {
                                    decimal sumValue = 0;
                                    foreach (var xItem in subList)
                                    {
                                        decimal val;
                                        // The value is read through each row's own type. A null
                                        // string value raises a null reference at ToString, and
                                        // parsing follows the current culture.
                                        if (decimal.TryParse(xItem.GetType().GetProperty(value).GetValue(xItem, null).ToString(), out val))
                                        {
                                            sumValue += val;
                                        }
                                    }
                                    // sumValue.ToString() uses the current culture, so in a
                                    // culture with a comma separator the total 3.5 is stored as
                                    // "3,5".
                                    singleItem.GetType().GetProperty(value).SetValue(singleItem, sumValue.ToString(), null);
                                }
                            }
                        }

                        // The key is read through the first row's type by property name, so the
                        // row may be of a different type from dataType as long as it has the
                        // property. All rows in the group share the same ToString text for each
                        // key.
                        keyXInfo.SetValue(singleItem, subList[0].GetType().GetProperty(keyXInfo.Name).GetValue(subList[0], null), null);
                    }

                }
                // The item is added once, after all keys have been processed, whether or not any
                // property was set on it.
                finalList.Add(singleItem);
            }
            // Empty only when subList was null or empty. Otherwise it holds exactly one item.
            return finalList;
        }

        /// <summary>
        /// Turns the objects into a ReportData element first, then summarises it as the XElement
        /// overload does. With more than ten keys, the ungrouped ReportData built from the objects
        /// is returned.
        /// </summary>
        public XElement GetSummaryDataList(IEnumerable<object> list, List<string> keysList, List<string> valuesList)
        {
            // GetXElement formats every property as text first. Master-data keys therefore group
            // by their Name and dates by dd-MM-yyyy text, so two different records that share a
            // name fall into one group.
            XElement dataXEle = GetXElement(list);
            List<XElement> dataXEleList = dataXEle.Elements().ToList();

            // The dispatch matches the XElement overload case for case. A new key count would need
            // a case added in both switches.
            switch (keysList.Count)
            {
                case 0:
                    dataXEle = Get0KeysSummaryReportDataXElement(dataXEle, keysList, valuesList);
                    // List of Sum only(No groups)
                    break;
                case 1:
                    dataXEle = Get1KeysSummaryReportDataXElement(dataXEle, keysList, valuesList);

                    //List of Records group by one Key bindings
                    break;
                case 2:
                    dataXEle = Get2KeysSummaryReportDataXElement(dataXEle, keysList, valuesList);
                    break;

                case 3:
                    dataXEle = Get3KeysSummaryReportDataXElement(dataXEle, keysList, valuesList);
                    break;
                case 4:
                    dataXEle = Get4KeysSummaryReportDataXElement(dataXEle, keysList, valuesList);
                    break;
                case 5:
                    dataXEle = Get5KeysSummaryReportDataXElement(dataXEle, keysList, valuesList);
                    break;
                case 6:
                    dataXEle = Get6KeysSummaryReportDataXElement(dataXEle, keysList, valuesList);
                    break;
                case 7:
                    dataXEle = Get7KeysSummaryReportDataXElement(dataXEle, keysList, valuesList);
                    break;
                case 8:
                    dataXEle = Get8KeysSummaryReportDataXElement(dataXEle, keysList, valuesList);
                    break;
                case 9:
                    dataXEle = Get9KeysSummaryReportDataXElement(dataXEle, keysList, valuesList);
                    break;
                case 10:
                    dataXEle = Get10KeysSummaryReportDataXElement(dataXEle, keysList, valuesList);
                    break;
            }
            // For zero to ten keys this is the summarised element. Beyond ten it is the
            // unsummarised ReportData built from the objects.
            return dataXEle;
        }

        /// <summary>
        /// Produces a single Data row holding totals over all rows. Value attributes get their
        /// decimal sum. Other attributes are blanked: zero when the first row's value was numeric,
        /// empty text otherwise. On an empty input the row has no attributes.
        /// </summary>
        private XElement Get0KeysSummaryReportDataXElement(XElement dataXEle, List<string> keysList, List<string> valuesList)
        {
            // A new element is built, so the input rows stay unchanged.
            XElement reportDataFinalXEle = new XElement("ReportData");

            // Column names and types come from the first Data row only. An attribute that appears
            // only in later rows is left out of the output.
            Dictionary<string, string> attributesNames = GetXAttributeNamesAndTypeDictionary(dataXEle);

            XElement dataInnerXEle = new XElement("Data");
            // Attributes are written in the order of the first row's attributes, so the totals row
            // keeps that row's column order.
            foreach (string attStr in attributesNames.Keys)
            {
                if (valuesList.Contains(attStr))
                {
                    // Descendants finds Data elements at any depth, so Data elements nested inside
                    // rows would be summed as well.
                    var dataXElesList = dataXEle.Descendants("Data").ToList();
                    // Convert.ToDecimal raises an exception on non-numeric text, and a Data
                    // element missing the attribute raises a null reference. Every row must
                    // therefore carry each value column as a number.
                    string sumVal = dataXElesList.Sum(y => Convert.ToDecimal(y.Attribute(attStr).Value)).ToString();
                    // decimal.ToString keeps the scale of the inputs, so "1.50" plus "2" gives
                    // "3.50". The text follows the current culture.
                    dataInnerXEle.Add(new XAttribute(attStr, sumVal));
                }
                else
                {
                    if (attributesNames[attStr] == "Decimal")
                    {
                        // decimal.Zero is written as the text "0".
                        dataInnerXEle.Add(new XAttribute(attStr, decimal.Zero));
                    }
                    else
                    {
                        // Columns judged non-numeric from the first row, such as names or dates,
                        // become empty text in the totals row.
                        dataInnerXEle.Add(new XAttribute(attStr, string.Empty));
                    }
                }
            }
            // The output always has exactly one Data child, even when there are no input rows.
            reportDataFinalXEle.Add(dataInnerXEle);
            return reportDataFinalXEle;
        }

        /// <summary>
        /// One output row per distinct value of the first key, in order of first appearance.
        /// Distinct keeps that order. For example, keys A,B,A give rows A then B.
        /// </summary>
        private XElement Get1KeysSummaryReportDataXElement(XElement dataXEle, List<string> keysList, List<string> valuesList)
        {
            XElement reportDataFinalXEle = new XElement("ReportData");

            // Column names and types come from the first row, as in the no-key summary, so every
            // output row has the same attribute set.
            Dictionary<string, string> attributesNames = GetXAttributeNamesAndTypeDictionary(dataXEle);

            // Attributes(name) skips rows that lack the key attribute. The Where on the next line,
            // however, reads the key from every row, and a row without it raises a null reference
            // there.
            var key1List = dataXEle.Descendants("Data").Attributes(keysList[0]).Select(x => x.Value).Distinct().ToList();

            // Output rows are written in the order of key1List, one per distinct value.
            foreach (string str in key1List)
            {
                XElement dataInnerXEle = new XElement("Data");
                // Each distinct key value scans all rows again, so the work grows with rows times
                // distinct values.
                var dataKeyElement1List = dataXEle.Descendants("Data").Where(x => x.Attribute(keysList[0]).Value.Equals(str)).ToList();
                foreach (string attStr in attributesNames.Keys)
                {
                    // The key column carries the group's value, the value columns carry sums over
                    // the group, and all other columns are blanked the same way as in the no-key
                    // summary.
                    if (attStr == keysList[0])
                    {
                        // The key column holds the group's own value text, exactly as it appeared
                        // in the input.
                        dataInnerXEle.Add(new XAttribute(attStr, str));
                    }
                    else if (valuesList.Contains(attStr))
                    {
                        // For Amount values 10, 5 and 2.5 on keys A, B and A, the A row's Amount
                        // is 12.5 and the B row's is 5. The sum is a decimal turned to culture
                        // text.
                        string sumVal = dataKeyElement1List.Sum(y => Convert.ToDecimal(y.Attribute(attStr).Value)).ToString();
                        dataInnerXEle.Add(new XAttribute(attStr, sumVal));
                    }
                    else
                    {
                        if (attributesNames[attStr] == "Decimal")
                        {
                            dataInnerXEle.Add(new XAttribute(attStr, decimal.Zero));
                        }
                        else
                        {
                            dataInnerXEle.Add(new XAttribute(attStr, string.Empty));
                        }
                    }
                }
                // One row is added per distinct first-key value, after all of its attributes are
                // set.
                reportDataFinalXEle.Add(dataInnerXEle);
            }
            // The result has as many Data rows as there are distinct first-key values, and none at
            // all for an empty input.
            return reportDataFinalXEle;
        }

        /// <summary>
        /// Same layout as the one-key summary, nested one level. Rows come out ordered by the first
        /// key, then the second, each in order of first appearance. A combination that never occurs
        /// produces no row.
        /// </summary>
        private XElement Get2KeysSummaryReportDataXElement(XElement dataXEle, List<string> keysList, List<string> valuesList)
        {
            XElement reportDataFinalXEle = new XElement("ReportData");

            Dictionary<string, string> attributesNames = GetXAttributeNamesAndTypeDictionary(dataXEle);

            // First-key values are taken from all rows, in order of first appearance.
            var key1List = dataXEle.Descendants("Data").Attributes(keysList[0]).Select(x => x.Value).Distinct().ToList();

            foreach (var key1 in key1List)
            {
                // dataKeyElement1List holds only the rows of this first-key value. The second-key
                // values and sums below are drawn from it.
                var dataKeyElement1List = dataXEle.Descendants("Data").Where(x => x.Attribute(keysList[0]).Value.Equals(key1)).ToList();
                // Rows keyed (A,x), (B,y), (A,y) give output rows (A,x), (A,y), (B,y). The output
                // is grouped by the first key even though B appeared before the second A.
                var key2List = dataKeyElement1List.Attributes(keysList[1]).Select(x => x.Value).Distinct().ToList();

                foreach (var key2 in key2List)
                {
                    XElement dataInnerXEle = new XElement("Data");
                    // This list never comes out empty, because key2 was taken from the rows of
                    // dataKeyElement1List.
                    var dataKeyElement2List = dataKeyElement1List.Where(x => x.Attribute(keysList[1]).Value.Equals(key2)).ToList();

                    foreach (string attStr in attributesNames.Keys)
                    {
                        // A column named both as a key and as a value is written as a key, since
                        // the key test comes first.
                        if (keysList.Contains(attStr))
                        {
                            // Any key attribute that is not the first must be the second here. The
                            // higher-key methods follow the same pattern, where the final else
                            // stands for the last key.
                            if (attStr.Equals(keysList[0]))
                            {
                                dataInnerXEle.Add(new XAttribute(attStr, key1));
                            }
                            else
                            {
                                dataInnerXEle.Add(new XAttribute(attStr, key2));
                            }
                        }
                        else if (valuesList.Contains(attStr))
                        {
                            // The sum covers only rows that match both key values, so each input
                            // row adds to exactly one output row.
                            string sumVal = dataKeyElement2List.Sum(y => Convert.ToDecimal(y.Attribute(attStr).Value)).ToString();
                            dataInnerXEle.Add(new XAttribute(attStr, sumVal));
                        }
                        else
                        {
                            if (attributesNames[attStr] == "Decimal")
                            {
                                dataInnerXEle.Add(new XAttribute(attStr, decimal.Zero));
                            }
                            else
                            {
                                dataInnerXEle.Add(new XAttribute(attStr, string.Empty));
                            }
                        }
                    }
                    // One row is added per existing combination of the two keys.
                    reportDataFinalXEle.Add(dataInnerXEle);
                }
            }
            // The row count equals the number of distinct key pairs present in the input.
            return reportDataFinalXEle;
        }

        /// <summary>
        /// Three nested key levels. Each level filters the previous level's rows, so the sums at
        /// the innermost level cover only rows matching all three keys.
        /// </summary>
        private XElement Get3KeysSummaryReportDataXElement(XElement dataXEle, List<string> keysList, List<string> valuesList)
        {
            XElement reportDataFinalXEle = new XElement("ReportData");

            Dictionary<string, string> attributesNames = GetXAttributeNamesAndTypeDictionary(dataXEle);

            // Only the first level reads all rows. Every deeper level reads the filtered list of
            // the level above.
            var key1List = dataXEle.Descendants("Data").Attributes(keysList[0]).Select(x => x.Value).Distinct().ToList();

            foreach (var key1 in key1List)
            {
                // A row lacking the first key attribute raises a null reference in this Where, as
                // in the one-key summary.
                var dataKeyElement1List = dataXEle.Descendants("Data").Where(x => x.Attribute(keysList[0]).Value.Equals(key1)).ToList();
                var key2List = dataKeyElement1List.Attributes(keysList[1]).Select(x => x.Value).Distinct().ToList();

                foreach (var key2 in key2List)
                {
                    // Each level's list is a subset of the one above. With keys Region, City and
                    // Shop, the innermost list holds rows where all three are fixed.
                    var dataKeyElement2List = dataKeyElement1List.Where(x => x.Attribute(keysList[1]).Value.Equals(key2)).ToList();
                    // Third-key values are gathered only within the current first and second key
                    // pair.
                    var key3List = dataKeyElement2List.Attributes(keysList[2]).Select(x => x.Value).Distinct().ToList();

                    foreach (var key3 in key3List)
                    {
                        XElement dataInnerXEle = new XElement("Data");

                        // dataKeyElement3List always holds at least one row, because key3 was
                        // taken from dataKeyElement2List.
                        var dataKeyElement3List = dataKeyElement2List.Where(x => x.Attribute(keysList[2]).Value.Equals(key3)).ToList();

                        foreach (string attStr in attributesNames.Keys)
                        {
                            // keysList.Contains scans the whole key list for each attribute of
                            // each output row.
                            if (keysList.Contains(attStr))
                            {
                                if (attStr.Equals(keysList[0]))
                                {
                                    dataInnerXEle.Add(new XAttribute(attStr, key1));
                                }
                                else if (attStr.Equals(keysList[1]))
                                {
                                    dataInnerXEle.Add(new XAttribute(attStr, key2));
                                }
                                else
                                {
                                    // The final else takes the third key. It is reached for any
                                    // key name that is not the first or second.
                                    dataInnerXEle.Add(new XAttribute(attStr, key3));
                                }
                            }
                            else if (valuesList.Contains(attStr))
                            {
                                // Convert.ToDecimal parses the attribute text with the current
                                // culture. A value column holding text such as "abc" in any row of
                                // the group raises FormatException.
                                string sumVal = dataKeyElement3List.Sum(y => Convert.ToDecimal(y.Attribute(attStr).Value)).ToString();
                                dataInnerXEle.Add(new XAttribute(attStr, sumVal));
                            }
                            else
                            {
                                if (attributesNames[attStr] == "Decimal")
                                {
                                    dataInnerXEle.Add(new XAttribute(attStr, decimal.Zero));
                                }
                                else
                                {
                                    dataInnerXEle.Add(new XAttribute(attStr, string.Empty));
                                }
                            }
                        }
                        // Rows are added as the innermost loop produces them, so the output is in
                        // depth-first key order.
                        reportDataFinalXEle.Add(dataInnerXEle);
                    }
                }
            }

            // The result holds one row per distinct three-key combination found in the input.
            return reportDataFinalXEle;
        }

        /// <summary>
        /// Four nested key levels, built the same way as the three-key summary.
        /// </summary>
        private XElement Get4KeysSummaryReportDataXElement(XElement dataXEle, List<string> keysList, List<string> valuesList)
        {
            XElement reportDataFinalXEle = new XElement("ReportData");

            Dictionary<string, string> attributesNames = GetXAttributeNamesAndTypeDictionary(dataXEle);

            // First-key values come from all rows. The three deeper levels each filter the list of
            // the level above.
            var key1List = dataXEle.Descendants("Data").Attributes(keysList[0]).Select(x => x.Value).Distinct().ToList();

            foreach (var key1 in key1List)
            {
                var dataKeyElement1List = dataXEle.Descendants("Data").Where(x => x.Attribute(keysList[0]).Value.Equals(key1)).ToList();
                var key2List = dataKeyElement1List.Attributes(keysList[1]).Select(x => x.Value).Distinct().ToList();

                foreach (var key2 in key2List)
                {
                    // Filtering by the second key works on rows already matched on the first, so
                    // each step narrows the set further.
                    var dataKeyElement2List = dataKeyElement1List.Where(x => x.Attribute(keysList[1]).Value.Equals(key2)).ToList();
                    var key3List = dataKeyElement2List.Attributes(keysList[2]).Select(x => x.Value).Distinct().ToList();

                    foreach (var key3 in key3List)
                    {
                        var dataKeyElement3List = dataKeyElement2List.Where(x => x.Attribute(keysList[2]).Value.Equals(key3)).ToList();
                        // Fourth-key values are collected only within the current three-key group,
                        // so absent combinations yield no row.
                        var key4List = dataKeyElement3List.Attributes(keysList[3]).Select(x => x.Value).Distinct().ToList();

                        foreach (var key4 in key4List)
                        {
                            XElement dataInnerXEle = new XElement("Data");
                            // This innermost list holds the rows matching all four key values and
                            // is never empty.
                            var dataKeyElement4List = dataKeyElement3List.Where(x => x.Attribute(keysList[3]).Value.Equals(key4)).ToList();

                            foreach (string attStr in attributesNames.Keys)
                            {
                                if (keysList.Contains(attStr))
                                {
                                    if (attStr.Equals(keysList[0]))
                                    {
                                        dataInnerXEle.Add(new XAttribute(attStr, key1));
                                    }
                                    else if (attStr.Equals(keysList[1]))
                                    {
                                        dataInnerXEle.Add(new XAttribute(attStr, key2));
                                    }
                                    else if (attStr.Equals(keysList[2]))
                                    {
                                        dataInnerXEle.Add(new XAttribute(attStr, key3));
                                    }
                                    else
                                    {
                                        // The final else stands for the fourth key. The first
                                        // three keys are matched by name above it.
                                        dataInnerXEle.Add(new XAttribute(attStr, key4));
                                    }
                                }
                                else if (valuesList.Contains(attStr))
                                {
                                    // Value columns are totalled over the rows matching all four
                                    // keys. Key columns carry the key text, and other columns are
                                    // blanked as in the no-key summary.
                                    string sumVal = dataKeyElement4List.Sum(y => Convert.ToDecimal(y.Attribute(attStr).Value)).ToString();
                                    dataInnerXEle.Add(new XAttribute(attStr, sumVal));
                                }
                                else
                                {
                                    if (attributesNames[attStr] == "Decimal")
                                    {
                                        dataInnerXEle.Add(new XAttribute(attStr, decimal.Zero));
                                    }
                                    else
                                    {
                                        dataInnerXEle.Add(new XAttribute(attStr, string.Empty));
                                    }
                                }
                            }
                            // Rows are added depth-first: all fourth-key rows of one three-key
                            // group come before the next group.
                            reportDataFinalXEle.Add(dataInnerXEle);

                        }
                    }
                }
            }
            // The row count is the number of distinct four-key combinations that occur.
            return reportDataFinalXEle;
        }

        /// <summary>
        /// Five nested key levels, built the same way as the three-key summary.
        /// </summary>
        private XElement Get5KeysSummaryReportDataXElement(XElement dataXEle, List<string> keysList, List<string> valuesList)
        {
            XElement reportDataFinalXEle = new XElement("ReportData");

            Dictionary<string, string> attributesNames = GetXAttributeNamesAndTypeDictionary(dataXEle);

            // The first key is read from all Data descendants, as in every summary method.
            var key1List = dataXEle.Descendants("Data").Attributes(keysList[0]).Select(x => x.Value).Distinct().ToList();

            foreach (var key1 in key1List)
            {
                // A row missing keysList[0] raises a null reference in this Where. Every row
                // therefore needs every key attribute.
                var dataKeyElement1List = dataXEle.Descendants("Data").Where(x => x.Attribute(keysList[0]).Value.Equals(key1)).ToList();
                var key2List = dataKeyElement1List.Attributes(keysList[1]).Select(x => x.Value).Distinct().ToList();

                foreach (var key2 in key2List)
                {
                    var dataKeyElement2List = dataKeyElement1List.Where(x => x.Attribute(keysList[1]).Value.Equals(key2)).ToList();
                    var key3List = dataKeyElement2List.Attributes(keysList[2]).Select(x => x.Value).Distinct().ToList();

                    foreach (var key3 in key3List)
                    {
                        var dataKeyElement3List = dataKeyElement2List.Where(x => x.Attribute(keysList[2]).Value.Equals(key3)).ToList();
                        var key4List = dataKeyElement3List.Attributes(keysList[3]).Select(x => x.Value).Distinct().ToList();

                        foreach (var key4 in key4List)
                        {
                            var dataKeyElement4List = dataKeyElement3List.Where(x => x.Attribute(keysList[3]).Value.Equals(key4)).ToList();
                            // Fifth-key values are drawn only from rows matching the first four
                            // keys.
                            var key5List = dataKeyElement4List.Attributes(keysList[4]).Select(x => x.Value).Distinct().ToList();

                            foreach (var key5 in key5List)
                            {
                                XElement dataInnerXEle = new XElement("Data");
                                // dataKeyElement5List holds the rows matching all five keys. Their
                                // value columns are summed below.
                                var dataKeyElement5List = dataKeyElement4List.Where(x => x.Attribute(keysList[4]).Value.Equals(key5)).ToList();

                                foreach (string attStr in attributesNames.Keys)
                                {
                                    if (keysList.Contains(attStr))
                                    {
                                        if (attStr.Equals(keysList[0]))
                                        {
                                            dataInnerXEle.Add(new XAttribute(attStr, key1));
                                        }
                                        else if (attStr.Equals(keysList[1]))
                                        {
                                            dataInnerXEle.Add(new XAttribute(attStr, key2));
                                        }
                                        else if (attStr.Equals(keysList[2]))
                                        {
                                            dataInnerXEle.Add(new XAttribute(attStr, key3));
                                        }
                                        else if (attStr.Equals(keysList[3]))
                                        {
                                            dataInnerXEle.Add(new XAttribute(attStr, key4));
                                        }
                                        else
                                        {
                                            // The final else stands for the fifth key.
                                            dataInnerXEle.Add(new XAttribute(attStr, key5));
                                        }
                                    }
                                    else if (valuesList.Contains(attStr))
                                    {
                                        // Each input row contributes to exactly one output row, so
                                        // the value totals across all output rows equal the totals
                                        // of the input.
                                        string sumVal = dataKeyElement5List.Sum(y => Convert.ToDecimal(y.Attribute(attStr).Value)).ToString();
                                        dataInnerXEle.Add(new XAttribute(attStr, sumVal));
                                    }
                                    else
                                    {
                                        // Non-key, non-value columns become "0" if the first input
                                        // row held a number there, or empty text otherwise.
                                        if (attributesNames[attStr] == "Decimal")
                                        {
                                            dataInnerXEle.Add(new XAttribute(attStr, decimal.Zero));
                                        }
                                        else
                                        {
                                            dataInnerXEle.Add(new XAttribute(attStr, string.Empty));
                                        }
                                    }
                                }
                                // Output order is depth-first over the five keys, each level in
                                // order of first appearance.
                                reportDataFinalXEle.Add(dataInnerXEle);
                            }
                        }
                    }
                }
            }
            // Each returned row is one distinct five-key combination present in the input.
            return reportDataFinalXEle;
        }

        /// <summary>
        /// Six nested key levels, built the same way as the three-key summary.
        /// </summary>
        private XElement Get6KeysSummaryReportDataXElement(XElement dataXEle, List<string> keysList, List<string> valuesList)
        {
            XElement reportDataFinalXEle = new XElement("ReportData");

            Dictionary<string, string> attributesNames = GetXAttributeNamesAndTypeDictionary(dataXEle);

            // The six-key version repeats the same pattern: distinct values per level, drawn from
            // the rows of the level above.
            var key1List = dataXEle.Descendants("Data").Attributes(keysList[0]).Select(x => x.Value).Distinct().ToList();

            foreach (var key1 in key1List)
            {
                var dataKeyElement1List = dataXEle.Descendants("Data").Where(x => x.Attribute(keysList[0]).Value.Equals(key1)).ToList();
                var key2List = dataKeyElement1List.Attributes(keysList[1]).Select(x => x.Value).Distinct().ToList();

                foreach (var key2 in key2List)
                {
                    // Each level's Where reads the key attribute from every row in its list. A
                    // missing attribute raises a null reference.
                    var dataKeyElement2List = dataKeyElement1List.Where(x => x.Attribute(keysList[1]).Value.Equals(key2)).ToList();
                    var key3List = dataKeyElement2List.Attributes(keysList[2]).Select(x => x.Value).Distinct().ToList();

                    foreach (var key3 in key3List)
                    {
                        var dataKeyElement3List = dataKeyElement2List.Where(x => x.Attribute(keysList[2]).Value.Equals(key3)).ToList();
                        var key4List = dataKeyElement3List.Attributes(keysList[3]).Select(x => x.Value).Distinct().ToList();

                        foreach (var key4 in key4List)
                        {
                            var dataKeyElement4List = dataKeyElement3List.Where(x => x.Attribute(keysList[3]).Value.Equals(key4)).ToList();
                            var key5List = dataKeyElement4List.Attributes(keysList[4]).Select(x => x.Value).Distinct().ToList();

                            foreach (var key5 in key5List)
                            {
                                var dataKeyElement5List = dataKeyElement4List.Where(x => x.Attribute(keysList[4]).Value.Equals(key5)).ToList();
                                // Sixth-key values come only from rows already matched on the
                                // first five keys.
                                var key6List = dataKeyElement5List.Attributes(keysList[5]).Select(x => x.Value).Distinct().ToList();

                                foreach (var key6 in key6List)
                                {
                                    XElement dataInnerXEle = new XElement("Data");
                                    // This innermost list is never empty, because key6 came from
                                    // dataKeyElement5List.
                                    var dataKeyElement6List = dataKeyElement5List.Where(x => x.Attribute(keysList[5]).Value.Equals(key6)).ToList();

                                    foreach (string attStr in attributesNames.Keys)
                                    {
                                        if (keysList.Contains(attStr))
                                        {
                                            if (attStr.Equals(keysList[0]))
                                            {
                                                dataInnerXEle.Add(new XAttribute(attStr, key1));
                                            }
                                            else if (attStr.Equals(keysList[1]))
                                            {
                                                dataInnerXEle.Add(new XAttribute(attStr, key2));
                                            }
                                            else if (attStr.Equals(keysList[2]))
                                            {
                                                dataInnerXEle.Add(new XAttribute(attStr, key3));
                                            }
                                            else if (attStr.Equals(keysList[3]))
                                            {
                                                dataInnerXEle.Add(new XAttribute(attStr, key4));
                                            }
                                            else if (attStr.Equals(keysList[4]))
                                            {
                                                dataInnerXEle.Add(new XAttribute(attStr, key5));
                                            }
                                            else
                                            {
                                                // The final else stands for the sixth key.
                                                dataInnerXEle.Add(new XAttribute(attStr, key6));
                                            }
                                        }
                                        else if (valuesList.Contains(attStr))
                                        {
                                            // Totals cover rows matching all six keys. The text
                                            // form follows the current culture.
                                            string sumVal = dataKeyElement6List.Sum(y => Convert.ToDecimal(y.Attribute(attStr).Value)).ToString();
                                            dataInnerXEle.Add(new XAttribute(attStr, sumVal));
                                        }
                                        else
                                        {
                                            if (attributesNames[attStr] == "Decimal")
                                            {
                                                dataInnerXEle.Add(new XAttribute(attStr, decimal.Zero));
                                            }
                                            else
                                            {
                                                dataInnerXEle.Add(new XAttribute(attStr, string.Empty));
                                            }
                                        }
                                    }
                                    // Rows are added depth-first, in order of first appearance at
                                    // each level.
                                    reportDataFinalXEle.Add(dataInnerXEle);
                                }
                            }
                        }
                    }
                }
            }
            // The returned element has one row per distinct six-key combination.
            return reportDataFinalXEle;
        }

        /// <summary>
        /// Seven nested key levels, built the same way as the three-key summary.
        /// </summary>
        private XElement Get7KeysSummaryReportDataXElement(XElement dataXEle, List<string> keysList, List<string> valuesList)
        {
            XElement reportDataFinalXEle = new XElement("ReportData");

            Dictionary<string, string> attributesNames = GetXAttributeNamesAndTypeDictionary(dataXEle);

            // Seven levels follow the same filtering chain. Each level reads keysList at the index
            // one below its number.
            var key1List = dataXEle.Descendants("Data").Attributes(keysList[0]).Select(x => x.Value).Distinct().ToList();

            foreach (var key1 in key1List)
            {
                var dataKeyElement1List = dataXEle.Descendants("Data").Where(x => x.Attribute(keysList[0]).Value.Equals(key1)).ToList();
                var key2List = dataKeyElement1List.Attributes(keysList[1]).Select(x => x.Value).Distinct().ToList();

                foreach (var key2 in key2List)
                {
                    var dataKeyElement2List = dataKeyElement1List.Where(x => x.Attribute(keysList[1]).Value.Equals(key2)).ToList();
                    var key3List = dataKeyElement2List.Attributes(keysList[2]).Select(x => x.Value).Distinct().ToList();

                    foreach (var key3 in key3List)
                    {
                        var dataKeyElement3List = dataKeyElement2List.Where(x => x.Attribute(keysList[2]).Value.Equals(key3)).ToList();
                        var key4List = dataKeyElement3List.Attributes(keysList[3]).Select(x => x.Value).Distinct().ToList();

                        foreach (var key4 in key4List)
                        {
                            // Filtering on the fourth key uses the rows already matched on the
                            // first three.
                            var dataKeyElement4List = dataKeyElement3List.Where(x => x.Attribute(keysList[3]).Value.Equals(key4)).ToList();
                            var key5List = dataKeyElement4List.Attributes(keysList[4]).Select(x => x.Value).Distinct().ToList();

                            foreach (var key5 in key5List)
                            {
                                var dataKeyElement5List = dataKeyElement4List.Where(x => x.Attribute(keysList[4]).Value.Equals(key5)).ToList();
                                var key6List = dataKeyElement5List.Attributes(keysList[5]).Select(x => x.Value).Distinct().ToList();

                                foreach (var key6 in key6List)
                                {
                                    var dataKeyElement6List = dataKeyElement5List.Where(x => x.Attribute(keysList[5]).Value.Equals(key6)).ToList();
                                    // Seventh-key values are collected within the current six-key
                                    // group only.
                                    var key7List = dataKeyElement6List.Attributes(keysList[6]).Select(x => x.Value).Distinct().ToList();

                                    foreach (var key7 in key7List)
                                    {
                                        XElement dataInnerXEle = new XElement("Data");
                                        // dataKeyElement7List holds the rows that match all seven
                                        // keys.
                                        var dataKeyElement7List = dataKeyElement6List.Where(x => x.Attribute(keysList[6]).Value.Equals(key7)).ToList();

                                        foreach (string attStr in attributesNames.Keys)
                                        {
                                            if (keysList.Contains(attStr))
                                            {
                                                if (attStr.Equals(keysList[0]))
                                                {
                                                    dataInnerXEle.Add(new XAttribute(attStr, key1));
                                                }
                                                else if (attStr.Equals(keysList[1]))
                                                {
                                                    dataInnerXEle.Add(new XAttribute(attStr, key2));
                                                }
                                                else if (attStr.Equals(keysList[2]))
                                                {
                                                    dataInnerXEle.Add(new XAttribute(attStr, key3));
                                                }
                                                else if (attStr.Equals(keysList[3]))
                                                {
                                                    dataInnerXEle.Add(new XAttribute(attStr, key4));
                                                }
                                                else if (attStr.Equals(keysList[4]))
                                                {
                                                    dataInnerXEle.Add(new XAttribute(attStr, key5));
                                                }
                                                else if (attStr.Equals(keysList[5]))
                                                {
                                                    dataInnerXEle.Add(new XAttribute(attStr, key6));
                                                }
                                                else
                                                {
                                                    // The final else stands for the seventh key.
                                                    dataInnerXEle.Add(new XAttribute(attStr, key7));
                                                }
                                            }
                                            else if (valuesList.Contains(attStr))
                                            {
                                                // A value column with non-numeric text in any
                                                // matching row raises FormatException here, which
                                                // this method does not catch.
                                                string sumVal = dataKeyElement7List.Sum(y => Convert.ToDecimal(y.Attribute(attStr).Value)).ToString();
                                                dataInnerXEle.Add(new XAttribute(attStr, sumVal));
                                            }
                                            else
                                            {
                                                if (attributesNames[attStr] == "Decimal")
                                                {
                                                    dataInnerXEle.Add(new XAttribute(attStr, decimal.Zero));
                                                }
                                                else
                                                {
                                                    dataInnerXEle.Add(new XAttribute(attStr, string.Empty));
                                                }
                                            }
                                        }
                                        // Rows are added depth-first over the seven keys.
                                        reportDataFinalXEle.Add(dataInnerXEle);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // The result has one row per distinct seven-key combination.
            return reportDataFinalXEle;
        }

        /// <summary>
        /// Eight nested key levels, built the same way as the three-key summary.
        /// </summary>
        private XElement Get8KeysSummaryReportDataXElement(XElement dataXEle, List<string> keysList, List<string> valuesList)
        {
            XElement reportDataFinalXEle = new XElement("ReportData");

            Dictionary<string, string> attributesNames = GetXAttributeNamesAndTypeDictionary(dataXEle);

            // Eight levels, each reading keysList at the index one below its number, from
            // keysList[0] to keysList[7].
            var key1List = dataXEle.Descendants("Data").Attributes(keysList[0]).Select(x => x.Value).Distinct().ToList();

            foreach (var key1 in key1List)
            {
                var dataKeyElement1List = dataXEle.Descendants("Data").Where(x => x.Attribute(keysList[0]).Value.Equals(key1)).ToList();
                var key2List = dataKeyElement1List.Attributes(keysList[1]).Select(x => x.Value).Distinct().ToList();

                foreach (var key2 in key2List)
                {
                    var dataKeyElement2List = dataKeyElement1List.Where(x => x.Attribute(keysList[1]).Value.Equals(key2)).ToList();
                    var key3List = dataKeyElement2List.Attributes(keysList[2]).Select(x => x.Value).Distinct().ToList();

                    foreach (var key3 in key3List)
                    {
                        var dataKeyElement3List = dataKeyElement2List.Where(x => x.Attribute(keysList[2]).Value.Equals(key3)).ToList();
                        var key4List = dataKeyElement3List.Attributes(keysList[3]).Select(x => x.Value).Distinct().ToList();

                        foreach (var key4 in key4List)
                        {
                            var dataKeyElement4List = dataKeyElement3List.Where(x => x.Attribute(keysList[3]).Value.Equals(key4)).ToList();
                            // Fifth-key values come only from rows matched on the first four keys.
                            var key5List = dataKeyElement4List.Attributes(keysList[4]).Select(x => x.Value).Distinct().ToList();

                            foreach (var key5 in key5List)
                            {
                                var dataKeyElement5List = dataKeyElement4List.Where(x => x.Attribute(keysList[4]).Value.Equals(key5)).ToList();
                                var key6List = dataKeyElement5List.Attributes(keysList[5]).Select(x => x.Value).Distinct().ToList();

                                foreach (var key6 in key6List)
                                {
                                    var dataKeyElement6List = dataKeyElement5List.Where(x => x.Attribute(keysList[5]).Value.Equals(key6)).ToList();
                                    var key7List = dataKeyElement6List.Attributes(keysList[6]).Select(x => x.Value).Distinct().ToList();

                                    foreach (var key7 in key7List)
                                    {
                                        var dataKeyElement7List = dataKeyElement6List.Where(x => x.Attribute(keysList[6]).Value.Equals(key7)).ToList();
                                        // Eighth-key values are collected only within the current
                                        // seven-key group.
                                        var key8List = dataKeyElement7List.Attributes(keysList[7]).Select(x => x.Value).Distinct().ToList();

                                        foreach (var key8 in key8List)
                                        {
                                            XElement dataInnerXEle = new XElement("Data");
                                            // This innermost list is never empty, because key8
                                            // came from dataKeyElement7List.
                                            var dataKeyElement8List = dataKeyElement7List.Where(x => x.Attribute(keysList[7]).Value.Equals(key8)).ToList();

                                            foreach (string attStr in attributesNames.Keys)
                                            {
                                                if (keysList.Contains(attStr))
                                                {
                                                    if (attStr.Equals(keysList[0]))
                                                    {
                                                        dataInnerXEle.Add(new XAttribute(attStr, key1));
                                                    }
                                                    else if (attStr.Equals(keysList[1]))
                                                    {
                                                        dataInnerXEle.Add(new XAttribute(attStr, key2));
                                                    }
                                                    else if (attStr.Equals(keysList[2]))
                                                    {
                                                        dataInnerXEle.Add(new XAttribute(attStr, key3));
                                                    }
                                                    else if (attStr.Equals(keysList[3]))
                                                    {
                                                        dataInnerXEle.Add(new XAttribute(attStr, key4));
                                                    }
                                                    else if (attStr.Equals(keysList[4]))
                                                    {
                                                        dataInnerXEle.Add(new XAttribute(attStr, key5));
                                                    }
                                                    else if (attStr.Equals(keysList[5]))
                                                    {
                                                        dataInnerXEle.Add(new XAttribute(attStr, key6));
                                                    }
                                                    else if (attStr.Equals(keysList[6]))
                                                    {
                                                        dataInnerXEle.Add(new XAttribute(attStr, key7));
                                                    }
                                                    else
                                                    {
                                                        // The final else stands for the eighth key.
                                                        dataInnerXEle.Add(new XAttribute(attStr, key8));
                                                    }
                                                }
                                                else if (valuesList.Contains(attStr))
                                                {
                                                    // Totals cover only rows matching all eight keys.
                                                    string sumVal = dataKeyElement8List.Sum(y => Convert.ToDecimal(y.Attribute(attStr).Value)).ToString();
                                                    dataInnerXEle.Add(new XAttribute(attStr, sumVal));
                                                }
                                                else
                                                {
                                                    if (attributesNames[attStr] == "Decimal")
                                                    {
                                                        dataInnerXEle.Add(new XAttribute(attStr, decimal.Zero));
                                                    }
                                                    else
                                                    {
                                                        dataInnerXEle.Add(new XAttribute(attStr, string.Empty));
                                                    }
                                                }
                                            }
                                            // Output order is depth-first over all eight keys.
                                            reportDataFinalXEle.Add(dataInnerXEle);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // One row per distinct eight-key combination found in the input.
            return reportDataFinalXEle;
        }

        /// <summary>
        /// Nine nested key levels, built the same way as the three-key summary.
        /// </summary>
        private XElement Get9KeysSummaryReportDataXElement(XElement dataXEle, List<string> keysList, List<string> valuesList)
        {
            XElement reportDataFinalXEle = new XElement("ReportData");

            Dictionary<string, string> attributesNames = GetXAttributeNamesAndTypeDictionary(dataXEle);

            // Nine levels, reading keysList[0] to keysList[8] in turn.
            var key1List = dataXEle.Descendants("Data").Attributes(keysList[0]).Select(x => x.Value).Distinct().ToList();

            foreach (var key1 in key1List)
            {
                var dataKeyElement1List = dataXEle.Descendants("Data").Where(x => x.Attribute(keysList[0]).Value.Equals(key1)).ToList();
                var key2List = dataKeyElement1List.Attributes(keysList[1]).Select(x => x.Value).Distinct().ToList();

                foreach (var key2 in key2List)
                {
                    var dataKeyElement2List = dataKeyElement1List.Where(x => x.Attribute(keysList[1]).Value.Equals(key2)).ToList();
                    var key3List = dataKeyElement2List.Attributes(keysList[2]).Select(x => x.Value).Distinct().ToList();

                    foreach (var key3 in key3List)
                    {
                        var dataKeyElement3List = dataKeyElement2List.Where(x => x.Attribute(keysList[2]).Value.Equals(key3)).ToList();
                        var key4List = dataKeyElement3List.Attributes(keysList[3]).Select(x => x.Value).Distinct().ToList();

                        foreach (var key4 in key4List)
                        {
                            var dataKeyElement4List = dataKeyElement3List.Where(x => x.Attribute(keysList[3]).Value.Equals(key4)).ToList();
                            var key5List = dataKeyElement4List.Attributes(keysList[4]).Select(x => x.Value).Distinct().ToList();

                            foreach (var key5 in key5List)
                            {
                                var dataKeyElement5List = dataKeyElement4List.Where(x => x.Attribute(keysList[4]).Value.Equals(key5)).ToList();
                                // Sixth-key values come from rows already matched on the first
                                // five keys.
                                var key6List = dataKeyElement5List.Attributes(keysList[5]).Select(x => x.Value).Distinct().ToList();

                                foreach (var key6 in key6List)
                                {
                                    var dataKeyElement6List = dataKeyElement5List.Where(x => x.Attribute(keysList[5]).Value.Equals(key6)).ToList();
                                    var key7List = dataKeyElement6List.Attributes(keysList[6]).Select(x => x.Value).Distinct().ToList();

                                    foreach (var key7 in key7List)
                                    {
                                        var dataKeyElement7List = dataKeyElement6List.Where(x => x.Attribute(keysList[6]).Value.Equals(key7)).ToList();
                                        var key8List = dataKeyElement7List.Attributes(keysList[7]).Select(x => x.Value).Distinct().ToList();

                                        foreach (var key8 in key8List)
                                        {
                                            var dataKeyElement8List = dataKeyElement7List.Where(x => x.Attribute(keysList[7]).Value.Equals(key8)).ToList();
                                            // Ninth-key values are gathered only within the
                                            // current eight-key group.
                                            var key9List = dataKeyElement8List.Attributes(keysList[8]).Select(x => x.Value).Distinct().ToList();

                                            foreach (var key9 in key9List)
                                            {
                                                XElement dataInnerXEle = new XElement("Data");
                                                // dataKeyElement9List holds the rows matching all
                                                // nine keys.
                                                var dataKeyElement9List = dataKeyElement8List.Where(x => x.Attribute(keysList[8]).Value.Equals(key9)).ToList();

                                                foreach (string attStr in attributesNames.Keys)
                                                {
                                                    if (keysList.Contains(attStr))
                                                    {
                                                        if (attStr.Equals(keysList[0]))
                                                        {
                                                            dataInnerXEle.Add(new XAttribute(attStr, key1));
                                                        }
                                                        else if (attStr.Equals(keysList[1]))
                                                        {
                                                            dataInnerXEle.Add(new XAttribute(attStr, key2));
                                                        }
                                                        else if (attStr.Equals(keysList[2]))
                                                        {
                                                            dataInnerXEle.Add(new XAttribute(attStr, key3));
                                                        }
                                                        else if (attStr.Equals(keysList[3]))
                                                        {
                                                            dataInnerXEle.Add(new XAttribute(attStr, key4));
                                                        }
                                                        else if (attStr.Equals(keysList[4]))
                                                        {
                                                            dataInnerXEle.Add(new XAttribute(attStr, key5));
                                                        }
                                                        else if (attStr.Equals(keysList[5]))
                                                        {
                                                            dataInnerXEle.Add(new XAttribute(attStr, key6));
                                                        }
                                                        else if (attStr.Equals(keysList[6]))
                                                        {
                                                            dataInnerXEle.Add(new XAttribute(attStr, key7));
                                                        }
                                                        else if (attStr.Equals(keysList[7]))
                                                        {
                                                            dataInnerXEle.Add(new XAttribute(attStr, key8));
                                                        }
                                                        else
                                                        {
                                                            // The final else stands for the ninth key.
                                                            dataInnerXEle.Add(new XAttribute(attStr, key9));
                                                        }
                                                    }
                                                    else if (valuesList.Contains(attStr))
                                                    {
                                                        // Sums over the rows matching all nine keys, written
                                                        // as current-culture decimal text.
                                                        string sumVal = dataKeyElement9List.Sum(y => Convert.ToDecimal(y.Attribute(attStr).Value)).ToString();
                                                        dataInnerXEle.Add(new XAttribute(attStr, sumVal));
                                                    }
                                                    else
                                                    {
                                                        if (attributesNames[attStr] == "Decimal")
                                                        {
                                                            dataInnerXEle.Add(new XAttribute(attStr, decimal.Zero));
                                                        }
                                                        else
                                                        {
                                                            dataInnerXEle.Add(new XAttribute(attStr, string.Empty));
                                                        }
                                                    }
                                                }
                                                // Rows are added depth-first over the nine keys.
                                                reportDataFinalXEle.Add(dataInnerXEle);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // One row per distinct nine-key combination found in the input.
            return reportDataFinalXEle;
        }

        /// <summary>
        /// Ten nested key levels. This is the largest key count the dispatchers handle.
        /// </summary>
        private XElement Get10KeysSummaryReportDataXElement(XElement dataXEle, List<string> keysList, List<string> valuesList)
        {
            XElement reportDataFinalXEle = new XElement("ReportData");

            Dictionary<string, string> attributesNames = GetXAttributeNamesAndTypeDictionary(dataXEle);

            // Ten levels, reading keysList[0] to keysList[9]. This method requires exactly ten
            // keys.
            var key1List = dataXEle.Descendants("Data").Attributes(keysList[0]).Select(x => x.Value).Distinct().ToList();

            foreach (var key1 in key1List)
            {
                var dataKeyElement1List = dataXEle.Descendants("Data").Where(x => x.Attribute(keysList[0]).Value.Equals(key1)).ToList();
                var key2List = dataKeyElement1List.Attributes(keysList[1]).Select(x => x.Value).Distinct().ToList();

                foreach (var key2 in key2List)
                {
                    var dataKeyElement2List = dataKeyElement1List.Where(x => x.Attribute(keysList[1]).Value.Equals(key2)).ToList();
                    var key3List = dataKeyElement2List.Attributes(keysList[2]).Select(x => x.Value).Distinct().ToList();

                    foreach (var key3 in key3List)
                    {
                        var dataKeyElement3List = dataKeyElement2List.Where(x => x.Attribute(keysList[2]).Value.Equals(key3)).ToList();
                        var key4List = dataKeyElement3List.Attributes(keysList[3]).Select(x => x.Value).Distinct().ToList();

                        foreach (var key4 in key4List)
                        {
                            var dataKeyElement4List = dataKeyElement3List.Where(x => x.Attribute(keysList[3]).Value.Equals(key4)).ToList();
                            var key5List = dataKeyElement4List.Attributes(keysList[4]).Select(x => x.Value).Distinct().ToList();

                            foreach (var key5 in key5List)
                            {
                                var dataKeyElement5List = dataKeyElement4List.Where(x => x.Attribute(keysList[4]).Value.Equals(key5)).ToList();
                                var key6List = dataKeyElement5List.Attributes(keysList[5]).Select(x => x.Value).Distinct().ToList();

                                foreach (var key6 in key6List)
                                {
                                    // Filtering on the sixth key narrows the rows already matched
                                    // on the first five.
                                    var dataKeyElement6List = dataKeyElement5List.Where(x => x.Attribute(keysList[5]).Value.Equals(key6)).ToList();
                                    var key7List = dataKeyElement6List.Attributes(keysList[6]).Select(x => x.Value).Distinct().ToList();

                                    foreach (var key7 in key7List)
                                    {
                                        var dataKeyElement7List = dataKeyElement6List.Where(x => x.Attribute(keysList[6]).Value.Equals(key7)).ToList();
                                        var key8List = dataKeyElement7List.Attributes(keysList[7]).Select(x => x.Value).Distinct().ToList();

                                        foreach (var key8 in key8List)
                                        {
                                            var dataKeyElement8List = dataKeyElement7List.Where(x => x.Attribute(keysList[7]).Value.Equals(key8)).ToList();
                                            var key9List = dataKeyElement8List.Attributes(keysList[8]).Select(x => x.Value).Distinct().ToList();

                                            foreach (var key9 in key9List)
                                            {
                                                var dataKeyElement9List = dataKeyElement8List.Where(x => x.Attribute(keysList[8]).Value.Equals(key9)).ToList();
                                                // Tenth-key values are collected only within the
                                                // current nine-key group.
                                                var key10List = dataKeyElement9List.Attributes(keysList[9]).Select(x => x.Value).Distinct().ToList();

                                                foreach (var key10 in key10List)
                                                {
                                                    XElement dataInnerXEle = new XElement("Data");
                                                    // This innermost list is never empty, because key10
                                                    // came from dataKeyElement9List.
                                                    var dataKeyElement10List = dataKeyElement9List.Where(x => x.Attribute(keysList[9]).Value.Equals(key10)).ToList();

                                                    foreach (string attStr in attributesNames.Keys)
                                                    {
                                                        if (keysList.Contains(attStr))
                                                        {
                                                            if (attStr.Equals(keysList[0]))
                                                            {
                                                                dataInnerXEle.Add(new XAttribute(attStr, key1));
                                                            }
                                                            else if (attStr.Equals(keysList[1]))
                                                            {
                                                                dataInnerXEle.Add(new XAttribute(attStr, key2));
                                                            }
                                                            else if (attStr.Equals(keysList[2]))
                                                            {
                                                                dataInnerXEle.Add(new XAttribute(attStr, key3));
                                                            }
                                                            else if (attStr.Equals(keysList[3]))
                                                            {
                                                                dataInnerXEle.Add(new XAttribute(attStr, key4));
                                                            }
                                                            else if (attStr.Equals(keysList[4]))
                                                            {
                                                                dataInnerXEle.Add(new XAttribute(attStr, key5));
                                                            }
                                                            else if (attStr.Equals(keysList[5]))
                                                            {
                                                                dataInnerXEle.Add(new XAttribute(attStr, key6));
                                                            }
                                                            else if (attStr.Equals(keysList[6]))
                                                            {
                                                                dataInnerXEle.Add(new XAttribute(attStr, key7));
                                                            }
                                                            else if (attStr.Equals(keysList[7]))
                                                            {
                                                                dataInnerXEle.Add(new XAttribute(attStr, key8));
                                                            }
                                                            else if (attStr.Equals(keysList[8]))
                                                            {
                                                                dataInnerXEle.Add(new XAttribute(attStr, key9));
                                                            }
                                                            else
                                                            {
                                                                // The final else stands for the tenth key.
                                                                dataInnerXEle.Add(new XAttribute(attStr, key10));
                                                            }
                                                        }
                                                        else if (valuesList.Contains(attStr))
                                                        {
                                                            // Totals cover only rows that match all ten keys.
                                                            string sumVal = dataKeyElement10List.Sum(y => Convert.ToDecimal(y.Attribute(attStr).Value)).ToString();
                                                            dataInnerXEle.Add(new XAttribute(attStr, sumVal));
                                                        }
                                                        else
                                                        {
                                                            if (attributesNames[attStr] == "Decimal")
                                                            {
                                                                dataInnerXEle.Add(new XAttribute(attStr, decimal.Zero));
                                                            }
                                                            else
                                                            {
                                                                dataInnerXEle.Add(new XAttribute(attStr, string.Empty));
                                                            }
                                                        }
                                                    }
                                                    // Rows are added depth-first over the ten keys.
                                                    reportDataFinalXEle.Add(dataInnerXEle);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // One row per distinct ten-key combination found in the input.
            return reportDataFinalXEle;
        }

        /// <summary>
        /// Maps each attribute name to "Decimal" or "String", judged only from the first Data
        /// element's values. For example, "12.50" gives Decimal, while "A1" or an empty value gives
        /// String. A column numeric in later rows but blank in the first is treated as String. If
        /// there are no child elements, the map is empty and the summaries produce Data elements
        /// with no attributes.
        /// </summary>
        private Dictionary<string, string> GetXAttributeNamesAndTypeDictionary(XElement dataXEle)
        {
            Dictionary<string, string> attributesNames = new Dictionary<string, string>();
            // An element with no children skips the scan and yields an empty map.
            if (dataXEle.HasElements)
            {
                // First() is safe from an empty sequence only because HasElements was checked. The
                // scan reads direct children, while the summary methods read all Data descendants.
                var attributesList = dataXEle.Elements().First().Attributes().ToList();
                foreach (var att in attributesList)
                {
                    decimal value;
                    // TryParse uses the current culture. A value such as "1,234.50" counts as
                    // numeric in a culture that accepts that grouping.
                    if (decimal.TryParse(att.Value, out value))
                    {
                        // Dictionary.Add throws on a duplicate key, but XML does not allow an
                        // element to carry two attributes with the same name.
                        attributesNames.Add(att.Name.ToString(), "Decimal");
                    }
                    else
                    {
                        attributesNames.Add(att.Name.ToString(), "String");
                    }
                }
            }

            // The map's key order follows the first row's attribute order, and the summaries write
            // their columns in that order.
            return attributesNames;
        }

        /// <summary>
        /// Reads ConditionsData entries two levels below the root. An entry with a
        /// NewConditionFormat attribute is new-format, whatever the attribute's value. Its formula
        /// goes into Value and its Condition into BindingMember. Older entries are kept only when
        /// BindingMember, Criteria and Value are all present.
        /// </summary>
        public ObservableCollection<ReportConfigConditionsData> GetConditionsList(XElement configDataXEle)
        {
            ObservableCollection<ReportConfigConditionsData> configCondList = new ObservableCollection<ReportConfigConditionsData>();
            // Only the grandchildren of configDataXEle are scanned. ConditionsData elements
            // sitting directly under it are not read by this method.
            foreach (XElement ele in configDataXEle.Elements())
            {
                foreach (var xele in ele.Elements())
                {
                    // The full name text is compared, so a namespaced ConditionsData element is
                    // skipped.
                    if (xele.Name.ToString().Equals("ConditionsData"))
                    {
                        // A new condition object is made for each matching element. Entries that
                        // fail the old-format check are dropped without being added.
                        ReportConfigConditionsData condData = new ReportConfigConditionsData();
                        if (xele.Attribute("NewConditionFormat") != null)
                        {
                            // Only the exact text "True" sets the flag. "true" or "1" leave
                            // NewConditionFormat as the new object has it.
                            if (xele.Attribute("NewConditionFormat").Value == "True")
                                condData.NewConditionFormat = true;

                            // The new-format Condition text is stored in BindingMember, so callers
                            // read the condition from that property.
                            if (xele.Attribute("Condition") != null)
                                condData.BindingMember = xele.Attribute("Condition").Value;
                            
                            // The formula string is what GetAdvanceFilterList parses later,
                            // through the object overload of GetConditionsDataList.
                            if (xele.Attribute("ConditionFormula") != null)
                                condData.Value = xele.Attribute("ConditionFormula").Value;

                            // Added even when Condition and ConditionFormula are both absent,
                            // unlike GetConditionsDataList.
                            configCondList.Add(condData);
                        }
                        else
                        {
                            // An older entry missing any one of the three attributes is dropped
                            // entirely.
                            if (xele.Attribute("BindingMember") != null && xele.Attribute("Criteria") != null && xele.Attribute("Value") != null)
                            {
                                condData.BindingMember = xele.Attribute("BindingMember").Value;
                                condData.Criteria = xele.Attribute("Criteria").Value;
                                condData.Value = xele.Attribute("Value").Value;
                                // Values are stored as they appear, with no trimming or case
                                // change. GetFilterList matches Criteria by exact text.
                                configCondList.Add(condData);
                            }
                        }
                        
                    }
                }
            }
            // An ObservableCollection is returned, so a bound view sees later additions made to
            // it.
            return configCondList;
        }

        /// <summary>
        /// Reads ConditionsData entries that are direct children. New-format entries need a
        /// non-empty Condition and formula. Older entries need BindingMember and Criteria, while
        /// Value may be empty.
        /// </summary>
        public List<ReportConfigConditionsData> GetConditionsDataList(XElement dataXEle)
        {
            List<ReportConfigConditionsData> configCondList = new List<ReportConfigConditionsData>();
            // Unlike GetConditionsList, only direct children of dataXEle are read here.
            foreach (XElement ele in dataXEle.Elements())
            {
                if (ele.Name.ToString().Equals("ConditionsData"))
                {
                    ReportConfigConditionsData condData = new ReportConfigConditionsData();
                    if (ele.Attribute("NewConditionFormat") != null)
                    {
                        // As in GetConditionsList, only "True" sets NewConditionFormat.
                        if (ele.Attribute("NewConditionFormat").Value == "True")
                            condData.NewConditionFormat = true;

                        if (ele.Attribute("Condition") != null)
                            condData.BindingMember = ele.Attribute("Condition").Value;

                        if (ele.Attribute("ConditionFormula") != null)
                            condData.Value = ele.Attribute("ConditionFormula").Value;
                        // A new-format entry with an empty Condition or formula is dropped, so a
                        // blank formula never reaches GetAdvanceFilterList through this list.
                        if (!string.IsNullOrEmpty(condData.BindingMember) && !string.IsNullOrEmpty(condData.Value))
                            configCondList.Add(condData);
                    }
                    else
                    {
                        if (ele.Attribute("BindingMember") != null)
                            condData.BindingMember = ele.Attribute("BindingMember").Value;
                        if (ele.Attribute("Criteria") != null)
                            condData.Criteria = ele.Attribute("Criteria").Value;
                        if (ele.Attribute("Value") != null)
                            condData.Value = ele.Attribute("Value").Value;
                        // An older entry with Value="" passes here. GetFilterList's Contains test
                        // with an empty value then keeps every row, since any text contains the
                        // empty string.
                        if (!string.IsNullOrEmpty(condData.BindingMember) && !string.IsNullOrEmpty(condData.Criteria))
                            configCondList.Add(condData);
                    }
                }
            }
            // Conditions keep document order, and the object overload applies them in that order.
            return configCondList;
        }

        /// <summary>
        /// Applies the conditions in list order, each to the output of the one before, so separate
        /// conditions combine as AND. An empty conditions list returns all rows as a new list.
        /// </summary>
        public List<object> GetConditionsDataList(IEnumerable<object> dataXEle, List<ReportConfigConditionsData> conditionsList)
        {
            int i = 0;

            List<object> reportDataXeleList = new List<object>();

            // ToList makes a new list, so filtering never changes the caller's collection. The row
            // objects themselves are shared.
            reportDataXeleList = dataXEle.ToList();

            // Each condition narrows the output of the one before, so three conditions that each
            // keep half the rows can leave about an eighth.
            foreach (ReportConfigConditionsData condData in conditionsList)
            {
                // Older-format conditions go through GetFilterList. New-format ones carry their
                // whole expression in Value and are parsed from token 0. The end index returned in
                // i is not used here.
                if (!condData.NewConditionFormat)
                    reportDataXeleList = GetFilterList(condData, reportDataXeleList);
                else
                {
                    if (!string.IsNullOrEmpty(condData.Value))
                        reportDataXeleList = GetAdvanceFilterList(condData.Value, reportDataXeleList, 0, out i);
                }
            }

            // With an empty input sequence, the result is empty whatever the conditions.
            return reportDataXeleList;
        }

        /// <summary>
        /// Parses and applies one advanced condition string. The string is split on single spaces
        /// into tokens such as "Operator=And", "Operator=Or", "Operator=(", "BindingMember=Name",
        /// "Criteria=Contains" and "Value=abc". Tokens are read from index i onward, and the method
        /// calls itself for parenthesised groups. iCount returns the index where this call stopped,
        /// so the caller can go on from there. Rows that pass are gathered in andFilteredList. An
        /// "Or" step adds rows from orFilteredList that andFilteredList does not already hold.
        /// </summary>
        public List<object> GetAdvanceFilterList(string data, IEnumerable<object> reportDataXeleList, int i, out int iCount)
        {
            // An out parameter must be assigned on every path, the catch path included, so it is
            // set here first.
            iCount = i;

            // Splitting on a single space keeps empty entries, so two spaces in a row produce an
            // empty token, which the loop skips.
            string[] filterationstr = data.Split(' ');

            // orFilteredList is the pool that Or steps draw from. It only ever loses rows during
            // this pass.
            List<object> orFilteredList = reportDataXeleList.ToList();
            // andFilteredList is the result being built. It starts as all input rows, so a string
            // with no usable condition returns every row.
            List<object> andFilteredList = reportDataXeleList.ToList();

            try
            {
                if (filterationstr != null && filterationstr.Count() > 0)
                {
                    // Counts "(" tokens with no operator before them, whose groups are read in
                    // this pass; any other ")" closes the group this pass was called for.
                    int openGroups = 0;
                    // The loop starts at i rather than 0, so a nested call goes on from the token
                    // after its "(" within the same token array.
                    for (; i < filterationstr.Length; i++)
                    {
                        if (!string.IsNullOrEmpty(filterationstr[i]))
                        {
                            // When this pass was started for a group, the first unmatched ")" ends
                            // it. i stays on that token and is returned through iCount, so the
                            // caller's loop i++ steps past it.
                            if (filterationstr[i].Contains("Operator=)"))
                            {
                                if (openGroups == 0)
                                    break;
                                openGroups--;
                                continue;
                            }
                            string bindingMemberStr = string.Empty;
                            string criteriaStr = string.Empty;
                            string valueStr = string.Empty;

                            string operatorStr = string.Empty;

                            // Only And and Or are recognised here. Any other operator word leaves
                            // operatorStr empty, and the next condition is then treated like an
                            // And.
                            if (filterationstr[i].Contains("Operator=And") || filterationstr[i].Contains("Operator=Or"))
                            {
                                // Remove(0, 9) strips the nine characters of "Operator=", leaving
                                // "And" or "Or". i is then moved on so the same pass reads the
                                // token after the operator.
                                operatorStr = filterationstr[i].Remove(0, 9);
                                // When the operator is the last token, i moves past the end, the
                                // next index read raises IndexOutOfRangeException, and the catch
                                // reports it.
                                i++;
                            }
                            // A group token starts a nested pass over the same full string. The
                            // nested pass begins just after the "(" token and reports in i where
                            // it stopped. That keeps this loop from reading the group's tokens a
                            // second time.
                            if (filterationstr[i].Contains("Operator=("))
                            {
                                // The nested call receives the whole string again, not a
                                // substring, and uses the index to find its place.
                                string innerMemberStr = data;
                                if (operatorStr == "And" && !string.IsNullOrEmpty(innerMemberStr))
                                {
                                    // _andOccured is an instance field and is never reset here.
                                    // Once an "And" group has been seen, every later "Or" group on
                                    // this helper instance takes the else branch below, including
                                    // groups in later calls. Create a new helper when a fresh
                                    // parse is needed.
                                    if (!_andOccured)
                                        _andOccured = true;
                                    // i is moved past the "(" token before the nested call, and
                                    // the call writes back, through out i, the index where it
                                    // stopped.
                                    i++;
                                    // The group filters the current andFilteredList, so it narrows
                                    // the rows accepted so far. "A And (B Or C)" keeps rows that
                                    // pass A and also pass B or C.
                                    andFilteredList = GetAdvanceFilterList(innerMemberStr, andFilteredList, i, out i);
                                }
                                else if (operatorStr == "Or" && !string.IsNullOrEmpty(innerMemberStr))
                                {
                                    // Before any And group has been seen on this instance, an Or
                                    // group is evaluated on the pool with the accepted rows
                                    // removed.
                                    if (!_andOccured)
                                    {
                                        if (andFilteredList != null && andFilteredList.Count() > 0)
                                        {
                                            if (orFilteredList != null && orFilteredList.Count() > 0)
                                            {
                                                // Rows already accepted are taken out of the "or"
                                                // pool before the group is evaluated on what is
                                                // left. That way the AddRange below cannot add the
                                                // same row twice. For example, with 5 rows of which
                                                // 2 already match, the group sees only the other 3.
                                                foreach (object dr in andFilteredList)
                                                {
                                                    orFilteredList.Remove(dr);
                                                }
                                            }
                                        }
                                        i++;
                                        // The nested call starts with its own full copies of the
                                        // reduced pool. Whatever it accepts is appended to the
                                        // accepted rows, giving their union.
                                        andFilteredList.AddRange(GetAdvanceFilterList(innerMemberStr, orFilteredList, i, out i));
                                    }
                                    else
                                    {
                                        // Moves past the "(" token before the nested call, as in
                                        // the And branch.
                                        i++;
                                        // After an "And", the "or" group is evaluated on the "or"
                                        // pool. Rows that are also in andFilteredList
                                        // are then dropped from its result before it is appended.
                                        var orFilteredListMemeber = GetAdvanceFilterList(innerMemberStr, orFilteredList, i, out i);
                                        if (andFilteredList != null && andFilteredList.Count() > 0)
                                        {
                                            if (orFilteredListMemeber != null && orFilteredListMemeber.Count() > 0)
                                            {
                                                foreach (object dr in andFilteredList)
                                                {
                                                    orFilteredListMemeber.Remove(dr);
                                                }
                                            }
                                        }
                                        // With the overlap removed first, each row appears at most
                                        // once in the result of this step.
                                        andFilteredList.AddRange(orFilteredListMemeber);
                                    }
                                }
                                else
                                    openGroups++;
                            }
                            else
                            {
                                // Each simple condition is three tokens in a fixed order:
                                // BindingMember, Criteria, Value. The prefix lengths are 14, 9 and
                                // 6 characters. Each found token moves i on by one, except Value,
                                // which leaves i on its own token for the loop's i++. A missing
                                // token leaves its string empty, and the condition is then skipped
                                // by the checks below.
                                if (filterationstr[i].Contains("BindingMember="))
                                {
                                    // Remove(0, 14) drops "BindingMember=", so
                                    // "BindingMember=Amount" leaves "Amount", the property name
                                    // read from each row.
                                    bindingMemberStr = filterationstr[i].Remove(0, 14);
                                    i++;
                                }
                                if (filterationstr[i].Contains("Criteria="))
                                {
                                    // Remove(0, 9) drops "Criteria=", leaving a name such as
                                    // "Contains" or "Between" for GetAdvFilterList.
                                    criteriaStr = filterationstr[i].Remove(0, 9);
                                    i++;
                                }
                                if (filterationstr[i].Contains("Value="))
                                {
                                    // Remove(0, 6) drops "Value=". For the range criteria,
                                    // "Value=10&20" leaves "10&20".
                                    valueStr = filterationstr[i].Remove(0, 6);
                                    // Values cannot hold spaces because the string is split on
                                    // spaces. A space inside a value is written as "##", so
                                    // "Value=New##York" filters on "New York".
                                    valueStr = valueStr.Replace("##", " ");
                                }

                                // An "And" condition, or a first condition with no operator,
                                // narrows andFilteredList in place.
                                if (operatorStr == "And" || string.IsNullOrEmpty(operatorStr))
                                {
                                    // A condition with an empty part, such as "Value=", is
                                    // skipped: it neither narrows nor widens the rows.
                                    if (!String.IsNullOrEmpty(bindingMemberStr) && !string.IsNullOrEmpty(criteriaStr) && !string.IsNullOrEmpty(valueStr))
                                        andFilteredList = GetAdvFilterList(bindingMemberStr, criteriaStr, valueStr, andFilteredList);

                                }
                                else if (operatorStr == "Or")
                                {
                                    if (!String.IsNullOrEmpty(bindingMemberStr) && !string.IsNullOrEmpty(criteriaStr) && !string.IsNullOrEmpty(valueStr))
                                    {
                                        // For "Or", rows already in andFilteredList are first
                                        // removed from orFilteredList. The matches from the
                                        // remaining rows are then appended, so a row that passes
                                        // both branches appears once.
                                        if (andFilteredList != null && andFilteredList.Count() > 0 && orFilteredList != null && orFilteredList.Count() > 0)
                                        {
                                            foreach (object dr in andFilteredList)
                                            {
                                                orFilteredList.Remove(dr);
                                            }
                                        }

                                        // The removals from orFilteredList last for the rest of
                                        // this pass, so each later Or step draws from a smaller
                                        // pool.
                                        if (!String.IsNullOrEmpty(bindingMemberStr) && !string.IsNullOrEmpty(criteriaStr) && !string.IsNullOrEmpty(valueStr))
                                            andFilteredList.AddRange(GetAdvFilterList(bindingMemberStr, criteriaStr, valueStr, orFilteredList));

                                    }
                                }
                            }
                        }
                    }
                    // iCount is only set here when the loop ends normally. If an exception is
                    // raised, it keeps the start index given by the caller.
                    iCount = i;
                }
            }
            catch (Exception ex)
            {
                // Any exception ends the whole pass. The rows gathered up to that point are still
                // returned after the message, so a partly applied filter reaches the caller.
                msh.MessageBox(LandevelEnums.MessageType.Error, ex.ToString());
            }
            // The result may hold rows in a different order from the input, because Or matches are
            // appended after the rows accepted before them.
            return andFilteredList;
        }

        /// <summary>
        /// Applies one advanced criterion to the rows. Criterion names here have no spaces
        /// ("Startswith", "Greaterthan"), unlike GetFilterList. An unknown criterion name returns
        /// an empty list, so every row is dropped.
        /// </summary>
        public List<object> GetAdvFilterList(string bindingMember, string criteria, string value, IEnumerable<object> reportDataXeleList)
        {
            // Each branch builds a new list, and the input rows are not changed.
            List<object> filteredList = new List<object>();
            // Criterion names are compared with case-sensitive equality, so "contains" is not
            // recognised and yields an empty list.
            if (criteria.Equals("Contains"))
            {
                // Text tests compare lower-cased strings, so "ABC" contains "bc". The property is
                // read by reflection on each row's own type. A row whose type lacks the property,
                // or whose value is null, raises an exception.
                filteredList = reportDataXeleList.Where(x => x.GetType().GetProperty(bindingMember).GetValue(x, null).ToString().ToLower().Contains(value.ToLower())).ToList();
            }
            else if (criteria.Equals("Startswith"))
            {
                // ToLower uses the current culture, for both the row's text and the value.
                filteredList = reportDataXeleList.Where(x => x.GetType().GetProperty(bindingMember).GetValue(x, null).ToString().ToLower().StartsWith(value.ToLower())).ToList();
            }
            else if (criteria.Equals("Endswith"))
            {
                // Like Startswith, this is a lower-cased comparison on the property's ToString
                // text.
                filteredList = reportDataXeleList.Where(x => x.GetType().GetProperty(bindingMember).GetValue(x, null).ToString().ToLower().EndsWith(value.ToLower())).ToList();
            }
            else if (criteria.Equals("Greaterthan"))
            {
                decimal values;
                var resVal = decimal.TryParse(value, out values);

                // If the value does not parse as a decimal, the list stays empty and no row
                // passes. Rows whose property cannot be converted to decimal raise an exception.
                if (resVal)
                {
                    // Convert.ToDecimal on a string property parses it with the current culture.
                    // Text that is not a number raises FormatException, and a null value converts
                    // to 0.
                    filteredList = reportDataXeleList.Where(x => Convert.ToDecimal(x.GetType().GetProperty(bindingMember).GetValue(x, null)) > values).ToList();
                }
            }
            else if (criteria.Equals("Smallerthan"))
            {
                decimal values;
                var resVal = decimal.TryParse(value, out values);

                if (resVal)
                {
                    // Strictly smaller: a row equal to the value is dropped, just as Greaterthan
                    // drops it.
                    filteredList = reportDataXeleList.Where(x => Convert.ToDecimal(x.GetType().GetProperty(bindingMember).GetValue(x, null)) < values).ToList();
                }
            }
            else if (criteria.Equals("Equalsto"))
            {
                decimal values;
                var resVal = decimal.TryParse(value, out values);

                // A value that parses as a number compares numerically, so "5" matches 5.00. Any
                // other value compares as lower-cased text.
                if (resVal)
                {
                    filteredList = reportDataXeleList.Where(x => Convert.ToDecimal(x.GetType().GetProperty(bindingMember).GetValue(x, null)).Equals(values)).ToList();
                }
                else
                {
                    // ToString on a date property follows the current culture, so a date must be
                    // written in that culture's text form to match.
                    filteredList = reportDataXeleList.Where(x => x.GetType().GetProperty(bindingMember).GetValue(x, null).ToString().ToLower().Equals(value.ToLower())).ToList();
                }
            }
            else if (criteria.Equals("Notequalsto"))
            {
                decimal values;
                var resVal = decimal.TryParse(value, out values);

                if (resVal)
                {
                    // Numeric inequality, so "5" drops rows holding 5.00 as well as 5.
                    filteredList = reportDataXeleList.Where(x => !Convert.ToDecimal(x.GetType().GetProperty(bindingMember).GetValue(x, null)).Equals(values)).ToList();
                }
                else
                {
                    // Lower-cased text inequality is used when the value is not a number.
                    filteredList = reportDataXeleList.Where(x => !x.GetType().GetProperty(bindingMember).GetValue(x, null).ToString().ToLower().Equals(value.ToLower())).ToList();
                }
            }
            else if (criteria.Equals("Between"))
            {
                decimal value1;
                decimal value2;

                // Range values are written as "low&high". Both bounds are exclusive: "10&20" keeps
                // 10 < x < 20, so 10 and 20 themselves are dropped. A value with no '&' raises an
                // index exception on valuesList[1].
                string[] valuesList = value.Split('&');

                // "10&20" parses to value1 10 and value2 20. "abc&20" fails the parse, and no row
                // passes.
                if (decimal.TryParse(valuesList[0], out value1) && decimal.TryParse(valuesList[1], out value2))
                {
                    // Both bounds are compared as decimals read from the row. A reversed range
                    // such as "20&10" keeps no rows.
                    filteredList = reportDataXeleList.Where(x => Convert.ToDecimal(x.GetType().GetProperty(bindingMember).GetValue(x, null)) > value1 && Convert.ToDecimal(x.GetType().GetProperty(bindingMember).GetValue(x, null)) < value2).ToList();
                }
            }
            else if (criteria.Equals("Notbetween"))
            {
                decimal value1;
                decimal value2;

                string[] valuesList = value.Split('&');

                if (decimal.TryParse(valuesList[0], out value1) && decimal.TryParse(valuesList[1], out value2))
                {
                    // Also exclusive: "10&20" keeps x < 10 or x > 20. Rows equal to 10 or 20 pass
                    // neither Between nor Notbetween.
                    filteredList = reportDataXeleList.Where(x => Convert.ToDecimal(x.GetType().GetProperty(bindingMember).GetValue(x, null)) < value1 || Convert.ToDecimal(x.GetType().GetProperty(bindingMember).GetValue(x, null)) > value2).ToList();
                }
            }
            else if (criteria.Equals("Doesn'tcontains"))
            {
                // Lower-cased substring test, so rows whose value contains the given text are
                // dropped.
                filteredList = reportDataXeleList.Where(x => !x.GetType().GetProperty(bindingMember).GetValue(x, null).ToString().ToLower().Contains(value.ToLower())).ToList();
            }
            // Returns an empty list when the criterion is not recognised or a numeric value fails
            // to parse.
            return filteredList;
        }

        /// <summary>
        /// Applies one condition in the older format. Criterion names here contain spaces ("Starts
        /// with", "Greater than") and must match exactly, including case. Any other name returns an
        /// empty list. Text, numeric and range rules are the same as in GetAdvFilterList: ranges
        /// are split on '&amp;' and bounds are exclusive.
        /// </summary>
        public List<object> GetFilterList(ReportConfigConditionsData data, IEnumerable<object> reportDataXeleList)
        {
            // This method has no try block. Exceptions from the property reads reach the caller of
            // GetConditionsDataList.
            List<object> filteredList = new List<object>();
            // data.Criteria must not be null, since Equals called on a null criteria raises a null
            // reference.
            if (data.Criteria.Equals("Contains"))
            {
                // data.Value must not be null, since ToLower on a null Value raises a null
                // reference.
                filteredList = reportDataXeleList.Where(x => x.GetType().GetProperty(data.BindingMember).GetValue(x, null).ToString().ToLower().Contains(data.Value.ToLower())).ToList();
            }
            else if (data.Criteria.Equals("Starts with"))
            {
                filteredList = reportDataXeleList.Where(x => x.GetType().GetProperty(data.BindingMember).GetValue(x, null).ToString().ToLower().StartsWith(data.Value.ToLower())).ToList();
            }
            else if (data.Criteria.Equals("Ends with"))
            {
                filteredList = reportDataXeleList.Where(x => x.GetType().GetProperty(data.BindingMember).GetValue(x, null).ToString().ToLower().EndsWith(data.Value.ToLower())).ToList();
            }
            else if (data.Criteria.Equals("Greater than"))
            {
                decimal value;
                var resVal = decimal.TryParse(data.Value, out value);

                if (resVal)
                {
                    // Convert.ToDecimal on a value already of type decimal returns it unchanged.
                    // The row side parses with the current culture.
                    filteredList = reportDataXeleList.Where(x => Convert.ToDecimal(x.GetType().GetProperty(data.BindingMember).GetValue(x, null)) > Convert.ToDecimal(value)).ToList();
                }
            }
            else if (data.Criteria.Equals("Smaller than"))
            {
                decimal value;
                var resVal = decimal.TryParse(data.Value, out value);

                if (resVal)
                {
                    // Strictly smaller, so a row equal to the value is dropped.
                    filteredList = reportDataXeleList.Where(x => Convert.ToDecimal(x.GetType().GetProperty(data.BindingMember).GetValue(x, null)) < Convert.ToDecimal(value)).ToList();
                }
            }
            else if (data.Criteria.Equals("Equals to"))
            {
                decimal value;
                var resVal = decimal.TryParse(data.Value, out value);

                if (resVal)
                {
                    // Decimal equality ignores scale, so 5 and 5.00 are equal.
                    filteredList = reportDataXeleList.Where(x => Convert.ToDecimal(x.GetType().GetProperty(data.BindingMember).GetValue(x, null)).Equals(Convert.ToDecimal(value))).ToList();
                }
                else
                {
                    // The text fallback compares lower-cased ToString text, as in the advanced
                    // version.
                    filteredList = reportDataXeleList.Where(x => x.GetType().GetProperty(data.BindingMember).GetValue(x, null).ToString().ToLower().Equals(data.Value.ToLower())).ToList();
                }
            }
            else if (data.Criteria.Equals("Not equals to"))
            {
                decimal value;
                var resVal = decimal.TryParse(data.Value, out value);

                if (resVal)
                {
                    filteredList = reportDataXeleList.Where(x => !Convert.ToDecimal(x.GetType().GetProperty(data.BindingMember).GetValue(x, null)).Equals(Convert.ToDecimal(value))).ToList();
                }
                else
                {
                    // Rows whose lower-cased text differs from the value are kept.
                    filteredList = reportDataXeleList.Where(x => !x.GetType().GetProperty(data.BindingMember).GetValue(x, null).ToString().ToLower().Equals(data.Value.ToLower())).ToList();
                }
            }
            else if (data.Criteria.Equals("Between"))
            {
                decimal value1;
                decimal value2;

                string[] valuesList = data.Value.Split('&');

                if (decimal.TryParse(valuesList[0], out value1) && decimal.TryParse(valuesList[1], out value2))
                {
                    // Both bounds are exclusive, so a row equal to either bound fails the test.
                    filteredList = reportDataXeleList.Where(x => Convert.ToDecimal(x.GetType().GetProperty(data.BindingMember).GetValue(x, null)) > value1 && Convert.ToDecimal(x.GetType().GetProperty(data.BindingMember).GetValue(x, null)) < value2).ToList();
                }
            }
            else if (data.Criteria.Equals("Not between"))
            {
                decimal value1;
                decimal value2;

                string[] valuesList = data.Value.Split('&');

                if (decimal.TryParse(valuesList[0], out value1) && decimal.TryParse(valuesList[1], out value2))
                {
                    // A row is kept when it lies strictly outside the range on either side.
                    filteredList = reportDataXeleList.Where(x => Convert.ToDecimal(x.GetType().GetProperty(data.BindingMember).GetValue(x, null)) < value1 || Convert.ToDecimal(x.GetType().GetProperty(data.BindingMember).GetValue(x, null)) > value2).ToList();
                }
            }
            else if (data.Criteria.Equals("Doesn't contains"))
            {
                // Same lower-cased substring test as the advanced "Doesn'tcontains".
                filteredList = reportDataXeleList.Where(x => !x.GetType().GetProperty(data.BindingMember).GetValue(x, null).ToString().ToLower().Contains(data.Value.ToLower())).ToList();
            }
            // An empty list is returned for an unrecognised criterion or a numeric value that
            // fails to parse.
            return filteredList;
        }

        /// <summary>
        /// Turns off auto-filter and column filtering for grid columns whose configured entry has
        /// IsFiltered="0". Entries are looked up two levels below columnXele by Binding equal to
        /// FieldName, and the first match wins. A missing attribute or any other value leaves the
        /// column as it is.
        /// </summary>
        public void FilterationProcess(DevExpDynamicReportGridControl dg, XElement columnXele)
        {
            // Every column of dg.dgReport must be a DevExpGridTextColumn, or the foreach cast
            // raises InvalidCastException.
            foreach (DevExpGridTextColumn gridCol in dg.dgReport.Columns)
            {
                // Elements().Elements() reads grandchildren only, so entries placed directly under
                // columnXele are not found, unlike GetBindingMembersList, which reads both levels.
                // FieldName is compared with case-sensitive equality.
                var entryCol = columnXele.Elements().Elements().Where(x => x.Attribute("Binding") != null && x.Attribute("Binding").Value.Equals(gridCol.FieldName)).ToList();
                if (entryCol != null && entryCol.Count > 0)
                {
                    // Only the exact text "0" turns filtering off. This method never turns it back
                    // on, so a column already turned off stays off.
                    if (entryCol[0].Attribute("IsFiltered") != null && entryCol[0].Attribute("IsFiltered").Value.Equals("0"))
                    {
                        // AllowAutoFilter covers the column's auto-filter row cell, and
                        // AllowColumnFiltering covers its other filtering, so both are set to shut
                        // filtering off fully.
                        gridCol.AllowAutoFilter = false;
                        gridCol.AllowColumnFiltering = DevExpress.Utils.DefaultBoolean.False;
                    }
                }
            }
        }
    }
}
