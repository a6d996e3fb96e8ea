using PrivoLia;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Xml.Linq;
using ZendaVan.BriroRen.Helpers;

namespace RalbeFen.Helpers
{
    /// <summary>
    /// The accounting screens' barcode look-ups. A scanned barcode is split by the splitable
    /// barcode configuration (SplitableBarcodeConfiguration.xml beside the program, in the layout
    /// of SMSplitableBarcodeConfiguration.xml): the part named Barcode or SKU is looked up, a part
    /// named Qty (grams, as in the SM screens) comes back as SplitQty. Rows of
    /// dbo.UniqueAccountingBarcodes come back as RMAData elements, one attribute per column; the
    /// sales look-ups take only barcodes with stock left in the storage bin.
    /// </summary>
    public class AccountBarcodeHelper
    {
        public List<XElement> GetXelementListByGivenString(string xmlString)
        {
            if (string.IsNullOrWhiteSpace(xmlString))
                return new List<XElement>();
            return XElement.Parse(xmlString).Elements().ToList();
        }

        public List<SplitableBarcodeConfigurationData> GetSplitableBarcodeConfigurationDataList()
        {
            List<SplitableBarcodeConfigurationData> list = new List<SplitableBarcodeConfigurationData>();
            XElement xml = new TrailVersionHelper().GetXElementDataByGivenTableNameInBaseDirectory("SplitableBarcodeConfiguration.xml");
            if (xml != null)
            {
                foreach (XElement ele in xml.Elements())
                {
                    int sequence = 0, length = 0;
                    Int32.TryParse((string)ele.Attribute("Sequence"), out sequence);
                    Int32.TryParse((string)ele.Attribute("Length"), out length);
                    list.Add(new SplitableBarcodeConfigurationData()
                    {
                        Sequence = sequence,
                        VariableName = (string)ele.Attribute("VariableName") ?? string.Empty,
                        Separator = (string)ele.Attribute("Separator") ?? string.Empty,
                        Length = length,
                        ConstantValue = (string)ele.Attribute("Constant") ?? string.Empty
                    });
                }
            }
            return list;
        }

        public string BarcodeDataAddedtoBodyByEnteringSerialNo(string serialNo, CommonMstData storageBin, TextBox txtSerialNo, ComboBox comboBranch, List<SplitableBarcodeConfigurationData> sbConfigList)
        {
            return GetBarcodeData(serialNo, storageBin, txtSerialNo, comboBranch, sbConfigList, true);
        }

        public string BarcodeDataAddedtoBodyByEnteringSerialNoForJewellery(string serialNo, CommonMstData storageBin, TextBox txtSerialNo, ComboBox comboBranch, List<SplitableBarcodeConfigurationData> sbConfigList)
        {
            return GetBarcodeData(serialNo, storageBin, txtSerialNo, comboBranch, sbConfigList, true);
        }

        public string BarcodeDataAddedtoBodyByEnteringSerialNoForMedicines(string serialNo, CommonMstData storageBin, TextBox txtSerialNo, ComboBox comboBranch, List<SplitableBarcodeConfigurationData> sbConfigList)
        {
            return GetBarcodeData(serialNo, storageBin, txtSerialNo, comboBranch, sbConfigList, true);
        }

        /// <summary>Purchase side (returns, opening stock): every barcode of the bin, with or without stock.</summary>
        public string BarcodeDataAddedtoBodyByEnteringSerialNoPV(string serialNo, CommonMstData storageBin, TextBox txtSerialNo, ComboBox comboBranch, List<SplitableBarcodeConfigurationData> sbConfigList = null)
        {
            return GetBarcodeData(serialNo, storageBin, txtSerialNo, comboBranch, sbConfigList, false);
        }

        /// <summary>The barcodes with stock left of the chosen product in the bin.</summary>
        public string ProductDataAddedtoBody(CommonMstData product, CommonMstData storageBin, ComboBox comboProduct, ComboBox comboBranch)
        {
            if (product == null || product.Id <= 0)
            {
                comboProduct.Focus();
                return string.Empty;
            }
            string result = GetRows("ProductId = @ProductId and BinId = @BinId and Qty > 0", null,
                new SqlParameter("@ProductId", product.Id), new SqlParameter("@BinId", storageBin == null ? 0 : storageBin.Id));
            if (string.IsNullOrEmpty(result))
                comboProduct.Focus();
            return result;
        }

