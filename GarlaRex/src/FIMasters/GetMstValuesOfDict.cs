/*
 * Converts column values held in a row's dictionary of FMstValuesData between three forms: the
 * form stored and shown on screen, the form used for import, and the text used in SQL posting.
 * Each conversion switches on the entry's DataType string. Combo-like types resolve to
 * CommonMstData in one of three ways: from a WPF ComboBox's item list, from an InstrumentType enum
 * description, or from lookups against dbo.Mst through GetDataBaseResultHelper. The Landevel
 * region drives computed columns. When a member changes, the entries whose InboundColFunParameters
 * name it are gathered and their arguments are read from the row. FV2Helper then runs each
 * function, and AssignInboundValuetoMember writes the results back, raises property change and
 * re-runs the column control's lost-focus handling.
 */
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Controls;

namespace GarlaRex.FIMasters
{
    public struct GetMstValuesOfDict
    {
        /// <summary>
        /// Receives the out message from RunTimeMethodCallingProcess in AssigningValueToFunCol, and
        /// each function call overwrites it; because the type is a struct, every copy carries its
        /// own message.
        /// </summary>
        string message;
        /// <summary>
        /// getting value from Dictionary based on column name
        /// </summary>
        /// <param name="colName"></param>
        /// <param name="dict"></param>
        /// <returns></returns>
        public FMstValuesData GetValue(string colName, Dictionary<string, FMstValuesData> dict)
        {
            // A missing column gives null rather than an exception, so callers must check the
            // result before using it.
            if (dict.ContainsKey(colName))
            {
                // Returns the stored entry itself, so a caller that changes its fields changes the
                // dictionary's entry.
                return dict[colName];
            }
            return null;
        }

