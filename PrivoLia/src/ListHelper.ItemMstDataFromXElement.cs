/*
 * Turns an item master record held as XML into an ItemMstData object, along with the lists and
 * sub-objects that hang off it. GetItemMstData reads the root attributes itself. It then passes
 * each child section, chosen by element name, to a helper that walks that section's child
 * elements. Most helpers build a fresh object or list and return it, but two of them (the photo
 * and room-reservation readers) write straight onto the ItemMstData they are given. Ids found in
 * the XML are resolved into full objects through GetCommonMstData and GetPartyMstData overloads.
 * Two further methods fetch students and currency properties through dch stored-procedure calls.
 */
using System;
using System.Collections.Generic;
using BrivaVio;
using System.Xml.Linq;
using System.Windows;
using System.Windows.Documents;
using System.Data;
using System.IO;
using System.Drawing.Imaging;
using System.Windows.Media;

namespace PrivoLia
{
    public partial class ListHelper
    {
        #region ItemMstData

        /// <summary>
        /// Builds one item from a master element. The root attributes MstId, Name, TypeId,
        /// TypeName, ParentId, Code, Description, Inactive and GroupId must all be present. A
        /// missing one makes Attribute return null, so reading .Value throws. A non-numeric value
        /// in a numeric attribute makes Convert throw a FormatException.
        /// </summary>
        public ItemMstData GetItemMstData(XElement mstXEle)
        {
            ItemMstData data = new ItemMstData(Convert.ToInt64(mstXEle.Attribute("MstId").Value), mstXEle.Attribute("Name").Value);
            data.BaseData.TypeId = Convert.ToInt32(mstXEle.Attribute("TypeId").Value);
            data.BaseData.TypeName = mstXEle.Attribute("TypeName").Value;
            data.BaseData.ParentId = Convert.ToInt64(mstXEle.Attribute("ParentId").Value);
            data.BaseData.Code = mstXEle.Attribute("Code").Value;
            data.BaseData.Description = mstXEle.Attribute("Description").Value;
            data.BaseData.Inactive = Convert.ToInt32(mstXEle.Attribute("Inactive").Value);
            data.BaseData.GroupId = Convert.ToInt32(mstXEle.Attribute("GroupId").Value);
            // A GroupId of 0 makes the code build a group object from ParentId instead. GroupName
            // is optional here, so the group can carry an id and no name.
            if (data.BaseData.GroupId == 0)
            {
                MstType xParent = new MstType();
                xParent.Id = data.BaseData.ParentId;
                if (mstXEle.Attribute("GroupName") != null)
                    xParent.Name = mstXEle.Attribute("GroupName").Value;
                data.BaseData.Group = xParent;
            }
            // Child sections are matched by exact element name, and names the code does not list
            // are skipped. If a section name appears twice, the later one replaces the earlier
            // result, except for Photo and RoomReservation, which write onto data field by field.
            if (mstXEle.HasElements)
            {
                foreach (XElement ethead in mstXEle.Elements())
                {
                    if (ethead.Name.ToString() == "Balance")
                    {
                        // The item's BaseData.Id is passed in so that every balance row is tagged
                        // with the item it belongs to.
                        data.BalanceData = GetItemBalanceDataList(data.BaseData.Id, ethead);
                    }
                    else if (ethead.Name.ToString() == "BaseUnit")
                    {
                        // The BaseUnit section feeds six separate readers. Each one rescans the
                        // same children and keeps the last value it finds for its own attribute.
                        data.BaseUnit = GetItemBaseUnit(ethead);
                        data.IsNonInventory = GetIsNonInventoryData(ethead);
                        data.IsSerialNoProduct = GetIsSerialNoProductData(ethead);
                        data.Weight = GetProductWeight(ethead);
                        data.EDMRate = GetProductEDMRate(ethead);
                        data.HSN = GetProductHSN(ethead);
                    }
                    else if (ethead.Name.ToString() == "Preferences")
                    {
                        data.PreferencesData = GetItemPreferencesData(ethead);
                    }
                    else if (ethead.Name.ToString() == "Attributes")
                    {
                        data.AttributesData = GetItemAttributesData(ethead);
                    }
                    else if (ethead.Name.ToString() == "Rates")
                    {
                        data.RatesDataSource = GetItemRatesData(ethead);
                    }
                    else if (ethead.Name.ToString() == "Taxes")
                    {
                        data.TaxesDataSource = GetItemTaxesData(ethead);
                    }
                    else if (ethead.Name.ToString() == "AlternativeUnits")
                    {
                        data.AlternativeUnitsDataSource = GetItemAlternativeUnitsDataList(ethead);
                    }
                    else if (ethead.Name.ToString() == "Reorder")
                    {
                        data.ReorderDataSource = GetItemReorderDataList(ethead);
                    }
                    else if (ethead.Name.ToString() == "Photo")
                    {
                        // This call changes data in place; its return value is the same object, so
                        // it is not needed here.
                        GetItemMultiImagesPath(data, ethead);
                    }
                    else if (ethead.Name.ToString() == "Ingradients")
                    {
                        data.IngradientDataSource = GetIngradientsDataList(ethead);
                    }
                    else if (ethead.Name.ToString() == "AdhocCost")
                    {
                        data.AdhocCostDataSource = GetAdhocCostDataList(ethead);
                    }
                    else if (ethead.Name.ToString() == "Stages")
                    {
                        data.StagesDataSource = GetStagesDataList(ethead);
                    }
                    else if (ethead.Name.ToString() == "Colors")
                    {
                        data.ColorDataSource = GetColorDataList(ethead);
                    }
                    else if (ethead.Name.ToString() == "SizeSets")
                    {
                        data.SizeSetsDataSource = GetSizeSetsDataList(ethead);
                    }
                    else if (ethead.Name.ToString() == "RoomReservation")
                    {
                        GetRoomReservationData(ethead, data);
                    }

                }
            }

            return data;
        }

