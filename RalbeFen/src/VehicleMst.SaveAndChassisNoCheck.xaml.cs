using PrivoLia;
using GarlaRex.Helpers;
using GarlaRex.ControlFactory.MstTreeViewItems;
using System;
using System.Linq;
using System.Xml.Linq;
using MessageType = TalleTor.LandevelEnums.MessageType;
using GarlaRex;
using GarlaRex.ControlFactory;
using RalbeFen.Helpers;

namespace RalbeFen
{
    /// <summary>
    /// The vehicle master's members that no other piece holds, written from their callers and the
    /// built vehicle models master (VehicleModelsMst): a vehicle is saved through
    /// sp_MstAndInitialBalanceSave with the view model's save XML (new: Insert answering the new
    /// id; edit: UpdateMaster answering nothing), and the chassis checks ask
    /// CheckChassisExistsOrnotAtEditMode as the chassis windows do ("0" when the chassis is free).
    /// </summary>
    public partial class VehicleMst
    {
        private ImportHelper ih;

        /// <summary>
        /// A name, a group for a vehicle (not for a group), a customer and no duplicate name.
        /// </summary>
        private bool DoMasterValidation()
        {
            VehicleMstData data = _viewModel._vehicleMstData;
            if (string.IsNullOrEmpty(data.BaseData.Name) || data.BaseData.Name.Trim().Length == 0)
                msh.MessageBox(MessageType.Information, "Please enter the Name.");
            else if (data.BaseData.GroupId == 0 && (data.GroupData == null || data.GroupData.Id <= 0))
                msh.MessageBox(MessageType.Information, "Please select the Group.");
            else if (data.BaseData.GroupId == 0 && (data.VehicleData.Customer == null || data.VehicleData.Customer.Id <= 0))
                msh.MessageBox(MessageType.Information, "Please select the Customer.");
            else if (new MstHelper().DuplicateMasterExists(data.BaseData.Name.Trim(), masterTypeId, editMode, data.BaseData.Id))
                msh.MessageBox(MessageType.Information, "Given Name already exists.");
            else
                return true;
            return false;
        }

        private void SaveProcessForTheNewlyCreatedMst()
        {
            VehicleMstData data = _viewModel._vehicleMstData;
            data.BaseData.Id = ch.GetMasterId();
            data.BaseData.TypeId = masterTypeId;
            data.BaseData.ParentId = data.GroupData != null ? data.GroupData.Id : 0;
            string result = dch.GetResultFromDataBase(SPName.sp_MstAndInitialBalanceSave.ToString(), _viewModel.PrepareVehicleMstDataXElement(), TalleTor.LandevelEnums.TransType.Insert.ToString());
            long mstId;
            if (long.TryParse(result, out mstId) && mstId > 0)
            {
                msh.MessageBox(MessageType.Positive, "Master Created Successfully.");
                Refresh();
            }
            else
                msh.MessageBox(MessageType.Error, "Please check the entered values.");
        }

        private void UpdateProcessForTheEditedMst()
        {
            VehicleMstData data = _viewModel._vehicleMstData;
            data.BaseData.ParentId = data.GroupData != null ? data.GroupData.Id : 0;
            string result = dch.GetResultFromDataBase(SPName.sp_MstAndInitialBalanceSave.ToString(), _viewModel.PrepareVehicleMstDataXElement(), PrivoLia.TransType.UpdateMaster.ToString());
            if (string.IsNullOrEmpty(result))
            {
                msh.MessageBox(MessageType.Positive, "Master Updated Successfully.");
                Refresh();
            }
            else
                msh.MessageBox(MessageType.Error, result);
        }

        private bool GivenChassisNoExistsOrNot(string chassisNo)
        {
            return GivenChassisNoExistsOrNot(chassisNo, 0);
        }

        private bool GivenChassisNoExistsOrNot(string chassisNo, long mstId)
        {
            XElement xele = new XElement("ChassisNoData", new XAttribute("ChassisNo", chassisNo ?? string.Empty), new XAttribute("TransId", 0), new XAttribute("MstId", mstId));
            string result = dch.GetResultFromDataBase(SPName.CheckChassisExistsOrnotAtEditMode.ToString(), xele, TalleTor.LandevelEnums.TransType.InventoryAtEdit.ToString());
            return !(string.IsNullOrEmpty(result) || result == "0");
        }

        /// <summary>
        /// The inactive vehicles (sp_MstAndInitialBalanceSelect, as the vehicle models master
        /// reads them); the ones chosen are made active again and the tree reloaded.
        /// </summary>
        public void ShowInactiveMasters()
        {
            RefreshProcess();
            XElement mstDataXE = new XElement("Mst", new XElement("MstData", new XAttribute("TypeId", MasterTypeId)));
            string result = dch.GetResultFromDataBase(SPName.sp_MstAndInitialBalanceSelect.ToString(), mstDataXE, PrivoLia.TransType.InactiveMstSelect.ToString());
            if (string.IsNullOrEmpty(result))
                return;
            ShowInactiveMastersWindow siw = new ShowInactiveMastersWindow(XElement.Parse(result), MasterTypeId);
            siw.cwin.ShowDialog();
            if (siw.inactiveClicked && siw.BaseMstTreeViewItemList != null && siw.BaseMstTreeViewItemList.Count > 0)
            {
                XElement xEle = new MstTreeHelper().GetXElementByBaseMstTreeViewItemList(siw.BaseMstTreeViewItemList);
                if (string.IsNullOrEmpty(dch.GetResultFromDataBase(SPName.sp_MstAndInitialBalanceSelect.ToString(), xEle, PrivoLia.TransType.ActiveMstUpdation.ToString())))
                    Refresh();
            }
        }
    }
}
