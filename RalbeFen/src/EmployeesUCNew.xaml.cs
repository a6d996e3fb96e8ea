/*
 * Turns employee master records stored as XElements into tree items, arranges those items in a WPF
 * TreeView by parent id, and connects the form's panels, grids and combo boxes to the view model.
 * GetPayStructureMstTreeViewItem reads the fixed attributes of one record and then fills nested
 * sections from child elements, chosen by element name. The tree methods take the list of built
 * items, add active roots and recurse into their children. The form methods share state through
 * _viewModel, which holds the lookup lists and the employee being edited. mstTreeViewItemList must
 * already hold the loaded items before GetGroupList reads groups from it.
 */
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using PrivoLia.PayRollModel;
using GarlaRex.ControlFactory;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using TalleTor.Rules;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using EmployeePositionData = PrivoLia.EmployeePositionData;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for EmployeesUCNew.xaml
    /// </summary>
    public partial class EmployeesUCNew : UserControl, IMaster
    {
        #region UserDefindFunctions..

        /// <summary>
        /// Builds one tree item from a single record element. The element's own attributes fill
        /// BaseData, and each known child element fills one section of EmployeeMstData. Child
        /// elements with any other name are ignored. The tree methods below use the result through
        /// its ParentId, Id, Inactive and GroupId.
        /// </summary>
        public PayRollYearMstTreeViewItem GetPayStructureMstTreeViewItem(XElement mstXEle, int mstTypeId)
        {
            // Each call makes a new item, so calling it twice for the same element gives two
            // separate tree items.
            PayRollYearMstTreeViewItem mstViewItemData = new PayRollYearMstTreeViewItem();
            // The type id comes from the caller, not from the XML, so every item built in one pass
            // shares the type the caller passes in.
            mstViewItemData.EmployeeMstData.BaseData.TypeId = mstTypeId;
            // These base attributes are read without null checks, so each of them must be present.
            // XElement.Attribute returns null for a missing name, and reading .Value on it then
            // throws NullReferenceException.
            mstViewItemData.Header = mstXEle.Attribute("Name").Value;
            mstViewItemData.EmployeeMstData.BaseData.Id = Convert.ToInt64(mstXEle.Attribute("MstId").Value);
            // A ParentId of 0 marks a root for AddingMstTreeViewItemsToTreeView. Any other value
            // ties the item under the item whose MstId matches it.
            mstViewItemData.EmployeeMstData.BaseData.ParentId = Convert.ToInt64(mstXEle.Attribute("ParentId").Value);
            mstViewItemData.EmployeeMstData.BaseData.Code = mstXEle.Attribute("Code").Value;
            mstViewItemData.EmployeeMstData.BaseData.Name = mstXEle.Attribute("Name").Value;
            mstViewItemData.EmployeeMstData.BaseData.Description = mstXEle.Attribute("Description").Value;
            // Inactive is parsed as an int, and only 0 lets the tree methods show the item. "1"
            // leaves the item out of the tree.
            mstViewItemData.EmployeeMstData.BaseData.Inactive = Convert.ToInt32(mstXEle.Attribute("Inactive").Value);
            // GroupId decides the tree font weight (0 gives normal, anything else gives bold).
            // GetGroupList picks out only items whose GroupId is exactly 1.
            mstViewItemData.EmployeeMstData.BaseData.GroupId = Convert.ToInt32(mstXEle.Attribute("GroupId").Value);
            if (mstXEle.HasElements)
            {
                foreach (var xele in mstXEle.Elements())
                {
                    // XName compares equal to the plain string here, so only child elements
                    // without a namespace and with exactly this name match.
                    if (xele.Name == "PersonalInfoData")
                    {
                        // Each optional attribute is set only when present, so a missing one keeps
                        // whatever default EmpPersonalInfoData already holds.
                        if (xele.Attribute("FirstName") != null)  mstViewItemData.EmployeeMstData.EmpPersonalInfoData.FirstName = xele.Attribute("FirstName").Value ;
                        if (xele.Attribute("LastName") != null)   mstViewItemData.EmployeeMstData.EmpPersonalInfoData.LastName = xele.Attribute("LastName").Value;
                        // Convert.ToDateTime uses the current culture, so a DOB such as
                        // "03/04/1990" is read as day-first or month-first depending on the
                        // machine's settings.
                        if (xele.Attribute("DOB") != null)        mstViewItemData.EmployeeMstData.EmpPersonalInfoData.DOB = Convert.ToDateTime(xele.Attribute("DOB").Value);
                        if (xele.Attribute("FatherName") != null) mstViewItemData.EmployeeMstData.EmpPersonalInfoData.FatherName = xele.Attribute("FatherName").Value;
                        if (xele.Attribute("GenderId") != null) mstViewItemData.EmployeeMstData.EmpPersonalInfoData.Gender = lh.GetCommonMstData(xele.Attribute("GenderId").Value);
                        if (xele.Attribute("BloodGroup") != null) mstViewItemData.EmployeeMstData.EmpPersonalInfoData.BloodGroup = xele.Attribute("BloodGroup").Value;
                        if (xele.Attribute("MartialStatus") != null) mstViewItemData.EmployeeMstData.EmpPersonalInfoData.MartialStatus = xele.Attribute("MartialStatus").Value;
                        if (xele.Attribute("Spouse") != null) mstViewItemData.EmployeeMstData.EmpPersonalInfoData.Spouse = xele.Attribute("Spouse").Value;
                        if (xele.Attribute("Nationality") != null) mstViewItemData.EmployeeMstData.EmpPersonalInfoData.Nationality = xele.Attribute("Nationality").Value;
                        // The attribute names and the target properties in these lines differ. The
                        // mapping is read exactly as written, attribute by attribute.
                        if (xele.Attribute("ESINumber") != null) mstViewItemData.EmployeeMstData.EmpPersonalInfoData.ResidentialStatus = xele.Attribute("ESINumber").Value;
                        if (xele.Attribute("DrivingLicenseNo") != null) mstViewItemData.EmployeeMstData.EmpPersonalInfoData.PlaceOfBirth = xele.Attribute("DrivingLicenseNo").Value;
                        if (xele.Attribute("PFNumber") != null) mstViewItemData.EmployeeMstData.EmpPersonalInfoData.MobileNo = xele.Attribute("PFNumber").Value;
                        if (xele.Attribute("AccountNo") != null) mstViewItemData.EmployeeMstData.EmpPersonalInfoData.Email = xele.Attribute("AccountNo").Value;
                        // The parsed id is handed to _viewModel.GetBasisBasedOnId, and its result
                        // becomes EmployeeType. Text that is not an integer throws before the call
                        // is made.
                        if (xele.Attribute("PaymentAccountId") != null) mstViewItemData.EmployeeMstData.EmployeeType = _viewModel.GetBasisBasedOnId(Convert.ToInt64(xele.Attribute("PaymentAccountId").Value));
                    }
                    else if (xele.Name == "PermanentAddressData")
                    {
                        // Every address field is plain text copied as is. Nothing is parsed, so
                        // none of these lines can throw on content.
                        if (xele.Attribute("Address1") != null) mstViewItemData.EmployeeMstData.EmpPermanentAddressData.Address1=xele.Attribute("Address1").Value;
                        if (xele.Attribute("Address2") != null) mstViewItemData.EmployeeMstData.EmpPermanentAddressData.Address2=xele.Attribute("Address2").Value;
                        if (xele.Attribute("City") != null) mstViewItemData.EmployeeMstData.EmpPermanentAddressData.City=xele.Attribute("City").Value;
                        if (xele.Attribute("State") != null) mstViewItemData.EmployeeMstData.EmpPermanentAddressData.State=xele.Attribute("State").Value;
                        if (xele.Attribute("Country") != null) mstViewItemData.EmployeeMstData.EmpPermanentAddressData.Country=xele.Attribute("Country").Value;
                        if (xele.Attribute("PIN") != null) mstViewItemData.EmployeeMstData.EmpPermanentAddressData.PinCode=xele.Attribute("PIN").Value;
                        if (xele.Attribute("Phone") != null) mstViewItemData.EmployeeMstData.EmpPermanentAddressData.Phone=xele.Attribute("Phone").Value;
                    }
                    else if (xele.Name == "LabourContractInfoData")
                    {
                        if (xele.Attribute("TransId") != null)
                        {
                            // Convert.ToInt64 runs inside the lambda, so the TransId text is
                            // parsed once for every element of the session list. A non-numeric
                            // TransId throws on the first comparison.
                            List<CommonMstData> depList = LoginUserSession._LoginMstDataList.Where(x => x.Id.Equals(Convert.ToInt64(xele.Attribute("TransId").Value))).ToList();
                            // When several entries share the id, the first in list order wins.
                            // When none match, Department keeps its previous value.
                            if (depList != null && depList.Count > 0)
                                mstViewItemData.EmployeeMstData.JoiningData.Department = depList[0];
                        }
                        if (xele.Attribute("ContractType") != null)  mstViewItemData.EmployeeMstData.JoiningData.Status =  xele.Attribute("ContractType").Value;
                        if (xele.Attribute("DateOfContract") != null) mstViewItemData.EmployeeMstData.JoiningData.JoinedOn = Convert.ToDateTime(xele.Attribute("DateOfContract").Value);
                        if (xele.Attribute("ExpiryDate") != null)  mstViewItemData.EmployeeMstData.JoiningData.ConfirmationDate =Convert.ToDateTime(xele.Attribute("ExpiryDate").Value);
                        if (xele.Attribute("DesignationId") != null)
                        {
                            // The designation lookup works the same way as the department lookup:
                            // it searches the same session list and takes the first entry whose Id
                            // matches.
                            List<CommonMstData> desgList = LoginUserSession._LoginMstDataList.Where(x => x.Id.Equals(Convert.ToInt64(xele.Attribute("DesignationId").Value))).ToList();
                            if (desgList != null && desgList.Count > 0)
                                mstViewItemData.EmployeeMstData.JoiningData.Designation = desgList[0];
                            
                        }
                        if (xele.Attribute("Description") != null) mstViewItemData.EmployeeMstData.JoiningData.NoticePeriod = xele.Attribute("Description").Value;
                       }
                    else if (xele.Name == "BankInfoData")
                    {
                        // isUp and bankId only carry the TryParse result for the account-type
                        // lookup below.
                        bool isUp = false;
                        int bankId = 0;
                        // The flag is stored as an integer string: "0" gives false and any other
                        // integer, such as "1", gives true. Empty text is skipped, but non-numeric
                        // text throws FormatException.
                        if (xele.Attribute("AccountNo2") != null && !string.IsNullOrEmpty(xele.Attribute("AccountNo2").Value))  mstViewItemData.EmployeeMstData.JoiningData.NoneedESI = Convert.ToBoolean(Convert.ToInt32(xele.Attribute("AccountNo2").Value));
                        if (xele.Attribute("AccountName2") != null && !string.IsNullOrEmpty(xele.Attribute("AccountName2").Value))
                        {
                            // TryParse never throws. For "abc", isUp is false and bankId is 0, so
                            // AccountType is left untouched.
                            isUp = int.TryParse(xele.Attribute("AccountName2").Value,out bankId);
                            // Ids of 0 or below are skipped too. "5" calls
                            // GetAccountTypeBasedOnId(5), while "0" and "-2" change nothing.
                            if (isUp && bankId > 0)
                            {
                                mstViewItemData.EmployeeMstData.JoiningData.AccountType =_viewModel.GetAccountTypeBasedOnId(bankId);
                            }
                        }
                        // The bank fields are copied as plain text, each only when its attribute
                        // exists.
                        if (xele.Attribute("BankName1") != null) mstViewItemData.EmployeeMstData.JoiningData.BankName = xele.Attribute("BankName1").Value;
                        if (xele.Attribute("BankBranch1") != null) mstViewItemData.EmployeeMstData.JoiningData.BankBranch = xele.Attribute("BankBranch1").Value;
                        if (xele.Attribute("AccountNo1") != null) mstViewItemData.EmployeeMstData.JoiningData.AccountNo = xele.Attribute("AccountNo1").Value;
                        if (xele.Attribute("AccountName1") != null) mstViewItemData.EmployeeMstData.JoiningData.AccountName = xele.Attribute("AccountName1").Value;
                        if (xele.Attribute("IFSCCode1") != null) mstViewItemData.EmployeeMstData.JoiningData.IFSCCode = xele.Attribute("IFSCCode1").Value;
                        if (xele.Attribute("MICRCode1") != null) mstViewItemData.EmployeeMstData .JoiningData.MICRCode = xele.Attribute("MICRCode1").Value;
                        if (xele.Attribute("BranchDetails1") != null) mstViewItemData.EmployeeMstData.JoiningData.BranchDetails = xele.Attribute("BranchDetails1").Value;

                    }
                    else if (xele.Name == "RegistrationInfoData")
                    {
                        if (xele.Attribute("PAN") != null) mstViewItemData.EmployeeMstData .JoiningData.PANNo = xele.Attribute("PAN").Value;
                        // When CENo is present it must hold an integer. Convert.ToInt64 of text
                        // such as "" or "A12" throws FormatException, unlike CEDivision below,
                        // which checks for empty text first.
                        if (xele.Attribute("CENo") != null) mstViewItemData.EmployeeMstData .JoiningData.UAN = Convert.ToInt64(xele.Attribute("CENo").Value);
                        // This uses the same integer-to-bool reading as AccountNo2: "0" gives
                        // false and "1" gives true.
                        if (xele.Attribute("CEDivision") != null && !string.IsNullOrEmpty(xele.Attribute("CEDivision").Value)) mstViewItemData.EmployeeMstData .JoiningData.NoneedPF = Convert.ToBoolean(Convert.ToInt32(xele.Attribute("CEDivision").Value));
                        if (xele.Attribute("TIN") != null) mstViewItemData.EmployeeMstData .JoiningData.PFNumber = xele.Attribute("TIN").Value;
                        // The GST attribute is parsed as a date with the current culture. Text
                        // that is not a date throws FormatException and stops the whole method.
                        if (xele.Attribute("GST") != null) mstViewItemData.EmployeeMstData .JoiningData.PFJoinDate = Convert.ToDateTime(xele.Attribute("GST").Value);
                        if (xele.Attribute("CST") != null) mstViewItemData.EmployeeMstData .JoiningData.FamilyPFNo = xele.Attribute("CST").Value;                        
                        if (xele.Attribute("LicenceNo") != null) mstViewItemData.EmployeeMstData .JoiningData.ProbationPeriod = xele.Attribute("LicenceNo").Value; 
                    }
                    else if (xele.Name == "HealthCardInfoData")
                    {
                        if (xele.Attribute("OrganisationName") != null) mstViewItemData.EmployeeMstData .JoiningData.ESIDetails = xele.Attribute("OrganisationName").Value;
                        if (xele.Attribute("HealthCardName") != null) mstViewItemData.EmployeeMstData .JoiningData.ESIName = xele.Attribute("HealthCardName").Value;
                        if (xele.Attribute("HealthCardNo") != null) mstViewItemData.EmployeeMstData .JoiningData.ESINo = xele.Attribute("HealthCardNo").Value;
                        if (xele.Attribute("IssueDate") != null) mstViewItemData.EmployeeMstData .JoiningData.ESIJoiningDate = Convert.ToDateTime(xele.Attribute("IssueDate").Value);
                        // This section writes into both JoiningData and EmpPersonalInfoData.
                        // ExpiryDate here sets MarriageDate.
                        if (xele.Attribute("ExpiryDate") != null) mstViewItemData.EmployeeMstData .EmpPersonalInfoData.MarriageDate = Convert.ToDateTime(xele.Attribute("ExpiryDate").Value);                        
                    }
                    else if (xele.Name == "LabourCardInfoData")
                    {  
                        if (xele.Attribute("LabourCardNo") != null) mstViewItemData.EmployeeMstData .JoiningData.Category = xele.Attribute("LabourCardNo").Value;
                        if (xele.Attribute("IssuedBy") != null) mstViewItemData.EmployeeMstData .JoiningData.Periodicity = xele.Attribute("IssuedBy").Value;
                        if (xele.Attribute("IssueDate") != null) mstViewItemData.EmployeeMstData .JoiningData.LWFJoinDate =Convert.ToDateTime( xele.Attribute("IssueDate").Value);
                        // The Nationality text is parsed with Convert.ToInt32, so "3" gives a
                        // Payment of 3 and text such as "IN" throws.
                        if (xele.Attribute("Nationality") != null) mstViewItemData.EmployeeMstData .JoiningData.Payment = Convert.ToInt32( xele.Attribute("Nationality").Value);
                        if (xele.Attribute("Comments") != null) mstViewItemData.EmployeeMstData .JoiningData.OtherDetails = xele.Attribute("Comments").Value;
                    }
                    else if (xele.Name.ToString() == "PhotoData")
                    {
                        // Only the path text is stored. No file is read here, and the image panel
                        // binds to this value through ApplyDataContext.
                        if (xele.Attribute("PhotoPath") != null)
                        {
                            mstViewItemData.EmployeeMstData.JoiningData.ImagePath = xele.Attribute("PhotoPath").Value;
                        }
                    }
                    else if (xele.Name.ToString() == "PayLocation")
                    {
                        if (xele.Elements() != null)
                        {
                            // Each child element of PayLocation becomes one EmployeePositionData
                            // row in document order. A row is added even if none of its attributes
                            // are present.
                            foreach (var dataXel in xele.Elements())
                            {                                
                                EmployeePositionData empPositionData = new EmployeePositionData();
                                if (dataXel.Attribute("ExecutiveId") !=null)
                                {
                                    // The category is resolved against the session master list by
                                    // id. When no entry matches, Category stays unset.
                                    List<CommonMstData> catList = LoginUserSession._LoginMstDataList.Where(x => x.Id.Equals(Convert.ToInt64(dataXel.Attribute("ExecutiveId").Value))).ToList();
                                    if (catList != null && catList.Count > 0)
                                        empPositionData.Category = catList[0];
                                }
                                if (dataXel.Attribute("InterestAccountId") != null)
                                {
                                    // The category type comes from _viewModel.CategoryTypeList
                                    // rather than the session list, so that list must be loaded
                                    // before this method runs.
                                    List<MstType> positionList = _viewModel.CategoryTypeList.Where(x => x.Id.Equals(Convert.ToInt64(dataXel.Attribute("InterestAccountId").Value))).ToList();
                                    if (positionList != null && positionList.Count > 0)
                                        empPositionData.CategoryType = positionList[0];
                                }
                                // EffectiveFrom and EffectiveTo are optional and independent. A
                                // row may carry either one, both or neither.
                                if (dataXel.Attribute("Date") != null)
                                    empPositionData.EffectiveFrom = Convert.ToDateTime(dataXel.Attribute("Date").Value);
                                if (dataXel.Attribute("InstallmentDate") != null)
                                    empPositionData.EffectiveTo = Convert.ToDateTime(dataXel.Attribute("InstallmentDate").Value);
                                if (dataXel.Attribute("PaymentAccountId") != null)
                                {
                                    // The PaymentAccountId text is passed through two lh calls,
                                    // and whatever the second returns is stored as PayStructure.
                                    CommonMstData gMstD = lh.GetMasterDataFromDataBaseUsingMstId(dataXel.Attribute("PaymentAccountId").Value);
                                    empPositionData.PayStructure = lh.ValidateWithGivenIdAndList(gMstD, _viewModel.PayStructureList);
                                }

                                // Rows are appended, not replaced, so PositionDataSource gains one
                                // row per PayLocation child on this new item.
                                mstViewItemData.EmployeeMstData.PositionDataSource.Add(empPositionData);
                            }
                        }
                    }
                    else if (xele.Name.ToString() == "Salary")
                    {
                        // Each child of Salary becomes one salary row in document order, appended
                        // to SalaryDataSource.
                        foreach (var dataXel in xele.Elements())
                        {
                            EmpJoiningDetailsData empSalData = new EmpJoiningDetailsData();
                            if (dataXel.Attribute("Height") != null)
                            {
                                // Height is read as the salary and Weight as TDS through
                                // Convert.ToDecimal, which uses the current culture. With a '.'
                                // decimal separator, "25000.50" gives 25000.50m.
                                empSalData.Salary = Convert.ToDecimal(dataXel.Attribute("Height").Value);
                            }
                            if (dataXel.Attribute("Weight") != null)
                            {
                                empSalData.TDS = Convert.ToDecimal(dataXel.Attribute("Weight").Value);
                            }
                            if (dataXel.Attribute("Date") != null)
                            {
                                empSalData.SalEffectiveFrom = Convert.ToDateTime(dataXel.Attribute("Date").Value);
                            }
                            // ProblemDescription is copied as plain text into Remarks.
                            if (dataXel.Attribute("ProblemDescription") != null)
                            {
                                empSalData.Remarks = dataXel.Attribute("ProblemDescription").Value;
                            }
                            mstViewItemData.EmployeeMstData.SalaryDataSource.Add(empSalData);
                        }
                    }
                }
            }
            // An element with no children still returns a valid item that carries only the
            // BaseData values.
            return mstViewItemData;
        }

        /// <summary>
        /// A null or empty list returns at once and leaves the TreeView as it was. Only a non-empty
        /// list clears and rebuilds it.
        /// </summary>
        private void LoadingMstTreeViewByMstTreeViewItemListMechanism(TreeView treeView, List<PayRollYearMstTreeViewItem> mstTreeViewList)
        {
            if (mstTreeViewList != null && mstTreeViewList.Count > 0)
            {
                AddingMstTreeViewItemsToTreeView(treeView, mstTreeViewList);
            }
        }

        private void AddingMstTreeViewItemsToTreeView(TreeView treeView, List<PayRollYearMstTreeViewItem> mstTreeViewList)
        {
            try
            {
                // The tree is cleared first so that items from an earlier load are removed before
                // the new ones are added.
                treeView.Items.Clear();
                // Roots are the items whose ParentId is 0, kept in list order.
                List<PayRollYearMstTreeViewItem> pList = mstTreeViewList.Where(x => x.EmployeeMstData.BaseData.ParentId.Equals(0)).ToList();
                foreach (PayRollYearMstTreeViewItem parentItem in pList)
                {
                    // An inactive root is skipped along with all of its descendants, because
                    // children are reached only by recursing from an added parent.
                    if (parentItem.EmployeeMstData.BaseData.Inactive == 0)
                    {
                        treeView.Items.Add(parentItem);
                        // Children are found by matching ParentId to this root's Id anywhere in
                        // the full list, so the list does not need to be sorted by level.
                        List<PayRollYearMstTreeViewItem> childList = mstTreeViewList.Where(x => x.EmployeeMstData.BaseData.ParentId.Equals(parentItem.EmployeeMstData.BaseData.Id)).ToList();
                        if (childList != null && childList.Count > 0)
                        {
                            AddingChildItemsToParentTreeViewItem(parentItem, childList, mstTreeViewList);
                        }
                        // Group items (GroupId not 0) are shown in bold and plain entries in
                        // normal weight. A GroupId of 1 or 2 both give bold.
                        if (parentItem.EmployeeMstData.BaseData.GroupId == 0)
                        {
                            parentItem.FontWeight = FontWeights.Normal;
                        }
                        else
                        {
                            parentItem.FontWeight = FontWeights.Bold;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception from the tree building is thrown again to the caller. The tree may
                // already be partly filled at that point.
                throw ex;
            }
        }

        /// <summary>
        /// Adds the active items of childList under parentItem and recurses for each one, searching
        /// the full list each time for the next level down. It follows the same Inactive and
        /// GroupId rules as the root pass.
        /// </summary>
        private void AddingChildItemsToParentTreeViewItem(PayRollYearMstTreeViewItem parentItem, List<PayRollYearMstTreeViewItem> childList, List<PayRollYearMstTreeViewItem> list)
        {
            try
            {
                // Clearing first keeps a parent's child items from piling up when the tree is
                // rebuilt.
                parentItem.Items.Clear();
                foreach (PayRollYearMstTreeViewItem item in childList)
                {
                    if (item.EmployeeMstData.BaseData.Inactive == 0)
                    {
                        parentItem.Items.Add(item);
                        // The grandchildren are looked up in the full list by this child's Id. For
                        // example, an item with Id 7 collects every item whose ParentId is 7.
                        List<PayRollYearMstTreeViewItem> childList1 = list.Where(x => x.EmployeeMstData.BaseData.ParentId.Equals(item.EmployeeMstData.BaseData.Id)).ToList();
                        if (childList != null && childList.Count > 0)
                        {
                            // The recursion goes one level deeper for each generation of ParentId
                            // links, and it ends when a level finds no matching items.
                            AddingChildItemsToParentTreeViewItem(item, childList1, list);
                        }
                        if (item.EmployeeMstData.BaseData.GroupId == 0)
                        {
                            item.FontWeight = FontWeights.Normal;
                        }
                        else
                        {
                            item.FontWeight = FontWeights.Bold;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private void ApplyComboBoxesItemSources()
        {                     
             // Each combo gets the list object that _viewModel holds right now. If the view model
             // later swaps a list for a new object, this method has to run again for the combo to
             // show it.
             comboEmployeeType.ItemsSource = _viewModel.EmployeeTypeList;
             comboAccountType.ItemsSource = _viewModel.AccountTypeList;
             comboDepartment.ItemsSource = _viewModel.DepartmentList;
             comboDesignation.ItemsSource = _viewModel.DesignationList;
             // The three dg-prefixed sources feed the position grid's columns. They match the
             // lists used to resolve Category, CategoryType and PayStructure in
             // GetPayStructureMstTreeViewItem.
             dgComboCategoryList.ItemsSource = _viewModel.CategoryList;
             dgcomboCategoryType.ItemsSource = _viewModel.CategoryTypeList;
             dgcomboPayStructure.ItemsSource = _viewModel.PayStructureList;
        }

        /// <summary>
        /// Builds a short id-and-name list of the active group items (GroupId exactly 1, Inactive
        /// 0) from mstTreeViewItemList, keeping their order. It returns an empty list when there
        /// are none.
        /// </summary>
        private List<MstType> GetGroupList()
        {
            List<MstType> SGmstList = new List<MstType>();
            List<PayRollYearMstTreeViewItem> groups = mstTreeViewItemList.Where(x => x.EmployeeMstData.BaseData.GroupId == 1 && x.EmployeeMstData.BaseData.Inactive == 0).ToList();
            foreach (PayRollYearMstTreeViewItem item in groups)
            {
                // Each entry is a new MstType carrying only Id and Name. The tree items themselves
                // are not shared.
                MstType smd = new MstType();
                smd.Id = item.EmployeeMstData.BaseData.Id;
                smd.Name = item.EmployeeMstData.BaseData.Name;
                SGmstList.Add(smd);
            }
            return SGmstList;
        }

        /// <summary>
        /// Points each panel and grid at the matching part of _viewModel._employeeMstData. The
        /// bindings hold those objects, so after the employee object or one of its parts is
        /// replaced, this method must run again.
        /// </summary>
        private void ApplyDataContext()
        {
            wpMaster.DataContext = _viewModel._employeeMstData;
            wpVoucherDisplay.DataContext = _viewModel._employeeMstData;
            wpPersonalInformation.DataContext = _viewModel._employeeMstData.EmpPersonalInfoData;
            wpPermanentAddress.DataContext = _viewModel._employeeMstData.EmpPermanentAddressData;
            // wpImage is assigned twice in this method. Because the ImagePath assignment below
            // comes later, wpImage ends with the path string as its DataContext.
            wpImage.DataContext = _viewModel._employeeMstData.JoiningData;
            wpJoiningDetails.DataContext = _viewModel._employeeMstData.JoiningData;
            // The grids take the collections as ItemsSource, so rows added to PositionDataSource
            // or SalaryDataSource go into the collection the grid is bound to.
            dgPosition.ItemsSource = _viewModel._employeeMstData.PositionDataSource;
            wpBankAccount.DataContext =_viewModel._employeeMstData.JoiningData;
            wpESIAccount.DataContext = _viewModel._employeeMstData.JoiningData;
            wpPFAccount.DataContext = _viewModel._employeeMstData.JoiningData;
            wpLWFAccount.DataContext = _viewModel._employeeMstData.JoiningData;
            wpImage.DataContext = _viewModel._employeeMstData.JoiningData.ImagePath;
            dgSalary.ItemsSource = _viewModel._employeeMstData.SalaryDataSource;
 

        }
        /// <summary>
        /// Puts the form into create mode. It sets isMaster, marks the group field as required with
        /// "*", and resets GroupId to 0, so a new record starts as a plain entry that the tree
        /// would show in normal weight.
        /// </summary>
        public void ApplyCreateNewMasterData()
        {
            isMaster = true;
            lblGroupMandatory.Text = "*";
            lblMessage.Text = "Create New Master";
            _viewModel._employeeMstData.BaseData.GroupId = 0;
        }
        #endregion UserDefindFunctions..
    }

}