        /// <summary>
        /// Copies reservation attributes onto the item's general fields, using the fixed mapping
        /// below, for example RoomRent goes to PRate and ReservationDate goes to ExpiryDate. Every
        /// attribute is optional. When several children carry the same attribute, the last child's
        /// value is the one that stays. ReservationDate goes through Convert.ToDateTime, which
        /// parses with the current culture.
        /// </summary>
        private void GetRoomReservationData(XElement xele, ItemMstData data)
        {
            foreach (XElement x in xele.Elements())
            {
                if (x.Attribute("Pin") != null)
                    data.PLU = x.Attribute("Pin").Value;
                if (x.Attribute("Name") != null)
                    data.EAN = x.Attribute("Name").Value;
                if (x.Attribute("RoomRent") != null)
                    data.PRate = Convert.ToDecimal(x.Attribute("RoomRent").Value);
                if (x.Attribute("VATRate") != null)
                    data.MRP = Convert.ToDecimal(x.Attribute("VATRate").Value);
                if (x.Attribute("VAT") != null)
                    data.SalesRate = Convert.ToDecimal(x.Attribute("VAT").Value);
                if (x.Attribute("Address1") != null)
                    data.ConsgmtNo = x.Attribute("Address1").Value;
                if (x.Attribute("Address2") != null)
                    data.StyleNo = x.Attribute("Address2").Value;
                if (x.Attribute("ReservationDate") != null)
                    data.ExpiryDate = Convert.ToDateTime(x.Attribute("ReservationDate").Value);
                if (x.Attribute("DiscRate") != null)
                    data.MarginPercentage = Convert.ToDecimal(x.Attribute("DiscRate").Value);
            }
        }
        /// <summary>
        /// Returns only the id and name of a group; MstId and Name must both exist.
        /// </summary>
        public MstType GetGroupItemMstData(XElement mstXEle)
        {
            return new MstType(Convert.ToInt64(mstXEle.Attribute("MstId").Value), mstXEle.Attribute("Name").Value);
        }

