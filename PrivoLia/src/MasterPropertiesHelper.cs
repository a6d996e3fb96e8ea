/*
 * Reads master records (products, accounts, customers and employees) from the database and turns
 * them into typed objects or plain numbers, and also generates and checks product and PLU codes.
 * Most public lookups follow one path: a non-positive id returns an empty default, otherwise a
 * small XML request goes to DataConnHelper.GetResultFromDataBase with a stored-procedure name and
 * a TransType string. The returned text is then either converted directly or parsed with
 * XElement.Parse and mapped attribute by attribute, often through ListHelper. The constructor
 * fills StatesList and EmployeeTypeList from enums before any query runs. The account-address
 * parser and the employee personal-info parser look values up in those lists.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Xml.Linq;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;

namespace PrivoLia
{
    /// <summary>
    /// One instance carries the database helper, the list-mapping helper and the two enum-derived
    /// lookup lists. Nothing else is kept between calls, so each method's result depends only on
    /// its arguments, the database reply, the LoginUserOptions and LoginUserSession values it
    /// reads, and those four fields.
    /// </summary>
    public class MasterPropertiesHelper
    {
        /// <summary>
        /// Used by most queries in this class. The size-set, size, color and price-list lookups and
        /// the code-existence check create their own DataConnHelper instead of using this field.
        /// </summary>
        DataConnHelper dch;
        /// <summary>
        /// Maps parsed XML into master objects and item lists. Those mapping rules live in
        /// ListHelper; this class only chooses which parsed element or attribute text to hand over.
        /// </summary>
        ListHelper lh;

        /// <summary>
        /// Built once in the constructor from the State enum. GetMstAddressData resolves numeric
        /// State attributes against it. Because the field is public and can be reassigned, setting
        /// it to null makes that numeric path throw.
        /// </summary>
        public List<MstType> StatesList;
        /// <summary>
        /// Built once in the constructor from the EmployeeType enum. GetBasisBasedOnId scans it,
        /// and GetEmpPersonalinfoData uses that lookup to fill EmployeeType, so the list must be in
        /// place before employee data is parsed.
        /// </summary>
        public List<MstType> EmployeeTypeList;

        /// <summary>
        /// Creates both helpers and then both lookup lists. The list builders use only enums and
        /// LoginUserSession.GetEnumDescription, not the helpers, so what matters is that all four
        /// assignments finish before any query or parser is called.
        /// </summary>
        public MasterPropertiesHelper()
        {
            dch = new DataConnHelper();
            lh = new ListHelper();
            StatesList = GetStatesList();
            EmployeeTypeList = GetEmployeeTypeList();
        }

        public List<MstType> GetStatesList()
        {
            List<MstType> importMethodsList = new List<MstType>();
            // Enum.GetValues returns the members ordered by their underlying numeric value, so the
            // list comes out sorted by Id. Each entry pairs that number with the display text from
            // LoginUserSession.GetEnumDescription.
            foreach (State z in Enum.GetValues(typeof(State)))
            {
                // Convert.ToInt32 converts the enum through its underlying type. The result is the
                // number that GetMstAddressData later compares against a parsed State attribute: a
                // member with value 5 matches the text "5".
                int id = Convert.ToInt32(z);
                string name = LoginUserSession.GetEnumDescription(z);
                MstType eType = new MstType(id, name);
                importMethodsList.Add(eType);
            }
            return importMethodsList;
        }

        public List<MstType> GetEmployeeTypeList()
        {
            List<MstType> empBasisList = new List<MstType>();
            // Built the same way as GetStatesList: one MstType per EmployeeType member, with Id
            // taken from the numeric value and Name from GetEnumDescription, in numeric order.
            foreach (EmployeeType z in Enum.GetValues(typeof(EmployeeType)))
            {
                int id = Convert.ToInt32(z);
                MstType eType = new MstType(id, LoginUserSession.GetEnumDescription(z));
                empBasisList.Add(eType);
            }
            return empBasisList;
        }

        /// <summary>
        /// Linear search of EmployeeTypeList that returns the first entry whose Id equals mstId, so
        /// an id of 3 finds the member whose numeric value is 3. On a miss it returns a new default
        /// MstType rather than null, so callers get an object either way and must inspect it to
        /// tell a miss from a match.
        /// </summary>
        public MstType GetBasisBasedOnId(long mstId)
        {
            foreach (MstType mstType in EmployeeTypeList)
            {
                if (mstType.Id == mstId)
                {
                    return mstType;
                }
            }
            return new MstType();
        }
        /// <summary>
        /// Fetches the base-unit properties of one master record. A non-positive id skips the
        /// database and returns an empty MstBaseUnitData. The request has the form Mst containing
        /// one MstData with a MstId attribute, the same shape most single-id lookups below use.
        /// </summary>
        public MstBaseUnitData GetMstBaseUnitDataByGivenId(long mstId)
        {
            MstBaseUnitData mstBaseUnitData = new MstBaseUnitData();

            if (mstId > 0)
            {
                XElement mstXEle = new XElement("Mst",
                                            new XElement("MstData",
                                            new XAttribute("MstId", mstId)));

                // The procedure name and the TransType are enum member names turned into text with
                // ToString. Renaming either enum member therefore changes the string sent to the
                // database, even though the C# code still compiles.
                String resultStr = dch.GetResultFromDataBase(SPName.USP_ProductMstBaseUnit.ToString(), mstXEle,
                                                            TransType.GetMstBaseUnitData.ToString());

                // A null or empty reply is treated as no data, and the default object created
                // above is returned unchanged. Text that is not valid XML makes XElement.Parse
                // throw XmlException, which is not caught here.
                if (!String.IsNullOrEmpty(resultStr))
                {
                    XElement masterDataXEle = XElement.Parse(resultStr);

                    // Every child element is visited, and each attribute that is present
                    // overwrites its field. With several rows, the last row that carries a given
                    // attribute wins; attributes a row lacks leave earlier values or defaults in
                    // place.
                    foreach (XElement node in masterDataXEle.Elements())
                    {
                        if (node.Attribute("BaseUnitId") != null)
                            mstBaseUnitData.BaseUnit = lh.GetCommonMstData(node.Attribute("BaseUnitId").Value);

                        if (node.Attribute("IsNonInventory") != null)
                            mstBaseUnitData.IsNonInventory = Convert.ToInt32(node.Attribute("IsNonInventory").Value);

                        if (node.Attribute("Weight") != null)
                            mstBaseUnitData.Weight = Convert.ToDecimal(node.Attribute("Weight").Value);

                        if (node.Attribute("IsSerialNoProduct") != null)
                            mstBaseUnitData.IsSerialNoProduct = Convert.ToInt64(node.Attribute("IsSerialNoProduct").Value);

                        if (node.Attribute("EDMRate") != null)
                            mstBaseUnitData.EDMRate = Convert.ToDecimal(node.Attribute("EDMRate").Value);

                        if (node.Attribute("HSN") != null)
                            mstBaseUnitData.HSN = node.Attribute("HSN").Value;
                    }
                }
            }
            return mstBaseUnitData;
        }

        /// <summary>
        /// Returns the alternative-unit rows of one master id. The whole parsed reply goes to
        /// ListHelper.GetItemAlternativeUnitsDataList, so element and attribute names are
        /// interpreted there. A non-positive id or an empty reply leaves the empty list created
        /// above.
        /// </summary>
        public List<ItemAlternativeUnitsData> GetMstAlternativeUnitsDataListByGivenId(long mstId)
        {
            List<ItemAlternativeUnitsData> mstAltUnitsList = new List<ItemAlternativeUnitsData>();

            if (mstId > 0)
            {
                XElement mstXEle = new XElement("Mst",
                                            new XElement("MstData",
                                            new XAttribute("MstId", mstId)));

                String resultStr = dch.GetResultFromDataBase(SPName.USP_ProductMstAltUnits.ToString(), mstXEle,
                                                            TransType.GetMstAlternativeUnitsData.ToString());

                if (!String.IsNullOrEmpty(resultStr))
                {
                    XElement masterDataXEle = XElement.Parse(resultStr);

                    mstAltUnitsList = lh.GetItemAlternativeUnitsDataList(masterDataXEle);
                }
            }
            return mstAltUnitsList;
        }

        /// <summary>
        /// Same request shape and flow as the alternative-units lookup, but against
        /// USP_ProductMstRates, with parsing done by ListHelper.GetItemRatesData. An empty list
        /// means either that no valid id was given or that the procedure returned nothing; the two
        /// cases look the same to the caller.
        /// </summary>
        public List<ItemRatesData> GetMstRatesDataByGivenId(long mstId)
        {
            List<ItemRatesData> mstRatesDataList = new List<ItemRatesData>();

            if (mstId > 0)
            {
                XElement mstXEle = new XElement("Mst",
                                            new XElement("MstData",
                                            new XAttribute("MstId", mstId)));

                String resultStr = dch.GetResultFromDataBase(SPName.USP_ProductMstRates.ToString(), mstXEle,
                                                            TransType.GetMstRatesData.ToString());

                if (!String.IsNullOrEmpty(resultStr))
                {
                    XElement masterDataXEle = XElement.Parse(resultStr);

                    mstRatesDataList = lh.GetItemRatesData(masterDataXEle);
                }
            }
            return mstRatesDataList;
        }

        /// <summary>
        /// Tax rows of one master id, fetched and parsed the same way. The list starts empty and is
        /// replaced only when the procedure returns text.
        /// </summary>
        public List<ItemTaxesData> GetMstTaxesDataByGivenId(long mstId)
        {
            List<ItemTaxesData> mstTaxesData = new List<ItemTaxesData>();

            if (mstId > 0)
            {
                XElement mstXEle = new XElement("Mst",
                                            new XElement("MstData",
                                            new XAttribute("MstId", mstId)));

                String resultStr = dch.GetResultFromDataBase(SPName.USP_ProductMstTaxesData.ToString(), mstXEle,
                                                            TransType.GetMstTaxesData.ToString());

                if (!String.IsNullOrEmpty(resultStr))
                {
                    XElement masterDataXEle = XElement.Parse(resultStr);

                    mstTaxesData = lh.GetItemTaxesData(masterDataXEle);
                }
            }
            return mstTaxesData;
        }

        /// <summary>
        /// Returns a single ItemAttributesData rather than a list. On a non-positive id or an empty
        /// reply, the caller receives a freshly constructed, unfilled object.
        /// </summary>
        public ItemAttributesData GetMstAttributesDataByGivenId(long mstId)
        {
            ItemAttributesData mstAttributesData = new ItemAttributesData();

            if (mstId > 0)
            {
                XElement mstXEle = new XElement("Mst",
                                            new XElement("MstData",
                                            new XAttribute("MstId", mstId)));

                String resultStr = dch.GetResultFromDataBase(SPName.USP_ProductMstAttributes.ToString(), mstXEle,
                                                            TransType.GetMstAttributesData.ToString());

                if (!String.IsNullOrEmpty(resultStr))
                {
                    XElement masterDataXEle = XElement.Parse(resultStr);

                    mstAttributesData = lh.GetItemAttributesData(masterDataXEle);
                }
            }
            return mstAttributesData;
        }

        /// <summary>
        /// Reads the preferred sales unit id of a master record. Unlike the XML lookups, the reply
        /// is a bare number that is converted directly: "12" returns 12, and non-numeric text
        /// throws FormatException. A result of 0 means that no valid id was given or that nothing
        /// came back.
        /// </summary>
        public long GetMstSalesUnitDataByGivenId(long mstId)
        {
            long salesUnitId = 0;

            if (mstId > 0)
            {
                XElement mstXEle = new XElement("Mst",
                                            new XElement("MstData",
                                            new XAttribute("MstId", mstId)));

                String resultStr = dch.GetResultFromDataBase(SPName.USP_ProductMstSearchUnitData.ToString(), mstXEle,
                                                            TransType.GetProductPreferencesSalesUnit.ToString());

                if (!String.IsNullOrEmpty(resultStr))
                    salesUnitId = Convert.ToInt64(resultStr);
            }
            return salesUnitId;
        }

        /// <summary>
        /// Reads the conversion factor of one unit for one master record. Both ids must be
        /// positive, otherwise no query is made and 0 is returned. The unit id travels as a second
        /// attribute on the same MstData element, and the procedure is the one the sales-unit
        /// lookup uses, with a different TransType.
        /// </summary>
        public decimal GetMstSalesUnitCFData(long mstId, long unitId)
        {
            decimal salesUnitCF = 0;

            if (mstId > 0 && unitId > 0)
            {
                XElement mstXEle = new XElement("Mst",
                                            new XElement("MstData", new XAttribute("MstId", mstId),
                                                                    new XAttribute("UnitId", unitId)));

                String resultStr = dch.GetResultFromDataBase(SPName.USP_ProductMstSearchUnitData.ToString(), mstXEle,
                                                            TransType.GetAlternativeUnitsCFData.ToString());

                // The reply is a plain decimal string, so "2.5" returns 2.5 under a dot-decimal
                // culture. Any XML or other non-numeric text throws FormatException.
                if (!String.IsNullOrEmpty(resultStr))
                    salesUnitCF = Convert.ToDecimal(resultStr);
            }
            return salesUnitCF;
        }

        /// <summary>
        /// Item preferences of one master id, mapped by ListHelper.GetItemPreferencesData.
        /// GetMstAccountPreferencesDataByGivenId sends exactly the same request and parses it into
        /// a different type.
        /// </summary>
        public ItemPreferencesData GetMstPreferencesDataByGivenId(long mstId)
        {
            ItemPreferencesData mstPreferencesData = new ItemPreferencesData();

            if (mstId > 0)
            {
                XElement mstXEle = new XElement("Mst",
                                            new XElement("MstData",
                                            new XAttribute("MstId", mstId)));

                String resultStr = dch.GetResultFromDataBase(SPName.USP_ProductMstPreferences.ToString(), mstXEle,
                                                            TransType.GetMstPreferencesData.ToString());

                if (!String.IsNullOrEmpty(resultStr))
                {
                    XElement masterDataXEle = XElement.Parse(resultStr);

                    mstPreferencesData = lh.GetItemPreferencesData(masterDataXEle);
                }
            }
            return mstPreferencesData;
        }

        /// <summary>
        /// Returns the photo path stored for a master record. The result is String.Empty when the
        /// id is not positive or nothing comes back; otherwise the path comes from
        /// ListHelper.GetItemPhotoPath applied to the parsed reply.
        /// </summary>
        public string GetMstPhotoDataByGivenId(long mstId)
        {
            String photoPath = String.Empty;
            if (mstId > 0)
            {
                XElement mstXEle = new XElement("Mst",
                                            new XElement("MstData",
                                            new XAttribute("MstId", mstId)));

                String resultStr = dch.GetResultFromDataBase(SPName.USP_ProductMstPhoto.ToString(), mstXEle,
                                                            TransType.GetMstPhotoData.ToString());

                if (!String.IsNullOrEmpty(resultStr))
                {
                    XElement masterDataXEle = XElement.Parse(resultStr);

                    photoPath = lh.GetItemPhotoPath(masterDataXEle);
                }
            }
            return photoPath;
        }

        /// <summary>
        /// Pending balance-stock rows of one product. mstId is passed again to
        /// ListHelper.GetItemBalanceDataList, together with the parsed reply, so the helper
        /// receives the id as well as the rows.
        /// </summary>
        public List<ItemBalanceData> GetProductMstBalanceDataByGivenId(long mstId)
        {
            List<ItemBalanceData> balanceDataList = new List<ItemBalanceData>();

            if (mstId > 0)
            {
                XElement mstXEle = new XElement("Mst",
                                            new XElement("MstData", new XAttribute("MstId", mstId)));

                String resultStr = dch.GetResultFromDataBase(SPName.USP_TR_ProductPendingBalanceStocks.ToString(), mstXEle,
                                                            TransType.GetProductMstBalanceData.ToString());

                if (!String.IsNullOrEmpty(resultStr))
                {
                    XElement masterDataXEle = XElement.Parse(resultStr);

                    balanceDataList = lh.GetItemBalanceDataList(mstId, masterDataXEle);
                }
            }
            return balanceDataList;
        }

        /// <summary>
        /// Total balance quantity of a product within a category. Only mstId is checked; categoryId
        /// is sent as given, including 0 or negative values.
        /// </summary>
        public decimal GetProductMstBalanceDataByGivenIdAndCategoryId(long mstId, long categoryId)
        {
            decimal balanceQty = 0;

            if (mstId > 0)
            {
                XElement mstXEle = new XElement("Mst",
                                            new XElement("MstData", new XAttribute("MstId", mstId),
                                                                    new XAttribute("CategoryId", categoryId)));

                String resultStr = dch.GetResultFromDataBase(SPName.USP_GetTotalBalQty.ToString(), mstXEle,
                                                            TransType.GetTotalBalQtyData.ToString());

                if (!String.IsNullOrEmpty(resultStr))
                {
                    XElement masterDataXEle = XElement.Parse(resultStr);

                    // Balance is read from the root element of the reply, not from its children.
                    // For example, a root carrying Balance="40" returns 40, while a reply that
                    // holds Balance only on child rows returns 0.
                    if (masterDataXEle.Attribute("Balance") != null)
                        balanceQty = Convert.ToDecimal(masterDataXEle.Attribute("Balance").Value);
                }
            }
            return balanceQty;
        }

        /// <summary>
        /// Return-eligible balance of a product in a bin. All four arguments must be positive,
        /// otherwise 0 is returned without a query.
        /// </summary>
        public decimal GetProductMstReturnBalanceDataByGivenIdAndBinId(long mstId, long binId, int invoiceMenuId, int returnMenuId)
        {
            decimal balanceQty = new decimal(0);

            if ((mstId > 0) && (binId > 0) && (invoiceMenuId > 0) && (returnMenuId > 0))
            {
                // The two MenuData siblings share the same element and attribute names, so only
                // their order tells the invoice menu (first) from the return menu (second) in the
                // payload.
                XElement mstXEle = new XElement("Mst",
                                            new XElement("MstData", new XAttribute("MstId", mstId),
                                                                    new XAttribute("BinId", binId)),
                                                new XElement("MenuData", new XAttribute("MenuItemId", invoiceMenuId)),
                                                new XElement("MenuData", new XAttribute("MenuItemId", returnMenuId)));

                String resultStr = dch.GetResultFromDataBase(SPName.USP_ProductMstBalance.ToString(), mstXEle,
                                                            TransType.GetProductMstReturnBalanceData.ToString());
                if (!String.IsNullOrEmpty(resultStr))
                {
                    // The reply is a bare decimal string, not XML. Non-numeric text throws
                    // FormatException.
                    balanceQty = Convert.ToDecimal(resultStr);
                }
            }
            return balanceQty;
        }

        /// <summary>
        /// Balance of one barcode variant of a product in a bin. mstId and binId must be positive
        /// and barcode non-empty, otherwise the result is 0. Every other argument is copied into a
        /// MstData attribute. XAttribute rejects null values with ArgumentNullException, so date
        /// and styleNo must not be null, although the guard does not check them.
        /// </summary>
        public decimal GetBarcodeProductMstBalanceDataByGivenId(long mstId, long binId, string barcode,
                                                                decimal pRate, decimal sRate, decimal mrp,
                                                                string date, decimal marginRate, decimal sDiscRate,
                                                                long colorId, long sizeId, long rackId, string styleNo, int uplug)
        {
            decimal balanceQty = new decimal(0);

            if ((mstId > 0) && (binId > 0) && (!string.IsNullOrEmpty(barcode)))
            {
                XElement mstXEle = new XElement("Mst",
                                            new XElement("MstData", new XAttribute("IsEnableSM", Convert.ToInt32(LoginUserOptions.EnableSM)),
                                                                    new XAttribute("BinId", binId),
                                                                    new XAttribute("MstId", mstId),
                                                                    new XAttribute("ColorId", colorId),
                                                                    new XAttribute("SizeId", sizeId),
                                                                    new XAttribute("Barcode", barcode),
                                                                    new XAttribute("PRate", pRate),
                                                                    new XAttribute("SRate", sRate),
                                                                    new XAttribute("MRP", mrp),
                                                                    new XAttribute("ExpiryDate", date),
                                                                    new XAttribute("MarginRate", marginRate),
                                                                    new XAttribute("SDiscRate", sDiscRate),
                                                                    new XAttribute("RackId", rackId),
                                                                    new XAttribute("StyleNo", styleNo),
                                                                    new XAttribute("UPLUG", uplug)));

                String resultStr = dch.GetResultFromDataBase(SPName.USP_BarcodeProductMstBalance.ToString(), mstXEle,
                                                            TransType.GetBarcodeProductMstBalanceData.ToString());
                if (!String.IsNullOrEmpty(resultStr))
                {
                    XElement resultXEle = XElement.Parse(resultStr);
                    // Only child elements are examined. The first child carrying BalanceQty
                    // supplies the result and the loop stops, so later rows are ignored: children
                    // with BalanceQty 5 and then 8 give 5.
                    if (resultXEle.HasElements)
                    {
                        foreach (XElement node in resultXEle.Elements())
                        {
                            if (node.Attribute("BalanceQty") != null)
                            {
                                balanceQty = Convert.ToDecimal(node.Attribute("BalanceQty").Value);
                                break;
                            }
                        }
                    }
                }
            }
            return balanceQty;
        }

        /// <summary>
        /// Import-time variant of the barcode balance lookup. It uses the same guard and result
        /// parsing, but sends fewer attributes (no sales rate, MRP, date, margin or discount) and
        /// calls a different procedure. styleNo must not be null, for the same XAttribute reason.
        /// </summary>
        public decimal GetBarcodeProductMstBalanceDataByGivenIdForImport(long mstId, long binId, string barcode,
                                                                decimal pRate, long colorId, long sizeId, long rackId, string styleNo, int uplug)
        {
            decimal balanceQty = new decimal(0);

            if ((mstId > 0) && (binId > 0) && (!string.IsNullOrEmpty(barcode)))
            {
                XElement mstXEle = new XElement("Mst",
                                            new XElement("MstData", new XAttribute("IsEnableSM", Convert.ToInt32(LoginUserOptions.EnableSM)),
                                                                    new XAttribute("BinId", binId),
                                                                    new XAttribute("MstId", mstId),
                                                                    new XAttribute("ColorId", colorId),
                                                                    new XAttribute("SizeId", sizeId),
                                                                    new XAttribute("Barcode", barcode),
                                                                    new XAttribute("PRate", pRate),
                                                                    new XAttribute("RackId", rackId),
                                                                    new XAttribute("StyleNo", styleNo),
                                                                    new XAttribute("UPLUG", uplug)));

                String resultStr = dch.GetResultFromDataBase(SPName.USP_AccountsBarcodeHelperForImport.ToString(), mstXEle,
                                                            TransType.GetBarcodeProductMstBalanceDataForImport.ToString());
                if (!String.IsNullOrEmpty(resultStr))
                {
                    XElement resultXEle = XElement.Parse(resultStr);
                    if (resultXEle.HasElements)
                    {
                        foreach (XElement node in resultXEle.Elements())
                        {
                            if (node.Attribute("BalanceQty") != null)
                            {
                                balanceQty = Convert.ToDecimal(node.Attribute("BalanceQty").Value);
                                break;
                            }
                        }
                    }
                }
            }
            return balanceQty;
        }
        /// <summary>
        /// Barcode balance in the SM variant. Either barcode or encode may be empty, but not both.
        /// A null one is sent as an empty string through the ?? fallback, because XAttribute would
        /// throw on null. date has no fallback and must not be null. IsEnableSM is not part of this
        /// request.
        /// </summary>
        public decimal GetBarcodeProductMstBalanceDataByGivenIdInSM(long mstId, long binId, string barcode, 
                                                                    string encode, decimal mrp, decimal sRate,
                                                                    string date, decimal sDiscRate)
        {
            decimal balanceQty = new decimal(0);

            if ((mstId > 0) && (binId > 0) && ((!string.IsNullOrEmpty(barcode)) || (!string.IsNullOrEmpty(encode))))
            {
                XElement mstXEle = new XElement("Mst",
                                            new XElement("MstData", new XAttribute("BinId", binId),
                                                                    new XAttribute("MstId", mstId),
                                                                    new XAttribute("ENCode", encode ?? string.Empty),
                                                                    new XAttribute("Barcode", barcode ?? string.Empty),
                                                                    new XAttribute("SRate", sRate),
                                                                    new XAttribute("MRP", mrp),
                                                                    new XAttribute("ExpiryDate", date),
                                                                    new XAttribute("SDiscRate", sDiscRate)));

                // The TransType is the one the general barcode lookup uses, so only the procedure
                // name sends this call to USP_SMBarcodeHelper.
                String resultStr = dch.GetResultFromDataBase(SPName.USP_SMBarcodeHelper.ToString(), mstXEle,
                                                            TransType.GetBarcodeProductMstBalanceData.ToString());
                if (!String.IsNullOrEmpty(resultStr))
                {
                    XElement resultXEle = XElement.Parse(resultStr);
                    if (resultXEle.HasElements)
                    {
                        foreach (XElement node in resultXEle.Elements())
                        {
                            if (node.Attribute("BalanceQty") != null)
                            {
                                balanceQty = Convert.ToDecimal(node.Attribute("BalanceQty").Value);
                                break;
                            }
                        }
                    }
                }
            }
            return balanceQty;
        }
        /// <summary>
        /// Stock valuation rate of one product as at a date. productId must be positive and
        /// asatDate non-empty. The date string is sent as given, without parsing or reformatting,
        /// so its format is whatever the caller supplies. The reply is a bare decimal, and 0 is
        /// returned when nothing comes back.
        /// </summary>
        public decimal GetComapnyWiseProductWiseStockValuationRate(long productId, string asatDate)
        {
            decimal CompanyWiseProductWiseStockValuationRate = new decimal(0);

            if ((productId > 0) && (!string.IsNullOrEmpty(asatDate)))
            {
                XElement mstXEle = new XElement("Mst",
                                            new XElement("MstData", new XAttribute("ProductId", productId),
                                                                    new XAttribute("AsAtDate", asatDate)));

                // Sixteen InputMenuData siblings follow, covering opening-stock, purchase and
                // receipt menus. Each carries the numeric value of a MenuItemId member, and the
                // procedure receives exactly this set, so adding or removing a line changes the
                // request.
                mstXEle.Add(new XElement("InputMenuData", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.OpeningStock))));
                mstXEle.Add(new XElement("InputMenuData", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.PurchaseVouchers))));
                mstXEle.Add(new XElement("InputMenuData", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.MaterialReceipts))));
                mstXEle.Add(new XElement("InputMenuData", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.RetailOpeningStock))));
                mstXEle.Add(new XElement("InputMenuData", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.RetailPurchaseVouchers))));
                mstXEle.Add(new XElement("InputMenuData", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.VehicleOpeningStock))));
                mstXEle.Add(new XElement("InputMenuData", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.VehiclePurchaseVouchers))));
                mstXEle.Add(new XElement("InputMenuData", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.VehicleReceipts))));
                mstXEle.Add(new XElement("InputMenuData", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.ImportVehicleOpeningStock))));
                mstXEle.Add(new XElement("InputMenuData", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.ImportVehiclePurchaseVouchers))));
                mstXEle.Add(new XElement("InputMenuData", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.ProductionOpeningStock))));
                mstXEle.Add(new XElement("InputMenuData", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.ProductionPurchaseVouchers))));
                mstXEle.Add(new XElement("InputMenuData", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.ProductionMaterialReceipts))));
                mstXEle.Add(new XElement("InputMenuData", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.ProductionFENTAZAOpeningStock))));
                mstXEle.Add(new XElement("InputMenuData", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.ProductionFENTAZAPurchaseVoucher))));
                mstXEle.Add(new XElement("InputMenuData", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.ProductionFENTAZAMaterialReceipts))));
                
                String resultStr = dch.GetResultFromDataBase(SPName.USP_InventoryPendings.ToString(), mstXEle,
                                                            TransType.GetCompanyWiseProductWiseStkValRate.ToString());
                if (!String.IsNullOrEmpty(resultStr))
                {
                    CompanyWiseProductWiseStockValuationRate = Convert.ToDecimal(resultStr);
                }
                
            }
            return CompanyWiseProductWiseStockValuationRate;
        }

        /// <summary>
        /// Retail barcode balance. Only the bin, product and barcode are sent, and the result uses
        /// the same rule as the other barcode lookups: the first child with BalanceQty wins, and 0
        /// is returned if there is none.
        /// </summary>
        public decimal GetBarcodeProductMstBalanceDataByGivenIdForRetail(long mstId, long binId, string barcode)
        {
            decimal balanceQty = new decimal(0);

            if ((mstId > 0) && (binId > 0) && (!string.IsNullOrEmpty(barcode)))
            {
                XElement mstXEle = new XElement("Mst",
                                            new XElement("MstData", new XAttribute("BinId", binId),
                                                                    new XAttribute("MstId", mstId),
                                                                    new XAttribute("Barcode", barcode)));

                String resultStr = dch.GetResultFromDataBase(SPName.USP_RetailHelperSP.ToString(), mstXEle,
                                                            TransType.GetBarcodeProductMstBalanceDataForRetail.ToString());
                if (!String.IsNullOrEmpty(resultStr))
                {
                    XElement resultXEle = XElement.Parse(resultStr);
                    if (resultXEle.HasElements)
                    {
                        foreach (XElement node in resultXEle.Elements())
                        {
                            if (node.Attribute("BalanceQty") != null)
                            {
                                balanceQty = Convert.ToDecimal(node.Attribute("BalanceQty").Value);
                                break;
                            }
                        }
                    }
                }
            }
            return balanceQty;
        }

        /// <summary>
        /// Retail return balance. Here the filter attributes sit on the root Mst element itself,
        /// and the two MstData children hold only menu ids. Unlike the non-barcode return lookup,
        /// the invoice and return ids are not range-checked before the query.
        /// </summary>
        public decimal GetBarcodeProductMstReturnBalanceDataByGivenIdForRetail(long mstId, long binId, string barcode,
                                                                            int invoiceMenuItemId, int returnMenuItemId)
        {
            decimal balanceQty = new decimal(0);

            if ((mstId > 0) && (binId > 0) && (!string.IsNullOrEmpty(barcode)))
            {
                XElement mstXEle = new XElement("Mst", new XAttribute("IsEnableSM", Convert.ToInt32(LoginUserOptions.EnableSM)),
                                            new XAttribute("BinId", binId),
                                            new XAttribute("MstId", mstId),
                                            new XAttribute("Barcode", barcode));

                // The order of these two Add calls decides which MstData is read as the invoice
                // menu and which as the return menu, because both elements have the same shape.
                mstXEle.Add(new XElement("MstData", new XAttribute("MenuItemId", invoiceMenuItemId)));
                mstXEle.Add(new XElement("MstData", new XAttribute("MenuItemId", returnMenuItemId)));

                String resultStr = dch.GetResultFromDataBase(SPName.USP_RetailHelperSP.ToString(), mstXEle,
                                                            TransType.GetBarcodeProductMstReturnBalanceDataForRetail.ToString());
                if (!String.IsNullOrEmpty(resultStr))
                {
                    XElement resultXEle = XElement.Parse(resultStr);
                    if (resultXEle.HasElements)
                    {
                        foreach (XElement node in resultXEle.Elements())
                        {
                            if (node.Attribute("BalanceQty") != null)
                            {
                                balanceQty = Convert.ToDecimal(node.Attribute("BalanceQty").Value);
                                break;
                            }
                        }
                    }
                }
            }
            return balanceQty;
        }

        /// <summary>
        /// Non-retail barcode return balance. It uses the same root-attribute layout as the retail
        /// return lookup, plus rate, date, color, size, rack, style and UPLUG attributes. date and
        /// styleNo must not be null, since XAttribute throws on null. The result is the first
        /// BalanceQty found among the children, or 0.
        /// </summary>
        public decimal GetBarcodeProductMstReturnBalanceDataByGivenId(long mstId, long binId, string barcode,
                                                                      decimal pRate, decimal sRate, decimal mrp,
                                                                      string date, int invoiceMenuItemId, int returnMenuItemId, 
                                                                       decimal marginRate, decimal sDiscRate, long colorId, long sizeId, long rackId, string styleNo, int uplug)
        {
            decimal balanceQty = new decimal(0);

            if ((mstId > 0) && (binId > 0) && (!string.IsNullOrEmpty(barcode)))
            {

                XElement mstXEle = new XElement("Mst", new XAttribute("IsEnableSM", Convert.ToInt32(LoginUserOptions.EnableSM)),
                                                new XAttribute("BinId", binId),
                                                new XAttribute("MstId", mstId),
                                                new XAttribute("Barcode", barcode),
                                                new XAttribute("PRate", pRate),
                                                new XAttribute("SRate", sRate),
                                                new XAttribute("MRP", mrp),
                                                new XAttribute("ExpiryDate", date),
                                                new XAttribute("MarginRate", marginRate),
                                                new XAttribute("SDiscRate", sDiscRate),
                                                new XAttribute("ColorId", colorId),
                                                new XAttribute("SizeId", sizeId),
                                                new XAttribute("RackId", rackId),
                                                new XAttribute("StyleNo", styleNo),
                                                new XAttribute("UPLUG", uplug));

                // As in the retail variant, the invoice menu element is added before the return
                // menu element. Both are named MstData, so only this order distinguishes them.
                mstXEle.Add(new XElement("MstData", new XAttribute("MenuItemId", invoiceMenuItemId)));
                mstXEle.Add(new XElement("MstData", new XAttribute("MenuItemId", returnMenuItemId)));

                String resultStr = dch.GetResultFromDataBase(SPName.USP_BarcodeProductMstReturnBalance.ToString(), mstXEle,
                                                            TransType.GetBarcodeProductMstReturnBalanceData.ToString());
                if (!String.IsNullOrEmpty(resultStr))
                {
                    XElement resultXEle = XElement.Parse(resultStr);
                    if (resultXEle.HasElements)
                    {
                        foreach (XElement node in resultXEle.Elements())
                        {
                            if (node.Attribute("BalanceQty") != null)
                            {
                                balanceQty = Convert.ToDecimal(node.Attribute("BalanceQty").Value);
                                break;
                            }
                        }
                    }
                }
            }
            return balanceQty;
        }

        /// <summary>
        /// Setting Reservation Qty without Balance Qty
        /// </summary>
        /// <param name="mstId"></param>
        /// <param name="binId"></param>
        /// <returns>
        /// Reservation Qty
        /// </returns>
        public decimal GetProductMstResQtyDataByGivenId(long mstId, long binId)
        {
            // Shares USP_ProductMstBalance with the return-balance lookup but uses TransType
            // GetProductMstResQtyData, and its reply is XML rather than a bare number. Both ids
            // must be positive, otherwise 0 is returned.
            decimal balanceQty = new decimal(0);

            if (mstId > 0 && binId > 0)
            {
                XElement mstXEle = new XElement("Mst",
                                            new XElement("MstData", new XAttribute("MstId", mstId),
                                                                    new XAttribute("BinId", binId)));

                String resultStr = dch.GetResultFromDataBase(SPName.USP_ProductMstBalance.ToString(), mstXEle,
                                                            TransType.GetProductMstResQtyData.ToString());
                if (!String.IsNullOrEmpty(resultStr))
                {
                    XElement resultXEle = XElement.Parse(resultStr);
                    if (resultXEle.HasElements)
                    {
                        foreach (XElement node in resultXEle.Elements())
                        {
                            // The first child carrying PendingBalanceQty supplies the result and
                            // stops the loop. Children without that attribute are skipped.
                            if (node.Attribute("PendingBalanceQty") != null)
                            {
                                balanceQty = Convert.ToDecimal(node.Attribute("PendingBalanceQty").Value);
                                break;
                            }
                        }
                    }
                }
            }
            return balanceQty;
        }

        /// <summary>
        /// Address of a master record. The parsed reply goes to GetMstAddressData, which requires
        /// every address attribute to be present on each row.
        /// </summary>
        public AccountAddressData GetMstAddressDataByGivenId(long mstId)
        {
            AccountAddressData mstAddressData = new AccountAddressData();

            if (mstId > 0)
            {
                XElement mstXEle = new XElement("Mst",
                                            new XElement("MstData", new XAttribute("MstId", mstId)));

                String resultStr = dch.GetResultFromDataBase(SPName.USP_ProductMstProperties2.ToString(), mstXEle,
                                                            TransType.GetMstAddressData.ToString());
                if (!String.IsNullOrEmpty(resultStr))
                {
                    XElement masterDataXEle = XElement.Parse(resultStr);

                    mstAddressData = GetMstAddressData(masterDataXEle);
                }
            }
            return mstAddressData;
        }

        /// <summary>
        /// Maps address rows to AccountAddressData, with each child overwriting every field, so
        /// with several rows the last one wins. Apart from the State handling, attributes are read
        /// with .Value and no null check. A missing attribute therefore throws
        /// NullReferenceException, and the procedure must send all of them, even when empty.
        /// </summary>
        private AccountAddressData GetMstAddressData(XElement dataXEle)
        {
            AccountAddressData mstAddressData = new AccountAddressData();

            foreach (XElement node in dataXEle.Elements())
            {
                mstAddressData.Address1 = node.Attribute("Address1").Value;
                mstAddressData.Address2 = node.Attribute("Address2").Value;
                mstAddressData.Address3 = node.Attribute("Address3").Value;
                mstAddressData.City = node.Attribute("City").Value;

                int id = 0;
                // State may hold either an enum id or free text. "5" with a matching StatesList
                // entry sets MstState and sets State to that entry's Name. "5" with no match
                // copies "5" into State. A parseable value of 0 or less leaves State and MstState
                // as they were. Non-numeric text is copied unchanged.
                if (int.TryParse(node.Attribute("State").Value, out id))
                {
                    if (id > 0)
                    {
                        // When several StatesList entries share the Id, all of them match, but
                        // only the first is used.
                        var list = StatesList.Where(x => x.Id.Equals(id)).ToList();
                        if (list != null && list.Count > 0)
                        {
                            mstAddressData.MstState = list[0];
                            mstAddressData.State = mstAddressData.MstState.Name;
                        }
                        else
                        {
                            mstAddressData.State = node.Attribute("State").Value;
                        }
                    }
                }
                else
                {
                    mstAddressData.State = node.Attribute("State").Value;
                }

                mstAddressData.Country = node.Attribute("Country").Value;
                mstAddressData.PIN = node.Attribute("PIN").Value;
                mstAddressData.MobileNo = node.Attribute("MobileNo").Value;
                mstAddressData.AltMobileNo = node.Attribute("AltMobileNo").Value;
                mstAddressData.OfficeNo = node.Attribute("OfficeNo").Value;
                mstAddressData.ResidenceNo = node.Attribute("ResidenceNo").Value;
                mstAddressData.ContactPerson = node.Attribute("ContactPerson").Value;
                mstAddressData.Email = node.Attribute("Email").Value;
                mstAddressData.AltEmail = node.Attribute("AltEmail").Value;
            }
            return mstAddressData;
        }

        /// <summary>
        /// Delivery address of a master record. It uses its own procedure but the same
        /// GetMstAddressData parser, so its reply must carry the same full attribute set as the
        /// main address reply.
        /// </summary>
        public AccountAddressData GetMstDeliveryAddressDataByGivenId(long mstId)
        {
            AccountAddressData deliveryAddressData = new AccountAddressData();

            if (mstId > 0)
            {
                XElement mstXEle = new XElement("Mst",
                                            new XElement("MstData",
                                            new XAttribute("MstId", mstId)));

                String resultStr = dch.GetResultFromDataBase(SPName.USP_ProductMstDeliveryAddress.ToString(), mstXEle,
                                                            TransType.GetMstDeliveryAddressData.ToString());
                if (!String.IsNullOrEmpty(resultStr))
                {
                    XElement masterDataXEle = XElement.Parse(resultStr);
                    deliveryAddressData = GetMstAddressData (masterDataXEle);
                }
            }
            return deliveryAddressData;
        }

        /// <summary>
        /// Registration numbers of a master record. USP_ProductMstProperties2 also serves the
        /// address, bank and customer-credit lookups; the TransType string is the only thing that
        /// selects this data set.
        /// </summary>
        public AccountRegistrationInfoData GetMstRegistrationInfoDataByGivenId(long mstId)
        {
            AccountRegistrationInfoData registrationInfoData = new AccountRegistrationInfoData();

            if (mstId > 0)
            {
                XElement mstXEle = new XElement("Mst",
                                            new XElement("MstData",
                                            new XAttribute("MstId", mstId)));

                String resultStr = dch.GetResultFromDataBase(SPName.USP_ProductMstProperties2.ToString(), mstXEle,
                                                            TransType.GetMstRegistrationInfoData.ToString());

                if (!String.IsNullOrEmpty(resultStr))
                {
                    XElement masterDataXEle = XElement.Parse(resultStr);
                    registrationInfoData = GetMstRegistrationInfoData(masterDataXEle);
                }
            }
            return registrationInfoData;
        }

        /// <summary>
        /// Copies seven text attributes from each row with no null checks, so all seven must be
        /// present. With several rows, the last row wins.
        /// </summary>
        private AccountRegistrationInfoData GetMstRegistrationInfoData(XElement dataXEle)
        {
            AccountRegistrationInfoData registrationInfoData = new AccountRegistrationInfoData();

            foreach (XElement node in dataXEle.Elements())
            {
                registrationInfoData.PAN = node.Attribute("PAN").Value;
                registrationInfoData.TIN = node.Attribute("TIN").Value;
                registrationInfoData.GST = node.Attribute("GST").Value;
                registrationInfoData.CST = node.Attribute("CST").Value;
                registrationInfoData.LicenceNo = node.Attribute("LicenceNo").Value;
                registrationInfoData.CENo = node.Attribute("CENo").Value;
                registrationInfoData.CEDivision = node.Attribute("CEDivision").Value;
            }
            return registrationInfoData;
        }
        /// <summary>
        /// Bank details of a master record, sent to the shared USP_ProductMstProperties2 procedure
        /// with TransType GetMstBankInfoData and parsed by GetMstBankInfoData.
        /// </summary>
        public AccountBankInfoData GetMstBankInfoDataByGivenId(long mstId)
        {
            AccountBankInfoData bankInfoData = new AccountBankInfoData();

            if (mstId > 0)
            {
                XElement mstXEle = new XElement("Mst",
                                            new XElement("MstData",
                                            new XAttribute("MstId", mstId)));

                String resultStr = dch.GetResultFromDataBase(SPName.USP_ProductMstProperties2.ToString(), mstXEle,
                                                            TransType.GetMstBankInfoData.ToString());

                if (!String.IsNullOrEmpty(resultStr))
                {
                    XElement masterDataXEle = XElement.Parse(resultStr);
                    bankInfoData = GetMstBankInfoData(masterDataXEle);
                }
            }
            return bankInfoData;
        }

        /// <summary>
        /// Reads up to three bank accounts from numbered attribute triples: AccountNo, BankName and
        /// BranchDetails, each with suffix 1, 2 or 3. All nine attributes must exist on every row,
        /// and the last row overwrites earlier ones.
        /// </summary>
        private AccountBankInfoData GetMstBankInfoData(XElement dataXEle)
        {
            AccountBankInfoData bankInfoData = new AccountBankInfoData();

            foreach (XElement node in dataXEle.Elements())
            {
                bankInfoData.AccountNo1 = node.Attribute("AccountNo1").Value;
                bankInfoData.BankName1 = node.Attribute("BankName1").Value;
                bankInfoData.BranchDetails1 = node.Attribute("BranchDetails1").Value;

                bankInfoData.AccountNo2 = node.Attribute("AccountNo2").Value;
                bankInfoData.BankName2 = node.Attribute("BankName2").Value;
                bankInfoData.BranchDetails2 = node.Attribute("BranchDetails2").Value;

                bankInfoData.AccountNo3 = node.Attribute("AccountNo3").Value;
                bankInfoData.BankName3 = node.Attribute("BankName3").Value;
                bankInfoData.BranchDetails3 = node.Attribute("BranchDetails3").Value;
            }
            return bankInfoData;
        }

        /// <summary>
        /// Account preferences of a master record. The request, procedure and TransType are the
        /// same as in GetMstPreferencesDataByGivenId; only the parser differs, producing
        /// AccountPreferencesData instead of ItemPreferencesData.
        /// </summary>
        public AccountPreferencesData GetMstAccountPreferencesDataByGivenId(long mstId)
        {
            AccountPreferencesData mstAccountPreferencesData = new AccountPreferencesData();

            if (mstId > 0)
            {
                XElement mstXEle = new XElement("Mst",
                                            new XElement("MstData",
                                            new XAttribute("MstId", mstId)));

                String resultStr = dch.GetResultFromDataBase(SPName.USP_ProductMstPreferences.ToString(), mstXEle,
                                                            TransType.GetMstPreferencesData.ToString());

                if (!String.IsNullOrEmpty(resultStr))
                {
                    XElement masterDataXEle = XElement.Parse(resultStr);

                    mstAccountPreferencesData = GetMstAccountPreferencesData(masterDataXEle);
                }
            }
            return mstAccountPreferencesData;
        }

        /// <summary>
        /// Optional attributes are copied only when present. CreditLimit, DueDays and LeadDays are
        /// read unconditionally, so a row missing any of them throws NullReferenceException, and a
        /// non-numeric value throws FormatException. Later rows overwrite earlier ones.
        /// </summary>
        private AccountPreferencesData GetMstAccountPreferencesData(XElement dataXEle)
        {
            AccountPreferencesData mstAccountPreferencesData = new AccountPreferencesData();
            CommonMstData mstData;
            foreach (XElement node in dataXEle.Elements())
            {
                if (node.Attribute("SalesUnitId") != null)
                {
                    // This CommonMstData is built directly from the id and name attributes, not
                    // through ListHelper. A missing name leaves Name at its default, while Id is
                    // still set.
                    mstData = new CommonMstData();
                    mstData.Id = Convert.ToInt64(node.Attribute("SalesUnitId").Value);
                    if (node.Attribute("SaleUnitName") != null)
                        mstData.Name = node.Attribute("SaleUnitName").Value;
                    mstAccountPreferencesData.ReferedBy = mstData;
                }
                if (node.Attribute("PriceListId") != null)
                {
                    mstAccountPreferencesData.PriceList = lh.GetCommonMstData(node.Attribute("PriceListId").Value);
                }
                if (node.Attribute("AgentId") != null)
                {
                    mstAccountPreferencesData.Agent = lh.GetCommonMstData(node.Attribute("AgentId").Value);
                }
                if (node.Attribute("TransporterId") != null)
                {
                    mstAccountPreferencesData.Transporter = lh.GetCommonMstData(node.Attribute("TransporterId").Value);
                }
                if (node.Attribute("ExecutiveId") != null)
                {
                    mstAccountPreferencesData.Executive = lh.GetCommonMstData(node.Attribute("ExecutiveId").Value);
                }
                if (node.Attribute("PurchaseAccountId") != null)
                {
                    mstAccountPreferencesData.CostCentre = lh.GetCommonMstData(node.Attribute("PurchaseAccountId").Value);
                }
                if (node.Attribute("PurchaseUnitId") != null)
                {
                    mstAccountPreferencesData.DiscStructure = lh.GetCommonMstData(node.Attribute("PurchaseUnitId").Value);
                }
                if (node.Attribute("CurrencyId") != null)
                {
                    mstAccountPreferencesData.Currency = lh.GetCommonMstData(node.Attribute("CurrencyId").Value);
                }
                mstAccountPreferencesData.CreditLimit = Convert.ToDecimal(node.Attribute("CreditLimit").Value);

                if (node.Attribute("SalesQty") != null)
                    mstAccountPreferencesData.BillDiscRate = Convert.ToDecimal(node.Attribute("SalesQty").Value);

                // DueDays and LeadDays must be whole numbers: "30" gives 30, while "30.0" throws
                // FormatException, because Convert.ToInt32 on a string does not accept a
                // fractional part.
                mstAccountPreferencesData.DueDays = Convert.ToInt32(node.Attribute("DueDays").Value);
                mstAccountPreferencesData.LeadDays = Convert.ToInt32(node.Attribute("LeadDays").Value);

                if (node.Attribute("PurchaseAccountId") != null)
                {
                    mstAccountPreferencesData.TaxClass = lh.GetCommonMstData(node.Attribute("PurchaseAccountId").Value);
                }
            }
            return mstAccountPreferencesData;
        }

        /// <summary>
        /// Returns the current balance of an account, or 0. When
        /// LoginUserOptions.DoNotGetPartyBalance is set, no query runs and 0 is returned whatever
        /// mstId is, so callers cannot tell a disabled lookup from a zero balance.
        /// </summary>
        public decimal GetAccountBalanceData(long mstId)
        {
            decimal BalanceData = new decimal(0);
            if (!LoginUserOptions.DoNotGetPartyBalance)
            {
                if (mstId > 0)
                {
                    XElement mstXEle = new XElement("Mst",
                                                new XElement("MstData",
                                                new XAttribute("MstId", mstId)));

                    String resultStr = dch.GetResultFromDataBase(SPName.USP_AccountMstBalance.ToString(), mstXEle,
                                                                TransType.GetAccountBalanceData.ToString());

                    if (!String.IsNullOrEmpty(resultStr))
                    {
                        XElement dataXEle = XElement.Parse(resultStr);
                        // Every child is visited, and the last one with a Balance attribute wins:
                        // rows holding 100 and -20 return -20. Children without Balance are
                        // skipped.
                        foreach (XElement node in dataXEle.Elements())
                        {
                            if (node.Attribute("Balance") != null)
                                BalanceData = Convert.ToDecimal(node.Attribute("Balance").Value);
                        }
                    }
                }
            }
            return BalanceData;
        }

        /// <summary>
        /// The same balance lookup, keyed by a card-number string instead of an id. The option
        /// check comes first; after that, a null or empty card number returns 0 without a query.
        /// </summary>
        public decimal GetAccountBalanceDataByLCardNo(string lCardNo)
        {
            decimal BalanceData = new decimal(0);
            if (!LoginUserOptions.DoNotGetPartyBalance)
            {
                if (!string.IsNullOrEmpty(lCardNo))
                {
                    XElement mstXEle = new XElement("Mst",
                                                new XElement("MstData",
                                                new XAttribute("CardNo", lCardNo)));

                    String resultStr = dch.GetResultFromDataBase(SPName.USP_AccountMstBalanceByLCardNo.ToString(), mstXEle,
                                                                TransType.GetAccountBalanceDataByLCardNo.ToString());

                    if (!String.IsNullOrEmpty(resultStr))
                    {
                        XElement dataXEle = XElement.Parse(resultStr);
                        foreach (XElement node in dataXEle.Elements())
                        {
                            if (node.Attribute("Balance") != null)
                                BalanceData = Convert.ToDecimal(node.Attribute("Balance").Value);
                        }
                    }
                }
            }
            return BalanceData;
        }

        /// <summary>
        /// Returns the raw parsed reply instead of a mapped object, so callers read its elements
        /// themselves. When mstId is not positive or the reply is empty, the result is a new empty
        /// element named Data, never null.
        /// </summary>
        public XElement GetNoofDaysCustomerHavingBalance(long mstId)
        {
            XElement VoucherDataXEle = new XElement("Data");
            if (mstId > 0)
            {
                // AccountId, not MstId, carries the id in this request. The FinanceMenuItemId and
                // AccountingMenuItemId groups that follow are told apart by element name, not by
                // position.
                XElement mstXEle = new XElement("Mst", new XElement("MstData", new XAttribute("AccountId", mstId)));
                
                mstXEle.Add(new XElement("FinanceMenuItemId", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.PartyReceipts))));
                mstXEle.Add(new XElement("FinanceMenuItemId", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.PartyPayments))));
                mstXEle.Add(new XElement("FinanceMenuItemId", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.CashReceipts))));
                mstXEle.Add(new XElement("FinanceMenuItemId", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.CashPayments))));
                mstXEle.Add(new XElement("FinanceMenuItemId", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.BankReceipts))));
                mstXEle.Add(new XElement("FinanceMenuItemId", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.BankPayments))));
                mstXEle.Add(new XElement("FinanceMenuItemId", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.JournalEntries))));
                mstXEle.Add(new XElement("FinanceMenuItemId", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.ContraEntries))));
                mstXEle.Add(new XElement("FinanceMenuItemId", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.DebitNotes))));
                mstXEle.Add(new XElement("FinanceMenuItemId", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.CreditNotes))));
                mstXEle.Add(new XElement("FinanceMenuItemId", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.OpeningBalances))));
                mstXEle.Add(new XElement("FinanceMenuItemId", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.BRS))));
                mstXEle.Add(new XElement("FinanceMenuItemId", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.DepositPDCCheques))));
                mstXEle.Add(new XElement("FinanceMenuItemId", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.BookExchangeFluctuation))));
                mstXEle.Add(new XElement("FinanceMenuItemId", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.DepositPDCCheques))));
                mstXEle.Add(new XElement("FinanceMenuItemId", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.ChequeReturnToCustomer))));
                mstXEle.Add(new XElement("FinanceMenuItemId", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.ReceivablesPayablesSetOff))));

                // Six AccountingMenuItemId entries: purchase vouchers, purchase returns, sales
                // invoices, sales returns and the two POS menus.
                mstXEle.Add(new XElement("AccountingMenuItemId", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.PurchaseVouchers))));
                mstXEle.Add(new XElement("AccountingMenuItemId", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.PurchaseReturns))));
                mstXEle.Add(new XElement("AccountingMenuItemId", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.SalesInvoices))));
                mstXEle.Add(new XElement("AccountingMenuItemId", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.SalesReturns))));
                mstXEle.Add(new XElement("AccountingMenuItemId", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.AccountingPOS))));
                mstXEle.Add(new XElement("AccountingMenuItemId", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.AccountingPOSReturns))));
                
                String resultStr = dch.GetResultFromDataBase(SPName.USP_CustomerBalances.ToString(), mstXEle,
                                                            TransType.GetNoofDaysCustomerHavingBalance.ToString());

                if (!String.IsNullOrEmpty(resultStr))
                {
                    // The reply replaces the empty Data element wholesale, so its root name is
                    // whatever the procedure returns.
                    VoucherDataXEle = XElement.Parse(resultStr);
                }
            }
            return VoucherDataXEle;
        }

        /// <summary>
        /// Builds the same account and menu-id payload as GetNoofDaysCustomerHavingBalance, but
        /// sends it to USP_ProductMstProperties2 with TransType GetCustomerCreditDaysData. The two
        /// payload lists are separate copies, so editing one does not change the other. The same
        /// empty Data element is returned when there is no valid id or no reply.
        /// </summary>
        public XElement GetCustomerPendingVoucherData(long mstId)
        {
            XElement VoucherDataXEle = new XElement("Data");
            if (mstId > 0)
            {
                XElement mstXEle = new XElement("Mst", new XElement("MstData", new XAttribute("AccountId", mstId)));

                mstXEle.Add(new XElement("FinanceMenuItemId", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.PartyReceipts))));
                mstXEle.Add(new XElement("FinanceMenuItemId", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.PartyPayments))));
                mstXEle.Add(new XElement("FinanceMenuItemId", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.CashReceipts))));
                mstXEle.Add(new XElement("FinanceMenuItemId", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.CashPayments))));
                mstXEle.Add(new XElement("FinanceMenuItemId", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.BankReceipts))));
                mstXEle.Add(new XElement("FinanceMenuItemId", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.BankPayments))));
                mstXEle.Add(new XElement("FinanceMenuItemId", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.JournalEntries))));
                mstXEle.Add(new XElement("FinanceMenuItemId", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.ContraEntries))));
                mstXEle.Add(new XElement("FinanceMenuItemId", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.DebitNotes))));
                mstXEle.Add(new XElement("FinanceMenuItemId", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.CreditNotes))));
                mstXEle.Add(new XElement("FinanceMenuItemId", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.OpeningBalances))));
                mstXEle.Add(new XElement("FinanceMenuItemId", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.BRS))));
                mstXEle.Add(new XElement("FinanceMenuItemId", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.DepositPDCCheques))));
                mstXEle.Add(new XElement("FinanceMenuItemId", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.BookExchangeFluctuation))));
                mstXEle.Add(new XElement("FinanceMenuItemId", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.DepositPDCCheques))));
                mstXEle.Add(new XElement("FinanceMenuItemId", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.ChequeReturnToCustomer))));
                mstXEle.Add(new XElement("FinanceMenuItemId", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.ReceivablesPayablesSetOff))));

                mstXEle.Add(new XElement("AccountingMenuItemId", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.PurchaseVouchers))));
                mstXEle.Add(new XElement("AccountingMenuItemId", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.PurchaseReturns))));
                mstXEle.Add(new XElement("AccountingMenuItemId", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.SalesInvoices))));
                mstXEle.Add(new XElement("AccountingMenuItemId", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.SalesReturns))));
                mstXEle.Add(new XElement("AccountingMenuItemId", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.AccountingPOS))));
                mstXEle.Add(new XElement("AccountingMenuItemId", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.AccountingPOSReturns))));

                String resultStr = dch.GetResultFromDataBase(SPName.USP_ProductMstProperties2.ToString(), mstXEle,
                                                            TransType.GetCustomerCreditDaysData.ToString());

                if (!String.IsNullOrEmpty(resultStr))
                {
                    VoucherDataXEle = XElement.Parse(resultStr);
                }
            }
            return VoucherDataXEle;
        }

        /// <summary>
        /// Bill-of-materials rows of a product. The id goes in a ProductId attribute rather than
        /// MstId, and ListHelper.GetItemIngradientsData maps the reply.
        /// </summary>
        public List<ItemIngradientsData> GetMstIngradientsDataByGivenId(long mstId)
        {
            List<ItemIngradientsData> MstIngradientDataList = new List<ItemIngradientsData>();

            if (mstId > 0)
            {
                XElement mstXEle = new XElement("Mst",
                                            new XElement("MstData",
                                            new XAttribute("ProductId", mstId)));
                String resultStr = dch.GetResultFromDataBase(SPName.USP_ProductionProduction.ToString(), mstXEle,
                                                            TransType.GetBOMProductsData.ToString());
                if (!String.IsNullOrEmpty(resultStr))
                {
                    XElement productionXEle = XElement.Parse(resultStr);
                    MstIngradientDataList = lh.GetItemIngradientsData (productionXEle);
                }
            }
            return MstIngradientDataList;
        }

        /// <summary>
        /// Ad-hoc cost rows of a product. It sends the same ProductId request to the same procedure
        /// as the ingredients lookup, with TransType GetAdhocCostProductsData and parsing by
        /// ListHelper.GetItemAdhocCostData.
        /// </summary>
        public List<ItemAdhocCostData> GetMstAdhocCostDataByGivenId(long mstId)
        {
            List<ItemAdhocCostData> MstAdhocCostDataList = new List<ItemAdhocCostData>();

            if (mstId > 0)
            {
                XElement mstXEle = new XElement("Mst",
                                            new XElement("MstData",
                                            new XAttribute("ProductId", mstId)));
                String resultStr = dch.GetResultFromDataBase(SPName.USP_ProductionProduction.ToString(), mstXEle,
                                                            TransType.GetAdhocCostProductsData.ToString());
                if (!String.IsNullOrEmpty(resultStr))
                {
                    XElement productionXEle = XElement.Parse(resultStr);
                    MstAdhocCostDataList = lh.GetItemAdhocCostData(productionXEle);
                }
            }
            return MstAdhocCostDataList;
        }

        /// <summary>
        /// Balance of a raw material tied to a finished product. Both ids must be positive. The
        /// request root is ProductsData, with the attributes directly on it, unlike the Mst and
        /// MstData shape used elsewhere.
        /// </summary>
        public decimal GetFinishedProductLocationWiseBalanceOfTheRawMaterial(long rawMaterialId, long finishedProductId)
        {
            decimal locationWiseBalanceQty = new decimal(0);
            if (rawMaterialId > 0 && finishedProductId > 0)
            {
                XElement mstXEle = new XElement("ProductsData", new XAttribute("RawMaterialId", rawMaterialId), 
                                                                new XAttribute("FinishedProductId", finishedProductId));

                String resultStr = dch.GetResultFromDataBase(SPName.USP_ProductionFENTAZA.ToString(), mstXEle,
                                                            TransType.GetFinishedProductLocationWiseBalanceOfTheRawMaterial.ToString());

                if (!String.IsNullOrEmpty(resultStr))
                {
                    XElement resultXEle = XElement.Parse(resultStr);
                    if (resultXEle != null && resultXEle.HasElements)
                    {
                        foreach (XElement node in resultXEle.Elements())
                        {
                            // Each child must carry Balance, because it is read with .Value and no
                            // null check. The value of the last child is returned, so rows of 12
                            // and 7 give 7.
                            locationWiseBalanceQty = Convert.ToDecimal(node.Attribute("Balance").Value);
                        }
                    }
                }
            }
            return locationWiseBalanceQty;
        }

        /// <summary>
        /// Total balance of a product passed as a CommonMstData. A null object or a non-positive Id
        /// returns 0 without a query. Parsing matches the raw-material lookup: every child must
        /// have Balance, and the last child's value wins.
        /// </summary>
        public decimal GetTotalBalanceOfTheProduct(CommonMstData productMst)
        {
            decimal totalBalance = new decimal(0);
            if (productMst != null && productMst.Id > 0)
            {
                XElement mstXEle = new XElement("ProductsData", new XAttribute("ProductId", productMst.Id));

                String resultStr = dch.GetResultFromDataBase(SPName.USP_ProductionFENTAZA.ToString(), mstXEle,
                                                            TransType.GetTotalBalanceOfTheProduct.ToString());

                if (!String.IsNullOrEmpty(resultStr))
                {
                    XElement resultXEle = XElement.Parse(resultStr);
                    if (resultXEle != null && resultXEle.HasElements)
                    {
                        foreach (XElement node in resultXEle.Elements())
                        {
                            totalBalance = Convert.ToDecimal(node.Attribute("Balance").Value);
                        }
                    }
                }
            }
            return totalBalance;
        }

        /// <summary>
        /// Size sets linked to a product. There is no id guard here, so the query runs even for 0
        /// or negative ids. A local DataConnHelper shadows the field for this call. Rows without
        /// SizeSetId are skipped; the rest are resolved through ListHelper.GetCommonMstData and
        /// kept in reply order.
        /// </summary>
        public List<CommonMstData> GetSizeSetListBasedOnProductId(long productId)
        {

            List<CommonMstData> sizeSetList = new List<CommonMstData>();

            XElement mstXEle = new XElement("ProductsData",
                                                new XAttribute("ProductId", productId), new XAttribute("TypeId", Convert.ToInt32(MstTypeId.Products)));

            DataConnHelper dch = new DataConnHelper();
            String resultStr = dch.GetResultFromDataBase(SPName.USP_ProductionFENTAZASales.ToString(), mstXEle,
                                                       TransType.GetSizeSetListBasedOnProductId.ToString());

            if (!String.IsNullOrEmpty(resultStr))
            {
                XElement masterDataXEle = XElement.Parse(resultStr);
                CommonMstData commonMstData;
                foreach (XElement node in masterDataXEle.Elements())
                {
                    if (node.Attribute("SizeSetId") != null)
                    {
                        commonMstData = new CommonMstData();
                        commonMstData = lh.GetCommonMstData(node.Attribute("SizeSetId").Value);

                        sizeSetList.Add(commonMstData);
                    }
                }
            }

            return sizeSetList;
        }
        /// <summary>
        /// Sizes in one size set. The request is a bare MstData element without the Mst wrapper,
        /// and no id guard applies.
        /// </summary>
        public List<CommonMstData> GetSizesListBasedOnSizeSetId(long sizeSetId)
        {
            List<CommonMstData> sizeList = new List<CommonMstData>();

            XElement mstXEle = new XElement("MstData", new XAttribute("SizeSetId", sizeSetId));

            DataConnHelper dch = new DataConnHelper();
            String resultStr = dch.GetResultFromDataBase(SPName.USP_ProductionFENTAZA.ToString(), mstXEle,
                                                       TransType.GetSizesBasedOnSizeSetId.ToString());

            if (!String.IsNullOrEmpty(resultStr))
            {
                XElement masterDataXEle = XElement.Parse(resultStr);
                CommonMstData commonMstData;
                foreach (XElement node in masterDataXEle.Elements())
                {
                    commonMstData = new CommonMstData();
                    // Every child must have SizeId and SizeName. A missing attribute throws
                    // NullReferenceException, and a non-numeric SizeId throws FormatException.
                    // Rows keep their reply order.
                    commonMstData.Id = Convert.ToInt64(node.Attribute("SizeId").Value);
                    commonMstData.Name = node.Attribute("SizeName").Value;
                    sizeList.Add(commonMstData);
                }
            }
            return sizeList;
        }

        /// <summary>
        /// Colors of a product. It uses the same request shape and procedure as the size-set lookup
        /// with a different TransType; rows without ColorId are skipped, and the rest are resolved
        /// through ListHelper.
        /// </summary>
        public List<CommonMstData> GetColorsListBasedOnProductId(long productId)
        {
            List<CommonMstData> colorsList = new List<CommonMstData>();

            XElement mstXEle = new XElement("ProductsData",
                                                new XAttribute("ProductId", productId), new XAttribute("TypeId", Convert.ToInt32(MstTypeId.Products)));

            DataConnHelper dch = new DataConnHelper();
            String resultStr = dch.GetResultFromDataBase(SPName.USP_ProductionFENTAZASales.ToString(), mstXEle,
                                                       TransType.GetColorsListBasedOnProductId.ToString());

            if (!String.IsNullOrEmpty(resultStr))
            {
                XElement masterDataXEle = XElement.Parse(resultStr);
                CommonMstData commonMstData;
                foreach (XElement node in masterDataXEle.Elements())
                {
                    if (node.Attribute("ColorId") != null)
                    {
                        commonMstData = new CommonMstData();
                        commonMstData = lh.GetCommonMstData(node.Attribute("ColorId").Value);

                        colorsList.Add(commonMstData);
                    }
                }
            }

            return colorsList;
        }

        /// <summary>
        /// Price lists of a product, using the same ProductId and TypeId request, sent to
        /// USP_SalesPrice. Rows without PriceListId are skipped, and the rest are resolved through
        /// ListHelper.GetCommonMstData.
        /// </summary>
        public List<CommonMstData> GetPriceListsBasedOnProductId(long productId)
        {
            List<CommonMstData> colorsList = new List<CommonMstData>();

            XElement mstXEle = new XElement("ProductsData",
                                                new XAttribute("ProductId", productId), new XAttribute("TypeId", Convert.ToInt32(MstTypeId.Products)));

            DataConnHelper dch = new DataConnHelper();
            String resultStr = dch.GetResultFromDataBase(SPName.USP_SalesPrice.ToString(), mstXEle,
                                                       TransType.GetPriceListsBasedOnProductId.ToString());

            if (!String.IsNullOrEmpty(resultStr))
            {
                XElement masterDataXEle = XElement.Parse(resultStr);
                CommonMstData commonMstData;
                foreach (XElement node in masterDataXEle.Elements())
                {
                    if (node.Attribute("PriceListId") != null)
                    {
                        commonMstData = new CommonMstData();
                        commonMstData = lh.GetCommonMstData(node.Attribute("PriceListId").Value);

                        colorsList.Add(commonMstData);
                    }
                }
            }
            return colorsList;
        }

        /// <summary>
        /// Coupon master rows of the given master type. There is no guard, so the query runs on
        /// every call. Each child yields one CouponsMstData, which is added even when none of the
        /// expected attributes are present.
        /// </summary>
        public List<CouponsMstData> GetCouponsAccountList(MstTypeId type)
        {
            List<CouponsMstData> couponsMstDataList = new List<CouponsMstData>();

            XElement mstXEle = new XElement("Mst", new XAttribute("TypeId", Convert.ToInt32(type)));

            String resultStr = dch.GetResultFromDataBase(SPName.USP_CouponsMst.ToString(), mstXEle, TransType.GetCouponsAccountData.ToString());

            if (!String.IsNullOrEmpty(resultStr))
            {
                XElement siteDataXEle = XElement.Parse(resultStr);

                if (siteDataXEle != null && siteDataXEle.HasElements)
                {
                    CouponsMstData couponsMstData;
                    foreach (XElement node in siteDataXEle.Elements())
                    {
                        couponsMstData = new CouponsMstData();
                        // BaseData is resolved from MstId through ListHelper. The coupon account's
                        // Id and Name, by contrast, are written straight into the CouponAccount
                        // object that the new CouponsMstData already holds.
                        if (node.Attribute("MstId") != null)
                            couponsMstData.BaseData = lh.GetCommonMstData(node.Attribute("MstId").Value);

                        if (node.Attribute("CouponAccountId") != null)
                            couponsMstData.CouponAccount.Id = Convert.ToInt64(node.Attribute("CouponAccountId").Value);

                        if (node.Attribute("CouponAccountName") != null)
                            couponsMstData.CouponAccount.Name = node.Attribute("CouponAccountName").Value;

                        couponsMstDataList.Add(couponsMstData);
                    }
                }
            }
            return couponsMstDataList;
        }

        /// <summary>
        /// This Function is to find out the Maximum Product Code
        /// </summary>
        /// <param name="masterTypeId"></param>
        /// <param name="codeInstNo"></param>
        /// <returns></returns>
        public int GetProductMaxCode(int masterTypeId, int codeInstNo)
        {
            // Returns the current maximum code when the procedure answers. With no answer, a
            // codeInstNo below 80000000 is raised to 80000000, and any other value is returned as
            // given: 15 becomes 80000000, while 80000123 stays 80000123. Any exception, including
            // one from a non-numeric reply, is swallowed, and the incoming codeInstNo is returned.
            try
            {
                string queryResult = string.Empty;

                XElement mstXEle = new XElement("Mst",
                                            new XElement("MstData",
                                            new XAttribute("TypeId", masterTypeId)));
                queryResult = dch.GetResultFromDataBase(SPName.USP_SMSKUAutoGeneration.ToString(),
                                                        mstXEle, TransType.GetSKUMaxInstNo.ToString());
                if (!string.IsNullOrEmpty(queryResult))
                    return codeInstNo = Convert.ToInt32(queryResult);
                else
                {
                    if (codeInstNo < 80000000)
                        return codeInstNo = 80000000;
                }
            }
            catch
            {
            }

            return codeInstNo;
        }

        /// <summary>
        /// Finds the first free code at or after codeInstNo by asking the procedure about one code
        /// at a time. A reply of "0" accepts the current code. Any other non-empty reply moves to
        /// the next number and recurses. An empty reply returns the current number as it is. With
        /// 100 and 101 taken, a call with 100 returns 102 after three queries.
        /// </summary>
        public int CheckProductCodeExistOrNot(long mstId, bool editMode, int codeInstNo)
        {

            XElement mstXEle = new XElement("Mst",
                                            new XAttribute("MstId", mstId),
                                            new XAttribute("EditMode", Convert.ToInt32(editMode)));

            XElement dataXEle = new XElement("MstData",
                                                    new XAttribute("Barcode", codeInstNo));
            mstXEle.Add(dataXEle);

            String resultStr = new DataConnHelper().GetResultFromDataBase(SPName.USP_SMSKUAutoGeneration.ToString(), mstXEle,
                                                                TransType.ValidationForCodeAndBarcode.ToString());

            if (!string.IsNullOrEmpty(resultStr))
            {
                if (resultStr == "0")
                    return codeInstNo;
                // Each further attempt adds one database round trip and one level of recursion, so
                // a long run of taken codes costs one query per code skipped.
                codeInstNo++;
                codeInstNo = CheckProductCodeExistOrNot(mstId, editMode, codeInstNo);
            }
            return codeInstNo;
        }

        /// <summary>
        /// Builds the element that describes a generated code. MenuItemId takes the master type id
        /// and ChitNameId the code number, while TransId is fixed at 0 and ChitName is empty. No
        /// database call is made.
        /// </summary>
        public XElement GetMaxProductCodeXElement(int mstTypeId, int codeInstNo)
        {
            XElement MstXEle = new XElement("CodeAutoGenerationData", new XAttribute("MenuItemId", mstTypeId),
                                                                      new XAttribute("TransId", 0),
                                                                      new XAttribute("ChitName", ""),
                                                                      new XAttribute("ChitNameId", codeInstNo));
            return MstXEle;
        }

        /// <summary>
        /// Maximum PLU code for accounting. Because the local starts at 0, an empty reply gives
        /// 50000000, while a numeric reply such as "50000042" returns 50000042. A non-numeric reply
        /// throws before the assignment, and the exception is swallowed, so the result is then 0.
        /// </summary>
        public int GetProductMaxPLUCodeForAccounting()
        {
            int codeInstNo = 0;
            try
            {
                string queryResult = string.Empty;
                XElement mstXEle = new XElement("Mst");
                queryResult = dch.GetResultFromDataBase(SPName.USP_AccPLUAutoGeneration.ToString(),
                                                        mstXEle, TransType.GetMaxPLUCodeForAccounting.ToString());
                if (!string.IsNullOrEmpty(queryResult))
                    return codeInstNo = Convert.ToInt32(queryResult);
                else
                {
                    if (codeInstNo < 50000000)
                        return codeInstNo = 50000000;
                }
            }
            catch
            {
            }

            return codeInstNo;
        }

        /// <summary>
        /// String form of the PLU maximum. A non-empty reply is returned verbatim, without numeric
        /// validation. An exception inside the block is swallowed, and the empty string is
        /// returned.
        /// </summary>
        public string GetProductMaxPLUCodeForAccountingNew()
        {
            string codeInstNo = string.Empty;
            try
            {
                string queryResult = string.Empty;
                XElement mstXEle = new XElement("Mst");
                queryResult = dch.GetResultFromDataBase(SPName.USP_AccPLUAutoGeneration.ToString(),
                                                        mstXEle, TransType.GetMaxPLUCodeForAccounting.ToString());
                if (!string.IsNullOrEmpty(queryResult))
                {
                    return codeInstNo = queryResult;
                }
                else
                {
                    if (string.IsNullOrEmpty(codeInstNo))
                    {
                        // The mode comparison is exact and case-sensitive. In offline mode, +
                        // between _lCodeId and a string concatenates text rather than adding: if
                        // _lCodeId were 7, the result would be "750000000". Otherwise the result
                        // is "50000000".
                        if(LoginUserSession._dataBaseMode.Equals("Offline"))
                            return LoginUserSession._lCodeId + 50000000.ToString();
                        else return 50000000.ToString();
                    }
                }
            }
            catch
            {
            }

            return codeInstNo;
        }

        /// <summary>
        /// Payload for recording a PLU code. Every field is 0 or empty except AgentId, which
        /// carries the code. No database call is made.
        /// </summary>
        public XElement GetMaxProductPLUCodeXElementForAccounting(int codeInstNo)
        {
            XElement MstXEle = new XElement("PLUCodeAutoGeneration",
                                            new XElement("PLUCodeAutoGenerationData",
                                                            new XAttribute("MenuItemId", 0),
                                                            new XAttribute("TransId", 0),
                                                            new XAttribute("RNo", 0),
                                                            new XAttribute("MstId", 0),
                                                            new XAttribute("ChitName", ""),
                                                            new XAttribute("AgentId", codeInstNo),
                                                            new XAttribute("ChitNameId", 0)));
            return MstXEle;
        }

        /// <summary>
        /// Same element layout as the int version. The long parameter lets a code parsed from
        /// GetProductMaxPLUCodeForAccountingNew exceed int.MaxValue, which happens, for example,
        /// when the offline prefix makes the text longer.
        /// </summary>
        public XElement GetMaxProductPLUCodeXElementForAccountingNew(long codeInstNo)
        {
            XElement MstXEle = new XElement("PLUCodeAutoGeneration",
                                            new XElement("PLUCodeAutoGenerationData",
                                                            new XAttribute("MenuItemId", 0),
                                                            new XAttribute("TransId", 0),
                                                            new XAttribute("RNo", 0),
                                                            new XAttribute("MstId", 0),
                                                            new XAttribute("ChitName", ""),
                                                            new XAttribute("AgentId", codeInstNo),
                                                            new XAttribute("ChitNameId", 0)));
            return MstXEle;
        }

        /// <summary>
        /// Personal dates and family details of a customer, read from USP_GetMstProperties. A
        /// non-positive id or an empty reply returns an unfilled CustomerCRMInfoData.
        /// </summary>
        public CustomerCRMInfoData GetMstCustomerCRMInfoDataByGivenId(long mstId)
        {
            CustomerCRMInfoData mstStaffDetailsData = new CustomerCRMInfoData();

            if (mstId> 0)
            {
                XElement mstXEle = new XElement("Mst",
                                            new XElement("MstData",
                                            new XAttribute("MstId", mstId)));

                String resultStr = dch.GetResultFromDataBase(SPName.USP_GetMstProperties.ToString(), mstXEle,
                                                            TransType.GetMstCustomerCRMInfoData.ToString());
                if (!String.IsNullOrEmpty(resultStr))
                {
                    XElement masterDataXEle = XElement.Parse(resultStr);

                    mstStaffDetailsData = GetMstCustomerCRMInfoData(masterDataXEle);
                }
            }
            return mstStaffDetailsData;
        }

        /// <summary>
        /// Returns inside the loop after the first child, so only one row is read; with no
        /// children, the empty object is returned. MstId, DOB, MartialStatus, WifeOrHusband and the
        /// four other date attributes must all exist, or .Value throws NullReferenceException.
        /// </summary>
        private CustomerCRMInfoData GetMstCustomerCRMInfoData(XElement dataXEle)
        {
            CustomerCRMInfoData mstStaffDetailsData = new CustomerCRMInfoData();
            foreach (XElement node in dataXEle.Elements())
            {
                mstStaffDetailsData.MstId = Convert.ToInt64(node.Attribute("MstId").Value);
                // Empty date strings are skipped, so the property keeps its default. Non-empty
                // ones go through Convert.ToDateTime with the current culture, so the same text
                // can parse to different dates, or fail, under different cultures.
                if (!string.IsNullOrEmpty(node.Attribute("DOB").Value))
                    mstStaffDetailsData.DOB = Convert.ToDateTime(node.Attribute("DOB").Value);
                mstStaffDetailsData.MartialStatus = node.Attribute("MartialStatus").Value;
                mstStaffDetailsData.WifeOrHusband = node.Attribute("WifeOrHusband").Value;

                if (!string.IsNullOrEmpty(node.Attribute("Child1DOB").Value) )
                    mstStaffDetailsData.Child1DOB = Convert.ToDateTime(node.Attribute("Child1DOB").Value);

                if (!string.IsNullOrEmpty(node.Attribute("Child2DOB").Value))
                    mstStaffDetailsData.Child2DOB = Convert.ToDateTime(node.Attribute("Child2DOB").Value);

                if (!string.IsNullOrEmpty(node.Attribute("MarriageAnniversary").Value))
                    mstStaffDetailsData.MarriageAnniversary = Convert.ToDateTime(node.Attribute("MarriageAnniversary").Value);

                if (!string.IsNullOrEmpty(node.Attribute("WifeOrHusbandDOB").Value))
                    mstStaffDetailsData.WifeOrHusbandDOB = Convert.ToDateTime(node.Attribute("WifeOrHusbandDOB").Value);

                return mstStaffDetailsData;
            }
            return mstStaffDetailsData;
        }
        /// <summary>
        /// Latest sales rate of a barcode variant. productId and binId must be positive and barcode
        /// non-empty, otherwise 0. The request root is Barcode, with a BarcodeData child that names
        /// the product ProductId. date and styleNo must not be null, since XAttribute rejects null.
        /// </summary>
        public decimal GetLatestBarcodeSalesRateForCopyVNo(long productId, long binId, string barcode,
                                                                decimal pRate, decimal mrp, string date,
                                                                decimal marginRate, decimal sDiscRate,
                                                                long colorId, long sizeId, long rackId, string styleNo, int uplug)
        {
            decimal salesRate = new decimal(0);

            if ((productId > 0) && (binId > 0) && (!string.IsNullOrEmpty(barcode)))
            {
                XElement mstXEle = new XElement("Barcode",
                                            new XElement("BarcodeData", new XAttribute("BinId", binId),
                                                                    new XAttribute("ProductId", productId),
                                                                     new XAttribute("ColorId", colorId),
                                                                    new XAttribute("SizeId", sizeId),
                                                                    new XAttribute("Barcode", barcode),
                                                                    new XAttribute("PRate", pRate),
                                                                    new XAttribute("MRP", mrp),
                                                                    new XAttribute("ExpiryDate", date),
                                                                    new XAttribute("MarginRate", marginRate),
                                                                    new XAttribute("SDiscRate", sDiscRate),
                                                                    new XAttribute("RackId", rackId),
                                                                    new XAttribute("StyleNo", styleNo),
                                                                    new XAttribute("UPLUG", uplug)));

                String resultStr = dch.GetResultFromDataBase(SPName.USP_BarcodeProductSalesRate.ToString(), mstXEle,
                                                            TransType.GetBarcodeProductSalesRateData.ToString());
                if (!String.IsNullOrEmpty(resultStr))
                {
                    XElement resultXEle = XElement.Parse(resultStr);
                    if (resultXEle != null)
                    {
                        // SalesRate is read from the root of the reply, not from child rows. If it
                        // is absent, the result stays 0.
                        if (resultXEle.Attribute("SalesRate") != null)
                        {
                            salesRate = Convert.ToDecimal(resultXEle.Attribute("SalesRate").Value);
                        }
                    }
                }
            }
            return salesRate;
        }
        /// <summary>
        /// Employee personal details from USP_EmployeeProperties, parsed by GetEmpPersonalinfoData.
        /// A non-positive id or an empty reply returns an unfilled object.
        /// </summary>
        public EmployeePersonalInfoData EmployeePersonalInfoData(long mstId)
        {
            EmployeePersonalInfoData empPersonalInfoData = new EmployeePersonalInfoData();

            if (mstId > 0)
            {
                XElement mstXEle = new XElement("Mst",
                                            new XElement("MstData",
                                            new XAttribute("MstId", mstId)));

                String resultStr = dch.GetResultFromDataBase(SPName.USP_EmployeeProperties.ToString(), mstXEle,
                                                            TransType.GetPersonalInfoData.ToString());
                if (!String.IsNullOrEmpty(resultStr))
                {
                    XElement masterDataXEle = XElement.Parse(resultStr);

                    empPersonalInfoData = GetEmpPersonalinfoData(masterDataXEle);
                }
            }
            return empPersonalInfoData;
        }

        /// <summary>
        /// Each attribute is copied only when present, and later rows overwrite earlier ones. DOB
        /// goes through Convert.ToDateTime, which throws on an empty string, so DOB must be either
        /// absent or a valid date. Text fields accept any value, including empty.
        /// </summary>
        private EmployeePersonalInfoData GetEmpPersonalinfoData(XElement dataXEle)
        {
            EmployeePersonalInfoData empPersonalInfoData = new EmployeePersonalInfoData();
            foreach (XElement node in dataXEle.Elements())
            {
                if (node.Attribute("FirstName") != null)
                    empPersonalInfoData.FirstName = node.Attribute("FirstName").Value;

                if (node.Attribute("LastName") != null)
                    empPersonalInfoData.LastName = node.Attribute("LastName").Value;

                if (node.Attribute("DOB") != null)
                    empPersonalInfoData.DOB = Convert.ToDateTime(node.Attribute("DOB").Value);

                if (node.Attribute("FatherName") != null)
                    empPersonalInfoData.FatherName = node.Attribute("FatherName").Value;

                if (node.Attribute("GenderId") != null)
                    empPersonalInfoData.Gender = lh.GetCommonMstData(node.Attribute("GenderId").Value);

                if (node.Attribute("BloodGroup") != null)
                    empPersonalInfoData.BloodGroup = node.Attribute("BloodGroup").Value;

                if (node.Attribute("MartialStatus") != null)
                    empPersonalInfoData.MartialStatus = node.Attribute("MartialStatus").Value;

                if (node.Attribute("Spouse") != null)
                    empPersonalInfoData.Spouse = node.Attribute("Spouse").Value;

                if (node.Attribute("Nationality") != null)
                    empPersonalInfoData.Nationality = node.Attribute("Nationality").Value;

                if (node.Attribute("ESINumber") != null)
                    empPersonalInfoData.ResidentialStatus = node.Attribute("ESINumber").Value;

                if (node.Attribute("DrivingLicenseNo") != null)
                    empPersonalInfoData.PlaceOfBirth = node.Attribute("DrivingLicenseNo").Value;

                if (node.Attribute("PFNumber") != null)
                    empPersonalInfoData.MobileNo = node.Attribute("PFNumber").Value;

                if (node.Attribute("AccountNo") != null)
                    empPersonalInfoData.Email = node.Attribute("AccountNo").Value;
                
                // The attribute must hold a whole number, because Convert.ToInt64 runs before the
                // lookup. An id missing from EmployeeTypeList yields a default MstType through
                // GetBasisBasedOnId rather than an error.
                if (node.Attribute("PaymentAccountId") != null)
                    empPersonalInfoData.EmployeeType = GetBasisBasedOnId(Convert.ToInt64(node.Attribute("PaymentAccountId").Value));

                
            }
            return empPersonalInfoData;
        }

        /// <summary>
        /// Employee permanent address. It reuses TransType GetMstAddressData, the same one the
        /// account-address lookup sends, but against USP_EmployeeProperties and with its own
        /// parser.
        /// </summary>
        public EmployeePermanentAddressData EmployeeAddressData(long mstId)
        {
            EmployeePermanentAddressData empAddressInfoData = new EmployeePermanentAddressData();

            if (mstId> 0)
            {
                XElement mstXEle = new XElement("Mst",
                                            new XElement("MstData",
                                            new XAttribute("MstId", mstId)));

                String resultStr = dch.GetResultFromDataBase(SPName.USP_EmployeeProperties.ToString(), mstXEle,
                                                            TransType.GetMstAddressData.ToString());

                if (!String.IsNullOrEmpty(resultStr))
                {
                    XElement masterDataXEle = XElement.Parse(resultStr);

                    empAddressInfoData = GetEmpAddressData(masterDataXEle);
                }
            }
            return empAddressInfoData;
        }

        /// <summary>
        /// Unlike GetMstAddressData, every attribute here is optional and no State id is resolved,
        /// so State holds the raw text. The PIN attribute fills PinCode. Later rows overwrite
        /// earlier ones.
        /// </summary>
        private EmployeePermanentAddressData GetEmpAddressData(XElement dataXEle)
        {
            EmployeePermanentAddressData empAddressInfoData = new EmployeePermanentAddressData();

            foreach (XElement node in dataXEle.Elements())
            {
                if (node.Attribute("Address1") != null)
                    empAddressInfoData.Address1 = node.Attribute("Address1").Value;

                if (node.Attribute("Address2") != null)
                    empAddressInfoData.Address2 = node.Attribute("Address2").Value;

                if (node.Attribute("City") != null)
                    empAddressInfoData.City = node.Attribute("City").Value;

                if (node.Attribute("State") != null)
                    empAddressInfoData.State = node.Attribute("State").Value;

                if (node.Attribute("Country") != null)
                    empAddressInfoData.Country = node.Attribute("Country").Value;

                if (node.Attribute("PIN") != null)
                    empAddressInfoData.PinCode = node.Attribute("PIN").Value;

                if (node.Attribute("Phone") != null)
                    empAddressInfoData.Phone = node.Attribute("Phone").Value;
 
            }
            return empAddressInfoData;
        }

        /// <summary>
        /// Employee joining details from USP_EmployeeProperties with TransType
        /// EmployeeJoinDetailsData, parsed by GetEmpJoinDetailsData.
        /// </summary>
        public EmpJoiningDetailsData EmployeeJoinDetailsData(long mstId)
        {
            EmpJoiningDetailsData empJoinDetailsData = new EmpJoiningDetailsData();

            if (mstId > 0)
            {
                XElement mstXEle = new XElement("Mst",
                                            new XElement("MstData",
                                            new XAttribute("MstId", mstId)));

                String resultStr = dch.GetResultFromDataBase(SPName.USP_EmployeeProperties.ToString(), mstXEle,
                                                            TransType.EmployeeJoinDetailsData.ToString());

                if (!String.IsNullOrEmpty(resultStr))
                {
                    XElement masterDataXEle = XElement.Parse(resultStr);

                    empJoinDetailsData = GetEmpJoinDetailsData(masterDataXEle);
                }
            }
            return empJoinDetailsData;
        }

        /// <summary>
        /// Department and Designation are resolved by id against
        /// LoginUserSession._LoginMstDataList; when nothing matches, the property keeps its
        /// previous value. Dates are converted only when their attributes are present, but an empty
        /// string still throws FormatException.
        /// </summary>
        private EmpJoiningDetailsData GetEmpJoinDetailsData(XElement dataXEle)
        {
            EmpJoiningDetailsData empJoinDetailsData = new EmpJoiningDetailsData();

            foreach (XElement node in dataXEle.Elements())
            {
                List<CommonMstData> list;
                if (node.Attribute("TransId") != null)
                {
                    // Convert.ToInt64 sits inside the lambda, so it runs once per list entry.
                    // Non-numeric text throws on the first comparison, and only when the list has
                    // entries. Of several matching entries, the first is used.
                    list = LoginUserSession._LoginMstDataList.Where(x => x.Id.Equals(Convert.ToInt64(node.Attribute("TransId").Value))).ToList();
                    if (list != null && list.Count > 0)
                        empJoinDetailsData.Department = list[0];
                }
                if (node.Attribute("ContractType") != null)
                    empJoinDetailsData.Status = node.Attribute("ContractType").Value;

                if (node.Attribute("DateOfContract") != null)
                    empJoinDetailsData.JoinedOn = Convert.ToDateTime(node.Attribute("DateOfContract").Value);

                if (node.Attribute("ExpiryDate") != null)
                    empJoinDetailsData.ConfirmationDate = Convert.ToDateTime(node.Attribute("ExpiryDate").Value);

                if (node.Attribute("DesignationId") != null)
                {
                    list = LoginUserSession._LoginMstDataList.Where(x => x.Id.Equals(Convert.ToInt64(node.Attribute("DesignationId").Value))).ToList();
                    if (list != null && list.Count > 0)
                        empJoinDetailsData.Designation = list[0];
                }
                if (node.Attribute("Description") != null)
                    empJoinDetailsData.NoticePeriod = node.Attribute("Description").Value;
               
            }
            return empJoinDetailsData;
        }

        /// <summary>
        /// Fills the bank fields and NoneedESI of an EmpJoiningDetailsData from
        /// USP_EmployeeProperties. The other fields of that object stay at their defaults.
        /// </summary>
        public EmpJoiningDetailsData EmployeeBankInfoData(long mstId)
        {
            EmpJoiningDetailsData empJoinDetailsData = new EmpJoiningDetailsData();

            if (mstId > 0)
            {
                XElement mstXEle = new XElement("Mst",
                                            new XElement("MstData",
                                            new XAttribute("MstId", mstId)));

                String resultStr = dch.GetResultFromDataBase(SPName.USP_EmployeeProperties.ToString(), mstXEle,
                                                            TransType.EmployeeBankInfoData.ToString());

                if (!String.IsNullOrEmpty(resultStr))
                {
                    XElement masterDataXEle = XElement.Parse(resultStr);

                    empJoinDetailsData = GetEmployeeBankInfoData(masterDataXEle);
                }
            }
            return empJoinDetailsData;
        }

        private EmpJoiningDetailsData GetEmployeeBankInfoData(XElement dataXEle)
        {
            EmpJoiningDetailsData empJoinDetailsData = new EmpJoiningDetailsData();

            foreach (XElement node in dataXEle.Elements())
            {
                // The flag text is parsed as an integer, and any non-zero value becomes true: "1"
                // gives true and "0" gives false. An empty string is skipped rather than
                // converted, and non-integer text throws FormatException.
                if (node.Attribute("AccountNo2") != null && !string.IsNullOrEmpty(node.Attribute("AccountNo2").Value))
                    empJoinDetailsData.NoneedESI = Convert.ToBoolean(Convert.ToInt32(node.Attribute("AccountNo2").Value));
                
                if (node.Attribute("BankName1") != null)
                    empJoinDetailsData.BankName = node.Attribute("BankName1").Value;

                if (node.Attribute("BankBranch1") != null)
                    empJoinDetailsData.BankBranch = node.Attribute("BankBranch1").Value;
                
                if (node.Attribute("AccountNo1") != null)
                    empJoinDetailsData.AccountNo = node.Attribute("AccountNo1").Value;

                if (node.Attribute("AccountName1") != null)
                    empJoinDetailsData.AccountName = node.Attribute("AccountName1").Value;

                if (node.Attribute("IFSCCode1") != null)
                    empJoinDetailsData.IFSCCode = node.Attribute("IFSCCode1").Value;

                if (node.Attribute("MICRCode1") != null)
                    empJoinDetailsData.MICRCode = node.Attribute("MICRCode1").Value;

                if (node.Attribute("BranchDetails1") != null)
                    empJoinDetailsData.BranchDetails = node.Attribute("BranchDetails1").Value;
             
            }
            return empJoinDetailsData;
        }

        /// <summary>
        /// PF data is fetched with exactly the same procedure and TransType as
        /// GetMstRegistrationInfoDataByGivenId, then mapped into employee PF fields by
        /// GetEmployeePFData.
        /// </summary>
        public EmpJoiningDetailsData EmployeePFData(long mstId)
        {
            EmpJoiningDetailsData EmployeePFData = new EmpJoiningDetailsData();

            if (mstId > 0)
            {
                XElement mstXEle = new XElement("Mst",
                                            new XElement("MstData",
                                            new XAttribute("MstId", mstId)));

                String resultStr = dch.GetResultFromDataBase(SPName.USP_ProductMstProperties2.ToString(), mstXEle,
                                                            TransType.GetMstRegistrationInfoData.ToString());

                if (!String.IsNullOrEmpty(resultStr))
                {
                    XElement masterDataXEle = XElement.Parse(resultStr);

                    EmployeePFData = GetEmployeePFData(masterDataXEle);
                }
            }
            return EmployeePFData;
        }

        /// <summary>
        /// UAN is parsed with Convert.ToInt64 and no empty check, so an empty CENo throws
        /// FormatException. NoneedPF, by contrast, skips empty values and treats any non-zero
        /// integer as true. PFJoinDate needs a valid date whenever its attribute is present.
        /// </summary>
        private EmpJoiningDetailsData GetEmployeePFData(XElement dataXEle)
        {
            EmpJoiningDetailsData EmployeePFData = new EmpJoiningDetailsData();

            foreach (XElement node in dataXEle.Elements())
            {
                if (node.Attribute("PAN") != null)
                    EmployeePFData.PANNo = node.Attribute("PAN").Value;
                if (node.Attribute("CENo") != null)
                    EmployeePFData.UAN = Convert.ToInt64(node.Attribute("CENo").Value);

                if (node.Attribute("CEDivision") != null && !string.IsNullOrEmpty(node.Attribute("CEDivision").Value))
                    EmployeePFData.NoneedPF = Convert.ToBoolean(Convert.ToInt32(node.Attribute("CEDivision").Value));

                if (node.Attribute("TIN") != null)
                    EmployeePFData.PFNumber = node.Attribute("TIN").Value;

                if (node.Attribute("GST") != null)
                    EmployeePFData.PFJoinDate = Convert.ToDateTime(node.Attribute("GST").Value);

                if (node.Attribute("CST") != null)
                    EmployeePFData.FamilyPFNo = node.Attribute("CST").Value;

                if (node.Attribute("LicenceNo") != null)
                    EmployeePFData.ProbationPeriod = node.Attribute("LicenceNo").Value;
            }
            return EmployeePFData;
        }


        /// <summary>
        /// Employee ESI details from USP_EmployeeProperties with TransType GetEmployeeESIData,
        /// parsed by GetEmployeeESIData. A non-positive id or an empty reply returns an unfilled
        /// object.
        /// </summary>
        public EmpJoiningDetailsData EmployeeESIData(long mstId)
        {
            EmpJoiningDetailsData EmployeeESIData = new EmpJoiningDetailsData();

            if (mstId > 0)
            {
                XElement mstXEle = new XElement("Mst",
                                            new XElement("MstData",
                                            new XAttribute("MstId", mstId)));

                String resultStr = dch.GetResultFromDataBase(SPName.USP_EmployeeProperties.ToString(), mstXEle,
                                                            TransType.GetEmployeeESIData.ToString());

                if (!String.IsNullOrEmpty(resultStr))
                {
                    XElement masterDataXEle = XElement.Parse(resultStr);

                    EmployeeESIData = GetEmployeeESIData(masterDataXEle);
                }
            }
            return EmployeeESIData;
        }

        /// <summary>
        /// Three text fields and one date are copied when present, and later rows overwrite earlier
        /// ones. An IssueDate that is present but empty or malformed throws FormatException.
        /// </summary>
        private EmpJoiningDetailsData GetEmployeeESIData(XElement dataXEle)
        {
            EmpJoiningDetailsData EmployeeESIData = new EmpJoiningDetailsData();

            foreach (XElement node in dataXEle.Elements())
            {
                if (node.Attribute("OrganisationName") != null)
                    EmployeeESIData.ESIDetails = node.Attribute("OrganisationName").Value;

                if (node.Attribute("HealthCardName") != null)
                    EmployeeESIData.ESIName = node.Attribute("HealthCardName").Value;

                if (node.Attribute("HealthCardNo") != null)
                    EmployeeESIData.ESINo = node.Attribute("HealthCardNo").Value;

                if (node.Attribute("IssueDate") != null)
                    EmployeeESIData.ESIJoiningDate = Convert.ToDateTime(node.Attribute("IssueDate").Value);
            }
            return EmployeeESIData;
        }

        /// <summary>
        /// Employee LWF details, fetched the same way with TransType GetEmployeeLWFData and parsed
        /// by GetEmployeeLWFData.
        /// </summary>
        public EmpJoiningDetailsData EmployeeLWFData(long mstId)
        {
            EmpJoiningDetailsData EmployeeLWFData = new EmpJoiningDetailsData();

            if (mstId > 0)
            {
                XElement mstXEle = new XElement("Mst",
                                            new XElement("MstData",
                                            new XAttribute("MstId", mstId)));

                String resultStr = dch.GetResultFromDataBase(SPName.USP_EmployeeProperties.ToString(), mstXEle,
                                                            TransType.GetEmployeeLWFData.ToString());

                if (!String.IsNullOrEmpty(resultStr))
                {
                    XElement masterDataXEle = XElement.Parse(resultStr);

                    EmployeeLWFData = GetEmployeeLWFData(masterDataXEle);
                }
            }
            return EmployeeLWFData;
        }

        /// <summary>
        /// Text fields are copied when present. LWFJoinDate and Payment are converted, so their
        /// attributes, when present, must hold a valid date and a whole number respectively.
        /// </summary>
        private EmpJoiningDetailsData GetEmployeeLWFData(XElement dataXEle)
        {
            EmpJoiningDetailsData EmployeeLWFData = new EmpJoiningDetailsData();

            foreach (XElement node in dataXEle.Elements())
            {
                if (node.Attribute("LabourCardNo") != null)
                    EmployeeLWFData.Category = node.Attribute("LabourCardNo").Value;

                if (node.Attribute("IssuedBy") != null)
                    EmployeeLWFData.Periodicity = node.Attribute("IssuedBy").Value;

                if (node.Attribute("IssueDate") != null)
                    EmployeeLWFData.LWFJoinDate = Convert.ToDateTime(node.Attribute("IssueDate").Value);

                // Payment must be a whole number: "2" gives 2, while "2.5" or an empty string
                // throws FormatException.
                if (node.Attribute("Nationality") != null)
                    EmployeeLWFData.Payment = Convert.ToInt32(node.Attribute("Nationality").Value);

                if (node.Attribute("Comments") != null)
                    EmployeeLWFData.OtherDetails = node.Attribute("Comments").Value;
            }
            return EmployeeLWFData;
        }
    }


}
