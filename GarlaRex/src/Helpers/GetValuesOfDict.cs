/*
 * Converts column values held in a row's string-keyed dictionary of FTransValuesData between raw
 * forms (text, ids, "1"/"0" flags) and the typed forms each DataType string calls for. It also
 * builds SQL literal text for posting and resolves names and ids against the dbo.Mst table through
 * GetDataBaseResultHelper. For combo columns it matches values against the bound control's
 * List<CommonMstData> and appends items the list lacks, so the control can show them. The inbound
 * functions work in a chain: a changed member selects the columns whose InboundColFunParameters
 * name it, and gathers each one's arguments from the row. FV2Helper.RunTimeMethodCallingProcess
 * then runs the function, and its result goes back through AssignInboundValuetoMember, which
 * converts it with GetValueByType and replays the control's lost-focus handling.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System.Windows.Controls;
using TalleTor;
using DevExpress.Xpf.Grid;
using System.Data;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;
using TalleTor.FusilEnums;
using TalleTor.LandevelEnums;
using GarlaRex.Rules;
using System.ComponentModel;
using Microsoft.Win32;
using System.Data.SqlClient;
using DevExpress.Xpf.Editors.Settings;
using DevExpress.Xpf.PivotGrid;
using DevExpress.Data;
using System.IO.Packaging;

namespace GarlaRex.Helpers
{
    /// <summary>
    /// A struct whose only state is the message field; callers and the struct itself create fresh
    /// instances with new GetValuesOfDict() and call its methods directly.
    /// </summary>
    public struct GetValuesOfDict
    {
        /// <summary>
        /// Receives the out message from RunTimeMethodCallingProcess in AssigningValueToFunCol;
        /// being a struct field, it lives only in the instance that made that call.
        /// </summary>
        string message;


        /// <summary>
        /// Returns the entry for colName, or null when the key is absent; dict itself must not be
        /// null.
        /// </summary>
        public FTransValuesData GetValue(string colName, Dictionary<string, FTransValuesData> dict)
        {
            if (dict.ContainsKey(colName))
            {
                return dict[colName];
            }
            return null;
        }

        /// <summary>
        /// Turns a stored entry into a plain value for import: combo kinds give the Name of their
        /// CommonMstData, numbers come back rounded or parsed, and a missing key or an unlisted
        /// DataType gives String.Empty.
        /// </summary>
        public object GetValueForImport(string colName,Dictionary<string,FTransValuesData> dict)
        {
            if (dict.ContainsKey(colName))
            {
                FTransValuesData td = dict[colName];
                switch (td.DataType)
                {
                    case "Combo":
                    case "CustomCombo":
                    case "ComboString":
                    case "ImportString":
                        // GetCMDValue returns a fresh CommonMstData when TValue is not one, so a
                        // plain id or text here yields that new object's Name rather than a
                        // lookup.
                        return GetCMDValue(td.TValue).Name;
                    case "String":
                        if (td.TValue != null)
                            return td.TValue.ToString();
                        return String.Empty;
                    case "Date":
                        // A null or unparsable TValue gives DateTime.Now, not an empty value.
                        return GetDateTimeValue(td.TValue);
                    case "CheckBox":
                        // TValue must be non-null here because ToString is called on it directly;
                        // text other than "1" or "0" (for example "True") is returned as the
                        // string itself.
                        if (td.TValue.ToString().Equals("1"))
                            return true;
                        else if (td.TValue.ToString().Equals("0"))
                            return false;
                        return td.TValue.ToString();
                    case "Qty":
                    case "Amount":
                    case "Rate":
                    case "Decimal":
                        // Parsed as decimal and rounded to four places; text that does not parse
                        // gives 0.
                        return GetDecimalResultOfMember(td.TValue);
                    case "Int":
                        return GetIntResultOfMember(td.TValue);

                    case "Object":
                        return td.TValue;
                }
            }
            return String.Empty;
        }

        /// <summary>
        /// Works opposite to GetValueForImport: it turns an incoming raw value into the typed
        /// TValue for data's DataType and is what AssignInboundValuetoMember uses to store function
        /// results. A DataType not listed returns the value unchanged.
        /// </summary>
        public object GetValueByType(FTransValuesData data,object value)
        {
                    switch (data.DataType)
                    {
                        case "Combo":
                        case "CustomCombo":
                            // Combo and CustomCombo resolve against the element bound to the
                            // column and may append an item to its list.
                            return GetComboBoxValue(data, value);
                        case "ComboString":
                            return GetComboStringValue(value);
                        case "ComboCheckBox":
                            return GetComboCheckBoxValue(data, value);
                        case "ImportString":
                            // Looks the text up as a Name in dbo.Mst within data.MstTypeGroup; a
                            // miss returns a new CommonMstData with no Id assigned.
                            return GetMstIdByName(value.ToString(), data.MstTypeGroup);
                        case "String":
                            if (value != null)
                                return value.ToString(); 
                            return String.Empty;
                        case "Date":
                            return GetDateTimeValue(value);
                        case "CheckBox":
                            // "1" and "0" become booleans; other values, such as true or "True",
                            // are returned unchanged.
                            if (value.ToString().Equals("1"))
                                return true;
                            else if (value.ToString().Equals("0"))
                                return false;
                            return value;
                        case "Qty":
                        case "Amount":
                        case "Rate":
                        case "Decimal":
                            return GetDecimalResultOfMember(value);
                        case "Int":
                            return GetIntResultOfMember(value);

                        case "Object":
                            return value;
                    }
                    return value;
        }

        /// <summary>
        /// Decides whether a value counts as filled in. Combos need a CommonMstData with a positive
        /// Id, String needs non-empty text, and Date is always filled. CheckBox needs "True" or
        /// "1", and the numeric kinds need a non-zero value after four-place rounding. Any other
        /// DataType gives false.
        /// </summary>
        public bool CheckTValue(string dataType, object value)
        {
            switch (dataType)
            {
                case "Combo":
                case "CustomCombo":
                case "ComboString":
                    if (value is CommonMstData)
                    {
                        if (((CommonMstData)value).Id > 0)
                            return true;
                    }
                    break;
                case "String":
                    if (!string.IsNullOrEmpty(value.ToString()))
                        return true;
                    break;
                case "Date":
                    return true;
                case "CheckBox":
                    if (value.ToString().Equals("True") || value.ToString().Equals("1"))
                    {
                        return true;
                    }
                    break;
                case "Qty":
                case "Amount":
                case "Rate":
                case "Decimal":
                case "Int":
                    // Int also goes through the decimal parser, so "2.5" counts as filled.
                    // "0.00004" rounds to 0.0000 and counts as empty.
                    decimal @decimalval = GetDecimalResultOfMember(value);
                    if (@decimalval != 0)
                    {
                        return true;
                    }
                    break;
            }
            return false;
        }


        /// <summary>
        /// Builds the text of a SQL literal for one value. Strings and dates are wrapped in single
        /// quotes, and numbers are returned as text with commas removed. Combos give their Id,
        /// CheckBox gives "1" or "0", and any other DataType gives an empty string. Example: the
        /// String value it's becomes 'it''s', and the Amount "1,250.50" becomes 1250.50.
        /// </summary>
        public object GetValueForPosting(string dataType, object value)
        {
            switch (dataType)
            {
                case "String":
                    return "'" + GetStringResultForPosting(value) + "'";
                case "Date":
                    return "'" + GetDateyyyyMMddOfMember(value) + "'";
                case "Qty":
                case "Amount":
                case "Rate":
                case "Decimal":
                case "Int":
                    // A null number yields the int 0, while every other number comes back as a
                    // string; callers therefore get two different result types for numeric
                    // columns.
                    if (value == null)
                        return 0;
                    return GetDecimalResultForPosting(value);
                case "Combo":
                case "CustomCombo":
                case "ComboString":
                case "ImportString":
                    // A value that is not a CommonMstData yields the Id of a freshly created
                    // object instead of a parsed id.
                    return GetCMDValue(value).Id;
                case "CheckBox":
                    // Convert.ToInt32 on a bool gives 1 or 0, so the result is "1" or "0";
                    // GetBooleanResultOfMember maps null and unrecognised text to false, so those
                    // post as "0".
                    return Convert.ToInt32(GetBooleanResultOfMember(value)).ToString() ?? "";
                default:
                    return String.Empty;
            }
        }

        /// <summary>
        /// Null or text that does not parse as a long gives 0.
        /// </summary>
        public long GetLongValue(object value)
        {
            long longVal = 0;
            if (value != null)
                long.TryParse(value.ToString(), out longVal);

            return longVal;
        }

        /// <summary>
        /// Doubling each single quote lets the text sit inside the quoted literal built for String
        /// columns; "a'b" becomes "a''b", and null becomes an empty string.
        /// </summary>
        private string GetStringResultForPosting(object value)
        {
            string str = String.Empty;
            if (value != null)
                str = value.ToString();

            if (str.Contains("'"))
                str = str.Replace("'", "''");

            return str;
        }

        /// <summary>
        /// Strips every comma so grouped numbers post as plain digits, e.g. "12,345.6" becomes
        /// "12345.6"; no other reformatting is done, and value must be non-null (GetValueForPosting
        /// checks that first).
        /// </summary>
        private string GetDecimalResultForPosting(object value)
        {
            string str = value.ToString();
            if (str.Contains(","))
            {
                return System.Text.RegularExpressions.Regex.Replace(str, ",", "");
            }
            else
                return str;
        }


        /// <summary>
        /// A CommonMstData passes through as the same instance. Any other value is read as an id: a
        /// positive id fills Name and ParentId from dbo.Mst, while zero or unparsable text returns
        /// a new object with Id 0.
        /// </summary>
        private object GetComboStringValue(object value)
        {
            if (value is CommonMstData)
            {
                return value as CommonMstData;
            }
            else
            {
                long cmdId = 0;
                CommonMstData cmd = new CommonMstData();
                long.TryParse(value.ToString(), out cmdId);
                cmd.Id = cmdId;
                if (cmd.Id > 0)
                {
                    cmd = GetMstNameAndParentIdById(value.ToString(), cmd);
                }

                return cmd;
            }
        }

        /// <summary>
        /// "1" and "0" are checked before bool.TryParse, so both numeric flags and "True"/"false"
        /// text (any case) work; null and anything else give false.
        /// </summary>
        public bool GetBooleanResultOfMember(object value)
        {
            bool boolValue = false;
            if (value != null)
            {
                if (value.ToString().Equals("1"))
                    return true;
                else if (value.ToString().Equals("0"))
                    return false;
                else
                {
                    bool.TryParse(value.ToString(), out boolValue);
                    return boolValue;
                }
            }
            else
                return boolValue;
        }
        /// <summary>
        /// Parses with the current culture and rounds to four places, e.g. "2.345678" gives 2.3457;
        /// null or unparsable text gives 0.
        /// </summary>
        public decimal GetDecimalResultOfMember(object value)
        {
            decimal decimalValue = 0;
            if (value != null)
            {
                if (decimal.TryParse(value.ToString(), out decimalValue))
                    decimalValue = Decimal.Round(decimalValue, 4);
            }
            return decimalValue;
        }
        /// <summary>
        /// No rounding here; a failed TryParse sets its out value to 0, so failures return 0.
        /// </summary>
        public double GetDoubleResultOfMember(object value)
        {
            double doubleValue = 0;
            if (value != null)
            {
                if (double.TryParse(value.ToString(), out doubleValue))
                    return doubleValue;
            }
            return doubleValue;
        }

        /// <summary>
        /// Null or unparsable text gives the current date and time, parsed with the current
        /// culture.
        /// </summary>
        public DateTime GetDateTimeValue(object value)
        {
            DateTime DTValue = DateTime.Now;
            if (value != null)
            {
                DateTime parsed;
                if (DateTime.TryParse(value.ToString(), out parsed))
                    DTValue = parsed;
            }

            return DTValue;
        }

        /// <summary>
        /// Returns the same instance when value already is a CommonMstData; every other input,
        /// including null, gives a new empty object.
        /// </summary>
        public CommonMstData GetCMDValue(object value)
        {
            CommonMstData cmd = new CommonMstData();
            if (value != null)
            {
                if (value is CommonMstData)
                    return value as CommonMstData;
            }
            return cmd;
        }

        /// <summary>
        /// Formats a date as yyyy-MM-dd. A null value or unparsable text gives today.
        /// </summary>
        public string GetDateyyyyMMddOfMember(object value)
        {
            DateTime DTValue = DateTime.Now;
            if (value != null)
            {
                if (value is DateTime)
                {
                    // A DateTime is formatted directly, so it never goes through culture-dependent
                    // text parsing.
                    return ((DateTime)value).ToString("yyyy-MM-dd");
                }
                else
                {
                    DateTime parsed;
                    if (DateTime.TryParse(value.ToString(), out parsed))
                        DTValue = parsed;
                    return DTValue.ToString("yyyy-MM-dd");
                }
            }
            else
                return DTValue.ToString("yyyy-MM-dd");
        }

        /// <summary>
        /// Only whole-number text parses; "12.0" or a value beyond the int range gives 0.
        /// </summary>
        public int GetIntResultOfMember(object value)
        {
            int intValue = 0;
            if (value != null)
                int.TryParse(value.ToString(), out intValue);

            return intValue;
        }

        /// <summary>
        /// Resolves a combo value to a CommonMstData, choosing the route by the kind of element
        /// bound to the column. A WPF ComboBox or DevExpress ComboBoxEdit is searched by Id, and
        /// the item is appended when absent. A DataGridTemplateColumn or other element builds the
        /// object from the value. With no element, SlotType and InstrumentType give null and other
        /// groups build from the value.
        /// </summary>
        public object GetComboBoxValue(FTransValuesData data, object value)
        {
            if (data.Element != null)
            {
                if (data.Element is ComboBox)
                {
                    ComboBox cmb = data.Element as ComboBox;
                    if (cmb != null)
                    {
                        List<CommonMstData> list = new List<CommonMstData>();
                        // When ItemsSource is a List<CommonMstData>, list is that same instance,
                        // so the Add calls below change the control's own source; with no source
                        // it starts as a new empty list.
                        if (cmb.ItemsSource != null)
                            list = cmb.ItemsSource as List<CommonMstData>; 

                        switch (data.MstTypeGroup)
                        {
                            // SlotType values are only matched against the existing items by Id;
                            // nothing is added for them, and a miss returns null.
                            case (int)FTranstypeGroup.SlotType:                                
                                return EnumComboFilling(cmb, value);
                            default:
                                if (value is CommonMstData)
                                {
                                    CommonMstData objData = value as CommonMstData;
                                    // Returning the list's own matching instance, rather than the
                                    // incoming object, lets the combo recognise it as one of its
                                    // items.
                                    List<CommonMstData> listVal = list.Where(x => x.Id.Equals(objData.Id)).ToList();
                                    if (listVal != null && listVal.Count() > 0)
                                    {
                                        return listVal[0];
                                    }
                                    else
                                    {
                                        // An object with Id 0 or less is not appended, but the
                                        // source is still reassigned and the object is returned.
                                        if (objData.Id > 0)
                                            list.Add(objData);

                                        cmb.ItemsSource = list;
                                        cmb.Items.Refresh();
                                        return objData;
                                    }
                                }
                                else
                                {
                                    long cmdId = 0;
                                    // A non-CommonMstData value is read as an id; text such as
                                    // "abc" or "0" leaves cmdId at 0, so the code reaches the
                                    // break and the method returns null.
                                    long.TryParse(value.ToString(), out cmdId);

                                    CommonMstData cmd = new CommonMstData();
                                    cmd.Id = cmdId;
                                    if (cmd.Id > 0)
                                    {
                                        List<CommonMstData> listVal = list.Where(x => x.Id.Equals(cmdId)).ToList();
                                        if (listVal != null && listVal.Count() > 0)
                                        {
                                            return listVal[0];
                                        }
                                        else
                                        {
                                            // The name comes from dbo.Mst by id; when no row
                                            // exists the appended item has an empty name.
                                            cmd.Name = GetMstNameById(cmdId.ToString());
                                            list.Add(cmd);
                                            // Assigning the list and refreshing the items makes the
                                            // control show the item that was just added.
                                            cmb.ItemsSource = list;
                                            cmb.Items.Refresh();
                                            return cmd;
                                        }
                                    }
                                }
                                break;
                        }
                    }
                }
                else if (data.Element is DevExpress.Xpf.Editors.ComboBoxEdit)
                {
                    // Follows the same steps as the WPF ComboBox branch, but only reassigns
                    // ItemsSource and does not call Items.Refresh.
                    DevExpress.Xpf.Editors.ComboBoxEdit cmb = data.Element as DevExpress.Xpf.Editors.ComboBoxEdit;
                    if (cmb != null)
                    {
                        List<CommonMstData> list = new List<CommonMstData>();
                        if (cmb.ItemsSource != null)
                            list = cmb.ItemsSource as List<CommonMstData>;

                        switch (data.MstTypeGroup)
                        {
                            case (int)FTranstypeGroup.SlotType:
                                return EnumComboFilling(cmb, value);
                            default:
                                if (value is CommonMstData)
                                {
                                    CommonMstData objData = value as CommonMstData;
                                    List<CommonMstData> listVal = list.Where(x => x.Id.Equals(objData.Id)).ToList();
                                    if (listVal != null && listVal.Count() > 0)
                                    {
                                        return listVal[0];
                                    }
                                    else
                                    {
                                        if (objData.Id > 0)
                                            list.Add(objData);

                                        cmb.ItemsSource = list;
                                        return objData;
                                    }
                                }
                                else
                                {
                                    long cmdId = 0;
                                    long.TryParse(value.ToString(), out cmdId);

                                    CommonMstData cmd = new CommonMstData();
                                    cmd.Id = cmdId;
                                    if (cmd.Id > 0)
                                    {
                                        List<CommonMstData> listVal = list.Where(x => x.Id.Equals(cmdId)).ToList();
                                        if (listVal != null && listVal.Count() > 0)
                                        {
                                            return listVal[0];
                                        }
                                        else
                                        {
                                            cmd.Name = GetMstNameById(cmdId.ToString());
                                            list.Add(cmd);
                                            cmb.ItemsSource = list;
                                            return cmd;
                                        }
                                    }
                                }
                                break;
                        }
                    }
                }
                else
                {
                    // For template columns the incoming CommonMstData is returned as the same
                    // instance, while the general path below returns a copy.
                    if (data.Element is DataGridTemplateColumn)
                    {
                        switch (data.MstTypeGroup)
                        {
                            case (int)FTranstypeGroup.InstrumentType:
                                return GetInstrumentTypeEnum(value);
                            default:
                                return GetCommonMstDataValueForTemplateColumns(value, data.MstTypeGroup);
                        }
                    }
                    else
                    {
                        switch (data.MstTypeGroup)
                        {
                            case (int)FTranstypeGroup.InstrumentType:
                                return GetInstrumentTypeEnum(value);
                            default:
                                return GetCommonMstDataValue(value, data.MstTypeGroup);
                        }
                    }
                }
            }
            else
            {
                // With no element there is no item list or enum lookup for SlotType and
                // InstrumentType, so those groups fall through to the null return.
                switch (data.MstTypeGroup)
                {
                    case (int)FTranstypeGroup.SlotType:
                        break;
                    case (int)FTranstypeGroup.InstrumentType:
                        break;
                    default:
                        return GetCommonMstDataValue(value, data.MstTypeGroup);
                }
            }
            return null;
        }

        /// <summary>
        /// Resolves a multi-select combo value into the control's list with Selected flags set.
        /// Text exactly "1" marks the item with Id 1, or adds one named "All". Other text is split
        /// on commas, and each id is marked or appended as a new selected item. Flags on items not
        /// named in the value are left as they were.
        /// </summary>
        public object GetComboCheckBoxValue(FTransValuesData data, object value)
        {
            if (data.Element != null)
            {
                if (data.Element is ComboBox)
                {
                    ComboBox cmb = data.Element as ComboBox;
                    if (cmb != null)
                    {
                        List<CommonMstData> list = new List<CommonMstData>();
                        if (cmb.ItemsSource != null)
                            list = cmb.ItemsSource as List<CommonMstData>;

                        switch (data.MstTypeGroup)
                        {
                            default:
                                // A list that is already a List<CommonMstData> is returned as is,
                                // without being merged into the control's items.
                                if (value is List<CommonMstData>)
                                {
                                    return value as List<CommonMstData>;
                                }
                                else
                                {
                                    string valuStr = value.ToString();
                                    if (!string.IsNullOrEmpty(valuStr))
                                    {
                                        if (valuStr.Equals("1"))
                                        {
                                            List<CommonMstData> dataList = list.Where(x => x.Id.Equals(1)).ToList();
                                            if (dataList != null && dataList.Count() > 0)
                                            {
                                                dataList[0].Selected = true;
                                            }
                                            else
                                            {
                                                CommonMstData cmd = new CommonMstData();
                                                cmd.Id = 1;
                                                cmd.Name = "All";
                                                cmd.Selected = true;
                                                list.Add(cmd);
                                            }
                                            return list;
                                        }
                                        else
                                        {
                                            // Example: with items 3 and 5 bound, "3,7" marks item
                                            // 3 selected and appends a selected item with Id 7 and
                                            // no name; the control's list with both changes is
                                            // returned.
                                            string[] ary = valuStr.Split(',');
                                            if (ary != null && ary.Count() > 0)
                                            {
                                                for (int i = 0; i < ary.Count(); i++)
                                                {
                                                    // Ids are compared as text against each piece
                                                    // exactly as split, so a piece that does not parse
                                                    // is appended with Id 0.
                                                    List<CommonMstData> dataList = list.Where(x => x.Id.ToString().Equals(ary[i])).ToList();
                                                    if (dataList != null && dataList.Count() > 0)
                                                    {
                                                        dataList[0].Selected = true;
                                                    }
                                                    else
                                                    {
                                                        long cmdId = 0;
                                                        long.TryParse(ary[i], out cmdId);

                                                        CommonMstData cmd = new CommonMstData();
                                                        cmd.Id = cmdId;
                                                        cmd.Selected = true;
                                                        list.Add(cmd);
                                                    }
                                                }
                                                return list;
                                            }
                                        }
                                    }
                                }
                                // An empty string reaches this break and the method returns null.
                                break;
                        }
                    }
                }
                else
                {
                    // Any other element kind treats the value as a single id or name through
                    // GetCommonMstDataValue.
                    switch (data.MstTypeGroup)
                    {
                        default:
                            return GetCommonMstDataValue(value, data.MstTypeGroup);
                    }
                }
            }
            else
            {
                switch (data.MstTypeGroup)
                {
                    case (int)FTranstypeGroup.SlotType:
                        break;
                    case (int)FTranstypeGroup.InstrumentType:
                        break;
                    default:
                        return GetCommonMstDataValue(value, data.MstTypeGroup);
                }
            }
            return null;
        }



        /// <summary>
        /// Returns an incoming CommonMstData unchanged. Text that parses as a long becomes that Id,
        /// with its Name read from dbo.Mst. Other text is looked up by Name within typeId. value
        /// must be non-null because ToString is called on it.
        /// </summary>
        private CommonMstData GetCommonMstDataValueForTemplateColumns(object value,int typeId)
        {
            if (value is CommonMstData)
            {
                return value as CommonMstData;
            }
            else
            {
                long number = 0;
                bool isConverted = long.TryParse(value.ToString(), out number);
                if (isConverted)
                {
                    CommonMstData cmd = new CommonMstData();
                    cmd.Id = number;
                    cmd.Name = GetMstNameById(value.ToString());
                    return cmd;
                }
                else
                {
                    CommonMstData cmd = GetMstIdByName(value.ToString(), typeId);
                    return cmd;
                }
            }
        }

        /// <summary>
        /// Same resolution as the template-column variant, but a CommonMstData input is copied
        /// field by field into a new object, so changes to the result do not reach the caller's
        /// instance.
        /// </summary>
        private CommonMstData GetCommonMstDataValue(object value, int typeId)
        {
            if (value is CommonMstData)
            {
                CommonMstData mstData = value as CommonMstData;
                return new CommonMstData() { Id = mstData.Id, Name = mstData.Name, Code = mstData.Code, Description = mstData.Description, Tag = mstData.Tag, TypeId = mstData.TypeId, GroupId = mstData.GroupId, ParentId = mstData.ParentId };
            }
            else
            {
                long number = 0;
                bool isConverted = long.TryParse(value.ToString(), out number);
                if (isConverted)
                {
                    CommonMstData cmd = new CommonMstData();
                    cmd.Id = number;
                    cmd.Name = GetMstNameById(value.ToString());
                    return cmd;
                }
                else
                {
                    CommonMstData cmd = GetMstIdByName(value.ToString(), typeId);
                    return cmd;
                }
            }
        }

        /// <summary>
        /// A positive id is cast to the InstrumentType enum and named through
        /// LoginUserSession.GetEnumDescription; the cast happens even for a number the enum does
        /// not define. Zero or unparsable text returns an empty new object.
        /// </summary>
        private CommonMstData GetInstrumentTypeEnum(object value)
        {
            if (value is CommonMstData)
            {
                return value as CommonMstData;
            }
            else
            {
                long cmdId = 0;
                CommonMstData cmd = new CommonMstData();
                long.TryParse(value.ToString(), out cmdId);
                if (cmdId > 0)
                {
                    InstrumentType type = (InstrumentType)(int)cmdId;

                    string name = LoginUserSession.GetEnumDescription(type);

                    cmd.Id = cmdId;
                    cmd.Name = name;
                }
                return cmd;
            }
        }

        /// <summary>
        /// The id is reparsed as a long before going into the query, so the SQL only ever holds an
        /// integer, and unparsable text queries id 0. An empty or missing result gives "".
        /// </summary>
        internal string GetMstNameById(string id)
        {
            long mstId = 0;
            long.TryParse(id, out mstId);
            string sql = "Select Name from dbo.Mst where MstId =" + mstId.ToString();
            string result = new GetDataBaseResultHelper().GetResultFromDB(sql);

            if (!string.IsNullOrEmpty(result))
            {
                return result;
            }
            return "";
        }

        /// <summary>
        /// Fills Name and ParentId on the passed object from the first matching row and returns
        /// that same object; when no row matches, the object is returned unchanged.
        /// </summary>
        internal CommonMstData GetMstNameAndParentIdById(string id,CommonMstData data)
        {
            long mstId = 0;
            long.TryParse(id, out mstId);
            string sql = "Select Name as Name, ParentId as ParentId from dbo.Mst where MstId =" + mstId.ToString();
            DataTable tblData = new GetDataBaseResultHelper().GetDataTableByQuery(sql);
            if (tblData != null && tblData.Rows.Count > 0)
            {
                data.Name = tblData.Rows[0]["Name"].ToString();
                data.ParentId = Convert.ToInt64(tblData.Rows[0]["ParentId"]);
            }
            return data;
        }

        /// <summary>
        /// Matches id against the bound items by comparing Id text with id.ToString(); a
        /// CommonMstData is returned as is, and a missing control, source or match gives null.
        /// </summary>
        public object EnumComboFilling(ComboBox cb, object id)
        {
            if (id is CommonMstData)
                return id;
            else
            {
                if (cb != null)
                {
                    if (cb.ItemsSource != null)
                    {
                        List<CommonMstData> items = cb.ItemsSource as List<CommonMstData>;
                        if (items.Count > 0)
                        {
                            List<CommonMstData> list = items.Where(x => x.Id.ToString().Equals(id.ToString())).ToList();
                            if (list != null && list.Count > 0)
                            {
                                return list[0];
                            }
                        }
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Same matching as the ComboBox overload, for a DevExpress ComboBoxEdit.
        /// </summary>
        private object EnumComboFilling(DevExpress.Xpf.Editors.ComboBoxEdit cb, object id)
        {
            if (id is CommonMstData)
                return id;
            else
            {
                if (cb != null)
                {
                    if (cb.ItemsSource != null)
                    {
                        List<CommonMstData> items = cb.ItemsSource as List<CommonMstData>;
                        if (items.Count > 0)
                        {
                            List<CommonMstData> list = items.Where(x => x.Id.ToString().Equals(id.ToString())).ToList();
                            if (list != null && list.Count > 0)
                            {
                                return list[0];
                            }
                        }
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Finds an Mst row by exact Name among the types of the group typeId, doubling quotes so
        /// the name fits in its literal. No query runs when typeId is not positive or the name is
        /// empty. A miss returns a new object with no Id or Name assigned.
        /// </summary>
        public CommonMstData GetMstIdByName(string name,int typeId)
        {
            CommonMstData data = new CommonMstData();
            if (typeId > 0 && !string.IsNullOrEmpty(name))
            {
                string sql = "select MstId from dbo.Mst where Name = '" + name.Replace("'", "''") + "' and TypeId IN(select TypeId from dbo.MstTypeGroups where MstTypeGroupId in(" + typeId.ToString() + "))";

                string result = new GetDataBaseResultHelper().GetResultFromDB(sql);
                if (!string.IsNullOrEmpty(result))
                {
                    data.Id = Convert.ToInt64(result);
                    data.Name = name;
                    return data;
                }
            }
            return data;
        }

        /// <summary>
        /// Called when member changes. If member has inbound function parameters of its own, it
        /// computes only its own value without writing it back (assignKey false) and returns the
        /// result. Otherwise it recomputes every column that names member as a parameter and
        /// returns null.
        /// </summary>
        public object FusilInboundFunctionality(FTransDynamicData rowData, string member, FTransValuesData memberTVData)
        {
            if (memberTVData.InboundColFunParameters != null && memberTVData.InboundColFunParameters.Count() > 0)
            {
                Dictionary<string, FTransValuesData> dict = new Dictionary<string, FTransValuesData>();
                dict.Add(member, memberTVData);
                // The single-entry dictionary only serves to produce the KeyValuePair that
                // GetInboundValueByMember takes.
                var pair = dict.ElementAt(0);
                return GetInboundValueByMember(pair, rowData, false);
            }
            else
            {
                FInboundProcess(rowData, member);
                return null;
            }
        }

        /// <summary>
        /// Recomputes the other columns that list member among their parameters and writes their
        /// results back. When none do, it replays the lost-focus handling for member itself
        /// instead. A null row, an empty dictionary or an empty member does nothing.
        /// </summary>
        public void FInboundProcessRecuresive(FTransDynamicData rowData, FTransValuesData data, string member)
        {
            if (rowData != null)
            {
                if (rowData._MyDict != null && rowData._MyDict.Count > 0)
                {
                    if (!string.IsNullOrEmpty(member))
                    {
                        // Excluding member itself keeps a column that lists itself as a parameter
                        // from being recomputed off its own change.
                        var filteredValues = rowData._MyDict.Where(pair => pair.Value != null && pair.Key != member && pair.Value.InboundColFunParameters != null && pair.Value.InboundColFunParameters.Count() > 0 && pair.Value.InboundColFunParameters.Contains(member));

                        if (filteredValues != null)
                        {
                            Dictionary<string, FTransValuesData> finalDict = filteredValues.ToDictionary(x => x.Key, x => x.Value);
                            if (finalDict != null && finalDict.Count() > 0)
                            {
                                InboundCalculation(finalDict, rowData, true);
                            }
                            else
                            {
                                ReCallLostFocusEvent(member, data, rowData);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Unlike the recursive variant, member itself is included when it lists itself, and when
        /// no column depends on member nothing further happens.
        /// </summary>
        private void FInboundProcess(FTransDynamicData rowData, string member)
        {
            if (rowData != null)
            {
                if (rowData._MyDict != null && rowData._MyDict.Count > 0)
                {
                    if (!string.IsNullOrEmpty(member))
                    {
                        var filteredValues = rowData._MyDict.Where(pair => pair.Value != null && pair.Value.InboundColFunParameters != null && pair.Value.InboundColFunParameters.Count() > 0 && pair.Value.InboundColFunParameters.Contains(member));

                        if (filteredValues != null)
                        {
                            Dictionary<string, FTransValuesData> finalDict = filteredValues.ToDictionary(x => x.Key, x => x.Value);
                            if (finalDict != null && finalDict.Count() > 0)
                            {
                                InboundCalculation(finalDict, rowData, true);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs each dependent function in the dictionary's enumeration order, with assignKey
        /// passed through; a dependent that reads another dependent's column sees whatever value is
        /// stored when its turn comes. The individual results are discarded and null is returned.
        /// </summary>
        private object InboundCalculation(Dictionary<string, FTransValuesData> finalDict, FTransDynamicData rowData, bool assignKey)
        {
            if (finalDict != null && finalDict.Count > 0)
            {
                for (int i = 0; i < finalDict.Count(); i++)
                {
                    var pair = finalDict.ElementAt(i);
                    GetInboundValueByMember(pair, rowData, assignKey);
                }
            }
            return null;
        }

        /// <summary>
        /// Builds the argument array in the order of InboundColFunParameters. The name "cs" (any
        /// case) supplies BrivaVio.LoginUserSessionForDataLib._connectionString. Every other name
        /// takes the row's value converted by its DataType. Example: parameters Qty and Rate
        /// holding "2" and "10.5" give the decimals 2 and 10.5.
        /// </summary>
        private object GetInboundValueByMember(KeyValuePair<string, FTransValuesData> pair, FTransDynamicData rowData, bool assignKey)
        {
            if (pair.Value.InboundColFunParameters != null)
            {
                object[] paraArray = new object[pair.Value.InboundColFunParameters.Count()];
                for (int i = 0; i < paraArray.Count(); i++)
                {
                    string name = pair.Value.InboundColFunParameters[i];
                    if (name.ToLower().Equals("cs"))
                    {
                        paraArray[i] = BrivaVio.LoginUserSessionForDataLib._connectionString;
                    }
                    else
                    {
                        FTransValuesData tv = rowData.GetValue(name);
                        if (tv != null)
                        {
                            switch (tv.DataType)
                            {
                                case "Combo":
                                case "CustomCombo":
                                case "ComboString":
                                case "ImportString":
                                    // Combo kinds pass their Id as a string; a TValue that is not
                                    // a CommonMstData leaves the slot null.
                                    if (tv.TValue != null)
                                    {
                                        CommonMstData mstItem = tv.TValue as CommonMstData;
                                        if (mstItem != null)
                                            paraArray[i] = mstItem.Id.ToString();
                                    }
                                    break;
                                case "Decimal":
                                case "Amount":
                                case "Rate":
                                case "Qty":
                                    // Numbers pass as decimals rounded to four places, and Int as
                                    // an int; unparsable values pass as 0.
                                    paraArray[i] = new GetValuesOfDict().GetDecimalResultOfMember(tv.TValue);
                                    break;
                                case "Int":
                                    paraArray[i] = new GetValuesOfDict().GetIntResultOfMember(tv.TValue);
                                    break;
                                default:
                                    // Other data types are passed as their string form; a null
                                    // TValue leaves the slot null.
                                    paraArray[i] = tv.TValue != null ? tv.TValue.ToString() : null;
                                    break;
                            
                            }

                            
                        }
                        else
                        {
                            // This break leaves the for loop, so a parameter name with no entry in
                            // the row leaves its slot and all later slots null, and the function
                            // is still called with that array.
                            break;
                        }
                    }
                }

                // assignKey decides whether the result is written back into the row or only
                // returned.
                return AssigningValueToFunCol(paraArray, pair.Key, pair.Value.InboundColFunName, pair.Value.InboundColFunCode, rowData, assignKey);
            }
            return null;
        }

        /// <summary>
        /// Writes one function result into the row. An FTransValuesData result replaces the whole
        /// entry. Any other non-null value is converted by GetValueByType into the existing entry's
        /// TValue, with OldTValue set to the same value, before lost-focus handling is replayed. A
        /// null value or a member absent from myDict changes nothing.
        /// </summary>
        public void AssignInboundValuetoMember(string member, object value, Dictionary<string, FTransValuesData> myDict,FTransDynamicData rowData)
        {
            FTransValuesData transData = value as FTransValuesData;
            if (transData != null)
            {
                myDict[member] = transData;
                // The entry is replaced before the row raises its change notification for member.
                rowData.OnpropertyChanged(member);
            }
            else
            {
                if (myDict.ContainsKey(member))
                {
                    FTransValuesData transData1 = myDict[member];
                    if (value != null)
                    {
                        transData1.TValue = GetValueByType(transData1, value);
                        transData1.OldTValue = transData1.TValue;
                        // transData1 is the dictionary's own object (the lookup can yield null, so
                        // it is a reference type), so the replayed handler already sees the new
                        // TValue before the store below.
                        ReCallLostFocusEvent(member, transData1, rowData);
                        myDict[member] = transData1;
                        rowData.OnpropertyChanged(member);
                    }
                }
            }
        }

        /// <summary>
        /// Replays the control's LostKeyboardFocus for a column as if the user had left it. It
        /// passes a TransColumnPropertiesData built from the column's DataType, name, element and
        /// tab name, with dontRecallLostFocus set to true. Nothing happens when IFControls is not
        /// an IFControls instance.
        /// </summary>
        public void ReCallLostFocusEvent(string member, FTransValuesData data, FTransDynamicData rowData)
        {
            if (data.IFControls != null && data.IFControls is IFControls)
            {
                TransColumnPropertiesData tData = new TransColumnPropertiesData();
                tData.DataType = data.DataType;
                tData.ColumnName = member;
                tData.Element = data.Element;
                tData.Address = data.TabName;
                tData.dontRecallLostFocus = true;
                IFControls obj = data.IFControls as IFControls;
                if (obj != null)
                    obj.LostKeyboardFocus(data.Element, tData, rowData);
            }
        }

        /// <summary>
        /// Runs the named function through FV2Helper with the argument array and function code, and
        /// always returns the raw result. With assignKey, a Dictionary&lt;string, string&gt; result
        /// sets each key's column, so one function can fill several columns. Any other non-null
        /// result goes to columnName.
        /// </summary>
        private object AssigningValueToFunCol(object[] arrayvalues, string columnName, string functionName, string functionCode, FTransDynamicData rowData, bool assignKey)
        {
            object o = new FV2Helper().RunTimeMethodCallingProcess(arrayvalues, functionName, functionCode, out message);

            if (assignKey)
            {
                if (o != null)
                {
                    if (o is Dictionary<string, string>)
                    {
                        Dictionary<string, string> changedDict = o as Dictionary<string, string>;
                        foreach (var item in changedDict)
                        {
                            // Each string is converted by its target's DataType; for example
                            // {"Amount":"21"} stores the decimal 21 in the Amount entry.
                            AssignInboundValuetoMember(item.Key, item.Value, rowData._MyDict, rowData);
                        }
                    }
                    else
                    {
                        AssignInboundValuetoMember(columnName, o, rowData._MyDict,rowData);
                    }
                }
            }
            return o;
        }
    }
}