        /// <summary>
        /// Returns the IsSerialNoProduct value of the last child that has that attribute. It
        /// returns 0 when no child has it or when the element has no children.
        /// </summary>
        public static long GetIsSerialNoProductData(XElement XElement)
        {
            long output = 0;
            foreach (XElement x in XElement.Elements())
            {
                if (x.Attribute("IsSerialNoProduct") != null)
                {
                    output = Convert.ToInt64(x.Attribute("IsSerialNoProduct").Value);
                }
            }
            return output;
        }
        /// <summary>
        /// Creates one ingredient entry per child element, including children that carry none of
        /// the attributes. Any attribute that is absent leaves that field as the new object set it.
        /// </summary>
        public static List<ItemIngradientsData> GetIngradientsDataList(XElement xele)
        {
            List<ItemIngradientsData> list = new List<ItemIngradientsData>();
            ItemIngradientsData data;

            foreach (XElement x in xele.Elements())
            {
                data = new ItemIngradientsData();
                if (x.Attribute("CategoryId") != null)
                {
                    // This writes into nested objects (BOMCategory, Ingradient, BomStages) without
                    // creating them, so it relies on ItemIngradientsData having already set them
                    // up.
                    data.BOMCategory.Id = Convert.ToInt64(x.Attribute("CategoryId").Value);
                }
                if (x.Attribute("RawMaterialId") != null)
                {
                    data.Ingradient.Id = Convert.ToInt64(x.Attribute("RawMaterialId").Value);
                }
                if (x.Attribute("RawMaterialName") != null)
                {
                    data.Ingradient.Name = x.Attribute("RawMaterialName").Value;
                }
                if (x.Attribute("Qty") != null)
                {
                    data.Qty = Convert.ToDecimal(x.Attribute("Qty").Value);
                }
                if (x.Attribute("Percentage") != null)
                {
                    data.Percentage = Convert.ToDecimal(x.Attribute("Percentage").Value);
                }
                if (x.Attribute("IsMasterBatch") != null)
                {
                    data.IsMasterBatch = Convert.ToInt32(x.Attribute("IsMasterBatch").Value);
                }
                if (x.Attribute("IsSWR") != null)
                {
                    data.IsSWR = Convert.ToInt32(x.Attribute("IsSWR").Value);
                }
                if (x.Attribute("StageId") != null)
                {
                    data.BomStages.Id = Convert.ToInt64(x.Attribute("StageId").Value);
                }

                list.Add(data);
            }
            return list;
        }

