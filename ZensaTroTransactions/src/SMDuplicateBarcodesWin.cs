/*
 * Shows a sub-window whose grid lists voucher lines: voucher, customer, product, quantity, price,
 * tax and barcode columns. The layout is built from column designs that role-based screen
 * configuration can override. The constructor designs a default body, wraps the grid panel in an
 * OK/Close window sized from configuration, and then swaps in the duplicate-barcode body through
 * AssignDynamicBody. SMDuplicateBarcodeDesign supplies both the default feature data and the
 * single body definition with its column list. Saving new sub-window configuration closes the
 * window and runs the constructor again with the same arguments, so the whole design sequence
 * repeats.
 */
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using ZendaVan.LandevelDesigner;
using ZendaVan.Others;
using ZendaVan.BriroRen.Helpers;
using ZendaVan.BriroRen.Tool;

namespace ZensaTro.Transactions
{
    public class SMDuplicateBarcodesWin : LandevelBaseTrans, IFSubWindowConfig
    {
        CustomGrid mainGrid;
        LandevelTransDesigner _dh;
        public FICustomWindow cwin;
        public CustomGrid mainGridPanel;
        public LandevelTransProcess _oth;
        FIDevExpHelper _dexph;
        /// <summary>
        /// Branch, barcode and row data are kept so that GetConfigData can rebuild the window with
        /// the same arguments.
        /// </summary>
        private long _branchId;
        private string _barcode;
        private FTransDynamicData _rowData;

        /// <summary>
        /// Steps run in a fixed order. The designer and feature data must exist before the body is
        /// designed, and the window must exist before it is sized.
        /// </summary>
        public SMDuplicateBarcodesWin(long branchId, string barcode, FTransDynamicData rowData)
        {
            _barcode = barcode;
            _branchId = branchId;
            _rowData = rowData;
            mainGrid = new CustomGrid();
            // Designing Default
            _dh = new LandevelTransDesigner(this);
            // Starts from the default feature data that the design struct builds. The configure
            // and restore handlers return the same default.
            _configData = new SMDuplicateBarcodeDesign().GetCYRARELDuplicateBarcodeCols();
            // The grid panel is derived from the grid before any body design. The window below
            // hosts this panel, not the grid itself.
            mainGridPanel = _oth.MainGridProcess(mainGrid);
            mainGrid = _dh.BodyDesignProcess(_configData, mainGrid);
            // Overlays the saved configuration for the duplicate-barcode screen and the logged-in
            // user's role onto the default design.
            _configData = new FApplyScreenConfigHelper().ApplyConfiguration((int)FOtherTabs.DuplicateBarcode, TalleTor.Constants.LoginUserSession._userRoleId, _configData); ;
            cwin = new FICustomWindow(this.mainGridPanel, "OK", "Close", "Duplicate Barcodes Window", false, this);
            // A height or width left at zero in configuration is replaced by a default before the
            // window is sized.
            _configData = SetWindowHeightWidth(_configData);
            cwin.Height = _configData.WindowHeight;
            cwin.Width = _configData.WindowWidth;
            // Runs last. It removes the default transaction-barcodes body from the grid and
            // designs the duplicate-barcode body in its place.
            AssignDynamicBody();
        }
        /// <summary>
        /// Treats zero as "not configured". For example, a stored height of 0 and width of 800
        /// gives a 400 by 800 window. Non-zero values pass through unchanged.
        /// </summary>
        private FTransFeaturesData SetWindowHeightWidth(FTransFeaturesData configdata)
        {
            if (configdata.WindowHeight == 0)
                configdata.WindowHeight = 400;
            if (configdata.WindowWidth == 0)
                configdata.WindowWidth = 1000;

            return configdata;
        }

