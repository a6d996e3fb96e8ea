namespace GarlaRex.Rules
{
    using GarlaRex.Helpers;
    using TalleTor.Constants;
    using TalleTor.LandevelDesigner;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Dynamic;

    public class FTransDynamicData : DynamicObject, INotifyPropertyChanged
    {
        #region Private Variables

        private Dictionary<string, FTransValuesData> myDict = new Dictionary<string, FTransValuesData>(); 
        private GetValuesOfDict _helper;
        private LandevelInboundFunctionality _inboundHelper;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="FTransDynamicData"/> class.
        /// </summary>
        /// <param name="source">The source.</param>
        public FTransDynamicData(IDictionary<string, FTransValuesData> source)
        {
            // The source entries are copied into a new dictionary, so members added or removed
            // here later do not change the caller's dictionary.
            this._MyDict = new Dictionary<string, FTransValuesData>(source);
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the my dictionary.
        /// </summary>
        /// <value>
        /// The my dictionary.
        /// </value>
        public Dictionary<string, FTransValuesData> _MyDict { get { return myDict; } set { myDict = value; } }

        #endregion

        #region Public Functions

        /// <summary>
        /// The Assign key value for the property.
        /// </summary>
        /// <param name="member">The member name.</param>
        /// <param name="value">The TValue with Eidt and Old values.</param>
        public void AssignKeyValue(string member, object value)
        {
            // A full FTransValuesData replaces or adds the entry as given, with no type conversion
            // and no inbound processing. A raw value only updates a member that already exists;
            // unknown names are ignored without notification.
            var aVALUE = (value as FTransValuesData);
            if (aVALUE != null)
            {
                _MyDict[member] = aVALUE;
                OnpropertyChanged(member);
            }
            else
            {
                if (_MyDict.ContainsKey(member))
                {
                    var data = _MyDict[member];

                    if (value != null)
                        data.TValue = GetValueByType(data, value);
                    else
                        data.TValue = null;
                    // The earlier value is set equal to the new one, so after this call the member
                    // no longer reads as changed. This happens before listeners are notified.
                    data.OldTValue = data.TValue;
                    this._MyDict[member] = data;

                    OnpropertyChanged(member);
                    // Inbound processing runs after listeners are notified, so change handlers see
                    // the assigned value before any inbound work.
                    _inboundHelper.FInboundProcess(this, member);
                }
            }
        }

        /// <summary>
        /// Withouts the old TValue assign key value.
        /// </summary>
        /// <param name="member">The member.</param>
        /// <param name="value">The value.</param>
        public void WithoutOldTValueAssignKeyValue(string member, object value)
        {
            var aVALUE = (value as FTransValuesData);
            if (aVALUE != null)
            {
                _MyDict[member] = aVALUE;
                OnpropertyChanged(member);
            }
            else
            {
                if (_MyDict.ContainsKey(member))
                {
                    var data = _MyDict[member];

                    if (value != null)
                    {
                        // If conversion gives null, the raw value is kept. AssignKeyValue stores
                        // that null instead.
                        data.TValue = GetValueByType(data, value);
                        if (data.TValue == null)
                            data.TValue = value;
                    }
                    else
                        data.TValue = null;
                    // The value is stored before the inbound call so that call reads the new value
                    // through this object.
                    this._MyDict[member] = data;

                    // A non-null result replaces the assigned value. A null result leaves it as
                    // assigned. OldTValue is never touched here, so the earlier value still marks
                    // the member as edited.
                    var outVal = _helper.FusilInboundFunctionality(this, member, data);
                    if (outVal != null)
                    {
                        data.TValue = GetValueByType(data, outVal);
                        if (data.TValue == null)
                            {
                                // When the inbound result cannot be converted, this falls back to
                                // the caller's original value, not to outVal.
                                data.TValue = value;
                            }
                    }

                    this._MyDict[member] = data;

                    OnpropertyChanged(member);
                }
            }
        }

        /// <summary>
        /// Adds the member to dictionary.
        /// </summary>
        /// <param name="member">The member name.</param>
        /// <param name="dataType">The data type.</param>
        /// <param name="value">The TValue with Eidt and Old values.</param>
        public void AddMemberToDict(string member, string dataType, object value)
        {
            // Adding never raises a duplicate-key error: an existing member is overwritten.
            var aVALUE = (value as FTransValuesData);
            if (aVALUE != null)
            {
                if (!_MyDict.ContainsKey(member))
                    _MyDict.Add(member, aVALUE);
                else
                {
                    _MyDict[member] = aVALUE;
                }
            }
            else
            {
                if (!_MyDict.ContainsKey(member))
                    _MyDict.Add(member, new FTransValuesData() { TValue = value, DataType = dataType });
                else
                {
                    var data = _MyDict[member];
                    // A raw value is stored without conversion by data type.
                    data.TValue = value;
                    // The dataType argument only fills a blank type; a type already on the member
                    // is kept.
                    if (String.IsNullOrEmpty(data.DataType))
                        data.DataType = dataType;
                    _MyDict[member] = data;
                }
            }
            OnpropertyChanged(member);
        }

        /// <summary>
        /// The Assign TValue to TEDitValue.
        /// </summary>
        /// <param name="member">The member name.</param>
        public void AssignEditTValue(string member)
        {
            // A missing member or a null entry makes this a no-op. No change notification is
            // raised even when the edit value changes.
            if (_MyDict.ContainsKey(member))
            {
                var TValData = _MyDict[member];
                if (TValData != null)
                    TValData.TEditValue = TValData.TValue;
            }
        }

        /// <summary>
        /// Tries to get the member.
        /// </summary>
        /// <param name="binder">The binder.</param>
        /// <param name="result">The result.</param>
        /// <returns></returns>
        public override bool TryGetMember(GetMemberBinder binder, out object result)
        {
            // Returning false makes the C# runtime binder raise an error for an unknown member.
            // The empty string only reaches callers that ignore the return value.
            if (_MyDict.ContainsKey(binder.Name))
            {
                result = _MyDict[binder.Name].TValue;
                return true;
            }
            else
            {
                result = string.Empty;
                return false;
            }
        }

        /// <summary>
        /// Tries the set member.
        /// </summary>
        /// <param name="binder">The binder.</param>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        public override bool TrySetMember(SetMemberBinder binder, object value)
        {
            // Unknown names are not added, yet the method still notifies and returns true, so
            // assigning an unknown dynamic member silently does nothing.
            if (_MyDict.ContainsKey(binder.Name))
            {
                var data = _MyDict[binder.Name];
                if (value != null)
                    data.TValue = value;
                else
                    data.TValue = new FV2DesignerHelper().GetDefaultValue(new CommonMstData(), data.DataType);
                // Unlike AssignKeyValue, this clears the earlier value instead of matching it to
                // the new one.
                data.OldTValue = null;
                _MyDict[binder.Name] = data;
            }
            OnpropertyChanged(binder.Name);
            return true;
        }

        /// <summary>
        /// Gets the dynamic member names.
        /// </summary>
        /// <returns></returns>
        public override IEnumerable<string> GetDynamicMemberNames()
        {
            return _MyDict.Keys;
        }

        #endregion

        #region Protected Functions

        /// <summary>
        /// The no-op handler means the event always has at least one subscriber when raised.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        /// <summary>
        /// Called raise the PropertyChangeEvent when any value changes in the Member.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        public void OnpropertyChanged(string propertyName)
        {
            if (propertyName != null)
            {
                // Null or empty names raise nothing, so this method never sends the all-properties
                // notification that an empty name would mean to WPF.
                if (!string.IsNullOrEmpty(propertyName))
                {
                    if (PropertyChanged != null)
                    {
                        this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    }
                }
            }
        }

        #endregion

        #region Public Functions for GetValues

        /// <summary>
        /// Gets the value.
        /// </summary>
        /// <param name="colName">Name of the col.</param>
        /// <param name="dict">The dictionary.</param>
        /// <returns></returns>
        public object GetValue(string colName, Dictionary<string, FTransValuesData> dict)
        {
            return _helper.GetValue(colName, dict);
        }

        /// <summary>
        /// Gets the TValue.
        /// </summary>
        /// <param name="colName">Name of the col.</param>
        /// <returns>FTransValuesData.</returns>
        public FTransValuesData GetValue(string colName)
        {
            return _helper.GetValue(colName, _MyDict);
        }

        /// <summary>
        /// Gets the TValue.
        /// </summary>
        /// <param name="colName">Name of the col.</param>
        /// <returns>System.Object.</returns>
        public object GetTValue(string colName)
        {
            var val = _helper.GetValue(colName, _MyDict);
            // A missing member gives a fresh object rather than null, so callers cannot test for
            // null to detect a missing member.
            if (val != null)
                return val.TValue;
            else
                return new object();
        }

        /// <summary>
        /// Gets the TEditValue.
        /// </summary>
        /// <param name="colName">Name of the col.</param>
        /// <returns>System.Object.</returns>
        public object GetEditTValue(string colName)
        {
            var val = _helper.GetValue(colName, _MyDict);
            // As with GetTValue, a missing member gives a fresh object, not null.
            if (val != null)
                return val.TEditValue;
            else
                return new object();
        }

        /// <summary>
        /// Gets the string TValue.
        /// </summary>
        /// <param name="colName">Name of the col.</param>
        /// <returns>System.String.</returns>
        public string GetStringTValue(string colName)
        {
            var val = _helper.GetValue(colName, _MyDict);
            if (val != null)
            {
                return val.TValue == null ? String.Empty : ((object)val.TValue).ToString();
            }
            else
                return String.Empty;

        }

        /// <summary>
        /// Gets the long TValue.
        /// </summary>
        /// <param name="colName">Name of the col.</param>
        /// <returns>System.Int64.</returns>
        public long GetLongTValue(string colName)
        {
            var val = _helper.GetValue(colName, _MyDict);
            if (val != null)
            {
                return _helper.GetLongValue(val.TValue);
            }
            else
                return 0;
        }

        /// <summary>
        /// Gets the decimal TValue.
        /// </summary>
        /// <param name="colName">Name of the col.</param>
        /// <returns>System.Decimal.</returns>
        public decimal GetDecimalTValue(string colName)
        {
            var val = _helper.GetValue(colName, _MyDict);
            if (val != null)
            {
                var result = val.TValue;
                return _helper.GetDecimalResultOfMember(result);
            }
            else
                return Decimal.Zero;
        }

        /// <summary>
        /// Gets the double TValue.
        /// </summary>
        /// <param name="colName">Name of the col.</param>
        /// <returns>System.Double.</returns>
        public double GetDoubleTValue(string colName)
        {
            var val = _helper.GetValue(colName, _MyDict);
            if (val != null)
            {
                var result = val.TValue;
                return _helper.GetDoubleResultOfMember(result);
            }
            else
                return 0;

        }

        /// <summary>
        /// Gets the int TValue.
        /// </summary>
        /// <param name="colName">Name of the col.</param>
        /// <returns>System.Int32.</returns>
        public int GetIntTValue(string colName)
        {
            var val = _helper.GetValue(colName, _MyDict);
            if (val != null)
            {
                var result = val.TValue;
                return _helper.GetIntResultOfMember(result);
            }
            else
                return 0;

        }

        /// <summary>
        /// Gets the bool TValue.
        /// </summary>
        /// <param name="colName">Name of the col.</param>
        /// <returns>System.Boolean.</returns>
        public bool GetBooleanTValue(string colName)
        {
            var val = _helper.GetValue(colName, _MyDict);
            if (val != null)
            {
                var result = val.TValue;
                return _helper.GetBooleanResultOfMember(result);
            }
            else
                return false;
        }

        /// <summary>
        /// Gets the DateTime TValue.
        /// </summary>
        /// <param name="colName">Name of the col.</param>
        /// <returns>System.DateTime.</returns>
        public DateTime GetDateTimeTValue(string colName)
        {
            var val = _helper.GetValue(colName, _MyDict);
            if (val != null)
            {
                var result = val.TValue;
                // Conversion of the stored value is left to the helper.
                return _helper.GetDateTimeValue(result);
            }
            else
                return DateTime.Now;
        }

        /// <summary>
        /// Gets the CMD TValue.
        /// </summary>
        /// <param name="colName">Name of the col.</param>
        /// <returns>CommonMstData.</returns>
        public CommonMstData GetCMDTValue(string colName)
        {
            var val = _helper.GetValue(colName, _MyDict);
            if (val != null)
            {
                var result = val.TValue;
                return _helper.GetCMDValue(result);
            }
            else
                return new CommonMstData();
        }

        /// <summary>
        /// Gets the date yyyy MMdd TValue.
        /// </summary>
        /// <param name="colName">Name of the col.</param>
        /// <returns>System.String.</returns>
        public string GetDateyyyyMMddTValue(string colName)
        {
            var val = _helper.GetValue(colName, _MyDict);
            if (val != null)
            {
                var result = val.TValue;
                return _helper.GetDateyyyyMMddOfMember(result);
            }
            else
                return DateTime.Now.ToString("yyyy-MM-dd");
        }

        /// <summary>
        /// used to Get the value as per the Datatype
        /// </summary>
        /// <param name="data"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public object GetValueByType(FTransValuesData data, object value)
        {
            return _helper.GetValueByType(data, value);
        }

        /// <summary>
        /// used to verify the Datatype
        /// </summary>
        /// <param name="tvalData">The tval data.</param>
        /// <returns></returns>
        public bool CheckTValue(FTransValuesData tvalData)
        {
            // tvalData must not be null; its DataType and TValue are read directly.
            return _helper.CheckTValue(tvalData.DataType, tvalData.TValue);
        }

        /// <summary>
        /// Gets the long TValue.
        /// </summary>
        /// <param name="tvalData">The tval data.</param>
        /// <returns>long.</returns>
        public long GetLongTValue(FTransValuesData tvalData)
        {
            return _helper.GetLongValue(tvalData.TValue);
        }

        #endregion

        #region Public Functions for Import Excel

        /// <summary>
        /// Gets the value for import.
        /// </summary>
        /// <param name="colName">Name of the col.</param>
        /// <returns>System.Object.</returns>
        public object GetValueForImport(string colName)
        {
            return _helper.GetValueForImport(colName, _MyDict);
        }
        #endregion
    }
}
