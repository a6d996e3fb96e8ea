/*
 * Exposes a plain string-to-object dictionary as dynamic members with PropertyChanged
 * notifications. It also offers typed readers that turn stored values into int, bool, decimal,
 * date, string or CommonMstData with fixed fallbacks. Values are written directly or, when a
 * column definition carries an inbound formula, computed from other members. The formula's letters
 * a to j name entries of the column's parameter list, their stored values are substituted into the
 * text, and DataTable.Compute evaluates it. If evaluation fails or gives null, the passed value is
 * stored instead, and each write that happens raises PropertyChanged with the member name.
 */
namespace GarlaRex.FIMasters
{
    using System;
    using System.Collections.Generic;    
    using System.ComponentModel;
    using System.Dynamic;
    using System.Linq;
    using System.Data;
    using TalleTor;

    public class MstDynamicData : DynamicObject, INotifyPropertyChanged
    {
        private Dictionary<string, object> myDict = new Dictionary<string, object>();

        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        /// <summary>
        /// Copies source into a new dictionary, so later adds or removals on source do not reach
        /// this object.
        /// </summary>
        public MstDynamicData(IDictionary<string, object> source)
        {
            this._MyDict = new Dictionary<string, object>(source);
        }

        public Dictionary<string, object> _MyDict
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
        /// Only existing members are changed; an unknown name is ignored and raises no event.
        /// AddMemberToDict creates missing members.
        /// </summary>
        public void AssignKeyValue(string member, object value)
        {
            if (this._MyDict.ContainsKey(member))
            {
                this._MyDict[member] = value;
                this.OnpropertyChanged(member);
            }
        }

        public void AddMemberToDict(string member, object value)
        {
            if (!this._MyDict.ContainsKey(member))
                this._MyDict.Add(member, value);
            else
                this._MyDict[member] = value;
            this.OnpropertyChanged(member);
        }

        /// <summary>
        /// When colData has an inbound code, the formula result overrides value. A null result,
        /// from no code or an evaluation error, keeps value. As with the two-argument form, unknown
        /// members are ignored.
        /// </summary>
        public void AssignKeyValue(string member, object value, TalleTor.DataModel.FMstColumnPropertiesData colData)
        {
            if (this._MyDict.ContainsKey(member))
            {
                object _val = null;
                if (colData != null && (!String.IsNullOrEmpty(colData.InboundColCode)))
                {
                    _val = this.FormulaCalculation(colData.InboundColCode, colData.InboundColParameters);
                }
                if (_val != null)
                    this._MyDict[member] = _val;
                else
                    this._MyDict[member] = value;
                this.OnpropertyChanged(member);
            }
        }

        /// <summary>
        /// The formula is computed before the dictionary is touched, so it uses member values as
        /// they were before this write. The result, or value when the result is null, is then
        /// upserted.
        /// </summary>
        public void AddMemberToDict(string member, object value, TalleTor.DataModel.FMstColumnPropertiesData colData)
        {
            object _val = null;
            if (colData != null && (!String.IsNullOrEmpty(colData.InboundColCode)))
            {
                _val = this.FormulaCalculation(colData.InboundColCode, colData.InboundColParameters);
            }
            if (!this._MyDict.ContainsKey(member))
            {
                if (_val != null)
                    this._MyDict.Add(member, _val);
                else
                    this._MyDict.Add(member, value);
            }
            else
            {
                if (_val != null)
                    this._MyDict[member] = _val;
                else
                    this._MyDict[member] = value;
            }

            this.OnpropertyChanged(member);
        }