        private void AssignDynamicBody()
        {                                                       
            // The transaction-barcodes body definition is looked up in the current feature data.
            // This happens before BfdList is cleared below, because the lookup is handed that same
            // data.
            BFD bfdData = _fdh.GetBFD(FTabs.TransactionBarcodes.ToString(), _configData);
            // Takes that body's DevExpress grid out of the main grid so the new body is not
            // designed on top of it.
            mainGrid = _dexph.RemoveDevBodyGrid(bfdData.DevExpGC, mainGrid);
            // Clearing the list leaves only the duplicate-barcode body, which is added next, in
            // the feature data.
            _configData.BfdList.Clear();
            new SMDuplicateBarcodeDesign().GetDuplicateBarcodesBFD(_configData);
            // Role configuration is applied again because the body list was rebuilt after the
            // first application in the constructor.
            _configData = new FApplyScreenConfigHelper().ApplyConfiguration((int)FOtherTabs.DuplicateBarcode, TalleTor.Constants.LoginUserSession._userRoleId, _configData);
            mainGrid = _dh.BodyDesignProcess(_configData, mainGrid);
        }
        /// <summary>
        /// Called when sub-window configuration is saved. Nothing changes unless the helper reports
        /// that configuration was assigned.
        /// </summary>
        public void GetConfigData(object sender)
        {
            if (new FConfigHelper().AssignSubWindowConfiguration(FOtherTabs.DuplicateBarcode, _configData, this))
            {
                // The open window is closed first. The new instance then builds a fresh window
                // whose design reads the just-saved configuration.
                cwin.Close();
                new SMDuplicateBarcodesWin(_branchId, _barcode, _rowData);
            }
        }
        
        /// <summary>
        /// Returns a fresh default design rather than the current one, so configuration starts from
        /// the unmodified layout.
        /// </summary>
        public override FTransFeaturesData GetTransConfigBtnClick(object sender)
        {
            FTransFeaturesData BodyData;
            BodyData = new SMDuplicateBarcodeDesign().GetCYRARELDuplicateBarcodeCols();            
            return BodyData;
        }

        /// <summary>
        /// Restore returns the same fresh default as the configure handler, so restoring discards
        /// role overrides in the returned data.
        /// </summary>
        public override FTransFeaturesData GetTransConfigRestoreClick(object sender)
        {
            FTransFeaturesData BodyData;            
            BodyData = new SMDuplicateBarcodeDesign().GetCYRARELDuplicateBarcodeCols();
            return BodyData;
        }
    }

    /// <summary>
    /// Holds no state. Each call builds new objects, so a default instance can be created wherever
    /// a design is needed.
    /// </summary>
    public struct SMDuplicateBarcodeDesign
    {
        /// <summary>
        /// Returns new feature data built with 0. Window height and width are therefore read as
        /// zero later unless configuration sets them.
        /// </summary>
        public FTransFeaturesData GetCYRARELDuplicateBarcodeCols()
        {
            return new FTransFeaturesData(0);
        }