        public string BarcodeDataAddedtoBodyByProductIdForInputScreens(long productId, long storageBinId)
        {
            return GetRows("ProductId = @ProductId and BinId = @BinId", null,
                new SqlParameter("@ProductId", productId), new SqlParameter("@BinId", storageBinId));
        }

        public bool GivenBarcodeExistorNot(string barcode)
        {
            DataTable dt = new DBHelper().GetDataTable("select count(*) from dbo.UniqueAccountingBarcodes where Barcode = @Barcode",
                "@Barcode nvarchar(200)", new SqlParameter("@Barcode", barcode ?? string.Empty));
            return dt != null && dt.Rows.Count > 0 && Convert.ToInt32(dt.Rows[0][0]) > 0;
        }

        private string GetBarcodeData(string serialNo, CommonMstData storageBin, TextBox txtSerialNo, ComboBox comboBranch, List<SplitableBarcodeConfigurationData> sbConfigList, bool withStockOnly)
        {
            if (comboBranch.SelectedItem == null && comboBranch.SelectedValue == null)
            {
                comboBranch.Focus();
                return string.Empty;
            }
            decimal? splitQty;
            string barcode = SplitBarcode(serialNo ?? string.Empty, sbConfigList, out splitQty);
            string result = GetRows("Barcode = @Barcode and BinId = @BinId" + (withStockOnly ? " and Qty > 0" : string.Empty), splitQty,
                new SqlParameter("@Barcode", barcode), new SqlParameter("@BinId", storageBin == null ? 0 : storageBin.Id));
            if (string.IsNullOrEmpty(result))
            {
                txtSerialNo.Focus();
                txtSerialNo.SelectAll();
            }
            return result;
        }

        /// <summary>
        /// Splits the scanned text by the configuration (in Sequence order: a part ends at its
        /// separator, else after its length, else at the end; a part with a constant value is only
        /// passed over). Without a configuration the whole text is the barcode.
        /// </summary>
        public string SplitBarcode(string scanned, List<SplitableBarcodeConfigurationData> sbConfigList, out decimal? splitQty)
        {
            splitQty = null;
            if (sbConfigList == null || sbConfigList.Count == 0)
                return scanned.Trim();
            string barcode = scanned.Trim();
            string rest = scanned.Trim();
            foreach (SplitableBarcodeConfigurationData part in sbConfigList.OrderBy(x => x.Sequence))
            {
                string value;
                int sep = string.IsNullOrEmpty(part.Separator) ? -1 : rest.IndexOf(part.Separator, StringComparison.Ordinal);
                if (sep >= 0)
                {
                    value = rest.Substring(0, sep);
                    rest = rest.Substring(sep + part.Separator.Length);
                }
                else if (part.Length > 0 && part.Length <= rest.Length)
                {
                    value = rest.Substring(0, part.Length);
                    rest = rest.Substring(part.Length);
                }
                else
                {
                    value = rest;
                    rest = string.Empty;
                }
                if (!string.IsNullOrEmpty(part.ConstantValue))
                    continue;
                if (part.VariableName.Equals("Qty", StringComparison.OrdinalIgnoreCase))
                {
                    decimal grams;
                    if (decimal.TryParse(value, out grams))
                        splitQty = grams / 1000;
                }
                else if (part.VariableName.Equals("Barcode", StringComparison.OrdinalIgnoreCase) || part.VariableName.Equals("SKU", StringComparison.OrdinalIgnoreCase))
                    barcode = value;
            }
            return barcode;
        }

        private string GetRows(string condition, decimal? splitQty, params SqlParameter[] values)
        {
            string declarations = string.Join(", ", values.Select(p => p.ParameterName + (p.Value is string ? " nvarchar(200)" : " bigint")));
            DataTable dt = new DBHelper().GetDataTable("select * from dbo.UniqueAccountingBarcodes where " + condition, declarations, values);
            if (dt == null || dt.Rows.Count == 0)
                return string.Empty;
            XElement root = new XElement("RMADatas");
            foreach (DataRow row in dt.Rows)
            {
                XElement ele = new XElement("RMAData");
                foreach (DataColumn col in dt.Columns)
                    if (row[col] != DBNull.Value)
                        ele.Add(new XAttribute(col.ColumnName, row[col] is DateTime ? ((DateTime)row[col]).ToString("yyyy-MM-ddTHH:mm:ss") : row[col].ToString()));
                if (splitQty.HasValue)
                    ele.Add(new XAttribute("SplitQty", splitQty.Value));
                root.Add(ele);
            }
            return root.ToString();
        }