        /// <summary>
        /// Getting Value for Import
        /// </summary>
        /// <param name="colName"></param>
        /// <param name="dict"></param>
        /// <returns></returns>
        public object GetValueForImport(string colName, Dictionary<string, FMstValuesData> dict)
        {
            // A missing column, or a DataType not listed in the switch, falls through to
            // string.Empty at the end.
            if (dict.ContainsKey(colName))
            {
                FMstValuesData data = dict[colName];
                switch (data.DataType)
                {
                    case "Combo":
                    case "CustomCombo":
                    case "ComboString":
                    case "ImportString":
                        // Import wants display text, so combo-like types yield only the Name; a
                        // TValue that is not CommonMstData goes through GetCMDValue and gives the
                        // Name of a fresh empty object.
                        return GetCMDValue(data.TValue).Name;
                    case "String":
                        if (data.TValue != null)
                            return data.TValue.ToString();
                        return string.Empty;
                    case "Date":
                        // A null or unparseable date becomes the current local time rather than an
                        // error.
                        return GetDateTimeValue(data.TValue);
                    case "CheckBox":
                        // Convert.ToString turns null into an empty string, so a null CheckBox
                        // value is returned as that string, and "True" is returned as text rather
                        // than as a bool.
                        if (Convert.ToString(data.TValue).Equals("1"))
                            return true;
                        if (Convert.ToString(data.TValue).Equals("0"))
                            return false;
                        else return Convert.ToString(data.TValue);
                    case "Qty":
                    case "Amount":
                    case "Rate":
                    case "Decimal":
                        // Numeric types share one parse that rounds to 4 decimal places; text that
                        // fails to parse gives 0.
                        return GetDecimalResultOfMember(data.TValue);
                    case "Int":
                        return GetIntResultOfMember(data.TValue);
                    case "Object":
                        // Object values are handed over untouched, with no conversion.
                        return data.TValue;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// GetValueByType
        /// </summary>
        /// <param name="data"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public object GetValueByType(FMstValuesData data, object value)
        {
            // Normalises a raw incoming value into the form kept in TValue for the given column;
            // AssignInboundValuetoMember uses it for computed results.
            switch (data.DataType)
            {
                case "Combo":
                case "CustomCombo":
                    // Combo columns resolve the value against the bound element, so the result can
                    // be an instance from the combo's own item list.
                    return GetComboBoxValue(data, value);
                case "ComboString":
                    return GetComboStringValue(value);
                case "ComboCheckBox":
                    return GetComboCheckBoxValue(data, value);
                case "ImportString":
                    // ImportString treats the value as a display name and looks up its Id within
                    // the column's MstTypeGroup.
                    return GetMstIdByName(value.ToString(), data.MstTypeGroup);
                case "String":
                    if (value != null)
                        return value.ToString();
                    return string.Empty;
                case "Date":
                    // Date falls back to the current time when the value is null or not a date.
                    return GetDateTimeValue(value);
                case "CheckBox":
                    // "1" and "0" become booleans; anything else, such as an existing bool, is
                    // returned unchanged.
                    if (value.ToString().Equals("1"))
                        return true;
                    if (value.ToString().Equals("0"))
                        return false;
                    else return value;
                case "Qty":
                case "Amount":
                case "Rate":
                case "Decimal":
                    return GetDecimalResultOfMember(value);
                case "Int":
                    return GetIntResultOfMember(value);
                case "Object":
                    return value;
                default:
                    // Unlisted types and Object both pass the value through unchanged.
                    return value;
            }
        }

        /// <summary>
        /// Check TValue is null or empty
        /// </summary>
        /// <param name="dataType"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool CheckTValue(string dataType, object value)
        {
            // Reports whether a value counts as filled in for its data type; any type not listed
            // counts as empty.
            switch (dataType)
            {
                case "Combo":
                case "CustomCombo":
                case "ComboString":
                    // Combos count as filled only when given a CommonMstData with Id above 0; a
                    // raw numeric id string counts as empty.
                    if (value is CommonMstData)
                        if (((CommonMstData)value).Id > 0)
                            return true;
                    break;
                case "String":
                    if (value != null && !string.IsNullOrEmpty(value.ToString()))
                        return true;
                    break;
                case "Date":
                    // Date always counts as filled, even when the value is null.
                    return true;
                case "CheckBox":
                    // A CheckBox is filled only when checked: "True" is what a bool true gives
                    // from ToString, and "1" is the stored form.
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
                    // Numbers count only when non-zero after rounding to 4 places, so "0.00001"
                    // rounds to 0.0000 and counts as empty.
                    decimal doubleValue = GetDecimalResultOfMember(value);
                    if (doubleValue != 0)
                        return true;
                    break;
            }
            return false;
        }

        /// <summary>
        /// GetValueForPosting
        /// </summary>
        /// <param name="dataType"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public object GetValueForPosting(string dataType, object value)
        {
            // Produces the text or number placed into a SQL statement for a column value; unlisted
            // types give an empty string.
            switch (dataType)
            {
                case "String":
                    // Strings are quoted, with embedded apostrophes doubled, so O'Neil posts as
                    // 'O''Neil'.
                    return string.Concat("'", GetStringResultForPosting(value), "'");
                case "Date":
                    // Dates post as 'yyyy-MM-dd'; a null or unparseable value posts today's date.
                    return string.Concat("'", GetDateyyyyMMddOfMember(value), "'");
                case "Qty":
                case "Amount":
                case "Rate":
                case "Decimal":
                case "Int":
                    // Null numerics post as the int 0; any other value posts as its text with
                    // commas removed, without rounding or validation, so "1,234.50" posts as
                    // 1234.50.
                    if (value == null)
                        return 0;
                    return GetDecimalResultForPosting(value);
                case "Combo":
                case "CustomCombo":
                case "ComboString":
                case "ImportString":
                    // Combos post the Id; a value that is not CommonMstData posts the Id of a
                    // fresh CommonMstData.
                    return GetCMDValue(value).Id;
                case "CheckBox":
                    // The bool is turned into 1 or 0, and then into the text "1" or "0".
                    return Convert.ToInt32(GetBooleanResultOfMember(value)).ToString() ?? "";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// A null value, or text that is not a whole number within long range, gives 0, because
        /// TryParse leaves 0 on failure.
        /// </summary>
        public long GetLongValue(object value)
        {
            long result = 0;
            if (value != null)
                long.TryParse(value.ToString(), out result);
            return result;
        }

        /// <summary>
        /// Null becomes an empty string, and each apostrophe is doubled so the text can sit inside
        /// a quoted SQL literal.
        /// </summary>
        private string GetStringResultForPosting(object value)
        {
            string result = string.Empty;
            if (value != null)
                result = value.ToString();
            if (result.Contains("'"))
                result = result.Replace("'", "''");
            return result;
        }

        /// <summary>
        /// Strips every comma, as thousands separators, before posting; the value must be non-null,
        /// which the caller checks before calling.
        /// </summary>
        private string GetDecimalResultForPosting(object value)
        {
            string finalvalue = value.ToString();
            if (finalvalue.Contains(","))
            {
                return Regex.Replace(finalvalue, ",", "");
            }
            return finalvalue;
        }

        /// <summary>
        /// A CommonMstData passes through as is; any other value is parsed as an Id, and only an Id
        /// above 0 triggers a dbo.Mst lookup that fills Name and ParentId, while unparseable text
        /// yields an object with Id 0.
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
                CommonMstData data = new CommonMstData();
                long.TryParse(value.ToString(), out cmdId);
                data.Id = cmdId;
                if (cmdId > 0)
                {
                    data = GetMstNameAndParentIdById(value.ToString(), data);
                }
                return data;
            }
        }

        /// <summary>
        /// "1" and "0" are checked first; otherwise bool.TryParse accepts "True" or "false" in any
        /// letter case, and null or any other text gives false.
        /// </summary>
        public bool GetBooleanResultOfMember(object value)
        {
            bool result = false;
            if (value != null)
            {
                if (value.ToString().Equals("1"))
                    return true;
                else if (value.ToString().Equals("0"))
                    return false;
                else
                {
                    bool bValue = false;
                    bool.TryParse(value.ToString(), out bValue);
                    return bValue;
                }
            }
            return result;
        }


        /// <summary>
        /// Parses with decimal.TryParse and rounds to 4 places, so "2.345678" gives 2.3457; null or
        /// unparseable text gives 0.
        /// </summary>
        public decimal GetDecimalResultOfMember(object value)
        {
            decimal result = new decimal();
            if (value != null)
            {
                if (decimal.TryParse(value.ToString(), out result))
                    result = decimal.Round(result, 4);
            }


            return result;
        }

        /// <summary>
        /// Unlike the decimal version, this applies no rounding; a failed parse leaves 0.
        /// </summary>
        public double GetDoubleResultOfMember(object value)
        {
            double result = 0.0;
            if (value != null)
            {
                if (double.TryParse(value.ToString(), out result))
                    return result;
            }
            return result;
        }

        /// <summary>
        /// The default is DateTime.Now, so a caller can't tell a missing or invalid date apart from
        /// the current moment.
        /// </summary>
        public DateTime GetDateTimeValue(object value)
        {
            DateTime dt = DateTime.Now;
            if (value != null)
            {
                DateTime parsed;
                if (DateTime.TryParse(value.ToString(), out parsed))
                    dt = parsed;
            }
            return dt;
        }

        /// <summary>
        /// Never returns null: a CommonMstData comes back as the same instance, and anything else
        /// gives a new empty one.
        /// </summary>
        public CommonMstData GetCMDValue(object value)
        {
            CommonMstData cmData = new CommonMstData();
            if (value != null)
            {
                if (value is CommonMstData)
                    return value as CommonMstData;
            }
            return cmData;
        }

        /// <summary>
        /// Result of yyyy-MM-dd
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public string GetDateyyyyMMddOfMember(object value)
        {
            // Both branches format the same way; only a successful parse replaces the current
            // date.
            DateTime dt = DateTime.Now;
            if (value != null)
            {
                DateTime parsed;
                if (DateTime.TryParse(value.ToString(), out parsed))
                    dt = parsed;
                return dt.ToString("yyyy-MM-dd");
            }
            else
                return dt.ToString("yyyy-MM-dd");
        }

        /// <summary>
        /// Result of integer
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public int GetIntResultOfMember(object value)
        {
            // Whole numbers only: "3.5", overflowing text and null all give 0.
            int result = 0;
            if (value != null)
                int.TryParse(value.ToString(), out result);
            return result;
        }

        #region Combo Text Box Value
        /// <summary>
        /// Resolves a combo column's value to a CommonMstData; the path depends on whether the
        /// element is a ComboBox, a DataGridTemplateColumn, another element, or absent.
        /// </summary>
        public object GetComboBoxValue(FMstValuesData data, object value)
        {
            if (data.Element != null)
            {
                if (data.Element is ComboBox)
                {
                    ComboBox cb = data.Element as ComboBox;
                    if (cb != null)
                    {
                        // The combo's ItemsSource is used as a List<CommonMstData>; a new item
                        // added below goes into this same list.
                        List<CommonMstData> Itemsrc = new List<CommonMstData>();

                        if (cb.ItemsSource != null)
                            Itemsrc = cb.ItemsSource as List<CommonMstData>;
                        switch (data.MstTypeGroup)
                        {
                            case 900://MstChoices
                                // Group 900 only selects from the items already in the combo and
                                // never adds to them.
                                return EnumComboFilling(cb, value);
                            default:
                                if (value is CommonMstData)
                                {
                                    CommonMstData mstData = value as CommonMstData;
                                    // When an item with the same Id already exists, that item is
                                    // returned, so the combo's selection binds to an instance in
                                    // its own list.
                                    List<CommonMstData> details = Itemsrc.Where(x => x.Id.Equals(mstData.Id)).ToList();
                                    if (details != null && details.Count() > 0)
                                    {
                                        return details[0];
                                    }
                                    // An unknown item with Id above 0 is appended, and ItemsSource
                                    // is reassigned and refreshed so the combo can display it; an
                                    // item with Id 0 is returned without being added.
                                    if (mstData.Id > 0)
                                        Itemsrc.Add(mstData);
                                    cb.ItemsSource = Itemsrc;
                                    cb.Items.Refresh();
                                    return mstData;
                                }
                                else
                                {
                                    long cmdId = 0;
                                    // A raw value is parsed as an Id; non-numeric text or an Id of
                                    // 0 or less falls to the break and ends with null.
                                    long.TryParse(value.ToString(), out cmdId);
                                    CommonMstData mstData = new CommonMstData();
                                    mstData.Id = cmdId;
                                    if (mstData.Id > 0)
                                    {
                                        List<CommonMstData> details = Itemsrc.Where(x => x.Id.Equals(cmdId)).ToList();
                                        if (details != null && details.Count() > 0)
                                        {
                                            return details[0];
                                        }
                                        // The display name is fetched from dbo.Mst before the new
                                        // item is added to the combo.
                                        mstData.Name = GetMstNameById(cmdId.ToString());
                                        Itemsrc.Add(mstData);
                                        cb.ItemsSource = Itemsrc;
                                        cb.Items.Refresh();
                                        return mstData;
                                    }
                                }
                                break;
                        }
                    }
                }
                else
                {
                    // Grid template columns have no item list, so group 902 is built from the
                    // enum, and other groups return the given CommonMstData itself rather than a
                    // copy.
                    if (data.Element is DataGridTemplateColumn)
                    {
                        switch (data.MstTypeGroup)
                        {
                            case 902://InstrumentType
                                return GetInstrumentTypeEnum(value);
                            default:
                                return GetCommonMstDataValueForTemplateColumns(value, data.MstTypeGroup);
                        }
                    }
                    // Any other element kind gets a copied CommonMstData via
                    // GetCommonMstDataValue.
                    switch (data.MstTypeGroup)
                    {
                        case 902://InstrumentType
                            return GetInstrumentTypeEnum(value);
                        default:
                            return GetCommonMstDataValue(value, data.MstTypeGroup);
                    }
                }
            }
            else
            {
                // Without an element, groups 900 and 902 resolve to null; other groups still
                // resolve through dbo.Mst.
                switch (data.MstTypeGroup)
                {
                    case 900://MstChoice
                        break;
                    case 902://InstrumentTypeEnum
                        break;
                    default:
                        return GetCommonMstDataValue(value, data.MstTypeGroup);
                }
            }
            return null;
        }

        /// <summary>
        /// ComboCheckBox
        /// </summary>
        /// <param name="data"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public object GetComboCheckBoxValue(FMstValuesData data, object value)
        {
            // Resolves a multi-select combo value into the combo's item list with the chosen items
            // marked Selected.
            if (data.Element != null)
            {
                if (data.Element is ComboBox)
                {
                    ComboBox cb = data.Element as ComboBox;
                    if (cb != null)
                    {
                        List<CommonMstData> Itemsrc = new List<CommonMstData>();

                        if (cb.ItemsSource != null)
                            Itemsrc = cb.ItemsSource as List<CommonMstData>;
                        switch (data.MstTypeGroup)
                        {
                            default:
                                {
                                    // A ready-made list is returned untouched, without being
                                    // merged into the combo's items.
                                    if (value is List<CommonMstData>)
                                    {
                                        return value as List<CommonMstData>;
                                    }
                                }
                                break;
                        }
                        // Empty text skips both branches and ends with null at the end of the
                        // method.
                        string chk = value.ToString();
                        if (!string.IsNullOrEmpty(chk))
                        {
                            // "1" selects the item with Id 1, and adds an "All" item with Id 1 if
                            // the list has none.
                            if (chk.Equals("1"))
                            {
                                List<CommonMstData> details = Itemsrc.Where(x => x.Id.Equals(1)).ToList();
                                if (details != null && details.Count() > 0)
                                {
                                    details[0].Selected = true;
                                }
                                else
                                {
                                    CommonMstData mstData = new CommonMstData();
                                    mstData.Id = 1;
                                    mstData.Name = "All";
                                    mstData.Selected = true;
                                    Itemsrc.Add(mstData);
                                }
                                return Itemsrc;
                            }
                            else
                            {
                                // Any other text is a comma-separated list of Ids; for "3,7",
                                // items 3 and 7 are marked Selected, and items already selected
                                // are not cleared.
                                string[] ary = chk.Split(',');
                                if (ary != null && ary.Count() > 0)
                                {
                                    for (int i = 0; i < ary.Count(); i++)
                                    {
                                        List<CommonMstData> details = Itemsrc.Where(x => x.Id.ToString().Equals(ary[i])).ToList();
                                        if (details != null && details.Count() > 0)
                                        {
                                            details[0].Selected = true;
                                        }
                                        else
                                        {
                                            // An Id not in the list is added as a selected item
                                            // with no Name; a part that isn't a number becomes Id
                                            // 0.
                                            long cmdId = 0;
                                            long.TryParse(ary[i], out cmdId);
                                            CommonMstData mstData = new CommonMstData();
                                            mstData.Id = cmdId;
                                            mstData.Selected = true;
                                            Itemsrc.Add(mstData);
                                        }
                                    }
                                    // The items are changed in place in the combo's own list, and
                                    // ItemsSource is not reassigned here.
                                    return Itemsrc;
                                }
                            }
                        }
                    }
                }
                else
                {
                    // A non-ComboBox element is treated as a single value rather than a list.
                    return GetCommonMstDataValue(value, data.MstTypeGroup);
                }
            }
            else
            {
                switch (data.MstTypeGroup)
                {
                    case 900://MstChoice
                        break;
                    case 902://InstrumentTypeEnum
                        break;
                    default:
                        return GetCommonMstDataValue(value, data.MstTypeGroup);
                }
            }
            return null;
        }

        /// <summary>
        /// Template columns get the same CommonMstData instance back; numeric text becomes the Id
        /// plus its name, and other text is looked up by name within the type group.
        /// </summary>
        private CommonMstData GetCommonMstDataValueForTemplateColumns(object value, int typeId)
        {
            if (value is CommonMstData)
            {
                return value as CommonMstData;
            }
            else
            {
                long cmdId = 0;
                bool longValue = long.TryParse(value.ToString(), out cmdId);
                if (longValue)
                {
                    CommonMstData data = new CommonMstData();
                    data.Id = cmdId;
                    data.Name = GetMstNameById(value.ToString());
                    return data;
                }
                else
                {
                    return GetMstIdByName(value.ToString(), typeId);
                }
            }
        }

        /// <summary>
        /// CommonMstData Value
        /// </summary>
        /// <param name="value"></param>
        /// <param name="typeId"></param>
        /// <returns></returns>
        private CommonMstData GetCommonMstDataValue(object value, int typeId)
        {
            // Copies the listed fields into a new instance, so later edits don't reach the source
            // object; Selected is not among the copied fields.
            if (value is CommonMstData)
            {
                CommonMstData data = value as CommonMstData;
                return new CommonMstData
                {
                    Id = data.Id,
                    Name = data.Name,
                    Code = data.Code,
                    Description = data.Description,
                    Tag = data.Tag,
                    TypeId = data.TypeId,
                    GroupId = data.GroupId,
                    ParentId = data.ParentId
                };
            }
            else
            {
                long cmdId = 0;
                // Numeric text is taken as an Id in any group, so "42" gives Id 42 with the name
                // of Mst row 42, while "Cash" is looked up by name within typeId.
                bool longValue = long.TryParse(value.ToString(), out cmdId);
                if (longValue)
                {
                    CommonMstData data = new CommonMstData();
                    data.Id = cmdId;
                    data.Name = GetMstNameById(value.ToString());
                    return data;
                }
                else
                {
                    return GetMstIdByName(value.ToString(), typeId);
                }
            }
        }

        /// <summary>
        /// Builds a CommonMstData from the InstrumentType enum instead of the database, using
        /// LoginUserSession.GetEnumDescription for the Name; 0 or unparseable text gives an empty
        /// object.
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
                CommonMstData data = new CommonMstData();
                long.TryParse(value.ToString(), out cmdId);
                if (cmdId > 0)
                {
                    InstrumentType result = (InstrumentType)(int)cmdId;
                    string mstName = LoginUserSession.GetEnumDescription(result);
                    data.Id = cmdId;
                    data.Name = mstName;
                }
                return data;
            }
        }

