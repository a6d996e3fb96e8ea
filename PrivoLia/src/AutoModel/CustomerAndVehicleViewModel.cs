/*
 * Turns a customer record, a vehicle record, or both into XElement trees built from one of two
 * in-memory holders: `data` for the methods without a suffix, and the flat `ccData` for the
 * `ForCC` methods. Each public entry method creates a root "Mst" element and gets each master's
 * parent element from `ListHelper.GetMasterDataXElement`. It then appends child sections from the
 * private helpers, each of which wraps a single attribute-only data element in a named container.
 * The combined methods copy the customer's base Id into the vehicle's customer reference before
 * building the vehicle section, because that section reads the reference. The lookup lists are
 * only created here, empty.
 */
using TalleTor.Constants;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace PrivoLia.AutoModel
{
    /// <summary>
    /// Holds the form state for a customer and its vehicle and serialises it into nested XML.
    /// </summary>
    public class CustomerAndVehicleViewModel
    {
        /// <summary>
        /// Source for the methods without a suffix; they read its `_partyMstData` for the customer
        /// and its `_vehicleMstData` for the vehicle.
        /// </summary>
        public CustomerAndVehicleData data;

        /// <summary>
        /// Source for the `ForCC` methods. Its `BaseData` feeds the vehicle sections and its
        /// `CustomerBaseData` feeds the customer sections.
        /// </summary>
        public VehicleCustomerCreationData ccData;

        /// <summary>
        /// This and the next two lists start empty; no code in this class fills or reads them.
        /// </summary>
        public List<MstType> VehicleGroupList;
        public List<MstType> CustomerGroupList;
        public List<CommonMstData> ExistingCustomerList;

        /// <summary>
        /// Also created empty and left untouched by this class.
        /// </summary>
        public List<CommonMstData> ManufacturerList;
        public List<CommonMstData> VehicleModelList;
        public List<CommonMstData> VehicleTypesList;
        public List<CommonMstData> ColorList;

        /// <summary>
        /// Used only to build the parent master element that each public builder appends its
        /// sections to.
        /// </summary>
        ListHelper lh;

        /// <summary>
        /// After construction every field is non-null, and every list is empty.
        /// </summary>
        public CustomerAndVehicleViewModel()
        {
            lh = new ListHelper();

            data = new CustomerAndVehicleData();

            ccData = new VehicleCustomerCreationData();

            VehicleGroupList = new List<MstType>();
            CustomerGroupList = new List<MstType>();
            ExistingCustomerList = new List<CommonMstData>();

            VehicleModelList = new List<CommonMstData>();
            ManufacturerList = new List<CommonMstData>();
            VehicleTypesList = new List<CommonMstData>();
            ColorList = new List<CommonMstData>();
        }

        /// <summary>
        /// Produces Mst &gt; CustomerMstData (Address, RegistrationInfo when GST is set,
        /// DeliveryAddress) followed by VehicleMstData (Vehicle, CRM). Every string field that is
        /// trimmed must be non-null, or `Trim` throws a NullReferenceException.
        /// </summary>
        public XElement PrepareVehicleAndCustomerMstDataXElement()
        {
            XElement xMst = new XElement("Mst");

            XElement xCustomerMst = lh.GetMasterDataXElement(data._partyMstData.BaseData, "CustomerMstData");

            XElement xAddressData = PrepareAddressDataXElement();
            xCustomerMst.Add(xAddressData);

            // `IsNullOrEmpty` skips only null or "" GST values. A GST of "  " still adds the
            // section, and the trimmed attribute is then empty.
            if(!string.IsNullOrEmpty(data._partyMstData.RegistrationInfoData.GST))
            {
                XElement xRegistrationInfoData = PrepareRegistrationInfoDataXElement();
                xCustomerMst.Add(xRegistrationInfoData);
            }
            

            // The delivery address section is always appended, even when all of its fields are
            // empty strings.
            XElement xDeliveryAddressData = PrepareDeliveryAddressDataXElement();
            xCustomerMst.Add(xDeliveryAddressData);

            xMst.Add(xCustomerMst);

            XElement xVehicleMst = new XElement("Mst");

            XElement xVehicleMstData = lh.GetMasterDataXElement(data._vehicleMstData.BaseData, "VehicleMstData");

            // Must come before `PrepareVehicleDataXElement`, which reads `Customer.Id` into the
            // CustomerId attribute. For example, a customer base Id of 57 yields CustomerId="57".
            // The assignment also changes `data` itself, so the copied Id stays after this call
            // returns.
            data._vehicleMstData.VehicleData.Customer.Id = data._partyMstData.BaseData.Id;
            XElement xVehicleData = PrepareVehicleDataXElement();
            xVehicleMstData.Add(xVehicleData);

            XElement xCRMData = PrepareCRMDataXElement();
            xVehicleMstData.Add(xCRMData);

            xMst.Add(xVehicleMstData);

            return xMst;
        }

        /// <summary>
        /// Builds the vehicle section only. It does not touch `Customer.Id`, so CustomerId is
        /// whatever `VehicleData.Customer.Id` already holds.
        /// </summary>
        public XElement PrepareVehicleMstDataXElement()
        {
            XElement xMst = new XElement("Mst");

            XElement xVehicleMstData = lh.GetMasterDataXElement(data._vehicleMstData.BaseData, "VehicleMstData");

            XElement xVehicleData = PrepareVehicleDataXElement();
            xVehicleMstData.Add(xVehicleData);

            XElement xCRMData = PrepareCRMDataXElement();
            xVehicleMstData.Add(xCRMData);

            xMst.Add(xVehicleMstData);

            return xMst;
        }

        /// <summary>
        /// MenuItemId and TransId both take the party's `TypeId`, and MstId takes its `Id`. PIN is
        /// fixed at 0. ResidenceNo, ContactPerson, Address3, State and Country are written as empty
        /// strings, whatever the address data holds.
        /// </summary>
        XElement PrepareAddressDataXElement()
        {
            XElement xAddress = new XElement("Address",
                    new XElement("AddressData",
                        new XAttribute("MenuItemId", data._partyMstData.BaseData.TypeId),
                        new XAttribute("TransId", data._partyMstData.BaseData.TypeId),
                        new XAttribute("MstId", data._partyMstData.BaseData.Id),
                        new XAttribute("Address1", data._partyMstData.AddressData.Address1.Trim()),
                        new XAttribute("Address2", data._partyMstData.AddressData.Address2.Trim()),
                        new XAttribute("City", data._partyMstData.AddressData.City.Trim()),
                        new XAttribute("PIN", 0),
                        new XAttribute("MobileNo", data._partyMstData.AddressData.MobileNo.Trim()),
                        new XAttribute("AltMobileNo", data._partyMstData.AddressData.MobileNo.Trim()),
                        new XAttribute("OfficeNo", data._partyMstData.AddressData.OfficeNo.Trim()),
                        new XAttribute("ResidenceNo", ""),
                        new XAttribute("ContactPerson", ""),
                        new XAttribute("Email", data._partyMstData.AddressData.Email.Trim()),
                        new XAttribute("AltEmail", data._partyMstData.AddressData.Email.Trim()),
                        new XAttribute("Address3", ""),
                        new XAttribute("State", ""),
                        new XAttribute("Country", "")
                        )
                    );

            return xAddress;
        }

        /// <summary>
        /// Only GST carries a value; the other identifiers are empty and the flags are 0. The
        /// method is public, so a direct caller must make sure GST is non-null, because `Trim` is
        /// called on it.
        /// </summary>
        public XElement PrepareRegistrationInfoDataXElement()
        {
            XElement xRegistrationInfo = new XElement("RegistrationInfo",
                    new XElement("RegistrationInfoData",
                        new XAttribute("MenuItemId", data._partyMstData.BaseData.TypeId),
                        new XAttribute("TransId", data._partyMstData.BaseData.TypeId),
                        new XAttribute("MstId", data._partyMstData.BaseData.Id),
                        new XAttribute("PAN", string.Empty),
                        new XAttribute("TIN", string.Empty),
                        new XAttribute("GST", data._partyMstData.RegistrationInfoData.GST.Trim()),
                        new XAttribute("CST", string.Empty),
                        new XAttribute("LicenceNo", string.Empty),
                        new XAttribute("CENo", string.Empty),
                        new XAttribute("CEDivision", string.Empty),
                        new XAttribute("Aadhaar", string.Empty),
                        new XAttribute("DisableTCS", 0),
                        new XAttribute("GSTRegTypeId", 0),
                        new XAttribute("GSTValid", 0)
                        )
                    );

            return xRegistrationInfo;
        }

        /// <summary>
        /// Unlike the Address section, every attribute here comes from `DeliveryAddressData`,
        /// including PIN as a trimmed string. Every one of those fields must be non-null.
        /// </summary>
        public XElement PrepareDeliveryAddressDataXElement()
        {
            XElement xAddress = new XElement("DeliveryAddress",
                    new XElement("DeliveryAddressData",
                        new XAttribute("MenuItemId", data._partyMstData.BaseData.TypeId),
                        new XAttribute("TransId", data._partyMstData.BaseData.TypeId),
                        new XAttribute("MstId", data._partyMstData.BaseData.Id),
                        new XAttribute("Address1", data._partyMstData.DeliveryAddressData.Address1.Trim()),
                        new XAttribute("Address2", data._partyMstData.DeliveryAddressData.Address2.Trim()),
                        new XAttribute("Address3", data._partyMstData.DeliveryAddressData.Address3.Trim()),
                        new XAttribute("City", data._partyMstData.DeliveryAddressData.City.Trim()),
                        new XAttribute("State", data._partyMstData.DeliveryAddressData.State.Trim()),
                        new XAttribute("Country", data._partyMstData.DeliveryAddressData.Country.Trim()),
                        new XAttribute("PIN", data._partyMstData.DeliveryAddressData.PIN.Trim()),
                        new XAttribute("MobileNo", data._partyMstData.DeliveryAddressData.MobileNo.Trim()),
                        new XAttribute("AltMobileNo", data._partyMstData.DeliveryAddressData.AltMobileNo.Trim()),
                        new XAttribute("OfficeNo", data._partyMstData.DeliveryAddressData.OfficeNo.Trim()),
                        new XAttribute("ResidenceNo", data._partyMstData.DeliveryAddressData.ResidenceNo.Trim()),
                        new XAttribute("ContactPerson", data._partyMstData.DeliveryAddressData.ContactPerson.Trim()),
                        new XAttribute("Email", data._partyMstData.DeliveryAddressData.Email.Trim()),
                        new XAttribute("AltEmail", data._partyMstData.DeliveryAddressData.AltEmail.Trim())
                        )
                    );

            return xAddress;
        }

        /// <summary>
        /// Values pass through untrimmed. `XAttribute` throws ArgumentNullException for a null
        /// value, so a null string in `CRMData` stops the whole build. The due date is written
        /// through its `yyyyMMdd` accessor, not from a DateTime.
        /// </summary>
        XElement PrepareCRMDataXElement()
        {
            XElement xCRM = new XElement("CRM",
                    new XElement("CRMData",
                        new XAttribute("MenuItemId", data._vehicleMstData.BaseData.TypeId),
                        new XAttribute("TransId", data._vehicleMstData.BaseData.TypeId),
                        new XAttribute("MstId", data._vehicleMstData.BaseData.Id),
                        new XAttribute("AvgConsumptionPerDay", data._vehicleMstData.CRMData.AvgConsumptionPerDay),
                        new XAttribute("InsuranceDueDate", data._vehicleMstData.CRMData.InsuranceDueDateAsyyyyMMdd),
                        new XAttribute("InsuranceType", data._vehicleMstData.CRMData.InsuranceType),
                        new XAttribute("InsuranceCompany", data._vehicleMstData.CRMData.InsuranceCompany),
                        new XAttribute("InsurancePolicyNo", data._vehicleMstData.CRMData.InsurancePolicyNo),
                        new XAttribute("InsurancePremium", data._vehicleMstData.CRMData.InsurancePremium),
                        new XAttribute("InsuranceValue", data._vehicleMstData.CRMData.InsuranceValue),
                        new XAttribute("InsuranceInfo1", data._vehicleMstData.CRMData.InsuranceInfo1),
                        new XAttribute("InsuranceInfo2", data._vehicleMstData.CRMData.InsuranceInfo2),
                        new XAttribute("NomineeName", data._vehicleMstData.CRMData.NomineeName),
                        new XAttribute("NomineeRelation", data._vehicleMstData.CRMData.NomineeRelation),
                        new XAttribute("NomineeAge", data._vehicleMstData.CRMData.NomineeAge)
                        )
                    );

            return xCRM;
        }

        /// <summary>
        /// Takes only the type, engine, chassis, manufacturer, model, customer and key values from
        /// `VehicleData`. The other attributes are written as empty strings, or 0m for
        /// UnladenWeight. `VehicleType`, `Manufacturer`, `Model` and `Customer` must be non-null,
        /// since their `Id` is read.
        /// </summary>
        XElement PrepareVehicleDataXElement()
        {
            XElement xVehicle = new XElement("Vehicle",
                    new XElement("VehicleData",
                        new XAttribute("MenuItemId", data._vehicleMstData.BaseData.TypeId),
                        new XAttribute("TransId", data._vehicleMstData.BaseData.TypeId),
                        new XAttribute("MstId", data._vehicleMstData.BaseData.Id),
                        new XAttribute("VehicleTypeId", data._vehicleMstData.VehicleData.VehicleType.Id),
                        new XAttribute("EngNo", data._vehicleMstData.VehicleData.EngNo),
                        new XAttribute("ChassisNo", data._vehicleMstData.VehicleData.ChassisNo),
                        new XAttribute("ManufacturerId", data._vehicleMstData.VehicleData.Manufacturer.Id),
                        new XAttribute("ModelId", data._vehicleMstData.VehicleData.Model.Id),
                        new XAttribute("CustomerId", data._vehicleMstData.VehicleData.Customer.Id),
                        new XAttribute("SubName", ""),
                        new XAttribute("ColorId", ""),
                        new XAttribute("YearOfManufacture", ""),
                        new XAttribute("LocationOfRTA", ""),
                        new XAttribute("VehicleKey", data._vehicleMstData.VehicleData.VehicleKey),
                        new XAttribute("Hypothecation", ""),
                        new XAttribute("CubicCapacity", ""),
                        new XAttribute("FuelUsed", ""),
                        new XAttribute("DateOfRegistration", ""),
                        new XAttribute("UnladenWeight", 0m),
                        new XAttribute("BodyType", string.Empty),
                        new XAttribute("FrontA", string.Empty),
                        new XAttribute("RearA", string.Empty),
                        new XAttribute("OtherAxle", string.Empty),
                        new XAttribute("TandemAxle", string.Empty)
                        )
                    );

            return xVehicle;
        }

        //For Vehicle Customer Creation

        XElement PrepareCRMDataXElementForCC()
        {
            // Same shape and attribute names as `PrepareCRMDataXElement`, but filled from the flat
            // `ccData` fields, with the vehicle `BaseData` for the ids.
            XElement xCRM = new XElement("CRM",
                    new XElement("CRMData",
                        new XAttribute("MenuItemId", ccData.BaseData.TypeId),
                        new XAttribute("TransId", ccData.BaseData.TypeId),
                        new XAttribute("MstId", ccData.BaseData.Id),
                        new XAttribute("AvgConsumptionPerDay", ccData.AvgConsumptionPerDay),
                        new XAttribute("InsuranceDueDate", ccData.InsuranceDueDateAsyyyyMMdd),
                        new XAttribute("InsuranceType", ccData.InsuranceType),
                        new XAttribute("InsuranceCompany", ccData.InsuranceCompany),
                        new XAttribute("InsurancePolicyNo", ccData.InsurancePolicyNo),
                        new XAttribute("InsurancePremium", ccData.InsurancePremium),
                        new XAttribute("InsuranceValue", ccData.InsuranceValue),
                        new XAttribute("InsuranceInfo1", ccData.InsuranceInfo1),
                        new XAttribute("InsuranceInfo2", ccData.InsuranceInfo2),
                        new XAttribute("NomineeName", ccData.NomineeName),
                        new XAttribute("NomineeRelation", ccData.NomineeRelation),
                        new XAttribute("NomineeAge", ccData.NomineeAge)
                        )
                    );

            return xCRM;
        }

        /// <summary>
        /// Unlike `PrepareVehicleDataXElement`, this fills SubName, ColorId, year, RTA location,
        /// hypothecation, capacity, fuel and registration date from `ccData`. It writes no
        /// UnladenWeight, BodyType or axle attributes. `Color` must be non-null along with the
        /// other referenced objects.
        /// </summary>
        XElement PrepareVehicleDataXElementForCC()
        {
            XElement xVehicle = new XElement("Vehicle",
                    new XElement("VehicleData",
                        new XAttribute("MenuItemId", ccData.BaseData.TypeId),
                        new XAttribute("TransId", ccData.BaseData.TypeId),
                        new XAttribute("MstId", ccData.BaseData.Id),
                        new XAttribute("VehicleTypeId", ccData.VehicleType.Id),
                        new XAttribute("EngNo", ccData.EngNo),
                        new XAttribute("ChassisNo", ccData.ChassisNo),
                        new XAttribute("ManufacturerId", ccData.Manufacturer.Id),
                        new XAttribute("ModelId", ccData.Model.Id),
                        new XAttribute("CustomerId", ccData.Customer.Id),
                        new XAttribute("SubName", ccData.SubName),
                        new XAttribute("ColorId", ccData.Color.Id),
                        new XAttribute("YearOfManufacture", ccData.YearOfManufacture),
                        new XAttribute("LocationOfRTA", ccData.LocationOfRTA),
                        new XAttribute("VehicleKey", ccData.VehicleKey),
                        new XAttribute("Hypothecation", ccData.Hypothecation),
                        new XAttribute("CubicCapacity", ccData.CubicCapacity),
                        new XAttribute("FuelUsed", ccData.FuelUsed),
                        new XAttribute("DateOfRegistration", ccData.DateOfRegistrationAsyyyyMMdd)
                        )
                    );

            return xVehicle;
        }

        /// <summary>
        /// Calls `GetMasterDataXElement` with no element name. It also appends CRM before Vehicle,
        /// the reverse of the order used by the other vehicle builders.
        /// </summary>
        public XElement PrepareVehicleMstDataXElementForCC()
        {
            XElement xMst = new XElement("Mst");

            XElement xVehicleMstData = lh.GetMasterDataXElement(ccData.BaseData);

            XElement xCRMData = PrepareCRMDataXElementForCC();
            xVehicleMstData.Add(xCRMData);

            XElement xVehicleData = PrepareVehicleDataXElementForCC();
            xVehicleMstData.Add(xVehicleData);

            xMst.Add(xVehicleMstData);

            return xMst;
        }

        /// <summary>
        /// Mirrors `PrepareVehicleAndCustomerMstDataXElement` for `ccData`, with customer ids from
        /// `CustomerBaseData` and vehicle ids from `BaseData`. It adds no DeliveryAddress section.
        /// </summary>
        public XElement PrepareVehicleAndCustomerMstDataXElementForNewCC()
        {
            XElement xMst = new XElement("Mst");

            XElement xCustomerMst = lh.GetMasterDataXElement(ccData.CustomerBaseData, "CustomerMstData");

            XElement xAddressData = PrepareAddressDataXElementForCC();
            xCustomerMst.Add(xAddressData);

            // Same null-or-empty test as the other path. A whitespace GST still produces the
            // section, with an empty value.
            if (!string.IsNullOrEmpty(ccData.GST))
            {
                XElement xRegistrationInfoData = PrepareRegistrationInfoDataXElementForCC();
                xCustomerMst.Add(xRegistrationInfoData);
            }

            xMst.Add(xCustomerMst);

            XElement xVehicleMst = new XElement("Mst");

            XElement xVehicleMstData = lh.GetMasterDataXElement(ccData.BaseData, "VehicleMstData");

            // Has to run before `PrepareVehicleDataXElementForCC` reads `ccData.Customer.Id`. It
            // overwrites any customer chosen earlier with the new customer's base Id.
            ccData.Customer.Id = ccData.CustomerBaseData.Id;

            XElement xVehicleData = PrepareVehicleDataXElementForCC();
            xVehicleMstData.Add(xVehicleData);

            XElement xCRMData = PrepareCRMDataXElementForCC();
            xVehicleMstData.Add(xCRMData);

            xMst.Add(xVehicleMstData);

            return xMst;
        }

        /// <summary>
        /// PhoneNo is written as OfficeNo. AltMobileNo and AltEmail are empty, and PIN is fixed at
        /// 0. Address1, Address2, City, MobileNo, PhoneNo and Email must be non-null because each
        /// is trimmed.
        /// </summary>
        XElement PrepareAddressDataXElementForCC()
        {
            XElement xAddress = new XElement("Address",
                    new XElement("AddressData",
                        new XAttribute("MenuItemId", ccData.CustomerBaseData.TypeId),
                        new XAttribute("TransId", ccData.CustomerBaseData.TypeId),
                        new XAttribute("MstId", ccData.CustomerBaseData.Id),
                        new XAttribute("Address1", ccData.Address1.Trim()),
                        new XAttribute("Address2", ccData.Address2.Trim()),
                        new XAttribute("City", ccData.City.Trim()),
                        new XAttribute("PIN", 0),
                        new XAttribute("MobileNo", ccData.MobileNo.Trim()),
                        new XAttribute("AltMobileNo", string.Empty),
                        new XAttribute("OfficeNo", ccData.PhoneNo.Trim()),
                        new XAttribute("ResidenceNo", ""),
                        new XAttribute("ContactPerson", ""),
                        new XAttribute("Email", ccData.Email.Trim()),
                        new XAttribute("AltEmail", string.Empty),
                        new XAttribute("Address3", ""),
                        new XAttribute("State", ""),
                        new XAttribute("Country", "")
                        )
                    );

            return xAddress;
        }

        /// <summary>
        /// Same attribute set as `PrepareRegistrationInfoDataXElement`, keyed to
        /// `CustomerBaseData`. GST must be non-null when this is called directly.
        /// </summary>
        public XElement PrepareRegistrationInfoDataXElementForCC()
        {
            XElement xRegistrationInfo = new XElement("RegistrationInfo",
                    new XElement("RegistrationInfoData",
                        new XAttribute("MenuItemId", ccData.CustomerBaseData.TypeId),
                        new XAttribute("TransId", ccData.CustomerBaseData.TypeId),
                        new XAttribute("MstId", ccData.CustomerBaseData.Id),
                        new XAttribute("PAN", string.Empty),
                        new XAttribute("TIN", string.Empty),
                        new XAttribute("GST", ccData.GST.Trim()),
                        new XAttribute("CST", string.Empty),
                        new XAttribute("LicenceNo", string.Empty),
                        new XAttribute("CENo", string.Empty),
                        new XAttribute("CEDivision", string.Empty),
                        new XAttribute("Aadhaar", string.Empty),
                        new XAttribute("DisableTCS", 0),
                        new XAttribute("GSTRegTypeId", 0),
                        new XAttribute("GSTValid", 0)
                        )
                    );

            return xRegistrationInfo;
        }

    }
}