        /// <summary>
        /// Locks every cell of the old gold rows whose product is a barcode product (the rows were
        /// taken from barcodes, so they are not edited by hand).
        /// </summary>
        public void SetNonEditableFieldsInBodyOfOldGoldData(ObservableCollection<PrivoLia.JewelleryModel.OldGoldDetailsBodyData> _oldGoldDataSource, DataGrid dgBody)
        {
            int j = 0;
            foreach (PrivoLia.JewelleryModel.OldGoldDetailsBodyData rdata in _oldGoldDataSource)
            {
                var mstBaseUnitData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(rdata.Product.Id);
                if (new BarcodesValidationHelper().ValidationForAllBarcodeTypes(mstBaseUnitData.IsSerialNoProduct))
                {
                    DataGridRow row = (DataGridRow)dgBody.ItemContainerGenerator.ContainerFromIndex(j);
                    if (row == null)
                    {
                        dgBody.UpdateLayout();
                        dgBody.ScrollIntoView(dgBody.Items[j]);
                        row = (DataGridRow)dgBody.ItemContainerGenerator.ContainerFromIndex(j);
                    }
                    if (row != null)
                    {
                        DataGridCellsPresenter presenter = GarlaRex.Helpers.DataGridHelper.GetVisualChild<DataGridCellsPresenter>(row);
                        if (presenter == null)
                        {
                            dgBody.ScrollIntoView(dgBody.Items[j], dgBody.Columns[0]);
                            presenter = GarlaRex.Helpers.DataGridHelper.GetVisualChild<DataGridCellsPresenter>(row);
                        }
                        if (presenter != null)
                            for (int i = 0; i < dgBody.Columns.Count; i++)
                            {
                                DataGridCell cell = (DataGridCell)presenter.ItemContainerGenerator.ContainerFromIndex(i);
                                if (cell != null)
                                    cell.IsEnabled = false;
                            }
                    }
                }
                j++;
            }
        }
            /// <summary>
        /// An edited voucher's barcoded rows (RMA) are left read only, as the old gold rows are.
        /// </summary>
        public void SetNonEditableFieldsInBody(ObservableCollection<PrivoLia.TransactionsModel.SalesInvoicesBodyData> _bodyDataSource, DataGrid dgBody)
        {
            SetNonEditableRows(_bodyDataSource.Select(x => x.Product), dgBody);
        }

        public void SetNonEditableFieldsInBody(ObservableCollection<PrivoLia.TransactionsModel.PurchaseVouchersBodyData> _bodyDataSource, DataGrid dgBody)
        {
            SetNonEditableRows(_bodyDataSource.Select(x => x.Product), dgBody);
        }

        void SetNonEditableRows(IEnumerable<CommonMstData> products, DataGrid dgBody)
        {
            int j = 0;
            foreach (CommonMstData product in products)
            {
                if (product != null && product.Id > 0
                    && new BarcodesValidationHelper().ValidationForAllBarcodeTypes(new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(product.Id).IsSerialNoProduct))
                {
                    DataGridRow row = (DataGridRow)dgBody.ItemContainerGenerator.ContainerFromIndex(j);
                    if (row == null)
                    {
                        dgBody.UpdateLayout();
                        dgBody.ScrollIntoView(dgBody.Items[j]);
                        row = (DataGridRow)dgBody.ItemContainerGenerator.ContainerFromIndex(j);
                    }
                    DataGridCellsPresenter presenter = row == null ? null : GarlaRex.Helpers.DataGridHelper.GetVisualChild<DataGridCellsPresenter>(row);
                    if (presenter != null)
                        for (int i = 0; i < dgBody.Columns.Count; i++)
                        {
                            DataGridCell cell = (DataGridCell)presenter.ItemContainerGenerator.ContainerFromIndex(i);
                            if (cell != null)
                                cell.IsEnabled = false;
                        }
                }
                j++;
            }
        }

