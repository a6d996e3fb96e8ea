/*
 * Keeps one line of an imported vehicle sale, together with its lookups and derived amounts, in
 * step as its properties are assigned. Choosing a vehicle model copies its code, description and
 * group, loads body values through a stored procedure, and takes MRP and Rate from the model's
 * rate list. Choosing a product loads its HSN, unit and stock balance and resets the same rates,
 * and choosing a party copies its addresses and registration data. A Qty or Rate change computes
 * Gross, GrossMinusDisc and the assessable value, and the AssVal assignment then computes Net and
 * asks the view model to refresh its footer. The view model's header is read at the moment of each
 * lookup or formula, not copied. Most of the other properties have no branch of their own and only
 * notify listeners when set.
 */
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia
{
    /// <summary>
    /// One imported vehicle-sale line. Every setter raises a change through FirePropertyChanged,
    /// which also recalculates dependent values, so an assignment can set off a chain of further
    /// assignments. No setter compares against the old value, so assigning the same value again
    /// still runs the whole chain, including the footer refresh.
    /// </summary>
    public class ImportAutoSparesBodyData : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Held for the row's whole life and used in both directions: the row reads _headerData
        /// during lookups and formulas, and calls back into the view model for row charges and
        /// footer totals. Every branch that calls GetAssessableValue reads _headerData.Inclusive
        /// through it. That makes the Disc, AddlDisc and tax-rate branches depend on this reference
        /// as well, not only the branches named on the constructor, and a null here fails in all of
        /// them with a NullReferenceException.
        /// </summary>
        private ImportAutoSalesViewModel _viewModel;
        /// <summary>
        /// One shared instance serves the preferences, base-unit and balance lookups made by the
        /// Product branch. SetPartyAddressAndRegistrationInfo does not use it; it builds a new
        /// MasterPropertiesHelper for each of its three lookups.
        /// </summary>
        private MasterPropertiesHelper _mph;
        /// <summary>
        /// Its only use in this class is the rate-list call inside
        /// SetRateMRPAndDiscRateByChangeOfProductOrUnit.
        /// </summary>
        private TalleTor.Helpers.ListHelper lh;
        /// <summary>
        /// The empty default handler keeps the event non-null, so it can be raised with no
        /// subscribers.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged = delegate { };

        /// <summary>
        /// The view model supplies the header (date, price list, branch, location, storage bin,
        /// inclusive flag) and the footer refresh. It must be set before any Qty, Rate, Product,
        /// VehicleModel or AssVal change, because those branches read it.
        /// </summary>
        public ImportAutoSparesBodyData(ImportAutoSalesViewModel viewModel)
        {
            // Field initializers have already run when this body starts. They write the backing
            // fields directly, so qty starts at 1 and every object field starts as an empty record
            // without raising any change. No recalculation runs during construction, so Gross,
            // AssVal and Net stay 0 until Qty or Rate is first assigned.
            lh = new TalleTor.Helpers.ListHelper();
            _mph = new MasterPropertiesHelper();
            // Only the reference is kept. The branch, location and storage bin used for Balance,
            // and the date and price list used for rates, are read when each lookup runs, not when
            // the row is built.
            _viewModel = viewModel;
        }
        /// <summary>
        /// Raises PropertyChanged for the name, then recalculates whatever depends on it. Dependent
        /// values are assigned through their setters, which call back into this method. For
        /// example, a Rate change sets Gross and then AssVal, and the AssVal assignment re-enters
        /// here to set Net and refresh the footer before the Rate branch finishes.
        /// </summary>
        public void FirePropertyChanged(string propertyName)
        {
            // With the empty default handler in place, this test passes whether or not anyone has
            // subscribed, so the recalculation below does not depend on there being listeners.
            if (PropertyChanged != null)
            {
                // A null or empty name raises nothing and recalculates nothing.
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // Listeners are told before the recalculation below runs. A handler that reads
                    // Gross, AssVal or Net at this point still sees the values from before this
                    // change.
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
                    // Scratch holder for the unrounded assessable value. It starts at 0, and each
                    // branch that reads it assigns it from GetAssessableValue first, so no branch
                    // sees a value left by another.
                    decimal value = new decimal();

                    // Names are compared with the ordinal, case-sensitive string.Equals, so a
                    // setter must pass the exact property name to reach its branch. Only some
                    // names have a branch that assigns further properties. Gross, GrossMinusDisc,
                    // Net, QtyInBase, MRPAmount and the other derived values have none, so every
                    // chain of re-entry ends when it reaches one of them.
                    if (propertyName.Equals("VehicleModel"))
                    {
                        if (VehicleModel == null)
                        {
                            // Replacing null goes through the setter, which re-enters this method
                            // with the empty record. The nested call runs the rest of this branch
                            // once, and the outer call then runs it again. Listeners get two
                            // notifications: the first, raised above, still sees null.
                            VehicleModel = new CommonMstData();
                        }
                        // Code and Description are shared with the Party and Product branches.
                        // Whichever of them ran last decides what these fields show.
                        Code = VehicleModel.Code;
                        Description = VehicleModel.Description;
                        // This reads the model's group name, so the model record needs a Group.
                        ProductGroup = VehicleModel.Group.Name;
                        // The body data is loaded before rates are reset. A failed body lookup
                        // does not stop the rate lookup that follows.
                        SetVehicleProperties(VehicleModel.Id);
                        #region here we will reset rate and mrp and disc and mrpAmount values based on rateList
                        // Because the rate lookup follows every model change, picking a model
                        // overwrites any MRP or Rate entered by hand earlier. Through the Rate
                        // branch it also recomputes Gross, AssVal and Net and refreshes the
                        // footer, all before this setter returns.
                        SetRateMRPAndDiscRateByChangeOfProductOrUnit();
                        #endregion
                    }
                    if (propertyName.Equals("VehicleType"))
                    {
                        // These null checks mean the property does not stay null after an
                        // assignment. Null is swapped for an empty record, the swap re-enters this
                        // method, and the nested call finds a non-null value and stops, so the
                        // recursion goes one level deep.
                        if (VehicleType == null)
                        {
                            VehicleType = new CommonMstData();
                        }
                    }
                    if (propertyName.Equals("Executive"))
                    {
                        if (Executive == null)
                        {
                            Executive = new CommonMstData();
                        }
                    }
                    // VehicleModel, VehicleType and Executive are tested with separate if
                    // statements, and the else-if chain only starts here. Each name matches at
                    // most one test, so the split does not change which code runs for a given
                    // name.
                    if (propertyName.Equals("Party"))
                    {
                        if (Party == null)
                        {
                            // The setter re-enters with the empty record, so the address lookups
                            // below run in the nested call and again in this one. After the
                            // replacement, Party is not null when the check below runs.
                            Party = new PartyMstData();
                        }
                        if (Party != null)
                        {
                            #region Here we will get address
                            // Runs on every Party assignment, including one that repeats the
                            // current party. Each assignment therefore costs three master lookups
                            // and rewrites all the copied fields.
                            SetPartyAddressAndRegistrationInfo();
                            #endregion
                        }
                    }
                    else if (propertyName.Equals("Product"))
                    {
                        if (Product == null)
                        {
                            // As with VehicleModel, the setter re-enters this method, so the
                            // product lookups run in the nested call and again in this one.
                            Product = new ItemMstData();
                        }

                        if (Product != null)
                        {
                            // The preferences record is only used to pick the sales unit below.
                            var result = _mph.GetMstPreferencesDataByGivenId(Product.Id);
                            // The product field is the same object as Product, so these are the
                            // product's own code and description.
                            Code = product.Code;
                            Description = product.Description;
                            // mbud must be non-null. Its HSN is always read, and its BaseUnit is
                            // also read when the sales unit from preferences has no positive id.
                            MstBaseUnitData mbud = _mph.GetMstBaseUnitDataByGivenId(Product.Id);
                            // HSN comes from the product's base-unit record, not from the
                            // preferences record.
                            HSN = mbud.HSN;
                            // Balance is read for the branch, location and storage bin currently
                            // chosen on the header. If any of those ids is 0, the balance is 0, so
                            // the header should be filled in before products are chosen.
                            Balance = GetBalanceByBranchAndLocation(_viewModel._headerData.Branch.BaseData.Id, _viewModel._headerData.Location.Id,
                                _viewModel._headerData.StorageBin.Id, Product.BaseData);
                            // The sales unit from preferences wins when it has a real id.
                            // Otherwise the base unit is used.
                            if (result.SalesUnit.Id > 0)
                            {
                                // Unit has no branch in this method, so assigning it only notifies
                                // listeners. The rate reset below is set off by the explicit call,
                                // not by this assignment.
                                Unit = result.SalesUnit;
                            }
                            else
                            {
                                // Example: a preferences SalesUnit with Id 0 falls through to
                                // here, so the row shows the product's base unit. Balance and the
                                // rates that follow are computed the same way whichever unit was
                                // chosen.
                                Unit = mbud.BaseUnit;
                            }
                            #region here we will reset rate and mrp and disc and mrpAmount values based on rateList
                            // Re-reading rates here means a product change resets MRP and Rate,
                            // and through them Gross, AssVal and Net.
                            SetRateMRPAndDiscRateByChangeOfProductOrUnit();
                            #endregion
                        }
                        else
                        {
                            Unit = new CommonMstData();
                            CF = 0;
                            Qty = 0;
                            MRP = 0;
                            Rate = 0;
                            Disc = 0;
                            VAT = 0;
                            CST = 0;
                        }
                    }
                    else if (propertyName.Equals("Size"))
                    {
                        // Size and Color get the same null-to-empty-record swap as VehicleType.
                        // Nothing else in this class reads either of them.
                        if (Size == null)
                        {
                            Size = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Color"))
                    {
                        if (Color == null)
                        {
                            Color = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Account"))
                    {
                        // Account, FinancerAccount and ContraAccount are PartyMstData like Party,
                        // but their branches only replace null. Choosing one of them loads no
                        // address or registration data into the row.
                        if (Account == null)
                        {
                            Account = new PartyMstData();
                        }
                    }
                    else if (propertyName.Equals("FinancerAccount"))
                    {
                        if (FinancerAccount == null)
                        {
                            FinancerAccount = new PartyMstData();
                        }
                    }
                    else if (propertyName.Equals("VehicleGroup"))
                    {
                        // VehicleGroup, CustomerGroup and Group hold MstType values and likewise
                        // only have a null replaced; none of them feeds a calculation.
                        if (VehicleGroup == null)
                        {
                            VehicleGroup = new MstType();
                        }
                    }
                    else if (propertyName.Equals("CustomerGroup"))
                    {
                        if (CustomerGroup == null)
                        {
                            CustomerGroup = new MstType();
                        }
                    }
                    else if (propertyName.Equals("Group"))
                    {
                        // This tests the row's own Group property from the custom master section.
                        // It is not the Group of the vehicle model or the party, whose Name is
                        // copied into ProductGroup and PartyGroup.
                        if (Group == null)
                        {
                            Group = new MstType();
                        }
                    }
                    else if (propertyName.Equals("Reason"))
                    {
                        // Reason, Division and CostCentre follow the same null-replacement pattern
                        // and feed no calculation in this class.
                        if (Reason == null)
                        {
                            Reason = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Division"))
                    {
                        if (Division == null)
                        {
                            Division = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("CostCentre"))
                    {
                        if (CostCentre == null)
                        {
                            CostCentre = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("ContraAccount"))
                    {
                        if (ContraAccount == null)
                        {
                            ContraAccount = new PartyMstData();
                        }
                    }
                    else if (propertyName.Equals("Qty") || propertyName.Equals("Rate"))
                    {
                        // GetGross can read QtyInBase when the base-quantity option is on, so
                        // QtyInBase must be set before Gross is recomputed.
                        QtyInBase = Qty;
                        // This runs before Gross is recomputed below. Any Gross it reads from this
                        // row is the value from before this change.
                        _viewModel.GetChargesAndDeductionsRowWise();
                        // Gross must be updated first, because GrossMinusDisc and the assessable
                        // value below both read it. Example: Qty 2 and Rate 50000 give Gross
                        // 100000.
                        Gross = GetGross();
                        // Disc is used as an amount here even in inclusive mode, where
                        // GetAssessableValue ignores it. In that mode GrossMinusDisc and AssVal
                        // can therefore rest on different discounts.
                        GrossMinusDisc = Gross - Disc;
                        // Worked exclusive example: Qty 2, Rate 50000, Disc 2000, AddlDisc 500,
                        // VAT 8550 and CST 0 give Gross 100000, GrossMinusDisc 98000 and a value
                        // of 97500. AssVal becomes 97500, and the nested AssVal branch sets Net to
                        // 106050 and refreshes the footer.
                        value = GetAssessableValue();
                        // decimal Math.Round with two places rounds a midpoint to the even
                        // neighbour, so 2.345 becomes 2.34 and 2.355 becomes 2.36. Assigning
                        // AssVal re-enters this method, which sets Net and refreshes the footer.
                        AssVal = Math.Round(value, 2);
                        // These MRP values are set after the AssVal assignment has already
                        // refreshed the footer. Example: MRP 60000, Rate 55000 and Qty 2 give
                        // MRPMinusRate 5000, MRPAmount 120000 and, with Gross 110000,
                        // MRPAmountMinusGross 10000.
                        MRPMinusRate = MRP - Rate;
                        // MRPAmount multiplies by Qty even when the base-quantity option makes
                        // GetGross use QtyInBase. QtyInBase was set to Qty at the start of this
                        // branch, so the two agree at this point.
                        MRPAmount = Qty * MRP;
                        // Gross here is the value just computed in this branch, so
                        // MRPAmountMinusGross matches the new Gross. None of these three MRP
                        // values has a branch of its own, so assigning them ends the chain.
                        MRPAmountMinusGross = MRPAmount - Gross;
                    }
                    else if (propertyName.Equals("AddlDiscRate"))
                    {
                    }
                    else if (propertyName.Equals("AddlDisc"))
                    {
                        // AddlDisc only enters the exclusive-mode formula. In inclusive mode
                        // AssVal stays the same, though Net is still recomputed.
                        value = GetAssessableValue();
                        // Example in exclusive mode: Gross 50000, Disc 0 and AddlDisc 1250.50 give
                        // AssVal 48749.50. Net then follows from the nested AssVal branch with the
                        // current VAT and CST.
                        AssVal = Math.Round(value, 2);
                    }
                    else if (propertyName.Equals("MRP"))
                    {
                        // This recomputes only the MRP-derived values. Gross, AssVal and Net do
                        // not depend on MRP.
                        MRPMinusRate = MRP - Rate;
                        // Example: raising MRP to 62000 with Rate 55000, Qty 1 and Gross 55000
                        // gives MRPMinusRate 7000, MRPAmount 62000 and MRPAmountMinusGross 7000.
                        // Gross is read as it stands, since this branch does not recompute it.
                        MRPAmount = Qty * MRP;
                        MRPAmountMinusGross = MRPAmount - Gross;
                    }
                    else if (propertyName.Equals("DiscRate"))
                    {
                    }
                    else if (propertyName.Equals("Disc"))
                    {
                        // In exclusive mode Disc lowers AssVal directly; in inclusive mode only
                        // DiscRate counts. GrossMinusDisc always uses the amount: Gross 100000 and
                        // Disc 1000 give 99000.
                        GrossMinusDisc = Gross - Disc;
                        // Example in inclusive mode: with Gross 11800, DiscRate 10, VATRate 18 and
                        // CSTRate 0, changing Disc from 0 to 500 moves GrossMinusDisc from 11800
                        // to 11300. AssVal stays 9000, because the inclusive formula reads
                        // DiscRate only.
                        value = GetAssessableValue();
                        AssVal = Math.Round(value, 2);
                    }
                    else if (propertyName.Equals("VATRate"))
                    {
                        // In inclusive mode VATRate is part of the divisor, so AssVal can change.
                        // In exclusive mode the value is the same, but reassigning it still
                        // recomputes Net and refreshes the footer.
                        value = GetAssessableValue();
                        // Example in inclusive mode: Gross 11800, DiscRate 0, CSTRate 0 and
                        // VATRate 12 give 11800 * 100 / 112 = 10535.714..., so AssVal becomes
                        // 10535.71. The VAT amount itself is not recomputed, so Net adds whatever
                        // VAT was last assigned.
                        AssVal = Math.Round(value, 2);
                    }
                    else if (propertyName.Equals("CSTRate"))
                    {
                        // CSTRate sits in the inclusive divisor next to VATRate. Like the VATRate
                        // branch, reassigning AssVal here always recomputes Net.
                        value = GetAssessableValue();
                        // Example in inclusive mode: Gross 10600, DiscRate 0, VATRate 0 and
                        // CSTRate 6 give 10600 * 100 / 106 = 10000 for AssVal.
                        AssVal = Math.Round(value, 2);
                    }
                    else if (propertyName.Equals("STRate"))
                    {
                        // STRate, EdCessRate and SHEdCessRate are not part of GetAssessableValue.
                        // These three branches produce the same AssVal, and their only effect is
                        // the Net recomputation and footer refresh set off by the assignment.
                        value = GetAssessableValue();
                        AssVal = Math.Round(value, 2);
                    }
                    else if (propertyName.Equals("EdCessRate"))
                    {
                        value = GetAssessableValue();
                        AssVal = Math.Round(value, 2);
                    }
                    else if (propertyName.Equals("SHEdCessRate"))
                    {
                        value = GetAssessableValue();
                        AssVal = Math.Round(value, 2);
                    }
                    else if (propertyName.Equals("AssVal"))
                    {
                        // Net is built from a fresh GetAssessableValue call plus VAT and CST, and
                        // is rounded once at the end; it does not read AssVal. Example: an
                        // unrounded value of 100.125 with VAT 0.01 and CST 0 gives Net 100.14,
                        // while AssVal holds 100.12.
                        value = GetAssessableValue();
                        Net = Math.Round(value + VAT + CST, 2);
                        // This runs on every AssVal assignment, so every recalculation of this row
                        // refreshes the footer totals.
                        _viewModel.UpdateFooterData();
                    }
                    else if (propertyName.Equals("VAT") || propertyName.Equals("CST"))
                    {
                        // Here Net adds to the already rounded AssVal. Example: AssVal 9300, VAT
                        // 1674 and CST 0 give Net 10974. VAT and CST are amounts set from outside;
                        // nothing in this class computes them from VATRate or CSTRate.
                        Net = Math.Round(AssVal + VAT + CST, 2);
                        // UpdateFooterData runs once for each VAT or CST assignment, so setting
                        // both in turn refreshes the footer twice, and the first refresh sees the
                        // new VAT with the old CST.
                        _viewModel.UpdateFooterData();
                    }
                }
            }
        }

        /// <summary>
        /// Copies the chosen party's main address, delivery address and registration data into this
        /// row. Each of the three lookups is independent. When one returns null, its fields keep
        /// what the previous party set; they are not cleared.
        /// </summary>
        private void SetPartyAddressAndRegistrationInfo()
        {
            #region Here we set party address details
            // The lookups use the party's base id. An empty party record still makes all three
            // calls.
            var d = new MasterPropertiesHelper().GetMstAddressDataByGivenId(Party.BaseData.Id);
            if (d != null)
            {
                // After this block, Address and PartyAddress1 both hold Address1, and PhoneNo and
                // PartyOfficeNo both hold OfficeNo. Email and MobileNo likewise mirror PartyEmail
                // and PartyMobileNo, so the short and the Party-prefixed fields show the same
                // values.
                Address = d.Address1;
                PhoneNo = d.OfficeNo;
                Email = d.Email;
                // Code, Description, JbDescription, PartyGroup and PartyName are only set inside
                // this block. They change only when the party has a main address record. They also
                // overwrite the Code and Description set by the vehicle model or product branches.
                Code = party.BaseData.Code;
                // JbDescription and Description both receive the party's description here. The
                // vehicle model and product branches later overwrite only Description, so
                // JbDescription keeps the party's text after such a change.
                JbDescription = party.BaseData.Description;
                MobileNo = d.MobileNo;
                // This reads the party's group name, so the party record needs a Group.
                PartyGroup = party.BaseData.Group.Name;
                Description = party.BaseData.Description;
                // Names and codes are read through the backing field party, while the lookup keys
                // above use Party.BaseData.Id. The getter returns that same field, so both refer
                // to one record, which must have a non-null BaseData.
                PartyName = party.BaseData.Name;
                PartyAddress1 = d.Address1;
                PartyAddress2 = d.Address2;
                PartyAddress3 = d.Address3;
                PartyCity = d.City;
                PartyState = d.State;
                PartyCountry = d.Country;
                PartyMobileNo = d.MobileNo;
                PartyAltMobileNo = d.AltMobileNo;
                PartyPIN = d.PIN;
                PartyOfficeNo = d.OfficeNo;
                PartyResidenceNo = d.ResidenceNo;
                PartyContactPerson = d.ContactPerson;
                PartyEmail = d.Email;
                PartyAltEmail = d.AltEmail;
            }
            #endregion
            #region Here we set delivery address details
            // The delivery address is stored in the PartySec fields. These are separate from the
            // main address fields, so a missing delivery record leaves the main address untouched.
            var s = new MasterPropertiesHelper().GetMstDeliveryAddressDataByGivenId(Party.BaseData.Id);
            if (s != null)
            {
                // Each field assignment in this method raises its own notification. A party with a
                // main address, a delivery address and registration data sends 44 change
                // notifications, and each one passes through FirePropertyChanged without reaching
                // a branch.
                PartySecAddress1 = s.Address1;
                PartySecAddress2 = s.Address2;
                PartySecAddress3 = s.Address3;
                PartySecCity = s.City;
                PartySecState = s.State;
                PartySecCountry = s.Country;
                PartySecMobileNo = s.MobileNo;
                PartySecAltMobileNo = s.AltMobileNo;
                PartySecPIN = s.PIN;
                PartySecOfficeNo = s.OfficeNo;
                PartySecResidenceNo = s.ResidenceNo;
                PartySecContactPerson = s.ContactPerson;
                PartySecEmail = s.Email;
                PartySecAltEmail = s.AltEmail;
            }
            #endregion
            #region Here we set registration details
            // Registration numbers are copied as they come; no format is checked here.
            var x = new MasterPropertiesHelper().GetMstRegistrationInfoDataByGivenId(Party.BaseData.Id);
            if (x != null)
            {
                PartyPAN = x.PAN;
                PartyTIN = x.TIN;
                PartyGST = x.GST;
                // PartyCST is the string from the registration record. It plays no part in the CST
                // amount or CSTRate used to build Net.
                PartyCST = x.CST;
                PartyLicenceNo = x.LicenceNo;
                PartyCENo = x.CENo;
                PartyCEDivision = x.CEDivision;
            }
            #endregion
        }

        /// <summary>
        /// Returns the stock balance of a product in one branch, location and storage bin. All four
        /// ids must be positive; otherwise the result is 0 and no lookup is made. givenProduct must
        /// not be null.
        /// </summary>
        public decimal GetBalanceByBranchAndLocation(long branchId, long locationId, long storageBinId, CommonMstData givenProduct)
        {
            // Example: product id 12 with branch 3, location 5 and storage bin 0 returns 0 at
            // once, without calling the balance lookup. The product id is tested first, so a null
            // givenProduct throws here before the other ids are looked at.
            if (givenProduct.Id > 0 && storageBinId > 0
                && branchId > 0 && locationId > 0)
            {
                // The lookup is keyed by givenProduct.Id. The Product branch passes
                // Product.BaseData, so it is that record's Id that must be positive and that is
                // looked up.
                var listOfBalanceData = _mph.GetProductMstBalanceDataByGivenId(givenProduct.Id);
                if (listOfBalanceData != null && listOfBalanceData.Count > 0)
                {
                    // The match must be exact on all three ids. If several rows match, only the
                    // first one in the returned order is used.
                    var listOfBalanceDataFiltered = listOfBalanceData.Where(x => x.BranchId.Equals(branchId)
                       && x.LocationId.Equals(locationId) && x.StorageBinId.Equals(storageBinId)).ToList();
                    if (listOfBalanceDataFiltered != null && listOfBalanceDataFiltered.Count > 0)
                    {
                        // Example: rows for (branch 3, location 5, bin 7) with balance 12 and (3,
                        // 5, 8) with balance 4, asked for 3, 5 and 8, return 4. A row matching on
                        // branch and location but not on bin is not used.
                        return listOfBalanceDataFiltered[0].Balance;
                    }
                }
                else
                    return 0;
            }
            // This covers both a non-positive id and a non-empty list with no row for this branch,
            // location and bin.
            return 0;
        }
        /// <summary>
        /// Loads the body data of a vehicle model through a stored procedure. A non-positive id
        /// changes nothing, so the previous model's body values remain.
        /// </summary>
        public void SetVehicleProperties(long vehicleModelId)
        {
            // A new DataConnHelper is made on each call, so nothing is kept from one model change
            // to the next.
            DataConnHelper dch = new DataConnHelper();
            // Every exception from building the request, calling the database, parsing or
            // converting is caught by the empty catch at the end. The caller gets no return value
            // or exception that tells success from failure.
            try
            {
                if (vehicleModelId > 0)
                {
                    // The request is a Mst element holding one MstData element, with the model id
                    // in its MstId attribute.
                    XElement xelement = new XElement("Mst",
                    new XElement("MstData", new XAttribute("MstId", vehicleModelId)));
                    // The stored procedure and the transaction type are both passed by enum member
                    // name through ToString. Renaming either enum member changes the text sent to
                    // the database.
                    var results = dch.GetResultFromDataBase(SPName.spGetAutoMstPropertiesBySPType.ToString(), xelement, TransType.AutoMstGetProperties.ToString());
                    // An empty or null result leaves all body properties as they were.
                    if (!string.IsNullOrEmpty(results))
                    {
                        // XElement.Parse needs exactly one root element. Malformed text throws an
                        // XmlException, which the catch below absorbs before any body property is
                        // assigned.
                        XElement xelementres = XElement.Parse(results);
                        // Elements() returns only the direct child elements of the root, in
                        // document order. Deeper elements are not visited, and a root with no
                        // children assigns nothing.
                        var v = from c in xelementres.Elements()
                                select c;
                        // Every child element is applied in turn, so when several come back, the
                        // last one's values stay.
                        foreach (var item in v)
                        {
                            // Each property is read from the attribute named here, not from one
                            // with a matching name. Convert.ToDecimal parses with the current
                            // culture's number format. A missing attribute or an unparsable number
                            // throws partway through the loop. Properties already assigned keep
                            // their new values; the rest keep their old ones.
                            UnladenWeight = Convert.ToDecimal(item.Attribute("SubName").Value);
                            BodyType = item.Attribute("LocationOfRTA").Value;
                            FrontA = item.Attribute("VehicleKey").Value;
                            RearA = item.Attribute("Hypothecation").Value;
                            OtherAxle = item.Attribute("CubicCapacity").Value;
                            TandemAxle = item.Attribute("FuelUsed").Value;
                        }
                    }
                }
            }
            catch
            {

            }
        }
        /// <summary>
        /// Sets MRP and Rate from the vehicle model's rate list. The entry used is the latest one
        /// whose EffectiveFrom is not after the header date and whose price list matches the
        /// header's. Example: entries effective from day 10 at 100 and from day 40 at 110, with a
        /// header date of day 30, give 100. Only MRP and Rate are assigned here; DiscRate and Disc
        /// keep their values.
        /// </summary>
        public void SetRateMRPAndDiscRateByChangeOfProductOrUnit()
        {
            // The comparison below uses the full DateTime, time of day included. An entry whose
            // EffectiveFrom falls later on the same day than this value is not yet treated as in
            // effect.
            DateTime dat = _viewModel._headerData.Date;
            // The list is looked up by VehicleModel.Id even when this runs after a Product change.
            // A new product takes its rate from the current vehicle model.
            var rateDataList = lh.GetVehicleModelRatesListByVehicleModelId(VehicleModel.Id);
            if (rateDataList != null && rateDataList.Count > 0)
            {
                // OrderByDescending is a stable sort. When two entries share the same
                // EffectiveFrom, the one that comes first in the returned list is the one used.
                var rateDataListFilteredByDateAndPriceList = rateDataList
                    .OrderByDescending(rd => rd.EffectiveFrom)
                    .Where(rd => rd.EffectiveFrom <= dat)
                    .Where(rd => rd.PriceList.Id.Equals(_viewModel._headerData.PriceList.Id));
                // The query is deferred, so the sort and both filters run here, once. The header's
                // PriceList.Id is read for each entry during this call, and every entry's
                // PriceList must be non-null for the comparison.
                var rateDataListFilteredByDateAndPriceListList = rateDataListFilteredByDateAndPriceList.ToList();

                // Example: entries from day 10 on price list 1 at 100 and from day 20 on price
                // list 2 at 120, with header date day 30 and price list 1, give 100. The newer
                // entry is skipped because its price list differs.
                if (rateDataListFilteredByDateAndPriceListList.Count > 0)
                {
                    // MRP is assigned before Rate. The MRP branch first computes MRPMinusRate
                    // against the old Rate, then the Rate assignment recomputes all MRP-derived
                    // values, Gross, AssVal and Net, so everything ends up consistent with the new
                    // pair.
                    MRP = rateDataListFilteredByDateAndPriceListList[0].MRP;
                    Rate = rateDataListFilteredByDateAndPriceListList[0].Rate;
                }
                else
                {
                    // With no entry for this date and price list, both become 0. Through the Rate
                    // branch, that also brings Gross, AssVal and Net down to what the discounts
                    // and taxes leave.
                    MRP = 0;
                    Rate = 0;
                }
            }
            else
            {
                // An empty or null rate list is treated the same as having no matching entry.
                MRP = 0;
                Rate = 0;
            }
        }
        /// <summary>
        /// Returns the taxable base of the line; the header's Inclusive flag is read on every call.
        /// In inclusive mode the discount comes from DiscRate and the VAT and CST rates are taken
        /// back out of Gross. Example: Gross 11800, DiscRate 10, VATRate 18 and CSTRate 0 give
        /// 10620 * 100 / 118 = 9000. Disc and AddlDisc play no part in that mode. In exclusive mode
        /// only the amounts Disc and AddlDisc count. Example: Gross 10000, Disc 500 and AddlDisc
        /// 200 give 9300. If VATRate + CSTRate is -100, the decimal division throws
        /// DivideByZeroException.
        /// </summary>
        private decimal GetAssessableValue()
        {
            // Switching the header between inclusive and exclusive changes nothing on existing
            // rows. Each row picks up the new mode only when one of its own inputs next changes.
            if (_viewModel._headerData.Inclusive)
                return (Gross - (Gross * DiscRate / 100)) * 100 / (100 + VATRate + CSTRate);
            else
                return Gross - (Disc + AddlDisc);
        }

        /// <summary>
        /// Computes the line gross. The login option decides whether the quantity is Qty or
        /// QtyInBase. At the only call in this class, QtyInBase has just been set equal to Qty, so
        /// both choices give Qty * Rate there.
        /// </summary>
        private decimal GetGross()
        {
            // LoginUserOptions is read on each call, so one setting applies to every row, and
            // whichever quantity it selects is read at the moment Gross is computed. Example: Qty
            // 3 and Rate 200 give 600.
            if (LoginUserOptions.CalculateRateOnBaseQtyInSales)
                return QtyInBase * Rate;
            else
                return Qty * Rate;
        }
        /// <summary>
        /// Backing value for MRP less Rate. In this class it is written only by the Qty, Rate and
        /// MRP branches.
        /// </summary>
        private decimal mrpMinusRate = 0;
        /// <summary>
        /// Has no branch in FirePropertyChanged. A value assigned from outside stays until the next
        /// MRP, Qty or Rate change recomputes it.
        /// </summary>
        public decimal MRPMinusRate
        {
            get
            {
                return mrpMinusRate;
            }
            set
            {
                mrpMinusRate = value;
                FirePropertyChanged("MRPMinusRate");
            }
        }
        private decimal mrpAmountMinusGross = 0;
        /// <summary>
        /// Holds MRPAmount less Gross as of the last Qty, Rate or MRP change. Assigning Gross
        /// directly does not update it.
        /// </summary>
        public decimal MRPAmountMinusGross
        {
            get
            {
                return mrpAmountMinusGross;
            }
            set
            {
                mrpAmountMinusGross = value;
                FirePropertyChanged("MRPAmountMinusGross");
            }
        }
        #region internal properties
        /// <summary>
        /// Backing field for Product, read directly as product in the Product branch. It starts as
        /// an empty record, so Product is non-null before anything is selected.
        /// </summary>
        private ItemMstData product = new ItemMstData();
        /// <summary>
        /// Backing field for Party. It starts as an empty record, so the party lookups can read
        /// Party.BaseData even before a party is chosen.
        /// </summary>
        private PartyMstData party = new PartyMstData();
        /// <summary>
        /// Set from the local clock when the row is built. It is separate from the header Date that
        /// the rate lookup compares against.
        /// </summary>
        private DateTime date = DateTime.Now;
        private string remarks = string.Empty;
        private string refBillNo = string.Empty;
        private CommonMstData voucherType = new CommonMstData();
        /// <summary>
        /// refBillDate, lrDate, dueDate and expiryDate, like date, each read the clock separately
        /// at construction, so they are not guaranteed to hold the same instant.
        /// </summary>
        private DateTime refBillDate = DateTime.Now;
        private string lrNo = string.Empty;
        private DateTime lrDate = DateTime.Now;
        private string broker = string.Empty;
        private string waybill = string.Empty;
        private string vehicle = string.Empty;
        private string driver = string.Empty;
        private CommonMstData agent = new CommonMstData();
        private CommonMstData transporter = new CommonMstData();
        private DateTime dueDate = DateTime.Now;
        private CommonMstData division = new CommonMstData();
        private CommonMstData reason = new CommonMstData();
        private CommonMstData costCentre = new CommonMstData();
        private string narration2 = string.Empty;
        private string narration3 = string.Empty;
        private PartyMstData financerAccount = new PartyMstData();
        private decimal financerAmount = 0;
        private decimal roundOffAmount = 0;
        private DateTime expiryDate = DateTime.Now;
        private string narration1 = string.Empty;
        private string partyName = string.Empty;
        private string partyAddress1 = string.Empty;
        private string partyAddress2 = string.Empty;
        private string partyAddress3 = string.Empty;
        private string partyCity = string.Empty;
        private string partyState = string.Empty;
        private string partyCountry = string.Empty;
        private string partyPIN = string.Empty;
        private string partyMobileNo = string.Empty;
        private string partyAltMobileNo = string.Empty;
        private string partyOfficeNo = string.Empty;
        private string partyResidenceNo = string.Empty;
        private string partyContactPerson = string.Empty;
        private string partyEmail = string.Empty;
        private string partyAltEmail = string.Empty;
        private string partySecAddress1 = string.Empty;
        private string partySecAddress2 = string.Empty;
        private string partySecAddress3 = string.Empty;
        private string partySecCity = string.Empty;
        private string partySecState = string.Empty;
        private string partySecCountry = string.Empty;
        private string partySecPIN = string.Empty;
        private string partySecMobileNo = string.Empty;
        private string partySecAltMobileNo = string.Empty;
        private string partySecOfficeNo = string.Empty;
        private string partySecResidenceNo = string.Empty;
        private string partySecContactPerson = string.Empty;
        private string partySecEmail = string.Empty;
        private string partySecAltEmail = string.Empty;
        private string partyPAN = string.Empty;
        private string partyTIN = string.Empty;
        private string partyGST = string.Empty;
        private string partyCST = string.Empty;
        private string partyLicenceNo = string.Empty;
        private string partyCENo = string.Empty;
        private string partyCEDivision = string.Empty;
        private string partyGroup = string.Empty;
        private string mobileNo = string.Empty;
        private string code = string.Empty;
        private string jbDescription = string.Empty;
        private string address = string.Empty;
        private string phoneNo = string.Empty;
        private string email = string.Empty;
        private string errorLabel = string.Empty;
        private PartyMstData account = new PartyMstData();
        private string variable1 = string.Empty;
        private string variable2 = string.Empty;
        private string variable3 = string.Empty;
        private string variable4 = string.Empty;
        private string variable5 = string.Empty;
        private MstType vehicleGroup = new MstType();
        private string hSN = string.Empty;
        private MstType customerGroup = new MstType();
        private string toolTip = string.Empty;
        private decimal addlDiscRate = 0;
        private decimal addlDisc = 0;
        private decimal stRate = 0;
        private decimal st = 0;
        private decimal edCessRate = 0;
        private decimal edCess = 0;
        private decimal shEdCessRate = 0;
        private decimal shEdCess = 0;
        private string name = string.Empty;
        private string lastName = string.Empty;
        private int age = 0;
        private string address1 = string.Empty;
        private string address2 = string.Empty;
        private string city = string.Empty;
        private string pIN = string.Empty;
        private string phone = string.Empty;
        private string comingFrom = string.Empty;
        private decimal customerAmount = 0;
        private string pendingVNo = string.Empty;
        private decimal pendingQty = 0;
        private decimal pendingBalanceQty = 0;
        private decimal cf = 0;
        /// <summary>
        /// A new row starts at one unit, so a rate lookup on its own gives Gross equal to Rate.
        /// </summary>
        private decimal qty = 1;
        /// <summary>
        /// Starts at 0 while qty starts at 1. The two only match after the first Qty or Rate change
        /// copies Qty across.
        /// </summary>
        private decimal qtyInBase = 0;
        private decimal mrp = 0;
        private decimal mrpAmount = 0;
        private decimal rate = 0;
        private decimal gross = 0;
        private decimal discRate = 0;
        private decimal disc = 0;
        private decimal grossMinusDisc = 0;
        /// <summary>
        /// Rounded to two places whenever this class assigns it. A value assigned from outside is
        /// stored as given.
        /// </summary>
        private decimal assVal = 0;
        private decimal vatRate = 0;
        private decimal vat = 0;
        private decimal cstRate = 0;
        private decimal cst = 0;
        /// <summary>
        /// Set in this class only by the AssVal, VAT and CST branches, and always rounded to two
        /// places there.
        /// </summary>
        private decimal net = 0;
        private string description = string.Empty;
        private decimal balance = 0;
        private string productGroup = string.Empty;
        private CommonMstData color = new CommonMstData();
        private CommonMstData size = new CommonMstData();
        private CommonMstData unit = new CommonMstData();
        private PartyMstData contraAccount = new PartyMstData();
        private CommonMstData location = new CommonMstData();
        private CommonMstData executive = new CommonMstData();
        /// <summary>
        /// Starts as an empty record, so the rate lookup run by the Product branch can read
        /// VehicleModel.Id before any model has been chosen.
        /// </summary>
        private CommonMstData vehicleModel = new CommonMstData();
        private string lineInfo = string.Empty;
        private string narration = string.Empty;
        private int pendingTypeId;
        private long pendingId;
        private CommonMstData vehicleType = new CommonMstData();
        private decimal unladenWeight = 0;
        private string bodyType = string.Empty;
        private string frontA = string.Empty;
        private string rearA = string.Empty;
        private string otherAxle = string.Empty;
        private string tandemAxle = string.Empty;
        /// <summary>
        /// Filled from the product's base-unit record in the Product branch. It has no branch of
        /// its own, so it feeds no calculation here.
        /// </summary>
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
        /// The first chassis row feeds the nominee, insurance and chassis getters below. Nothing in
        /// this class raises a change for those getter names, so bindings on them update only when
        /// something else re-reads them.
        /// </summary>
        public ObservableCollection<ImportChassisData> ChassisDataSource = new ObservableCollection<ImportChassisData>();

        /// <summary>
        /// An assignment of null is swapped for a new MstType by FirePropertyChanged, after
        /// listeners have already been told about the null.
        /// </summary>
        public MstType VehicleGroup
        {
            get
            { return vehicleGroup; }
            set
            {
                vehicleGroup = value;
                FirePropertyChanged("VehicleGroup");
            }
        }
        public MstType CustomerGroup
        {
            get
            { return customerGroup; }
            set
            {
                customerGroup = value;
                FirePropertyChanged("CustomerGroup");
            }
        }
        /// <summary>
        /// Variable1 to Variable5 are notifying strings only. No branch reads them or derives
        /// anything from them.
        /// </summary>
        public string Variable1
        {
            get
            {
                return variable1;
            }
            set
            {
                variable1 = value;
                FirePropertyChanged("Variable1");
            }
        }
        public string Variable2
        {
            get
            {
                return variable2;
            }
            set
            {
                variable2 = value;
                FirePropertyChanged("Variable2");
            }
        }
        public string Variable3
        {
            get
            {
                return variable3;
            }
            set
            {
                variable3 = value;
                FirePropertyChanged("Variable3");
            }
        }
        public string Variable4
        {
            get
            {
                return variable4;
            }
            set
            {
                variable4 = value;
                FirePropertyChanged("Variable4");
            }
        }
        public string Variable5
        {
            get
            {
                return variable5;
            }
            set
            {
                variable5 = value;
                FirePropertyChanged("Variable5");
            }
        }
        /// <summary>
        /// Choosing an account only replaces null. None of the party address or registration
        /// lookups run for it.
        /// </summary>
        public PartyMstData Account
        {
            get
            {
                return account;
            }
            set
            {
                account = value;
                FirePropertyChanged("Account");
            }
        }
        /// <summary>
        /// Nothing in this class writes ErrorLabel or ToolTip. They change only when callers assign
        /// them.
        /// </summary>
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
        /// <summary>
        /// Filled with the party's group name when the party has a main address record, and read by
        /// nothing else in this class.
        /// </summary>
        public string PartyGroup
        {
            get
            {
                return partyGroup;
            }
            set
            {
                partyGroup = value;
                FirePropertyChanged("PartyGroup");
            }
        }
        /// <summary>
        /// Holds the first line of the main address, the same text that goes into PartyAddress1.
        /// </summary>
        public string Address
        {
            get
            {
                return address;
            }
            set
            {
                address = value;
                FirePropertyChanged("Address");
            }
        }
        public string JbDescription
        {
            get
            {
                return jbDescription;
            }
            set
            {
                jbDescription = value;
                FirePropertyChanged("JbDescription");
            }
        }
        public string PhoneNo
        {
            get
            {
                return phoneNo;
            }
            set
            {
                phoneNo = value;
                FirePropertyChanged("PhoneNo");
            }
        }
        public string PartyName
        {
            get
            {
                return partyName;
            }
            set
            {
                partyName = value;
                FirePropertyChanged("PartyName");
            }
        }
        public string PartyAddress1
        {
            get
            {
                return partyAddress1;
            }
            set
            {
                partyAddress1 = value;
                FirePropertyChanged("PartyAddress1");
            }
        }
        public string PartyAddress2
        {
            get
            {
                return partyAddress2;
            }
            set
            {
                partyAddress2 = value;
                FirePropertyChanged("PartyAddress2");
            }
        }
        public string PartyAddress3
        {
            get
            {
                return partyAddress3;
            }
            set
            {
                partyAddress3 = value;
                FirePropertyChanged("PartyAddress3");
            }
        }
        public string PartyCity
        {
            get
            {
                return partyCity;
            }
            set
            {
                partyCity = value;
                FirePropertyChanged("PartyCity");
            }
        }
        public string PartyState
        {
            get
            {
                return partyState;
            }
            set
            {
                partyState = value;
                FirePropertyChanged("PartyState");
            }
        }
        public string PartyCountry
        {
            get
            {
                return partyCountry;
            }
            set
            {
                partyCountry = value;
                FirePropertyChanged("PartyCountry");
            }
        }
        public string PartyMobileNo
        {
            get
            {
                return partyMobileNo;
            }
            set
            {
                partyMobileNo = value;
                FirePropertyChanged("PartyMobileNo");
            }
        }
        public string PartyAltMobileNo
        {
            get
            {
                return partyAltMobileNo;
            }
            set
            {
                partyAltMobileNo = value;
                FirePropertyChanged("PartyAltMobileNo");
            }
        }
        public string PartyPIN
        {
            get
            {
                return partyPIN;
            }
            set
            {
                partyPIN = value;
                FirePropertyChanged("PartyPIN");
            }
        }
        public string PartyOfficeNo
        {
            get
            {
                return partyOfficeNo;
            }
            set
            {
                partyOfficeNo = value;
                FirePropertyChanged("PartyOfficeNo");
            }
        }
        public string PartyResidenceNo
        {
            get
            {
                return partyResidenceNo;
            }
            set
            {
                partyResidenceNo = value;
                FirePropertyChanged("PartyResidenceNo");
            }
        }
        public string PartyContactPerson
        {
            get
            {
                return partyContactPerson;
            }
            set
            {
                partyContactPerson = value;
                FirePropertyChanged("PartyContactPerson");
            }
        }
        public string PartyEmail
        {
            get
            {
                return partyEmail;
            }
            set
            {
                partyEmail = value;
                FirePropertyChanged("PartyEmail");
            }
        }
        public string PartyAltEmail
        {
            get
            {
                return partyAltEmail;
            }
            set
            {
                partyAltEmail = value;
                FirePropertyChanged("PartyAltEmail");
            }
        }
        /// <summary>
        /// The PartySec fields are written only by the delivery-address block, and nothing else in
        /// this class reads them.
        /// </summary>
        public string PartySecAddress1
        {
            get
            {
                return partySecAddress1;
            }
            set
            {
                partySecAddress1 = value;
                FirePropertyChanged("PartySecAddress1");
            }
        }
        public string PartySecAddress2
        {
            get
            {
                return partySecAddress2;
            }
            set
            {
                partySecAddress2 = value;
                FirePropertyChanged("PartySecAddress2");
            }
        }
        public string PartySecAddress3
        {
            get
            {
                return partySecAddress3;
            }
            set
            {
                partySecAddress3 = value;
                FirePropertyChanged("PartySecAddress3");
            }
        }
        public string PartySecCity
        {
            get
            {
                return partySecCity;
            }
            set
            {
                partySecCity = value;
                FirePropertyChanged("PartySecCity");
            }
        }
        public string PartySecState
        {
            get
            {
                return partySecState;
            }
            set
            {
                partySecState = value;
                FirePropertyChanged("PartySecState");
            }
        }
        public string PartySecCountry
        {
            get
            {
                return partySecCountry;
            }
            set
            {
                partySecCountry = value;
                FirePropertyChanged("PartySecCountry");
            }
        }
        public string PartySecMobileNo
        {
            get
            {
                return partySecMobileNo;
            }
            set
            {
                partySecMobileNo = value;
                FirePropertyChanged("PartySecMobileNo");
            }
        }
        public string PartySecAltMobileNo
        {
            get
            {
                return partySecAltMobileNo;
            }
            set
            {
                partySecAltMobileNo = value;
                FirePropertyChanged("PartySecAltMobileNo");
            }
        }
        public string PartySecPIN
        {
            get
            {
                return partySecPIN;
            }
            set
            {
                partySecPIN = value;
                FirePropertyChanged("PartySecPIN");
            }
        }
        public string PartySecOfficeNo
        {
            get
            {
                return partySecOfficeNo;
            }
            set
            {
                partySecOfficeNo = value;
                FirePropertyChanged("PartySecOfficeNo");
            }
        }
        public string PartySecResidenceNo
        {
            get
            {
                return partySecResidenceNo;
            }
            set
            {
                partySecResidenceNo = value;
                FirePropertyChanged("PartySecResidenceNo");
            }
        }
        public string PartySecContactPerson
        {
            get
            {
                return partySecContactPerson;
            }
            set
            {
                partySecContactPerson = value;
                FirePropertyChanged("PartySecContactPerson");
            }
        }
        public string PartySecEmail
        {
            get
            {
                return partySecEmail;
            }
            set
            {
                partySecEmail = value;
                FirePropertyChanged("PartySecEmail");
            }
        }
        public string PartySecAltEmail
        {
            get
            {
                return partySecAltEmail;
            }
            set
            {
                partySecAltEmail = value;
                FirePropertyChanged("PartySecAltEmail");
            }
        }
        /// <summary>
        /// PartyPAN through PartyCEDivision are copied from the registration record as strings. No
        /// branch reacts to them.
        /// </summary>
        public string PartyPAN
        {
            get
            {
                return partyPAN;
            }
            set
            {
                partyPAN = value;
                FirePropertyChanged("PartyPAN");
            }
        }
        public string PartyTIN
        {
            get
            {
                return partyTIN;
            }
            set
            {
                partyTIN = value;
                FirePropertyChanged("PartyTIN");
            }
        }
        public string PartyGST
        {
            get
            {
                return partyGST;
            }
            set
            {
                partyGST = value;
                FirePropertyChanged("PartyGST");
            }
        }
        public string PartyCST
        {
            get
            {
                return partyCST;
            }
            set
            {
                partyCST = value;
                FirePropertyChanged("PartyCST");
            }
        }
        public string PartyLicenceNo
        {
            get
            {
                return partyLicenceNo;
            }
            set
            {
                partyLicenceNo = value;
                FirePropertyChanged("PartyLicenceNo");
            }
        }
        public string PartyCENo
        {
            get
            {
                return partyCENo;
            }
            set
            {
                partyCENo = value;
                FirePropertyChanged("PartyCENo");
            }
        }
        public string PartyCEDivision
        {
            get
            {
                return partyCEDivision;
            }
            set
            {
                partyCEDivision = value;
                FirePropertyChanged("PartyCEDivision");
            }
        }
        public string Narration1
        {
            get
            {
                return narration1;
            }
            set
            {
                narration1 = value;
                FirePropertyChanged("Narration1");
            }
        }
        public decimal AddlDiscRate
        {
            get
            {
                return addlDiscRate;
            }
            set
            {
                addlDiscRate = value;
                FirePropertyChanged("AddlDiscRate");
            }
        }
        public decimal AddlDisc
        {
            get
            {
                return addlDisc;
            }
            set
            {
                addlDisc = value;
                FirePropertyChanged("AddlDisc");
            }
        }
        public decimal STRate
        {
            get
            {
                return stRate;
            }
            set
            {
                stRate = value;
                FirePropertyChanged("STRate");
            }
        }
        public decimal ST
        {
            get
            {
                return st;
            }
            set
            {
                st = value;
                FirePropertyChanged("ST");
            }
        }
        public decimal EdCessRate
        {
            get
            {
                return edCessRate;
            }
            set
            {
                edCessRate = value;
                FirePropertyChanged("EdCessRate");
            }
        }
        /// <summary>
        /// EdCess and SHEdCess have no branch and are not added into Net. Net uses only the
        /// assessable value, VAT and CST.
        /// </summary>
        public decimal EdCess
        {
            get
            {
                return edCess;
            }
            set
            {
                edCess = value;
                FirePropertyChanged("EdCess");
            }
        }
        public decimal SHEdCessRate
        {
            get
            {
                return shEdCessRate;
            }
            set
            {
                shEdCessRate = value;
                FirePropertyChanged("SHEdCessRate");
            }
        }
        public decimal SHEdCess
        {
            get
            {
                return shEdCess;
            }
            set
            {
                shEdCess = value;
                FirePropertyChanged("SHEdCess");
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
        /// <summary>
        /// The setter of ExpiryDate raises only ExpiryDate, so a binding on this string form is not
        /// told when the date changes. The same holds for DueDateAsString, LRDateAsString,
        /// RefBillDateAsString and the two forms of Date.
        /// </summary>
        public string ExpiryDateAsString
        {
            get
            {
                return expiryDate.ToString("yyyy-MM-dd");
            }
        }
        /// <summary>
        /// RoundOffAmount is not applied to Net or AssVal in this class. Those values are rounded
        /// with Math.Round in their own branches.
        /// </summary>
        public decimal RoundOffAmount
        {
            get
            {
                return roundOffAmount;
            }
            set
            {
                roundOffAmount = value;
                FirePropertyChanged("RoundOffAmount");
            }
        }
        public string MobileNo
        {
            get
            {
                return mobileNo;
            }
            set
            {
                mobileNo = value;
                FirePropertyChanged("MobileNo");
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
        public string LastName
        {
            get
            {
                return lastName;
            }
            set
            {
                lastName = value;
                FirePropertyChanged("LastName");
            }
        }
        /// <summary>
        /// Age is a value stored on the row. NomineeAge below is read from the first chassis row
        /// instead.
        /// </summary>
        public int Age
        {
            get
            {
                return age;
            }
            set
            {
                age = value;
                FirePropertyChanged("Age");
            }
        }
        public int NomineeAge
        {
            get
            {
                // These values come only from the first chassis row and need its CRMData. With no
                // rows or no CRMData, the getter returns 0 or an empty string.
                if (ChassisDataSource != null && ChassisDataSource.Count > 0 && ChassisDataSource[0].CRMData != null)
                    return ChassisDataSource[0].CRMData.NomineeAge;
                else
                {
                    return 0;
                }
            }
        }
        public string NomineeRelation
        {
            get
            {
                if (ChassisDataSource != null && ChassisDataSource.Count > 0 && ChassisDataSource[0].CRMData != null)
                    return ChassisDataSource[0].CRMData.NomineeRelation;
                else
                {
                    return string.Empty;
                }
            }
        }
        public string NomineeName
        {
            get
            {
                if (ChassisDataSource != null && ChassisDataSource.Count > 0 && ChassisDataSource[0].CRMData != null)
                    return ChassisDataSource[0].CRMData.NomineeName;
                else
                {
                    return string.Empty;
                }
            }
        }
        public string InsurancePolicyNo
        {
            get
            {
                if (ChassisDataSource != null && ChassisDataSource.Count > 0 && ChassisDataSource[0].CRMData != null)
                    return ChassisDataSource[0].CRMData.InsurancePolicyNo;
                else
                {
                    return string.Empty;
                }
            }
        }
        public string InsuranceInfo1
        {
            get
            {
                if (ChassisDataSource != null && ChassisDataSource.Count > 0 && ChassisDataSource[0].CRMData != null)
                    return ChassisDataSource[0].CRMData.InsuranceInfo1;
                else
                {
                    return string.Empty;
                }
            }
        }
        public string InsuranceInfo2
        {
            get
            {
                if (ChassisDataSource != null && ChassisDataSource.Count > 0 && ChassisDataSource[0].CRMData != null)
                    return ChassisDataSource[0].CRMData.InsuranceInfo2;
                else
                {
                    return string.Empty;
                }
            }
        }
        /// <summary>
        /// InsuranceValue and InsurancePremium fall back to 0. A caller cannot tell that fallback
        /// from a real zero stored in CRMData.
        /// </summary>
        public decimal InsuranceValue
        {
            get
            {
                if (ChassisDataSource != null && ChassisDataSource.Count > 0 && ChassisDataSource[0].CRMData != null)
                    return ChassisDataSource[0].CRMData.InsuranceValue;
                else
                {
                    return 0;
                }
            }
        }
        public decimal InsurancePremium
        {
            get
            {
                if (ChassisDataSource != null && ChassisDataSource.Count > 0 && ChassisDataSource[0].CRMData != null)
                    return ChassisDataSource[0].CRMData.InsurancePremium;
                else
                {
                    return 0;
                }
            }
        }
        public int AvgConsumptionPerDay
        {
            get
            {
                if (ChassisDataSource != null && ChassisDataSource.Count > 0 && ChassisDataSource[0].CRMData != null)
                    return ChassisDataSource[0].CRMData.AvgConsumptionPerDay;
                else
                {
                    return 0;
                }
            }
        }
        public DateTime InsuranceDueDate
        {
            get
            {
                if (ChassisDataSource != null && ChassisDataSource.Count > 0 && ChassisDataSource[0].CRMData != null)
                    return ChassisDataSource[0].CRMData.InsuranceDueDate;
                else
                {
                    // With no chassis data, the session's default date is returned instead of
                    // DateTime.MinValue. The string form below uses the same fallback.
                    return TalleTor.Constants.LoginUserSession._defaultDate;
                }
            }
        }
        /// <summary>
        /// Falls back to the session default date in the same format, so an empty chassis list
        /// still yields a date string of the same shape.
        /// </summary>
        public string InsuranceDueDateAsyyyyMMdd
        {
            get
            {
                if (ChassisDataSource != null && ChassisDataSource.Count > 0 && ChassisDataSource[0].CRMData != null)
                    return ChassisDataSource[0].CRMData.InsuranceDueDate.ToString("yyyy-MM-dd");
                else
                {
                    return TalleTor.Constants.LoginUserSession._defaultDate.ToString("yyyy-MM-dd");
                }
            }
        }
        public string InsuranceType
        {
            get
            {
                if (ChassisDataSource != null && ChassisDataSource.Count > 0 && ChassisDataSource[0].CRMData != null)
                    return ChassisDataSource[0].CRMData.InsuranceType;
                else
                {
                    return string.Empty;
                }
            }
        }
        public string InsuranceCompany
        {
            get
            {
                if (ChassisDataSource != null && ChassisDataSource.Count > 0 && ChassisDataSource[0].CRMData != null)
                    return ChassisDataSource[0].CRMData.InsuranceCompany;
                else
                {
                    return string.Empty;
                }
            }
        }
        public string TemporaryRegNo
        {
            get
            {
                // The chassis-level getters from here on need only a first row; CRMData is not
                // consulted.
                if (ChassisDataSource != null && ChassisDataSource.Count > 0)
                    return ChassisDataSource[0].TemporaryRegNo;
                else
                {
                    return string.Empty;
                }
            }
        }
        public string NewChassisNo
        {
            get
            {
                if (ChassisDataSource != null && ChassisDataSource.Count > 0)
                    return ChassisDataSource[0].NewChassisNo;
                else
                {
                    return string.Empty;
                }
            }
        }
        /// <summary>
        /// Takes the first chassis row's Disc. It is separate from this row's Disc property and
        /// does not enter GetAssessableValue or Net.
        /// </summary>
        public int VehicleDisc
        {
            get
            {
                if (ChassisDataSource != null && ChassisDataSource.Count > 0)
                    return ChassisDataSource[0].Disc;
                else
                {
                    return 0;
                }
            }
        }
        public int AutoStart
        {
            get
            {
                if (ChassisDataSource != null && ChassisDataSource.Count > 0)
                    return ChassisDataSource[0].AutoStart;
                else
                {
                    return 0;
                }
            }
        }
        public string KeyNo
        {
            get
            {
                if (ChassisDataSource != null && ChassisDataSource.Count > 0)
                    return ChassisDataSource[0].KeyNo;
                else
                {
                    return string.Empty;
                }
            }
        }
        public string WheelType
        {
            get
            {
                if (ChassisDataSource != null && ChassisDataSource.Count > 0)
                    return ChassisDataSource[0].WheelType;
                else
                {
                    return string.Empty;
                }
            }
        }
        public string BatteryNo
        {
            get
            {
                if (ChassisDataSource != null && ChassisDataSource.Count > 0)
                    return ChassisDataSource[0].BatteryNo;
                else
                {
                    return string.Empty;
                }
            }
        }
        public string BatteryMake
        {
            get
            {
                if (ChassisDataSource != null && ChassisDataSource.Count > 0)
                    return ChassisDataSource[0].BatteryMake;
                else
                {
                    return string.Empty;
                }
            }
        }
        public DateTime ManufacturingDate
        {
            get
            {
                if (ChassisDataSource != null && ChassisDataSource.Count > 0)
                    return ChassisDataSource[0].ManufacturingDate;
                else
                {
                    // With no chassis rows, this falls back to the session's default date.
                    return TalleTor.Constants.LoginUserSession._defaultDate;
                }
            }
        }
        public string ManufacturingDateAsyyyyMMdd
        {
            get
            {
                if (ChassisDataSource != null && ChassisDataSource.Count > 0)
                    return ChassisDataSource[0].ManufacturingDate.ToString("yyyy-MM-dd");
                else
                {
                    return TalleTor.Constants.LoginUserSession._defaultDate.ToString("yyyy-MM-dd");
                }
            }
        }
        public string EngineNo
        {
            get
            {
                if (ChassisDataSource != null && ChassisDataSource.Count > 0)
                    return ChassisDataSource[0].EngineNo;
                else
                {
                    return string.Empty;
                }
            }
        }
        /// <summary>
        /// Only the first chassis row's number is returned, even when ChassisDataSource holds
        /// several rows.
        /// </summary>
        public string ChassisNoForPrint
        {
            get
            {
                if (ChassisDataSource != null && ChassisDataSource.Count > 0)
                    return ChassisDataSource[0].ChassisNo;
                else
                {
                    return string.Empty;
                }
            }
        }
        /// <summary>
        /// Address1, Address2, City, PIN and Phone are separate from Address and the Party fields.
        /// Nothing in this class assigns them.
        /// </summary>
        public string Address1
        {
            get
            {
                return address1;
            }
            set
            {
                address1 = value;
                FirePropertyChanged("Address1");
            }
        }
        public string Address2
        {
            get
            {
                return address2;
            }
            set
            {
                address2 = value;
                FirePropertyChanged("Address2");
            }
        }
        public string City
        {
            get
            {
                return city;
            }
            set
            {
                city = value;
                FirePropertyChanged("City");
            }
        }
        public string PIN
        {
            get
            {
                return pIN;
            }
            set
            {
                pIN = value;
                FirePropertyChanged("PIN");
            }
        }
        public string Phone
        {
            get
            {
                return phone;
            }
            set
            {
                phone = value;
                FirePropertyChanged("Phone");
            }
        }
        public string Email
        {
            get
            {
                return email;
            }
            set
            {
                email = value;
                FirePropertyChanged("Email");
            }
        }
        public string ComingFrom
        {
            get
            {
                return comingFrom;
            }
            set
            {
                comingFrom = value;
                FirePropertyChanged("ComingFrom");
            }
        }
        /// <summary>
        /// FinancerAmount and CustomerAmount have no branch and are not part of Net.
        /// </summary>
        public decimal FinancerAmount
        {
            get
            {
                return financerAmount;
            }
            set
            {
                financerAmount = value;
                FirePropertyChanged("FinancerAmount");
            }
        }
        public decimal CustomerAmount
        {
            get
            {
                return customerAmount;
            }
            set
            {
                customerAmount = value;
                FirePropertyChanged("CustomerAmount");
            }
        }
        public PartyMstData FinancerAccount
        {
            get
            {
                return financerAccount;
            }
            set
            {
                financerAccount = value;
                FirePropertyChanged("FinancerAccount");
            }
        }
        public string Narration2
        {
            get
            {
                return narration2;
            }
            set
            {
                narration2 = value;
                FirePropertyChanged("Narration2");
            }
        }
        public string Narration3
        {
            get
            {
                return narration3;
            }
            set
            {
                narration3 = value;
                FirePropertyChanged("Narration3");
            }
        }
        public CommonMstData CostCentre
        {
            get
            {
                return costCentre;
            }
            set
            {
                costCentre = value;
                FirePropertyChanged("CostCentre");
            }
        }
        public CommonMstData Reason
        {
            get
            {
                return reason;
            }
            set
            {
                reason = value;
                FirePropertyChanged("Reason");
            }
        }
        public CommonMstData Division
        {
            get
            {
                return division;
            }
            set
            {
                division = value;
                FirePropertyChanged("Division");
            }
        }
        public DateTime DueDate
        {
            get
            {
                return dueDate;
            }
            set
            {
                dueDate = value;
                FirePropertyChanged("DueDate");
            }
        }
        public string DueDateAsString
        {
            get
            {
                return dueDate.ToString("yyyy-MM-dd");
            }
        }
        public CommonMstData Agent
        {
            get
            {
                return agent;
            }
            set
            {
                agent = value;
                FirePropertyChanged("Agent");
            }
        }
        public CommonMstData Transporter
        {
            get
            {
                return transporter;
            }
            set
            {
                transporter = value;
                FirePropertyChanged("Transporter");
            }
        }
        public string Driver
        {
            get
            {
                return driver;
            }
            set
            {
                driver = value;
                FirePropertyChanged("Driver");
            }
        }
        public string Vehicle
        {
            get
            {
                return vehicle;
            }
            set
            {
                vehicle = value;
                FirePropertyChanged("Vehicle");
            }
        }
        public string Waybill
        {
            get
            {
                return waybill;
            }
            set
            {
                waybill = value;
                FirePropertyChanged("Waybill");
            }
        }
        public string Broker
        {
            get
            {
                return broker;
            }
            set
            {
                broker = value;
                FirePropertyChanged("Broker");
            }
        }
        public DateTime LRDate
        {
            get
            {
                return lrDate;
            }
            set
            {
                lrDate = value;
                FirePropertyChanged("LRDate");
            }
        }
        public string LRDateAsString
        {
            get
            {
                return lrDate.ToString("yyyy-MM-dd");
            }
        }
        public string LRNo
        {
            get
            {
                return lrNo;
            }
            set
            {
                lrNo = value;
                FirePropertyChanged("LRNo");
            }
        }
        public DateTime RefBillDate
        {
            get
            {
                return refBillDate;
            }
            set
            {
                refBillDate = value;
                FirePropertyChanged("RefBillDate");
            }
        }
        public string RefBillDateAsString
        {
            get
            {
                return refBillDate.ToString("yyyy-MM-dd");
            }
        }
        public CommonMstData VoucherType
        {
            get
            {
                return voucherType;
            }
            set
            {
                voucherType = value;
                FirePropertyChanged("VoucherType");
            }
        }
        public string Remarks
        {
            get
            {
                return remarks;
            }
            set
            {
                remarks = value;
                FirePropertyChanged("Remarks");
            }
        }
        /// <summary>
        /// This is the row's own date. The rate lookup compares against the header's Date, so
        /// changing this value does not change which rate entry is picked.
        /// </summary>
        public DateTime Date
        {
            get
            {
                return date;
            }
            set
            {
                date = value;
                FirePropertyChanged("Date");
            }
        }
        /// <summary>
        /// Each assignment runs the three party lookups before the setter returns; an assignment of
        /// null runs them twice, first for the empty record and then again.
        /// </summary>
        public PartyMstData Party
        {
            get
            {
                return party;
            }
            set
            {
                party = value;
                FirePropertyChanged("Party");
            }
        }
        /// <summary>
        /// Both string forms use the "yyyy-MM-dd" custom format. It writes the year in the current
        /// culture's calendar.
        /// </summary>
        public string DateAsString
        {
            get
            {
                return date.ToString("yyyy-MM-dd");
            }
        }
        public string DateAsyyyyMMdd
        {
            get
            {
                return date.ToString("yyyy-MM-dd");
            }
        }
        public string RefBillNo
        {
            get
            {
                return refBillNo;
            }
            set
            {
                refBillNo = value;
                FirePropertyChanged("RefBillNo");
            }
        }
        /// <summary>
        /// Each assignment runs the preferences, base-unit and balance lookups and then resets MRP
        /// and Rate. Code that sets Rate and then Product loses the Rate it set.
        /// </summary>
        public ItemMstData Product
        {
            get
            {
                return product;
            }
            set
            {
                product = value;
                FirePropertyChanged("Product");
            }
        }
        public string Narration
        {
            get
            {
                return narration;
            }
            set
            {
                narration = value;
                FirePropertyChanged("Narration");
            }
        }
        /// <summary>
        /// Each assignment runs the stored-procedure body lookup and the rate lookup on the calling
        /// thread before the setter returns. The header date and price list should be in place
        /// first, since the rate lookup reads them.
        /// </summary>
        public CommonMstData VehicleModel
        {
            get
            {
                return vehicleModel;
            }
            set
            {
                vehicleModel = value;
                FirePropertyChanged("VehicleModel");
            }
        }
        public CommonMstData VehicleType
        {
            get
            {
                return vehicleType;
            }
            set
            {
                vehicleType = value;
                FirePropertyChanged("VehicleType");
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
        /// <summary>
        /// A snapshot taken when the product was chosen. It is not refreshed when the header
        /// branch, location or storage bin changes later.
        /// </summary>
        public decimal Balance
        {
            get
            {
                return balance;
            }
            set
            {
                balance = value;
                FirePropertyChanged("Balance");
            }
        }
        public CommonMstData Color
        {
            get
            {
                return color;
            }
            set
            {
                color = value;
                FirePropertyChanged("Color");
            }
        }
        public CommonMstData Size
        {
            get
            {
                return size;
            }
            set
            {
                size = value;
                FirePropertyChanged("Size");
            }
        }
        /// <summary>
        /// Filled only from the vehicle model's group name. The Product branch does not touch it.
        /// </summary>
        public string ProductGroup
        {
            get
            {
                return productGroup;
            }
            set
            {
                productGroup = value;
                FirePropertyChanged("ProductGroup");
            }
        }
        public PartyMstData ContraAccount
        {
            get
            {
                return contraAccount;
            }
            set
            {
                contraAccount = value;
                FirePropertyChanged("ContraAccount");
            }
        }
        /// <summary>
        /// Set by the Product branch, from preferences or the base unit. A Unit assignment by
        /// itself recalculates nothing.
        /// </summary>
        public CommonMstData Unit
        {
            get
            {
                return unit;
            }
            set
            {
                unit = value;
                FirePropertyChanged("Unit");
            }
        }
        /// <summary>
        /// PendingTypeId, PendingVNo, PendingId, PendingQty and PendingBalanceQty are notifying
        /// values only. No calculation in this class reads them.
        /// </summary>
        public int PendingTypeId
        {
            get
            {
                return pendingTypeId;
            }
            set
            {
                pendingTypeId = value;
                FirePropertyChanged("PendingTypeId");
            }
        }
        public string PendingVNo
        {
            get
            {
                return pendingVNo;
            }
            set
            {
                pendingVNo = value;
                FirePropertyChanged("PendingVNo");
            }
        }
        public long PendingId
        {
            get
            {
                return pendingId;
            }
            set
            {
                pendingId = value;
                FirePropertyChanged("PendingId");
            }
        }
        public decimal PendingQty
        {
            get
            {
                return pendingQty;
            }
            set
            {
                pendingQty = value;
                FirePropertyChanged("PendingQty");
            }
        }
        public decimal PendingBalanceQty
        {
            get
            {
                return pendingBalanceQty;
            }
            set
            {
                pendingBalanceQty = value;
                FirePropertyChanged("PendingBalanceQty");
            }
        }
        public decimal CF
        {
            get
            {
                return cf;
            }
            set
            {
                cf = value;
                FirePropertyChanged("CF");
            }
        }
        /// <summary>
        /// Qty shares the Rate branch. A change here recomputes Gross and AssVal, but leaves Disc
        /// as the amount already entered.
        /// </summary>
        public decimal Qty
        {
            get
            {
                return qty;
            }
            set
            {
                qty = value;
                FirePropertyChanged("Qty");
            }
        }
        /// <summary>
        /// Has no branch. The Qty and Rate branch overwrites it with Qty each time, so a value
        /// assigned directly lasts only until the next Qty or Rate change.
        /// </summary>
        public decimal QtyInBase
        {
            get
            {
                return qtyInBase;
            }
            set
            {
                qtyInBase = value;
                FirePropertyChanged("QtyInBase");
            }
        }
        public decimal MRP
        {
            get
            {
                return mrp;
            }
            set
            {
                mrp = value;
                FirePropertyChanged("MRP");
            }
        }
        /// <summary>
        /// A direct assignment is overwritten by the next MRP, Qty or Rate change.
        /// </summary>
        public decimal MRPAmount
        {
            get
            {
                return mrpAmount;
            }
            set
            {
                mrpAmount = value;
                FirePropertyChanged("MRPAmount");
            }
        }
        /// <summary>
        /// A Rate assignment runs the same recalculation as a Qty change: QtyInBase, row charges
        /// and deductions, Gross, GrossMinusDisc, AssVal, Net, footer, then the MRP values.
        /// </summary>
        public decimal Rate
        {
            get
            {
                return rate;
            }
            set
            {
                rate = value;
                FirePropertyChanged("Rate");
            }
        }
        /// <summary>
        /// There is no Gross branch. Assigning Gross directly leaves GrossMinusDisc, AssVal and Net
        /// unchanged until one of their inputs next changes.
        /// </summary>
        public decimal Gross
        {
            get
            {
                return gross;
            }
            set
            {
                gross = value;
                FirePropertyChanged("Gross");
            }
        }
        public decimal DiscRate
        {
            get
            {
                return discRate;
            }
            set
            {
                discRate = value;
                FirePropertyChanged("DiscRate");
            }
        }
        public decimal Disc
        {
            get
            {
                return disc;
            }
            set
            {
                disc = value;
                FirePropertyChanged("Disc");
            }
        }
        /// <summary>
        /// Kept for display. Neither GetAssessableValue nor either Net formula reads it.
        /// </summary>
        public decimal GrossMinusDisc
        {
            get
            {
                return grossMinusDisc;
            }
            set
            {
                grossMinusDisc = value;
                FirePropertyChanged("GrossMinusDisc");
            }
        }
        /// <summary>
        /// Any assignment here, including from outside, re-enters FirePropertyChanged. Net is then
        /// rebuilt from GetAssessableValue, not from the assigned value.
        /// </summary>
        public decimal AssVal
        {
            get
            {
                return assVal;
            }
            set
            {
                assVal = value;
                FirePropertyChanged("AssVal");
            }
        }
        public decimal VATRate
        {
            get
            {
                return vatRate;
            }
            set
            {
                vatRate = value;
                FirePropertyChanged("VATRate");
            }
        }
        /// <summary>
        /// VAT reaches Net in two places, its own branch and the AssVal branch. In both the amount
        /// is used as given, with no link to VATRate.
        /// </summary>
        public decimal VAT
        {
            get
            {
                return vat;
            }
            set
            {
                vat = value;
                FirePropertyChanged("VAT");
            }
        }
        public decimal CSTRate
        {
            get
            {
                return cstRate;
            }
            set
            {
                cstRate = value;
                FirePropertyChanged("CSTRate");
            }
        }
        public decimal CST
        {
            get
            {
                return cst;
            }
            set
            {
                cst = value;
                FirePropertyChanged("CST");
            }
        }
        /// <summary>
        /// There is no Net branch. A value assigned directly is overwritten by the next AssVal, VAT
        /// or CST change.
        /// </summary>
        public decimal Net
        {
            get
            {
                return net;
            }
            set
            {
                net = value;
                FirePropertyChanged("Net");
            }
        }
        /// <summary>
        /// This is the row's own Location. The balance lookup uses the header's Location, not this
        /// one.
        /// </summary>
        public CommonMstData Location
        {
            get
            {
                return location;
            }
            set
            {
                location = value;
                FirePropertyChanged("Location");
            }
        }
        public CommonMstData Executive
        {
            get
            {
                return executive;
            }
            set
            {
                executive = value;
                FirePropertyChanged("Executive");
            }
        }
        public string LineInfo
        {
            get
            {
                return lineInfo;
            }
            set
            {
                lineInfo = value;
                FirePropertyChanged("LineInfo");
            }
        }
        #endregion internal properties
        /// <summary>
        /// These account ids are public fields, so assigning them raises no notification and runs
        /// no recalculation.
        /// </summary>
        public long VATAccountId = 0;

        public long CSTAccountId = 0;

        public long STAccountId = 0;

        public long EdCessAccountId = 0;

        public long SHEdCessAccountId = 0;

        /// <summary>
        /// An auto-property, so a change to RNo raises no notification.
        /// </summary>
        public int RNo { get; set; }

        #region Custom Master Properties
        /// <summary>
        /// The custom master fields below are backing values for notifying properties. None of
        /// those properties has a branch in FirePropertyChanged.
        /// </summary>
        private long mstId = 0;
        private string mstName = string.Empty;
        private int typeId = 0;
        private string typeName = string.Empty;
        private long parentId = 0;
        private string mstCode = string.Empty;
        private string mstDescription = string.Empty;
        private int inactive = 0;
        private MstType group = new MstType();
        private int groupId = 0;
        private int roleId = 0;
        private string voucherSeriesText = string.Empty;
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
        public string MstName
        {
            get
            {
                return mstName;
            }
            set
            {
                mstName = value;
                FirePropertyChanged("MstName");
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
        public string TypeName
        {
            get
            {
                return typeName;
            }
            set
            {
                typeName = value;
                FirePropertyChanged("TypeName");
            }
        }
        public long ParentId
        {
            get
            {
                return parentId;
            }
            set
            {
                parentId = value;
                FirePropertyChanged("ParentId");
            }
        }
        public string MstCode
        {
            get
            {
                return mstCode;
            }
            set
            {
                mstCode = value;
                FirePropertyChanged("MstCode");
            }
        }
        public string MstDescription
        {
            get
            {
                return mstDescription;
            }
            set
            {
                mstDescription = value;
                FirePropertyChanged("MstDescription");
            }
        }
        public int Inactive
        {
            get
            {
                return inactive;
            }
            set
            {
                inactive = value;
                FirePropertyChanged("Inactive");
            }
        }
        /// <summary>
        /// This is the property tested by the Group branch. An assignment of null is replaced with
        /// a new MstType there.
        /// </summary>
        public MstType Group
        {
            get
            { return group; }
            set
            {
                group = value;
                FirePropertyChanged("Group");
            }
        }
        public int GroupId
        {
            get
            {
                return groupId;
            }
            set
            {
                groupId = value;
                FirePropertyChanged("GroupId");
            }
        }
        public int RoleId
        {
            get
            { return roleId; }
            set
            {
                roleId = value;
                FirePropertyChanged("RoleId");
            }
        }
        public string VoucherSeriesText
        {
            get
            {
                return voucherSeriesText;
            }
            set
            {
                voucherSeriesText = value;
                FirePropertyChanged("VoucherSeriesText");
            }
        }

        /// <summary>
        /// The Mst address fields are separate from the Party and PartySec fields.
        /// SetPartyAddressAndRegistrationInfo writes only the latter, so these change only when
        /// callers set them.
        /// </summary>
        private string mstAddress1 = string.Empty;
        private string mstAddress2 = string.Empty;
        private string mstAddress3 = string.Empty;
        private string mstCity = string.Empty;
        private string mstState = string.Empty;
        private string mstCountry = string.Empty;
        private string mstPin = string.Empty;
        private string mstMobileNo = string.Empty;
        private string mstAltMobileNo = string.Empty;
        private string mstOfficeNo = string.Empty;
        private string mstResidenceNo = string.Empty;
        private string mstContactPerson = string.Empty;
        private string mstEmail = string.Empty;
        private string mstAltEmail = string.Empty;
        private string mstSecAddress1 = string.Empty;
        private string mstSecAddress2 = string.Empty;
        private string mstSecAddress3 = string.Empty;
        private string mstSecCity = string.Empty;
        private string mstSecState = string.Empty;
        private string mstSecCountry = string.Empty;
        private string mstSecPin = string.Empty;
        private string mstSecMobileNo = string.Empty;
        private string mstSecAltMobileNo = string.Empty;
        private string mstSecOfficeNo = string.Empty;
        private string mstSecResidenceNo = string.Empty;
        private string mstSecContactPerson = string.Empty;
        private string mstSecEmail = string.Empty;
        private string mstSecAltEmail = string.Empty;
        private int mstDueDays = 0;
        private decimal mstCreditLimit = 0;
        private int mstLeadDays = 0;
        private string mstPan = string.Empty;
        private string mstTin = string.Empty;
        private string mstGst = string.Empty;
        private string mstCst = string.Empty;
        private string mstLicenceNo = string.Empty;
        private string mstCeNo = string.Empty;
        private string mstCeDivision = string.Empty;
        private string mstLoginName = string.Empty;
        private string mstLoginPassword = string.Empty;

        public string MstAddress1
        {
            get
            {
                return mstAddress1;
            }
            set
            {
                mstAddress1 = value;
                FirePropertyChanged("MstAddress1");
            }
        }
        public string MstAddress2
        {
            get
            {
                return mstAddress2;
            }
            set
            {
                mstAddress2 = value;
                FirePropertyChanged("MstAddress2");
            }
        }
        public string MstAddress3
        {
            get
            {
                return mstAddress3;
            }
            set
            {
                mstAddress3 = value;
                FirePropertyChanged("MstAddress3");
            }
        }
        public string MstCity
        {
            get
            {
                return mstCity;
            }
            set
            {
                mstCity = value;
                FirePropertyChanged("MstCity");
            }
        }
        public string MstState
        {
            get
            {
                return mstState;
            }
            set
            {
                mstState = value;
                FirePropertyChanged("MstState");
            }
        }
        public string MstCountry
        {
            get
            {
                return mstCountry;
            }
            set
            {
                mstCountry = value;
                FirePropertyChanged("MstCountry");
            }
        }
        public string MstPin
        {
            get
            {
                return mstPin;
            }
            set
            {
                mstPin = value;
                FirePropertyChanged("MstPin");
            }
        }
        public string MstMobileNo
        {
            get
            {
                return mstMobileNo;
            }
            set
            {
                mstMobileNo = value;
                FirePropertyChanged("MstMobileNo");
            }
        }
        public string MstAltMobileNo
        {
            get
            {
                return mstAltMobileNo;
            }
            set
            {
                mstAltMobileNo = value;
                FirePropertyChanged("MstAltMobileNo");
            }
        }
        public string MstOfficeNo
        {
            get
            {
                return mstOfficeNo;
            }
            set
            {
                mstOfficeNo = value;
                FirePropertyChanged("MstOfficeNo");
            }
        }
        public string MstResidenceNo
        {
            get
            {
                return mstResidenceNo;
            }
            set
            {
                mstResidenceNo = value;
                FirePropertyChanged("MstResidenceNo");
            }
        }
        public string MstContactPerson
        {
            get
            {
                return mstContactPerson;
            }
            set
            {
                mstContactPerson = value;
                FirePropertyChanged("MstContactPerson");
            }
        }
        public string MstEmail
        {
            get
            {
                return mstEmail;
            }
            set
            {
                mstEmail = value;
                FirePropertyChanged("MstEmail");
            }
        }
        public string MstAltEmail
        {
            get
            {
                return mstAltEmail;
            }
            set
            {
                mstAltEmail = value;
                FirePropertyChanged("MstAltEmail");
            }
        }
        public string MstSecAddress1
        {
            get
            {
                return mstSecAddress1;
            }
            set
            {
                mstSecAddress1 = value;
                FirePropertyChanged("MstSecAddress1");
            }
        }
        public string MstSecAddress2
        {
            get
            {
                return mstSecAddress2;
            }
            set
            {
                mstSecAddress2 = value;
                FirePropertyChanged("MstSecAddress2");
            }
        }
        public string MstSecAddress3
        {
            get
            {
                return mstSecAddress3;
            }
            set
            {
                mstSecAddress3 = value;
                FirePropertyChanged("MstSecAddress3");
            }
        }
        public string MstSecCity
        {
            get
            {
                return mstSecCity;
            }
            set
            {
                mstSecCity = value;
                FirePropertyChanged("MstSecCity");
            }
        }
        public string MstSecState
        {
            get
            {
                return mstSecState;
            }
            set
            {
                mstSecState = value;
                FirePropertyChanged("MstSecState");
            }
        }
        public string MstSecCountry
        {
            get
            {
                return mstSecCountry;
            }
            set
            {
                mstSecCountry = value;
                FirePropertyChanged("MstSecCountry");
            }
        }
        public string MstSecPin
        {
            get
            {
                return mstSecPin;
            }
            set
            {
                mstSecPin = value;
                FirePropertyChanged("MstSecPin");
            }
        }
        public string MstSecMobileNo
        {
            get
            {
                return mstSecMobileNo;
            }
            set
            {
                mstSecMobileNo = value;
                FirePropertyChanged("MstSecMobileNo");
            }
        }
        public string MstSecAltMobileNo
        {
            get
            {
                return mstSecAltMobileNo;
            }
            set
            {
                mstSecAltMobileNo = value;
                FirePropertyChanged("MstSecAltMobileNo");
            }
        }
        public string MstSecOfficeNo
        {
            get
            {
                return mstSecOfficeNo;
            }
            set
            {
                mstSecOfficeNo = value;
                FirePropertyChanged("MstSecOfficeNo");
            }
        }
        public string MstSecResidenceNo
        {
            get
            {
                return mstSecResidenceNo;
            }
            set
            {
                mstSecResidenceNo = value;
                FirePropertyChanged("MstSecResidenceNo");
            }
        }
        public string MstSecContactPerson
        {
            get
            {
                return mstSecContactPerson;
            }
            set
            {
                mstSecContactPerson = value;
                FirePropertyChanged("MstSecContactPerson");
            }
        }
        public string MstSecEmail
        {
            get
            {
                return mstSecEmail;
            }
            set
            {
                mstSecEmail = value;
                FirePropertyChanged("MstSecEmail");
            }
        }
        public string MstSecAltEmail
        {
            get
            {
                return mstSecAltEmail;
            }
            set
            {
                mstSecAltEmail = value;
                FirePropertyChanged("MstSecAltEmail");
            }
        }
        public int MstDueDays
        {
            get
            {
                return mstDueDays;
            }
            set
            {
                mstDueDays = value;
                FirePropertyChanged("MstDueDays");
            }
        }
        /// <summary>
        /// MstCreditLimit and MstDueDays are not compared with Net or DueDate anywhere in this
        /// class.
        /// </summary>
        public decimal MstCreditLimit
        {
            get
            {
                return mstCreditLimit;
            }
            set
            {
                mstCreditLimit = value;
                FirePropertyChanged("MstCreditLimit");
            }
        }
        public int MstLeadDays
        {
            get
            {
                return mstLeadDays;
            }
            set
            {
                mstLeadDays = value;
                FirePropertyChanged("MstLeadDays");
            }
        }
        public string MstPan
        {
            get
            {
                return mstPan;
            }
            set
            {
                mstPan = value;
                FirePropertyChanged("MstPan");
            }
        }
        public string MstTin
        {
            get
            {
                return mstTin;
            }
            set
            {
                mstTin = value;
                FirePropertyChanged("MstTin");
            }
        }
        public string MstGst
        {
            get
            {
                return mstGst;
            }
            set
            {
                mstGst = value;
                FirePropertyChanged("MstGst");
            }
        }
        public string MstCst
        {
            get
            {
                return mstCst;
            }
            set
            {
                mstCst = value;
                FirePropertyChanged("MstCst");
            }
        }
        public string MstLicenceNo
        {
            get
            {
                return mstLicenceNo;
            }
            set
            {
                mstLicenceNo = value;
                FirePropertyChanged("MstLicenceNo");
            }
        }
        public string MstCeNo
        {
            get
            {
                return mstCeNo;
            }
            set
            {
                mstCeNo = value;
                FirePropertyChanged("MstCeNo");
            }
        }
        public string MstCeDivision
        {
            get
            {
                return mstCeDivision;
            }
            set
            {
                mstCeDivision = value;
                FirePropertyChanged("MstCeDivision");
            }
        }
        public string MstLoginName
        {
            get
            {
                return mstLoginName;
            }
            set
            {
                mstLoginName = value;
                FirePropertyChanged("MstLoginName");
            }
        }
        public string MstLoginPassword
        {
            get
            {
                return mstLoginPassword;
            }
            set
            {
                mstLoginPassword = value;
                FirePropertyChanged("MstLoginPassword");
            }
        }
        #endregion Custom Master Properties
        /// <summary>
        /// The only decimal among the body values set by SetVehicleProperties; the other five are
        /// copied as raw attribute text.
        /// </summary>
        public decimal UnladenWeight
        {
            get
            {
                return unladenWeight;
            }
            set
            {
                unladenWeight = value;
                FirePropertyChanged("UnladenWeight");
            }
        }
        /// <summary>
        /// The string body values are stored exactly as the attribute text arrives, with no
        /// trimming or checking.
        /// </summary>
        public string BodyType
        {
            get
            {
                return bodyType;
            }
            set
            {
                bodyType = value;
                FirePropertyChanged("BodyType");
            }
        }
        public string FrontA
        {
            get
            {
                return frontA;
            }
            set
            {
                frontA = value;
                FirePropertyChanged("FrontA");
            }
        }
        public string RearA
        {
            get
            {
                return rearA;
            }
            set
            {
                rearA = value;
                FirePropertyChanged("RearA");
            }
        }
        public string OtherAxle
        {
            get
            {
                return otherAxle;
            }
            set
            {
                otherAxle = value;
                FirePropertyChanged("OtherAxle");
            }
        }
        public string TandemAxle
        {
            get
            {
                return tandemAxle;
            }
            set
            {
                tandemAxle = value;
                FirePropertyChanged("TandemAxle");
            }
        }
        private decimal charges = 0;
        /// <summary>
        /// Charges and Deductions have no branch. They do not enter GetGross, GetAssessableValue or
        /// Net in this class, so a change to either only notifies listeners.
        /// </summary>
        public decimal Charges
        {
            get
            {
                return charges;
            }
            set
            {
                charges = value;
                FirePropertyChanged("Charges");
            }
        }
        private decimal deductions = 0;
        /// <summary>
        /// Like Charges, a change here notifies listeners and recalculates nothing on the row.
        /// </summary>
        public decimal Deductions
        {
            get
            {
                return deductions;
            }
            set
            {
                deductions = value;
                FirePropertyChanged("Deductions");
            }
        }
    }
}
