/*
 * Filters the rows behind a WPF report grid by one column's filter text and returns the rows that
 * pass. GetAdvancedReportFilterList finds the grid column whose DesignName equals the search key.
 * It takes the criterion code from that column's ButtonContent and the filter text from filterDict
 * under the same key, then hands off to the date, numeric, master-data or plain-text filter
 * according to the column's DataType. Every filter reads row values by reflection on each row's
 * runtime type, so member names must match property names exactly. The master-data path goes down
 * into a nested object chosen by the column's TabName and tests one member named by
 * OnlyBindingMember. The class keeps no state; each call returns a new list, or the input itself
 * when no filter applies.
 */
using GarlaRex.ControlFactory;
using TalleTor.Constants;
using TalleTor.DataModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Controls;

namespace TalleTor.Helpers
{
    /// <summary>
    /// Holds no fields, so results depend only on the arguments of each call.
    /// </summary>
    public class ReportFilterHelper
    {
        /// <summary>
        /// Picks the row property and filter kind from the matching column and returns the filtered
        /// rows. It returns list untouched when the grid has no columns, no column has this
        /// DesignName, or the member paths computed below disagree.
        /// </summary>
        public IEnumerable<object> GetAdvancedReportFilterList(DataGrid dgBody,IEnumerable<object> list,string searchColmnString, Dictionary<string,string> filterDict)
        {            
            // Cast throws InvalidCastException if any grid column is not a
            // ReportDataGridTextColumnNew.
            List<ReportDataGridTextColumnNew> columns = dgBody.Columns.Cast<ReportDataGridTextColumnNew>().ToList();

            if (columns != null && columns.Count > 0)
            {
                string memberPath = string.Empty;
                // Placeholder so the later checks have an object to read when no column matches.
                // Its UserRequiredColumn of 0 and the empty colList then send the input back
                // unchanged.
                ReportDataGridTextColumnNew column = new ReportDataGridTextColumnNew();
                // DesignName is matched with a case-sensitive Equals, and only the first match is
                // used.
                List<ReportDataGridTextColumnNew> colList = columns.Where(x=>x.DesignName.Equals(searchColmnString)).ToList();
                string onlyBindingMember = string.Empty;
                if (colList != null && colList.Count > 0)
                {                        
                        var obj = colList[0];
                        column = obj;
                        // Without an OnlyBindingMember, master-data values are compared on their
                        // "Name" member.
                        if (string.IsNullOrEmpty(column.OnlyBindingMember))
                        {
                            onlyBindingMember = "Name";
                        }
                        else
                        {
                            onlyBindingMember = column.OnlyBindingMember;
                        }                
                    // A column with UserRequiredColumn of 1 reads the row property named by its
                    // DesignName instead of its SortMemberPath.
                    if (column.UserRequiredColumn == 1)
                    {
                        memberPath = column.DesignName;
                    }
                    else
                    {
                        // These simple types take the whole SortMemberPath, dots included, as the
                        // property name.
                        if (column.DataType == "Text" || column.DataType == "Qty" || column.DataType == "Rate" || column.DataType == "Amount" || column.DataType == "AmountText" || column.DataType == "Date" || column.DataType == "Int")
                        {
                            memberPath = column.SortMemberPath.ToString();
                        }
                        else
                        {
                            // Other types keep only the first segment, so "Party.Name" gives
                            // "Party". Split always returns at least one element, so the Count
                            // check always passes.
                            string[] splitValues = column.SortMemberPath.Split('.');
                            if (splitValues.Count() > 0)
                            {
                                memberPath = splitValues[0];
                            }
                        }
                    }
                }
                // For a required column memberPath was set to DesignName, so this check passes for
                // any matched column. The filterDict indexer throws KeyNotFoundException when it
                // has no entry for searchColmnString.
                if (column.UserRequiredColumn == 1)
                {
                    if (column.DesignName.Equals(memberPath))
                    {
                        if (column.DataType.Equals("Date"))
                        {
                            return GetDateFilterList(column.ButtonContent, list, memberPath, filterDict[searchColmnString]);
                        }
                        else if (column.DataType.Equals("CommonMstData") || column.DataType.Equals("PartyMstData") || column.DataType.Equals("ItemMstData"))
                        {
                            // Master-data columns read the row property named by
                            // DerivedColumnName, not by memberPath.
                            return GetOtherTypesOfFilterList(column.ButtonContent, list, column.DerivedColumnName, filterDict[searchColmnString], onlyBindingMember,column.TabName);                            
                        }
                        else if (column.DataType.Equals("Qty") || column.DataType.Equals("Rate") || column.DataType.Equals("Amount") || column.DataType.Equals("Int"))
                        {
                            return GetNumericFilterList(column.ButtonContent, list, memberPath, filterDict[searchColmnString]);
                        }
                        // Any other DataType, "Text" included, is matched as text.
                        return GetAdvancedStringFilterList(column.ButtonContent, list, memberPath, filterDict[searchColmnString]);
                    }
                }
                else if (colList.Count > 0)
                {
                    string oldValue = string.Empty;
                    // Recomputes the first segment of SortMemberPath to compare with the
                    // memberPath chosen above.
                    string[] splitValues = column.SortMemberPath.Split('.');
                    if (splitValues.Count() > 0)
                    {
                        oldValue = splitValues[0];
                    }
                    else
                    {
                        oldValue = column.SortMemberPath;
                    }
                    // For master-data types both sides are the first segment, so they match. For
                    // simple types they match only when SortMemberPath has no dot: "Qty" against
                    // "Qty" passes, while "Line.Qty" against "Line" fails and the list comes back
                    // unfiltered.
                    if (oldValue.Equals(memberPath))
                    {
                        if (column.DataType.Equals("Date"))
                        {
                            return GetDateFilterList(column.ButtonContent, list, memberPath, filterDict[searchColmnString]);
                        }
                        else if (column.DataType.Equals("CommonMstData") || column.DataType.Equals("PartyMstData") || column.DataType.Equals("ItemMstData"))
                        {
                            // Here the first path segment, not DerivedColumnName, names the row
                            // property that holds the master object.
                            return GetOtherTypesOfFilterList(column.ButtonContent, list, oldValue, filterDict[searchColmnString], onlyBindingMember, column.TabName);
                        }
                        else if (column.DataType.Equals("Qty") || column.DataType.Equals("Rate") || column.DataType.Equals("Amount") || column.DataType.Equals("Int"))
                        {
                            return GetNumericFilterList(column.ButtonContent, list, memberPath, filterDict[searchColmnString]);
                        }
                        return GetAdvancedStringFilterList(column.ButtonContent, list, memberPath, filterDict[searchColmnString]);
                    }
                }
            }
            // This is the caller's own sequence, not a copy.
            return list;            
        }