        /// <summary>
        /// Only text that parses as a long reaches the query, so just the digits are concatenated;
        /// an invalid id, no row or an empty result gives "".
        /// </summary>
        internal string GetMstNameById(string id)
        {
            long mstId;
            if (id == null || !long.TryParse(id, out mstId))
                return "";
            string query = "Select Name from dbo.Mst where MstId =" + mstId.ToString();
            string result = new GetDataBaseResultHelper().GetResultFromDB(query);
            if (!string.IsNullOrEmpty(result))
            {
                return result;
            }
            return "";
        }

        /// <summary>
        /// Fills Name and ParentId on the object passed in and returns that same object; with an
        /// invalid id or no row, it comes back unchanged.
        /// </summary>
        internal CommonMstData GetMstNameAndParentIdById(string id, CommonMstData data)
        {
            long mstId;
            if (id == null || !long.TryParse(id, out mstId))
                return data;
            string query = "Select Name as Name, ParentId as ParentId from dbo.Mst where MstId =" + mstId.ToString();
            DataTable dt = new GetDataBaseResultHelper().GetDataTableByQuery(query);
            if (dt != null && dt.Rows.Count > 0)
            {
                data.Name = dt.Rows[0]["Name"].ToString();
                data.ParentId = Convert.ToInt64(dt.Rows[0]["ParentId"]);
            }
            return data;
        }
        #endregion Combo Text Box Value

