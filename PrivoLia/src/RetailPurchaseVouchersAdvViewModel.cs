/*
 * Holds the state behind an advanced retail purchase voucher and converts it to and from XML. That
 * state is a set of cached master lists, one header object, the product rows and the optional
 * sales-price rows. The constructor first loads a colour list from Colors.xml, creating the file
 * with two default entries when it is absent. It then fills the master lists from a ListHelper and
 * from the login session list. The Get...XElement methods serialise the header, product rows,
 * sales-price rows, stock-ledger entries and account-ledger entries, and
 * FillValuesOfTheTransactionForTheEditedVoucherNo reads a saved voucher back, resolving stored ids
 * only against the cached lists, so those lists must be filled before any load.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using System.IO;
using System.Xml.Linq;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using BrivaVio;
using System.IO.IsolatedStorage;
using PrivoLia;
using Newtonsoft.Json;
using TalleTor.DataModel;

namespace PrivoLia
{
    /// <summary>
    /// State is exposed as public fields rather than properties, so callers and the header and body
    /// data objects, which are constructed with this instance, can read and replace the lists and
    /// collections directly.
    /// </summary>
    public class RetailPurchaseVouchersAdvViewModel
    {
        #region Private and public variables
        /// <summary>
        /// Menu item id from the constructor; written as MenuItemId on every header, product and
        /// sales-price element and passed to both ledger builders, so all generated XML for one
        /// voucher carries the same value.
        /// </summary>
        private int _menuItemId;
        /// <summary>
        /// Transaction id written into every generated element; it stays 0 until
        /// HeaderFillingValues copies the saved TransId in edit mode, and it is reset to 0 when a
        /// saved voucher is loaded outside edit mode.
        /// </summary>
        public int _transId;
        /// <summary>
        /// Single header object created in the constructor and never replaced here; its branch,
        /// location, party, contra account, tax class and price list selections are dereferenced by
        /// the XML builders, so a null selection makes serialising throw NullReferenceException.
        /// </summary>
        public RetailPurchaseVouchersAdvHeaderData _headerData;
        public RetailPurchaseVouchersAdvBodyData _bodyData;
        /// <summary>
        /// Product rows in display order; a row's position in this collection becomes its RNo in
        /// the product, stock-ledger and ledger XML, and loading an edited voucher appends to it.
        /// </summary>
        public ObservableCollection<RetailPurchaseVouchersAdvBodyData> _bodyDataSource;
        /// <summary>
        /// Rows whose SalesRate is written as a sales price list rate; of each row only the
        /// product, unit and sales rate are used.
        /// </summary>
        public ObservableCollection<RetailPurchaseVouchersAdvBodyData> _mstRatesDataSource;
        /// <summary>
        /// Branches, parties and contra accounts are replaced in
        /// FillHeaderMasterDataByLoginSession; header loading matches saved ids only against these
        /// lists, so an id not present in them leaves the header field as it was.
        /// </summary>
        public List<PartyMstData> BranchList = new List<PartyMstData>();
        public List<PartyMstData> PartyList = new List<PartyMstData>();
        public List<PartyMstData> ContraAccountList = new List<PartyMstData>();
        /// <summary>
        /// The VAT account, round-off account, voucher type, sales price list, executive and unit
        /// lists are not filled by FillHeaderMasterDataByLoginSession and keep their empty initial
        /// lists unless a caller fills them.
        /// </summary>
        public List<PartyMstData> VATAccountList = new List<PartyMstData>();
        public List<PartyMstData> RoundoffAccountList = new List<PartyMstData>();
        public List<CommonMstData> VoucherTypeList = new List<CommonMstData>();
        public List<CommonMstData> TaxClassList = new List<CommonMstData>();
        public List<CommonMstData> PriceListList = new List<CommonMstData>();
        public List<CommonMstData> SalesPriceListList = new List<CommonMstData>();
        public List<CommonMstData> LocationList = new List<CommonMstData>();
        public List<CommonMstData> ExecutiveList = new List<CommonMstData>();
        public List<ItemMstData> ProductList = new List<ItemMstData>();
        public List<CommonMstData> ColorList = new List<CommonMstData>();
        public List<CommonMstData> SizeSetList = new List<CommonMstData>(); //Sizeset
        /// <summary>
        /// Created empty in the constructor; no shown method adds to it.
        /// </summary>
        public List<SizeSetMstDataNew> SizeSetListNew;//Sizeset
        /// <summary>
        /// Null until FillHeaderMasterDataByLoginSession assigns it; size ids from saved product
        /// rows are resolved against it during loading.
        /// </summary>
        public List<CommonMstData> SizeList;//Sizeset
        public List<CommonMstData> UnitList = new List<CommonMstData>();
        public List<CommonMstData> BrandList = new List<CommonMstData>();
        public List<CommonMstData> CategoryList = new List<CommonMstData>();
        /// <summary>
        /// Root of Colors.xml; each child element supplies one ColorList entry through its Color
        /// and Id attributes.
        /// </summary>
        public XElement colorXElement; //Colors
        ListHelper lh;
        #endregion
        //*******************************************************************************//
        #region Constructor
        /// <summary>
        /// constructor
        /// </summary>
        public RetailPurchaseVouchersAdvViewModel(int menuItemId)
        {
            //Variables initialization
            _menuItemId = menuItemId;
            // Both data objects are given this instance before the master lists are filled, so at
            // this point those lists are still empty and SizeList is still null.
            _headerData = new RetailPurchaseVouchersAdvHeaderData(this);
            _bodyData = new RetailPurchaseVouchersAdvBodyData(this);
            _bodyDataSource = new ObservableCollection<RetailPurchaseVouchersAdvBodyData>();
            _mstRatesDataSource = new ObservableCollection<RetailPurchaseVouchersAdvBodyData>();
            SizeSetListNew = new List<SizeSetMstDataNew>();

            // The helper must exist before FillHeaderMasterDataByLoginSession runs, because that
            // method uses it for branches, parties, contra accounts and products; loading later
            // uses it again for size lookups.
            lh = new ListHelper();

            //Load colors from xml file, create it with default colors if missing
            string folderPath = AppDomain.CurrentDomain.BaseDirectory;
            string fileName = folderPath + "Colors.xml";
            // An existing file is loaded as is, so its entries replace the defaults entirely;
            // XElement.Load throws if the file is not well-formed XML, which stops construction.
            if (File.Exists(fileName))
            {
                colorXElement = null;
                colorXElement = XElement.Load(fileName);
            }
            else
            {
                // The default document has a ColorsData root with two Data children, ids 1 and 2.
                // It is saved and then loaded back, so colorXElement has the same shape in both
                // branches and later runs find the file.
                XElement colorsDataXEle = new XElement("ColorsData");

                XElement colorDataXEle1 = new XElement("Data",
                           new XAttribute("Color", "Red"),
                           new XAttribute("Id", 1));
                XElement colorDataXEle2 = new XElement("Data",
                            new XAttribute("Color", "Black"),
                            new XAttribute("Id", 2));

                colorsDataXEle.Add(colorDataXEle1);
                colorsDataXEle.Add(colorDataXEle2);

                //save as xml
                colorsDataXEle.Save(fileName);
                colorXElement = XElement.Load(fileName);
            }
            // Must run after the colour file is read, because it iterates colorXElement to build
            // ColorList; calling it earlier would throw NullReferenceException.
            FillHeaderMasterDataByLoginSession();
        }
        #endregion
        //*******************************************************************************//
        #region Data filling methods

        /// <summary>
        /// Filling header grid master datas
        /// </summary>
        private void FillHeaderMasterDataByLoginSession()
        {
            // Branches, contra accounts and products come from the helper by master type,
            // independent of the login session list.
            BranchList = lh.GetTop50PartyMstDataList(Convert.ToInt32(MstTypeId.OPENING_BRANCH));

            // Parties are merged from every master type in the parties group, one helper call per
            // type, in the group's order. A party returned under two types appears twice, and
            // header lookup then takes the first match.
            PartyList = new List<PartyMstData>();
            MstTypeGroup partiesGroup = new MstTypeGroup();
            List<int> typeList = partiesGroup.PartiesGroup;
            foreach (var item in typeList)
            {
                PartyList.AddRange(lh.GetTop50PartyMstDataList(item));
            }

            ContraAccountList = lh.GetTop50PartyMstDataList(Convert.ToInt32(MstTypeId.OPENING_ACCOUNT));

            if (LoginUserSession._LoginMstDataList != null && LoginUserSession._LoginMstDataList.Count > 0)
            {
                // Location, tax class and price list keep their empty initial lists when the
                // session list is null or empty. Otherwise only entries of the matching type with
                // Inactive 0 and GroupId 0 are kept.
                LocationList = LoginUserSession._LoginMstDataList.Where(x => (x.TypeId.Equals(Convert.ToInt32(MstTypeId.OPENING_LOCATION)) && x.Inactive.Equals(0) && x.GroupId.Equals(0))).ToList();

                TaxClassList = LoginUserSession._LoginMstDataList.Where(x => (x.TypeId.Equals(Convert.ToInt32(MstTypeId.OPENING_TAX_CLASS)) && x.Inactive.Equals(0) && x.GroupId.Equals(0))).ToList();

                PriceListList = LoginUserSession._LoginMstDataList.Where(x => (x.TypeId.Equals(Convert.ToInt32(MstTypeId.OPENING_PRICE_LIST)) && x.Inactive.Equals(0) && x.GroupId.Equals(0))).ToList();
            }


            // Brand, category, size set and size lists read the login session list directly and
            // stay empty when the session list is null.
            BrandList = (LoginUserSession._LoginMstDataList ?? Enumerable.Empty<CommonMstData>()).Where(x => (x.TypeId.Equals(Convert.ToInt32(MstTypeId.OPENING_BRAND)) && x.Inactive.Equals(0) && x.GroupId.Equals(0))).ToList();
            CategoryList = (LoginUserSession._LoginMstDataList ?? Enumerable.Empty<CommonMstData>()).Where(x => (x.TypeId.Equals(Convert.ToInt32(MstTypeId.OPENING_CATEGORY)) && x.Inactive.Equals(0) && x.GroupId.Equals(0))).ToList();

            // Each child element becomes one colour appended to ColorList. A missing Color or Id
            // attribute throws NullReferenceException and a non-numeric Id throws FormatException,
            // so a malformed Colors.xml stops construction.
            foreach (var item in colorXElement.Elements())
            {
                CommonMstData cData = new CommonMstData();
                cData.Name = item.Attribute("Color").Value;
                cData.Id = Convert.ToInt32(item.Attribute("Id").Value);
                ColorList.Add(cData);
            }
            SizeSetList = (LoginUserSession._LoginMstDataList ?? Enumerable.Empty<CommonMstData>()).Where(x => (x.TypeId.Equals(Convert.ToInt32(MstTypeId.OPENING_SIZESET)) && x.Inactive.Equals(0) && x.GroupId.Equals(0))).ToList();
            // Sizes use a looser filter than the other lists: any Inactive value other than 1 and
            // any GroupId other than 1 pass. An entry with Inactive 2 and GroupId 5 is therefore
            // kept here but would be dropped from the brand or category list.
            SizeList = (LoginUserSession._LoginMstDataList ?? Enumerable.Empty<CommonMstData>()).Where(x => (x.TypeId.Equals(Convert.ToInt32(MstTypeId.OPENING_SIZE)) && x.Inactive != 1 && (!(x.GroupId == 1)))).ToList();

            // Only products returned here can be matched when an edited voucher is loaded; a saved
            // row whose product id is not in this list keeps the product its new row started with.
            ProductList = lh.GetTop50ItemMstDataList(MstTypeId.OPENING_GROUP);
        }
        #endregion
        //*******************************************************************************//
        #region Methods
        /// <summary>
        /// Get header data as xelement
        /// </summary>
        /// <returns></returns>
        public XElement GetHeaderDataXElement()
        {
            // Builds a Header element with one HeaderData child. Many ids are written as fixed 0
            // or empty values, and the sales price list id travels in the OrderVNoId attribute,
            // which HeaderFillingValues reads back as the sales price list. RefBillDate is given a
            // DateTime, which XAttribute writes in XML date-time form, while LRDate is
            // pre-formatted as yyyy-MM-dd.
            XElement headerDataXEle = new XElement("Header");

            //Header Data            
            XElement headerDataSubXEle = new XElement("HeaderData",
                 new XAttribute("MenuItemId", _menuItemId),
                                 new XAttribute("TransId", _transId),
                                 new XAttribute("Date", _headerData.DateAsyyyyMMdd),
                                 new XAttribute("DueDate", _headerData.DueDateAsString),
                                 new XAttribute("BranchId", _headerData.Branch.BaseData.Id),
                                 new XAttribute("LocationId", _headerData.Location.Id),
                                 new XAttribute("WarehouseId", 0),
                                 new XAttribute("AccountId", _headerData.Party.BaseData.Id),
                                 new XAttribute("ContraAccountId", _headerData.ContraAccount.BaseData.Id),
                                 new XAttribute("VATAccountId", 0),
                                 new XAttribute("RoundoffAccountId", 0),
                                 new XAttribute("TaxTypeId", 0),
                                 new XAttribute("PriceListId", _headerData.PriceList.Id),
                                 new XAttribute("AgentId", 0),
                                 new XAttribute("TransporterId", 0),
                                 new XAttribute("VoucherTypeId", 0),
                                 new XAttribute("ExecutiveId", 0),
                                 new XAttribute("DepartmentId", 0),
                                 new XAttribute("DivisionId", 0),
                                 new XAttribute("ProjectId", 0),
                                 new XAttribute("ProfitCentreId", 0),
                                 new XAttribute("CostCentreId", 0),
                                 new XAttribute("AreaId", 0),
                                 new XAttribute("BeatId", 0),
                                 new XAttribute("RouteId", 0),
                                 new XAttribute("OrderVNoId", _headerData.SalesPriceList.Id),
                                 new XAttribute("MRVNoId", 0),
                                 new XAttribute("RefBillNo", 0),
                                 new XAttribute("RefBillDate", DateTime.Now),
                                 new XAttribute("LRNo", String.Empty),
                                 new XAttribute("LRDate", DateTime.Now.ToString("yyyy-MM-dd")),
                                 new XAttribute("Remarks", _headerData.Remarks),
                                 new XAttribute("CSTAccountId", 0),
                                 new XAttribute("TaxClassId", _headerData.TaxClass.Id),
                                 new XAttribute("ServiceTaxAccountId", 0),
                                 new XAttribute("BEDAccountId", 0),
                                 new XAttribute("EdCessAccountId", 0),   

                                 new XAttribute("Broker",  string.Empty ),
                                 new XAttribute("Waybill",  string.Empty ),
                                 new XAttribute("Vehicle",   string.Empty ),
                                 new XAttribute("Driver", string.Empty ),
                                 new XAttribute("SHEdCessAccountId", 0),
                                 new XAttribute("BRSStatus", string.Empty),
                                 new XAttribute("BRSClearDate", LoginUserSession._defaultDate)
                                 );

            // The Header to HeaderData nesting is the layout HeaderFillingValues expects, since it
            // reads each child of Header as a header row.
            headerDataXEle.Add(headerDataSubXEle);

            return headerDataXEle;
        }


        /// <summary>
        /// Get products data xml
        /// </summary>
        /// <returns></returns>
        public XElement GetProductsDataXElement()
        {
            // RNo starts at 1 and follows collection order, so three rows give RNo 1, 2 and 3;
            // removing a row before saving renumbers every row after it.
            int rNo = 0;
            XElement productDetailXEle = new XElement("Products");
            foreach (var item in _bodyDataSource)
            {
                rNo++;

                // Margin and SalesRate are written into the AddlDiscRate and AddlDisc attributes,
                // and RetailPurchaseBodyFillingValues maps those same attributes back, so both
                // sides must change together. The price list comes from the header, not from the
                // row, and each row needs Product, Unit, BaseSize with BaseData, and Color set, or
                // building the element throws.
                XElement allDataXEle = new XElement("ProductsData",
                                          new XAttribute("MenuItemId", _menuItemId),
                                          new XAttribute("TransId", _transId),
                                          new XAttribute("RNo", rNo),
                                          new XAttribute("PendingId", 0),
                                          new XAttribute("PriceListId", _headerData.PriceList.Id),
                                          new XAttribute("ProductId", item.Product.BaseData.Id),
                                          new XAttribute("ContraAccountId", 0),
                                          new XAttribute("UnitId", item.Unit.Id),
                                          new XAttribute("Qty", item.Qty),
                                          new XAttribute("CF", 0),
                                          new XAttribute("FreeUnitId", 0),
                                          new XAttribute("FreeQty", 0),
                                          new XAttribute("FreeCF", 0),
                                          new XAttribute("MRP", 0),
                                          new XAttribute("MRPAmount", 0),
                                          new XAttribute("Rate", item.Rate),
                                          new XAttribute("Gross", item.Gross),
                                          new XAttribute("DiscRate", 0),
                                          new XAttribute("Disc", 0),
                                          new XAttribute("AddlDiscRate", item.Margin),
                                          new XAttribute("AddlDisc", item.SalesRate),
                                          new XAttribute("GrossMinusDisc",item.GrossMinusDisc),
                                          new XAttribute("AssVal", item.AssVal),
                                          new XAttribute("ServiceTaxRate", 0),
                                          new XAttribute("ServiceTax", 0),
                                          new XAttribute("BEDRate", 0),
                                          new XAttribute("BED", 0),
                                          new XAttribute("EdCessRate", 0),
                                          new XAttribute("EdCess", 0),
                                          new XAttribute("SHEdCessRate", 0),
                                          new XAttribute("SHEdCess", 0),
                                          new XAttribute("CSTRate", 0),
                                          new XAttribute("CST", 0),
                                          new XAttribute("VATRate", item.VATRate),
                                          new XAttribute("VAT", item.VAT),
                                          new XAttribute("Net", item.Net),
                                          new XAttribute("LocationId", 0),
                                          new XAttribute("WarehouseId", 0),
                                          new XAttribute("AgentId", 0),
                                          new XAttribute("TransporterId", 0),
                                          new XAttribute("ExecutiveId", 0),
                                          new XAttribute("DepartmentId", 0),
                                          new XAttribute("DivisionId", 0),
                                          new XAttribute("ProjectId", 0),
                                          new XAttribute("ProfitCentreId", 0),
                                          new XAttribute("CostCentreId", 0),
                                          new XAttribute("BinId", 0),
                                          new XAttribute("AreaId", 0),
                                          new XAttribute("BeatId", 0),
                                          new XAttribute("RouteId", 0),

                                          new XAttribute("LineInfo", item.LineInfo),
                                          new XAttribute("SizeId", item.BaseSize.BaseData.Id),
                                          new XAttribute("ColorId", item.Color.Id),
                                          new XAttribute("TypeId", 0),
                                          new XAttribute("SubTypeId", 0),
                                          new XAttribute("StyleId", 0),
                                          new XAttribute("VariantId", 0),
                                          new XAttribute("MarginRate", decimal.Zero),
                                          new XAttribute("SDiscRate", decimal.Zero)
                                          );
                productDetailXEle.Add(allDataXEle);

            }
            // An empty body gives an empty Products element, not null.
            return productDetailXEle;
        }

        /// <summary>
        /// Mst Rates datas
        /// </summary>
        /// <returns></returns>
        public XElement GetMstRatesDataXElement()
        {
            // RNo counts only the rows actually emitted, starting at 1.
            int rNo = 0;
            XElement productDetailXEle = new XElement("MstRates");
            foreach (var item in _mstRatesDataSource)
            {
                if (rNo > _mstRatesDataSource.Count)
                { }
                else
                {
                    // With no sales price list chosen (id 0 or less) every row is skipped and an
                    // empty MstRates element is returned. Otherwise each row becomes a rate for
                    // its product and unit at its SalesRate, effective from the voucher date.
                    if (_headerData.SalesPriceList.Id > 0)
                    {
                        rNo++;
                        // MstId carries the product id, which RetailPurchaseMstRatesFillingValues
                        // matches back against ProductList.
                        XElement allDataXEle = new XElement("MstRatesData",
                                                  new XAttribute("MenuItemId", _menuItemId),
                                                  new XAttribute("TransId", _transId),
                                                  new XAttribute("RNo", rNo),
                                                  new XAttribute("MstId", item.Product.BaseData.Id),
                                                  new XAttribute("PriceListId", _headerData.SalesPriceList.Id),
                                                  new XAttribute("EffectiveFrom", _headerData.DateAsyyyyMMdd),
                                                  new XAttribute("UnitId", item.Unit.Id),
                                                  new XAttribute("MRP", 0),
                                                  new XAttribute("Rate", item.SalesRate),
                                                  new XAttribute("DiscRate", 0),
                                                  new XAttribute("Disc", 0),
                                                  new XAttribute("TypeId", 0),
                                                  new XAttribute("SubTypeId", 0),
                                                  new XAttribute("StyleId", 0),
                                                  new XAttribute("VariantId", 0),
                                                  new XAttribute("MarginRate", decimal.Zero),
                                                  new XAttribute("SDiscRate", decimal.Zero)
                                                  );
                        productDetailXEle.Add(allDataXEle);
                    }
                }

            }
            return productDetailXEle;
        }

        /// <summary>
        /// Ledger xml data
        /// </summary>
        /// <returns></returns>
        public XElement GetStockLedgerDataXElementRowWiseForInput()
        {
            // Stock entries are produced only for rows with a non-zero Gross; an empty body or
            // all-zero gross gives an empty StockLedger element.
            XElement stockLedgerDataXEle = new XElement("StockLedger");
            // rowNo advances for every row, including skipped ones, so each entry keeps its row's
            // position: Gross values 100, 0 and 50 yield entries numbered 1 and 3.
            Int32 rowNo = 0;
            foreach (var item in _bodyDataSource)
            {
                rowNo++;
                if (item.Gross != decimal.Zero)
                {
                    // Each call builds one element from the header branch and location plus the
                    // row's product, quantity, gross, size and colour, with two fixed zero
                    // amounts; the returned element is added here.
                    XElement PsLedgerXEle = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, rowNo,
                                                    _headerData.DateAsString, _headerData.Branch.BaseData.Id,
                                                    _headerData.Location.Id, item.Product.BaseData.Id, item.Qty,
                                                    item.Gross, decimal.Zero, decimal.Zero, item.BaseSize.Id, item.Color.Id);
                    stockLedgerDataXEle.Add(PsLedgerXEle);
                }
            }
            return stockLedgerDataXEle;
        }

        /// <summary>
        /// Ledger xml data
        /// </summary>
        /// <returns></returns>
        public XElement GetLedgerDataXElementRowWise()
        {
            // Each body row can add up to two entries, both sharing the row's rNo and the header's
            // date, branch and party. rNo advances even for rows that add nothing, so numbering
            // matches row positions.
            XElement ledgerDataXEle = new XElement("Ledger");
            Int32 rNo = 0;
            foreach (var item in _bodyDataSource)
            {
                rNo++;
                //debit
                if (item.AssVal != decimal.Zero)
                {
                    // The assessable value is posted against the header contra account; rows with
                    // AssVal 0 add no entry. Unlike the stock builder, this helper appends to
                    // ledgerDataXEle itself.
                    new VoucherDataHelper().AddLedgerDataXElement(ledgerDataXEle, _menuItemId, _transId, rNo,
                                                   _headerData.DateAsyyyyMMdd, _headerData.Branch.BaseData.Id,
                                                   _headerData.Party.BaseData.Id,
                                                   _headerData.ContraAccount.BaseData.Id, decimal.Zero,
                                                   item.AssVal, item.LineInfo);
                }
                //credit
                if (item.VAT != decimal.Zero)
                {
                    decimal amt;
                    amt = item.VAT;
                    Int64 accId = 0;

                    // A positive row-level VAT account wins; otherwise the VAT amount goes to the
                    // contra account. Example: a first row with AssVal 100, VAT 5 and VATAccountId
                    // 0 yields two entries with rNo 1, both against the contra account, for 100
                    // and 5.
                    if (item.VATAccountId>0)
                    {
                        accId = item.VATAccountId;
                    }
                    else
                    {
                        accId = _headerData.ContraAccount.BaseData.Id; //Purchase a/c taged as vat a/c
                    }
                    new VoucherDataHelper().AddLedgerDataXElement(ledgerDataXEle, _menuItemId, _transId, rNo,
                                                   _headerData.DateAsyyyyMMdd, _headerData.Branch.BaseData.Id,
                                                   _headerData.Party.BaseData.Id,
                                                   accId, decimal.Zero,
                                                   amt, item.LineInfo);
                }
            }
            return ledgerDataXEle;
        }
        #endregion
        //**********************************************************

        #region Fill values with edited voucher xelement
        /// <summary>
        /// Fill all values for edited voucher no
        /// </summary>
        /// <param name="editedDataXEle"></param>
        /// <param name="editMode"></param>
        public void FillValuesOfTheTransactionForTheEditedVoucherNo(XElement editedDataXEle, bool editMode)
        {
            // Expects a root whose children each hold Header, Products or MstRates sections; any
            // other element name is ignored. Sections are applied in document order, so the header
            // is set before or after the rows according to the saved layout.
            foreach (var item in editedDataXEle.Elements())
            {
                foreach (var subItem in item.Elements())
                {
                    if (subItem.Name.ToString().Equals("Header"))
                    { HeaderFillingValues(subItem, editMode); }
                    else if (subItem.Name.ToString().Equals("Products"))
                    { RetailPurchaseBodyFillingValues(subItem, editMode); }
                    else if (subItem.Name.ToString().Equals("MstRates"))
                    { RetailPurchaseMstRatesFillingValues(subItem, editMode); }
                }
            }
        }

        /// <summary>
        /// Filling header based on edit mode condition from header xml
        /// </summary>
        /// <param name="headerXEle"></param>
        /// <param name="editMode"></param>
        public void HeaderFillingValues(XElement headerXEle, bool editMode)
        {
            //Loop through the header elements and set the header values.
            foreach (var item in headerXEle.Elements())
            {
                // Each child of Header is applied in turn, so when there are several children the
                // last one's values win.
                XElement headerDataXEle = item;
                {
                    // Edit mode keeps the saved TransId and Date, so regenerated XML carries the
                    // saved transaction id. Otherwise the voucher is treated as new, with TransId
                    // 0 and the current date.
                    if (editMode)
                    {
                        _transId = Convert.ToInt32(headerDataXEle.Attribute("TransId").Value);
                        _headerData.Date = Convert.ToDateTime(headerDataXEle.Attribute("Date").Value);
                    }
                    else
                    {
                        _transId = 0;
                        _headerData.Date = DateTime.Now;
                    }

                    //Fill values for header
                    List<PartyMstData> tempParty = BranchList.Where(x => x.BaseData.Id.Equals(Convert.ToInt32(headerDataXEle.Attribute("BranchId").Value))).ToList();
                    // The branch has no id > 0 guard, unlike the fields below; an id absent from
                    // BranchList leaves the current branch unchanged.
                    if (tempParty != null)
                    {
                        if (tempParty.Count > 0)
                            _headerData.Branch = tempParty[0];
                    }

                    // Every lookup below follows the same rule: ids of 0 or less are skipped, and
                    // an id missing from the cached list leaves the header's earlier selection in
                    // place.
                    int LocationId = Convert.ToInt32(headerDataXEle.Attribute("LocationId").Value);
                    if (LocationId > 0)
                    {
                        List<CommonMstData> tempLocation = LocationList.Where(x => x.Id.Equals(LocationId)).ToList<CommonMstData>();
                        if (tempLocation != null)
                        {
                            if (tempLocation.Count > 0)
                                _headerData.Location = tempLocation[0];
                        }
                    }

                    int partyId = Convert.ToInt32(headerDataXEle.Attribute("AccountId").Value);
                    if (partyId > 0)
                    {
                        List<PartyMstData> tempPartyMstData = PartyList.Where(x => x.BaseData.Id.Equals(partyId)).ToList();
                        if (tempPartyMstData != null)
                        {
                            if (tempPartyMstData.Count > 0)
                                _headerData.Party = tempPartyMstData[0];
                        }
                    }

                    int contraAccountId = Convert.ToInt32(headerDataXEle.Attribute("ContraAccountId").Value);
                    if (contraAccountId > 0)
                    {
                        List<PartyMstData> tempPartyMstData = ContraAccountList.Where(x => x.BaseData.Id.Equals(contraAccountId)).ToList();
                        if (tempPartyMstData != null)
                        {
                            if (tempPartyMstData.Count > 0)
                                _headerData.ContraAccount = tempPartyMstData[0];
                        }
                    }

                    int taxClassId = Convert.ToInt32(headerDataXEle.Attribute("TaxClassId").Value);
                    if (taxClassId > 0)
                    {
                        List<CommonMstData> tempTaxClass = TaxClassList.Where(x => x.Id.Equals(taxClassId)).ToList();
                        if (tempTaxClass != null)
                        {
                            if (tempTaxClass.Count > 0)
                                _headerData.TaxClass = tempTaxClass[0];
                        }
                    }

                    int PriceListId = Convert.ToInt32(headerDataXEle.Attribute("PriceListId").Value);
                    if (PriceListId > 0)
                    {
                        List<CommonMstData> tempPriceList = PriceListList.Where(x => x.Id.Equals(PriceListId)).ToList();
                        if (tempPriceList != null)
                        {
                            if (tempPriceList.Count > 0)
                                _headerData.PriceList = tempPriceList[0];
                        }
                    }

                    // The sales price list is read from OrderVNoId, matching
                    // GetHeaderDataXElement, and is resolved in PriceListList.
                    int salesPriceListId = Convert.ToInt32(headerDataXEle.Attribute("OrderVNoId").Value);
                    if (salesPriceListId > 0)
                    {
                        List<CommonMstData> tempBankMstData = PriceListList.Where(x => x.Id.Equals(salesPriceListId)).ToList();
                        if (tempBankMstData != null)
                        {
                            if (tempBankMstData.Count > 0)
                                _headerData.SalesPriceList = tempBankMstData[0];
                        }
                    }

                }

                // Remarks is copied as stored, and a missing Remarks attribute throws
                // NullReferenceException.
                _headerData.Remarks = headerDataXEle.Attribute("Remarks").Value;
            }
        }

        /// <summary>
        /// Assigning product values 
        /// </summary>
        /// <param name="productDetailsXEle"></param>
        /// <param name="editMode"></param>
        public void RetailPurchaseBodyFillingValues(XElement productDetailsXEle, bool editMode)
        {
            // Each ProductsData child becomes a new row appended to _bodyDataSource, and other
            // element names are skipped. Existing rows are kept, so loading the same section twice
            // adds its rows twice.
            foreach (var item in productDetailsXEle.Elements())
            {
                XElement productDetailsDataXEle = item;
                if (productDetailsDataXEle.Name.ToString().Equals("ProductsData"))
                {
                    RetailPurchaseVouchersAdvBodyData productDetailsMstData = new RetailPurchaseVouchersAdvBodyData(this);

                    List<ItemMstData> tempLst = ProductList.Where(x => x.BaseData.Id.Equals(Convert.ToInt32(productDetailsDataXEle.Attribute("ProductId").Value))).ToList();
                    if (tempLst != null)
                    {
                        if (tempLst.Count > 0)
                        {
                            productDetailsMstData.Product = tempLst[0];
                            // The unit is taken from the product's base unit and the saved UnitId
                            // is not read, so a row saved with another unit reloads with the base
                            // unit.
                            productDetailsMstData.Unit = productDetailsMstData.Product.BaseUnit;

                        }
                    }

                    //color---------------------------------------------------------------
                    int colorId = Convert.ToInt32(productDetailsDataXEle.Attribute("ColorId").Value);
                    // A colour id of 0, or one missing from ColorList, leaves the row's initial
                    // colour.
                    if (colorId > 0)
                    {
                        List<CommonMstData> tempCpId = ColorList.Where(x => x.Id.Equals(colorId)).ToList();
                        if (tempCpId != null)
                        {
                            if (tempCpId.Count > 0)
                                productDetailsMstData.Color = tempCpId[0];
                        }
                    }
                    //sizeset--------------------------------------------
                    int sizeId = Convert.ToInt32(productDetailsDataXEle.Attribute("SizeId").Value);
                    // The size is resolved through the helper against SizeList, and only the
                    // BaseData of the row's size is set.
                    if (sizeId > 0)
                    {
                        //Sizeset-----------------
                        var size = new SizeSetSizesData();
                        productDetailsMstData.BaseSize.BaseData = lh.GetCommonMstDataByGivenList(sizeId, SizeList);
                    }

                    // Amounts are read from their saved attributes. Margin and SalesRate come from
                    // AddlDiscRate and AddlDisc, mirroring GetProductsDataXElement.
                    productDetailsMstData.Qty = Convert.ToDecimal(productDetailsDataXEle.Attribute("Qty").Value);
                    productDetailsMstData.Rate = Convert.ToDecimal(productDetailsDataXEle.Attribute("Rate").Value);

                    productDetailsMstData.Margin = Convert.ToDecimal(productDetailsDataXEle.Attribute("AddlDiscRate").Value);
                    productDetailsMstData.SalesRate = Convert.ToDecimal(productDetailsDataXEle.Attribute("AddlDisc").Value);

                    productDetailsMstData.Gross = Convert.ToDecimal(productDetailsDataXEle.Attribute("Gross").Value);
                    productDetailsMstData.AssVal = Convert.ToDecimal(productDetailsDataXEle.Attribute("AssVal").Value);
                    productDetailsMstData.VATRate = Convert.ToDecimal(productDetailsDataXEle.Attribute("VATRate").Value);
                    productDetailsMstData.VAT = Convert.ToDecimal(productDetailsDataXEle.Attribute("VAT").Value);
                    productDetailsMstData.Net = Convert.ToDecimal(productDetailsDataXEle.Attribute("Net").Value);
                    // The row is added only after all its fields are set.
                    _bodyDataSource.Add(productDetailsMstData);
                }
            }
        }

        /// <summary>
        /// Assigning product values 
        /// </summary>
        /// <param name="productDetailsXEle"></param>
        /// <param name="editMode"></param>
        public void RetailPurchaseMstRatesFillingValues(XElement productDetailsXEle, bool editMode)
        {
            // Each MstRatesData child becomes a row appended to _mstRatesDataSource, after any
            // existing rows.
            foreach (var item in productDetailsXEle.Elements())
            {
                XElement productDetailsDataXEle = item;
                if (productDetailsDataXEle.Name.ToString().Equals("MstRatesData"))
                {
                    RetailPurchaseVouchersAdvBodyData productDetailsMstData = new RetailPurchaseVouchersAdvBodyData(this);

                    List<ItemMstData> tempLst = ProductList.Where(x => x.BaseData.Id.Equals(Convert.ToInt32(productDetailsDataXEle.Attribute("MstId").Value))).ToList();
                    if (tempLst != null)
                    {
                        if (tempLst.Count > 0)
                        {
                            productDetailsMstData.Product = tempLst[0];
                            productDetailsMstData.Unit = productDetailsMstData.Product.BaseUnit;
                        }
                    }
                    // Only the product, its base unit and the Rate attribute as SalesRate are
                    // restored. The saved PriceListId and EffectiveFrom are not read, because
                    // GetMstRatesDataXElement takes both from the header when saving.
                    productDetailsMstData.SalesRate = Convert.ToDecimal(productDetailsDataXEle.Attribute("Rate").Value);
                    _mstRatesDataSource.Add(productDetailsMstData);
                }
            }
        }
        #endregion

        //*******************************************************

        #region Clear Data

        /// <summary>
        /// Clear all data
        /// </summary>
        public void ClearHeaderData()
        {
            // Resets only the date and remarks. Branch, party, price lists, transaction id and
            // both row collections keep their values.
            _headerData.Date = DateTime.Now;
            _headerData.Remarks = String.Empty;
        }
        #endregion
    }
}