        /// <summary>
        /// Applies a text criterion to each row's property: "S" starts with, "E" ends with, "D"
        /// does not contain, and any other code means contains. Only the property text is
        /// lowercased, so filterValue must already be lowercase to match anything with capitals.
        /// </summary>
        public List<object> GetAdvancedStringFilterList(string filterCreteria,IEnumerable<object> list,string filterMember,string filterValue)
        {
            if (filterCreteria == "S")//starts with
            {
                // A row that lacks filterMember, or holds null in it, raises
                // NullReferenceException while the list is built.
                return list.Where(x => x.GetType().GetProperty(filterMember).GetValue(x, null).ToString().ToLower().StartsWith(filterValue)).ToList();
            }
            else if (filterCreteria == "E")//ends with
            {
                return list.Where(x => x.GetType().GetProperty(filterMember).GetValue(x, null).ToString().ToLower().EndsWith(filterValue)).ToList();
            }
            else if (filterCreteria == "D")//doesnot contain
            {
                return list.Where(x => !x.GetType().GetProperty(filterMember).GetValue(x, null).ToString().ToLower().Contains(filterValue)).ToList();
            }
            else//contain
            {
                return list.Where(x => x.GetType().GetProperty(filterMember).GetValue(x, null).ToString().ToLower().Contains(filterValue)).ToList();
            }
        }