        #region Enum Filling objects
        /// <summary>
        /// A CommonMstData is returned as is; otherwise the value is matched against the item Ids
        /// by comparing their text, and having no list or no match gives null.
        /// </summary>
        public object EnumComboFilling(ComboBox cb, object id)
        {
            if (id is CommonMstData)
                return id;
            else
            {
                if (cb != null && cb.ItemsSource != null)
                {
                    List<CommonMstData> cmdList = cb.ItemsSource as List<CommonMstData>;
                    if (cmdList.Count > 0)
                    {
                        List<CommonMstData> selectedData = cmdList.Where(x => x.Id.ToString().Equals(id.ToString())).ToList();
                        if (selectedData != null && selectedData.Count > 0)
                        {
                            return selectedData[0];
                        }
                    }
                }
                return null;
            }
        }
        #endregion Enum Filling objects

        /// <summary>
        /// Getting MstId By Name
        /// </summary>
        /// <param name="name"></param>
        /// <param name="typeId"></param>
        /// <returns></returns>
        public CommonMstData GetMstIdByName(string name, int typeId)
        {
            // A typeId of 0 or less, or an empty name, returns an empty object without querying.
            CommonMstData data = new CommonMstData();
            if (typeId > 0 && !string.IsNullOrEmpty(name))
            {
                // Doubles apostrophes in the name and restricts the match to the MstTypes that
                // belong to the given type group.
                string query = "select MstId from dbo.Mst where Name = '" + name.Replace("'", "''") + "' and TypeId IN(select TypeId from dbo.MstTypeGroups where MstTypeGroupId in(" + typeId.ToString() + "))";
                string result = new GetDataBaseResultHelper().GetResultFromDB(query);
                if (!string.IsNullOrEmpty(result))
                {
                    // On a match the Id comes from the query and the Name keeps the text that was
                    // searched.
                    data.Id = Convert.ToInt64(result);
                    data.Name = name;
                    return data;
                }
            }
            return data;
        }

