/*
 * Rebuilds the view model's screen state from XML, either fetched from the database or passed in
 * as a stored transaction. Each filler walks the child elements of an XElement, reads attributes
 * whose names come from LandevelEnums members, and writes the results into shared fields such as
 * _headerData, _paymentsDataSource, _documentsBodyDataSource and
 * _schoolMaterialIssueBodyDataSource. Most string ids are handed to lh lookups, some of them
 * together with a cached list. GetFeeStructuresList has to run before FeeStructureFilling, because
 * the latter iterates FilteredFeeStructuresList. FeeStructureFilling and SectionFilling both
 * replace editedFSList, so whichever runs last owns that field.
 */
namespace PrivoLia
{
    using System;
    using System.Collections.Generic;
    using System.Data.SqlClient;
    using TalleTor;
    using TalleTor.DataModel;
    using TalleTor.Constants;
    using TalleTor.Helpers;
    using System.Data;
    using System.Linq;
    using System.Xml.Linq;
    using System.Xml.Serialization;
    using System.Web;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using TalleTor.LandevelEnums;
    using System.Drawing;
    using PrivoLia.TransactionsModel;
    public partial class EducationManagementViewModel
    {       
        /// <summary>
        /// Does nothing unless ToClass is non-null and has a positive Id. Otherwise it sends a
        /// request element to the MstFeeStructure stored procedure. A null or empty reply leaves
        /// every list unchanged. A non-empty reply is parsed, mapped and stored in
        /// FilteredFeeStructuresList, after which every body row and the header combo list are
        /// rebuilt.
        /// </summary>
        public void GetFeeStructuresList(CommonMstData ToClass)
        {
            if (ToClass != null && ToClass.Id > 0)
            {
                DataConnHelper dch = new DataConnHelper();
                // Enum ToString yields the member name, so for ToClass.Id 12 the request is an Mst
                // element wrapping an MstData element with attribute MstId="12".
                XElement fetchStudentsTransEle = new XElement(LandevelEnums.MstXML.Mst.ToString(),
                new XElement(LandevelEnums.MstXML.MstData.ToString(),
                 new XAttribute(LandevelEnums.MstDataXML.MstId.ToString(), ToClass.Id)));
                var requiredStudentsListXML = dch.GetResultFromDataBase(LandevelEnums.SPName.MstFeeStructure.ToString(), fetchStudentsTransEle, LandevelEnums.TransType.MstFeeStructures.ToString());
                if (!string.IsNullOrEmpty(requiredStudentsListXML))
                {
                    XElement fetchedStudentsTransXMLData = XElement.Parse(requiredStudentsListXML);
                    var filteredList = GetFeeStructureDataList(fetchedStudentsTransXMLData);
                    // Assigned before the rows are rebuilt; FeeStructureFilling later iterates
                    // this list to decide which fee structures are selected.
                    FilteredFeeStructuresList = filteredList;
                    // GetComboCheckBoxFeeStructureList is called once per row rather than one
                    // result being assigned to every row.
                    foreach (EducationManagementBodyData data in _bodyDataSource)
                    {
                        data.ToFeeStructuresList = GetComboCheckBoxFeeStructureList();
                    }
                    FeeStructuresList();
                }
            }
        }
        /// <summary>
        /// Produces one entry per child element, in document order, and an empty list for an
        /// element with no children. Each child must carry a FeeStructureId attribute, or .Value
        /// throws NullReferenceException. Whatever the lh lookup returns is added as is, including
        /// for an id that is absent from FeeStructureList.
        /// </summary>
        public List<CommonMstData> GetFeeStructureDataList(XElement dataXEle)
        {
            List<CommonMstData> list = new List<CommonMstData>();
            foreach (XElement xe in dataXEle.Elements())
            {
                CommonMstData data2 = lh.GetCommonMstDataByGivenList(xe.Attribute(LandevelEnums.MstDataXML.FeeStructureId.ToString()).Value, FeeStructureList);
                list.Add(data2);

            }
            return list;
        }
        /// <summary>
        /// Refreshes the header-level combo list; GetFeeStructuresList calls it after updating
        /// every row.
        /// </summary>
        private void FeeStructuresList()
        {
            ComboCheckBoxFeeStructureList = GetComboCheckBoxFeeStructureList();
        }
        /// <summary>
        /// Matches rows by position: the i-th child element updates the i-th row of
        /// _EditedbodyDataSource. Example: 3 elements and 2 rows update rows 0 and 1, and the third
        /// element is skipped. Rows beyond the element count keep their values, and a null source
        /// means no row changes.
        /// </summary>
        void StudentClassTransferBodyFillingForDelete(XElement dataXEle)
        {
            var count = 0;
            foreach (XElement xe in dataXEle.Elements())
            {
                if (_EditedbodyDataSource != null)
                {
                    if (_EditedbodyDataSource.Count > count)
                    {
                        EducationManagementBodyData data1 = this._EditedbodyDataSource[count];
                        data1.AdmissionNo = xe.Attribute(LandevelEnums.TransDataXML.AdmissionNo.ToString()).Value;
                        data1.RollNo = xe.Attribute(LandevelEnums.TransDataXML.CurrentRollNo.ToString()).Value;
                        // Status must be an integer string, or Convert.ToInt32 throws
                        // FormatException.
                        data1.Select = Convert.ToInt32(xe.Attribute(LandevelEnums.TransLineXML.Status.ToString()).Value);
                        data1.Student = lh.GetCommonMstDataByGivenList(xe.Attribute(LandevelEnums.TransLineXML.StudentId.ToString()).Value, StudentList);
                        data1.NewRollNo = xe.Attribute(LandevelEnums.TransDataXML.NewRollNo.ToString()).Value;
                        data1.LineInfo = xe.Attribute(LandevelEnums.TransDataXML.LineInfo.ToString()).Value;
                    }
                }
                // Incremented even when a row is skipped, so element and row indexes stay aligned.
                count++;

            }

        }
        /// <summary>
        /// Clears the payment rows and rebuilds them from the AccountsData children only; other
        /// child names are ignored. Each row is constructed with the current
        /// _headerData.ExchangeRate, so the header must be filled before this runs. Every listed
        /// attribute is required: a missing one throws NullReferenceException, and a bad number or
        /// date throws FormatException.
        /// </summary>
        private void PaymentsDataFillingProcess(XElement headerXEle)
        {
            _paymentsDataSource.Clear();
            foreach (XElement xe1 in headerXEle.Elements())
            {
                if (xe1.Name.ToString() == (LandevelEnums.TransDataXML.AccountsData.ToString()))
                {
                    PaymentsData paym = new PaymentsData(_headerData.ExchangeRate);
                    paym.Account = lh.GetMasterDataFromDataBaseUsingMstId(xe1.Attribute(LandevelEnums.TransDataXML.ContraAccountId.ToString()).Value);
                    paym.Amount = Convert.ToDecimal(xe1.Attribute(LandevelEnums.TransDataXML.Amount.ToString()).Value);
                    paym.AmountInCC = Convert.ToDecimal(xe1.Attribute(LandevelEnums.TransDataXML.AmountInCC.ToString()).Value);
                    paym.InstrumentType = xe1.Attribute(LandevelEnums.TransDataXML.InstrumentType.ToString()).Value;
                    paym.InstrumentNo = xe1.Attribute(LandevelEnums.TransDataXML.InstrumentNo.ToString()).Value;
                    paym.InstrumentDate = Convert.ToDateTime(xe1.Attribute(LandevelEnums.TransDataXML.InstrumentDate.ToString()).Value);
                    paym.InstrumentDetails = xe1.Attribute(LandevelEnums.TransDataXML.InstrumentDetails.ToString()).Value;
                    paym.Executive = lh.GetCommonMstData(xe1.Attribute(LandevelEnums.TransDataXML.ExecutiveId.ToString()).Value);
                    paym.LineInfo = xe1.Attribute(LandevelEnums.TransDataXML.LineInfo.ToString()).Value;

                    _paymentsDataSource.Add(paym);
                }
            }
            // One blank row is always appended after the loaded rows, so two AccountsData elements
            // give three entries and an input with none gives one.
            _paymentsDataSource.Add(new PaymentsData(_headerData.ExchangeRate));
        }
        /// <summary>
        /// Clears the document rows and rebuilds them from the RequiredDocumentsData children only.
        /// </summary>
        private void RequiredDocumentsBodyFillingValues(XElement accountsXEle)
        {
            _documentsBodyDataSource.Clear();
            foreach (XElement xe in accountsXEle.Elements())
            {
                if (xe.Name.ToString() == (LandevelEnums.TransDataXML.RequiredDocumentsData.ToString()))
                {
                    RequiredDocumentsData reqDocData = new RequiredDocumentsData();
                    reqDocData.DocumentType = lh.GetCommonMstDataByGivenList(xe.Attribute(LandevelEnums.TransDataXML.DocumentTypeId.ToString()).Value, DocumentTypesList);
                    reqDocData.ImagePath = xe.Attribute(LandevelEnums.TransDataXML.DocumentTypePath.ToString()).Value;
                    // Only the exact value 1 sets Select. A value such as 0 or 2 leaves Select at
                    // whatever the constructor set.
                    int isSelected = Convert.ToInt32(xe.Attribute(LandevelEnums.TransDataXML.Select.ToString()).Value);
                    if (isSelected == 1)
                    {
                        reqDocData.Select = 1;
                    }
                    _documentsBodyDataSource.Add(reqDocData);
                }
            }
        }
        /// <summary>
        /// Appends to _schoolMaterialIssueBodyDataSource without clearing it, so calling this twice
        /// duplicates the rows. Only ProductsData children are read.
        /// AddNewRowToTheDataGridWithHeaderMstValues runs once, after the loop, even when no
        /// product was found.
        /// </summary>
        public void BodyFillingValuesForBooksIssue(XElement productsXEle)
        {
            foreach (XElement xe3 in productsXEle.Elements())
            {
                if (xe3.Name.ToString() == (LandevelEnums.TransDataXML.ProductsData.ToString()))
                {
                    SchoolMaterialIssueBodyData data1 = new SchoolMaterialIssueBodyData(this);
                    // The product result is dereferenced down several levels, so a null product or
                    // a null nested group, brand or other attribute object throws
                    // NullReferenceException.
                    data1.Product = lh.GetProductMstItemMstDataById(xe3.Attribute(LandevelEnums.TransDataXML.ProductId.ToString()).Value);
                    data1.ImagePath = data1.Product.ImagePath;
                    data1.Description = data1.Product.BaseData.Description;
                    data1.ProductGroup = data1.Product.BaseData.Group.Name;
                    data1.ProductBrand = data1.Product.AttributesData.Brand.Name;
                    data1.ProductCategory = data1.Product.AttributesData.Category.Name;
                    data1.ProductSubCategory = data1.Product.AttributesData.SubCategory.Name;
                    data1.ProductType = data1.Product.AttributesData.Type.Name;
                    data1.ProductSubType = data1.Product.AttributesData.SubType.Name;
                    data1.ProductStyle = data1.Product.AttributesData.Style.Name;
                    data1.ProductVariant = data1.Product.AttributesData.Variant.Name;
                    data1.Color = lh.GetCommonMstData((xe3.Attribute(LandevelEnums.TransDataXML.ColorId.ToString()).Value));
                    data1.Size = lh.GetCommonMstData(xe3.Attribute(LandevelEnums.TransDataXML.SizeId.ToString()).Value);
                    data1.ContraAccount = lh.GetPartyMstData(xe3.Attribute(LandevelEnums.TransDataXML.ContraAccountId.ToString()).Value);
                    // The pending attributes are optional; each absent one leaves its property at
                    // the row's default.
                    if (xe3.Attribute(LandevelEnums.TransDataXML.PendingVNo.ToString()) != null)
                    {
                        data1.PendingVNo = xe3.Attribute(LandevelEnums.TransDataXML.PendingVNo.ToString()).Value;
                    }
                    if (xe3.Attribute(LandevelEnums.TransDataXML.PendingQty.ToString()) != null)
                    {
                        data1.PendingQty = Convert.ToDecimal(xe3.Attribute(LandevelEnums.TransDataXML.PendingQty.ToString()).Value);
                    }
                    if (xe3.Attribute(LandevelEnums.TransDataXML.PendingBalanceQty.ToString()) != null)
                    {
                        data1.PendingBalanceQty = Convert.ToDecimal(xe3.Attribute(LandevelEnums.TransDataXML.PendingBalanceQty.ToString()).Value);
                    }
                    if (xe3.Attribute(LandevelEnums.TransDataXML.PendingId.ToString()) != null)
                    {
                        data1.PendingId = Convert.ToInt64(xe3.Attribute(LandevelEnums.TransDataXML.PendingId.ToString()).Value);
                    }
                    data1.Unit = lh.GetCommonMstData((xe3.Attribute(LandevelEnums.TransDataXML.UnitId.ToString()).Value));
                    data1.CF = Convert.ToDecimal(xe3.Attribute(LandevelEnums.TransDataXML.CF.ToString()).Value);
                    // A positive pending balance takes priority: Qty and QtyInBase both equal it,
                    // the Qty attribute is not read, and CF is not applied. Example: balance 5
                    // with CF 12 gives Qty 5 and QtyInBase 5. With balance 0, Qty 4 and CF 12 give
                    // QtyInBase 48.
                    if (data1.PendingBalanceQty > 0)
                    {
                        data1.Qty = data1.PendingBalanceQty;
                        data1.QtyInBase = data1.PendingBalanceQty;
                    }
                    else
                    {
                        data1.Qty = Convert.ToDecimal(xe3.Attribute(LandevelEnums.TransDataXML.Qty.ToString()).Value);
                        data1.QtyInBase = data1.Qty * data1.CF;
                    }
                    data1.MRP = Convert.ToDecimal(xe3.Attribute(LandevelEnums.TransDataXML.MRP.ToString()).Value);
                    data1.Rate = Convert.ToDecimal(xe3.Attribute(LandevelEnums.TransDataXML.Rate.ToString()).Value);
                    // Derived values, for example Qty 4 and MRP 25 give MRPAmount 100. Gross is
                    // not assigned in this method, so MRPAmountMinusGross uses whatever value the
                    // row's Gross holds at this point.
                    data1.MRPAmount = data1.Qty * data1.MRP;
                    data1.MRPMinusRate = data1.MRP - data1.Rate;
                    data1.MRPAmountMinusGross = data1.MRPAmount - data1.Gross;
                    data1.DiscRate = Convert.ToDecimal(xe3.Attribute(LandevelEnums.TransDataXML.DiscRate.ToString()).Value);
                    data1.Disc = Convert.ToDecimal(xe3.Attribute(LandevelEnums.TransDataXML.Disc.ToString()).Value);
                    data1.GrossMinusDisc = Convert.ToDecimal(xe3.Attribute(LandevelEnums.TransDataXML.GrossMinusDisc.ToString()).Value);
                    data1.AssVal = Convert.ToDecimal(xe3.Attribute(LandevelEnums.TransDataXML.AssVal.ToString()).Value);
                    // The service tax, cess and CST attributes are optional and are read only when
                    // present.
                    if (xe3.Attribute(LandevelEnums.TransDataXML.ServiceTaxRate.ToString()) != null)
                    {
                        data1.STRate = Convert.ToDecimal(xe3.Attribute(LandevelEnums.TransDataXML.ServiceTaxRate.ToString()).Value);
                    }
                    if (xe3.Attribute(LandevelEnums.TransDataXML.ServiceTax.ToString()) != null)
                    {
                        data1.ST = Convert.ToDecimal(xe3.Attribute(LandevelEnums.TransDataXML.ServiceTax.ToString()).Value);
                    }
                    if (xe3.Attribute(LandevelEnums.TransDataXML.EdCessRate.ToString()) != null)
                    {
                        data1.EdCessRate = Convert.ToDecimal(xe3.Attribute(LandevelEnums.TransDataXML.EdCessRate.ToString()).Value);
                    }
                    if (xe3.Attribute(LandevelEnums.TransDataXML.EdCess.ToString()) != null)
                    {
                        data1.EdCess = Convert.ToDecimal(xe3.Attribute(LandevelEnums.TransDataXML.EdCess.ToString()).Value);
                    }
                    if (xe3.Attribute(LandevelEnums.TransDataXML.SHEdCessRate.ToString()) != null)
                    {
                        data1.SHEdCessRate = Convert.ToDecimal(xe3.Attribute(LandevelEnums.TransDataXML.SHEdCessRate.ToString()).Value);
                    }
                    if (xe3.Attribute(LandevelEnums.TransDataXML.SHEdCess.ToString()) != null)
                    {
                        data1.SHEdCess = Convert.ToDecimal(xe3.Attribute(LandevelEnums.TransDataXML.SHEdCess.ToString()).Value);
                    }
                    // VATRate has no presence check, so an element without it throws
                    // NullReferenceException.
                    data1.VATRate = Convert.ToDecimal(xe3.Attribute(LandevelEnums.TransDataXML.VATRate.ToString()).Value);
                    if (xe3.Attribute(LandevelEnums.TransDataXML.CSTRate.ToString()) != null)
                    {
                        data1.CSTRate = Convert.ToDecimal(xe3.Attribute(LandevelEnums.TransDataXML.CSTRate.ToString()).Value);
                    }
                    if (xe3.Attribute(LandevelEnums.TransDataXML.CST.ToString()) != null)
                    {
                        data1.CST = Convert.ToDecimal(xe3.Attribute(LandevelEnums.TransDataXML.CST.ToString()).Value);
                    }
                    data1.Executive = lh.GetCommonMstData(xe3.Attribute(LandevelEnums.TransDataXML.ExecutiveId.ToString()).Value);
                    data1.LineInfo = xe3.Attribute(LandevelEnums.TransDataXML.LineInfo.ToString()).Value;
                    _schoolMaterialIssueBodyDataSource.Add(data1);
                }

            }
            AddNewRowToTheDataGridWithHeaderMstValues();
        }
        /// <summary>
        /// Output follows the order of FilteredFeeStructuresList, not the XML. A master entry is
        /// marked Selected when any child element has an equal FeeStructureId, and its name is then
        /// appended to listofSelectedFeeStructuresForEditMode, which is not cleared here. Example:
        /// master ids 3, 5, 8 and an XML id of 5 give 3 unselected, 5 selected and 8 unselected.
        /// XML ids that are not in the master list are ignored.
        /// </summary>
        List<SectionSelectionCommonMstData> FeeStructureFilling(XElement dataXEle)
        {
            List<XElement> studlist = (dataXEle.Elements()).ToList();
            this.editedFSList = new List<SectionSelectionCommonMstData>();
            foreach (CommonMstData data2 in FilteredFeeStructuresList)
            {
                // Where evaluates every child, so each one needs a FeeStructureId that parses as
                // Int64 or the call throws. The whole element list is rescanned for each master
                // entry.
                var studinfo = studlist.Where(x => Convert.ToInt64(x.Attribute(LandevelEnums.MstDataXML.FeeStructureId.ToString()).Value).Equals(data2.Id)).ToList();
                // ToList never returns null, so the Count check alone decides the branch;
                // duplicate XML ids still produce a single item.
                if (studinfo != null && studinfo.Count > 0)
                {
                    // The matched XML id equals data2.Id by construction, so the item keeps the
                    // master id paired with the master name.
                    SectionSelectionCommonMstData item = new SectionSelectionCommonMstData(Convert.ToInt64(studinfo[0].Attribute(LandevelEnums.MstDataXML.FeeStructureId.ToString()).Value), data2.Name);
                    item.Selected = true;
                    this.editedFSList.Add(item);
                    this.listofSelectedFeeStructuresForEditMode.Add(item.Name);
                }
                else
                {
                    SectionSelectionCommonMstData data4 = new SectionSelectionCommonMstData(data2.Id, data2.Name);
                    this.editedFSList.Add(data4);
                }
            }
            // Returns the same instance that is now stored in editedFSList.
            return this.editedFSList;
        }
        /// <summary>
        /// Same selection pattern as FeeStructureFilling, here over SectionList with SectionId
        /// attributes. It also replaces editedFSList, and it appends the matched names to
        /// listofSelectedSectionForEditMode without clearing that list first.
        /// </summary>
        List<SectionSelectionCommonMstData> SectionFilling(XElement dataXEle)
        {
            List<XElement> studlist = (dataXEle.Elements()).ToList();
            this.editedFSList = new List<SectionSelectionCommonMstData>();
            foreach (CommonMstData data2 in SectionList)
            {
                // Every child needs a SectionId that parses as Int64, since all children are
                // evaluated for each section.
                var studinfo = studlist.Where(x => Convert.ToInt64(x.Attribute(LandevelEnums.MstDataXML.SectionId.ToString()).Value).Equals(data2.Id)).ToList();
                if (studinfo != null && studinfo.Count > 0)
                {
                    SectionSelectionCommonMstData item = new SectionSelectionCommonMstData(Convert.ToInt64(studinfo[0].Attribute(LandevelEnums.MstDataXML.SectionId.ToString()).Value), data2.Name);
                    item.Selected = true;
                    this.editedFSList.Add(item);
                    this.listofSelectedSectionForEditMode.Add(item.Name);
                }
                else
                {
                    SectionSelectionCommonMstData data4 = new SectionSelectionCommonMstData(data2.Id, data2.Name);
                    this.editedFSList.Add(data4);
                }
            }
            return this.editedFSList;
        }
        /// <summary>
        /// Every child element overwrites Cash and Card, so the last element wins. Example:
        /// children with Cash 100 and then 40 leave Cash at 40. AmounttobePaid changes only when
        /// CreditVoucherAmount is present; otherwise it keeps its previous value.
        /// </summary>
        public void CollectionFillingValues(XElement headerXEle)
        {

            foreach (XElement xe in headerXEle.Elements())
            {
                _headerData.Cash = Convert.ToDecimal(xe.Attribute(LandevelEnums.TransDataXML.Cash.ToString()).Value);
                _headerData.Card = Convert.ToDecimal(xe.Attribute(LandevelEnums.TransDataXML.Card.ToString()).Value);
                if (xe.Attribute(LandevelEnums.TransDataXML.CreditVoucherAmount.ToString()) != null)
                    _headerData.AmounttobePaid = Convert.ToDecimal(xe.Attribute(LandevelEnums.TransDataXML.CreditVoucherAmount.ToString()).Value);
            }
        }
        /// <summary>
        /// Fills _headerData from each child element in turn, so with several children the last one
        /// wins. editMode decides _transId: the parsed TransId when editing, 0 otherwise. Broker,
        /// Waybill, Vehicle and Driver are stored under their own names, and LocationId fills
        /// SecondLanguage. Unlike HeaderFillingValues, it does not read Reason, RegVNo or ACRGZ.
        /// </summary>
        public void HeaderFillingValuesForIssueTC(XElement headerXEle, bool editMode)
        {
            int m = 0;
            foreach (XElement xe in headerXEle.Elements())
            {
                if (editMode)
                {
                    _transId = Convert.ToInt64(xe.Attribute(LandevelEnums.TransDataXML.TransId.ToString()).Value);
                    _headerData.Date = Convert.ToDateTime(xe.Attribute(LandevelEnums.TransDataXML.Date.ToString()).Value);
                }
                else
                {

                    _transId = 0;
                    _headerData.Date = DateTime.Now;

                }
                // Date is then set from the attribute in both modes, so a Date attribute is
                // required even when editMode is false.
                _headerData.Date = Convert.ToDateTime(xe.Attribute(LandevelEnums.TransDataXML.Date.ToString()).Value);
                if (xe.Attribute(LandevelEnums.TransDataXML.DueDate.ToString()) != null) _headerData.AssigningDate = Convert.ToDateTime(xe.Attribute(LandevelEnums.TransDataXML.DueDate.ToString()).Value);
                _headerData.ChequeDate = Convert.ToDateTime(xe.Attribute(LandevelEnums.TransDataXML.LRDate.ToString()).Value);
                // BranchId and ContraAccountId must be valid Int64 strings; Convert.ToInt64 throws
                // on anything else.
                _headerData.Branch = lh.GetPartyMstDataByGivenList(Convert.ToInt64(xe.Attribute(LandevelEnums.TransDataXML.BranchId.ToString()).Value), BranchList);
                _headerData.Executive = lh.GetCommonMstData(xe.Attribute(LandevelEnums.TransDataXML.ExecutiveId.ToString()).Value);
                _headerData.VoucherType = lh.GetCommonMstData(xe.Attribute(LandevelEnums.TransDataXML.VoucherTypeId.ToString()).Value);
                _headerData.BankName = lh.GetCommonMstData(xe.Attribute(LandevelEnums.TransDataXML.AgentId.ToString()).Value);
                _headerData.TaxClass = lh.GetCommonMstData(xe.Attribute(LandevelEnums.TransDataXML.TaxClassId.ToString()).Value);
                _headerData.PriceList = lh.GetCommonMstData(xe.Attribute(LandevelEnums.TransDataXML.PriceListId.ToString()).Value);
                _headerData.ContraAccount = lh.GetPartyMstDataByGivenList(Convert.ToInt64(xe.Attribute(LandevelEnums.TransDataXML.ContraAccountId.ToString()).Value), ContraAccountList);
                _headerData.Remarks = xe.Attribute(LandevelEnums.TransDataXML.Remarks.ToString()).Value;
                _headerData.InstrumentNo = xe.Attribute(LandevelEnums.TransDataXML.LRNo.ToString()).Value;
                _headerData.RefBillNo = xe.Attribute(LandevelEnums.TransDataXML.RefBillNo.ToString()).Value;
                _headerData.RefBillDate = Convert.ToDateTime(xe.Attribute(LandevelEnums.TransDataXML.RefBillDate.ToString()).Value);
                _headerData.Broker = (xe.Attribute(LandevelEnums.TransDataXML.Broker.ToString()).Value);
                _headerData.WayBill = (xe.Attribute(LandevelEnums.TransDataXML.Waybill.ToString()).Value);
                _headerData.Vehicle = (xe.Attribute(LandevelEnums.TransDataXML.Vehicle.ToString()).Value);
                _headerData.Driver = (xe.Attribute(LandevelEnums.TransDataXML.Driver.ToString()).Value);
                _headerData.ToClassGroup = lh.GetMstTypeDataByGivenList(xe.Attribute(LandevelEnums.TransDataXML.RouteId.ToString()).Value, ToClassGroupList);
                _headerData.StudentPreviousGroupId = Convert.ToInt64(xe.Attribute(LandevelEnums.TransDataXML.WarehouseId.ToString()).Value);
                // Shares the same ToClassGroup value with _editedDataForClassTransfer so that both
                // objects agree.
                _editedDataForClassTransfer.ToClassGroup = _headerData.ToClassGroup;
                if (xe.Attribute(LandevelEnums.TransDataXML.AccountId.ToString()) != null)
                    _headerData.IncomeAccount = lh.GetPartyMstDataByGivenList(Convert.ToInt64(xe.Attribute(LandevelEnums.TransDataXML.AccountId.ToString()).Value), IncomeAccountList);
                // The same ContraAccountId is looked up again, here against CashCardAccountList
                // instead of ContraAccountList.
                if (xe.Attribute(LandevelEnums.TransDataXML.ContraAccountId.ToString()) != null)
                    _headerData.CashCardAccount = lh.GetPartyMstDataByGivenList(Convert.ToInt64(xe.Attribute(LandevelEnums.TransDataXML.ContraAccountId.ToString()).Value), CashCardAccountList);
                // Section ids go into the editSection and editToSection fields rather than into
                // _headerData.
                if (xe.Attribute(LandevelEnums.TransDataXML.DepartmentId.ToString()) != null)
                    editSection = lh.GetCommonMstData(xe.Attribute(LandevelEnums.TransDataXML.DepartmentId.ToString()).Value);
                if (xe.Attribute(LandevelEnums.TransDataXML.DivisionId.ToString()) != null)
                    editToSection = lh.GetCommonMstData(xe.Attribute(LandevelEnums.TransDataXML.DivisionId.ToString()).Value);
                if (xe.Attribute(LandevelEnums.TransDataXML.LocationId.ToString()) != null)
                    _headerData.SecondLanguage = lh.GetCommonMstData(xe.Attribute(LandevelEnums.TransDataXML.LocationId.ToString()).Value);
                if (xe.Attribute(LandevelEnums.TransDataXML.TaxTypeId.ToString()) != null)
                {

                    // TryParse sets m to 0 on failure, so "7" gives RST 7 and a non-numeric value
                    // gives RST 0 rather than an exception.
                    Int32.TryParse(xe.Attribute(LandevelEnums.TransDataXML.TaxTypeId.ToString()).Value, out m);
                    _headerData.RST = m;
                   
                }
                if (xe.Attribute(LandevelEnums.TransDataXML.MRVNoId.ToString()) != null)
                {
                    Int32 n = 0;
                    // Same tolerant parse for ST: an unparsable MRVNoId yields 0.
                    Int32.TryParse(xe.Attribute(LandevelEnums.TransDataXML.MRVNoId.ToString()).Value, out n);
                    _headerData.ST = n;
                }

            }
        }
        /// <summary>
        /// Same flow and last-element-wins behaviour as HeaderFillingValuesForIssueTC, but with a
        /// different set of fields. Here the Broker attribute fills InstrumentType and Waybill
        /// fills InstrumentDetails. ProjectId, BRSStatus and BeatId are also read when present, and
        /// LocationId and the vehicle fields are not read.
        /// </summary>
        public void HeaderFillingValues(XElement headerXEle, bool editMode)
        {
            int y = 0;
            foreach (XElement xe in headerXEle.Elements())
            {
                if (editMode)
                {
                    _transId = Convert.ToInt64(xe.Attribute(LandevelEnums.TransDataXML.TransId.ToString()).Value);
                    _headerData.Date = Convert.ToDateTime(xe.Attribute(LandevelEnums.TransDataXML.Date.ToString()).Value);
                }
                else
                {
                    _transId = 0;
                    _headerData.Date = DateTime.Now;
                }
                // Date is then set from the attribute in both modes, so the attribute is required
                // regardless of editMode.
                _headerData.Date = Convert.ToDateTime(xe.Attribute(LandevelEnums.TransDataXML.Date.ToString()).Value);
                if (xe.Attribute(LandevelEnums.TransDataXML.DueDate.ToString()) != null) _headerData.AssigningDate = Convert.ToDateTime(xe.Attribute(LandevelEnums.TransDataXML.DueDate.ToString()).Value);
                _headerData.ChequeDate = Convert.ToDateTime(xe.Attribute(LandevelEnums.TransDataXML.LRDate.ToString()).Value);
                _headerData.Branch = lh.GetPartyMstDataByGivenList(Convert.ToInt64(xe.Attribute(LandevelEnums.TransDataXML.BranchId.ToString()).Value), BranchList);
                _headerData.Executive = lh.GetCommonMstData(xe.Attribute(LandevelEnums.TransDataXML.ExecutiveId.ToString()).Value);
                _headerData.VoucherType = lh.GetCommonMstData(xe.Attribute(LandevelEnums.TransDataXML.VoucherTypeId.ToString()).Value);
                _headerData.BankName = lh.GetCommonMstData(xe.Attribute(LandevelEnums.TransDataXML.AgentId.ToString()).Value);
                _headerData.TaxClass = lh.GetCommonMstData(xe.Attribute(LandevelEnums.TransDataXML.TaxClassId.ToString()).Value);
                _headerData.PriceList = lh.GetCommonMstData(xe.Attribute(LandevelEnums.TransDataXML.PriceListId.ToString()).Value);
                _headerData.ContraAccount = lh.GetPartyMstDataByGivenList(Convert.ToInt64(xe.Attribute(LandevelEnums.TransDataXML.ContraAccountId.ToString()).Value), ContraAccountList);
                _headerData.Remarks = xe.Attribute(LandevelEnums.TransDataXML.Remarks.ToString()).Value;
                _headerData.InstrumentNo = xe.Attribute(LandevelEnums.TransDataXML.LRNo.ToString()).Value;
                _headerData.RefBillNo = xe.Attribute(LandevelEnums.TransDataXML.RefBillNo.ToString()).Value;
                _headerData.RefBillDate = Convert.ToDateTime(xe.Attribute(LandevelEnums.TransDataXML.RefBillDate.ToString()).Value);
                // Attribute names and target properties differ here: the Broker and Waybill
                // attributes carry the instrument type and details for this screen.
                _headerData.InstrumentType = (xe.Attribute(LandevelEnums.TransDataXML.Broker.ToString()).Value);
                _headerData.InstrumentDetails = (xe.Attribute(LandevelEnums.TransDataXML.Waybill.ToString()).Value);
                _headerData.ToClassGroup = lh.GetMstTypeDataByGivenList(xe.Attribute(LandevelEnums.TransDataXML.RouteId.ToString()).Value, ToClassGroupList);
                _headerData.StudentPreviousGroupId = Convert.ToInt64(xe.Attribute(LandevelEnums.TransDataXML.WarehouseId.ToString()).Value);
                if (xe.Attribute(LandevelEnums.TransDataXML.ProjectId.ToString()) != null)
                    _headerData.Reason = lh.GetCommonMstData(xe.Attribute(LandevelEnums.TransDataXML.ProjectId.ToString()).Value);
                _editedDataForClassTransfer.ToClassGroup = _headerData.ToClassGroup;
                if (xe.Attribute(LandevelEnums.TransDataXML.AccountId.ToString()) != null)
                    _headerData.IncomeAccount = lh.GetPartyMstDataByGivenList(Convert.ToInt64(xe.Attribute(LandevelEnums.TransDataXML.AccountId.ToString()).Value), IncomeAccountList);
                if (xe.Attribute(LandevelEnums.TransDataXML.ContraAccountId.ToString()) != null)
                    _headerData.CashCardAccount = lh.GetPartyMstDataByGivenList(Convert.ToInt64(xe.Attribute(LandevelEnums.TransDataXML.ContraAccountId.ToString()).Value), CashCardAccountList);
                if (xe.Attribute(LandevelEnums.TransDataXML.DepartmentId.ToString()) != null)
                    editSection = lh.GetCommonMstData(xe.Attribute(LandevelEnums.TransDataXML.DepartmentId.ToString()).Value);
                if (xe.Attribute(LandevelEnums.TransDataXML.DivisionId.ToString()) != null)
                    editToSection = lh.GetCommonMstData(xe.Attribute(LandevelEnums.TransDataXML.DivisionId.ToString()).Value);
                if (xe.Attribute(LandevelEnums.TransDataXML.TaxTypeId.ToString()) != null)
                {

                    Int32.TryParse(xe.Attribute(LandevelEnums.TransDataXML.TaxTypeId.ToString()).Value, out y);
                    _headerData.RST = y;

                }
                if (xe.Attribute(LandevelEnums.TransDataXML.BRSStatus.ToString()) != null)
                {

                    // Stored as the raw string, without parsing.
                    _headerData.RegVNo = (xe.Attribute(LandevelEnums.TransDataXML.BRSStatus.ToString()).Value);
                }
                if (xe.Attribute(LandevelEnums.TransDataXML.MRVNoId.ToString()) != null)
                {
                    Int32 n = 0;
                    Int32.TryParse(xe.Attribute(LandevelEnums.TransDataXML.MRVNoId.ToString()).Value, out n);
                    _headerData.ST = n;
                }
                // An unparsable BeatId gives ACRGZ 0 instead of throwing.
                if (xe.Attribute(LandevelEnums.TransDataXML.BeatId.ToString()) != null)
                {
                    Int32 n = 0;
                    Int32.TryParse(xe.Attribute(LandevelEnums.TransDataXML.BeatId.ToString()).Value, out n);
                    _headerData.ACRGZ = n;
                }

            }
        }
        /// <summary>
        /// Writes into the caller's _deletedData object and leaves _headerData untouched. Only the
        /// class group, StudentPreviousGroupId, RST, Section and ToSection are set, and later child
        /// elements overwrite earlier ones.
        /// </summary>
        public void HeaderFillingValuesForDelete(XElement headerXEle, EducationManagementHeaderData _deletedData)
        {
            foreach (XElement xe in headerXEle.Elements())
            {
                _deletedData.ToClassGroup = lh.GetMstTypeDataByGivenList(xe.Attribute(LandevelEnums.TransDataXML.RouteId.ToString()).Value, ToClassGroupList);
                // WarehouseId is required and must parse as Int64, or Convert.ToInt64 throws.
                _deletedData.StudentPreviousGroupId = Convert.ToInt64(xe.Attribute(LandevelEnums.TransDataXML.WarehouseId.ToString()).Value);
                if (xe.Attribute(LandevelEnums.TransDataXML.TaxTypeId.ToString()) != null)
                {
                    Int32 n = 0;
                    // A non-numeric TaxTypeId gives RST 0.
                    Int32.TryParse(xe.Attribute(LandevelEnums.TransDataXML.TaxTypeId.ToString()).Value, out n);
                    _deletedData.RST = n;

                }
                if (xe.Attribute(LandevelEnums.TransDataXML.DepartmentId.ToString()) != null)
                {
                    _deletedData.Section = lh.GetCommonMstData(xe.Attribute(LandevelEnums.TransDataXML.DepartmentId.ToString()).Value);
                }
                if (xe.Attribute(LandevelEnums.TransDataXML.DivisionId.ToString()) != null)
                {
                    _deletedData.ToSection = lh.GetCommonMstData(xe.Attribute(LandevelEnums.TransDataXML.DivisionId.ToString()).Value);
                }
            }
        }
    }
}
