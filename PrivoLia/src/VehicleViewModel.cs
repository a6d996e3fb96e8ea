/*
 * Holds the editing state for one vehicle master record and turns it into XML for saving, either
 * one record at a time or as a bulk import. The constructor seeds the shared VehicleMstData with
 * one blank master, vehicle and CRM row and loads lookup lists through ListHelper. For a single
 * record, the Edit...ToControls methods copy loaded data into the current VehicleData and CRMData,
 * and the ...AddtoList methods copy it back out as new row objects. ClearingValues resets the
 * record, and PrepareVehicleMstDataXElement nests master, CRM, vehicle and optional photo elements
 * into one Mst tree. For import, GetImportingVehiclesData gathers the three grid sources into one
 * ImportVehicles tree, linking rows by master name, while customer elements are built by separate
 * calls.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using System.Collections.Generic;
using System.Xml.Linq;
using System;
using System.Linq;

namespace PrivoLia
{
    /// <summary>
    /// Every member works on _vehicleMstData: the single-record builders read its BaseData,
    /// VehicleData and CRMData, the import builders walk its three row sources, and lh supplies
    /// lookups and the shared MstData element format.
    /// </summary>
    public class VehicleViewModel
    {
        /// <summary>
        /// The one model every method reads and writes; the three fields below hold the blank first
        /// row added to each of its sources.
        /// </summary>
        public VehicleMstData _vehicleMstData;
        /// <summary>
        /// Blank first row of VehicleMstDataSource, added by the constructor so the master grid
        /// opens with one editable row.
        /// </summary>
        public VehicleMstData _vehicleRowMstData;
        /// <summary>
        /// Blank first row of VehicleDataSource, added by the constructor.
        /// </summary>
        public VehicleData _vehicleRowData;
        /// <summary>
        /// Blank first row of CRMDataSource, added by the constructor.
        /// </summary>
        public CRMData _crmRowData;

        /// <summary>
        /// Starts empty; nothing in this class fills it.
        /// </summary>
        public List<MstType> GroupList;

        public List<CommonMstData> VehicleList;
        public List<CommonMstData> VehicleTypeList;
        public List<CommonMstData> ManufacturerList;
        public List<CommonMstData> ModelList;
        /// <summary>
        /// Not filled by the constructor; EditMasterVehicleInfoDataListToControls checks the
        /// looked-up customer against it, so it has to be assigned before that call.
        /// </summary>
        public List<CommonMstData> CustomerList;
        public List<CommonMstData> ColorList;

        /// <summary>
        /// Created in the constructor before any list is loaded; the list loaders, GetModelList,
        /// GetColorList and every builder that emits MstData rely on it.
        /// </summary>
        private ListHelper lh;

        public VehicleViewModel()
        {
            _vehicleMstData = new VehicleMstData();
            _vehicleRowMstData = new VehicleMstData();
            _vehicleRowData = new VehicleData();
            _crmRowData = new CRMData();
            // Each source gets one blank row up front, kept also in the _vehicleRow... and
            // _crmRowData fields, so every grid starts with a row to edit.
            _vehicleMstData.VehicleMstDataSource.Add(_vehicleRowMstData);
            _vehicleMstData.VehicleDataSource.Add(_vehicleRowData);
            _vehicleMstData.CRMDataSource.Add(_crmRowData);

            GroupList = new List<MstType>();
            lh = new ListHelper();

            // Manufacturers come from GetTop50MastersFromDataBase as Master entries, while types,
            // models and colors come from GetCommonMstDataList.
            ManufacturerList = lh.GetTop50MastersFromDataBase(MstTypeId.VehicleMaker, MasterType.Master);
            // These helpers call lh, so they have to run after it is created above.
            ModelList = GetModelList();
            ColorList = GetColorList();

            VehicleList = new List<CommonMstData>();
            VehicleTypeList = lh.GetCommonMstDataList(MstTypeId.VehicleType);
        }

        private List<CommonMstData> GetModelList()
        {
            return lh.GetCommonMstDataList(MstTypeId.VehicleModel);
        }

        private List<CommonMstData> GetColorList()
        {
            return lh.GetCommonMstDataList(MstTypeId.VehicleColor);
        }

        /// <summary>
        /// Builds the full single-record save tree: Mst, holding one MstData element from the
        /// helper, which in turn holds CRM, Vehicle and, when an image is set, Photo.
        /// </summary>
        public XElement PrepareVehicleMstDataXElement()
        {
            XElement eleMst = new XElement("Mst");

            // The helper's MstData element is the parent, so CRM, Vehicle and Photo become its
            // children rather than siblings under Mst.
            XElement eleMstData = lh.GetMasterDataXElement(_vehicleMstData.BaseData) ;
            XElement eleCRM = PrepareCRMDataXElement();
            eleMstData.Add(eleCRM);
            XElement eleVehicle = PrepareVehicleDataXElement();
            eleMstData.Add(eleVehicle);

            // Photo is appended only when an image path is set; with no path the tree has no Photo
            // element at all rather than an empty one.
            if (!string.IsNullOrEmpty(_vehicleMstData.VehicleData.ImagePath))
            {
                XElement elePhoto = PreparePhotoDataXElement();
                eleMstData.Add(elePhoto);
            }

            eleMst.Add(eleMstData);

            return eleMst;
        }

        /// <summary>
        /// Builds a flat MstData element from BaseData alone, with no CRM, vehicle or photo
        /// children. Name, Code and Description are trimmed, so each must be non-null or Trim
        /// throws NullReferenceException.
        /// </summary>
        public XElement PrepareGeneralDataXElement()
        {
            XElement eleMstData = new XElement("MstData",
                new XAttribute("MstId", _vehicleMstData.BaseData.Id),
                new XAttribute("Name", _vehicleMstData.BaseData.Name.Trim()),
                new XAttribute("TypeId", (_vehicleMstData.BaseData.TypeId)),
                new XAttribute("ParentId", _vehicleMstData.BaseData.ParentId),
                new XAttribute("Code", _vehicleMstData.BaseData.Code.Trim()),
                new XAttribute("Description", _vehicleMstData.BaseData.Description.Trim()),
                new XAttribute("Inactive", _vehicleMstData.BaseData.Inactive),                
                new XAttribute("GroupId", _vehicleMstData.BaseData.GroupId));
            
            return eleMstData;
        }

        /// <summary>
        /// MenuItemId and TransId both carry BaseData.TypeId and MstId carries BaseData.Id, tying
        /// the CRM row to the current master; the due date is written through its yyyyMMdd form.
        /// </summary>
        private XElement PrepareCRMDataXElement()
        {
            XElement eleCRM = new XElement("CRM",
                new XElement("CRMData",
                    new XAttribute("MenuItemId", _vehicleMstData.BaseData.TypeId),
                    new XAttribute("TransId", _vehicleMstData.BaseData.TypeId),
                    new XAttribute("MstId", _vehicleMstData.BaseData.Id),
                    new XAttribute("AvgConsumptionPerDay", _vehicleMstData.CRMData.AvgConsumptionPerDay),
                    new XAttribute("InsuranceDueDate", _vehicleMstData.CRMData.InsuranceDueDateAsyyyyMMdd),
                    new XAttribute("InsuranceType", _vehicleMstData.CRMData.InsuranceType),
                    new XAttribute("InsuranceCompany", _vehicleMstData.CRMData.InsuranceCompany),
                    new XAttribute("InsurancePolicyNo", _vehicleMstData.CRMData.InsurancePolicyNo),
                    new XAttribute("InsurancePremium", _vehicleMstData.CRMData.InsurancePremium),
                    new XAttribute("InsuranceValue", _vehicleMstData.CRMData.InsuranceValue),
                    new XAttribute("InsuranceInfo1", _vehicleMstData.CRMData.InsuranceInfo1),
                    new XAttribute("InsuranceInfo2", _vehicleMstData.CRMData.InsuranceInfo2),
                    new XAttribute("NomineeName", _vehicleMstData.CRMData.NomineeName),
                    new XAttribute("NomineeRelation", _vehicleMstData.CRMData.NomineeRelation),
                    new XAttribute("NomineeAge", _vehicleMstData.CRMData.NomineeAge)));
            return eleCRM;
        }

        /// <summary>
        /// Reads Id from VehicleType, Manufacturer, Model, Customer and Color, so each must be
        /// non-null. After ClearingValues only Customer and Color are, and the other three must be
        /// chosen again before this runs.
        /// </summary>
        private XElement PrepareVehicleDataXElement()
        {
            XElement eleVehicle = new XElement("Vehicle",
                new XElement("VehicleData",
                    new XAttribute("MenuItemId", _vehicleMstData.BaseData.TypeId),
                    new XAttribute("TransId", _vehicleMstData.BaseData.TypeId),
                    new XAttribute("MstId", _vehicleMstData.BaseData.Id),
                    new XAttribute("VehicleTypeId", _vehicleMstData.VehicleData.VehicleType.Id),
                    new XAttribute("EngNo", _vehicleMstData.VehicleData.EngNo),
                    new XAttribute("ChassisNo", _vehicleMstData.VehicleData.ChassisNo),
                    new XAttribute("ManufacturerId", _vehicleMstData.VehicleData.Manufacturer.Id),
                    new XAttribute("ModelId", _vehicleMstData.VehicleData.Model.Id),
                    new XAttribute("CustomerId", _vehicleMstData.VehicleData.Customer.Id),
                    new XAttribute("SubName", _vehicleMstData.VehicleData.SubName),
                    new XAttribute("ColorId", _vehicleMstData.VehicleData.Color.Id),
                    new XAttribute("YearOfManufacture", _vehicleMstData.VehicleData.YearOfManufacture),
                    new XAttribute("LocationOfRTA", _vehicleMstData.VehicleData.LocationOfRTA),
                    new XAttribute("VehicleKey", _vehicleMstData.VehicleData.VehicleKey),
                    new XAttribute("Hypothecation", _vehicleMstData.VehicleData.Hypothecation),
                    new XAttribute("CubicCapacity", _vehicleMstData.VehicleData.CubicCapacity),
                    new XAttribute("FuelUsed", _vehicleMstData.VehicleData.FuelUsed),
                    new XAttribute("DateOfRegistration", _vehicleMstData.VehicleData.DateOfRegistrationAsyyyyMMdd)));
            return eleVehicle;
        }

        /// <summary>
        /// Wraps a single PhotoData element in Photo; with an empty image path it returns a Photo
        /// element with no children.
        /// </summary>
        public XElement PreparePhotoDataXElement()
        {
            string photoPath = string.Empty;
            XElement elePhoto = new XElement("Photo");

            if (!string.IsNullOrEmpty(_vehicleMstData.VehicleData.ImagePath))
            {
                string baseDir = AppDomain.CurrentDomain.BaseDirectory;
                // Drops as many leading characters as the application base directory has, turning
                // a path under it into a relative one: base C:\App\ (7 characters) and
                // C:\App\Img\a.jpg give Img\a.jpg. A path shorter than the base directory makes
                // Remove throw ArgumentOutOfRangeException.
                photoPath = _vehicleMstData.VehicleData.ImagePath.Remove(0, baseDir.Length);
                // The Photo attribute is written empty; only the relative path is stored.
                XElement elePhotoData = new XElement("PhotoData",
                    new XAttribute("MenuItemId", _vehicleMstData.BaseData.TypeId),
                    new XAttribute("TransId", _vehicleMstData.BaseData.TypeId),
                    new XAttribute("MstId", _vehicleMstData.BaseData.Id),
                    new XAttribute("PhotoPath", photoPath),
                    new XAttribute("Photo", string.Empty));

                elePhoto.Add(elePhotoData);
            }

            return elePhoto;
        }

        /// <summary>
        /// Copies every CRM field from the given row into the current CRMData so it can be edited;
        /// MstId is not copied, so the current record keeps its own.
        /// </summary>
        public void EditMasterCRMDataListToControls(CRMData list)
        {
            _vehicleMstData.CRMData.AvgConsumptionPerDay = list.AvgConsumptionPerDay;
            _vehicleMstData.CRMData.InsuranceDueDate = list.InsuranceDueDate;
            _vehicleMstData.CRMData.InsuranceType = list.InsuranceType;
            _vehicleMstData.CRMData.InsuranceCompany = list.InsuranceCompany;
            _vehicleMstData.CRMData.InsurancePolicyNo = list.InsurancePolicyNo;
            _vehicleMstData.CRMData.InsuranceValue = list.InsuranceValue;
            _vehicleMstData.CRMData.InsurancePremium = list.InsurancePremium;
            _vehicleMstData.CRMData.InsuranceInfo1 = list.InsuranceInfo1;
            _vehicleMstData.CRMData.InsuranceInfo2 = list.InsuranceInfo2;
            _vehicleMstData.CRMData.NomineeAge = list.NomineeAge;
            _vehicleMstData.CRMData.NomineeName = list.NomineeName;
            _vehicleMstData.CRMData.NomineeRelation = list.NomineeRelation;
        }

        /// <summary>
        /// Copies the given vehicle row into the current VehicleData field by field, including
        /// ImagePath, so the photo is kept when the record is saved again.
        /// </summary>
        public void EditMasterVehicleInfoDataListToControls(VehicleData list)
        {
            _vehicleMstData.VehicleData.VehicleType = list.VehicleType;
            _vehicleMstData.VehicleData.EngNo = list.EngNo;
            _vehicleMstData.VehicleData.ChassisNo = list.ChassisNo;
            _vehicleMstData.VehicleData.Manufacturer = list.Manufacturer;
            _vehicleMstData.VehicleData.Model = list.Model;
            _vehicleMstData.VehicleData.SubName = list.SubName;
            _vehicleMstData.VehicleData.YearOfManufacture = list.YearOfManufacture;
            _vehicleMstData.VehicleData.DateOfRegistration = list.DateOfRegistration;
            _vehicleMstData.VehicleData.LocationOfRTA = list.LocationOfRTA;
            _vehicleMstData.VehicleData.Color = list.Color;
            _vehicleMstData.VehicleData.VehicleKey = list.VehicleKey;
            _vehicleMstData.VehicleData.Hypothecation = list.Hypothecation;
            _vehicleMstData.VehicleData.CubicCapacity = list.CubicCapacity;
            _vehicleMstData.VehicleData.FuelUsed = list.FuelUsed;
            _vehicleMstData.VehicleData.ImagePath = list.ImagePath;

            // Customer is not copied directly: its id is looked up in the database and the result
            // is checked against CustomerList, so list.Customer must be non-null and CustomerList
            // assigned.
            var cust = lh.GetMasterDataFromDataBaseUsingMstId(list.Customer.Id.ToString());
            _vehicleMstData.VehicleData.Customer = lh.ValidateWithGivenIdAndList(cust, CustomerList);
        }

        /// <summary>
        /// Builds a fresh CRMData from the current values, stamped with BaseData.Id. Text fields
        /// are trimmed, so none may be null; ClearingValues sets them to empty strings, which meets
        /// this.
        /// </summary>
        public CRMData MasterCRMDataAddtoList()
        {
            CRMData crm = new CRMData();
            crm.MstId = _vehicleMstData.BaseData.Id;
            crm.AvgConsumptionPerDay = _vehicleMstData.CRMData.AvgConsumptionPerDay;
            crm.InsuranceDueDate = _vehicleMstData.CRMData.InsuranceDueDate;
            crm.InsuranceType = _vehicleMstData.CRMData.InsuranceType.Trim();
            crm.InsuranceCompany = _vehicleMstData.CRMData.InsuranceCompany.Trim();
            crm.InsurancePolicyNo = _vehicleMstData.CRMData.InsurancePolicyNo.Trim();
            crm.InsurancePremium = _vehicleMstData.CRMData.InsurancePremium;
            crm.InsuranceValue = _vehicleMstData.CRMData.InsuranceValue;
            crm.InsuranceInfo1 = _vehicleMstData.CRMData.InsuranceInfo1.Trim();
            crm.InsuranceInfo2 = _vehicleMstData.CRMData.InsuranceInfo2.Trim();
            crm.NomineeAge = _vehicleMstData.CRMData.NomineeAge;
            crm.NomineeName = _vehicleMstData.CRMData.NomineeName.Trim();
            crm.NomineeRelation = _vehicleMstData.CRMData.NomineeRelation.Trim();

            return crm;
        }

        /// <summary>
        /// Builds a fresh VehicleData from the current values, stamped with BaseData.Id. Only EngNo
        /// and ChassisNo are trimmed, so those two must be non-null; other text fields pass through
        /// as entered.
        /// </summary>
        public VehicleData MasterVehicleDataAddtoList()
        {
            VehicleData vehicle = new VehicleData();
            vehicle.MstId = _vehicleMstData.BaseData.Id;

            vehicle.VehicleType = _vehicleMstData.VehicleData.VehicleType;
            vehicle.EngNo = _vehicleMstData.VehicleData.EngNo.Trim();
            vehicle.ChassisNo =_vehicleMstData.VehicleData.ChassisNo.Trim();
            vehicle.Manufacturer = _vehicleMstData.VehicleData.Manufacturer;
            vehicle.Model = _vehicleMstData.VehicleData.Model;
            vehicle.SubName = _vehicleMstData.VehicleData.SubName;
            vehicle.YearOfManufacture = _vehicleMstData.VehicleData.YearOfManufacture;
            vehicle.DateOfRegistration = _vehicleMstData.VehicleData.DateOfRegistration;
            vehicle.LocationOfRTA = _vehicleMstData.VehicleData.LocationOfRTA;
            vehicle.Color = _vehicleMstData.VehicleData.Color;
            vehicle.Customer = _vehicleMstData.VehicleData.Customer;
            vehicle.ImagePath = _vehicleMstData.VehicleData.ImagePath;
            vehicle.VehicleKey = _vehicleMstData.VehicleData.VehicleKey;
            vehicle.Hypothecation = _vehicleMstData.VehicleData.Hypothecation;
            vehicle.CubicCapacity = _vehicleMstData.VehicleData.CubicCapacity;
            vehicle.FuelUsed = _vehicleMstData.VehicleData.FuelUsed;

            return vehicle;
        }

        /// <summary>
        /// Resets the current record for a new entry. BaseData Id, TypeId and ParentId are left as
        /// they are. Dates do not go blank: the insurance due date takes the session default and
        /// the registration date the current time.
        /// </summary>
        public void ClearingValues()
        {
            _vehicleMstData.BaseData.Name = string.Empty;
            _vehicleMstData.BaseData.Code = string.Empty;
            _vehicleMstData.BaseData.Description = string.Empty;

            _vehicleMstData.CRMData.AvgConsumptionPerDay = 0;
            _vehicleMstData.CRMData.InsuranceDueDate = LoginUserSession._defaultDate;
            _vehicleMstData.CRMData.InsuranceType = string.Empty;
            _vehicleMstData.CRMData.InsuranceCompany = string.Empty;
            _vehicleMstData.CRMData.InsurancePolicyNo = string.Empty;
            _vehicleMstData.CRMData.InsuranceValue = 0.0M;
            _vehicleMstData.CRMData.InsurancePremium = 0.0M;
            _vehicleMstData.CRMData.InsuranceInfo1 = string.Empty;
            _vehicleMstData.CRMData.InsuranceInfo2 = string.Empty;
            _vehicleMstData.CRMData.NomineeName = string.Empty;
            _vehicleMstData.CRMData.NomineeRelation = string.Empty;
            _vehicleMstData.CRMData.NomineeAge = 0;

            // Type, manufacturer and model end up null, while customer and color get empty
            // CommonMstData objects that still expose an Id.
            _vehicleMstData.VehicleData.VehicleType = null;
            _vehicleMstData.VehicleData.EngNo = string.Empty;
            _vehicleMstData.VehicleData.ChassisNo = string.Empty;
            _vehicleMstData.VehicleData.Manufacturer = null;
            _vehicleMstData.VehicleData.Model = null;
            _vehicleMstData.VehicleData.Customer = null;
            _vehicleMstData.VehicleData.Customer = new CommonMstData();
            _vehicleMstData.VehicleData.Color = null;
            _vehicleMstData.VehicleData.Color = new CommonMstData();
            _vehicleMstData.VehicleData.VehicleKey = string.Empty;
            _vehicleMstData.VehicleData.YearOfManufacture = string.Empty;
            _vehicleMstData.VehicleData.SubName = string.Empty;
            _vehicleMstData.VehicleData.DateOfRegistration = DateTime.Now;
            _vehicleMstData.VehicleData.LocationOfRTA = string.Empty;
            _vehicleMstData.VehicleData.Hypothecation = string.Empty;
            _vehicleMstData.VehicleData.CubicCapacity = string.Empty;
            _vehicleMstData.VehicleData.FuelUsed = string.Empty;
            _vehicleMstData.VehicleData.ImagePath = string.Empty;
        }

        /// <summary>
        /// Bundles four sections under ImportVehicles in this order: Vehicle masters, VehicleInfo,
        /// CRMInfo and MstEdited. Customer elements are not included; they come from the two
        /// customer methods.
        /// </summary>
        public XElement GetImportingVehiclesData()
        {
            var dataXEle = new XElement("ImportVehicles");

            var mstXEle = GetMstXElement_ImportingDataGrid();
            var vhclXEle = GetVehicleInfoXElementFromVehicleInfoDataGrid();
            var crmXEle = GetCRMXElementFromCRMDataGrid();
            var mstEdXEle = EditedMasterData();

            dataXEle.Add(mstXEle, vhclXEle, crmXEle, mstEdXEle);

            return dataXEle;
        }

        /// <summary>
        /// Emits one MstData element per master grid row, in the helper's format, with the vehicle
        /// master type id.
        /// </summary>
        public XElement GetMstXElement_ImportingDataGrid()
        {
            var dataXEle = new XElement("Vehicle");
           
            var mstId = _vehicleMstData.MstId;
            foreach(var data in _vehicleMstData.VehicleMstDataSource)
            {
                var cmd = new CommonMstData();
                // Ids run up from _vehicleMstData.MstId in row order: MstId 200 with three rows
                // gives 200, 201, 202. The counter is local, so a second call hands out the same
                // ids again.
                cmd.Id = mstId++;
                cmd.Name = data.Name.Trim();
                cmd.TypeId = Convert.ToInt32(MstTypeId.VehicleMaster);
                // ParentId is read from the row's Group, which therefore has to be set on every
                // row.
                cmd.ParentId = data.Group.Id;
                cmd.Code = data.Code;
                cmd.Description = data.Description;

                var xEle = lh.GetMasterDataXElement(cmd);
                dataXEle.Add(xEle);
            }

            return dataXEle;
        }

        /// <summary>
        /// Emits one Customer element per master row, without removing repeated names, each holding
        /// the trimmed customer name and the Customer type id.
        /// </summary>
        public XElement GetExistedsCustomerXElement_ImportingDataGrid()
        {
            XElement dataXEle = new XElement("CustomerInfo");
            foreach (var data in _vehicleMstData.VehicleMstDataSource)
            {
                var eleCust = new XElement("Customer",
                              new XElement("CustomerData",
                                                new XAttribute("Name", data.Customer.Trim()),
                                                new XAttribute("TypeId", Convert.ToInt32(MstTypeId.Customer))));
                dataXEle.Add(eleCust);
            }
            return dataXEle;
        }

        /// <summary>
        /// Builds MstData entries for customers named in the master rows that are missing from the
        /// given element. A name counts as present when a direct child of dataXEle has a Name
        /// attribute equal to it after trimming; the match is case-sensitive, and children without
        /// Name are skipped.
        /// </summary>
        public XElement GetCustomerXElement_ImportingDataGrid(XElement dataXEle)
        {
            XElement dataXEles = new XElement("Mst");
            // Date and time are captured once, before the loop, so every new customer in one call
            // carries the same creation stamp.
            string createdDate = System.DateTime.Now.ToString("yyyy-MM-dd");
            string createdTime = string.Format("{0:HH:mm:ss}", DateTime.Now);
            // Like GetMstXElement_ImportingDataGrid, this counter starts again at MstId on each
            // call.
            var mstId = _vehicleMstData.MstId;
            foreach (var data in _vehicleMstData.VehicleMstDataSource)
            {
                if (dataXEle.Elements().Where(x => x.Attribute("Name") != null && x.Attribute("Name").Value.Equals(data.Customer.Trim())).Count() == 0
                    && dataXEles.Elements().Where(x => x.Attribute("Name").Value.Equals(data.Customer.Trim())).Count() == 0)
                {
                    // Ids are handed out in sequence from the view model's MstId, one per missing
                    // customer. Two rows naming the same new customer share one id and one MstData
                    // entry. For example, MstId 100 with two rows for one new name yields id 100.
                    var id = mstId++;
                    var mst = new XElement("MstData",
                    new XAttribute("MstId", id),
                    new XAttribute("Name", data.Customer.Trim()),
                    new XAttribute("TypeId", Convert.ToInt32(MstTypeId.Customer)),
                    new XAttribute("ParentId", data.CustomerGroup.Id),
                    new XAttribute("Code", string.Empty),
                    new XAttribute("Description", string.Empty),
                    new XAttribute("Inactive", 0),
                    new XAttribute("GroupId", 0),                    
                    new XAttribute("RoleId", Convert.ToInt32(MstRoleId.Distributor)),
                    new XAttribute("UserId", LoginUserSession._userId),
                    new XAttribute("CreatedDate", createdDate),
                    new XAttribute("CreatedTime", createdTime));
                    dataXEles.Add(mst);
                }    
            }
            return dataXEles;
        }

        /// <summary>
        /// Builds the VehicleInfo section in two passes: one element per vehicle grid row, then a
        /// placeholder for each master row that has no vehicle row.
        /// </summary>
        public XElement GetVehicleInfoXElementFromVehicleInfoDataGrid()
        {
            XElement dataXEle = new XElement("VehicleInfo");
            foreach (var vehicleData in _vehicleMstData.VehicleDataSource)
            {
                var custName = string.Empty;
                // Links each vehicle row to its master row by exact, untrimmed name; on several
                // matches the first one's customer is used, and with none CustomerName stays
                // empty.
                var xMst = _vehicleMstData.VehicleMstDataSource.Where(x => x.Name.Equals(vehicleData.MasterName)).ToList();
                if (xMst != null && xMst.Count > 0)
                {
                    custName = xMst[0].Customer;
                }
                // MstId is written as 0; the row is tied to its master only through MasterName and
                // CustomerName.
                var xEle = new XElement("Vehicle",
                            new XElement("VehicleData",
                                new XAttribute("MenuItemId", Convert.ToInt32(MstTypeId.VehicleMaster)),
                                new XAttribute("TransId", Convert.ToInt32(MstTypeId.VehicleMaster)),
                                new XAttribute("MstId", 0),
                                new XAttribute("VehicleTypeId", vehicleData.VehicleType.Id),
                                new XAttribute("EngNo", vehicleData.EngNo),
                                new XAttribute("ChassisNo", vehicleData.ChassisNo),
                                new XAttribute("ManufacturerId", vehicleData.Manufacturer.Id),
                                new XAttribute("ModelId", vehicleData.Model.Id),
                                new XAttribute("CustomerId", vehicleData.Customer.Id),
                                new XAttribute("SubName", vehicleData.SubName),
                                new XAttribute("ColorId", vehicleData.Color.Id),
                                new XAttribute("YearOfManufacture", vehicleData.YearOfManufacture),
                                new XAttribute("LocationOfRTA", vehicleData.LocationOfRTA),
                                new XAttribute("VehicleKey", vehicleData.VehicleKey),
                                new XAttribute("Hypothecation", vehicleData.Hypothecation),
                                new XAttribute("CubicCapacity", vehicleData.CubicCapacity),
                                new XAttribute("FuelUsed", vehicleData.FuelUsed),
                                new XAttribute("DateOfRegistration", vehicleData.DateOfRegistrationAsyyyyMMdd),
                                 new XAttribute("MasterName", vehicleData.MasterName),
                                 new XAttribute("CustomerName", custName)));
                dataXEle.Add(xEle);
            }

            // Every master row that no vehicle row names gets a placeholder with zero ids and
            // empty text, so each master appears in VehicleInfo at least once. Example: masters A
            // and B with vehicle rows only for A add one placeholder, for B.
            foreach (var vehicleData in _vehicleMstData.VehicleMstDataSource)
            {
                var vehList = _vehicleMstData.VehicleDataSource.Where(x => x.MasterName.Equals(vehicleData.Name)).ToList();
                if(vehList != null && vehList.Count == 0)
                {
                    // DateOfRegistration here is a DateTime value, which XAttribute writes in XML
                    // date-time form, unlike the yyyyMMdd text written for real rows.
                    var xEle = new XElement("Vehicle",
                           new XElement("VehicleData",
                               new XAttribute("MenuItemId", Convert.ToInt32(MstTypeId.VehicleMaster)),
                               new XAttribute("TransId", Convert.ToInt32(MstTypeId.VehicleMaster)),
                               new XAttribute("MstId", 0),
                               new XAttribute("VehicleTypeId", 0),
                               new XAttribute("EngNo", string.Empty),
                               new XAttribute("ChassisNo", string.Empty),
                               new XAttribute("ManufacturerId", 0),
                               new XAttribute("ModelId", 0),
                               new XAttribute("CustomerId", 0),
                               new XAttribute("SubName", string.Empty),
                               new XAttribute("ColorId", 0),
                               new XAttribute("YearOfManufacture", string.Empty),
                               new XAttribute("LocationOfRTA", string.Empty),
                               new XAttribute("VehicleKey", string.Empty),
                               new XAttribute("Hypothecation", string.Empty),
                               new XAttribute("CubicCapacity", string.Empty),
                               new XAttribute("FuelUsed", 0),
                               new XAttribute("DateOfRegistration", DateTime.Now),
                                new XAttribute("MasterName", vehicleData.Name),
                                new XAttribute("CustomerName", vehicleData.Customer)));
                    dataXEle.Add(xEle);
                }
            }
            return dataXEle;
        }

        /// <summary>
        /// One CRM element per CRM row, with MstId 0 and MasterName linking it to its master;
        /// unlike the vehicle section, masters without a CRM row get no placeholder.
        /// </summary>
        public XElement GetCRMXElementFromCRMDataGrid()
        {
            XElement dataXEle = new XElement("CRMInfo");
            foreach (var data in _vehicleMstData.CRMDataSource)
            {
                var xEle = new XElement("CRM",
                                new XElement("CRMData",
                                    new XAttribute("MenuItemId", Convert.ToInt32(MstTypeId.VehicleMaster)),
                                    new XAttribute("TransId", Convert.ToInt32(MstTypeId.VehicleMaster)),
                                    new XAttribute("MstId", 0),
                                    new XAttribute("AvgConsumptionPerDay", data.AvgConsumptionPerDay),
                                    new XAttribute("InsuranceDueDate", data.InsuranceDueDateAsyyyyMMdd),
                                    new XAttribute("InsuranceType", data.InsuranceType),
                                    new XAttribute("InsuranceCompany", data.InsuranceCompany),
                                    new XAttribute("InsurancePolicyNo", data.InsurancePolicyNo),
                                    new XAttribute("InsurancePremium", data.InsurancePremium),
                                    new XAttribute("InsuranceValue", data.InsuranceValue),
                                    new XAttribute("InsuranceInfo1", data.InsuranceInfo1),
                                    new XAttribute("InsuranceInfo2", data.InsuranceInfo2),
                                    new XAttribute("NomineeName", data.NomineeName),
                                    new XAttribute("NomineeRelation", data.NomineeRelation),
                                    new XAttribute("NomineeAge", data.NomineeAge),
                                    new XAttribute("MasterName", data.MasterName)));
                dataXEle.Add(xEle);
            }           
            return dataXEle;
        }

        /// <summary>
        /// Lists master names that vehicle or CRM rows use but that the master grid does not
        /// contain, one MstEditedData element each.
        /// </summary>
        public XElement EditedMasterData()
        {
            XElement dataXEle = new XElement("MstEdited", new XAttribute("TypeId", Convert.ToInt32(MstTypeId.VehicleMaster)));
            // If anything inside throws, the exception is discarded and MstEdited is returned with
            // the children added so far.
            try
            {
                // In each source, names are trimmed, repeats dropped and blanks removed before
                // comparison.
                var mstNames = _vehicleMstData.VehicleMstDataSource.Select(x => x.Name.Trim()).Distinct().Where(x => !string.IsNullOrEmpty(x)).ToList();
                var vhclNames = _vehicleMstData.VehicleDataSource.Select(x => x.MasterName.Trim()).Distinct().Where(x => !string.IsNullOrEmpty(x)).ToList();
                var crmNames = _vehicleMstData.CRMDataSource.Select(x => x.MasterName.Trim()).Distinct().Where(x => !string.IsNullOrEmpty(x)).ToList();

                var allNames = new List<string>();
                allNames.AddRange(vhclNames);
                allNames.AddRange(crmNames);

                var itemMstNames = new List<string>();
                itemMstNames = allNames.Select(x => x).Distinct().ToList();
                // Keeps names used by vehicle or CRM rows that match no master name. Example:
                // masters {A}, vehicle rows {A, B}, CRM rows {B, C} give B and C.
                var existMstNames = itemMstNames.Except(mstNames).ToList();

                foreach (var data in existMstNames)
                {
                    var xEle = new XElement("MstEditedData", 
                        new XAttribute("VehicleName", data));
                    dataXEle.Add(xEle);
                }
               
            }
            catch
            {
            }
            
            return dataXEle;
        }

    }
}