        /// <summary>
        /// The stock rows of a barcode in a storage bin that has some left (the form of
        /// BarcodeDataAddedtoBodyByEnteringSerialNo, for screens that scan without a barcode box).
        /// </summary>
        public string BarcodeDataByBarcodeWithStock(string barcode, long storageBinId)
        {
            return GetRows("Barcode = @Barcode and BinId = @BinId and Qty > 0", null,
                new SqlParameter("@Barcode", barcode ?? string.Empty), new SqlParameter("@BinId", storageBinId));
        }

        /// <summary>The last barcode number given by AddingBarcodesAtSaving.</summary>
        public int barcodeInstNo;

        /// <summary>
        /// Rows entered without a barcode get the next numbers after the highest numeric barcode
        /// in dbo.UniqueAccountingBarcodes (zero-padded to the policy's length), so they are saved
        /// with the voucher's barcode rows.
        /// </summary>
        public bool AddingBarcodesAtSaving(DateTime date, CommonMstData branch, CommonMstData party, BarcodePolicyMstData barcodePolicy, List<PrivoLia.TransactionsModel.SalesInvoicesBodyData> printableBCList, bool editMode)
        {
            DataTable dt = new DBHelper().GetDataTable("select isnull(max(cast(Barcode as bigint)), 0) from dbo.UniqueAccountingBarcodes where isnumeric(Barcode) = 1 and len(Barcode) < 10", string.Empty);
            if (dt == null || dt.Rows.Count == 0)
                return false;
            barcodeInstNo = Convert.ToInt32(dt.Rows[0][0]);
            int length = barcodePolicy == null ? 0 : barcodePolicy.BarcodeLength;
            foreach (PrivoLia.TransactionsModel.SalesInvoicesBodyData row in printableBCList.Where(x => string.IsNullOrEmpty(x.Barcode)))
                row.Barcode = (++barcodeInstNo).ToString().PadLeft(length, '0');
            return true;
        }

        public long pluMaxInstNo;

        /// <summary>
        /// A purchase voucher's rows with a product and no PartNo2 take the next PLU codes after
        /// the highest one (USP_AccPLUAutoGeneration); the save stores the last one used.
        /// </summary>
        public void AutoGenerationOfPartNo2ForPurchaseVouchers(PrivoLia.TransactionsModel.PurchaseVouchersViewModel viewModel)
        {
            long.TryParse(new MasterPropertiesHelper().GetProductMaxPLUCodeForAccountingNew(), out pluMaxInstNo);
            foreach (PrivoLia.TransactionsModel.PurchaseVouchersBodyData row in viewModel._bodyDataSource.Where(x => x.Product.Id > 0 && string.IsNullOrEmpty(x.PartNo2)))
                row.PartNo2 = (++pluMaxInstNo).ToString();
        }

        /// <summary>
        /// A purchase voucher's rows with a product, no manual barcode and no serials yet get the
        /// next numbers after the highest numeric barcode of dbo.UniqueAccountingBarcodes: a
        /// unique row one per unit (quantity and free quantity), other rows one, as the row's
        /// barcode window counts them.
        /// </summary>
        public bool AddingBarcodesAtSavingForAccountPurchaseVouchers(PrivoLia.TransactionsModel.PurchaseVouchersViewModel viewModel, bool editMode)
        {
            DataTable dt = new DBHelper().GetDataTable("select isnull(max(cast(Barcode as bigint)), 0) from dbo.UniqueAccountingBarcodes where isnumeric(Barcode) = 1 and len(Barcode) < 10", string.Empty);
            if (dt == null || dt.Rows.Count == 0)
                return false;
            barcodeInstNo = Convert.ToInt32(dt.Rows[0][0]);
            foreach (PrivoLia.TransactionsModel.PurchaseVouchersBodyData row in viewModel._bodyDataSource.Where(x => x.Product.Id > 0 && x.ManualBarcode == 0 && x.RMADataSource.Count == 0))
            {
                int count = row.IsUnique == 1 ? (int)(row.Qty + row.FreeQty) : 1;
                for (int i = 0; i < count; i++)
                    row.RMADataSource.Add(new PrivoLia.TransactionsModel.RMAData { SerialNo = (++barcodeInstNo).ToString() });
            }
            return true;
        }