        #region Landevel Functionalities
        /// <summary>
        /// Functionality
        /// </summary>
        /// <param name="rowData"></param>
        /// <param name="member"></param>
        /// <param name="memberTVData"></param>
        /// <returns></returns>
        public object LandevelInboundFunctionality(FMstDynamicData rowData, string member, FMstValuesData memberTVData)
        {
            // A member that has its own function parameters computes its own value and returns it
            // without assigning it (assignKey false); any other member instead pushes its change
            // to the columns that depend on it and returns null.
            if (memberTVData.InboundColFunParameters != null && memberTVData.InboundColFunParameters.Count() > 0)
            {
                // Wraps the single member in a dictionary only to obtain the KeyValuePair that
                // GetInboundValueByMember expects.
                Dictionary<string, FMstValuesData> finalDict = new Dictionary<string, FMstValuesData>();
                finalDict.Add(member, memberTVData);
                var pair = finalDict.ElementAt(0);
                var result = GetInboundValueByMember(pair, rowData, false);

                return result;
            }
            else
            {
                FInboundProcess(rowData, member);
                return null;
            }
        }

        /// <summary>
        /// Getting Dictionary which contains the currentColumn assigned or called..So calling the Recursive Function
        /// </summary>
        /// <param name="rowData"></param>
        /// <param name="data"></param>
        /// <param name="member"></param>
        public void FInboundProcessRecuresive(FMstDynamicData rowData, FMstValuesData data, string member)
        {
            // Like FInboundProcess, but it leaves out the member itself, so a column that lists
            // itself as a parameter is not recomputed from its own change.
            if (rowData != null && rowData._MyDict != null && rowData._MyDict.Count > 0)
            {
                if (!string.IsNullOrEmpty(member))
                {
                    var p = rowData._MyDict.Where(pair => pair.Value != null && pair.Key != member && pair.Value.InboundColFunParameters != null && pair.Value.InboundColFunParameters.Count() > 0 && pair.Value.InboundColFunParameters.Contains(member));
                    if (p != null)
                    {
                        Dictionary<string, FMstValuesData> finalDict = p.ToDictionary(x => x.Key, x => x.Value);
                        if (finalDict != null && finalDict.Count() > 0)
                        {
                            // Dependents are recomputed and assigned, and each assignment runs
                            // ReCallLostFocusEvent on the dependent column.
                            InboundCalculation(finalDict, rowData, true);
                        }
                        else
                        {
                            // With no dependents, the member's own lost-focus handling is run
                            // again instead.
                            ReCallLostFocusEvent(member, data, rowData);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Getting Dictionary which contains the currentColumn assigned or called
        /// </summary>
        /// <param name="rowData"></param>
        /// <param name="member"></param>
        private void FInboundProcess(FMstDynamicData rowData, string member)
        {
            if (rowData != null && rowData._MyDict != null && rowData._MyDict.Count > 0)
            {
                if (!string.IsNullOrEmpty(member))
                {
                    // Selects every column whose function parameter list names the changed member,
                    // including the member itself.
                    var p = rowData._MyDict.Where(pair => pair.Value != null && pair.Value.InboundColFunParameters != null && pair.Value.InboundColFunParameters.Count() > 0 && pair.Value.InboundColFunParameters.Contains(member));
                    if (p != null)
                    {
                        Dictionary<string, FMstValuesData> finalDict = p.ToDictionary(x => x.Key, x => x.Value);
                        //Calling Function
                        if (finalDict != null && finalDict.Count() > 0)
                        {
                            // Passes true so the computed results are written back into the row.
                            InboundCalculation(finalDict, rowData, true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Trying to getting the value by calling process
        /// </summary>
        /// <param name="finalDict"></param>
        /// <param name="rowData"></param>
        /// <returns></returns>
        private object InboundCalculation(Dictionary<string, FMstValuesData> finalDict, FMstDynamicData rowData, bool assignKey)
        {
            // Runs the dependents in dictionary order; each reads the row afresh, so a value
            // assigned by an earlier entry is visible to later ones.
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
        /// Getting Value by method call
        /// </summary>
        /// <param name="pair"></param>
        /// <param name="rowData"></param>
        /// <returns></returns>
        private object GetInboundValueByMember(KeyValuePair<string, FMstValuesData> pair, FMstDynamicData rowData, bool assignKey)
        {
            if (pair.Value.InboundColFunParameters != null)
            {
                // Builds one argument per parameter name, passed by position in the order the
                // names are listed.
                object[] arrayvalues = new object[pair.Value.InboundColFunParameters.Count()];
                for (int i = 0; i < arrayvalues.Count(); i++)
                {
                    string member = pair.Value.InboundColFunParameters[i];
                    // The parameter name "cs", in any letter case, is not a column: it is replaced
                    // by the data library's connection string.
                    if (member.ToLower().Equals("cs"))
                    {
                        arrayvalues[i] = BrivaVio.LoginUserSessionForDataLib._connectionString;
                        continue;
                    }
                    else
                    {
                        // Every other parameter name is looked up as a column of the same row.
                        FMstValuesData data = rowData.GetValue(member);
                        if (data != null)
                        {
                            switch (data.DataType)
                            {
                                case "Combo":
                                case "CustomCombo":
                                case "ComboString":
                                case "ImportString":
                                    if (data.TValue != null)
                                    {
                                        // Combo arguments are passed as the Id text; a TValue that
                                        // is not CommonMstData leaves the argument null.
                                        CommonMstData cmData = data.TValue as CommonMstData;
                                        if (cmData != null)
                                            arrayvalues[i] = cmData.Id.ToString();
                                    }
                                    break;
                                case "Decimal":
                                case "Amount":
                                case "Rate":
                                case "Qty":
                                    // Numeric arguments are converted through GetValuesOfDict's
                                    // parsing methods, so they are passed as decimal or int values
                                    // rather than text.
                                    arrayvalues[i] = new GetValuesOfDict().GetDecimalResultOfMember(data.TValue);
                                    break;
                                case "Int":
                                    arrayvalues[i] = new GetValuesOfDict().GetIntResultOfMember(data.TValue);
                                    break;
                                default:
                                    // Other types are passed as text, and a null TValue leaves the
                                    // argument null.
                                    if (data.TValue != null)
                                        arrayvalues[i] = data.TValue.ToString();
                                    break;
                            }
                        }
                        else
                        {
                            // A parameter naming a missing column stops the loop, so it and the
                            // remaining arguments stay null; the function is still called below.
                            break;
                        }
                    }
                }
                return AssigningValueToFunCol(arrayvalues, pair.Key, pair.Value.InboundColFunName, pair.Value.InboundColFunCode, rowData, assignKey);
            }
            return null;
        }

        /// <summary>
        /// AssigningValueToMember And FMstValuesData
        /// </summary>
        /// <param name="member"></param>
        /// <param name="value"></param>
        /// <param name="myDict"></param>
        /// <param name="rowData"></param>
        public void AssignInboundValuetoMember(string member, object value, Dictionary<string, FMstValuesData> myDict, FMstDynamicData rowData)
        {
            // A function may return a whole FMstValuesData, which replaces the entry outright; any
            // other result is converted into the existing entry's type.
            FMstValuesData fMstValue = value as FMstValuesData;
            if (fMstValue != null)
            {
                myDict[member] = fMstValue;
                rowData.OnpropertyChanged(member);
            }
            else
            {
                if (myDict.ContainsKey(member))
                {
                    FMstValuesData data = myDict[member];
                    // Null results and unknown member names leave the row untouched.
                    if (value != null)
                    {
                        data.TValue = GetValueByType(data, value);
                        // Makes OldTValue equal TValue, so both hold the computed value
                        // afterwards.
                        data.OldTValue = data.TValue;
                        // Lost-focus handling runs before the property-change notification, so
                        // that handling sees the new TValue first.
                        ReCallLostFocusEvent(member, data, rowData);
                        myDict[member] = data;
                        rowData.OnpropertyChanged(member);
                    }
                }
            }
        }

        /// <summary>
        /// Recall
        /// </summary>
        /// <param name="member"></param>
        /// <param name="data"></param>
        /// <param name="rowData"></param>
        public void ReCallLostFocusEvent(string member, FMstValuesData data, FMstDynamicData rowData)
        {
            // Runs only when the column carries an IFMstControls implementation, and passes it a
            // column descriptor built from the stored entry.
            if (data.IFControls != null && data.IFControls is IFMstControls)
            {
                FMstColumnPropertiesData colData = new FMstColumnPropertiesData();
                colData.DataType = data.DataType;
                colData.ColumnName = member;
                colData.Element = data.Element;
                colData.Address = data.TabName;
                // Sets dontRecallLostFocus on the descriptor passed to the control's
                // LostKeyboardFocus.
                colData.dontRecallLostFocus = true;
                IFMstControls fMstControls = data.IFControls as IFMstControls;
                if (fMstControls != null)
                    fMstControls.LostKeyboardFocus(data.Element, colData, rowData);
            }
        }

        /// <summary>
        /// Assigning Value
        /// </summary>
        /// <param name="arrayvalues"></param>
        /// <param name="columnName"></param>
        /// <param name="functionName"></param>
        /// <param name="rowData"></param>
        /// <param name="assignKey"></param>
        /// <returns></returns>
        private object AssigningValueToFunCol(object[] arrayvalues, string columnName, string functionName, string functionCode, FMstDynamicData rowData, bool assignKey)
        {
            // Runs the function named by functionName with functionCode and the positional
            // arguments; any returned message overwrites the struct's field.
            object mValue = new FV2Helper().RunTimeMethodCallingProcess(arrayvalues, functionName, functionCode, out message);

            // When assignKey is false the result is only returned to the caller and never
            // assigned.
            if (assignKey)
            {
                if (mValue != null)
                {
                    // A Dictionary<string,string> result sets several columns at once:
                    // {"Tax":"12.5","Total":"112.5"} assigns both, each string being converted to
                    // its column's type.
                    if (mValue is Dictionary<string, string>)
                    {
                        Dictionary<string, string> data = mValue as Dictionary<string, string>;
                        foreach (KeyValuePair<string, string> pair in data)
                        {
                            AssignInboundValuetoMember(pair.Key, pair.Value, rowData._MyDict, rowData);
                        }
                    }
                    else
                    {
                        // Any other result is assigned to the column that owns the function.
                        AssignInboundValuetoMember(columnName, mValue, rowData._MyDict, rowData);
                    }
                }
            }
            return mValue;
        }
        #endregion Landevel Functionalities

    }
}