        /// <summary>
        /// Appends one body definition with its full column list to the given feature data. Callers
        /// clear BfdList first, so it ends up the only entry.
        /// </summary>
        internal void GetDuplicateBarcodesBFD(FTransFeaturesData configData)
        {
            BFD bfd = new BFD(1);
            bfd.TabName = "Exchange";
            // A footer row is required. A default empty row is marked as not required, so the grid
            // starts with only the rows it is given.
            bfd.RequiredFooter = (int)FRequired.Yes;
            bfd.address = FTabs.Exchange.ToString();
            bfd.DontRequiredDefaultRow = (int)FRequired.Yes;
            // Positions come from the pre-increment, so the first column (Select) is 1. The order
            // of Add calls is the display order, and the last column (Narration) is 36.
            int i = 0;
            // Boolean select column, with the header check box left enabled.
            bfd.bodyColsList.Add(GetSelect(++i, bfd.address)); 
            // The Voucher No column is bound to FCols.TransId, while the hidden column added two
            // lines below binds UnHoldEnum.transID. Any change must keep these two names apart.
            bfd.bodyColsList.Add(GetVoucherNo(++i, bfd.address));
            bfd.bodyColsList.Add(GetVoucherDate(++i, bfd.address));
            bfd.bodyColsList.Add(GetTransId(++i, bfd.address));
            bfd.bodyColsList.Add(GetCustId(++i, bfd.address));
            // The customer id, name and mobile number columns are all hidden, so they carry data
            // without taking grid space.
            bfd.bodyColsList.Add(GetCustName(++i, bfd.address, hidden: true));
            // Arguments read as not required, read-only and hidden, in that order.
            bfd.bodyColsList.Add(GetCustMobileNo(++i, bfd.address, false, true, true));
            bfd.bodyColsList.Add(new FIProduct(++i, bfd.address).colData);
            // Brand through style number are read-only hidden product attributes placed after the
            // visible product column.
            bfd.bodyColsList.Add(new FIBrand(++i, bfd.address, isReadOnly: true, isHidden: true).colData);
            bfd.bodyColsList.Add(new FICategory(++i, bfd.address, isReadOnly: true, isHidden: true).colData);
            bfd.bodyColsList.Add(new FISubCategory(++i, bfd.address, isReadOnly: true, isHidden: true).colData);
            bfd.bodyColsList.Add(new FIType(++i, bfd.address, isReadOnly: true, isHidden: true).colData);
            bfd.bodyColsList.Add(new FIColour(++i, bfd.address, isReadOnly: true, isHidden: true).colData);
            bfd.bodyColsList.Add(new FISize(++i, bfd.address, isReadOnly: true, isHidden: true).colData);
            bfd.bodyColsList.Add(new FIPartNo(++i, bfd.address, isReadOnly: true, isHidden: true).colData);
            bfd.bodyColsList.Add(new FIDesignNo(++i, bfd.address, isReadOnly: true, isHidden: true).colData);
            bfd.bodyColsList.Add(new FIStyleNo(++i, bfd.address, isReadOnly: true, isHidden: true).colData);
            bfd.bodyColsList.Add(new FIQty(++i, bfd.address).colData);
            bfd.bodyColsList.Add(new FINLC(++i, bfd.address, true).colData);
            bfd.bodyColsList.Add(new FIRate(++i, bfd.address, true).colData);
            bfd.bodyColsList.Add(new FIRSP(++i, bfd.address, true).colData);
            bfd.bodyColsList.Add(new FIGross(++i, bfd.address).colData);
            bfd.bodyColsList.Add(new FIMRP(++i, bfd.address, true).colData);
            bfd.bodyColsList.Add(new SMRSPDiscRate(++i, bfd.address, true, false).colData);
            bfd.bodyColsList.Add(new SMRSPDisc(++i, bfd.address, true).colData);
            bfd.bodyColsList.Add(new FIGMD(++i, bfd.address).colData);
            bfd.bodyColsList.Add(new FIAV(++i, bfd.address).colData);
            bfd.bodyColsList.Add(new FICGSTRate(++i, bfd.address).colData);
            bfd.bodyColsList.Add(new FICGST(++i, bfd.address).colData);
            bfd.bodyColsList.Add(new FISGSTRate(++i, bfd.address).colData);
            bfd.bodyColsList.Add(new FISGST(++i, bfd.address).colData);
            bfd.bodyColsList.Add(new FIIGSTRate(++i, bfd.address).colData);
            bfd.bodyColsList.Add(new FIIGST(++i, bfd.address).colData);
            bfd.bodyColsList.Add(new FINet(++i, bfd.address).colData);
            bfd.bodyColsList.Add(new FIBarcodes(++i, bfd.address).colData);
            bfd.bodyColsList.Add(new FINarration(++i, bfd.address).colData);            
            // Adding to BfdList is the only effect. The BFD is not returned.
            configData.BfdList.Add(bfd);
        }
        
        /// <summary>
        /// Builds a required, read-only float column captioned Qty on the ExQty field.
        /// </summary>
        private TransColumnPropertiesData GetExQty(int position, string address)
        {
            TransColumnPropertiesData colData = new TransColumnPropertiesData
            {
                ColumnName = FCols.ExQty.ToString(),
                DataType = FDataTypes.DFloat.ToString(),
                Position = position,
                Address = address,
                IsRequired = true,
                Caption = "Qty",
                IsReadOnly = true
            };
            return colData;
        }