        /// <summary>
        /// The opening stock's serials left empty get the next numbers after the highest numeric
        /// barcode, as AddingBarcodesAtSaving numbers the sales rows.
        /// </summary>
        public bool AddingBarcodesAtSavingForOpeningStock(PrivoLia.TransactionsModel.OpeningStockAdvanceViewModel viewModel, bool editMode)
        {
            DataTable dt = new DBHelper().GetDataTable("select isnull(max(cast(Barcode as bigint)), 0) from dbo.UniqueAccountingBarcodes where isnumeric(Barcode) = 1 and len(Barcode) < 10", string.Empty);
            if (dt == null || dt.Rows.Count == 0)
                return false;
            barcodeInstNo = Convert.ToInt32(dt.Rows[0][0]);
            int length = viewModel._headerData.BarcodePolicyData == null ? 0 : viewModel._headerData.BarcodePolicyData.BarcodeLength;
            foreach (PrivoLia.TransactionsModel.RMAData rma in viewModel._bodyDataSource.SelectMany(x => x.RMADataSource).Where(x => string.IsNullOrEmpty(x.SerialNo)))
                rma.SerialNo = (++barcodeInstNo).ToString().PadLeft(length, '0');
            return true;
        }

        /// <summary>
        /// Rows of the opening stock without a part number get the next PLU codes after the
        /// highest one (GetProductMaxPLUCodeForAccountingNew); pluMaxInstNo keeps the last one given.
        /// </summary>
        public void AutoGenerationOfPartNo2ForOpeningStock(PrivoLia.TransactionsModel.OpeningStockAdvanceViewModel viewModel)
        {
            long.TryParse(new MasterPropertiesHelper().GetProductMaxPLUCodeForAccountingNew(), out pluMaxInstNo);
            foreach (PrivoLia.TransactionsModel.OpeningStockAdvanceBodyData row in viewModel._bodyDataSource.Where(x => x.Product != null && x.Product.Id > 0 && string.IsNullOrEmpty(x.PartNo2)))
                row.PartNo2 = (++pluMaxInstNo).ToString();
        }

        /// <summary>
        /// The medicines opening stock's serials left empty get the next numbers after the highest
        /// numeric barcode, as AddingBarcodesAtSavingForOpeningStock does for the opening stock.
        /// </summary>
        public bool AddingBarcodesAtSavingForHSPMedicinesOpeningStockAdvance(PrivoLia.HospitalManagementModel.HSPMedicinesOpeningStockViewModel viewModel, bool editMode)
        {
            DataTable dt = new DBHelper().GetDataTable("select isnull(max(cast(Barcode as bigint)), 0) from dbo.UniqueAccountingBarcodes where isnumeric(Barcode) = 1 and len(Barcode) < 10", string.Empty);
            if (dt == null || dt.Rows.Count == 0)
                return false;
            barcodeInstNo = Convert.ToInt32(dt.Rows[0][0]);
            int length = viewModel._headerData.BarcodePolicyData == null ? 0 : viewModel._headerData.BarcodePolicyData.BarcodeLength;
            foreach (PrivoLia.TransactionsModel.RMAData rma in viewModel._bodyDataSource.SelectMany(x => x.RMADataSource).Where(x => string.IsNullOrEmpty(x.SerialNo)))
                rma.SerialNo = (++barcodeInstNo).ToString().PadLeft(length, '0');
            return true;
        }

        /// <summary>
        /// Rows of the medicines opening stock without a part number get the next PLU codes, as
        /// AutoGenerationOfPartNo2ForOpeningStock gives them.
        /// </summary>
        public void AutoGenerationOfPartNo2ForHSPMedicinesOpeningStock(PrivoLia.HospitalManagementModel.HSPMedicinesOpeningStockViewModel viewModel)
        {
            long.TryParse(new MasterPropertiesHelper().GetProductMaxPLUCodeForAccountingNew(), out pluMaxInstNo);
            foreach (PrivoLia.HospitalManagementModel.MedicinesOpeningStockBodyData row in viewModel._bodyDataSource.Where(x => x.Product != null && x.Product.Id > 0 && string.IsNullOrEmpty(x.PartNo2)))
                row.PartNo2 = (++pluMaxInstNo).ToString();
        }