        /// <summary>
        /// Creates one ad hoc cost entry per child element. All six attributes are optional, and
        /// Component is filled in place in the same way as the nested objects in the ingredient
        /// reader.
        /// </summary>
        public static List<ItemAdhocCostData> GetAdhocCostDataList(XElement xele)
        {
            List<ItemAdhocCostData> list = new List<ItemAdhocCostData>();
            ItemAdhocCostData data;

            foreach (XElement x in xele.Elements())
            {
                data = new ItemAdhocCostData();
                if (x.Attribute("ComponentId") != null)
                {
                    data.Component.Id = Convert.ToInt64(x.Attribute("ComponentId").Value);
                }
                if (x.Attribute("ComponentName") != null)
                {
                    data.Component.Name = x.Attribute("ComponentName").Value;
                }
                if (x.Attribute("WeightLoss") != null)
                {
                    data.WeightLoss = Convert.ToDecimal(x.Attribute("WeightLoss").Value);
                }
                if (x.Attribute("StackHeight") != null)
                {
                    data.StackHeight = Convert.ToDecimal(x.Attribute("StackHeight").Value);
                }
                if (x.Attribute("Cost") != null)
                {
                    data.Cost = Convert.ToDecimal(x.Attribute("Cost").Value);
                }
                if (x.Attribute("CalcOnUnit") != null)
                {
                    data.CalcOnUnit = Convert.ToInt32(x.Attribute("CalcOnUnit").Value);
                }

                list.Add(data);
            }
            return list;
        }
        /// <summary>
        /// Creates one stage entry per child. StageId is resolved into a full record through the
        /// long-id overload of GetCommonMstData. Index is kept as a string, while Sequence is
        /// converted to an int.
        /// </summary>
        public List<ItemStagesData> GetStagesDataList(XElement xele)
        {
            List<ItemStagesData> list = new List<ItemStagesData>();
            ItemStagesData data;
            foreach (XElement x in xele.Elements())
            {
                data = new ItemStagesData();
                if (x.Attribute("MstId") != null)
                    data.MstId = Convert.ToInt64(x.Attribute("MstId").Value);
                if (x.Attribute("StageId") != null)
                    data.Stages = GetCommonMstData(Convert.ToInt64(x.Attribute("StageId").Value));
                if (x.Attribute("Sequence") != null)
                    data.Sequence = Convert.ToInt32(x.Attribute("Sequence").Value);
                if (x.Attribute("Index") != null)
                    data.Index = x.Attribute("Index").Value;

                list.Add(data);
            }
            return list;
        }
        /// <summary>
        /// Creates one colour entry per child and resolves ColorId into a full record. A child
        /// without ColorId still adds an entry, with Color left at its default.
        /// </summary>
        public List<VehicleModelColorData> GetColorDataList(XElement xele)
        {
            List<VehicleModelColorData> list = new List<VehicleModelColorData>();
            VehicleModelColorData data;
            foreach (XElement x in xele.Elements())
            {
                data = new VehicleModelColorData();
                if (x.Attribute("ColorId") != null)
                    data.Color = GetCommonMstData(Convert.ToInt64(x.Attribute("ColorId").Value));

                list.Add(data);
            }
            return list;
        }
        /// <summary>
        /// Creates one size-set entry per child, the same way as the colours, using SizeId as the
        /// id.
        /// </summary>
        public List<SizeSetMstData> GetSizeSetsDataList(XElement xele)
        {
            List<SizeSetMstData> list = new List<SizeSetMstData>();
            SizeSetMstData data;
            foreach (XElement x in xele.Elements())
            {
                data = new SizeSetMstData();
                if (x.Attribute("SizeId") != null)
                    data.SizeSet = GetCommonMstData(Convert.ToInt64(x.Attribute("SizeId").Value));

                list.Add(data);
            }
            return list;
        }

        /// <summary>
        /// Creates one balance row per child. BranchId, LocationId, BinId and Balance are all
        /// required. Each row gets the mstId passed in, not an id read from the XML.
        /// </summary>
        public List<ItemBalanceData> GetItemBalanceDataList(long mstId, XElement xele)
        {
            List<ItemBalanceData> list = new List<ItemBalanceData>();
            ItemBalanceData data;

            foreach (XElement x in xele.Elements())
            {
                data = new ItemBalanceData();
                data.MstId = mstId;
                data.BranchId = Convert.ToInt64(x.Attribute("BranchId").Value);
                data.LocationId = Convert.ToInt64(x.Attribute("LocationId").Value);
                data.StorageBinId = Convert.ToInt64(x.Attribute("BinId").Value);
                data.Balance = Convert.ToDecimal(x.Attribute("Balance").Value);

                list.Add(data);
            }

            return list;
        }
        /// <summary>
        /// Starts from an empty CommonMstData so that a section with no children still returns an
        /// object rather than null. If there are several children, the last one's BaseUnitId wins.
        /// The id is passed as a string to the string overload of GetCommonMstData.
        /// </summary>
        public CommonMstData GetItemBaseUnit(XElement xele)
        {
            CommonMstData data = new CommonMstData();

            foreach (XElement x in xele.Elements())
            {
                if (x.Attribute("BaseUnitId").Value != null)
                {
                    data = GetCommonMstData(x.Attribute("BaseUnitId").Value);
                }
            }

            return data;
        }

        /// <summary>
        /// Reads IsNonInventory as an int and converts it to bool, so any non-zero value counts as
        /// true. For example, "0" gives false, and "1" or "2" gives true. A value such as "true"
        /// fails in Convert.ToInt32. The result stays false when no child has the attribute.
        /// </summary>
        public static bool GetIsNonInventoryData(XElement XElement)
        {
            bool output = false;
            int temp = 0;
            foreach (XElement x in XElement.Elements())
            {
                if (x.Attribute("IsNonInventory") != null)
                {
                    temp = Convert.ToInt32(x.Attribute("IsNonInventory").Value);
                    output = Convert.ToBoolean(temp);
                }
            }
            return output;
        }

