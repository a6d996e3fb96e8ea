/*
 * Keeps one vehicle master record in _vehicleMstData, along with its CRM (insurance and nominee)
 * details and its vehicle details, and turns that data into XML for saving. The constructor seeds
 * each of the three data sources with one empty row and loads lookup lists through a ListHelper.
 * For a single record, the Edit methods copy loaded details in, the AddtoList methods copy trimmed
 * details out, and the Prepare methods build a "Mst" tree. For a batch import,
 * GetImportingVehiclesData combines elements built from the three sources, customer XML is built
 * by two separate methods, and ClearingValues resets the single-record fields.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia
{
	public class VehicleCreationViewModel
	{
		/// <summary>
		/// Shared state that every method reads or writes; BaseData, CRMData and VehicleData hold
		/// the single record, and the three DataSource lists hold the import rows.
		/// </summary>
		public VehicleMstData _vehicleMstData;
		/// <summary>
		/// These three row objects are the first rows the constructor adds to the three sources, so
		/// each source starts with exactly one row.
		/// </summary>
		public VehicleMstData _vehicleRowMstData;
		public VehicleData _vehicleRowData;
		public CRMData _crmRowData;
		/// <summary>
		/// Set to an empty list by the constructor and not filled by any method in this class.
		/// </summary>
		public List<MstType> GroupList;
		public List<CommonMstData> VehicleList;
		public List<CommonMstData> VehicleTypeList;
		public List<CommonMstData> ManufacturerList;
		public List<CommonMstData> ModelList;
		/// <summary>
		/// Not assigned in this class; EditMasterVehicleInfoDataListToControls passes it to
		/// lh.ValidateWithGivenIdAndList, so it should hold the customer choices before that call.
		/// </summary>
		public List<CommonMstData> CustomerList;
		public List<CommonMstData> ColorList;

		/// <summary>
		/// Used for every database lookup and for building the generic master element.
		/// </summary>
		ListHelper lh;

		public VehicleCreationViewModel()
		{
			_vehicleMstData = new VehicleMstData();
			_vehicleRowMstData = new VehicleMstData();
			_vehicleRowData = new VehicleData();
			_crmRowData = new CRMData();
			// _vehicleMstData must exist before these adds, and the same row objects are later
			// walked by the import methods.
			_vehicleMstData.VehicleMstDataSource.Add(_vehicleRowMstData);
			_vehicleMstData.VehicleDataSource.Add(_vehicleRowData);
			_vehicleMstData.CRMDataSource.Add(_crmRowData);
			GroupList = new List<MstType>();
			lh = new ListHelper();
			// Only the manufacturer list goes through GetTop50MastersFromDataBase; the model,
			// color and vehicle type lists come from GetCommonMstDataList.
			ManufacturerList = lh.GetTop50MastersFromDataBase(MstTypeId.Manufacturer, MasterType.Master);
			ModelList = GetModelList();
			ColorList = GetColorList();
			VehicleList = new List<CommonMstData>();
			VehicleTypeList=lh.GetCommonMstDataList(MstTypeId.VehicleType);
			

		}

		List<CommonMstData> GetModelList()
		{
			
			var lstData = lh.GetCommonMstDataList(MstTypeId.VehicleModel);
			return lstData;
			
		}

		List<CommonMstData> GetColorList()
		{
			var lstData = lh.GetCommonMstDataList(MstTypeId.Color);
			return lstData;
		}

		/// <summary>
		/// Returns &lt;Mst&gt; wrapping the master element from lh, and that master element (not
		/// Mst) holds CRM, Vehicle and, when ImagePath is non-empty, Photo as children. Without an
		/// image there is no Photo node at all, rather than the empty Photo that
		/// PreparePhotoDataXElement would return.
		/// </summary>
		public XElement PrepareVehicleMstDataXElement()
		{
			XElement xEle = new XElement("Mst");
			var mstXele = lh.GetMasterDataXElement(_vehicleMstData.BaseData);

			var crmXEle = PrepareCRMDataXElement();
			mstXele.Add(crmXEle);

			var vehicleXEle = PrepareVehicleDataXElement();
			mstXele.Add(vehicleXEle);

			if (!string.IsNullOrEmpty(_vehicleMstData.VehicleData.ImagePath))
			{
				var photoXEle = PreparePhotoDataXElement();
				mstXele.Add(photoXEle);
			}

			xEle.Add(mstXele);
			return xEle;
		}

		/// <summary>
		/// Builds MstData directly instead of through lh; Name, Code and Description are trimmed,
		/// so a null in any of them throws NullReferenceException.
		/// </summary>
		public XElement PrepareGeneralDataXElement()
		{
			XElement dataXEle = new XElement("MstData",
					new XAttribute("MstId", _vehicleMstData.BaseData.Id),
					new XAttribute("Name", _vehicleMstData.BaseData.Name.Trim()),
					new XAttribute("TypeId", _vehicleMstData.BaseData.TypeId),
					new XAttribute("ParentId", _vehicleMstData.BaseData.ParentId),
					new XAttribute("Code", _vehicleMstData.BaseData.Code.Trim()),
					new XAttribute("Description", _vehicleMstData.BaseData.Description.Trim()),
					new XAttribute("Inactive", _vehicleMstData.BaseData.Inactive),
					new XAttribute("GroupId", _vehicleMstData.BaseData.GroupId)
									);

			return dataXEle;
		}

		/// <summary>
		/// Both MenuItemId and TransId take BaseData.TypeId, and the due date is written through
		/// its yyyyMMdd string form.
		/// </summary>
		XElement PrepareCRMDataXElement()
		{
			XElement dataXEle = new XElement("CRM",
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
					new XAttribute("NomineeAge", _vehicleMstData.CRMData.NomineeAge)
									));
			return dataXEle;
		}

		/// <summary>
		/// Reads Id from VehicleType, Manufacturer, Model, Customer and Color, so each must be
		/// non-null. After ClearingValues, VehicleType, Manufacturer and Model are null until they
		/// are set again.
		/// </summary>
		XElement PrepareVehicleDataXElement()
		{
			XElement dataXEle = new XElement("Vehicle",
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
					new XAttribute("DateOfRegistration", _vehicleMstData.VehicleData.DateOfRegistrationAsyyyyMMdd)
									));
			return dataXEle;
		}

		/// <summary>
		/// Returns an empty Photo element when ImagePath is empty; otherwise adds one PhotoData
		/// child with a path relative to the application folder and an empty Photo attribute.
		/// </summary>
		public XElement PreparePhotoDataXElement()
		{
			string PhotoPath = string.Empty;
			XElement photoXEle = new XElement("Photo");
			if (!string.IsNullOrEmpty(_vehicleMstData.VehicleData.ImagePath))
			{
				string baseDirectory = AppDomain.CurrentDomain.BaseDirectory;
				// Cuts as many leading characters as the base directory has, without checking the
				// prefix. With base "C:\App\" (7 characters), "C:\App\Images\car.jpg" becomes
				// "Images\car.jpg". A path shorter than the base throws
				// ArgumentOutOfRangeException.
				PhotoPath = _vehicleMstData.VehicleData.ImagePath.Remove(0, baseDirectory.Length);
				XElement dataXEle = new XElement("PhotoData",
				   new XAttribute("MenuItemId", _vehicleMstData.BaseData.TypeId),
				   new XAttribute("TransId", _vehicleMstData.BaseData.TypeId),
					new XAttribute("MstId", _vehicleMstData.BaseData.Id),
					new XAttribute("PhotoPath", PhotoPath),
					new XAttribute("Photo", "")
									);
				photoXEle.Add(dataXEle);
			}

			return photoXEle;
		}

		/// <summary>
		/// Overwrites each CRM field of the current record with the given one; MstId is left
		/// unchanged.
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
		/// Copies every vehicle field except Customer, which is reloaded by id and matched against
		/// CustomerList; list.Customer must therefore be non-null.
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
			// The id is passed as a string to the database lookup.
			CommonMstData cmData = lh.GetMasterDataFromDataBaseUsingMstId(list.Customer.Id.ToString());
			_vehicleMstData.VehicleData.Customer = lh.ValidateWithGivenIdAndList(cmData, CustomerList);
		}

		/// <summary>
		/// Returns a new CRMData stamped with BaseData.Id. Every string field is trimmed, so each
		/// must be non-null; ClearingValues leaves them as empty strings, which trim safely.
		/// </summary>
		public CRMData MasterCRMDataAddtoList()
		{
			CRMData crmData = new CRMData();
			crmData.MstId = _vehicleMstData.BaseData.Id;
			crmData.AvgConsumptionPerDay = _vehicleMstData.CRMData.AvgConsumptionPerDay;
			crmData.InsuranceDueDate = _vehicleMstData.CRMData.InsuranceDueDate;
			crmData.InsuranceType = _vehicleMstData.CRMData.InsuranceType.Trim();
			crmData.InsuranceCompany = _vehicleMstData.CRMData.InsuranceCompany.Trim();
			crmData.InsurancePolicyNo = _vehicleMstData.CRMData.InsurancePolicyNo.Trim();
			crmData.InsurancePremium = _vehicleMstData.CRMData.InsurancePremium;
			crmData.InsuranceValue = _vehicleMstData.CRMData.InsuranceValue;
			crmData.InsuranceInfo1 = _vehicleMstData.CRMData.InsuranceInfo1.Trim();
			crmData.InsuranceInfo2 = _vehicleMstData.CRMData.InsuranceInfo2.Trim();
			crmData.NomineeAge = _vehicleMstData.CRMData.NomineeAge;
			crmData.NomineeName = _vehicleMstData.CRMData.NomineeName.Trim();
			crmData.NomineeRelation = _vehicleMstData.CRMData.NomineeRelation.Trim();

			return crmData;
		}

		/// <summary>
		/// Returns a new VehicleData stamped with BaseData.Id. Only EngNo and ChassisNo are
		/// trimmed. The VehicleType, Manufacturer, Model, Color and Customer references are
		/// assigned, so the result shares those objects with the current record.
		/// </summary>
		public VehicleData MasterVehicleDataAddtoList()
		{
			VehicleData vhlData = new VehicleData();
			vhlData.MstId = _vehicleMstData.BaseData.Id;
			vhlData.VehicleType = _vehicleMstData.VehicleData.VehicleType;
			vhlData.EngNo = _vehicleMstData.VehicleData.EngNo.Trim();
			vhlData.ChassisNo = _vehicleMstData.VehicleData.ChassisNo.Trim();
			vhlData.Manufacturer = _vehicleMstData.VehicleData.Manufacturer;
			vhlData.Model = _vehicleMstData.VehicleData.Model;
			vhlData.SubName = _vehicleMstData.VehicleData.SubName;
			vhlData.YearOfManufacture = _vehicleMstData.VehicleData.YearOfManufacture;
			vhlData.DateOfRegistration = _vehicleMstData.VehicleData.DateOfRegistration;
			vhlData.LocationOfRTA = _vehicleMstData.VehicleData.LocationOfRTA;
			vhlData.Color = _vehicleMstData.VehicleData.Color;
			vhlData.Customer = _vehicleMstData.VehicleData.Customer;
			vhlData.VehicleKey = _vehicleMstData.VehicleData.VehicleKey;
			vhlData.Hypothecation = _vehicleMstData.VehicleData.Hypothecation;
			vhlData.CubicCapacity = _vehicleMstData.VehicleData.CubicCapacity;
			vhlData.FuelUsed = _vehicleMstData.VehicleData.FuelUsed;
			vhlData.ImagePath = _vehicleMstData.VehicleData.ImagePath;

			return vhlData;
		}

		/// <summary>
		/// Resets the single-record fields but not BaseData's Id, TypeId or ParentId, and does not
		/// touch the three import sources.
		/// </summary>
		public void ClearingValues()
		{
			_vehicleMstData.BaseData.Name = string.Empty;
			_vehicleMstData.BaseData.Code = string.Empty;
			_vehicleMstData.BaseData.Description = string.Empty;
			_vehicleMstData.CRMData.AvgConsumptionPerDay = 0;
			// The insurance due date goes back to the session default, while the registration date
			// is set to the current time.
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

			// VehicleType, Manufacturer and Model end up null, whereas Customer and Color end up
			// as new empty objects.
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
		/// Children appear in the order Vehicle, VehicleInfo, CRMInfo, MstEdited; customer elements
		/// are not part of this tree.
		/// </summary>
		public XElement GetImportingVehiclesData()
		{
			var xele = new XElement("ImportVehicles");

			var VehiclesXEle = GetMstXElement_ImportingDataGrid();//Vehicle Mst data

			var vehicleInfoXEle = GetVehicleInfoXElementFromVehicleInfoDataGrid();//Vehicle data

			var CRMXEle = GetCRMXElementFromCRMDataGrid();//CRM data

			var masterXEle = EditedMasterData();//edited master 

            xele.Add(VehiclesXEle, vehicleInfoXEle, CRMXEle, masterXEle);

			return xele;
		}

		/// <summary>
		/// Gives each import row a sequential id starting at _vehicleMstData.MstId; with MstId 100
		/// and three rows, the ids are 100, 101 and 102. Only Name is trimmed, and ParentId comes
		/// from the row's Group, so Group must be non-null.
		/// </summary>
		public XElement GetMstXElement_ImportingDataGrid()
		{

			long id = _vehicleMstData.MstId;

            XElement mstVhlXele = new XElement("Vehicle");

			foreach (var data in _vehicleMstData.VehicleMstDataSource)
			{
				CommonMstData obj = new CommonMstData();
				obj.Id = id++;
				obj.Name = data.Name.Trim();
				obj.TypeId = Convert.ToInt32(MstTypeId.Vehicle);
				obj.ParentId = data.Group.Id;
				obj.Code = data.Code;
				obj.Description = data.Description;

				XElement cmnXEle = lh.GetMasterDataXElement(obj);
				mstVhlXele.Add(cmnXEle);
			}
			return mstVhlXele;
		}

		/// <summary>
		/// Emits one Customer element per import row with the trimmed name, keeping duplicates, so
		/// repeated customer names appear repeatedly.
		/// </summary>
		public XElement GetExistedsCustomerXElement_ImportingDataGrid()
		{
			XElement xEle = new XElement("CustomerInfo");

			foreach (var data in _vehicleMstData.VehicleMstDataSource)
			{
				XElement cusXEle = new XElement("Customer",
					   new XElement("CustomerData",
					   new XAttribute("Name", data.Customer.Trim()),
					   new XAttribute("TypeId", Convert.ToInt32(MstTypeId.CustomerName))));

				xEle.Add(cusXEle);
			}

			return xEle;

		}

		/// <summary>
		/// dataXEle is searched only at its direct children, for a Name attribute exactly equal to
		/// the trimmed customer name, with case counting.
		/// </summary>
		public XElement GetCustomerXElement_ImportingDataGrid(XElement dataXEle)
		{
			XElement xEle = new XElement("Mst");
			// Date and time are taken once before the loop, so every new entry carries the same
			// stamp.
			string date = DateTime.Now.ToString("yyyy-MM-dd");
			string time = String.Format("{0:HH:mm:ss}", DateTime.Now);
			long id = _vehicleMstData.MstId;
			var addedNames = new HashSet<string>();

			foreach (var data in _vehicleMstData.VehicleMstDataSource)
			{
				// Example: rows "X", "X " and "Y", where dataXEle already has Name="Y" and MstId
				// is 500. "X" gets id 500, "X " trims to a name already added, and "Y" matches, so
				// one entry results.
				var count = dataXEle.Elements().Where(x => x.Attribute("Name") != null && x.Attribute("Name").Value.Equals(data.Customer.Trim())).Count();

				// Only unmatched names get a new MstData entry. Two rows that share a new customer
				// name produce a single entry and id.
				if (count == 0 && addedNames.Add(data.Customer.Trim()))
				{
					var cmnEleVlu = id++;
					XElement cusXEle = new XElement("MstData",
											new XAttribute("MstId", cmnEleVlu),
											new XAttribute("Name", data.Customer.Trim()),
											new XAttribute("TypeId", Convert.ToInt32(MstTypeId.CustomerName)),
											new XAttribute("ParentId", data.CustomerGroup.Id),
											new XAttribute("Code", string.Empty),
											new XAttribute("Description", string.Empty),
											new XAttribute("Inactive", 0),
											new XAttribute("GroupId", 0),
											new XAttribute("RoleId", Convert.ToInt32(MstRoleId.UserLevel_View)),
											new XAttribute("UserId", LoginUserSession._userId),
											new XAttribute("CreatedDate", date),
											new XAttribute("CreatedTime", time));
					xEle.Add(cusXEle);

				}
			}

			return xEle;

		}

		/// <summary>
		/// Rows link to their master by MasterName rather than by id, which is why MstId is written
		/// as 0.
		/// </summary>
		public XElement GetVehicleInfoXElementFromVehicleInfoDataGrid()
		{
			XElement xEle = new XElement("VehicleInfo");

			foreach (var data in _vehicleMstData.VehicleDataSource)
			{
				string customerName = string.Empty;
				// Takes the customer of the first master row whose untrimmed Name equals
				// MasterName, or leaves the name empty when none matches.
				var datas = _vehicleMstData.VehicleMstDataSource.Where(x => x.Name.Equals(data.MasterName)).ToList();
				if (datas != null && datas.Count > 0)
				{
					customerName = datas[0].Customer;
				}

				XElement cusXEle = new XElement("Vehicle",
					  new XElement("VehicleData",
					  new XAttribute("MenuItemId", Convert.ToInt32(MstTypeId.Vehicle)),
					  new XAttribute("TransId",Convert.ToInt32(MstTypeId.Vehicle)),
					  new XAttribute("MstId", 0),
					  new XAttribute("VehicleTypeId", data.VehicleType.Id),
					  new XAttribute("EngNo", data.EngNo),
					  new XAttribute("ChassisNo", data.ChassisNo),
					  new XAttribute("ManufacturerId", data.Manufacturer.Id),
					  new XAttribute("ModelId", data.Model.Id),
					  new XAttribute("CustomerId", data.Customer.Id),
					  new XAttribute("SubName", data.SubName),
					  new XAttribute("ColorId", data.Color.Id),
					  new XAttribute("YearOfManufacture", data.YearOfManufacture),
					  new XAttribute("LocationOfRTA", data.LocationOfRTA),
					  new XAttribute("VehicleKey", data.VehicleKey),
					  new XAttribute("Hypothecation", data.Hypothecation),
					  new XAttribute("CubicCapacity", data.CubicCapacity),
					  new XAttribute("FuelUsed", data.FuelUsed),
					  new XAttribute("DateOfRegistration", data.DateOfRegistrationAsyyyyMMdd),
					  new XAttribute("MasterName", data.MasterName),
					  new XAttribute("CustomerName", customerName)
										  ));
				xEle.Add(cusXEle);
			}

			// Any master row with no vehicle info row still gets a Vehicle placeholder with zero
			// ids and empty strings, so every master name appears in VehicleInfo at least once.
			foreach (var data in _vehicleMstData.VehicleMstDataSource)
			{
				var datas = _vehicleMstData.VehicleDataSource.Where(x => x.MasterName.Equals(data.Name)).ToList();
				if (datas != null && datas.Count == 0)
				{
					XElement cusXEle = new XElement("Vehicle",
								  new XElement("VehicleData",
								  new XAttribute("MenuItemId", Convert.ToInt32(MstTypeId.Vehicle)),
								  new XAttribute("TransId", Convert.ToInt32(MstTypeId.Vehicle)),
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
								  new XAttribute("FuelUsed",0),
								  new XAttribute("DateOfRegistration", DateTime.Now),
					  new XAttribute("MasterName", data.Name),
					  new XAttribute("CustomerName", data.Customer)
					  				  ));
					xEle.Add(cusXEle);
				}
			}


			return xEle;



		}

		/// <summary>
		/// Emits one CRM element per CRM row, linked to its master only through MasterName, with
		/// MstId 0.
		/// </summary>
		public XElement GetCRMXElementFromCRMDataGrid()
		{
			XElement xEle = new XElement("CRMInfo");

			foreach (var data in _vehicleMstData.CRMDataSource)
			{
				XElement cusXEle = new XElement("CRM",
					 new XElement("CRMData",
					 new XAttribute("MenuItemId", Convert.ToInt32(MstTypeId.Vehicle)),
					  new XAttribute("TransId", Convert.ToInt32(MstTypeId.Vehicle)),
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
					 new XAttribute("MasterName", data.MasterName)
											));
				xEle.Add(cusXEle);
			}

			return xEle;

		}

		/// <summary>
		/// Lists names used in the vehicle info or CRM rows that match no master row, after
		/// trimming, removing duplicates and dropping empty names. Example: masters {"V1"}, vehicle
		/// rows {"V1","V2"} and CRM rows {"V3"} give V2 and V3.
		/// </summary>
		public XElement EditedMasterData()
		{
			XElement xEle = new XElement("MstEdited", new XAttribute("TypeId", Convert.ToInt32(MstTypeId.Vehicle)));
			// Any exception here, such as a null Name or MasterName, is swallowed, and MstEdited
			// is returned with only its TypeId attribute.
			try
			{



				List<string> editMaster = (from x in _vehicleMstData.VehicleMstDataSource
										   select x.Name.Trim()).Distinct().Where((string x) => !string.IsNullOrEmpty(x)).ToList();

				List<string> editVehicle = (from x in _vehicleMstData.VehicleDataSource
											select x.MasterName.Trim()).Distinct().Where((string x) => !string.IsNullOrEmpty(x)).ToList();

				List<string> editCRM = (from x in _vehicleMstData.CRMDataSource
										select x.MasterName.Trim()).Distinct().Where((string x) => !string.IsNullOrEmpty(x)).ToList();

				var combineEdited = new List<string>();
				combineEdited.AddRange(editVehicle);
				combineEdited.AddRange(editCRM);

				var totalEdited = new List<string>();

				totalEdited = (from y in combineEdited
							   select y).Distinct().ToList();

				// Except also removes duplicates, so each name yields one MstEditedData element.
				var finalEditedData = totalEdited.Except(editMaster).ToList();


				foreach (var x in finalEditedData)
				{
					XElement mstXEle = new XElement("MstEditedData", new XAttribute("VehicleName", x));
					xEle.Add(mstXEle);
				}
			}
			catch
			{ }
			return xEle;
		}

	}
}