        /// <summary>
        /// Keeps the rows whose master-data property, named by filterMember, passes the criterion
        /// on its OnlyBindingMember value. Matching rows are added in input order by
        /// GetStringObjectFilterListOfGivenValue.
        /// </summary>
        public List<object> GetOtherTypesOfFilterList(string filterCreteria, IEnumerable<object> list, string filterMember,string filterValue, string onlyBindingMember,string tabName)
        {
            
            List<object> newFinalList = new List<object>();            
            foreach (var obj in list)
            {
                // Properties are found by name for every row separately, so rows of different
                // runtime types can be mixed in one list.
                PropertyInfo[] propInfo = obj.GetType().GetProperties();
                foreach (var propInfo1 in propInfo)
                {
                    if (propInfo1.Name == filterMember)
                    {
                        Type ty = propInfo1.PropertyType;
                        // The type is recognised by its short Name only. A row whose member has
                        // any other type is left out of the result.
                        if (ty.Name == "CommonMstData")
                        {
                            PropertyInfo reqInfo = obj.GetType().GetProperty(filterMember);
                            CommonMstData data = (CommonMstData)reqInfo.GetValue(obj, null);
                            GetStringObjectFilterListOfGivenValue(newFinalList, obj, data, filterCreteria, filterValue, onlyBindingMember,tabName);
                        }
                        else if (ty.Name == "PartyMstData")
                        {
                            PropertyInfo reqInfo = obj.GetType().GetProperty(filterMember);
                            PartyMstData data = (PartyMstData)reqInfo.GetValue(obj, null);                            
                            GetStringObjectFilterListOfGivenValue(newFinalList, obj, data, filterCreteria, filterValue, onlyBindingMember,tabName);
                        }
                        else if (ty.Name == "ItemMstData")
                        {
                            PropertyInfo reqInfo = obj.GetType().GetProperty(filterMember);
                            ItemMstData data = (ItemMstData)reqInfo.GetValue(obj, null);
                            GetStringObjectFilterListOfGivenValue(newFinalList, obj, data, filterCreteria, filterValue, onlyBindingMember,tabName);
                        }                        
                    }
                }
            }
            return newFinalList;
        }


        /// <summary>
        /// Filters master-data rows on the Name of their CommonMstData, or of the BaseData inside
        /// Party and Item data. Each matching row is appended through GetStringObjectFilterList.
        /// </summary>
        public List<object> GetStringFilterList(string filterCreteria, IEnumerable<object> list, string filterMember,string filterValue)
        {
            List<object> newFinalList = new List<object>();
            foreach (var obj in list)
            {
                PropertyInfo[] propInfo = obj.GetType().GetProperties();
                foreach (var propInfo1 in propInfo)
                {
                    if (propInfo1.Name == filterMember)
                    {
                        Type ty = propInfo1.PropertyType;
                        if (ty.Name == "CommonMstData")
                        {
                            PropertyInfo reqInfo = obj.GetType().GetProperty(filterMember);
                            CommonMstData data = (CommonMstData)reqInfo.GetValue(obj, null);
                            GetStringObjectFilterList(newFinalList, obj, data, filterCreteria, filterValue);
                        }
                        else if (ty.Name == "PartyMstData")
                        {
                            PropertyInfo reqInfo = obj.GetType().GetProperty(filterMember);
                            PartyMstData data = (PartyMstData)reqInfo.GetValue(obj, null);
                            // Party and item data are compared through their BaseData, not on
                            // their own members.
                            GetStringObjectFilterList(newFinalList, obj, data.BaseData, filterCreteria, filterValue);
                        }
                        else if (ty.Name == "ItemMstData")
                        {
                            PropertyInfo reqInfo = obj.GetType().GetProperty(filterMember);
                            ItemMstData data = (ItemMstData)reqInfo.GetValue(obj, null);
                            GetStringObjectFilterList(newFinalList, obj, data.BaseData, filterCreteria, filterValue);
                        }
                        else
                        {
                            // The first row whose member has some other type returns the whole
                            // input filtered as text. Anything already added to newFinalList is
                            // dropped.
                            if (filterCreteria == "S")
                            {
                                return list.Where(x => x.GetType().GetProperty(filterMember).GetValue(x, null).ToString().ToLower().StartsWith(filterValue)).ToList();
                            }
                            else if (filterCreteria == "E")
                            {
                                return list.Where(x => x.GetType().GetProperty(filterMember).GetValue(x, null).ToString().ToLower().EndsWith(filterValue)).ToList();
                            }
                            else if (filterCreteria == "D")
                            {
                                return list.Where(x => !x.GetType().GetProperty(filterMember).GetValue(x, null).ToString().ToLower().Contains(filterValue)).ToList();
                            }
                            else
                            {
                                return list.Where(x => x.GetType().GetProperty(filterMember).GetValue(x, null).ToString().ToLower().Contains(filterValue)).ToList();
                            }
                        }
                    }
                }
            }
            // Holds only the master-data matches, in input order.
            return newFinalList;
        }