        /// <summary>
        /// Returns the last Weight found among the children, or 0 when none is present.
        /// </summary>
        public static decimal GetProductWeight(XElement XElement)
        {
            decimal output = new decimal(0);
            foreach (XElement x in XElement.Elements())
            {
                if (x.Attribute("Weight") != null)
                {
                    output = Convert.ToDecimal(x.Attribute("Weight").Value);
                }
            }
            return output;
        }

        /// <summary>
        /// Returns the last EDMRate found among the children, or 0 when none is present.
        /// </summary>
        public static decimal GetProductEDMRate(XElement XElement)
        {
            decimal output = new decimal(0);
            foreach (XElement x in XElement.Elements())
            {
                if (x.Attribute("EDMRate") != null)
                {
                    output = Convert.ToDecimal(x.Attribute("EDMRate").Value);
                }
            }
            return output;
        }

        /// <summary>
        /// Returns the last HSN found as raw text, or an empty string when no child carries it.
        /// </summary>
        public static string GetProductHSN(XElement XElement)
        {
            string output = string.Empty;
            foreach (XElement x in XElement.Elements())
            {
                if (x.Attribute("HSN") != null)
                {
                    output = x.Attribute("HSN").Value;
                }
            }
            return output;
        }

        /// <summary>
        /// Only the first child is used, because the break ends the loop after one pass. A section
        /// with no children returns an empty string. PhotoPath must exist on that first child.
        /// </summary>
        public string GetItemPhotoPath(XElement xele)
        {
            string imagePath = string.Empty;
            foreach (XElement x in xele.Elements())
            {
                // The application's base directory is created if it is missing, before any path is
                // built from it.
                string projPath = System.AppDomain.CurrentDomain.BaseDirectory;
                DirectoryInfo projDir = new DirectoryInfo(projPath);
                if (!projDir.Exists)
                    projDir.Create();
                // PhotoPath is appended to the base directory as plain text, with no separator
                // added. For example, a base of "C:\App\" plus "img\a.jpg" gives
                // "C:\App\img\a.jpg".
                imagePath = projPath + x.Attribute("PhotoPath").Value;
                break;// Supporting only first image
            }

            return imagePath;
        }

