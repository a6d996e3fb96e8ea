using GarlaRex;
using GarlaRex.ControlFactory;
using PrivoLia;
using RalbeFen.Tools;
using TalleTor.Helpers;
using TalleTor.LandevelEnums;
using System.Windows;
using System.Windows.Media;
using System.Xml.Linq;
using TransType = TalleTor.LandevelEnums.TransType;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;

namespace RalbeFen
{
    /// <summary>
    /// The stock search reports' barcode context menu. "Modify Attributes" opens the barcode
    /// modification window on the row the menu carries in its Tag and saves what was changed
    /// there; "Modify Ratio's" saves the row's ratios, as edited in the grid, in the
    /// "ModifyRatio" layout of DevExpDynamicReportGridControl.
    /// </summary>
    public class ReportCMenuItemHelper
    {
        DataConnHelper dch = new DataConnHelper();
        MSGHelper msh = new MSGHelper();

        public void BarcodeAttributesMenuItem_Click(CustomMenuItem cmi, DevExpGridControl grid)
        {
            DynamicRetailPurchaseVouchersReportData row = cmi.Tag as DynamicRetailPurchaseVouchersReportData;
            if (row != null)
                ModifyAttributes(row, new ModifyProductofBarcodeWindowUC(row), false);
        }

        public void BarcodeAttributesMenuItemForSM_Click(CustomMenuItem cmi)
        {
            DynamicRetailPurchaseVouchersReportData row = cmi.Tag as DynamicRetailPurchaseVouchersReportData;
            if (row != null)
                ModifyAttributes(row, new ModifyProductofBarcodeWindowUC(row, row.MenuItemId), true);
        }

        public void ModifyRatiosMenuItem_Click(CustomMenuItem cmi, DevExpGridControl grid)
        {
            DynamicRetailPurchaseVouchersReportData row = cmi.Tag as DynamicRetailPurchaseVouchersReportData;
            DependencyObject p = grid;
            while (p != null && !(p is DevExpDynamicReportGridControl))
                p = VisualTreeHelper.GetParent(p);
            DevExpDynamicReportGridControl report = p as DevExpDynamicReportGridControl;
            if (row == null || report == null)
                return;
            XElement xele = report.GetRatioDataXElement(row, row.RatioWithVAT, row.RatioWithOutVAT);
            string result = dch.GetResultFromDataBase(SPName.USP_BARCODEMODIFICATION.ToString(), xele, TransType.UpdateNewRatios.ToString());
            if (string.IsNullOrEmpty(result))
                msh.MessageBox(MessageType.Information, "Data Updated Sucessfully.");
        }

        private void ModifyAttributes(DynamicRetailPurchaseVouchersReportData row, ModifyProductofBarcodeWindowUC uc, bool forSM)
        {
            CustomWindow win = new CustomWindow(uc, "Ok", "Close", "Barcode Modification Window");
            win.Width = 800;
            win.Height = 400;
            win.ShowDialog();
            if (!win.OKClicked)
                return;
            BarcodeModificationWindowData data = uc.viewModel._modifyBarcodeData;
            row.TRBrand = data.Brand;
            row.TRCategory = data.Category;
            row.TRSubCategory = data.SubCategory;
            row.TRColor = data.Color;
            row.TRSize = data.Size;
            XElement dataEle = new XElement("BarcodeData",
                new XAttribute("Barcode", data.Barcode),
                new XAttribute("BrandId", data.Brand.Id),
                new XAttribute("CategoryId", data.Category.Id),
                new XAttribute("SubCategoryId", data.SubCategory.Id),
                new XAttribute("ColorId", data.Color.Id),
                new XAttribute("SizeId", data.Size.Id),
                new XAttribute("PartNo2", data.PartNo2 ?? string.Empty));
            if (!forSM)
            {
                row.TRRack = data.Rack;
                row.TRType = data.Type;
                row.StyleNo = data.AccStyleNo;
                row.ConsignmentNo = data.ConsignmentNo;
                row.PartNo2 = data.PartNo2;
                dataEle.Add(new XAttribute("RackId", data.Rack.Id),
                    new XAttribute("TypeId", data.Type.Id),
                    new XAttribute("StyleNo", data.AccStyleNo ?? string.Empty),
                    new XAttribute("ConsignmentNo", data.ConsignmentNo ?? string.Empty),
                    new XAttribute("ExpiryDate", data.ExpiryDate));
            }
            string result = dch.GetResultFromDataBase(SPName.USP_BARCODEMODIFICATION.ToString(), new XElement("Barcode", dataEle), TransType.UpdateModifyBarcodeAttributesData.ToString());
            if (string.IsNullOrEmpty(result))
                msh.MessageBox(MessageType.Information, "Data Updated Sucessfully.");
        }
    }
}
