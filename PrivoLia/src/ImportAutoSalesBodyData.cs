/*
 * Holds one body row of an auto sales import entry and keeps its dependent amounts in step through
 * its own change notifications. Most setters store the value and call FirePropertyChanged. That
 * method raises PropertyChanged, then for certain property names fills in related fields or
 * recomputes Gross, AssVal, ActuvalRate and Net, calling back into the owning
 * ImportAutoSalesViewModel for row charges and footer totals. Choosing a Party, Product or
 * VehicleModel pulls address, registration, stock balance, unit and vehicle body data from master
 * lookups and a stored procedure. Because each branch assigns through other setters and so
 * re-enters FirePropertyChanged, the order of assignments inside a branch decides which values
 * later steps see. Read-only properties expose details of the first chassis row in
 * ChassisDataSource.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using System.Linq;

namespace PrivoLia
{
    /// <summary>
    /// Implements INotifyPropertyChanged so bound controls see each change, and also uses those
    /// same notifications as the trigger for its own recalculation. Assigning one property can
    /// therefore start a chain of further assignments on this row and calls into the view model.
    /// </summary>
    public class ImportAutoSalesBodyData : INotifyPropertyChanged
    {
        /// <summary>
        /// Owning view model. It supplies _menuItemId and _headerData and is called for
        /// GetChargesAndDeductionsRowWise and UpdateFooterData. The calculation and product
        /// branches dereference it without a check, so it must be non-null before any of those
        /// properties is assigned.
        /// </summary>
        private ImportAutoSalesViewModel _viewModel;
        /// <summary>
        /// Shared helper for the product preference, base unit and balance lookups. The party
        /// lookups in SetPartyAddressAndRegistrationInfo create their own MasterPropertiesHelper
        /// instances instead of using this one.
        /// </summary>
        private MasterPropertiesHelper _mph;
        private ListHelper lh;

        /// <summary>
        /// Only stores the view model and creates the helpers. No lookup or calculation runs here,
        /// so the row starts from the field defaults: Qty 1, every other decimal 0, and dates set
        /// to the moment of construction.
        /// </summary>
        public ImportAutoSalesBodyData(ImportAutoSalesViewModel viewModel)
        {
            lh = new ListHelper();
            _mph = new MasterPropertiesHelper();
            _viewModel = viewModel;
        }

        #region IN_SCOPE

        /// <summary>
        /// Derived MRP margins, written by the Qty, Rate and MRP branches. For example mrp 600,
        /// rate 500 and qty 2 give a per-unit margin of 100 and a line margin of 1200 minus a gross
        /// of 1000, so 200.
        /// </summary>
        private decimal mrpMinusRate = 0;
        private decimal mrpAmountMinusGross = 0;


        /// <summary>
        /// Master selections start as empty objects rather than null. FirePropertyChanged also
        /// swaps a null assignment for a new empty object, so code reading members of Product or
        /// Party gets an object rather than null.
        /// </summary>
        private ItemMstData product = new ItemMstData();
        private PartyMstData party = new PartyMstData();

        /// <summary>
        /// These dates default to the moment the row is created. The matching AsString properties
        /// format them as yyyy-MM-dd.
        /// </summary>
        private DateTime date = DateTime.Now;
        private string remarks = string.Empty;

        private string refBillNo = string.Empty;
        private CommonMstData voucherType = new CommonMstData();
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

        /// <summary>
        /// Added into Net together with VAT and CST outside wholesale mode. FirePropertyChanged has
        /// no RoundOffAmount branch, so changing it alone does not rerun that sum.
        /// </summary>
        private decimal roundOffAmount = 0;

        private DateTime expiryDate = DateTime.Now;

        private string narration1 = string.Empty;

        /// <summary>
        /// Copies of the selected party's primary address, delivery address and registration
        /// details. SetPartyAddressAndRegistrationInfo writes them each time Party is assigned.
        /// </summary>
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
        string variable1 = string.Empty;
        string variable2 = string.Empty;
        string variable3 = string.Empty;
        string variable4 = string.Empty;
        string variable5 = string.Empty;


        /// <summary>
        /// Per-unit rate after every discount, used only in AutoWholeSaleBilling mode. There
        /// GetActuvalRate sets it and GetAssessableValue multiplies it by qty.
        /// </summary>
        private decimal actuvalRate = 0;
        private bool isMasterCreate = false;
        private decimal disbursement = 0;
        private decimal loyalityBonus = 0;
        /// <summary>
        /// The fourth deduction subtracted in GetActuvalRate, alongside disc, addlDisc and
        /// loyalityBonus.
        /// </summary>
        private decimal corDisc = 0;
        private MstType vehicleGroup = new MstType();
        private MstType customerGroup = new MstType();
        private string toolTip = string.Empty;
        private decimal addlDiscRate = 0;
        private decimal addlDisc = 0;
        /// <summary>
        /// Rates and amounts for further tax heads. The rates only trigger an AssVal refresh, and
        /// no calculation in this class reads the amounts.
        /// </summary>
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

        /// <summary>
        /// Reference to a pending document together with its quantities. They are stored and
        /// notified only; no branch reacts to them.
        /// </summary>
        private string pendingVNo = string.Empty;
        private decimal pendingQty = 0;
        private decimal pendingBalanceQty = 0;

        /// <summary>
        /// cf is reset to 0 only in the Product branch. qtyInBase is overwritten with qty whenever
        /// Qty or Rate changes, so a value assigned to it directly lasts only until the next such
        /// change.
        /// </summary>
        private decimal cf = 0;
        /// <summary>
        /// Starts at 1, so a new row gets a nonzero Gross as soon as a Rate is entered.
        /// </summary>
        private decimal qty = 1;
        private decimal qtyInBase = 0;
        private decimal mrp = 0;
        private decimal mrpAmount = 0;

        /// <summary>
        /// Core money chain: gross is qty times rate, grossMinusDisc is gross less disc, assVal is
        /// GetAssessableValue rounded to 2 places, and net is assVal plus taxes and round-off
        /// outside wholesale mode.
        /// </summary>
        private decimal rate = 0;
        private decimal gross = 0;
        private decimal discRate = 0;
        private decimal disc = 0;
        private decimal grossMinusDisc = 0;
        private decimal assVal = 0;
        /// <summary>
        /// VAT and CST amounts are never computed here. They are read when Net is rebuilt, and
        /// assigning either one triggers that rebuild.
        /// </summary>
        private decimal vatRate = 0;
        private decimal vat = 0;
        private decimal cstRate = 0;
        private decimal cst = 0;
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
        /// Choosing a vehicle model copies its code, description and group name to the row and
        /// loads the body fields below from the database.
        /// </summary>
        private CommonMstData vehicleModel = new CommonMstData();
        private string lineInfo = string.Empty;
        private string narration = string.Empty;
        private CommonMstData vehicleType = new CommonMstData();

        /// <summary>
        /// Body details loaded by SetVehicleProperties. They keep their previous values when the
        /// model id is 0 or less or when the call returns nothing.
        /// </summary>
        private decimal unladenWeight = 0;
        private string bodyType = string.Empty;
        private string frontA = string.Empty;
        private string rearA = string.Empty;
        private string otherAxle = string.Empty;
        private string tandemAxle = string.Empty;

        /// <summary>
        /// Stored and notified only. No branch of FirePropertyChanged reacts to charges or
        /// deductions.
        /// </summary>
        private decimal charges = 0;
        private decimal deductions = 0;

        #region SUB_DATA
        #region BodyRef

        /// <summary>
        /// Public field behind ChassisDataSource. Replacing it, through either the field or the
        /// property, raises no change notification for it or for the chassis and insurance
        /// properties derived from its first row.
        /// </summary>
        public ObservableCollection<ImportChassisData> chassisDataSource = new ObservableCollection<ImportChassisData>();

        #endregion

        #region FooterRef

        /// <summary>
        /// Finds the stock balance of a product at one branch, location and storage bin. It returns
        /// 0 when any of the four ids is 0 or less, when the lookup gives null or an empty list, or
        /// when no row matches all three ids. Otherwise it returns the first matching row's
        /// Balance. For example, with rows for bins 7 and 9 at branch 2, location 5, a request for
        /// bin 9 returns the second row's balance.
        /// </summary>
        public decimal GetBalanceByBranchAndLocation(long branchId, long locationId, long storageBinId, CommonMstData givenProduct)
        {
            decimal balance = 0;

            if (givenProduct.Id > 0 && storageBinId > 0 && branchId > 0 && locationId > 0)
            {
                var listOfBalanceData = _mph.GetProductMstBalanceDataByGivenId(givenProduct.Id);

                if (listOfBalanceData != null && listOfBalanceData.Count > 0)
                {
                    // A row matches only when branch, location and storage bin ids are all equal.
                    // A row that matches on two of the three is skipped.
                    var res = listOfBalanceData.Where(x => x.BranchId.Equals(branchId) && x.LocationId.Equals(locationId) && x.StorageBinId.Equals(storageBinId)).ToList();

                    if (res != null && res.Count > 0)
                    {
                        // Only the first match counts; any further rows with the same three ids
                        // are ignored.
                        return res[0].Balance;
                    }
                }
            }

            return balance;
        }

        #endregion

        #region TaxRef

        /// <summary>
        /// Public fields without setter logic, so assigning them raises no change notification and
        /// starts no recalculation.
        /// </summary>
        public long VATAccountId = 0;
        public long CSTAccountId = 0;
        public long STAccountId = 0;
        public long EdCessAccountId = 0;
        public long SHEdCessAccountId = 0;

        #endregion
        #endregion
        #endregion

        #region OUT_OF_SCOPE
        /// <summary>
        /// Master record fields, stored and notified through their properties. Group is the only
        /// one among them that FirePropertyChanged handles.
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

        #endregion

        #region INotifyPropertyChange
        /// <summary>
        /// Starts with an empty handler, so raising the event works before any view has subscribed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        /// <summary>
        /// Raises PropertyChanged first, so bound views see the new value before any dependent
        /// field moves, then runs the branch for propertyName. Branch assignments go through
        /// setters and re-enter this method, so one Qty change can reach AssVal, ActuvalRate, Net
        /// and two footer refreshes. Setters call this even when the value is unchanged. Because
        /// the method is public, other code can rerun a name's recalculation without assigning
        /// anything. A null or empty name does nothing.
        /// </summary>
        public void FirePropertyChanged(string propertyName)
        {

            // Names are compared with string.Equals, which is ordinal and case-sensitive. A name
            // with no matching branch only raises the event.
            if (PropertyChanged != null && !string.IsNullOrEmpty(propertyName))
            {

                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                // Unrounded assessable value shared by the branches below. Each branch stores it
                // in AssVal rounded to 2 places.
                decimal assessableValue = 0;

                // The VehicleModel, VehicleType and Executive checks are separate ifs that run
                // before the else-if chain starting at Party. Assigning a replacement for null
                // re-enters this method with the same name. The copy steps therefore run for the
                // new empty model inside that nested call, and again when control returns here.
                if (propertyName.Equals("VehicleModel"))
                {
                    if (VehicleModel == null)
                    {
                        VehicleModel = new CommonMstData();
                    }

                    // Code and Description are shared with the Product and Party branches, so
                    // whichever of those selections came last decides what they hold.
                    Code = VehicleModel.Code;
                    Description = VehicleModel.Description;
                    ProductGroup = VehicleModel.Group.Name;
                    // SetVehicleProperties does nothing for an Id of 0 or less, so the body fields
                    // keep their earlier values in that case.
                    SetVehicleProperties(VehicleModel.Id);
                }
                // VehicleType and Executive only have null replaced by an empty object; nothing
                // else in this class depends on them.
                if (propertyName.Equals("VehicleType"))
                {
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

                #region MASTERS
                // Replacing a null Party re-enters this method, so the lookups run in the nested
                // call for the empty party. The non-null check after it then holds, and they run
                // again for the same object.
                if (propertyName.Equals("Party"))
                {
                    if (Party == null)
                    {
                        Party = new PartyMstData();
                    }
                    if (Party != null)
                    {
                        SetPartyAddressAndRegistrationInfo();
                    }

                }
                else if (propertyName.Equals("Product"))
                {
                    if (Product == null)
                    {
                        Product = new ItemMstData();
                    }
                    if (Product != null)
                    {
                        // Preferences and the base unit are both fetched by Product.Id. The code
                        // below reads preferences.SalesUnit and product1.BaseUnit without null
                        // checks.
                        ItemPreferencesData preferences = _mph.GetMstPreferencesDataByGivenId(Product.Id);
                        // Reads the field product, which the setter has already updated, so it is
                        // the same object as Product.
                        Code = product.Code;
                        Description = product.Description;

                        MstBaseUnitData product1 = _mph.GetMstBaseUnitDataByGivenId(Product.Id);
                        // Balance uses the header's branch, location and storage bin ids, so the
                        // header must be populated before a product is chosen. If any of those ids
                        // is 0 or less, the balance shows 0.
                        Balance = GetBalanceByBranchAndLocation(_viewModel._headerData.Branch.BaseData.Id, _viewModel._headerData.Location.Id, _viewModel._headerData.StorageBin.Id, Product.BaseData);

                        // A configured sales unit, meaning one whose Id is above 0, takes
                        // precedence. Otherwise the product's base unit is used.
                        if (preferences.SalesUnit.Id > 0)
                        {
                            Unit = preferences.SalesUnit;
                        }
                        else
                        {
                            Unit = product1.BaseUnit;
                        }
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
                #endregion

                else if (propertyName.Equals("Size"))
                {
                    // This branch and the similar ones below only swap null for an empty object.
                    // That re-enters this method once with the same name and then stops, because
                    // the value is no longer null.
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
                    // Account, FinancerAccount and ContraAccount get an empty PartyMstData, not
                    // the CommonMstData used for the other lookups.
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
                    // VehicleGroup, CustomerGroup and Group are MstType values and get an empty
                    // MstType when set to null.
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
                    if (Group == null)
                    {
                        Group = new MstType();
                    }

                }
                else if (propertyName.Equals("Reason"))
                {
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

                    // QtyInBase is set first because GetGross reads qtyInBase when
                    // CalculateRateOnBaseQtyInSales is on. Without this step Gross would use the
                    // previous base quantity.
                    QtyInBase = qty;
                    // Row charges and deductions are refreshed through the view model before Gross
                    // and AssVal, so anything it changes on this row is in place for the
                    // recomputation that follows.
                    _viewModel.GetChargesAndDeductionsRowWise();
                    // Gross is quantity times rate; for example 2 × 500 = 1000.
                    Gross = GetGross();
                    // Uses the disc amount, not discRate. With gross 1000 and disc 50 this gives
                    // 950.
                    GrossMinusDisc = gross - disc;
                    assessableValue = GetAssessableValue();
                    // Assigning AssVal re-enters this method, which rebuilds Net outside wholesale
                    // mode and refreshes the footer before the MRP fields below are updated.
                    AssVal = Math.Round(assessableValue, 2);
                    MRPMinusRate = mrp - rate;
                    MRPAmount = qty * mrp;
                    // Reads the Gross property, which was already updated a few steps above.
                    MRPAmountMinusGross = MRPAmount - Gross;
                    // In wholesale mode this sets ActuvalRate, whose branch recomputes AssVal as
                    // actuvalRate × qty. The AssVal set earlier in this branch used the old
                    // actuvalRate, so the footer is refreshed twice. Example: qty 2, disc 10, rate
                    // changed from 100 to 120. The first AssVal is 90 × 2 = 180, then ActuvalRate
                    // becomes 110 and AssVal becomes 220.
                    GetActuvalRate();
                }
                else if (propertyName.Equals("AddlDisc"))
                {
                    // Outside wholesale mode, GetAssessableValue does not read addlDisc, so this
                    // only reassigns AssVal from the current inputs. In wholesale mode the
                    // following GetActuvalRate applies the new discount and rebuilds AssVal.
                    assessableValue = GetAssessableValue();
                    AssVal = Math.Round(assessableValue, 2);
                    GetActuvalRate();
                }
                else if (propertyName.Equals("LoyalityBonus"))
                {
                    // Handled exactly like AddlDisc: the bonus changes the result only in
                    // wholesale mode, through ActuvalRate.
                    assessableValue = GetAssessableValue();
                    AssVal = Math.Round(assessableValue, 2);
                    GetActuvalRate();
                }

                else if (propertyName.Equals("MRP"))
                {
                    // Only the MRP-derived fields change. MRP does not enter Gross, AssVal or Net,
                    // so those are left alone.
                    MRPMinusRate = mrp - rate;
                    MRPAmount = qty * mrp;
                    MRPAmountMinusGross = MRPAmount - Gross;
                }
                else if (propertyName.Equals("Disc"))
                {
                    // GrossMinusDisc uses the current gross, so gross 1000 with disc 50 gives 950.
                    // AssVal is then refreshed, and in wholesale mode disc also lowers
                    // ActuvalRate.
                    GrossMinusDisc = gross - disc;
                    assessableValue = GetAssessableValue();
                    AssVal = Math.Round(assessableValue, 2);
                    GetActuvalRate();
                }
                else if (propertyName.Equals("VATRate"))
                {

                    // VAT and CST rates enter AssVal only when the header is Inclusive, where tax
                    // is backed out of the discounted gross. Otherwise the new rate does not enter
                    // the result, though the AssVal assignment still reruns the Net and footer
                    // cascade.
                    assessableValue = GetAssessableValue();
                    AssVal = Math.Round(assessableValue, 2);
                }
                else if (propertyName.Equals("CSTRate"))
                {

                    assessableValue = GetAssessableValue();
                    AssVal = Math.Round(assessableValue, 2);
                }
                else if (propertyName.Equals("STRate"))
                {

                    // GetAssessableValue reads none of STRate, EdCessRate or SHEdCessRate. These
                    // three branches only reassign AssVal from the current inputs and rerun the
                    // Net and footer cascade.
                    assessableValue = GetAssessableValue();
                    AssVal = Math.Round(assessableValue, 2);
                }
                else if (propertyName.Equals("EdCessRate"))
                {

                    assessableValue = GetAssessableValue();
                    AssVal = Math.Round(assessableValue, 2);
                }
                else if (propertyName.Equals("SHEdCessRate"))
                {

                    assessableValue = GetAssessableValue();
                    AssVal = Math.Round(assessableValue, 2);
                }
                else if (propertyName.Equals("AssVal"))
                {

                    // Net is built from a fresh, unrounded GetAssessableValue, not from the value
                    // just stored in AssVal. vat, cst and roundOffAmount are added and the sum is
                    // rounded to 2 places; for example 800 + 100 + 0 + 0.40 gives 900.40.
                    assessableValue = GetAssessableValue();

                    // The menu enum is converted to int to compare with _menuItemId. In
                    // AutoWholeSaleBilling mode Net is not computed here, and only the footer is
                    // refreshed.
                    if (_viewModel._menuItemId != Convert.ToInt32(MenuItemId.AutoWholeSaleBilling))
                    {
                        Net = Math.Round(assessableValue + vat + cst + roundOffAmount, 2);
                    }
                    _viewModel.UpdateFooterData();

                }
                else if (propertyName.Equals("VAT") || propertyName.Equals("CST"))
                {
                    // Unlike the AssVal branch, this sums the stored assVal, which is already
                    // rounded.
                    if (_viewModel._menuItemId != Convert.ToInt32(MenuItemId.AutoWholeSaleBilling))
                    {
                        Net = Math.Round(assVal + vat + cst + roundOffAmount, 2);
                    }
                    _viewModel.UpdateFooterData();

                }
                else if (propertyName.Equals("ActuvalRate"))
                {
                    // Only wholesale mode derives AssVal from ActuvalRate; elsewhere a new
                    // ActuvalRate changes nothing else.
                    if (_viewModel._menuItemId == Convert.ToInt32(MenuItemId.AutoWholeSaleBilling))
                    {
                        assessableValue = GetAssessableValue();
                        AssVal = Math.Round(assessableValue, 2);
                    }
                }
                else if (propertyName.Equals("Net"))
                {
                    // In wholesale mode this class never sets Net itself, so an outside assignment
                    // refreshes the footer here. Outside that mode, the AssVal and VAT/CST
                    // branches refresh the footer right after setting Net, so this branch adds no
                    // second refresh.
                    if (_viewModel._menuItemId == Convert.ToInt32(MenuItemId.AutoWholeSaleBilling))
                    {
                        _viewModel.UpdateFooterData();
                    }
                }

            }
        }

        /// <summary>
        /// Fills the party display fields from three lookups keyed by Party.BaseData.Id: primary
        /// address, delivery address and registration info. Each block runs only when its lookup
        /// returns an object. When one returns null, the matching fields keep the previous party's
        /// values. Each lookup uses a new MasterPropertiesHelper rather than _mph.
        /// </summary>
        private void SetPartyAddressAndRegistrationInfo()
        {
            AccountAddressData accountAddress = new MasterPropertiesHelper().GetMstAddressDataByGivenId(Party.BaseData.Id);
            if (accountAddress != null)
            {
                // Address, PhoneNo, Email and MobileNo hold a short summary of the primary
                // address, next to the detailed Party* copies below.
                Address = accountAddress.Address1;
                PhoneNo = accountAddress.OfficeNo;
                Email = accountAddress.Email;
                // Code and Description take the party's own values, replacing any product or
                // vehicle model values. They sit inside this block, so they change only when the
                // address lookup returns data.
                Code = party.BaseData.Code;
                JbDescription = party.BaseData.Description;

                MobileNo = accountAddress.MobileNo;
                PartyGroup = party.BaseData.Group.Name;
                Description = party.BaseData.Description;

                PartyName = party.BaseData.Name;
                PartyAddress1 = accountAddress.Address1;
                PartyAddress2 = accountAddress.Address2;
                PartyAddress3 = accountAddress.Address3;
                PartyCity = accountAddress.City;
                PartyState = accountAddress.State;
                PartyCountry = accountAddress.Country;
                PartyMobileNo = accountAddress.MobileNo;
                PartyAltMobileNo = accountAddress.AltMobileNo;
                PartyPIN = accountAddress.PIN;
                PartyOfficeNo = accountAddress.OfficeNo;
                PartyResidenceNo = accountAddress.ResidenceNo;
                PartyContactPerson = accountAddress.ContactPerson;
                PartyEmail = accountAddress.Email;
                PartyAltEmail = accountAddress.AltEmail;
            }

            // The delivery address fills the PartySec* fields.
            AccountAddressData accountAddress2 = new MasterPropertiesHelper().GetMstDeliveryAddressDataByGivenId(Party.BaseData.Id);
            if (accountAddress2 != null)
            {
                PartySecAddress1 = accountAddress2.Address1;
                PartySecAddress2 = accountAddress2.Address2;
                PartySecAddress3 = accountAddress2.Address3;
                PartySecCity = accountAddress2.City;
                PartySecState = accountAddress2.State;
                PartySecCountry = accountAddress2.Country;
                PartySecMobileNo = accountAddress2.MobileNo;
                PartySecAltMobileNo = accountAddress2.AltMobileNo;
                PartySecPIN = accountAddress2.PIN;
                PartySecOfficeNo = accountAddress2.OfficeNo;
                PartySecResidenceNo = accountAddress2.ResidenceNo;
                PartySecContactPerson = accountAddress2.ContactPerson;
                PartySecEmail = accountAddress2.Email;
                PartySecAltEmail = accountAddress2.AltEmail;
            }
            // Registration numbers are applied separately, so a party with an address but no
            // registration record keeps the previous party's registration values.
            AccountRegistrationInfoData accountRegInfo = new MasterPropertiesHelper().GetMstRegistrationInfoDataByGivenId(Party.BaseData.Id);
            if (accountRegInfo != null)
            {
                PartyPAN = accountRegInfo.PAN;
                PartyTIN = accountRegInfo.TIN;
                PartyGST = accountRegInfo.GST;
                PartyCST = accountRegInfo.CST;
                PartyLicenceNo = accountRegInfo.LicenceNo;
                PartyCENo = accountRegInfo.CENo;
                PartyCEDivision = accountRegInfo.CEDivision;
            }

        }

        /// <summary>
        /// Loads body details for a vehicle model from the database. For ids above 0 it sends an
        /// Mst element whose MstData child carries the id as MstId, along with the FusilUIProvider
        /// procedure name and the GetSettingForImportAutoSalesUsingMstId transaction type. It then
        /// parses the returned XML string. Each child of the root overwrites all six body fields,
        /// so the last child wins. Any exception ends the method without an error reaching the
        /// caller, and fields already assigned keep their new values.
        /// </summary>
        public void SetVehicleProperties(long vehicleModelId)
        {
            DataConnHelper dch = new DataConnHelper();
            try
            {
                if (vehicleModelId > 0)
                {
                    var FilIdForMstData =

                    new System.Xml.Linq.XElement("Mst",
                        new System.Xml.Linq.XElement("MstData",
                            new System.Xml.Linq.XAttribute("MstId", vehicleModelId)));

                    var xelem = dch.GetResultFromDataBase(SPName.FusilUIProvider.ToString(),
                                FilIdForMstData,
                            TransType.GetSettingForImportAutoSalesUsingMstId.ToString());

                    // A null or empty result leaves the body fields unchanged.
                    if (!string.IsNullOrEmpty(xelem))
                    {
                        var xdoc = System.Xml.Linq.XElement.Parse(xelem);
                        foreach (var item in xdoc.Elements())
                        {
                            // Attribute names differ from the field names: SubName goes to
                            // UnladenWeight, LocationOfRTA to BodyType, VehicleKey to FrontA,
                            // Hypothecation to RearA, CubicCapacity to OtherAxle and FuelUsed to
                            // TandemAxle. A missing attribute or a non-numeric SubName throws and
                            // stops the loop at that field.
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

        #region logic_space
        /// <summary>
        /// Picks one of three formulas. Wholesale billing uses actuvalRate × qty. Otherwise an
        /// Inclusive header treats gross as tax-inclusive: it applies discRate, then divides out
        /// vatRate plus cstRate. In any other case gross is returned as is. Inclusive example:
        /// gross 1000, discRate 10, vatRate 12.5, cstRate 0 gives 900 × 100 / 112.5 = 800. Callers
        /// round the result to 2 places when storing AssVal.
        /// </summary>
        private decimal GetAssessableValue()
        {
            if (_viewModel._menuItemId == Convert.ToInt32(MenuItemId.AutoWholeSaleBilling))
            {
                return actuvalRate * qty;
            }
            else if (_viewModel._headerData.Inclusive)
            {
                // The divisor is zero only when vatRate + cstRate equals -100, which throws
                // DivideByZeroException.
                return ((gross - (gross * discRate / 100)) * 100) / (100 + vatRate + cstRate);
            }
            else
            {
                // This path reads neither discRate nor disc, so the discount is visible only in
                // GrossMinusDisc.
                return gross;
            }
        }
        /// <summary>
        /// Multiplies rate by quantity, using the base-unit quantity when the
        /// CalculateRateOnBaseQtyInSales login option is set. The Qty/Rate branch sets QtyInBase to
        /// qty just before calling this, so both paths give the same figure there; for example 3 ×
        /// 250 = 750.
        /// </summary>
        private decimal GetGross()
        {
            if (LoginUserOptions.CalculateRateOnBaseQtyInSales)
            {
                return qtyInBase * rate;
            }
            else
            {
                return qty * rate;
            }
        }
        /// <summary>
        /// Wholesale only: rate less every per-unit deduction, for example 500000 − 10000 − 5000 −
        /// 2000 − 3000 = 480000. Assigning ActuvalRate re-enters FirePropertyChanged, which then
        /// rebuilds AssVal. Nothing here clamps the result, so large deductions give a negative
        /// rate.
        /// </summary>
        private void GetActuvalRate()
        {
            if (_viewModel._menuItemId == Convert.ToInt32(MenuItemId.AutoWholeSaleBilling))
            {
                ActuvalRate = rate - disc - addlDisc - loyalityBonus - corDisc;
            }
        }
        #endregion
        #endregion

        #region IN_SCOPE

        #region Charges_And_Deductions

        /// <summary>
        /// No branch handles CorDisc. In wholesale mode a new value reaches ActuvalRate only at the
        /// next Qty, Rate, Disc, AddlDisc or LoyalityBonus change.
        /// </summary>
        public decimal CorDisc
        {
            get { return corDisc; }
            set
            {
                corDisc = value;
                FirePropertyChanged("CorDisc");
            }
        }
        /// <summary>
        /// Stored and notified only; no calculation in this class reads it.
        /// </summary>
        public decimal Disbursement
        {
            get { return disbursement; }
            set
            {
                disbursement = value;
                FirePropertyChanged("Disbursement");
            }
        }

        /// <summary>
        /// Has its own branch: AssVal is refreshed and, in wholesale mode, ActuvalRate is
        /// recomputed.
        /// </summary>
        public decimal LoyalityBonus
        {
            get { return loyalityBonus; }
            set
            {
                loyalityBonus = value;
                FirePropertyChanged("LoyalityBonus");
            }
        }

        #endregion

        public bool IsMasterCreate
        {
            get { return isMasterCreate; }
            set
            {
                isMasterCreate = value;
                FirePropertyChanged("IsMasterCreate");
            }
        }
        /// <summary>
        /// Can be set from outside too. In wholesale mode any assignment, not only the one from
        /// GetActuvalRate, recomputes AssVal.
        /// </summary>
        public decimal ActuvalRate
        {
            get { return actuvalRate; }
            set
            {
                actuvalRate = value;
                FirePropertyChanged("ActuvalRate");
            }
        }

        /// <summary>
        /// Null is replaced by an empty MstType through FirePropertyChanged; no calculation uses
        /// VehicleGroup or CustomerGroup.
        /// </summary>
        public MstType VehicleGroup
        {
            get { return vehicleGroup; }
            set
            {
                vehicleGroup = value;
                FirePropertyChanged("VehicleGroup");
            }
        }

        public MstType CustomerGroup
        {
            get { return customerGroup; }
            set
            {
                customerGroup = value;
                FirePropertyChanged("CustomerGroup");
            }
        }

        /// <summary>
        /// Variable1 to Variable5 are plain strings, stored and notified only.
        /// </summary>
        public string Variable1
        {
            get { return variable1; }
            set
            {
                variable1 = value;
                FirePropertyChanged("Variable1");
            }
        }

        public string Variable2
        {
            get { return variable2; }
            set
            {
                variable2 = value;
                FirePropertyChanged("Variable2");
            }
        }

        public string Variable3
        {
            get { return variable3; }
            set
            {
                variable3 = value;
                FirePropertyChanged("Variable3");
            }
        }

        public string Variable4
        {
            get { return variable4; }
            set
            {
                variable4 = value;
                FirePropertyChanged("Variable4");
            }
        }

        public string Variable5
        {
            get { return variable5; }
            set
            {
                variable5 = value;
                FirePropertyChanged("Variable5");
            }
        }

        /// <summary>
        /// Null is replaced by an empty PartyMstData; nothing else in this class reads Account.
        /// </summary>
        public PartyMstData Account
        {
            get { return account; }
            set
            {
                account = value;
                FirePropertyChanged("Account");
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

        /// <summary>
        /// Set from the party's group name when a party with address data is chosen.
        /// </summary>
        public string PartyGroup
        {
            get { return partyGroup; }
            set
            {
                partyGroup = value;
                FirePropertyChanged("PartyGroup");
            }
        }

        public string Address
        {
            get { return address; }
            set
            {
                address = value;
                FirePropertyChanged("Address");
            }
        }

        /// <summary>
        /// Set to the party's description, together with Description.
        /// </summary>
        public string JbDescription
        {
            get { return jbDescription; }
            set
            {
                jbDescription = value;
                FirePropertyChanged("JbDescription");
            }
        }
        public string PhoneNo
        {
            get { return phoneNo; }
            set
            {
                phoneNo = value;
                FirePropertyChanged("PhoneNo");
            }
        }
        /// <summary>
        /// The Party* properties are written by SetPartyAddressAndRegistrationInfo and can also be
        /// edited directly. A later Party selection overwrites edits only in blocks whose lookup
        /// returns data.
        /// </summary>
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
        /// The PartySec* properties mirror the delivery address lookup, under the same rule: a null
        /// lookup leaves them as they were.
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
        /// The registration properties are filled from the registration info lookup when it returns
        /// data.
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
            get { return narration1; }
            set
            {
                narration1 = value;
                FirePropertyChanged("Narration1");
            }
        }

        /// <summary>
        /// No branch reacts to AddlDiscRate; only the amount AddlDisc feeds the calculations.
        /// </summary>
        public decimal AddlDiscRate
        {
            get { return addlDiscRate; }
            set
            {
                addlDiscRate = value;
                FirePropertyChanged("AddlDiscRate");
            }
        }

        /// <summary>
        /// In wholesale mode assigning AddlDisc lowers ActuvalRate and AssVal. Elsewhere it only
        /// reassigns AssVal to the same formula result.
        /// </summary>
        public decimal AddlDisc
        {
            get { return addlDisc; }
            set
            {
                addlDisc = value;
                FirePropertyChanged("AddlDisc");
            }
        }

        /// <summary>
        /// Triggers an AssVal refresh even though the assessable formula does not read this rate.
        /// </summary>
        public decimal STRate
        {
            get { return stRate; }
            set
            {
                stRate = value;
                FirePropertyChanged("STRate");
            }
        }

        /// <summary>
        /// ST and the cess amounts are stored and notified only; Net adds just VAT and CST.
        /// </summary>
        public decimal ST
        {
            get { return st; }
            set
            {
                st = value;
                FirePropertyChanged("ST");
            }
        }

        public decimal EdCessRate
        {
            get { return edCessRate; }
            set
            {
                edCessRate = value;
                FirePropertyChanged("EdCessRate");
            }
        }

        public decimal EdCess
        {
            get { return edCess; }
            set
            {
                edCess = value;
                FirePropertyChanged("EdCess");
            }
        }

        public decimal SHEdCessRate
        {
            get { return shEdCessRate; }
            set
            {
                shEdCessRate = value;
                FirePropertyChanged("SHEdCessRate");
            }
        }

        public decimal SHEdCess
        {
            get { return shEdCess; }
            set
            {
                shEdCess = value;
                FirePropertyChanged("SHEdCess");
            }
        }

        public DateTime ExpiryDate
        {
            get { return expiryDate; }
            set
            {
                expiryDate = value;
                FirePropertyChanged("ExpiryDate");
            }
        }

        /// <summary>
        /// Read-only and never raised by name, so a view bound to it does not learn of ExpiryDate
        /// changes through this property. The same holds for the other AsString and AsyyyyMMdd
        /// properties.
        /// </summary>
        public string ExpiryDateAsString
        {
            get
            {
                return expiryDate.ToString("yyyy-MM-dd");
            }
        }

        /// <summary>
        /// The AssVal and VAT/CST branches read this into Net. Changing it alone leaves Net as it
        /// was until one of those branches runs.
        /// </summary>
        public decimal RoundOffAmount
        {
            get { return roundOffAmount; }
            set
            {
                roundOffAmount = value;
                FirePropertyChanged("RoundOffAmount");
            }
        }

        /// <summary>
        /// Set from the primary address mobile number when a party is chosen.
        /// </summary>
        public string MobileNo
        {
            get { return mobileNo; }
            set
            {
                mobileNo = value;
                FirePropertyChanged("MobileNo");
            }

        }
        /// <summary>
        /// The name, age and contact fields from here to Phone are stored and notified only.
        /// </summary>
        public string Name
        {
            get { return name; }
            set
            {
                name = value;
                FirePropertyChanged("Name");
            }

        }

        public string LastName
        {
            get { return lastName; }
            set
            {
                lastName = value;
                FirePropertyChanged("LastName");
            }

        }

        public int Age
        {
            get { return age; }
            set
            {
                age = value;
                FirePropertyChanged("Age");
            }

        }

        public string Address1
        {
            get { return address1; }
            set
            {
                address1 = value;
                FirePropertyChanged("Address1");
            }

        }

        public string Address2
        {
            get { return address2; }
            set
            {
                address2 = value;
                FirePropertyChanged("Address2");
            }
        }

        public string City
        {
            get { return city; }
            set
            {
                city = value;
                FirePropertyChanged("City");
            }
        }



        public string PIN
        {
            get { return pIN; }
            set
            {
                pIN = value;
                FirePropertyChanged("PIN");
            }
        }

        public string Phone
        {
            get { return phone; }
            set
            {
                phone = value;
                FirePropertyChanged("Phone");
            }
        }

        public string Email
        {
            get { return email; }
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
        /// FinancerAmount and CustomerAmount are stored and notified only; no calculation here
        /// combines them.
        /// </summary>
        public decimal FinancerAmount
        {
            get { return financerAmount; }
            set
            {
                financerAmount = value;
                FirePropertyChanged("FinancerAmount");
            }

        }

        public decimal CustomerAmount
        {
            get { return customerAmount; }
            set
            {
                customerAmount = value;
                FirePropertyChanged("CustomerAmount");
            }

        }

        /// <summary>
        /// Null is replaced by an empty PartyMstData through FirePropertyChanged.
        /// </summary>
        public PartyMstData FinancerAccount
        {
            get { return financerAccount; }
            set
            {
                financerAccount = value;
                FirePropertyChanged("FinancerAccount");
            }
        }
        public string Narration2
        {
            get { return narration2; }
            set
            {
                narration2 = value;
                FirePropertyChanged("Narration2");
            }

        }
        public string Narration3
        {
            get { return narration3; }
            set
            {
                narration3 = value;
                FirePropertyChanged("Narration3");
            }
        }
        /// <summary>
        /// CostCentre, Reason and Division each only have null replaced by an empty CommonMstData.
        /// </summary>
        public CommonMstData CostCentre
        {
            get { return costCentre; }
            set
            {
                costCentre = value;
                FirePropertyChanged("CostCentre");
            }

        }

        public CommonMstData Reason
        {
            get { return reason; }
            set
            {
                reason = value;
                FirePropertyChanged("Reason");
            }

        }

        public CommonMstData Division
        {
            get { return division; }
            set
            {
                division = value;
                FirePropertyChanged("Division");
            }

        }

        /// <summary>
        /// DueDateAsString formats this value but raises no notification of its own when it
        /// changes.
        /// </summary>
        public DateTime DueDate
        {
            get { return dueDate; }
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

        /// <summary>
        /// Agent and Transporter are stored and notified only; unlike the other lookups, a null
        /// value is kept as null.
        /// </summary>
        public CommonMstData Agent
        {
            get { return agent; }
            set
            {
                agent = value;
                FirePropertyChanged("Agent");
            }

        }

        public CommonMstData Transporter
        {
            get { return transporter; }
            set
            {
                transporter = value;
                FirePropertyChanged("Transporter");
            }

        }

        public string Driver
        {
            get { return driver; }
            set
            {
                driver = value;
                FirePropertyChanged("Driver");
            }

        }

        public string Vehicle
        {
            get { return vehicle; }
            set
            {
                vehicle = value;
                FirePropertyChanged("Vehicle");
            }
        }

        public string Waybill
        {
            get { return waybill; }
            set
            {
                waybill = value;
                FirePropertyChanged("Waybill");
            }
        }

        public string Broker
        {
            get { return broker; }
            set
            {
                broker = value;
                FirePropertyChanged("Broker");
            }
        }

        /// <summary>
        /// Read through LRDateAsString as yyyy-MM-dd.
        /// </summary>
        public DateTime LRDate
        {
            get { return lrDate; }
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
            get { return lrNo; }
            set
            {
                lrNo = value;
                FirePropertyChanged("LRNo");
            }
        }

        public DateTime RefBillDate
        {
            get { return refBillDate; }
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

        /// <summary>
        /// Stored and notified only; a null value is kept, because no branch replaces it.
        /// </summary>
        public CommonMstData VoucherType
        {
            get { return voucherType; }
            set
            {
                voucherType = value;
                FirePropertyChanged("VoucherType");
            }
        }



        public string Remarks
        {
            get { return remarks; }
            set
            {
                remarks = value;
                FirePropertyChanged("Remarks");
            }
        }

        /// <summary>
        /// DateAsString and DateAsyyyyMMdd both produce yyyy-MM-dd text from this value.
        /// </summary>
        public DateTime Date
        {
            get { return date; }
            set
            {
                date = value;
                FirePropertyChanged("Date");
            }
        }

        /// <summary>
        /// Assigning Party runs the address and registration lookups inside this setter call. With
        /// a null value it first substitutes an empty PartyMstData.
        /// </summary>
        public PartyMstData Party
        {
            get { return party; }
            set
            {
                party = value;
                FirePropertyChanged("Party");
            }
        }

        /// <summary>
        /// Gives the same text as DateAsyyyyMMdd.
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
        /// Assigning Product loads code, description, balance and unit through the Product branch.
        /// That branch reads the view model header for branch, location and storage bin, so the
        /// header must be set before a product is chosen.
        /// </summary>
        public ItemMstData Product
        {
            get { return product; }
            set
            {
                product = value;
                FirePropertyChanged("Product");
            }
        }

        /// <summary>
        /// Derived in the Qty, Rate and MRP branches as MRPAmount minus Gross.
        /// </summary>
        public decimal MRPAmountMinusGross
        {
            get { return mrpAmountMinusGross; }
            set
            {
                mrpAmountMinusGross = value;
                FirePropertyChanged("MRPAmountMinusGross");
            }
        }

        public decimal MRPMinusRate
        {
            get { return mrpMinusRate; }
            set
            {
                mrpMinusRate = value;
                FirePropertyChanged("MRPMinusRate");
            }
        }

        /// <summary>
        /// Charges and Deductions are stored and notified only; neither enters Gross, AssVal or Net
        /// here.
        /// </summary>
        public decimal Charges
        {
            get { return charges; }
            set
            {
                charges = value;
                FirePropertyChanged("Charges");
            }
        }

        public decimal Deductions
        {
            get { return deductions; }
            set
            {
                deductions = value;
                FirePropertyChanged("Deductions");
            }
        }

        /// <summary>
        /// The body fields below are filled by SetVehicleProperties and can be edited afterwards.
        /// Choosing another model overwrites them only when its lookup returns rows.
        /// </summary>
        public decimal UnladenWeight
        {
            get { return unladenWeight; }
            set
            {
                unladenWeight = value;
                FirePropertyChanged("UnladenWeight");
            }
        }

        public string BodyType
        {
            get { return bodyType; }
            set
            {
                bodyType = value;
                FirePropertyChanged("BodyType");
            }
        }

        public string FrontA
        {
            get { return frontA; }
            set
            {
                frontA = value;
                FirePropertyChanged("FrontA");
            }
        }

        public string RearA
        {
            get { return rearA; }
            set
            {
                rearA = value;
                FirePropertyChanged("RearA");
            }
        }

        public string OtherAxle
        {
            get { return otherAxle; }
            set
            {
                otherAxle = value;
                FirePropertyChanged("OtherAxle");
            }
        }

        public string TandemAxle
        {
            get { return tandemAxle; }
            set
            {
                tandemAxle = value;
                FirePropertyChanged("TandemAxle");
            }
        }

        /// <summary>
        /// The setter raises no notification, unlike the other setters.
        /// </summary>
        public ObservableCollection<ImportChassisData> ChassisDataSource
        {
            get { return chassisDataSource; }
            set
            {
                chassisDataSource = value;
            }
        }

        /// <summary>
        /// The chassis-derived getters read only the first row of ChassisDataSource and ignore
        /// later rows. Those based on CRM data also need that row's CRMData, and return 0, an empty
        /// string or LoginUserSession._defaultDate when anything is missing. None of them raises
        /// change notifications.
        /// </summary>
        public int NomineeAge
        {
            get
            {
                if (ChassisDataSource != null && ChassisDataSource.Count > 0 && ChassisDataSource[0].CRMData != null)
                {
                    return ChassisDataSource[0].CRMData.NomineeAge;
                }
                else
                    return 0;
            }
        }
        public string NomineeRelation
        {
            get
            {
                if (ChassisDataSource != null && ChassisDataSource.Count > 0 && ChassisDataSource[0].CRMData != null)
                {
                    return ChassisDataSource[0].CRMData.NomineeRelation;
                }
                else
                    return string.Empty;
            }
        }
        public string NomineeName
        {
            get
            {
                if (ChassisDataSource != null && ChassisDataSource.Count > 0 && ChassisDataSource[0].CRMData != null)
                {
                    return ChassisDataSource[0].CRMData.NomineeName;
                }
                else
                    return string.Empty;
            }
        }
        public string InsurancePolicyNo
        {
            get
            {
                if (ChassisDataSource != null && ChassisDataSource.Count > 0 && ChassisDataSource[0].CRMData != null)
                {
                    return ChassisDataSource[0].CRMData.InsurancePolicyNo;
                }
                else
                    return string.Empty;
            }
        }
        public string InsuranceInfo1
        {
            get
            {
                if (ChassisDataSource != null && ChassisDataSource.Count > 0 && ChassisDataSource[0].CRMData != null)
                {
                    return ChassisDataSource[0].CRMData.InsuranceInfo1;
                }
                else
                    return string.Empty;
            }
        }
        public string InsuranceInfo2
        {
            get
            {
                if (ChassisDataSource != null && ChassisDataSource.Count > 0 && ChassisDataSource[0].CRMData != null)
                {
                    return ChassisDataSource[0].CRMData.InsuranceInfo2;
                }
                else
                    return string.Empty;
            }
        }
        public decimal InsuranceValue
        {
            get
            {
                if (ChassisDataSource != null && ChassisDataSource.Count > 0 && ChassisDataSource[0].CRMData != null)
                {
                    return ChassisDataSource[0].CRMData.InsuranceValue;
                }
                else
                    return 0;
            }
        }
        public decimal InsurancePremium
        {
            get
            {
                if (ChassisDataSource != null && ChassisDataSource.Count > 0 && ChassisDataSource[0].CRMData != null)
                {
                    return ChassisDataSource[0].CRMData.InsurancePremium;
                }
                else
                    return 0;
            }
        }
        public int AvgConsumptionPerDay
        {
            get
            {
                if (ChassisDataSource != null && ChassisDataSource.Count > 0 && ChassisDataSource[0].CRMData != null)
                {
                    return ChassisDataSource[0].CRMData.AvgConsumptionPerDay;
                }
                else
                    return 0;
            }
        }
        /// <summary>
        /// Falls back to the session default date, not DateTime.MinValue, when no CRM data is
        /// present.
        /// </summary>
        public DateTime InsuranceDueDate
        {
            get
            {
                if (ChassisDataSource != null && ChassisDataSource.Count > 0 && ChassisDataSource[0].CRMData != null)
                {
                    return ChassisDataSource[0].CRMData.InsuranceDueDate;
                }
                else
                    return LoginUserSession._defaultDate;
            }
        }

        /// <summary>
        /// Uses the same fallback as InsuranceDueDate, formatted as yyyy-MM-dd.
        /// </summary>
        public string InsuranceDueDateAsyyyyMMdd
        {
            get
            {
                if (ChassisDataSource != null && ChassisDataSource.Count > 0 && ChassisDataSource[0].CRMData != null)
                {
                    return ChassisDataSource[0].CRMData.InsuranceDueDate.ToString("yyyy-MM-dd");
                }
                else
                    return LoginUserSession._defaultDate.ToString("yyyy-MM-dd");
            }
        }

        public string InsuranceType
        {
            get
            {
                if (ChassisDataSource != null && ChassisDataSource.Count > 0 && ChassisDataSource[0].CRMData != null)
                {
                    return ChassisDataSource[0].CRMData.InsuranceType;
                }
                else
                    return string.Empty;
            }
        }
        public string InsuranceCompany
        {
            get
            {
                if (ChassisDataSource != null && ChassisDataSource.Count > 0 && ChassisDataSource[0].CRMData != null)
                {
                    return ChassisDataSource[0].CRMData.InsuranceCompany;
                }
                else
                    return string.Empty;
            }
        }

        /// <summary>
        /// From here on the getters read the first chassis row directly, so they only check that
        /// the row exists, not its CRMData.
        /// </summary>
        public string TemporaryRegNo
        {
            get
            {
                if (ChassisDataSource != null && ChassisDataSource.Count > 0)
                {
                    return ChassisDataSource[0].TemporaryRegNo;
                }
                else
                    return string.Empty;
            }
        }

        public string NewChassisNo
        {
            get
            {
                if (ChassisDataSource != null && ChassisDataSource.Count > 0)
                {
                    return ChassisDataSource[0].NewChassisNo;
                }
                else
                    return string.Empty;
            }
        }

        /// <summary>
        /// An integer taken from the chassis row's Disc, separate from this row's decimal Disc.
        /// </summary>
        public int VehicleDisc
        {
            get
            {
                if (ChassisDataSource != null && ChassisDataSource.Count > 0)
                {
                    return ChassisDataSource[0].Disc;
                }
                else
                    return 0;
            }
        }

        public int AutoStart
        {
            get
            {
                if (ChassisDataSource != null && ChassisDataSource.Count > 0)
                {
                    return ChassisDataSource[0].AutoStart;
                }
                else
                    return 0;
            }
        }

        public string KeyNo
        {
            get
            {
                if (ChassisDataSource != null && ChassisDataSource.Count > 0)
                {
                    return ChassisDataSource[0].KeyNo;
                }
                else
                    return string.Empty;
            }
        }

        public string WheelType
        {
            get
            {
                if (ChassisDataSource != null && ChassisDataSource.Count > 0)
                {
                    return ChassisDataSource[0].WheelType;
                }
                else
                    return string.Empty;
            }
        }

        public string BatteryNo
        {
            get
            {
                if (ChassisDataSource != null && ChassisDataSource.Count > 0)
                {
                    return ChassisDataSource[0].BatteryNo;
                }
                else
                    return string.Empty;
            }
        }

        public string BatteryMake
        {
            get
            {
                if (ChassisDataSource != null && ChassisDataSource.Count > 0)
                {
                    return ChassisDataSource[0].BatteryMake;
                }
                else
                    return string.Empty;
            }
        }

        /// <summary>
        /// Falls back to the session default date when there is no chassis row.
        /// </summary>
        public DateTime ManufacturingDate
        {
            get
            {
                if (ChassisDataSource != null && ChassisDataSource.Count > 0)
                {
                    return ChassisDataSource[0].ManufacturingDate;
                }
                else
                    return LoginUserSession._defaultDate;
            }
        }

        public string ManufacturingDateAsyyyyMMdd
        {
            get
            {
                if (ChassisDataSource != null && ChassisDataSource.Count > 0)
                {
                    return ChassisDataSource[0].ManufacturingDate.ToString("yyyy-MM-dd");
                }
                else
                    return LoginUserSession._defaultDate.ToString("yyyy-MM-dd");
            }
        }

        public string EngineNo
        {
            get
            {
                if (ChassisDataSource != null && ChassisDataSource.Count > 0)
                {
                    return ChassisDataSource[0].EngineNo;
                }
                else
                    return string.Empty;
            }
        }

        /// <summary>
        /// Returns the first chassis row's ChassisNo, or an empty string when the collection is
        /// null or empty.
        /// </summary>
        public string ChassisNoForPrint
        {
            get
            {
                if (ChassisDataSource != null && ChassisDataSource.Count > 0)
                {
                    return ChassisDataSource[0].ChassisNo;
                }
                else
                    return string.Empty;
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
        /// Auto-property without change notification.
        /// </summary>
        public int RNo { get; set; }

        /// <summary>
        /// Assigning it copies Code, Description and ProductGroup from the model and loads the body
        /// fields from the database, all inside the setter call.
        /// </summary>
        public CommonMstData VehicleModel
        {
            get { return vehicleModel; }
            set
            {
                vehicleModel = value;
                FirePropertyChanged("VehicleModel");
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

        public string Description
        {
            get { return description; }
            set
            {
                description = value;
                FirePropertyChanged("Description");
            }
        }

        /// <summary>
        /// Filled from GetBalanceByBranchAndLocation when a product is chosen; it is not
        /// recalculated when Qty changes.
        /// </summary>
        public decimal Balance
        {
            get { return balance; }
            set
            {
                balance = value;
                FirePropertyChanged("Balance");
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

        public CommonMstData Size
        {
            get { return size; }
            set
            {
                size = value;
                FirePropertyChanged("Size");
            }
        }

        /// <summary>
        /// Set from the vehicle model's group name.
        /// </summary>
        public string ProductGroup
        {
            get { return productGroup; }
            set
            {
                productGroup = value;
                FirePropertyChanged("ProductGroup");
            }
        }

        public PartyMstData ContraAccount
        {
            get { return contraAccount; }
            set
            {
                contraAccount = value;
                FirePropertyChanged("ContraAccount");
            }
        }

        /// <summary>
        /// Set to the product's sales unit, or its base unit, when a product is chosen.
        /// </summary>
        public CommonMstData Unit
        {
            get { return unit; }
            set
            {
                unit = value;
                FirePropertyChanged("Unit");
            }
        }

        /// <summary>
        /// Its backing field pendingTypeId is declared further down with pendingId; both default to
        /// 0.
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
            get { return pendingVNo; }
            set
            {
                pendingVNo = value;
                FirePropertyChanged("PendingVNo");
            }

        }
        private int pendingTypeId;
        private long pendingId;
        public long PendingId
        {
            get { return pendingId; }
            set
            {
                pendingId = value;
                FirePropertyChanged("PendingId");
            }
        }

        public decimal PendingQty
        {
            get { return pendingQty; }
            set
            {
                pendingQty = value;
                FirePropertyChanged("PendingQty");
            }
        }

        public decimal PendingBalanceQty
        {
            get { return pendingBalanceQty; }
            set
            {
                pendingBalanceQty = value;
                FirePropertyChanged("PendingBalanceQty");
            }
        }

        /// <summary>
        /// Stored only; GetGross does not apply it.
        /// </summary>
        public decimal CF
        {
            get { return cf; }
            set
            {
                cf = value;
                FirePropertyChanged("CF");
            }
        }

        /// <summary>
        /// Assigning Qty runs the full recalculation: QtyInBase, row charges through the view
        /// model, Gross, GrossMinusDisc, AssVal with Net and the footer, the MRP fields and, in
        /// wholesale mode, ActuvalRate.
        /// </summary>
        public decimal Qty
        {
            get { return qty; }
            set
            {
                qty = value;
                FirePropertyChanged("Qty");
            }
        }

        /// <summary>
        /// Has no branch of its own, and is overwritten with Qty whenever Qty or Rate changes.
        /// </summary>
        public decimal QtyInBase
        {
            get { return qtyInBase; }
            set
            {
                qtyInBase = value;
                FirePropertyChanged("QtyInBase");
            }
        }

        /// <summary>
        /// Assigning MRP updates only MRPMinusRate, MRPAmount and MRPAmountMinusGross.
        /// </summary>
        public decimal MRP
        {
            get { return mrp; }
            set
            {
                mrp = value;
                FirePropertyChanged("MRP");
            }
        }

        public decimal MRPAmount
        {
            get { return mrpAmount; }
            set
            {
                mrpAmount = value;
                FirePropertyChanged("MRPAmount");
            }
        }

        /// <summary>
        /// Shares the Qty branch, so a rate change reruns the same chain.
        /// </summary>
        public decimal Rate
        {
            get { return rate; }
            set
            {
                rate = value;
                FirePropertyChanged("Rate");
            }
        }

        /// <summary>
        /// No branch handles Gross, so assigning it directly does not update GrossMinusDisc or
        /// AssVal.
        /// </summary>
        public decimal Gross
        {
            get { return gross; }
            set
            {
                gross = value;
                FirePropertyChanged("Gross");
            }
        }

        /// <summary>
        /// Used by the inclusive formula but has no branch, so a new rate shows in AssVal only at
        /// the next recalculation triggered by another property.
        /// </summary>
        public decimal DiscRate
        {
            get { return discRate; }
            set
            {
                discRate = value;
                FirePropertyChanged("DiscRate");
            }
        }

        /// <summary>
        /// Triggers GrossMinusDisc, an AssVal refresh and, in wholesale mode, a new ActuvalRate.
        /// </summary>
        public decimal Disc
        {
            get { return disc; }
            set
            {
                disc = value;
                FirePropertyChanged("Disc");
            }
        }

        /// <summary>
        /// Derived from gross minus disc in the Qty, Rate and Disc branches.
        /// </summary>
        public decimal GrossMinusDisc
        {
            get { return grossMinusDisc; }
            set
            {
                grossMinusDisc = value;
                FirePropertyChanged("GrossMinusDisc");
            }
        }

        /// <summary>
        /// Whoever assigns it, the AssVal branch builds Net from GetAssessableValue rather than
        /// from the value stored here. A hand-entered AssVal therefore does not reach Net through
        /// that branch, although the VAT and CST branches do read the stored assVal.
        /// </summary>
        public decimal AssVal
        {
            get { return assVal; }
            set
            {
                assVal = value;
                FirePropertyChanged("AssVal");
            }
        }

        /// <summary>
        /// Changes AssVal only when the header is Inclusive.
        /// </summary>
        public decimal VATRate
        {
            get { return vatRate; }
            set
            {
                vatRate = value;
                FirePropertyChanged("VATRate");
            }
        }

        /// <summary>
        /// Assigning VAT or CST rebuilds Net from the stored assVal outside wholesale mode and
        /// refreshes the footer in every mode.
        /// </summary>
        public decimal VAT
        {
            get { return vat; }
            set
            {
                vat = value;
                FirePropertyChanged("VAT");
            }
        }

        public decimal CSTRate
        {
            get { return cstRate; }
            set
            {
                cstRate = value;
                FirePropertyChanged("CSTRate");
            }
        }

        public decimal CST
        {
            get { return cst; }
            set
            {
                cst = value;
                FirePropertyChanged("CST");
            }
        }

        /// <summary>
        /// In wholesale mode assigning Net refreshes the footer. Outside that mode this class sets
        /// it itself, and the branch that sets it handles the footer.
        /// </summary>
        public decimal Net
        {
            get { return net; }
            set
            {
                net = value;
                FirePropertyChanged("Net");
            }
        }

        /// <summary>
        /// Stored and notified only. The balance lookup uses the header's location, not this one.
        /// </summary>
        public CommonMstData Location
        {
            get { return location; }
            set
            {
                location = value;
                FirePropertyChanged("Location");
            }
        }

        /// <summary>
        /// Null is replaced by an empty CommonMstData in the first group of checks.
        /// </summary>
        public CommonMstData Executive
        {
            get { return executive; }
            set
            {
                executive = value;
                FirePropertyChanged("Executive");
            }
        }
        public string LineInfo
        {
            get { return lineInfo; }
            set
            {
                lineInfo = value;
                FirePropertyChanged("LineInfo");
            }
        }
        /// <summary>
        /// Shared by product, vehicle model and party selection; the most recent of those
        /// selections sets it.
        /// </summary>
        public string Code
        {
            get { return code; }
            set
            {
                code = value;
                FirePropertyChanged("Code");
            }
        }

        #endregion
        #region OUT_OF_SCOPE
        /// <summary>
        /// Master record properties, stored and notified only; Group is the one exception.
        /// </summary>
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
        /// Null is replaced by an empty MstType through FirePropertyChanged.
        /// </summary>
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
            {
                return roleId;
            }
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

        #endregion

    }
}