        /// <summary>
        /// Places up to four image paths into fixed slots by TransId: 1 goes to ImagePath, 2 to
        /// ImagePath2, 3 to ImagePath3 and 4 to ImagePath4. A child whose TransId is missing
        /// (treated as 0) or outside 1–4 is skipped, and PhotoPath is never read for it. A repeated
        /// TransId overwrites its slot. The method returns the same object it was given.
        /// </summary>
        public ItemMstData GetItemMultiImagesPath(ItemMstData data, XElement xele)
        {
            long transId;

            foreach (XElement x in xele.Elements())
            {
                // transId is reset for every child, so a child without TransId cannot reuse the
                // value left by the previous child.
                transId = 0;
                if (x.Attribute("TransId") != null)
                    transId = Convert.ToInt64(x.Attribute("TransId").Value);

                string projPath = System.AppDomain.CurrentDomain.BaseDirectory;
                DirectoryInfo projDir = new DirectoryInfo(projPath);
                if (!projDir.Exists)
                    projDir.Create();
                if (transId == 1)
                {
                    data.ImagePath = projPath + x.Attribute("PhotoPath").Value;
                }
                if (transId == 2)
                {
                    data.ImagePath2 = projPath + x.Attribute("PhotoPath").Value;
                }
                if (transId == 3)
                {
                    data.ImagePath3 = projPath + x.Attribute("PhotoPath").Value;
                }
                if (transId == 4)
                {
                    data.ImagePath4 = projPath + x.Attribute("PhotoPath").Value;
                }
            }

            return data;
        }
        /// <summary>
        /// Fills a single preferences object. When there are several children, each one overwrites
        /// the fields set by the one before. Every attribute read through .Value without a prior
        /// null test has to be present on each child, or the read throws.
        /// </summary>
        public ItemPreferencesData GetItemPreferencesData(XElement xele)
        {
            ItemPreferencesData data = new ItemPreferencesData();

            foreach (XElement x in xele.Elements())
            {
                if (x.Attribute("SalesAccountId").Value != null)
                {
                    // Account and vendor ids go through GetPartyMstData, while unit and other ids
                    // go through GetCommonMstData; in both cases the id is passed as a string.
                    data.SalesAccount = GetPartyMstData(x.Attribute("SalesAccountId").Value);
                }
                if (x.Attribute("PurchaseAccountId").Value != null)
                {
                    data.PurchaseAccount = GetPartyMstData(x.Attribute("PurchaseAccountId").Value);
                }
                if (x.Attribute("TransporterId").Value != null)
                {
                    data.Vendor = GetPartyMstData(x.Attribute("TransporterId").Value);
                }
                if (x.Attribute("SalesUnitId").Value != null)
                {
                    data.SalesUnit = GetCommonMstData(x.Attribute("SalesUnitId").Value);
                }
                if (x.Attribute("PurchaseUnitId").Value != null)
                {
                    data.PurchaseUnit = GetCommonMstData(x.Attribute("PurchaseUnitId").Value);
                }
                if (x.Attribute("ExecutiveId").Value != null)
                {
                    data.VoucherType = GetCommonMstData(x.Attribute("ExecutiveId").Value);
                }
                // The quantities and rates are converted with no presence check, so SalesQty,
                // PurchaseQty, SalesRate, PurchaseRate, MRP and LeadDays are required on every
                // child.
                data.SalesQty = Convert.ToDecimal(x.Attribute("SalesQty").Value);
                data.PurchaseQty = Convert.ToDecimal(x.Attribute("PurchaseQty").Value);
                data.SalesRate = Convert.ToDecimal(x.Attribute("SalesRate").Value);
                data.PurchaseRate = Convert.ToDecimal(x.Attribute("PurchaseRate").Value);
                data.MRP = Convert.ToDecimal(x.Attribute("MRP").Value);
                data.LeadDays = Convert.ToInt32(x.Attribute("LeadDays").Value);
                // SizeSets takes its value from ExecutiveId and Location takes its value from
                // AgentId, each only when that attribute is present.
                if (x.Attribute("ExecutiveId") != null)
                    data.SizeSets = GetCommonMstData(x.Attribute("ExecutiveId").Value);
                if (x.Attribute("AgentId") != null)
                    data.Location = GetCommonMstData(x.Attribute("AgentId").Value);
            }

            return data;
        }
        /// <summary>
        /// Fills a single attributes object, and the last child overwrites earlier ones. MstId and
        /// all seven lookup ids must be present on each child. Each id is resolved through the
        /// string overload of GetCommonMstData.
        /// </summary>
        public ItemAttributesData GetItemAttributesData(XElement xele)
        {
            ItemAttributesData data = new ItemAttributesData();

            foreach (XElement x in xele.Elements())
            {
                data.MstId = Convert.ToInt64(x.Attribute("MstId").Value);
                if (x.Attribute("BrandId").Value != null)
                {
                    data.Brand = GetCommonMstData(x.Attribute("BrandId").Value);
                }
                if (x.Attribute("CategoryId").Value != null)
                {
                    data.Category = GetCommonMstData(x.Attribute("CategoryId").Value);
                }
                if (x.Attribute("SubCategoryId").Value != null)
                {
                    data.SubCategory = GetCommonMstData(x.Attribute("SubCategoryId").Value);
                }
                if (x.Attribute("TypeId").Value != null)
                {
                    data.Type = GetCommonMstData(x.Attribute("TypeId").Value);
                }
                if (x.Attribute("SubTypeId").Value != null)
                {
                    data.SubType = GetCommonMstData(x.Attribute("SubTypeId").Value);
                }
                if (x.Attribute("StyleId").Value != null)
                {
                    data.Style = GetCommonMstData(x.Attribute("StyleId").Value);
                }
                if (x.Attribute("VariantId").Value != null)
                {
                    data.Variant = GetCommonMstData(x.Attribute("VariantId").Value);
                }
            }

            return data;
        }