        /// <summary>
        /// Compares a numeric row property with filterValue: "&gt;", "&lt;", "=", "!" (not equal),
        /// "D" (text does not contain), and any other code means text contains. When filterValue is
        /// not a single number, "B" keeps values inside a range and "N" keeps values outside it.
        /// </summary>
        public List<object> GetNumericFilterList(string filterCreteria,IEnumerable<object> list,string filterMember,string filterValue)
        {
            decimal value;
            // TryParse and Convert.ToDecimal both parse with the current culture, so they agree on
            // the value. A null property converts to 0 in the comparisons below.
            if (decimal.TryParse(filterValue, out value))
            {
                if (filterCreteria == ">")
                {
                    return list.Where(x => Convert.ToDecimal(x.GetType().GetProperty(filterMember).GetValue(x, null)) > Convert.ToDecimal(filterValue)).ToList();
                }
                else if (filterCreteria == "<")
                {
                    return list.Where(x => Convert.ToDecimal(x.GetType().GetProperty(filterMember).GetValue(x, null)) < Convert.ToDecimal(filterValue)).ToList();
                }
                else if (filterCreteria == "=")
                {
                    return list.Where(x => Convert.ToDecimal(x.GetType().GetProperty(filterMember).GetValue(x, null)).Equals(Convert.ToDecimal(filterValue))).ToList();
                }
                else if (filterCreteria == "!")
                {
                    return list.Where(x => !Convert.ToDecimal(x.GetType().GetProperty(filterMember).GetValue(x, null)).Equals(Convert.ToDecimal(filterValue))).ToList();
                }
                else if (filterCreteria == "D")
                {
                    // "D" and the default branch compare the property's text, so with a parsable
                    // filter "B" or "N" acts as contains: "B" with "5" keeps values whose text
                    // holds "5".
                    return list.Where(x =>!x.GetType().GetProperty(filterMember).GetValue(x,null).ToString().ToLower().Contains(filterValue)).ToList();
                }
                else
                {
                    return list.Where(x => x.GetType().GetProperty(filterMember).GetValue(x, null).ToString().ToLower().Contains(filterValue)).ToList();
                }
            }
            else
            {
                // Only reached when filterValue is not one number, for example the range "10&20".
                if (filterCreteria == "B")
                {
                    if(filterValue.Contains('&'))
                    {
                        decimal value1=0, value2=0;
                        string[] values = filterValue.Split('&');
                       // Only the first two pieces are used, so "10&20&30" filters on 10 and 20. A
                       // piece that does not parse skips filtering.
                       if(decimal.TryParse(values[0],out value1)&&decimal.TryParse(values[1],out value2))
                        {
                            // Both bounds are strict: "10&20" keeps 10 < v < 20, so 10 and 20 are
                            // dropped.
                            return list.Where(x => Convert.ToDecimal(x.GetType().GetProperty(filterMember).GetValue(x, null)) > Convert.ToDecimal(value1) && Convert.ToDecimal(x.GetType().GetProperty(filterMember).GetValue(x, null)) < Convert.ToDecimal(value2)).ToList();
                        }
                    }
                }
                else if (filterCreteria == "N")
                {
                    if (filterValue.Contains('&'))
                    {
                        decimal value1 = 0, value2 = 0;
                        string[] values = filterValue.Split('&');
                        if (decimal.TryParse(values[0], out value1) && decimal.TryParse(values[1], out value2))
                        {
                            // Keeps v < 10 or v > 20 for "10&20". A value equal to a bound is kept
                            // by neither "B" nor "N".
                            return list.Where(x => Convert.ToDecimal(x.GetType().GetProperty(filterMember).GetValue(x, null)) < Convert.ToDecimal(value1) || Convert.ToDecimal(x.GetType().GetProperty(filterMember).GetValue(x, null)) > Convert.ToDecimal(value2)).ToList();
                        }
                    }
                }
                // Unknown codes, a missing '&' or unparsable bounds return a copy of every row.
                return list.ToList();
            }
        }
        
