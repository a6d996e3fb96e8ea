/*
 * Holds one vehicle record for data binding. It keeps a master id, lookup references for type,
 * customer, manufacturer, model and colour, registration and engine details, insurance and nominee
 * fields, and display text for an error label and a tooltip. Every settable property raises
 * PropertyChanged with its own name on each assignment, even when the value is unchanged, through
 * FirePropertyChanged. Because the event starts with an empty handler, the null check there passes
 * even with no subscriber. That method therefore always raises the event, and it puts a new empty
 * CommonMstData back when one of the five lookups is set to null. DateOfRegistrationAsyyyyMMdd
 * builds a text form of the registration date on each read.
 */
using System;
using System.ComponentModel;


namespace PrivoLia
{
    /// <summary>
    /// This class defines the Schema for VehicleData Entity
    /// </summary>
    public class VehicleData : INotifyPropertyChanged
{
    #region Private Variable Declarations
   
    private long mstId = 0;
    /// <summary>
    /// Lookup fields start as new empty CommonMstData objects, so reading through them on a fresh
    /// record does not hit null.
    /// </summary>
    private CommonMstData vehicleType = new CommonMstData();    
    private string engNo  = string.Empty;
    private string chassisNo = string.Empty;
    private CommonMstData customer = new CommonMstData();    
    private CommonMstData manufacturer = new CommonMstData();    
    private CommonMstData model = new CommonMstData();   
    /// <summary>
    /// Both dates default to the local clock time at construction, time of day included, so an
    /// unfilled record shows its creation moment rather than an empty date.
    /// </summary>
    private DateTime dateOfRegistration = DateTime.Now;    
    private CommonMstData color = new CommonMstData();    
    private string subName = string.Empty;   
    /// <summary>
    /// Year, capacity, fuel and similar details are kept as strings, so no numeric range is
    /// enforced and an empty string is the unset value.
    /// </summary>
    private string yearOfManufacture = string.Empty;    
    private string locationOfRTA = string.Empty;    
    private string vehicleKey  = string.Empty;    
    private string hypothecation = string.Empty;    
    private string cubicCapacity = string.Empty;    
    private string fuelUsed = string.Empty;    
    private string imagePath = string.Empty;    
    private string masterName = string.Empty;    
    private string errorLabel = string.Empty;    
    private string toolTip = string.Empty;    
    private DateTime insuranceDueDate = DateTime.Now;    
    private string insuranceType = string.Empty;    
    private string insuranceCompany = string.Empty;    
    private string insurancePolicyNo = string.Empty;    
    /// <summary>
    /// Money fields are decimal and start at 0; nomineeAge is an int starting at 0 with no range
    /// check in its setter.
    /// </summary>
    private decimal insurancePremium = 0;    
    private decimal insuranceValue = 0;    
    private string insuranceInfo1 = string.Empty;    
    private string insuranceInfo2 = string.Empty;    
    private string nomineeName = string.Empty;    
    private string nomineeRelation  = string.Empty;    
    private int nomineeAge  = 0;

    private DataConnHelper dch;

    
    #endregion

    #region Constructor
    public VehicleData()
    {
        dch = new DataConnHelper();
    }

    #endregion

    #region Public Properties   
    public string NomineeName
    {
        get { return nomineeName; }
        set
        {
            nomineeName = value;
            FirePropertyChanged("NomineeName");
        }
    }
    public int NomineeAge
    {
        get { return nomineeAge; }
        set
        {
            nomineeAge = value;
            FirePropertyChanged("NomineeAge");
        }
    }
    public string NomineeRelation
    {
        get { return nomineeRelation; }
        set
        {
            nomineeRelation = value;
            FirePropertyChanged("NomineeRelation");
        }
    }
    public string InsuranceInfo1
    {
        get { return insuranceInfo1; }
        set
        {
            insuranceInfo1 = value;
            FirePropertyChanged("InsuranceInfo1");
        }
    }
    public string InsuranceInfo2
    {
        get { return insuranceInfo2; }
        set
        {
            insuranceInfo2 = value;
            FirePropertyChanged("InsuranceInfo2");
        }
    }
    public decimal InsuranceValue
    {
        get { return insuranceValue; }
        set
        {
            insuranceValue = value;
            FirePropertyChanged("InsuranceValue");
        }
    }
    public decimal InsurancePremium
    {
        get { return insurancePremium; }
        set
        {
            insurancePremium = value;
            FirePropertyChanged("InsurancePremium");
        }
    }
    public string InsurancePolicyNo
    {
        get { return insurancePolicyNo; }
        set
        {
            insurancePolicyNo = value;
            FirePropertyChanged("InsurancePolicyNo");
        }
    }
    public string InsuranceCompany
    {
        get { return insuranceCompany; }
        set
        {
            insuranceCompany = value;
            FirePropertyChanged("InsuranceCompany");
        }
    }
    public string InsuranceType
    {
        get { return insuranceType; }
        set
        {
            insuranceType = value;
            FirePropertyChanged("InsuranceType");
        }
    }
    public DateTime InsuranceDueDate
    {
        get { return insuranceDueDate; }
        set
        {
            insuranceDueDate = value;
            FirePropertyChanged("InsuranceDueDate");
        }
    }
    public string ErrorLabel
    {
        get { return errorLabel; }
        set
        {
            errorLabel = value;
            FirePropertyChanged("ErrorLabel");
        }
    }
    public string ToolTip
    {
        get { return toolTip; }
        set
        {
            toolTip = value;
            FirePropertyChanged("ToolTip");
        }
    }
    public string MasterName
    {
        get { return masterName; }
        set
        {
            masterName = value;
            FirePropertyChanged("MasterName");
        }
    }

