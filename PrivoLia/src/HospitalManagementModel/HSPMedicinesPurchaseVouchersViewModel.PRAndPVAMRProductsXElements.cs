/*
 * Builds the product-line XML for three medicine purchase voucher flows: product receipts, direct
 * purchase and purchase-account medicine receipts. Each method walks the shared _bodyDataSource
 * rows in order and applies its own rule for which rows to keep. It numbers the kept rows from 1,
 * writes that number back into each row's RNo, and adds one ProductsData element per kept row
 * under a single Products root. Voucher-wide values come from _headerData, _menuItemId and
 * _transId, and per-line values come from the row. Slots a flow does not use are filled with 0 or
 * an empty string rather than left out.
 */
using System;
using System.Windows.Controls;
using BrivaVio;
using TalleTor;
using System.Xml.Linq;
using System.Drawing.Imaging;
using TalleTor.LandevelEnums;
using Newtonsoft.Json;
using System.Windows;
using System.Windows.Media;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace PrivoLia.HospitalManagementModel
{
    #region Public Class HSPMedicinesPurchaseVouchersViewModel
    public partial class HSPMedicinesPurchaseVouchersViewModel
    {
        #region Public Methods

        //** For Hospital Product Receipts
        public XElement GetProductsDataXElementRowWiseForPR()
        {
            // Returns a Products root with one ProductsData child per kept row, or an empty root
            // if no row is kept. Every kept row needs non-null Product, ContraAccount, Unit,
            // FreeUnit and its other navigation objects, and _headerData needs Location, Agent,
            // Transporter and StorageBin. Otherwise the Id reads throw NullReferenceException.
            XElement productDataXElement = new XElement("Products");

            // rNo counts only emitted rows, so it serves both as the number written to the XML and
            // as the value the cap below checks.
            int rNo = 0;

            foreach (MedicinesPurchaseVouchersBodyData bodyDataItem in _bodyDataSource)
            {
                // The cap compares the number of rows emitted so far, not the loop position, with
                // Count - 1, so at most Count - 1 rows are written. Take three rows where the
                // first has Qty 0: row one emits nothing and rNo stays 0, row two becomes RNo 1,
                // and row three passes because 1 < 2 and becomes RNo 2. If all three rows have Qty
                // above zero, the third is skipped because rNo has already reached 2.
                if (rNo < _bodyDataSource.Count - 1)
                {
                    // Rows with zero or negative quantity are dropped without using a row number,
                    // so the numbering has no gaps.
                    if (bodyDataItem.Qty > 0)
                    {
                        rNo++;

                        // This changes the grid row itself, so after the call each emitted row's
                        // RNo matches its XML element. Skipped rows keep whatever RNo they had
                        // before.
                        bodyDataItem.RNo = rNo;

                        // Cess and CessRate start at 0, but both branches of the if below assign
                        // them.
                        decimal Cess = 0;

                        decimal CessRate = 0;

                        // The row's integer tax type is compared with each GST enum value cast to
                        // int. For either GST type the cess is taken from CessRate and Cess; for
                        // any other tax type, EdCessRate and EdCess are converted to decimal
                        // instead. Either way the result goes into the EdCessRate and EdCess
                        // attributes, so the XML has one cess slot whatever the tax type.
                        if (bodyDataItem.taxTypeId.Equals(Convert.ToInt32(TaxType.GST_CGST_SGST)) || bodyDataItem.taxTypeId.Equals(Convert.ToInt32(TaxType.GST_IGST)))
                        {
                            CessRate = bodyDataItem.CessRate;

                            Cess = bodyDataItem.Cess;
                        }
                        else
                        {
                            // A null value converts to 0, while text that is not a number makes
                            // Convert.ToDecimal throw.
                            CessRate = Convert.ToDecimal(bodyDataItem.EdCessRate);

                            Cess = Convert.ToDecimal(bodyDataItem.EdCess);
                        }

                        // Several attribute slots carry values from row properties with different
                        // names. PendingId takes AgainstRNo, ProfitCentreId takes ManualBarcode
                        // and CostCentreId takes IsUnique. AreaId, BeatId and RouteId take the
                        // Brand, Category and SubCategory ids, Narration2 and Narration3 take
                        // PartNo2 and ConsignmentNo, and Date1 takes the expiry date. Renaming a
                        // property therefore does not change the attribute name.
                        XElement productsDataItemXElement = new XElement("ProductsData",
                            new XAttribute("MenuItemId", _menuItemId),
                            new XAttribute("TransId", _transId),
                            new XAttribute("RNo", rNo),
                            new XAttribute("PendingId", bodyDataItem.AgainstRNo),
                            new XAttribute("ProductId", bodyDataItem.Product.Id),
                            new XAttribute("ContraAccountId", bodyDataItem.ContraAccount.Id),
                            new XAttribute("UnitId", bodyDataItem.Unit.Id),
                            new XAttribute("Qty", bodyDataItem.Qty),
                            new XAttribute("CF", bodyDataItem.CF),
                            new XAttribute("FreeUnitId", bodyDataItem.FreeUnit.Id),
                            new XAttribute("FreeQty", bodyDataItem.FreeQty),
                            new XAttribute("FreeCF", bodyDataItem.FreeCF),
                            new XAttribute("MRP", bodyDataItem.MRP),
                            new XAttribute("MRPAmount", bodyDataItem.MRPAmount),
                            new XAttribute("Rate", bodyDataItem.Rate),
                            new XAttribute("Gross", bodyDataItem.Gross),
                            new XAttribute("DiscRate", bodyDataItem.DiscRate),
                            new XAttribute("Disc", bodyDataItem.Disc),
                            new XAttribute("AddlDiscRate", bodyDataItem.AddlDiscRate),
                            new XAttribute("AddlDisc", bodyDataItem.AddlDisc),
                            new XAttribute("GrossMinusDisc", bodyDataItem.GrossMinusDisc),
                            new XAttribute("AssVal", bodyDataItem.AssVal),
                            new XAttribute("ServiceTaxRate", bodyDataItem.STRate),
                            new XAttribute("ServiceTax", bodyDataItem.ST),
                            new XAttribute("BEDRate", bodyDataItem.BEDRate),
                            new XAttribute("BED", bodyDataItem.BED),
                            new XAttribute("EdCessRate", CessRate),
                            new XAttribute("EdCess", Cess),
                            new XAttribute("SHEdCessRate", bodyDataItem.SHEdCessRate),
                            new XAttribute("SHEdCess", bodyDataItem.SHEdCess),
                            new XAttribute("CSTRate", bodyDataItem.CSTRate),
                            new XAttribute("CST", bodyDataItem.CST),
                            new XAttribute("VATRate", bodyDataItem.VATRate),
                            new XAttribute("VAT", bodyDataItem.VAT),
                            new XAttribute("Net", bodyDataItem.Net),
                            new XAttribute("LocationId", _headerData.Location.Id),
                            new XAttribute("WarehouseId", 0),
                            new XAttribute("AgentId", _headerData.Agent.Id),
                            new XAttribute("TransporterId", _headerData.Transporter.Id),
                            new XAttribute("ExecutiveId", bodyDataItem.Executive.Id),
                            new XAttribute("DepartmentId", 0),
                            new XAttribute("DivisionId", 0),
                            new XAttribute("ProjectId", 0),
                            new XAttribute("ProfitCentreId", bodyDataItem.ManualBarcode),
                            new XAttribute("CostCentreId", bodyDataItem.IsUnique),
                            new XAttribute("BinId", _headerData.StorageBin.Id),
                            new XAttribute("AreaId", bodyDataItem.Brand.Id),
                            new XAttribute("BeatId", bodyDataItem.Category.Id),
                            new XAttribute("RouteId", bodyDataItem.SubCategory.Id),
                            new XAttribute("LineInfo", bodyDataItem.LineInfo),
                            new XAttribute("SizeId", bodyDataItem.Size.Id),
                            new XAttribute("DueDate", bodyDataItem.DueDateAsString),
                            new XAttribute("ColorId", bodyDataItem.Color.Id),
                            new XAttribute("Narration1", bodyDataItem.Narration1),
                            new XAttribute("Narration2", bodyDataItem.PartNo2),
                            new XAttribute("Narration3", bodyDataItem.ConsignmentNo),
                            new XAttribute("Narration4", bodyDataItem.Narration4),
                            new XAttribute("Narration5", bodyDataItem.Narration5),
                            new XAttribute("Date1", bodyDataItem.ExpiryDateAsString),
                            new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                            new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                            new XAttribute("CustomsDutyRate", 0),
                            new XAttribute("CustomsDuty", 0),
                            new XAttribute("AddlDutyRate", 0),
                            new XAttribute("AddlDuty", 0),
                            new XAttribute("TypeId", bodyDataItem.Type.Id),
                            new XAttribute("SubTypeId", bodyDataItem.SubType.Id),
                            new XAttribute("StyleId", bodyDataItem.Style.Id),
                            new XAttribute("VariantId", bodyDataItem.Variant.Id),
                            new XAttribute("MarginRate", bodyDataItem.MarginPercentage),
                            new XAttribute("SDiscRate", bodyDataItem.SaleDiscPercentage),
                            new XAttribute("RackId", bodyDataItem.Rack.Id),
                            new XAttribute("StyleNo", bodyDataItem.StyleNo),
                            new XAttribute("UPLUG", bodyDataItem.UPLUG)
                            );

                        // Each child repeats the header's location, agent, transporter and storage
                        // bin ids. Date2 and Date3 hold the local date from DateTime.Now as
                        // yyyy-MM-dd at the time of the call. Adding in loop order keeps the
                        // children in RNo order.
                        productDataXElement.Add(productsDataItemXElement);
                    }
                }
            }

            // The returned root is newly created and has no parent, so the caller can attach it
            // anywhere.
            return productDataXElement;
        }

        //** For Hospital Direct Purchase
        public XElement GetProductsDataXElementRowWiseDPV()
        {
            // This method has no quantity filter and no Count - 1 cap. A row is emitted only when
            // its own _vendorDataSource list has at least one entry, and rows with an empty list
            // use no row number. Free-goods, additional-discount, excise and most dimension slots
            // are written as 0 or empty. The cess pair comes straight from EdCessRate and EdCess,
            // with no tax-type switch. Every row's _vendorDataSource must be non-null for the
            // Count read.
            XElement productDataXElement = new XElement("Products");

            // Only emitted rows are counted. For example, with vendor lists holding 2, 0 and 1
            // entries, the first and third rows become RNo 1 and 2.
            int rNo = 0;

            foreach (MedicinesPurchaseVouchersBodyData bodyDataItem in _bodyDataSource)
            {
                if (bodyDataItem._vendorDataSource.Count > 0)
                {
                    rNo++;

                    // Written back to the grid row so that it matches the emitted element after
                    // the call.
                    bodyDataItem.RNo = rNo;

                    // PendingId comes from the row's PendingId property here, not from AgainstRNo.
                    // Date1 through Date3 all hold today's date from DateTime.Now as yyyy-MM-dd.
                    XElement productsDataItemXElement = new XElement("ProductsData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("RNo", rNo),
                        new XAttribute("PendingId", bodyDataItem.PendingId),
                        new XAttribute("ProductId", bodyDataItem.Product.Id),
                        new XAttribute("ContraAccountId", bodyDataItem.ContraAccount.Id),
                        new XAttribute("UnitId", bodyDataItem.Unit.Id),
                        new XAttribute("Qty", bodyDataItem.Qty),
                        new XAttribute("CF", bodyDataItem.CF),
                        new XAttribute("FreeUnitId", 0),
                        new XAttribute("FreeQty", 0),
                        new XAttribute("FreeCF", 0),
                        new XAttribute("MRP", bodyDataItem.MRP),
                        new XAttribute("MRPAmount", bodyDataItem.MRPAmount),
                        new XAttribute("Rate", bodyDataItem.Rate),
                        new XAttribute("Gross", bodyDataItem.Gross),
                        new XAttribute("DiscRate", bodyDataItem.DiscRate),
                        new XAttribute("Disc", bodyDataItem.Disc),
                        new XAttribute("AddlDiscRate", 0),
                        new XAttribute("AddlDisc", 0),
                        new XAttribute("GrossMinusDisc", bodyDataItem.GrossMinusDisc),
                        new XAttribute("AssVal", bodyDataItem.AssVal),
                        new XAttribute("ServiceTaxRate", bodyDataItem.STRate),
                        new XAttribute("ServiceTax", bodyDataItem.ST),
                        new XAttribute("BEDRate", 0),
                        new XAttribute("BED", 0),
                        new XAttribute("EdCessRate", bodyDataItem.EdCessRate),
                        new XAttribute("EdCess", bodyDataItem.EdCess),
                        new XAttribute("SHEdCessRate", bodyDataItem.SHEdCessRate),
                        new XAttribute("SHEdCess", bodyDataItem.SHEdCess),
                        new XAttribute("CSTRate", bodyDataItem.CSTRate),
                        new XAttribute("CST", bodyDataItem.CST),
                        new XAttribute("VATRate", bodyDataItem.VATRate),
                        new XAttribute("VAT", bodyDataItem.VAT),
                        new XAttribute("Net", bodyDataItem.Net),
                        new XAttribute("LocationId", _headerData.Location.Id),
                        new XAttribute("WarehouseId", 0),
                        new XAttribute("AgentId", _headerData.Agent.Id),
                        new XAttribute("TransporterId", _headerData.Transporter.Id),
                        new XAttribute("ExecutiveId", bodyDataItem.Executive.Id),
                        new XAttribute("DepartmentId", 0),
                        new XAttribute("DivisionId", 0),
                        new XAttribute("ProjectId", 0),
                        new XAttribute("ProfitCentreId", 0),
                        new XAttribute("CostCentreId", 0),
                        new XAttribute("BinId", _headerData.StorageBin.Id),
                        new XAttribute("AreaId", 0),
                        new XAttribute("BeatId", 0),
                        new XAttribute("RouteId", 0),
                        new XAttribute("LineInfo", bodyDataItem.LineInfo),
                        new XAttribute("SizeId", bodyDataItem.Size.Id),
                        new XAttribute("DueDate", bodyDataItem.DueDateAsString),
                        new XAttribute("Narration1", bodyDataItem.Narration1),
                        new XAttribute("Narration2", string.Empty),
                        new XAttribute("Narration3", string.Empty),
                        new XAttribute("Narration4", string.Empty),
                        new XAttribute("Narration5", string.Empty),
                        new XAttribute("Date1", DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute("ColorId", bodyDataItem.Color.Id),
                        new XAttribute("CustomsDutyRate", 0),
                        new XAttribute("CustomsDuty", 0),
                        new XAttribute("AddlDutyRate", 0),
                        new XAttribute("AddlDuty", 0),
                        new XAttribute("TypeId", 0), 
                        new XAttribute("SubTypeId", 0),
                        new XAttribute("StyleId", 0),
                        new XAttribute("VariantId", 0),
                        new XAttribute("MarginRate", 0),
                        new XAttribute("SDiscRate", 0),
                        new XAttribute("RackId", 0),
                        new XAttribute("StyleNo", string.Empty),
                        new XAttribute("UPLUG", 0)
                        );

                    productDataXElement.Add(productsDataItemXElement);
                }
            }

            // The root is empty when no row had any vendor entries.
            return productDataXElement;
        }

        //** For Hospital Purchase Account Medicine Receipts
        public XElement GetProductsDataXElementRowWiseForPVAMR()
        {
            // Emits the first Count - 1 rows with no quantity or vendor check, so the last row is
            // always left out. The cess pair uses the same GST switch as the receipt method.
            // LocationId comes from each row's TransferedLocation instead of the header, and the
            // AddlDutyRate slot carries PAVPQty.
            XElement productDataXElement = new XElement("Products");

            int rNo = 0;

            foreach (MedicinesPurchaseVouchersBodyData bodyDataItem in _bodyDataSource)
            {
                // Here rNo rises on every pass, so the cap is a plain position check. With four
                // rows, rows one to three get RNo 1 to 3, and the fourth fails because 3 < 3 is
                // false. With one row or none, nothing is written.
                if (rNo < _bodyDataSource.Count - 1)
                {
                    rNo++;

                    // Changes the grid row so its RNo matches the emitted element; the last row,
                    // which is left out, keeps its previous RNo.
                    bodyDataItem.RNo = rNo;

                    decimal Cess = 0;

                    decimal CessRate = 0;

                    // Same choice as in the receipt method: GST rows send CessRate and Cess, and
                    // other tax types send EdCessRate and EdCess converted to decimal.
                    if (bodyDataItem.taxTypeId.Equals(Convert.ToInt32(TaxType.GST_CGST_SGST)) || bodyDataItem.taxTypeId.Equals(Convert.ToInt32(TaxType.GST_IGST)))
                    {
                        CessRate = bodyDataItem.CessRate;

                        Cess = bodyDataItem.Cess;
                    }
                    else
                    {
                        CessRate = Convert.ToDecimal(bodyDataItem.EdCessRate);

                        Cess = Convert.ToDecimal(bodyDataItem.EdCess);
                    }

                    // LocationId is taken per row, so rows in one voucher can carry different
                    // locations, while agent, transporter and storage bin still come from the
                    // header. Narration4 and Narration5 come from the row, Narration2 and
                    // Narration3 are empty, and Date1 to Date3 hold today's date.
                    XElement productsDataItemXElement = new XElement("ProductsData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("RNo", rNo),
                        new XAttribute("PendingId", bodyDataItem.PendingId),
                        new XAttribute("ProductId", bodyDataItem.Product.Id),
                        new XAttribute("ContraAccountId", bodyDataItem.ContraAccount.Id),
                        new XAttribute("UnitId", bodyDataItem.Unit.Id),
                        new XAttribute("Qty", bodyDataItem.Qty),
                        new XAttribute("CF", bodyDataItem.CF),
                        new XAttribute("FreeUnitId", 0),
                        new XAttribute("FreeQty", 0),
                        new XAttribute("FreeCF", 0),
                        new XAttribute("MRP", bodyDataItem.MRP),
                        new XAttribute("MRPAmount", bodyDataItem.MRPAmount),
                        new XAttribute("Rate", bodyDataItem.Rate),
                        new XAttribute("Gross", bodyDataItem.Gross),
                        new XAttribute("DiscRate", bodyDataItem.DiscRate),
                        new XAttribute("Disc", bodyDataItem.Disc),
                        new XAttribute("AddlDiscRate", 0),
                        new XAttribute("AddlDisc", 0),
                        new XAttribute("GrossMinusDisc", bodyDataItem.GrossMinusDisc),
                        new XAttribute("AssVal", bodyDataItem.AssVal),
                        new XAttribute("ServiceTaxRate", bodyDataItem.STRate),
                        new XAttribute("ServiceTax", bodyDataItem.ST),
                        new XAttribute("BEDRate", 0),
                        new XAttribute("BED", 0),
                        new XAttribute("EdCessRate", CessRate),
                        new XAttribute("EdCess", Cess),
                        new XAttribute("SHEdCessRate", bodyDataItem.SHEdCessRate),
                        new XAttribute("SHEdCess", bodyDataItem.SHEdCess),
                        new XAttribute("CSTRate", bodyDataItem.CSTRate),
                        new XAttribute("CST", bodyDataItem.CST),
                        new XAttribute("VATRate", bodyDataItem.VATRate),
                        new XAttribute("VAT", bodyDataItem.VAT),
                        new XAttribute("Net", bodyDataItem.Net),
                        new XAttribute("LocationId", bodyDataItem.TransferedLocation.Id),
                        new XAttribute("WarehouseId", 0),
                        new XAttribute("AgentId", _headerData.Agent.Id),
                        new XAttribute("TransporterId", _headerData.Transporter.Id),
                        new XAttribute("ExecutiveId", bodyDataItem.Executive.Id),
                        new XAttribute("DepartmentId", 0),
                        new XAttribute("DivisionId", 0),
                        new XAttribute("ProjectId", 0),
                        new XAttribute("ProfitCentreId", 0),
                        new XAttribute("CostCentreId", 0),
                        new XAttribute("BinId", _headerData.StorageBin.Id),
                        new XAttribute("AreaId", 0),
                        new XAttribute("BeatId", 0),
                        new XAttribute("RouteId", 0),
                        new XAttribute("LineInfo", bodyDataItem.LineInfo),
                        new XAttribute("SizeId", bodyDataItem.Size.Id),
                        new XAttribute("DueDate", bodyDataItem.DueDateAsString),
                        new XAttribute("ColorId", bodyDataItem.Color.Id),
                        new XAttribute("Narration1", bodyDataItem.Narration1),
                        new XAttribute("Narration2", string.Empty),
                        new XAttribute("Narration3", string.Empty),
                        new XAttribute("Narration4", bodyDataItem.Narration4),
                        new XAttribute("Narration5", bodyDataItem.Narration5),
                        new XAttribute("Date1", DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute("CustomsDutyRate", 0),
                        new XAttribute("CustomsDuty", 0),
                        new XAttribute("AddlDutyRate", bodyDataItem.PAVPQty),
                        new XAttribute("AddlDuty", 0),
                        new XAttribute("TypeId", 0),
                        new XAttribute("SubTypeId", 0),
                        new XAttribute("StyleId", 0),
                        new XAttribute("VariantId", 0),
                        new XAttribute("MarginRate", 0),
                        new XAttribute("SDiscRate", 0),
                        new XAttribute("RackId", 0),
                        new XAttribute("StyleNo", string.Empty),
                        new XAttribute("UPLUG", 0)
                        );

                    productDataXElement.Add(productsDataItemXElement);
                }
            }

            // The root is empty when the grid has fewer than two rows.
            return productDataXElement;
        }
           
        #endregion
    }
    #endregion
}