        /// <summary>
        /// Same codes and branches as GetNumericFilterList, but values are converted with
        /// Convert.ToDateTime and compared as DateTime.
        /// </summary>
        public List<object> GetDateFilterList(string filterCreteria,IEnumerable<object> list,string filterMember,string filterValue)
        {
            DateTime value;
            // Parsing follows the current culture. A null property converts to DateTime.MinValue.
            if (DateTime.TryParse(filterValue, out value))
            {
                if (filterCreteria == ">")
                {
                    return list.Where(x => Convert.ToDateTime(x.GetType().GetProperty(filterMember).GetValue(x, null)) > Convert.ToDateTime(filterValue)).ToList();
                }
                else if (filterCreteria == "<")
                {
                    return list.Where(x => Convert.ToDateTime(x.GetType().GetProperty(filterMember).GetValue(x, null)) < Convert.ToDateTime(filterValue)).ToList();
                }
                else if (filterCreteria == "=")
                {
                    // DateTime.Equals compares full ticks, so a filter that parses to midnight
                    // matches only values stored at exactly midnight.
                    return list.Where(x => Convert.ToDateTime(x.GetType().GetProperty(filterMember).GetValue(x, null)).Equals(Convert.ToDateTime(filterValue))).ToList();
                }
                else if (filterCreteria == "!")
                {
                    return list.Where(x => !Convert.ToDateTime(x.GetType().GetProperty(filterMember).GetValue(x, null)).Equals(Convert.ToDateTime(filterValue))).ToList();
                }
                else if (filterCreteria == "D")
                {
                    // The text tests use the culture's default DateTime format, time of day
                    // included.
                    return list.Where(x => !x.GetType().GetProperty(filterMember).GetValue(x, null).ToString().ToLower().Contains(filterValue)).ToList();
                }
                else
                {
                    return list.Where(x => x.GetType().GetProperty(filterMember).GetValue(x, null).ToString().ToLower().Contains(filterValue)).ToList();
                }
            }
            else
            {
                // A range such as "first&second" reaches here because the whole string does not
                // parse as one date.
                if(filterCreteria=="B")
                {
                    if(filterValue.Contains('&'))
                    {
                        DateTime value1, value2;
                        string[] values = filterValue.Split('&');
                        if(DateTime.TryParse(values[0],out value1) && DateTime.TryParse(values[1],out value2))
                        {
                            // Strict bounds: dates equal to either end are dropped.
                            return list.Where(x => Convert.ToDateTime(x.GetType().GetProperty(filterMember).GetValue(x, null)) > Convert.ToDateTime(value1) && Convert.ToDateTime(x.GetType().GetProperty(filterMember).GetValue(x, null)) < Convert.ToDateTime(value2)).ToList();
                        }
                    }
                }
                else if (filterCreteria == "N")
                {
                    if (filterValue.Contains('&'))
                    {
                        DateTime value1, value2;
                        string[] values = filterValue.Split('&');
                        if (DateTime.TryParse(values[0], out value1) && DateTime.TryParse(values[1], out value2))
                        {
                            // Keeps dates before the first bound or after the second. Dates equal
                            // to a bound fall in neither "B" nor "N".
                            return list.Where(x => Convert.ToDateTime(x.GetType().GetProperty(filterMember).GetValue(x, null)) < Convert.ToDateTime(value1) || Convert.ToDateTime(x.GetType().GetProperty(filterMember).GetValue(x, null)) > Convert.ToDateTime(value2)).ToList();
                        }
                    }
                }
                // A missing '&', a bound that will not parse, or an unknown code returns a copy of
                // all rows.
                return list.ToList();
            }
        }