        /// <summary>
        /// For example, formula "a*b" with parameters {"Qty","Rate"}, where Qty holds 3 and Rate
        /// holds 2.5, splits into "a" and "b" and maps them to indexes 0 and 1. The text becomes
        /// "3*2.5", and Compute evaluates it to 7.5. Tokens are matched exactly, so "a + b" yields
        /// "a " and " b", which map to nothing and stay as written. Any exception, such as an index
        /// past the parameter array or an expression Compute rejects, makes this return null.
        /// </summary>
        private object FormulaCalculation(string inboundColformula, string[] inboundColParameters)
        {
            try
            {
                char[] delimiterChars = { '+', '-', '*', '/', '(', ')' };
                string[] result = inboundColformula.Split(delimiterChars);
                if (result != null && result.Count() > 0)
                {
                    for (int c = 0; c < result.Count(); c++)
                    {
                        int index = this.GetIndex(result[c].ToString());
                        if (index >= 0)
                        {
                            string parameter = inboundColParameters[index];

                            if (this._MyDict.ContainsKey(parameter))
                            {
                                inboundColformula = inboundColformula.Replace(result[c], this._MyDict[parameter].ToString());
                            }
                        }
                    }
                    DataTable colTable = new DataTable();
                    return colTable.Compute(inboundColformula, "");
                }
            }
            catch (Exception)
            { }
            return null;
        }

        /// <summary>
        /// Maps the single letters a to j to positions 0 to 9 in the parameter array. Anything else
        /// gives -1 and is left untouched, including the empty token between adjacent delimiters
        /// such as ")*".
        /// </summary>
        private int GetIndex(string parameter)
        {
            switch (parameter)
            {
                case "a":
                    return 0;
                case "b":
                    return 1;
                case "c":
                    return 2;
                case "d":
                    return 3;
                case "e":
                    return 4;
                case "f":
                    return 5;
                case "g":
                    return 6;
                case "h":
                    return 7;
                case "i":
                    return 8;
                case "j":
                    return 9;
                default:
                    return -1;
            }
        }

        /// <summary>
        /// A missing name returns false, so a dynamic read of it throws RuntimeBinderException.
        /// </summary>
        public override bool TryGetMember(GetMemberBinder binder, out object result)
        {
            return this._MyDict.TryGetValue(binder.Name, out result);
        }

        /// <summary>
        /// Unlike the AssignKeyValue overloads, dynamic assignment creates missing members.
        /// </summary>
        public override bool TrySetMember(SetMemberBinder binder, object value)
        {
            this._MyDict[binder.Name] = value;
            this.OnpropertyChanged(binder.Name);
            return true;
        }

        public override IEnumerable<string> GetDynamicMemberNames()
        {
            return this._MyDict.Keys;
        }        

        /// <summary>
        /// The initial 0 is discarded, because TryGetValue sets data to null when the key is
        /// missing. Text that does not parse as an int, such as "2.5", gives 0.
        /// </summary>
        public int GetIntResultOfMember(string binding)
        {
            object data = 0;
            this._MyDict.TryGetValue(binding, out data);
            int result = 0;
            if (data != null)
                int.TryParse(data.ToString(), out result);
            return result;
        }

        /// <summary>
        /// Only a stored value equal to the string "1" takes the shortcut. Anything else must pass
        /// bool.TryParse as true or false in any case, otherwise the result is false.
        /// </summary>
        public bool GetBoolResultOfMember(string binding)
        {
            object data = 0;
            this._MyDict.TryGetValue(binding, out data);
            bool result = false;
            if (data!=null && data.Equals("1"))
                return true;
            else
            {
                if (data != null)
                    bool.TryParse(data.ToString(), out result);
                return result;
            }
        }

        public DateTime GetDateTimeResultOfMember(string binding)
        {
            object data = 0;
            this._MyDict.TryGetValue(binding, out data);
            // A missing or null member, or unparseable text, gives the current time.
            DateTime result = DateTime.Now;
            DateTime parsed;
            if (data != null && DateTime.TryParse(data.ToString(), out parsed))
                result = parsed;
            return result;
        }

        /// <summary>
        /// A missing or null member gives today's date in yyyy-MM-dd form.
        /// </summary>
        public string GetDateyyyyMMddOfMember(string binding)
        {
            object data = 0;
            this._MyDict.TryGetValue(binding, out data);
            DateTime result = DateTime.Now;
            if (data != null)
            {
                // Unparseable text keeps the current date.
                DateTime parsed;
                if (DateTime.TryParse(data.ToString(), out parsed))
                    result = parsed;
                return result.ToString("yyyy-MM-dd");
            }

            return result.ToString("yyyy-MM-dd");
        }

