/*
 * Holds one row of a product master import as bindable state. Each property setter stores its
 * value and then raises PropertyChanged with the property's name. FirePropertyChanged does extra
 * work for three reference properties. While a handler is attached, it replaces a null BaseUnit,
 * Group or SerialNoType with a new empty object, and any SerialNoType change also copies its Id
 * into IsSerialNoProduct. Setting Product runs IsValid, which fills ErrorLabel and ToolTip so a
 * bound view can mark an empty product. No setter compares the old and new values, so assigning
 * the same value again still raises the event.
 */
namespace PrivoLia.ImportModel
{
#pragma warning disable 1591

    using System;
    using System.ComponentModel;
    using TalleTor.Constants;
    using TalleTor.DataModel;

    public class ImportProductMstData : INotifyPropertyChanged
    {

        #region Variable Declaration
        private string product = string.Empty;
        /// <summary>
        /// Starts non-null so bindings can read its members without a null check.
        /// FirePropertyChanged restores an empty object after a null assignment, but only while a
        /// handler is attached.
        /// </summary>
        private CommonMstData baseUnit = new CommonMstData();
        /// <summary>
        /// Same non-null start as BaseUnit, with the same replacement rule on a null assignment.
        /// </summary>
        private MstType group = new MstType();
        private string code = string.Empty; 
        private string description = string.Empty;
        /// <summary>
        /// Stored as an int flag and not limited to 0 or 1 by this class.
        /// </summary>
        private int isNonInventory = 0;
        /// <summary>
        /// Overwritten from SerialNoType.Id whenever SerialNoType is set while a handler is
        /// attached, so a value set directly here can be replaced by a later SerialNoType
        /// assignment.
        /// </summary>
        private int isSerialNoProduct = 0;
        /// <summary>
        /// Written by IsValid after every Product assignment. An empty string means the row passed
        /// the check.
        /// </summary>
        private string errorLabel = string.Empty;
        private string toolTip = string.Empty;
        private long mstId = 0;
        private decimal weight = 0;
        private decimal eDMRate = 0;
        /// <summary>
        /// Starts non-null. The value of its Id feeds IsSerialNoProduct through
        /// FirePropertyChanged.
        /// </summary>
        private MstTypeAccountsData serialNoType = new MstTypeAccountsData();
        private string hSN = string.Empty;
        private string pLU = string.Empty;
        /// <summary>
        /// Kept apart from the string pLU. Neither value is derived from the other here.
        /// </summary>
        private int intPlu = 0;
        private string name = string.Empty;
        private string ean = string.Empty;
        /// <summary>
        /// Takes LoginUserSession._defaultDate when the instance is built. ExpiryDateAsString is a
        /// separate text field, and this class neither parses it into this date nor formats this
        /// date into it.
        /// </summary>
        private DateTime expiryDate = LoginUserSession._defaultDate;
        private string consignmentNo = string.Empty;
        private string styleNo = string.Empty;

        private string expiryDateAsString = string.Empty;
        private decimal pRate = 0;
        private decimal salesRate = 0;
        private decimal mRP = 0;
        private int typeId;
        /// <summary>
        /// A plain public field rather than a property, so changing it raises no PropertyChanged
        /// and bound views are not told of the change.
        /// </summary>
        public bool IsDuplicate = false;
        private decimal marginPercentage = 0;

        private string alias = string.Empty;

        #endregion

        #region Constructor
        public ImportProductMstData()
        {
        }
        #endregion Constructor

        #region Public Member
        public string Alias
        {
            get
            {
                return alias;
            }
            set
            {

                alias = value;
                FirePropertyChanged("Alias");
            }
        }
        public decimal MarginPercentage
        {
            get
            {
                return marginPercentage;
            }
            set
            {

                marginPercentage = value;
                FirePropertyChanged("MarginPercentage");
            }
        }

        public decimal PRate
        {
            get
            {
                return pRate;
            }
            set
            {

                pRate = value;
                FirePropertyChanged("PRate");
            }
        }

        public decimal SalesRate
        {
            get
            {
                return salesRate;
            }
            set
            {

                salesRate = value;
                FirePropertyChanged("SalesRate");
            }
        }

        public decimal MRP
        {
            get
            {
                return mRP;
            }
            set
            {
                mRP = value;
                FirePropertyChanged("MRP");
            }
        }
        public string ExpiryDateAsString
        {
            get
            {
                return expiryDateAsString;
            }
            set
            {

                expiryDateAsString = value;
                FirePropertyChanged("ExpiryDateAsString");
            }
        }
        public DateTime ExpiryDate
        {
            get
            {
                return expiryDate;
            }
            set
            {
                expiryDate = value;
                FirePropertyChanged("ExpiryDate");
            }
        }
        public string ConsignmentNo
        {
            get
            {
                return consignmentNo;
            }
            set
            {
                consignmentNo = value;
                FirePropertyChanged("ConsignmentNo");
            }
        }
        public string StyleNo
        {
            get
            {
                return styleNo;
            }
            set
            {
                styleNo = value;
                FirePropertyChanged("StyleNo");
            }
        }