        /// <summary>
        /// Chooses which object inside a master value to test, and adds the row obj to list when
        /// that object's OnlyBindingMember passes. A CommonMstData is tested directly. Otherwise
        /// tabName picks a nested property: "General" or an empty name picks BaseData, and the
        /// other known tab names pick the property of that name.
        /// </summary>
        public void GetStringObjectFilterListOfGivenValue(List<object> list, object obj, object data, string filterCreteria, string filterValue, string onlyBindingMember,string tabName)
        {
            //for acccounts entities
            if(data is CommonMstData)
            {
                // Account entities keep the bound member on themselves, so no nesting is needed.
                GetAllPropertiesData(data, list, obj, filterCreteria, filterValue, onlyBindingMember);                
            }
            else
            {
                // for account tab properties
                if (tabName.Equals("General"))
                {
                    // for accounts entities
                    if (data is CommonMstData)
                    {
                        // Not reached, because CommonMstData values were handled above.
                        GetAllPropertiesData(data, list, obj, filterCreteria, filterValue, onlyBindingMember);
                    }
                    else
                    {
                        // for items entities
                        PropertyInfo[] propInfoItem = data.GetType().GetProperties();
                        // For the "General" tab, Party and Item data are tested through their
                        // BaseData property.
                        foreach (var propItem in propInfoItem)
                        {
                            if (propItem.Name.Equals("BaseData"))
                            {
                                CommonMstData item = (CommonMstData)propItem.GetValue(data, null);
                                GetAllPropertiesData(item, list, obj, filterCreteria, filterValue, onlyBindingMember);
                            }
                        }
                    }
                }
                else
                {
                    // For other tabs the property whose name equals tabName is looked up on the
                    // master object.
                    PropertyInfo[] propInfo = data.GetType().GetProperties();
                    foreach (var item in propInfo)
                    {
                        // Only these five tab names are handled. Any other non-empty tabName adds
                        // no rows, so the filter returns nothing.
                        if (item.Name.Equals(tabName) && tabName.Equals("AddressData"))
                        {
                            AccountAddressData address = (AccountAddressData)item.GetValue(data, null);
                            GetAllPropertiesData(address, list, obj, filterCreteria, filterValue, onlyBindingMember);
                        }
                        else if (item.Name.Equals(tabName) && tabName.Equals("DeliveryAddressData"))
                        {
                            AccountAddressData deliveryAddress = (AccountAddressData)item.GetValue(data, null);
                            GetAllPropertiesData(deliveryAddress, list, obj, filterCreteria, filterValue, onlyBindingMember);
                        }
                        else if (item.Name.Equals(tabName) && tabName.Equals("PreferencesData"))
                        {
                            // PreferencesData has a different class on items than on accounts, so
                            // the cast follows the master object's type.
                            if (data is ItemMstData)
                            {
                                ItemPreferencesData itmPreferences = (ItemPreferencesData)item.GetValue(data, null);
                                GetAllPropertiesData(itmPreferences, list, obj, filterCreteria, filterValue, onlyBindingMember);
                            }
                            else
                            {
                                AccountPreferencesData actPreferences = (AccountPreferencesData)item.GetValue(data, null);
                                GetAllPropertiesData(actPreferences, list, obj, filterCreteria, filterValue, onlyBindingMember);
                            }
                        }
                        else if (item.Name.Equals(tabName) && tabName.Equals("RegistrationInfoData"))
                        {
                            AccountRegistrationInfoData actRegistrationInfoPreferences = (AccountRegistrationInfoData)item.GetValue(data, null);
                            GetAllPropertiesData(actRegistrationInfoPreferences, list, obj, filterCreteria, filterValue, onlyBindingMember);
                        }
                        else if (item.Name.Equals(tabName) && tabName.Equals("AttributesData"))
                        {
                            ItemAttributesData actItemAttributes = (ItemAttributesData)item.GetValue(data, null);
                            GetAllPropertiesData(actItemAttributes, list, obj, filterCreteria, filterValue, onlyBindingMember);
                        }
                        else
                        {
                            // An empty tabName falls back to BaseData. A null tabName never gets
                            // here, because the "General" check above calls Equals on it.
                            if (string.IsNullOrEmpty(tabName))
                            {
                                // for items entities
                                if (item.Name.Equals("BaseData"))
                                {
                                    CommonMstData actMst = (CommonMstData)item.GetValue(data, null);
                                    GetAllPropertiesData(actMst, list, obj, filterCreteria, filterValue, onlyBindingMember);
                                }
                            }
                        }
                    }
                }
            }



        }