        public void SetNonEditableFieldsInBody(ObservableCollection<PrivoLia.HospitalManagementModel.MedicinesPurchaseVouchersBodyData> _bodyDataSource, DataGrid dgBody)
        {
            SetNonEditableRows(_bodyDataSource.Select(x => x.Product), dgBody);
        }

        /// <summary>The medicines purchase voucher's rows without PartNo2 get PLU codes, as the purchase voucher's do.</summary>
        public void AutoGenerationOfPartNo2ForMedicinesPurchaseVouchers(PrivoLia.HospitalManagementModel.HSPMedicinesPurchaseVouchersViewModel viewModel)
        {
            long.TryParse(new MasterPropertiesHelper().GetProductMaxPLUCodeForAccountingNew(), out pluMaxInstNo);
            foreach (PrivoLia.HospitalManagementModel.MedicinesPurchaseVouchersBodyData row in viewModel._bodyDataSource.Where(x => x.Product.Id > 0 && string.IsNullOrEmpty(x.PartNo2)))
                row.PartNo2 = (++pluMaxInstNo).ToString();
        }

        /// <summary>The medicines purchase voucher's rows without serials get barcodes, as the purchase voucher's do.</summary>
        public bool AddingBarcodesAtSavingForAccountPurchaseVouchers(PrivoLia.HospitalManagementModel.HSPMedicinesPurchaseVouchersViewModel viewModel, bool editMode)
        {
            DataTable dt = new DBHelper().GetDataTable("select isnull(max(cast(Barcode as bigint)), 0) from dbo.UniqueAccountingBarcodes where isnumeric(Barcode) = 1 and len(Barcode) < 10", string.Empty);
            if (dt == null || dt.Rows.Count == 0)
                return false;
            barcodeInstNo = Convert.ToInt32(dt.Rows[0][0]);
            foreach (PrivoLia.HospitalManagementModel.MedicinesPurchaseVouchersBodyData row in viewModel._bodyDataSource.Where(x => x.Product.Id > 0 && x.ManualBarcode == 0 && x.RMADataSource.Count == 0))
            {
                int count = row.IsUnique == 1 ? (int)(row.Qty + row.FreeQty) : 1;
                for (int i = 0; i < count; i++)
                    row.RMADataSource.Add(new PrivoLia.TransactionsModel.RMAData { SerialNo = (++barcodeInstNo).ToString() });
            }
            return true;
        }

        /// <summary>The highest numeric barcode of dbo.UniqueAccountingBarcodes, the one the next generated barcode follows.</summary>
        public int GetBarcodeInstNo()
        {
            DataTable dt = new DBHelper().GetDataTable("select isnull(max(cast(Barcode as bigint)), 0) from dbo.UniqueAccountingBarcodes where isnumeric(Barcode) = 1 and len(Barcode) < 10", string.Empty);
            return dt == null || dt.Rows.Count == 0 ? 0 : Convert.ToInt32(dt.Rows[0][0]);
        }

        /// <summary>
        /// Each header size of the stages execution with a quantity and no barcode yet gets the
        /// next barcode number for its whole quantity (the size's Barcode shows it).
        /// </summary>
        public bool AddingBarcodesAtSavingForProductionFENTAZA(ProductionFENTAZAStagesExecutionViewModel viewModel)
        {
            barcodeInstNo = GetBarcodeInstNo();
            foreach (ProductsSizeWiseQtyData size in viewModel._headerData.SizesDataSource.Where(x => x.Qty > 0 && x.BarcodesDataList.Count == 0))
            {
                size.BarcodesDataList.Add(new ProductionFENTAZABarcodesData { Barcode = (++barcodeInstNo).ToString(), Qty = size.Qty });
                size.Barcode = barcodeInstNo.ToString();
            }
            return true;
        }

        public void SetNonEditableFieldsInBody(ObservableCollection<StockConversionOutputData> _bodyDataSource, DataGrid dgBody)
        {
            SetNonEditableRows(_bodyDataSource.Select(x => x.Product), dgBody);
        }