        /// <summary>
        /// Ignores the dictionary and returns today's date as yyyy-MM-dd.
        /// </summary>
        public string GetDateTimeForPosting()
        {
            return DateTime.Now.ToString("yyyy-MM-dd");
        }

        /// <summary>
        /// Parsing uses the current culture. A parsed value is rounded to four places with
        /// decimal.Round's default to-even rule, so 1.00005 becomes 1.0000 and 1.00015 becomes
        /// 1.0002. Unparseable text gives 0.
        /// </summary>
        public decimal GetDecimalResultOfMember(string binding)
        {
            object data = 0;
            this._MyDict.TryGetValue(binding, out data);
            decimal result = 0;
            if (data != null)
            {
                if (decimal.TryParse(data.ToString(), out result))
                    result = decimal.Round(result, 4);
            }

            return result;
        }

        /// <summary>
        /// A missing or null member gives an empty string; any other value gives its ToString text.
        /// </summary>
        public string GetStringResultOfMember(string binding)
        {
            object data = "";
            this._MyDict.TryGetValue(binding, out data);
            string result = string.Empty;
            if (data != null)
                result = data.ToString();
            return result;
        }

        /// <summary>
        /// Doubles each single quote, so it's becomes it''s, the form a single-quoted SQL literal
        /// needs.
        /// </summary>
        public string GetStringResultForPosting(string binding)
        {
            object data = "";
            this._MyDict.TryGetValue(binding, out data);
            string result = string.Empty;
            if (data != null)
                result = data.ToString();

            if (result.Contains("'"))
                result = result.Replace("'", "''");
            return result;
        }

        /// <summary>
        /// Text that fails to parse, or that is too large for a long, gives 0.
        /// </summary>
        public long GetLongResultOfMember(string binding)
        {
            object data = 0;
            this._MyDict.TryGetValue(binding, out data);
            long result = 0;
            if (data != null)
                long.TryParse(data.ToString(), out result);
            return result;
        }

        /// <summary>
        /// Returns the stored value as it is, or null when the key is missing.
        /// </summary>
        public object GetObjectResultOfMember(string binding)
        {
            object data = null;
            this._MyDict.TryGetValue(binding, out data);
            return data;
        }

        /// <summary>
        /// The stored value of the member, as GetObjectResultOfMember gives it (null when unset).
        /// </summary>
        public object GetResultOfMember(string binding)
        {
            return GetObjectResultOfMember(binding);
        }

        /// <summary>
        /// A CommonMstData value returns its Name, and a DateTime value returns its ToString text.
        /// Any other value is returned as it is; a missing or null member gives an empty string.
        /// </summary>
        public object GetResultByType(string binding)
        {
            object data = null;
            this._MyDict.TryGetValue(binding, out data);
            if (data == null)
                return string.Empty;
            Type type=data.GetType();
            if (type.Name.ToString().Equals("CommonMstData"))
            {
                PrivoLia.CommonMstData rdata = data as PrivoLia.CommonMstData;
                return  rdata.Name;                
            }
            else if (type.Name.ToString().Equals("DateTime"))
            {
                DateTime result = DateTime.Now;
                DateTime.TryParse(data.ToString(), out result);
                return result.ToString();
            }
            return data;
        }

        /// <summary>
        /// A missing member, a null value or a value of another type all give a new CommonMstData,
        /// so callers never receive null.
        /// </summary>
        public PrivoLia.CommonMstData GetCommonMstDataResultOfMember(string binding)
        {
            object data = "";
            this._MyDict.TryGetValue(binding, out data);
            PrivoLia.CommonMstData result = new PrivoLia.CommonMstData();
            if (data != null)
                result = data as PrivoLia.CommonMstData;
            if (result == null)
            {
                return new PrivoLia.CommonMstData();
            }
            else
                return result;
        }

        #region INotifyPropertyChanged Implementation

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

        #endregion        
    }
}
