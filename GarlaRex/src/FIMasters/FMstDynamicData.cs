/*
 * Wraps a dictionary from column name to FMstValuesData so the entries can be read and written as
 * dynamic members and bound through PropertyChanged. Each entry carries a current TValue, an
 * OldTValue, a TEditValue snapshot and a DataType. Writes go through AssignKeyValue,
 * WithoutOldTValueAssignKeyValue, AddMemberToDict or dynamic assignment. These differ in whether
 * unknown keys are accepted, whether values are converted by DataType, and whether OldTValue is
 * reset or inbound processing runs. Lookups and typed conversions are delegated to _helper, and
 * each typed getter returns a fixed fallback when no entry is found.
 */
namespace GarlaRex.FIMasters
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Dynamic;
    using TalleTor;

    public class FMstDynamicData : DynamicObject, INotifyPropertyChanged
    {
        private Dictionary<string, FMstValuesData> myDict = new Dictionary<string, FMstValuesData>();

        private GetMstValuesOfDict _helper;

        private FMstInboundFunctionality _inboundHelper;

        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        /// <summary>
        /// Copies source into a new dictionary, so later adds or removals on source do not reach
        /// this object. The FMstValuesData entries themselves are shared references, so changing an
        /// entry's fields is seen through both.
        /// </summary>
        public FMstDynamicData(IDictionary<string, FMstValuesData> source)
        {
            this._MyDict = new Dictionary<string, FMstValuesData>(source);
        }     

        public Dictionary<string, FMstValuesData> _MyDict
        {
            get
            {
                return this.myDict;
            }

            set
            {
                this.myDict = value;
            }
        }

        /// <summary>
        /// An FMstValuesData argument replaces or adds the whole entry, without conversion or
        /// inbound processing. Any other value only updates an existing key, and an unknown key is
        /// ignored. The value is converted by the entry's DataType through GetValueByType, and
        /// OldTValue is set equal to the new TValue so the two match. Listeners are then told, and
        /// only after that does FInboundProcess run on the stored value.
        /// </summary>
        public void AssignKeyValue(string member, object value)
        {
            var isTValue = value as FMstValuesData;

            if (isTValue != null)
            {
                this._MyDict[member] = isTValue;
                this.OnpropertyChanged(member);
            }
            else
            {
                if (this._MyDict.ContainsKey(member))
                {
                    var mData = this._MyDict[member];
                    if (value != null)
                    {
                        mData.TValue = this.GetValueByType(mData, value);
                    }
                    else
                        mData.TValue = null;

                    mData.OldTValue = mData.TValue;
                    this._MyDict[member] = mData;
                    this.OnpropertyChanged(member);

                    this._inboundHelper.FInboundProcess(this, member);
                }
            }
        }

        /// <summary>
        /// Unlike AssignKeyValue, this keeps OldTValue as it was and skips FInboundProcess. A
        /// conversion that yields null falls back to the raw value, so an unconvertible input is
        /// stored as given. The entry is stored before LandevelInboundFunctionality runs, so that
        /// helper reads the new value. A non-null result from it replaces TValue through the same
        /// conversion, but the fallback goes to the original value, not to the helper's result. The
        /// event is raised once, at the end.
        /// </summary>
        public void WithoutOldTValueAssignKeyValue(string member, object value)
        {
            var isTValue = value as FMstValuesData;

            if (isTValue != null)
            {
                this._MyDict[member] = isTValue;
                this.OnpropertyChanged(member);
            }
            else
            {
                if (this._MyDict.ContainsKey(member))
                {
                    var mData = this._MyDict[member];
                    if (value != null)
                    {
                        mData.TValue = this.GetValueByType(mData, value);

                        if (mData.TValue == null)
                        {
                            mData.TValue = value;
                        }
                    }
                    else
                        mData.TValue = null;
                    this._MyDict[member] = mData;

                    var inBoundVal = this._helper.LandevelInboundFunctionality(this, member, mData);
                    if (inBoundVal != null)
                    {
                        mData.TValue = this.GetValueByType(mData, inBoundVal);

                        if (mData.TValue == null)
                        {
                            mData.TValue = value;
                        }
                    }

                    this._MyDict[member] = mData;
                    this.OnpropertyChanged(member);
                }
            }
        }

        /// <summary>
        /// Upserts: unlike the assign methods, it creates missing keys. A plain value is stored
        /// unconverted. A new key gets the given dataType, while an existing key keeps its stored
        /// DataType unless that is null or empty. OldTValue is never touched here, and the event is
        /// raised in every case.
        /// </summary>
        public void AddMemberToDict(string member, string dataType, object value)
        {
            var isTValue = value as FMstValuesData;

            if (isTValue != null)
            {
                if (!this._MyDict.ContainsKey(member))
                    this._MyDict.Add(member, isTValue);
                else
                {
                    this._MyDict[member] = isTValue;
                    
                }
            }
            else
            {
                if (!this._MyDict.ContainsKey(member))
                    this._MyDict.Add(member, new FMstValuesData { TValue = value, DataType = dataType });
                else
                {
                    FMstValuesData mData = this._MyDict[member];
                    mData.TValue = value;
                    if (string.IsNullOrEmpty(mData.DataType))
                        mData.DataType = dataType;
                    this._MyDict[member] = mData;
                }
            }

          
            this.OnpropertyChanged(member);
        }

        /// <summary>
        /// Snapshots the current TValue into TEditValue, which GetEditTValue reads back. A missing
        /// key or a null entry does nothing.
        /// </summary>
        public void AssignEditTValue(string member)
        {
            if (this._MyDict.ContainsKey(member))
            {
                FMstValuesData mData = this._MyDict[member];
                if (mData != null)
                    mData.TEditValue = mData.TValue;
            }
        }

        /// <summary>
        /// Returning false for an unknown name makes the runtime binder fail the access. A dynamic
        /// read of a missing column therefore throws RuntimeBinderException instead of yielding the
        /// empty string.
        /// </summary>
        public override bool TryGetMember(GetMemberBinder binder, out object result)
        {
            if (this._MyDict.ContainsKey(binder.Name))
            {
                result = this._MyDict[binder.Name].TValue;
                return true;
            }
            else
            {
                result = string.Empty;
                return false;
            }
        }

        /// <summary>
        /// Dynamic assignment stores the value unconverted. Null is replaced by the default for the
        /// entry's DataType, and OldTValue is cleared. An unknown name stores nothing, yet the
        /// event still fires and true is returned, so the assignment does not throw.
        /// </summary>
        public override bool TrySetMember(SetMemberBinder binder, object value)
        {
            if (this._MyDict.ContainsKey(binder.Name))
            {
                var tValue = this._MyDict[binder.Name];

                if (value != null)
                    tValue.TValue = value;
                else
                    tValue.TValue = new Helpers.FV2DesignerHelper().GetDefaultValue(new PrivoLia.CommonMstData(), tValue.DataType);

                tValue.OldTValue = null;
                this._MyDict[binder.Name] = tValue;
            }

            this.OnpropertyChanged(binder.Name);
            return true;
        }

        /// <summary>
        /// Returns the live key collection, so it reflects later adds. Changing the dictionary
        /// while enumerating it throws.
        /// </summary>
        public override IEnumerable<string> GetDynamicMemberNames()
        {
            return this._MyDict.Keys;
        }

        /// <summary>
        /// Null or empty names raise nothing. Since the event starts with an empty delegate, the
        /// handler check passes unless that delegate is removed.
        /// </summary>
        public void OnpropertyChanged(string propertyName)
        {
            if (propertyName != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    if (this.PropertyChanged != null)
                    {
                        this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    }
                }
            }
        }

        /// <summary>
        /// Looks up in whichever dictionary is passed, not only in this object's.
        /// </summary>
        public object GetValue(string colName, Dictionary<string, FMstValuesData> dict)
        {
            return this._helper.GetValue(colName, dict);
        }

        public FMstValuesData GetValue(string colName)
        {
            return this._helper.GetValue(colName, this._MyDict);
        }

        /// <summary>
        /// When no entry is found, this and GetEditTValue return a new plain object. A found entry
        /// whose TValue is null passes that null on unchanged.
        /// </summary>
        public object GetTValue(string colName)
        {
            var value = this._helper.GetValue(colName, this._MyDict);
            if (value != null)
                return value.TValue;
            else
                return new object();
        }

        public object GetEditTValue(string colName)
        {
            var value = this._helper.GetValue(colName, this._MyDict);
            if (value != null)
                return value.TEditValue;
            else
                return new object();
        }

        /// <summary>
        /// A missing entry and an entry with a null TValue both give an empty string.
        /// </summary>
        public string GetStringTValue(string colName)
        {
            var value = this._helper.GetValue(colName, this._MyDict);
            if (value != null)
            {
                return value.TValue != null ? value.TValue.ToString() : string.Empty;
            }

            return string.Empty;
        }

        /// <summary>
        /// A missing entry gives 0 here and in the decimal, double and int getters. Converting a
        /// found value is left to the helper.
        /// </summary>
        public long GetLongTValue(string colName)
        {
            var value = this._helper.GetValue(colName, this._MyDict);
            if (value != null)
            {
                return this._helper.GetLongValue(value.TValue);
            }

            return 0;
        }

        public decimal GetDecimalTValue(string colName)
        {
            var value = this._helper.GetValue(colName, this._MyDict);
            if (value != null)
            {
                object _val = value.TValue;
                return this._helper.GetDecimalResultOfMember(_val);
            }

            return 0;
        }

        public double GetDoubleTValue(string colName)
        {
            var value = this._helper.GetValue(colName, this._MyDict);
            if (value != null)
            {
                object _val = value.TValue;
                return this._helper.GetDoubleResultOfMember(_val);
            }

            return 0;
        }

        public int GetIntTValue(string colName)
        {
            var value = this._helper.GetValue(colName, this._MyDict);
            if (value != null)
            {
                object _val = value.TValue;
                return this._helper.GetIntResultOfMember(_val);
            }

            return 0;
        }

        /// <summary>
        /// A missing entry gives false.
        /// </summary>
        public bool GetBooleanTValue(string colName)
        {
            var value = this._helper.GetValue(colName, this._MyDict);
            if (value != null)
            {
                object _val = value.TValue;
                return this._helper.GetBooleanResultOfMember(_val);
            }

            return false;
        }

        /// <summary>
        /// A missing entry gives the current local time, which differs on every call.
        /// </summary>
        public System.DateTime GetDateTimeTValue(string colName)
        {
            var value = this._helper.GetValue(colName, this._MyDict);
            if (value != null)
            {
                object _val = value.TValue;
                return this._helper.GetDateTimeValue(_val);
            }

            return System.DateTime.Now;
        }

        /// <summary>
        /// A missing entry gives a new, default-constructed CommonMstData rather than null.
        /// </summary>
        public PrivoLia.CommonMstData GetCMDTValue(string colName)
        {
            var value = this._helper.GetValue(colName, this._MyDict);
            if (value != null)
            {
                var _val = value.TValue;
                return this._helper.GetCMDValue(_val);
            }

            return new PrivoLia.CommonMstData();
        }

        /// <summary>
        /// A missing entry gives today's date in yyyy-MM-dd form.
        /// </summary>
        public string GetDateyyyyMMddTValue(string colName)
        {
            var value = this._helper.GetValue(colName, this._MyDict);
            if (value != null)
            {
                var _val = value.TValue;
                return this._helper.GetDateyyyyMMddOfMember(_val);
            }

            return System.DateTime.Now.ToString("yyyy-MM-dd");
        }

        public object GetValueByType(FMstValuesData data, object value)
        {
            return this._helper.GetValueByType(data, value);
        }

        /// <summary>
        /// Validates the entry's TValue against its own DataType through the helper.
        /// </summary>
        public bool CheckTValue(FMstValuesData tvalData)
        {
            return this._helper.CheckTValue(tvalData.DataType, tvalData.TValue);
        }

        /// <summary>
        /// Unlike the string overload, this converts the given entry directly, with no dictionary
        /// lookup.
        /// </summary>
        public long GetLongTValue(FMstValuesData tvalData)
        {
            return this._helper.GetLongValue(tvalData.TValue);
        }

        public object GetValueForImport(string colName)
        {
            return this._helper.GetValueForImport(colName, this._MyDict);
        }

    }
}