    public string ImagePath
    {
        get { return imagePath; }
        set
        {
            imagePath = value;
            FirePropertyChanged("ImagePath");
        }
    }

    public CommonMstData Color
    {
        get { return color; }
        set
        {
            color = value;
            FirePropertyChanged("Color");           
        }
    }

    public string FuelUsed
    {
        get { return fuelUsed; }
        set
        {
            fuelUsed = value;
            FirePropertyChanged("FuelUsed");
        }
    }

    public string CubicCapacity
    {
        get { return cubicCapacity; }
        set
        {
            cubicCapacity = value;
            FirePropertyChanged("CubicCapacity");
        }
    }

    public string Hypothecation
    {
        get { return hypothecation; }
        set
        {
            hypothecation = value;
            FirePropertyChanged("Hypothecation");
        }
    }

    public string VehicleKey
    {
        get { return vehicleKey; }
        set
        {
            vehicleKey = value;
            FirePropertyChanged("VehicleKey");
        }
    }

    public string LocationOfRTA
    {
        get { return locationOfRTA; }
        set
        {
            locationOfRTA = value;
            FirePropertyChanged("LocationOfRTA");
        }
    }

    public string YearOfManufacture
    {
        get { return yearOfManufacture; }
        set
        {
            yearOfManufacture = value;
            FirePropertyChanged("YearOfManufacture");
        }
    }

    public string SubName
    {
        get { return subName; }
        set
        {
            subName = value;
            FirePropertyChanged("SubName");
        }
    }

    public DateTime DateOfRegistration
    {
        get { return dateOfRegistration; }
        set
        {
            dateOfRegistration = value;
            FirePropertyChanged("DateOfRegistration");
        }
    }
    /// <summary>
    /// Read-only text of the registration date: a four-digit year, then two-digit month and day,
    /// joined by hyphens, built from the current value on each read using the current culture's
    /// calendar. Setting DateOfRegistration raises only "DateOfRegistration", so a view bound to
    /// this name is not told to refresh.
    /// </summary>
    public string DateOfRegistrationAsyyyyMMdd
    {
        get
        {
            return dateOfRegistration.ToString("yyyy-MM-dd");
        }
        
    }

    public long MstId
    {
        get { return mstId; }
        set
        {
            mstId = value;
            FirePropertyChanged("MstId");
        }
    }

    public string EngNo
    {
        get { return engNo; }
        set
        {
            engNo = value;
            FirePropertyChanged("EngNo");
        }
    }

    public string ChassisNo
    {
        get { return chassisNo; }
        set
        {
            chassisNo = value;
            FirePropertyChanged("ChassisNo");
        }
    }

    public CommonMstData VehicleType
    {
        get { return vehicleType; }
        set 
        {
            vehicleType = value;
            FirePropertyChanged("VehicleType");
        }
    }


    public CommonMstData Customer
    {
        get { return customer; }
        set
        {
            customer = value;
            FirePropertyChanged("Customer");
        }
    }

    public CommonMstData Manufacturer
    {
        get { return manufacturer; }
        set
        {
            manufacturer = value;
            FirePropertyChanged("Manufacturer");
        }
    }

    public CommonMstData Model
    {
        get { return model; }
        set 
        {
            model = value;
            FirePropertyChanged("Model");
        }
    }

    

    #endregion
   
    #region INotifyPropertyChanged Members
    /// <summary>
    /// Raises the event first, then repairs null lookups. Example: setting Customer = null raises
    /// "Customer" while the value is null, then assigns a new CommonMstData through the setter,
    /// which raises "Customer" again. On that pass the value is no longer null, so it stops after
    /// two events. The same holds for VehicleType, Manufacturer and Model.
    /// </summary>
    private void FirePropertyChanged(string propertyName)
    {
        if (PropertyChanged != null)
        {
            if (!string.IsNullOrEmpty(propertyName))
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                //Fire Property Chnaged for Nested Properties also. This is required to Update Nested Properties in UI.
                if (propertyName == "VehicleType")
                {
                    if (VehicleType == null)
                        VehicleType = new CommonMstData();
                }

                else if (propertyName == "Customer")
                {
                    if (Customer == null)
                        Customer = new CommonMstData();
                }
                
                else if (propertyName == "Manufacturer")
                {
                    if (Manufacturer == null)
                        Manufacturer = new CommonMstData();
                }

                else if (propertyName == "Model")
                {
                    if (Model == null)
                        Model = new CommonMstData();
                }

                else if (propertyName == "Color")
                {
                    // Color is repaired by writing the field directly instead of the property, so
                    // listeners see only the event reporting null; the getter returns the new
                    // empty object afterwards without a second event.
                    if (color == null)
                        color = new CommonMstData();
                } 
            }
        }
    }

    /// <summary>
    /// Starting the event with an empty anonymous handler keeps its invocation list non-empty,
    /// since outside code cannot remove that handler, so FirePropertyChanged always runs its body.
    /// </summary>
    public event PropertyChangedEventHandler PropertyChanged = new PropertyChangedEventHandler(delegate { });
    #endregion
}
}
