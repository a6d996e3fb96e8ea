/*
 * Represents one print row as a dynamic object whose members live in a string-keyed dictionary, so
 * dynamic access and bindings can use any column name. The constructor copies the given
 * dictionary. Writes through TrySetMember, AddMemberToDict and AssignKeyValue, the last only for
 * existing keys, raise PropertyChanged for that member. Subscribers are kept in a delegate field
 * that is updated by compare-and-swap.
 */
namespace  WelvoNo.BarcodePrinting
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Dynamic;

    public class FBarcodePrintData : DynamicObject, INotifyPropertyChanged
    {
        /// <summary>
        /// Exposes the backing dictionary; writing to it directly or replacing it raises no change
        /// notification.
        /// </summary>
        public Dictionary<string, object> _MyDict
        {
            get { return myDict; }
            set { myDict = value; }
        }

        Dictionary<string, object> myDict = new Dictionary<string, object>();

        public FBarcodePrintData(IDictionary<string, object> source)
        {
            // The copy is shallow, so later changes to the source's keys do not reach this object,
            // though reference values are shared; a null source throws ArgumentNullException.
            _MyDict = new Dictionary<string, object>(source);
        }

        public override bool TryGetMember(GetMemberBinder binder, out object result)
        {
            // An unknown name returns false, which makes a C# dynamic read fail with a runtime
            // binder error.
            return _MyDict.TryGetValue(binder.Name, out result);
        }

        public override bool TrySetMember(SetMemberBinder binder, object value)
        {
            // Adds or overwrites any name and always reports success, so dynamic writes never
            // fail.
            _MyDict[binder.Name] = value;
            OnpropertyChanged(binder.Name);
            return true;
        }

        /// <summary>
        /// Only replaces existing keys; an unknown member is silently ignored and raises no event.
        /// </summary>
        public void AssignKeyValue(string member, object value)
        {
            if (_MyDict.ContainsKey(member))
            {
                _MyDict[member] = value;
                OnpropertyChanged(member);
            }
        }

        /// <summary>
        /// Adds or replaces, and raises the event in both cases.
        /// </summary>
        public void AddMemberToDict(string member, object value)
        {
            if (!_MyDict.ContainsKey(member))
                _MyDict.Add(member, value);
            else
                _MyDict[member] = value;

            OnpropertyChanged(member);
        }

        /// <summary>
        /// Starts with a no-op handler that subscribers cannot remove, so there is always a
        /// delegate to invoke.
        /// </summary>
        PropertyChangedEventHandler propertyChangedHandler = (s, e) => { };

        /// <summary>
        /// Null or empty names raise nothing.
        /// </summary>
        public void OnpropertyChanged(string propertyName)
        {
            if (propertyName != null)
                if (!string.IsNullOrEmpty(propertyName))
                    if (propertyChangedHandler != null)
                    {
                        propertyChangedHandler(this, new PropertyChangedEventArgs(propertyName));
                    }
        }

        /// <summary>
        /// Reads a member as a flag: the string "1" is true, and anything else is parsed with
        /// bool.TryParse on its ToString. For example, "True" gives true, an int 1 becomes "1",
        /// which TryParse rejects, so it gives false, and a missing key gives null and therefore
        /// false.
        /// </summary>
        public bool GetBoolResultOfMember(string binding)
        {
            object val = 0;
            _MyDict.TryGetValue(binding, out val);
            bool _result = false;

            if (val != null && val.Equals("1"))
                return true;
            else
            {
                if (val != null)
                    bool.TryParse(val.ToString(), out _result);
                return _result;
            }
        }

        /// <summary>
        /// Each accessor reads the field, builds the combined or reduced delegate and installs it
        /// with CompareExchange. If another thread changed the field in the meantime, it retries
        /// with the newer value, so concurrent subscriptions are not lost.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                PropertyChangedEventHandler propertyChangedEventHandler = this.propertyChangedHandler;
                PropertyChangedEventHandler propertyChangedEventHandler2;
                do
                {
                    propertyChangedEventHandler2 = propertyChangedEventHandler;
                    PropertyChangedEventHandler value2 = (PropertyChangedEventHandler)System.Delegate.Combine(propertyChangedEventHandler2, value);
                    propertyChangedEventHandler = System.Threading.Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this.propertyChangedHandler, value2, propertyChangedEventHandler2);
                }
                while (propertyChangedEventHandler != propertyChangedEventHandler2);
            }
            remove
            {
                PropertyChangedEventHandler propertyChangedEventHandler = this.propertyChangedHandler;
                PropertyChangedEventHandler propertyChangedEventHandler2;
                do
                {
                    propertyChangedEventHandler2 = propertyChangedEventHandler;
                    PropertyChangedEventHandler value2 = (PropertyChangedEventHandler)System.Delegate.Remove(propertyChangedEventHandler2, value);
                    propertyChangedEventHandler = System.Threading.Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this.propertyChangedHandler, value2, propertyChangedEventHandler2);
                }
                while (propertyChangedEventHandler != propertyChangedEventHandler2);
            }
        }
    }
}