        /// <summary>
        /// Creates one alternative-unit entry per child. AlternativeUnitId, ConversionFactor and
        /// Barcode are required. Barcode is stored as text without any conversion.
        /// </summary>
        public List<ItemAlternativeUnitsData> GetItemAlternativeUnitsDataList(XElement xele)
        {
            List<ItemAlternativeUnitsData> list = new List<ItemAlternativeUnitsData>();

            ItemAlternativeUnitsData data;

            foreach (XElement x in xele.Elements())
            {
                data = new ItemAlternativeUnitsData();
                if (x.Attribute("AlternativeUnitId").Value != null)
                {
                    data.AlternativeUnit = GetCommonMstData(x.Attribute("AlternativeUnitId").Value);
                }
                data.ConversionFactor = Convert.ToDecimal(x.Attribute("ConversionFactor").Value);
                data.Barcode = x.Attribute("Barcode").Value;
                list.Add(data);
            }

            return list;
        }
        /// <summary>
        /// Creates one price row per child. PriceListId, EffectiveFrom, UnitId, MRP, Rate, DiscRate
        /// and Disc are required, while MinRate, MaxRate and NLC are optional and keep their
        /// defaults when absent.
        /// </summary>
        public List<ItemRatesData> GetItemRatesData(XElement xele)
        {
            List<ItemRatesData> list = new List<ItemRatesData>();
            ItemRatesData data;

            foreach (XElement x in xele.Elements())
            {
                data = new ItemRatesData();
                if (x.Attribute("PriceListId").Value != null)
                {
                    data.PriceList = GetCommonMstData(x.Attribute("PriceListId").Value);
                }
                // Convert.ToDateTime parses using the current culture, so the text form of
                // EffectiveFrom has to match that culture.
                data.EffectiveFrom = Convert.ToDateTime(x.Attribute("EffectiveFrom").Value);
                if (x.Attribute("UnitId").Value != null)
                {
                    data.Unit = GetCommonMstData(x.Attribute("UnitId").Value);
                }
                data.MRP = Convert.ToDecimal(x.Attribute("MRP").Value);
                data.Rate = Convert.ToDecimal(x.Attribute("Rate").Value);
                if (x.Attribute("MinRate") != null)
                {
                    data.MinRate = Convert.ToDecimal(x.Attribute("MinRate").Value);
                }
                if (x.Attribute("MaxRate") != null)
                {
                    data.MaxRate = Convert.ToDecimal(x.Attribute("MaxRate").Value);
                }
                if (x.Attribute("NLC") != null)
                {
                    data.NLC = Convert.ToDecimal(x.Attribute("NLC").Value);
                }
                data.DiscRate = Convert.ToDecimal(x.Attribute("DiscRate").Value);
                data.Disc = Convert.ToDecimal(x.Attribute("Disc").Value);
                list.Add(data);
            }

            return list;
        }
        /// <summary>
        /// Creates one tax row per child. EffectiveFrom is required and parsed with the current
        /// culture. TaxClassId and TaxRateId are optional and, when present, are resolved through
        /// GetCommonMstData.
        /// </summary>
        public List<ItemTaxesData> GetItemTaxesData(XElement xele)
        {
            List<ItemTaxesData> list = new List<ItemTaxesData>();
            ItemTaxesData data;

            foreach (XElement x in xele.Elements())
            {
                data = new ItemTaxesData();
                data.EffectiveFrom = Convert.ToDateTime(x.Attribute("EffectiveFrom").Value);
                if (x.Attribute("TaxClassId") != null)
                {
                    data.TaxClass = GetCommonMstData(x.Attribute("TaxClassId").Value);
                }
                if (x.Attribute("TaxRateId") != null)
                {
                    data.TaxRates = GetCommonMstData(x.Attribute("TaxRateId").Value);
                }

                list.Add(data);
            }

            return list;
        }
        /// <summary>
        /// Creates one reorder row per child. BranchId is resolved as a party record and LocationId
        /// as a common record, both through their long-id overloads. ReorderLevel, MinLevel and
        /// MaxLevel are required decimals.
        /// </summary>
        public List<ItemReorderData> GetItemReorderDataList(XElement xele)
        {
            List<ItemReorderData> list = new List<ItemReorderData>();
            ItemReorderData data;

            foreach (XElement x in xele.Elements())
            {
                data = new ItemReorderData();
                if (x.Attribute("BranchId") != null)
                {
                    data.Branch = GetPartyMstData(Convert.ToInt64(x.Attribute("BranchId").Value));
                }
                if (x.Attribute("LocationId") != null)
                {
                    data.Location = GetCommonMstData(Convert.ToInt64(x.Attribute("LocationId").Value));
                }
                data.ReorderLevel = Convert.ToDecimal(x.Attribute("ReorderLevel").Value);
                data.MinLevel = Convert.ToDecimal(x.Attribute("MinLevel").Value);
                data.MaxLevel = Convert.ToDecimal(x.Attribute("MaxLevel").Value);

                list.Add(data);
            }

            return list;
        }

