/*
 * Checks the rows of a vehicle model import and then sends the import to be saved.
 * VerifytheImportingMaster walks four grids held on _viewModel._vehicleModelMstData: masters,
 * rates, taxes and colors. For each row it sets ErrorLabel to "*" and a ToolTip message when the
 * row fails a rule, and clears both when it passes. Besides that view model, it reads
 * vehicleModelMstTreeViewItemList to find rate, tax and colour entries that already exist under a
 * model of the same name. It also refreshes the ratesErrorCount, taxesErrorCount and
 * colorsErrorCount fields. SavingDataProcess builds the import data from the same view model,
 * passes it on through dch, and picks a message from the text that comes back.
 */
using PrivoLia;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.DataModel;
using TalleTor.Helpers;
using GarlaRex.ControlFactory.MstTreeViewItems;
using System;
using System.Linq;

namespace RalbeFen
{
    public partial class VehicleModelsMst
    {
        /// <summary>
        /// Returns false if any checked row in any grid fails a rule. After the first failure it
        /// still visits every remaining row, so all bad rows get marked in one pass. Rows that pass
        /// have their earlier marks cleared, which keeps a second run from showing stale errors. In
        /// each grid, the first branch that matches decides a row's message.
        /// </summary>
        public bool VerifytheImportingMaster()
        {
            // This is a 1-based counter. It is compared with Count before being incremented, so
            // the last row of the grid is never checked. For example, with 3 rows, rows 1 and 2
            // are checked and row 3 is skipped.
            int sno = 1;
            bool IsValid = true;

            // An empty grid skips the loop, and IsValid stays true for this part.
            if (_viewModel._vehicleModelMstData.MastersDataSource.Count > 0)
            {
                foreach (var master in _viewModel._vehicleModelMstData.MastersDataSource)
                {
                    if(sno < _viewModel._vehicleModelMstData.MastersDataSource.Count)
                    {
                        // Named rows check the group through Group.Name. Unnamed rows below check
                        // it through Group.Id instead.
                        if (!string.IsNullOrEmpty(master.Name))
                        {
                            // The helper is called with the trimmed name, the VehicleModel type
                            // id, false and 0. A true result ranks above every other rule for this
                            // row.
                            var Duplicate = (bool)new MstHelper().DuplicateMasterExistsForImporting(master.Name.Trim(),(int)LandevelEnums.MstTypeId.VehicleModel, false,0);

                            // This comparison ignores case and surrounding spaces, and the list
                            // includes the row itself. For example, "Alpha" and " alpha " each
                            // find 2 entries, so both rows are flagged at the next check.
                            var chk = _viewModel._vehicleModelMstData.MastersDataSource.Where(x => x.Name.ToLower().Trim().Equals(master.Name.ToLower().Trim())).ToList();

                            if (Duplicate)
                            {
                                IsValid = false;

                                master.ErrorLabel = "*";
                                master.ToolTip = "Already master Exists With this Name";
                            }
                            else if (chk.Count > 1)
                            {
                                // A count above 1 means another import row shares this name. Every
                                // row with that name gets flagged, not only the later ones.
                                IsValid = false;

                                master.ErrorLabel = "*";
                                master.ToolTip = "Duplicate master Exists With this Name";
                            }
                            else if (string.IsNullOrEmpty(master.Name) && master.Group.Id == 0)
                            {
                                IsValid = false;

                                master.ErrorLabel = "*";
                                master.ToolTip = "Name and Group should not be Empty";
                            }
                            else if(string.IsNullOrEmpty(master.Group.Name))
                            {
                                IsValid = false;
                                master.ErrorLabel = "*";
                                master.ToolTip = "Group should not be Empty";
                            }
                            else
                            {
                                // Clearing here removes a mark left from an earlier run once the
                                // row has been corrected.
                                master.ErrorLabel = "";
                                master.ToolTip = "";
                            }
                        }
                        else
                        {
                            // With no name, the combined message wins when Group.Id is also 0.
                            // Otherwise the message names only the missing field.
                            if (master.Group.Id == 0 && string.IsNullOrEmpty(master.Name))
                            {
                                IsValid = false;

                                master.ErrorLabel = "*";
                                master.ToolTip = "Name and Group should not be Empty";
                            }
                            else if (string.IsNullOrEmpty(master.Name))
                            {
                                IsValid = false;

                                master.ErrorLabel = "*";
                                master.ToolTip = "Name should not be Empty";
                            }
                            else if (master.Group.Id == 0)
                            {
                                IsValid = false;

                                master.ErrorLabel = "*";
                                master.ToolTip = "Group should not be Empty";
                            }
                            else
                            {
                                master.ErrorLabel = "";
                                master.ToolTip = "";
                            }
                        }
                        sno++;
                    }
                }
            }
            // The rate, tax and colour sections all follow the same pattern. Each compares a row
            // against the masters grid, against the helper, against other rows in its own grid,
            // and against entries already stored under a tree item of the same name.
            if (_viewModel._vehicleModelMstData.RatesDataSource.Count > 0)
            {
                int sr_no = 1;

                ratesErrorCount = 0;

                int count = 0;

                foreach (var ratesData in _viewModel._vehicleModelMstData.RatesDataSource)
                {
                    // As with masters, the last rates row is not checked.
                    if(sr_no < _viewModel._vehicleModelMstData.RatesDataSource.Count)
                    {
                        // This counts master rows whose name matches this rate's MasterName,
                        // ignoring case and spaces. A count of 0 means the import itself defines
                        // no such master.
                        var chk = _viewModel._vehicleModelMstData.MastersDataSource.Where(x => x.Name.ToLower().Trim().Equals(ratesData.MasterName.ToLower().Trim())).ToList();

                        // For rates, a true result is part of the condition for the first clean
                        // branch, not a reason to flag the row.
                        var Duplicate = (bool)new MstHelper().DuplicateMasterExistsForImporting(ratesData.MasterName.Trim(), (int)LandevelEnums.MstTypeId.VehicleModel, false, 0);


                        // This matches rows by exact MasterName, the same EffectiveFrom date (time
                        // of day ignored) and the same PriceList.Id, and the row itself is
                        // included. Unlike chk, "Alpha" and "alpha" count as different here.
                        var list = _viewModel._vehicleModelMstData.RatesDataSource.Where(x => x.MasterName.Equals(ratesData.MasterName) && x.EffectiveFrom.Date.Equals(ratesData.EffectiveFrom.Date) && x.PriceList.Id.Equals(ratesData.PriceList.Id)).ToList();


                        // The tree lookup also uses exact, case-sensitive name equality. Only the
                        // first matching item is examined below.
                        var master = vehicleModelMstTreeViewItemList.Where(x => x.VehicleModelMstData.BaseData.Name.Equals(ratesData.MasterName)).ToList();

                        bool iscount = false;

                        if (master != null && master.Count() > 0)
                        {
                            // iscount becomes true when that stored model already has a rate with
                            // the same date and price list.
                            if (master[0].VehicleModelMstData.RatesDataSource.Where(x => x.EffectiveFrom.Date.Equals(ratesData.EffectiveFrom.Date) && x.PriceList.Id.Equals(ratesData.PriceList.Id)).Count() > 0)
                            {
                                iscount = true;
                            }
                        }

                        // A row is accepted at once only if all of these hold: both the price list
                        // and the rate are set, no other import row repeats it, the helper
                        // returned true, and the stored model has no matching rate. Any other row
                        // falls through to the specific checks below.
                        if (ratesData.PriceList.Id > 0 && ratesData.Rate > 0 && list.Count <= 1 && Duplicate && iscount == false)
                        {
                            ratesData.ErrorLabel = "";
                            ratesData.ToolTip = "";
                        }
                        else if (ratesData.PriceList.Id <= 0 && ratesData.Rate <= 0)
                        {
                            // When both fields are missing, this one message covers them, taking
                            // priority over the single-field messages that follow.
                            IsValid = false;
                            ratesData.ErrorLabel = "*";
                            ratesData.ToolTip = "PriceList Should not be Empty & Rate should not be Zero";
                        }
                        else if (ratesData.PriceList.Id <= 0)
                        {
                            IsValid = false;
                            ratesData.ErrorLabel = "*";
                            ratesData.ToolTip = "PriceList Should not be Empty";
                        }
                        else if (ratesData.Rate <= 0)
                        {
                            IsValid = false;
                            ratesData.ErrorLabel = "*";
                            ratesData.ToolTip = "Rate should not be Zero";
                        }
                        else if(chk != null && chk.Count <= 0 && !Duplicate)
                        {
                            // The row is reported as having no master only when neither the import
                            // grid nor the helper knows the name.
                            IsValid = false;
                            ratesData.ErrorLabel = "*";
                            ratesData.ToolTip = "Master doesnot exist with this name";
                        }
                        else if(chk != null && chk.Count > 1)
                        {
                            // More than one master row matches this name once case and spaces are
                            // ignored, so the rate cannot be tied to a single master.
                            IsValid = false;
                            ratesData.ErrorLabel = "*";
                            ratesData.ToolTip = "Same MasterName exists";
                        }
                        else if (iscount)
                        {
                            // An existing stored rate with the same date and price list takes
                            // priority over duplicates inside the import.
                            IsValid = false;
                            ratesData.ErrorLabel = "*";
                            ratesData.ToolTip = "There is same EffectiveFrom and same PriceList";
                        }
                        else if (list.Count > 1)
                        {
                            // This finds the 1-based position of this row among its matching rows,
                            // compared with ==. Only rows after the first are flagged. For
                            // example, with three matching rows at positions 1, 2 and 3, row 1 is
                            // cleared and rows 2 and 3 are marked.
                            int index = 0;

                            int position = 0;

                            foreach (var item in list)
                            {
                                position++;
                                if (item == ratesData)
                                {
                                    index = position;
                                }
                            }
                            if (index > 1)
                            {
                                IsValid = false;
                                ratesData.ErrorLabel = "*";
                                ratesData.ToolTip = "There is same EffectiveFrom and same PriceList";
                            }
                            else
                            {
                                ratesData.ErrorLabel = "";
                                ratesData.ToolTip = "";
                            }
                        }
                        else if(string.IsNullOrEmpty(ratesData.MasterName))
                        {
                            IsValid = false;
                            ratesData.ErrorLabel = "*";
                            ratesData.ToolTip = "MasterName Should not be Empty";
                        }
                        else if (ratesData.PriceList.Id <= 0)
                        {
                            IsValid = false;
                            ratesData.ErrorLabel = "*";
                            ratesData.ToolTip = "PriceList Should not be Empty";
                        }
                        else if (ratesData.Rate <= 0)
                        {
                            IsValid = false;
                            ratesData.ErrorLabel = "*";
                            ratesData.ToolTip = "Rate should not be Zero";
                        }
                        else
                        {
                            ratesData.ErrorLabel = "";
                            ratesData.ToolTip = "";
                        }
                        count++;
                        if (count == _viewModel._vehicleModelMstData.RatesDataSource.Count)
                        {
                            var temp = _viewModel._vehicleModelMstData.RatesDataSource[_viewModel._vehicleModelMstData.RatesDataSource.Count - 1];

                            if (string.IsNullOrEmpty(temp.PriceList.Name) && temp.Rate <= 0 && temp.MRP <= 0 && temp.DiscRate <= 0)
                            {
                                temp.ErrorLabel = "";
                                temp.ToolTip = "";
                            }
                        }
                        // The count is taken after all branches have run, so it counts rows that
                        // end this pass marked "*".
                        if (ratesData.ErrorLabel == "*")
                        {
                            ratesErrorCount++;
                        }
                        
                        sr_no = sr_no + 1;
                    }
                }
            }
            // Taxes follow the rates rules, with TaxClass and TaxRate in place of price list and
            // rate. The error count is reset and the last row is skipped in the same way.
            if (_viewModel._vehicleModelMstData.TaxesDataSource.Count > 0)
            {
                int sr_no = 1;

                taxesErrorCount = 0;

                int count = 0;

                foreach (var taxesData in _viewModel._vehicleModelMstData.TaxesDataSource)
                {
                    if(sr_no < _viewModel._vehicleModelMstData.TaxesDataSource.Count)
                    {
                        var chk = _viewModel._vehicleModelMstData.MastersDataSource.Where(x => x.Name.ToLower().Trim().Equals(taxesData.MasterName.ToLower().Trim())).ToList();

                        // The result is used directly as a bool here, without the cast used in the
                        // other sections.
                        var Duplicate = new MstHelper().DuplicateMasterExistsForImporting(taxesData.MasterName.Trim(), (int)LandevelEnums.MstTypeId.VehicleModel, false, 0);

                        // This matches exact MasterName, EffectiveFrom date and TaxClass.Id.
                        // TaxRate is not part of the key, so two rows that differ only in rate
                        // still count as repeats.
                        var list = _viewModel._vehicleModelMstData.TaxesDataSource.Where(x => x.MasterName.Equals(taxesData.MasterName) && x.EffectiveFrom.Date.Equals(taxesData.EffectiveFrom.Date) && x.TaxClass.Id.Equals(taxesData.TaxClass.Id)).ToList();

                        var master = vehicleModelMstTreeViewItemList.Where(x => x.VehicleModelMstData.BaseData.Name.Equals(taxesData.MasterName)).ToList();

                        bool iscount = false;

                        if (master != null && master.Count() > 0)
                        {
                            // This checks the first stored model of the same name for a tax entry
                            // with the same date and tax class.
                            if (master[0].VehicleModelMstData.TaxesDataSource.Where(x => x.EffectiveFrom.Date.Equals(taxesData.EffectiveFrom.Date) && x.TaxClass.Id.Equals(taxesData.TaxClass.Id)).Count() > 0)
                            {
                                iscount = true;
                            }
                        }

                        // Both ids must be above 0 for the quick accept. A missing tax class is
                        // reported before a missing tax rate.
                        if (taxesData.TaxClass.Id > 0 && taxesData.TaxRate.Id > 0 && list.Count <= 1 && Duplicate && iscount == false)
                        {
                            taxesData.ErrorLabel = "";
                            taxesData.ToolTip = "";
                        }
                        else if (taxesData.TaxClass.Id <= 0)
                        {
                            IsValid = false;
                            taxesData.ErrorLabel = "*";
                            taxesData.ToolTip = "Tax Class should not be Empty";
                        }
                        else if (taxesData.TaxRate.Id <= 0)
                        {
                            IsValid = false;
                            taxesData.ErrorLabel = "*";
                            taxesData.ToolTip = "Tax Rate should not be Empty";
                        }
                        else if(string.IsNullOrEmpty(taxesData.MasterName))
                        {
                            IsValid = false;
                            taxesData.ErrorLabel = "*";
                            taxesData.ToolTip = "MasterName should not be Empty";
                        }
                        else if(chk != null && chk.Count <= 0 && !Duplicate)
                        {
                            // A missing master is reported only when both the grid lookup and the
                            // helper fail to find the name.
                            IsValid = false;
                            taxesData.ErrorLabel = "*";
                            taxesData.ToolTip = "Master doesnot exist with this name";
                        }
                        else if(chk != null && chk.Count > 1)
                        {
                            IsValid = false;
                            taxesData.ErrorLabel = "*";
                            taxesData.ToolTip = "Same MasterName exists";
                        }
                        else if (iscount)
                        {
                            IsValid = false;
                            taxesData.ErrorLabel = "*";
                            taxesData.ToolTip = "There is Same Taxes";
                        }
                        else if (list.Count > 1)
                        {
                            // As with rates, the first matching row stays clean and each later
                            // repeat is flagged.
                            int index = 0;

                            int position = 0;

                            foreach (var add in list)
                            {
                                position++;
                                if (add == taxesData)
                                {
                                    index = position;
                                }
                            }
                            if (index > 1)
                            {
                                IsValid = false;
                                taxesData.ErrorLabel = "*";
                                taxesData.ToolTip = "There is Same Taxes";
                            }
                            else
                            {
                                taxesData.ErrorLabel = "";
                                taxesData.ToolTip = "";
                            }
                        }
                        else
                        {
                            taxesData.ErrorLabel = "";
                            taxesData.ToolTip = "";
                        }
                        count++;
                        if (count == _viewModel._vehicleModelMstData.TaxesDataSource.Count)
                        {
                            var temp = _viewModel._vehicleModelMstData.TaxesDataSource[_viewModel._vehicleModelMstData.TaxesDataSource.Count - 1];

                            if (temp.EffectiveFrom.Date == DateTime.Today && temp.TaxClass.Id <= 0 && temp.TaxRate.Id <= 0)
                            {
                                temp.ErrorLabel = "";
                                temp.ToolTip = "";
                            }
                        }
                        // This counts tax rows left marked "*" in this pass.
                        if (taxesData.ErrorLabel == "*")
                        {
                            taxesErrorCount++;
                        }

                        
                        sr_no = sr_no + 1;
                    }
                }
            }
            // Colour rows carry no date. A repeat here means the same exact MasterName with the
            // same Color.Id.
            if (_viewModel._vehicleModelMstData.ColorsDataSource.Count > 0)
            {
                int sr_no = 1;

                colorsErrorCount = 0;

                int count = 0;

                foreach (var colorsData in _viewModel._vehicleModelMstData.ColorsDataSource)
                {
                    if(sr_no < _viewModel._vehicleModelMstData.ColorsDataSource.Count)
                    {
                        // The list includes the row itself, so a Count of 1 means the row is
                        // unique within the import.
                        var list = _viewModel._vehicleModelMstData.ColorsDataSource.Where(x => x.MasterName.Equals(colorsData.MasterName) && x.Color.Id.Equals(colorsData.Color.Id)).ToList();

                        var master = vehicleModelMstTreeViewItemList.Where(x => x.VehicleModelMstData.BaseData.Name.Equals(colorsData.MasterName)).ToList();
                        bool iscount = false;
                        if (master != null && master.Count() > 0)
                        {
                            // An existing stored colour with the same id for the first same-named
                            // model makes this row a repeat.
                            if (master[0].VehicleModelMstData.ColorsDataSource.Where(x => x.Color.Id.Equals(colorsData.Color.Id)).Count() > 0)
                            {
                                iscount = true;
                            }
                        }
                        var chk = _viewModel._vehicleModelMstData.MastersDataSource.Where(x => x.Name.ToLower().Trim().Equals(colorsData.MasterName.ToLower().Trim())).ToList();

                        var Duplicate = new MstHelper().DuplicateMasterExistsForImporting(colorsData.MasterName.Trim(),(int)LandevelEnums.MstTypeId.VehicleModel,false, 0);

                        // The quick accept needs a colour id above 0, a row unique within the
                        // import, a true helper result, and no stored match.
                        if (colorsData.Color != null && colorsData.Color.Id > 0 && list.Count <= 1 && Duplicate && iscount == false)
                        {
                            colorsData.ErrorLabel = "";
                            colorsData.ToolTip = "";
                        }
                        else if (!(colorsData.Color.Id > 0))
                        {
                            IsValid = false;
                            colorsData.ErrorLabel = "*";
                            colorsData.ToolTip = "Color should not be Empty";
                        }
                        else if(string.IsNullOrEmpty(colorsData.MasterName))
                        {
                            IsValid = false;
                            colorsData.ErrorLabel = "*";
                            colorsData.ToolTip = "MasterName should not be Empty";
                        }
                        else if(chk != null && chk.Count <= 0 && !Duplicate)
                        {
                            IsValid = false;
                            colorsData.ErrorLabel = "*";
                            colorsData.ToolTip = "Master doesnot exist with this name";
                        }
                        else if(chk != null && chk.Count > 1)
                        {
                            IsValid = false;
                            colorsData.ErrorLabel = "*";
                            colorsData.ToolTip = "Same MasterName exists";
                        }
                        else if (iscount)
                        {
                            // A stored match is reported before any repeats inside the import.
                            IsValid = false;
                            colorsData.ErrorLabel = "*";
                            colorsData.ToolTip = "Same Combination Exists";
                        }
                        else if (list.Count > 1)
                        {
                            // This gives the 1-based position among identical colour rows. Only
                            // rows after the first are marked, so one copy of each combination
                            // stays clean.
                            int index = 0;

                            int position = 0;

                            foreach (var item in list)
                            {
                                position++;
                                if (item == colorsData)
                                {
                                    index = position;
                                }
                            }
                            if (index > 1)
                            {
                                IsValid = false;
                                colorsData.ErrorLabel = "*";
                                colorsData.ToolTip = "There is Same Colors";
                            }
                            else
                            {
                                colorsData.ErrorLabel = "";
                                colorsData.ToolTip = "";
                            }
                        }
                        else
                        {
                            colorsData.ErrorLabel = "";
                            colorsData.ToolTip = "";
                        }
                        count++;
                        if (count == _viewModel._vehicleModelMstData.ColorsDataSource.Count)
                        {
                            var temp = _viewModel._vehicleModelMstData.ColorsDataSource[_viewModel._vehicleModelMstData.ColorsDataSource.Count - 1];
                            if (temp.Color.Id <= 0)
                            {
                                temp.ErrorLabel = "";
                                temp.ToolTip = "";
                            }
                        }
                        // This counts colour rows left marked "*" in this pass.
                        if(colorsData.ErrorLabel == "*")
                        {
                            colorsErrorCount++;
                        }
                        sr_no = sr_no + 1;
                    }
                }
            }
            // The return value combines every grid: one failed row anywhere gives false.
            return IsValid;
        }
        /// <summary>
        /// Sends the import only when at least one grid has more than one row. That matches
        /// validation, which ignores each grid's last row. An empty or null result is treated as
        /// success, and any other text chooses one of two failure messages.
        /// </summary>
        public void SavingDataProcess()
        {
            if (_viewModel._vehicleModelMstData.MastersDataSource.Count > 1 || _viewModel._vehicleModelMstData.RatesDataSource.Count > 1 || _viewModel._vehicleModelMstData.TaxesDataSource.Count > 1 || _viewModel._vehicleModelMstData.ColorsDataSource.Count > 1)
            {
                // MStId is assigned before GetImportingVehiclModelsData is called, so the built
                // data is made after this value is set.
                _viewModel._vehicleModelMstData.MStId = ch.GetMasterId();

                var XElement = _viewModel.GetImportingVehiclModelsData();

                // The stored procedure name and the transaction type are passed as enum names
                // converted with ToString.
                var Result = dch.GetResultFromDataBase(LandevelEnums.SPName.SpImportingData.ToString(), XElement, LandevelEnums.TransType.ImportingVehicleModels.ToString());

                // Only an empty or null result leads to the success message and the menu refresh
                // for the VehicleModel type.
                if (string.IsNullOrEmpty(Result))
                {
                    msh.MessageBox(LandevelEnums.MessageType.Message, "Vehicle Models Created successfully.");
                    var Prvmisg = lh.GetLandevelMenuItemData((int)LandevelEnums.MstTypeId.VehicleModel);
                    // The refresh call is made only when lh returns menu data.
                    if (Prvmisg != null) ch.NewMenuCallingWhenRefreshTransaction(Prvmisg);
                }
                else if (Result.Contains("Violation of UNIQUE KEY constraint"))
                {
                    // This branch matches the wording of the SQL Server unique key error, which is
                    // raised when a name is already stored.
                    msh.MessageBox(LandevelEnums.MessageType.Message, "Given Name already exists. Please change the Name.");
                }
                else
                {
                    // Any other returned text gets the same generic message as an import with too
                    // few rows.
                    msh.MessageBox(LandevelEnums.MessageType.Message, "Import Valid Data.");
                }
            }
            else
            {
                // This is reached when every grid has at most one row, so there is nothing to
                // send.
                msh.MessageBox(LandevelEnums.MessageType.Message, "Import Valid Data.");
            }
        }
    }
}