        public string EAN
        {
            get
            {
                return ean;
            }
            set
            {
                ean = value;
                FirePropertyChanged("EAN");
            }
        }
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
                FirePropertyChanged("Name");
            }
        }

        public int IntPLU
        {
            get
            {
                return intPlu;
            }
            set
            {
                intPlu = value;
                FirePropertyChanged("IntPLU");
            }
        }

        public string PLU
        {
            get
            {
                return pLU;
            }
            set
            {
                pLU = value;
                FirePropertyChanged("PLU");
            }
        }

        public string HSN
        {
            get
            {
                return hSN;
            }
            set
            {
                hSN = value;
                FirePropertyChanged("HSN");
            }
        }

        /// <summary>
        /// With a handler attached, one assignment raises SerialNoType and then IsSerialNoProduct,
        /// because FirePropertyChanged copies the new Id across.
        /// </summary>
        public MstTypeAccountsData SerialNoType
        {
            get
            {
                return serialNoType;
            }
            set
            {
                serialNoType = value;
                FirePropertyChanged("SerialNoType");
            }
        }

        public decimal EDMRate
        {
            get
            {
                return eDMRate;
            }
            set
            {
                eDMRate = value;
                FirePropertyChanged("EDMRate");
            }
        }

        public decimal Weight
        {
            get
            {
                return weight;
            }
            set
            {
                weight = value;
                FirePropertyChanged("Weight");
            }
        }

        public long MstId
        {
            get
            {
                return mstId;
            }
            set
            {
                mstId = value;
                FirePropertyChanged("MstId");
            }
        }
        /// <summary>
        /// The Product event is raised before validation runs. Handlers therefore see the new
        /// Product first, and ErrorLabel and ToolTip then raise their own events.
        /// </summary>
        public string Product
        {
            get
            {
                return product;
            }
            set
            {
                product = value;
                FirePropertyChanged("Product");
                // Validation runs on every assignment, whether or not anything is subscribed.
                IsValid(product);
            }
        }


        public CommonMstData BaseUnit
        {
            get
            {
                return baseUnit;
            }
            set
            {
                baseUnit = value;
                FirePropertyChanged("BaseUnit");
            }
        }

        public MstType Group
        {
            get
            {
                return group;
            }
            set
            {
                group = value;
                FirePropertyChanged("Group");
            }
        }

        public int TypeId
        {
            get
            {
                return typeId;
            }
            set
            {
                typeId = value;
                FirePropertyChanged("TypeId");
            }
        }
        
        public string Code
        {
            get
            {
                return code;
            }
            set
            {
                code = value;
                FirePropertyChanged("Code");
            }
        }


        public string Description
        {
            get
            {
                return description;
            }
            set
            {
                description = value;
                FirePropertyChanged("Description");
            }
        }
        public int IsNonInventory
        {
            get
            {
                return isNonInventory;
            }
            set
            {
                isNonInventory = value;
                FirePropertyChanged("IsNonInventory");
            }
        }

        public int IsSerialNoProduct
        {
            get
            {
                return isSerialNoProduct;
            }
            set
            {
                isSerialNoProduct = value;
                FirePropertyChanged("IsSerialNoProduct");
            }
        }
        public string ErrorLabel
        {
            get
            {
                return errorLabel;
            }
            set
            {
                errorLabel = value;
                FirePropertyChanged("ErrorLabel");
            }
        }
        public string ToolTip
        {
            get
            {
                return toolTip;
            }
            set
            {
                toolTip = value;
                FirePropertyChanged("ToolTip");
            }
        }
        #endregion Public Member

        #region Property Changed Event Implementation
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        /// <summary>
        /// Does nothing when there is no subscriber or the name is null or empty, so the null
        /// replacements below also run only when something is listening. Handlers are called before
        /// any replacement and can observe the null value. The replacement goes back through the
        /// setter, which raises a second event for the same name with the new object. That nested
        /// call stops because the value is no longer null.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    if (propertyName == "BaseUnit")
                    {
                        if (BaseUnit == null)
                        {
                            BaseUnit = new CommonMstData();
                        }
                    }

                    if (propertyName == "Group")
                    {
                        if (Group == null)
                        {
                            Group = new MstType();
                        }
                    }
                    // Example: assigning an object whose Id is 2 raises SerialNoType, then sets
                    // IsSerialNoProduct to 2, which raises IsSerialNoProduct. Assigning null first
                    // swaps in an empty object. Its nested call copies that object's Id, and this
                    // outer call then copies the same Id again.
                    if (propertyName == "SerialNoType")
                    {
                        if (SerialNoType == null)
                        {
                            SerialNoType = new MstTypeAccountsData();
                        }
                        IsSerialNoProduct = SerialNoType.Id;
                    }
                    
                }
            }
        }

        #region Data Validation for UI

        /// <summary>
        /// Checks the value passed in. Null or empty sets ErrorLabel to "*" and ToolTip to the
        /// message. Anything else, including whitespace, clears both to empty. Example: Product =
        /// "" gives ErrorLabel "*", while Product = " " gives ErrorLabel "".
        /// </summary>
        private void IsValid(string fieldname)
        {
            
            if (string.IsNullOrEmpty(fieldname))
            {
                ErrorLabel = "*";
                ToolTip = "Product Should not be Empty";
            }
            else
            {
                ErrorLabel = "";
                ToolTip = "";
            }
        } 

        #endregion Data Validation for UI
    }
}