        /// <summary>
        /// Finds data's property named onlyBindingMember, turns its value into text, and adds the
        /// row obj once if the text passes the criterion.
        /// </summary>
        private void GetAllPropertiesData(object data,List<object> list,object obj, string filterCreteria, string filterValue, string onlyBindingMember)
        {
            PropertyInfo[] props = data.GetType().GetProperties();
            foreach (var prop in props)
            {
                Type type = prop.PropertyType;
                // If no property carries that name, nothing is added, so the row is excluded even
                // for "D".
                if (prop.Name.Equals(onlyBindingMember))
                {
                    PropertyInfo reqInfo = data.GetType().GetProperty(onlyBindingMember);
                    string reqValues = string.Empty;
                    // Types other than the five handled in GetRequiredValueOfGivenType give an
                    // empty string, so such rows pass only "D" with a non-empty filterValue.
                    reqValues = GetRequiredValueOfGivenType(type, reqValues, reqInfo, data);
                    if (filterCreteria == "S")
                    {
                        if (reqValues.ToLower().StartsWith(filterValue))
                            list.Add(obj);
                    }
                    else if (filterCreteria == "E")
                    {
                        if (reqValues.ToLower().EndsWith(filterValue))
                            list.Add(obj);
                    }
                    else if (filterCreteria == "D")
                    {
                        // "D" keeps the row when its text lacks filterValue. A null string value
                        // would throw on ToLower here.
                        if (!reqValues.ToLower().Contains(filterValue))
                            list.Add(obj);
                    }
                    else
                    {
                        if (reqValues.ToLower().Contains(filterValue))
                            list.Add(obj);
                    }
                }
            }
        }

        /// <summary>
        /// Turns a bound property into comparable text: a string is used as is, MstType and
        /// CommonMstData give their Name, and Party and Item data give BaseData.Name. Types are
        /// recognised by their short Name.
        /// </summary>
        private string GetRequiredValueOfGivenType(Type ty1, string reqValue, PropertyInfo reqInfo, object data)
        {
            // for accounts entities
            if (ty1.Name.Equals("String"))
            {
                reqValue = (string)reqInfo.GetValue(data, null);
            }
            else if (ty1.Name.Equals("MstType"))
            {
                MstType reqData = (MstType)reqInfo.GetValue(data, null);
                reqValue = reqData.Name;
            }
            else if (ty1.Name.Equals("CommonMstData"))
            {
                CommonMstData reqData = (CommonMstData)reqInfo.GetValue(data, null);
                reqValue = reqData.Name;
            }
            else if (ty1.Name.Equals("PartyMstData"))
            {
                PartyMstData reqData = (PartyMstData)reqInfo.GetValue(data, null);
                reqValue = reqData.BaseData.Name;
            }
            //for items entities
            else if (ty1.Name.Equals("ItemMstData"))
            {
                ItemMstData reqData = (ItemMstData)reqInfo.GetValue(data, null);
                reqValue = reqData.BaseData.Name;
            }
            // Any other type returns reqValue unchanged, which is the caller's empty string.
            return reqValue;
        }
        
        /// <summary>
        /// Tests data.Name lowercased against filterValue with the same codes as the text filter,
        /// and adds the row obj to list on a match. A null Name throws NullReferenceException.
        /// </summary>
        public void GetStringObjectFilterList(List<object> list, object obj, CommonMstData data, string filterCreteria, string filterValue)
        {
            if (filterCreteria == "S")
            {
                    if (data.Name.ToLower().StartsWith(filterValue))
                        list.Add(obj);
            }
            else if (filterCreteria == "E")
            {
                    if (data.Name.ToLower().EndsWith(filterValue))
                        list.Add(obj);
            }
            else if (filterCreteria == "D")
            {
                    if (!data.Name.ToLower().Contains(filterValue))
                        list.Add(obj);
            }
            else
            {
                    if (data.Name.ToLower().Contains(filterValue))
                        list.Add(obj);
            }
        }
    }
}