        /// <summary>
        /// Sends inputXEle to dch.GetResultFromDataBase using the student procedure and the
        /// all-students transaction name, then parses the XML text that comes back. A null or empty
        /// reply gives an empty list, while malformed XML makes XElement.Parse throw. Each child of
        /// the reply becomes one CommonMstData.
        /// </summary>
        public List<CommonMstData> GetStudentsXEle(XElement inputXEle)
        {
            List<CommonMstData> list = new List<CommonMstData>();

            string xEleStr = dch.GetResultFromDataBase(SPName.USP_StudentMst.ToString(), inputXEle, TransType.GetAllStudentsList.ToString());
            if (!string.IsNullOrEmpty(xEleStr))
            {
                XElement xEleData = XElement.Parse(xEleStr);
                if (xEleData != null && xEleData.HasElements)
                {
                    CommonMstData data;
                    foreach (XElement x in xEleData.Elements())
                    {
                        data = GetCommonMstData(x);
                        list.Add(data);
                    }

                }
            }

            return list;
        }

        /// <summary>
        /// Reads the common fields of a master element. MstId, Name and TypeId are required, and
        /// TypeName, ParentId, Code, Description, Inactive and GroupId are each read only when
        /// present. StudentsXEle uses this method for every row it reads.
        /// </summary>
        public CommonMstData GetCommonMstData(XElement mstXEle)
        {
            CommonMstData data = new CommonMstData(Convert.ToInt64(mstXEle.Attribute("MstId").Value), mstXEle.Attribute("Name").Value);
            data.TypeId = Convert.ToInt32(mstXEle.Attribute("TypeId").Value);
            if (mstXEle.Attribute("TypeName") != null)
                data.TypeName = mstXEle.Attribute("TypeName").Value;
            if (mstXEle.Attribute("ParentId") != null)
                data.ParentId = Convert.ToInt64(mstXEle.Attribute("ParentId").Value);
            if (mstXEle.Attribute("Code") != null)
                data.Code = mstXEle.Attribute("Code").Value;
            if (mstXEle.Attribute("Description") != null)
                data.Description = mstXEle.Attribute("Description").Value;
            if (mstXEle.Attribute("Inactive") != null)
                data.Inactive = Convert.ToInt32(mstXEle.Attribute("Inactive").Value);
            if (mstXEle.Attribute("GroupId") != null)
                data.GroupId = Convert.ToInt32(mstXEle.Attribute("GroupId").Value);

            return data;
        }

        /// <summary>
        /// Wraps the id in a Mst element with an MstId attribute and asks dch for a table using the
        /// currency-properties procedure. Only the first row is returned, and any further rows are
        /// ignored. It returns null when the table is null or has no rows, so callers have to check
        /// for null before reading columns.
        /// </summary>
        public DataRow GetCurrencyProperties(long id)
        {
            XElement inputXEle = new XElement("Mst",
                new XAttribute("MstId", id));

            DataTable result = dch.GetDataTableForWithoutXMLQueries(SPName.USP_CurrencyProperties.ToString(), inputXEle, TransType.GetCurrencyPropertiesData.ToString());
            if (result != null && result.Rows != null && result.Rows.Count > 0)
            {
                return result.Rows[0];
            }
            else
                return null;
        }
        #endregion
    }
}