        /// <summary>The stock conversion's output rows without PartNo2 get PLU codes, as the purchase voucher's do.</summary>
        public void AutoGenerationOfPartNo2ForStockConversion(StockConversionViewModel viewModel)
        {
            long.TryParse(new MasterPropertiesHelper().GetProductMaxPLUCodeForAccountingNew(), out pluMaxInstNo);
            foreach (StockConversionOutputData row in viewModel._outputDataSource.Where(x => x.Product != null && x.Product.Id > 0 && string.IsNullOrEmpty(x.PartNo2)))
                row.PartNo2 = (++pluMaxInstNo).ToString();
        }

        /// <summary>The stock conversion's output rows without serials get barcodes, as the purchase voucher's rows do.</summary>
        public bool AddingBarcodesAtSavingForAccountOpeningStock(StockConversionViewModel viewModel, bool editMode)
        {
            barcodeInstNo = GetBarcodeInstNo();
            foreach (StockConversionOutputData row in viewModel._outputDataSource.Where(x => x.Product != null && x.Product.Id > 0 && x.ManualBarcode == 0 && x.RMADataSource.Count == 0))
            {
                int count = row.IsUnique == 1 ? (int)row.Qty : 1;
                for (int i = 0; i < count; i++)
                    row.RMADataSource.Add(new PrivoLia.TransactionsModel.RMAData { SerialNo = (++barcodeInstNo).ToString() });
            }
            return true;
        }

        /// <summary>As AddingBarcodesAtSaving, for the rows of the jewellery sales return.</summary>
        public bool AddingBarcodesAtSaving(DateTime date, CommonMstData branch, CommonMstData party, BarcodePolicyMstData barcodePolicy, List<PrivoLia.JewelleryModel.JewellerySalesInvoicesBodyData> printableBCList, bool editMode)
        {
            DataTable dt = new DBHelper().GetDataTable("select isnull(max(cast(Barcode as bigint)), 0) from dbo.UniqueAccountingBarcodes where isnumeric(Barcode) = 1 and len(Barcode) < 10", string.Empty);
            if (dt == null || dt.Rows.Count == 0)
                return false;
            barcodeInstNo = Convert.ToInt32(dt.Rows[0][0]);
            int length = barcodePolicy == null ? 0 : barcodePolicy.BarcodeLength;
            foreach (PrivoLia.JewelleryModel.JewellerySalesInvoicesBodyData row in printableBCList.Where(x => string.IsNullOrEmpty(x.Barcode)))
                row.Barcode = (++barcodeInstNo).ToString().PadLeft(length, '0');
            return true;
        }

        /// <summary>
        /// The jewellery purchase's serials left empty get the next numbers after the highest
        /// numeric barcode, as AddingBarcodesAtSavingForOpeningStock does for the opening stock.
        /// </summary>
        public bool AddingBarcodesAtSavingForJewelleryOpeningStock(PrivoLia.JewelleryOpeningStockViewModel viewModel, bool editMode)
        {
            DataTable dt = new DBHelper().GetDataTable("select isnull(max(cast(Barcode as bigint)), 0) from dbo.UniqueAccountingBarcodes where isnumeric(Barcode) = 1 and len(Barcode) < 10", string.Empty);
            if (dt == null || dt.Rows.Count == 0)
                return false;
            barcodeInstNo = Convert.ToInt32(dt.Rows[0][0]);
            int length = viewModel._headerData.BarcodePolicyData == null ? 0 : viewModel._headerData.BarcodePolicyData.BarcodeLength;
            foreach (PrivoLia.TransactionsModel.RMAData rma in viewModel._bodyDataSource.SelectMany(x => x.RMADataSource).Where(x => string.IsNullOrEmpty(x.SerialNo)))
                rma.SerialNo = (++barcodeInstNo).ToString().PadLeft(length, '0');
            return true;
        }

        /// <summary>The jewellery purchase's rows without a part number get PLU codes, as the opening stock's do.</summary>
        public void AutoGenerationOfPartNo2ForOpeningStock(PrivoLia.JewelleryOpeningStockViewModel viewModel)
        {
            long.TryParse(new MasterPropertiesHelper().GetProductMaxPLUCodeForAccountingNew(), out pluMaxInstNo);
            foreach (PrivoLia.JewelleryOpeningStockBodyData row in viewModel._bodyDataSource.Where(x => x.Product != null && x.Product.Id > 0 && string.IsNullOrEmpty(x.PartNo2)))
                row.PartNo2 = (++pluMaxInstNo).ToString();
        }
    }
}