        /// <summary>
        /// The header check box flag is set false, so the header can toggle every row's selection.
        /// </summary>
        private TransColumnPropertiesData GetSelect(int position, string address)
        {
            TransColumnPropertiesData colData = new TransColumnPropertiesData
            {
                ColumnName = UnHoldEnum.Select.ToString(),
                DataType = FDataTypes.DBoolean.ToString(),
                Position = position,
                Address = address,
                Caption = "Select",
                DoNotEnableHeaderCheckBox = false
            };
            return colData;
        }

        private TransColumnPropertiesData GetVoucherNo(int position, string address)
        {
            TransColumnPropertiesData colData = new TransColumnPropertiesData
            {
                ColumnName = FCols.TransId.ToString(),
                DataType = FDataTypes.DString.ToString(),
                Position = position,
                Address = address,
                Caption = "Voucher No",
                IsReadOnly = true
            };
            return colData;
        }

        private TransColumnPropertiesData GetVoucherDate(int position, string address)
        {
            TransColumnPropertiesData colData = new TransColumnPropertiesData
            {
                ColumnName = UnHoldEnum.transDate.ToString(),
                DataType = FDataTypes.DString.ToString(),
                Position = position,
                Address = address,
                Caption = "Voucher Date",
                IsReadOnly = true
            };
            return colData;
        }

        /// <summary>
        /// The hidden, read-only voucher identifier column that sits beside the visible Voucher No.
        /// </summary>
        private TransColumnPropertiesData GetTransId(int position, string address)
        {
            TransColumnPropertiesData colData = new TransColumnPropertiesData
            {
                ColumnName = UnHoldEnum.transID.ToString(),
                DataType = FDataTypes.DString.ToString(),
                Position = position,
                Address = address,
                Caption = "TransId",
                IsReadOnly = true,
                IsHidden = true,
            };
            return colData;
        }

        /// <summary>
        /// Builds a read-only decimal Bill Value column.
        /// </summary>
        private TransColumnPropertiesData GetBillValue(int position, string address)
        {
            TransColumnPropertiesData colData = new TransColumnPropertiesData
            {
                ColumnName = UnHoldEnum.BillValue.ToString(),
                DataType = FDataTypes.DDecimal.ToString(),
                Position = position,
                Address = address,
                Caption = "Bill Value",
                IsReadOnly = true
            };
            return colData;
        }

        private TransColumnPropertiesData GetCustId(int position, string address)
        {
            TransColumnPropertiesData colData = new TransColumnPropertiesData
            {
                ColumnName = UnHoldEnum.CustomerId.ToString(),
                DataType = FDataTypes.DLong.ToString(),
                Position = position,
                Address = address,
                Caption = "Customer Id",
                IsReadOnly = true,
                IsHidden = true
            };

            return colData;
        }

        private TransColumnPropertiesData GetCustName(int position, string address, bool hidden)
        {
            TransColumnPropertiesData colData = new TransColumnPropertiesData
            {
                ColumnName = UnHoldEnum.CustomerName.ToString(),
                DataType = FDataTypes.DString.ToString(),
                Position = position,
                Address = address,
                Caption = "Customer Name",
                IsHidden = hidden,
                IsReadOnly = true
            };
            return colData;
        }

        /// <summary>
        /// Required, read-only and hidden are all left to the caller. Enter is disabled on this
        /// column regardless of those flags.
        /// </summary>
        private TransColumnPropertiesData GetCustMobileNo(int position, string address, bool isRequred, bool isReadonly, bool isHidden)
        {
            TransColumnPropertiesData colData = new TransColumnPropertiesData
            {
                ColumnName = UnHoldEnum.MobileNo.ToString(),
                DataType = FDataTypes.DString.ToString(),
                Position = position,
                Address = address,
                Caption = "Mobile No",
                IsRequired = isRequred,
                IsReadOnly = isReadonly,
                IsHidden = isHidden,
                DisableEnterKey = true,
            };
            return colData;
        }


    }
}
