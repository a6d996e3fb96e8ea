/*
 * Checks the rows waiting in the view model's three import collections: general master rows,
 * vehicle rows and CRM rows. Each bad row gets ErrorLabel "*" and a ToolTip message, and rows that
 * pass have both cleared. The general rows are checked first. Vehicle and CRM rows are then
 * matched to them by MasterName, trimmed and compared without case, or accepted when MstHelper
 * reports the name as an existing master. One flag gathers the result, so the method returns false
 * when any row on any collection fails and true otherwise, including when all three collections
 * are empty. A separate helper assigns master type ids to three labels.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using PrivoLia;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using TalleTor.Rules;
using System.Windows.Input.StylusPlugIns;
using DevExpress.Xpf.Grid;
using TalleTor.LandevelEnums;
using System.Net.Http;
using Label = System.Windows.Controls.Label;


namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for VehicleMst.xaml
    /// </summary>
    public partial class VehicleMst : UserControl , IMaster
    {


        #region Methods (2)


        /// <summary>
        /// Runs the general, vehicle and CRM checks in that order. It does not stop at the first
        /// failure, so every row's label and tooltip are refreshed on each call.
        /// </summary>
        public bool VerifytheImportingMaster()
        {
            // cnt is the 1-based position of the current row. Only the vehicle and CRM loops
            // compare it with their row count.
            int cnt = 1;
            // bRet starts true and is only ever set to false, so it ends true only when no check
            // on any collection fails.
            bool bRet = true, mstduplicaterow;
            CommonMstData cm;
            if (_viewModel._vehicleMstData.VehicleMstDataSource.Count > 0)
            {
                foreach (VehicleMstData murow in _viewModel._vehicleMstData.VehicleMstDataSource)
                {


                    // Named rows go through the two duplicate checks first. A duplicated name
                    // therefore shows only the duplicate message, even when Group or Customer are
                    // also missing.
                    if (!string.IsNullOrEmpty(murow.Name))
                    {
                        mstduplicaterow = new MstHelper().DuplicateMasterExistsForImporting(murow.Name.Trim(), Convert.ToInt32(MstTypeId.XEM_MODEL), false);
                        // The list includes the current row itself, so a count above 1 means
                        // another general row shares the name. For example, "Truck " and "truck"
                        // give a count of 2.
                        var duplicatelist = _viewModel._vehicleMstData.VehicleMstDataSource.Where(x => x.Name.ToLower().Trim().Equals(murow.Name.ToLower().Trim()))
                            .ToList();


                        if (mstduplicaterow)
                        {
                            bRet = false;
                            murow.ErrorLabel = "*";
                            murow.ToolTip = "Already master Exists With this Name";
                        }
                        else if (duplicatelist.Count > 1)
                        {
                            bRet = false;
                            murow.ErrorLabel = "*";
                            murow.ToolTip = "Duplicate master Exists With this Name";
                        }
                        else if (string.IsNullOrEmpty(murow.Group.Name) && string.IsNullOrEmpty(murow.Customer) && murow.CustomerGroup.Id==0)
                        {
                            bRet = false;
                            murow.ErrorLabel = "*";
                            murow.ToolTip = "Group , Customer and CustomerGroup should not be Empty";
                        }
                        else if (string.IsNullOrEmpty(murow.Group.Name))
                        {
                            bRet = false;
                            murow.ErrorLabel = "*";
                            murow.ToolTip = "Group should not be Empty";
                        }
                        else if (string.IsNullOrEmpty(murow.Customer))
                        {
                            bRet = false;
                            murow.ErrorLabel = "*";
                            murow.ToolTip = "Customer should not be Empty";
                        }
                        else if (murow.CustomerGroup.Id == 0)
                        {
                            bRet = false;
                            murow.ErrorLabel = "*";
                            murow.ToolTip = "Customer Group should not be Empty";
                        }
                        else
                        {
                            // Clearing here removes a "*" left by an earlier call once the row's
                            // data has been corrected.
                            murow.ErrorLabel = "";
                            murow.ToolTip = "";
                        }
                    }
                    else
                    {
                        // Name is empty on this path. The first branch therefore fires only when
                        // Group, Customer and CustomerGroup are also all unset, and any other row
                        // stops at the Name check.
                        if (string.IsNullOrEmpty(murow.Group.Name) && string.IsNullOrEmpty(murow.Name) && string.IsNullOrEmpty(murow.Customer) && murow.CustomerGroup.Id==0)
                        {
                            bRet = false;
                            murow.ErrorLabel = "*";
                            murow.ToolTip = "Name, Group , Customer and CustomerGroup should not be Empty";
                        }
                        else if (string.IsNullOrEmpty(murow.Name))
                        {
                            bRet = false;
                            murow.ErrorLabel = "*";
                            murow.ToolTip = "Name should not be Empty";
                        }
                        else if (string.IsNullOrEmpty(murow.Group.Name))
                        {
                            bRet = false;
                            murow.ErrorLabel = "*";
                            murow.ToolTip = "Group should not be Empty";
                        }
                        else if (string.IsNullOrEmpty(murow.Customer))
                        {
                            bRet = false;
                            murow.ErrorLabel = "*";
                            murow.ToolTip = "Customer should not be Empty";
                        }
                        else if (murow.CustomerGroup.Id == 0)
                        {
                            bRet = false;
                            murow.ErrorLabel = "*";
                            murow.ToolTip = "Customer Group should not be Empty";
                        }
                        else
                        {
                            murow.ErrorLabel = "";
                            murow.ToolTip = "";
                        }
                    }


                    cnt = cnt + 1;
                }
            }
            if (_viewModel._vehicleMstData.VehicleDataSource.Count > 0)
            {
                cnt = 1;
                foreach (VehicleData vehrow in _viewModel._vehicleMstData.VehicleDataSource)
                {
                    // Vehicle rows without a MasterName skip these checks and are handled only by
                    // the position-limited check further down.
                    if (!string.IsNullOrEmpty(vehrow.MasterName))
                    {
                        // Customers of the general-tab rows whose Name matches this MasterName; an
                        // empty list is reported below as a missing customer unless the master is already saved.
                        List<string> custmstlist = _viewModel._vehicleMstData.VehicleMstDataSource.Where(x => x.Name.ToLower().Trim().Equals(vehrow.MasterName.ToLower().Trim())).Select(x => x.Customer).ToList();
                        // This uses the same filter as custmstlist but keeps whole rows, so it is
                        // empty exactly when custmstlist is empty.
                        var mstlist = _viewModel._vehicleMstData.VehicleMstDataSource.Where(x => x.Name.ToLower().Trim().Equals(vehrow.MasterName.ToLower().Trim())).ToList();
                        bool duplicaterow = new MstHelper().DuplicateMasterExistsForImporting(vehrow.MasterName.Trim(), Convert.ToInt32(MstTypeId.XEM_MODEL), false);
                        // As in the general loop, this list includes the current row, so a count
                        // of 2 or more means another vehicle row has the same MasterName.
                        var dupllst = _viewModel._vehicleMstData.VehicleDataSource.Where(x => x.MasterName.ToLower().Trim().Equals(vehrow.MasterName.ToLower().Trim())).ToList();

                        // The duplicate check takes priority over the existence and chassis
                        // checks, so a repeated MasterName never reaches the chassis lookup.
                        if (dupllst.Count > 1)
                        {
                            bRet = false;
                            vehrow.ErrorLabel = "*";
                            vehrow.ToolTip = "Duplicate master Exists With this Name";
                        }
                        else if (mstlist != null && mstlist.Count <= 0 && !duplicaterow)
                        {
                            bRet = false;
                            vehrow.ErrorLabel = "*";
                            vehrow.ToolTip = "Master doesnot exist with this name";
                        }
                        else if (!string.IsNullOrEmpty(vehrow.ChassisNo))
                        {
                            bool chassisExistsOrNot = false;
                            // When no master record comes back, chassisExistsOrNot stays false and
                            // the chassis check is skipped. This is the case, for example, for a
                            // name that exists only among the general import rows.
                            cm = lh.GetMasterDataFromDataBaseUsingName(vehrow.MasterName, Convert.ToInt32(MstTypeId.XEM_MODEL));
                            if (cm != null)
                                chassisExistsOrNot = GivenChassisNoExistsOrNot(vehrow.ChassisNo, cm.Id);


                            // The chassis is checked against the Id of the master record just
                            // fetched, so the same chassis under another master is not reported
                            // here.
                            if (chassisExistsOrNot)
                            {
                                bRet = false;
                                vehrow.ErrorLabel = "*";
                                vehrow.ToolTip = "Already ChassisNo Exists";
                            }
                            else if (custmstlist != null && custmstlist.Count == 0 && !duplicaterow)
                            {
                                bRet = false;
                                vehrow.ErrorLabel = "*";
                                vehrow.ToolTip = "Customer should not be Empty In General Tab";
                            }
                            else
                            {
                                vehrow.ErrorLabel = "";
                                vehrow.ToolTip = "";
                            }
                        }
                        else if (custmstlist != null && custmstlist.Count == 0 && !duplicaterow)
                        {
                            bRet = false;
                            vehrow.ErrorLabel = "*";
                            vehrow.ToolTip = "Customer should not be Empty In General Tab";
                        }
                        else
                        {
                            vehrow.ErrorLabel = "";
                            vehrow.ToolTip = "";
                        }
                    }
                    // Rows on the vehicle tab get a second check only while cnt is below the row
                    // count, so the last row is skipped; this pass can overwrite the result set
                    // above, and its else branch clears flags only when MasterName is set,
                    // ChassisNo is empty and no error was flagged above.
                    if (cnt < _viewModel._vehicleMstData.VehicleDataSource.Count)
                    {
                        // For example, with 3 vehicle rows cnt takes the values 1, 2 and 3. This
                        // block runs for the first two rows only.
                        if (string.IsNullOrEmpty(vehrow.MasterName))
                        {
                            bRet = false;
                            vehrow.ErrorLabel = "*";
                            vehrow.ToolTip = "Name should not be Empty";
                        }
                        else if (!string.IsNullOrEmpty(vehrow.ChassisNo))
                        {
                            bool chassisExistsOrNot2 = false;
                            // This uses the one-argument overload, with no master Id. A hit flags
                            // the row even if the master-specific check above cleared it. A miss
                            // leaves the earlier result in place.
                            chassisExistsOrNot2 = GivenChassisNoExistsOrNot(vehrow.ChassisNo);
                            if (chassisExistsOrNot2)
                            {
                                bRet = false;
                                vehrow.ErrorLabel = "*";
                                vehrow.ToolTip = "Already ChassisNo Exists";
                            }
                        }
                        else if (vehrow.ErrorLabel != "*")
                        {
                            vehrow.ErrorLabel = "";
                            vehrow.ToolTip = "";
                        }
                    }
                    cnt = cnt + 1;
                }

            }
            if (_viewModel._vehicleMstData.CRMDataSource.Count > 0)
            {
                cnt = 1;
                // Each CRM row's MasterName must be unique within the CRM rows. It must also name
                // a general row or an existing master, as in the vehicle loop, but no chassis or
                // customer checks apply.
                foreach (CRMData vehrow in _viewModel._vehicleMstData.CRMDataSource)
                {
                    if (!string.IsNullOrEmpty(vehrow.MasterName))
                    {
                        bool duplicaterow = new MstHelper().DuplicateMasterExistsForImporting(vehrow.MasterName.Trim(), Convert.ToInt32(MstTypeId.XEM_MODEL), false);
                        var mstlist = _viewModel._vehicleMstData.VehicleMstDataSource.Where(x => x.Name.ToLower().Trim().Equals(vehrow.MasterName.ToLower().Trim())).ToList();
                        // The list counts the current row too, so Count > 1 means a repeated
                        // MasterName among the CRM rows.
                        var cmrlist = _viewModel._vehicleMstData.CRMDataSource.Where(x => x.MasterName.ToLower().Trim().Equals(vehrow.MasterName.ToLower().Trim())).ToList();


                        if (cmrlist.Count > 1)
                        {
                            bRet = false;
                            vehrow.ErrorLabel = "*";
                            vehrow.ToolTip = "Duplicate master Exists With this Name";
                        }
                        else if (mstlist != null && mstlist.Count <= 0 && !duplicaterow)
                        {
                            bRet = false;
                            vehrow.ErrorLabel = "*";
                            vehrow.ToolTip = "Master doesnot exist with this name";
                        }
                        else
                        {
                            vehrow.ErrorLabel = "";
                            vehrow.ToolTip = "";
                        }


                    }
                    // The service tab also skips its last row here, and this pass clears flags
                    // only for rows not flagged in the block above.
                    if (cnt < _viewModel._vehicleMstData.CRMDataSource.Count)
                    {
                        // A CRM row with an empty MasterName is flagged only here. If it is the
                        // last row, it is never flagged.
                        if (string.IsNullOrEmpty(vehrow.MasterName))
                        {
                            bRet = false;
                            vehrow.ErrorLabel = "*";
                            vehrow.ToolTip = "Name should not be Empty";
                        }
                        else if (vehrow.ErrorLabel != "*")
                        {
                            vehrow.ErrorLabel = "";
                            vehrow.ToolTip = "";
                        }
                    }
                    cnt = cnt + 1;


                }
            }
            // The result is false when any row on any collection was flagged during this call.
            return bRet;
        }
        /// <summary>
        /// Gives three labels the integer value of a MstTypeId member each. The model label takes
        /// XEM_MODEL_GROUP, which is a different member from the XEM_MODEL used by the import
        /// checks above.
        /// </summary>
        private void SettingMstTypeIdsToCustomLabelsForConfiguration()
        {
            lblVehicleType.TypeId = Convert.ToInt32(MstTypeId.XEM_MODE);
            lblMake.TypeId = Convert.ToInt32(MstTypeId.MAKE);
            lblModel.TypeId = Convert.ToInt32(MstTypeId.XEM_MODEL_GROUP);
        }


        #endregion Methods
    }
}
