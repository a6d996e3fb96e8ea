/*
 * Builds a sub-window whose grid defines a select checkbox, voucher and customer details, product
 * attributes, quantity, rates, tax and net columns. The constructor first lays out an empty design
 * and applies the screen configuration saved for the logged-in user's role. It then creates the
 * window and sizes it. After that, AssignDynamicBody swaps in the real body definition from
 * CYRARELDuplicateBarcodeDesign and lays the grid out again. The configuration buttons return the
 * empty base design. GetConfigData rebuilds the whole window with the same branch, barcode and row
 * once a new configuration is accepted.
 */
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using ZendaVan.FusilDesigner;
using ZendaVan.Others;
using ZendaVan.BriroRen.Helpers;
using ZendaVan.BriroRen.Tool;
using ZendaVan.BriroRen.TransHelper;
using System;
using System.Windows;
using System.Windows.Controls;

namespace WelvoNo.Transactions
{
    public class RGFSRDuplicateBarcodesUC : FusilBaseTrans, IFSubWindowConfig
    {
        CustomGrid mainGrid = new CustomGrid();

        private FusilTransDesigner _dh;

        public FICustomWindow cwin;

        public CustomGrid mainGridPanel;

        public FusilTransProcess _oth = new FusilTransProcess();

        private FIDevExpHelper _dexph = new FIDevExpHelper();

        /// <summary>
        /// _branchId, _barcode and _rowData are kept so GetConfigData can construct a new window
        /// with the same arguments.
        /// </summary>
        long _branchId;
        string _barcode;
        
        FTransDynamicData _rowData;
        public RGFSRDuplicateBarcodesUC(long branchId,string barcode,FTransDynamicData rowData)
        {
            _barcode = barcode;
            _branchId = branchId;
            _rowData = rowData;
            _dh = new FusilTransDesigner(this);
            _configData = new CYRARELDuplicateBarcodeDesign().GetCYRARELDuplicateBarcodeCols();
            // The window is given the panel returned by MainGridProcess. The designer calls below
            // keep working on mainGrid and replace it with their results.
            mainGridPanel = _oth.MainGridProcess(mainGrid);
            mainGrid = _dh.BodyDesignProcess(_configData, mainGrid);
            // Applies the saved configuration for this screen and the user's role on top of the
            // design. It is applied again in AssignDynamicBody once the body definition has been
            // added.
            _configData = new FApplyScreenConfigHelper().ApplyConfiguration(Convert.ToInt32(FOtherTabs.CYRARELDuplicateBarcodes), TalleTor.Constants.LoginUserSession._userRoleId, _configData);
            cwin = new FICustomWindow(mainGridPanel, "OK", "Close", "Duplicate Barcodes Window", false, this);

            // A saved height or width of 0 falls back to 400 or 1000, so a configuration with
            // neither set opens the window at 1000 wide by 400 high.
            _configData = SetWindowHeightWidth(_configData);
            cwin.Height = _configData.WindowHeight;
            cwin.Width = _configData.WindowWidth;
         
          // Must run last, after _configData and mainGrid are set up above, because it reads the
          // existing Exchange body definition from _configData and removes its grid from mainGrid.
          AssignDynamicBody();
        }

        private FTransFeaturesData SetWindowHeightWidth(FTransFeaturesData configdata)
        {
            if (configdata.WindowHeight == 0) configdata.WindowHeight = 400;
            if (configdata.WindowWidth == 0) configdata.WindowWidth = 1000;
            return configdata;
        }
        private void AssignDynamicBody()
        {
             // Looks up the body definition under the Exchange tab name, the same name
             // GetDuplicateBarcodesBFD gives its BFD, so that a grid already built for it can be
             // taken out of mainGrid before the rebuild.
             BFD item = _fdh.GetBFD(FTabs.Exchange.ToString(), _configData);

             mainGrid = _dexph.RemoveDevBodyGrid(item.DevExpGC, mainGrid);
              // Clearing before the add keeps a single body definition. Without it, each call
              // would append another BFD beside the old ones.
              _configData.BfdList.Clear();
             new CYRARELDuplicateBarcodeDesign().GetDuplicateBarcodesBFD(_configData);

             // Applied again here so the saved per-role settings reach the columns just added. The
             // body is then laid out again with them.
             _configData = new FApplyScreenConfigHelper().ApplyConfiguration(Convert.ToInt32(FOtherTabs.CYRARELDuplicateBarcodes), TalleTor.Constants.LoginUserSession._userRoleId, _configData);
            
            mainGrid = _dh.BodyDesignProcess(_configData, mainGrid);
            
        }

        /// <summary>
        /// If AssignSubWindowConfiguration reports success, the current window closes and a new
        /// instance is built with the stored branch, barcode and row. The new settings then take
        /// effect through the normal constructor path. When it returns false, the open window stays
        /// as it is.
        /// </summary>
        public void GetConfigData(object sender)
        {
            if (new FConfigHelper().AssignSubWindowConfiguration(FOtherTabs.CYRARELDuplicateBarcodes, _configData, this))
            {
                cwin.Close();
                new RGFSRDuplicateBarcodesUC(_branchId, _barcode, _rowData);
            }
        }
        /// <summary>
        /// Both configuration entry points return the base design from
        /// GetCYRARELDuplicateBarcodeCols, which carries no body columns of its own.
        /// </summary>
        public override FTransFeaturesData GetTransConfigBtnClick(object sender)
        {
            return new CYRARELDuplicateBarcodeDesign().GetCYRARELDuplicateBarcodeCols();
        }
        public override FTransFeaturesData GetTransConfigRestoreClick(object sender)
        {
            return new CYRARELDuplicateBarcodeDesign().GetCYRARELDuplicateBarcodeCols();
        }
    }

    public struct CYRARELDuplicateBarcodeDesign
    {
        /// <summary>
        /// Returns a new FTransFeaturesData(0) with nothing added. In this code, the body columns
        /// come only from GetDuplicateBarcodesBFD.
        /// </summary>
        public FTransFeaturesData GetCYRARELDuplicateBarcodeCols()
        {
            FTransFeaturesData configData = new FTransFeaturesData(0);

            return configData;
        }

        /// <summary>
        /// Adds one BFD for the body tab, with a footer and no default row, holding the grid
        /// columns in display order. Because pos is pre-incremented, positions start at 1 for
        /// Select, reach 16 for the quantity column and end at 33 for Narration.
        /// </summary>
        internal void GetDuplicateBarcodesBFD(FTransFeaturesData configData)
        {
            BFD bfd = new BFD(1);

            bfd.TabName = "Exchange";
            bfd.RequiredFooter = 1;
            bfd.address = FTabs.Bodytab.ToString();
            bfd.DontRequiredDefaultRow = 1;
            int pos=0;
            bfd.bodyColsList.Add(GetSelect(++pos, bfd.address));
            bfd.bodyColsList.Add(GetVoucherNo(++pos, bfd.address));
            bfd.bodyColsList.Add(GetVoucherDate(++pos, bfd.address));
             bfd.bodyColsList.Add(GetTransId(++pos, bfd.address));
            bfd.bodyColsList.Add(GetCustId(++pos, bfd.address));
            bfd.bodyColsList.Add(GetCustName(++pos, bfd.address));
            // The mobile number column is passed as not required and read-only.
            bfd.bodyColsList.Add(GetCustMobileNo(++pos, bfd.address,false,true));
            bfd.bodyColsList.Add(new FIProduct(++pos, bfd.address).colData);
            bfd.bodyColsList.Add(new FIBrand(++pos, bfd.address, true, true).colData);
            bfd.bodyColsList.Add(new FICategory(++pos, bfd.address,  true, true).colData);
            bfd.bodyColsList.Add(new FISubCategory(++pos, bfd.address, true, true).colData);
            bfd.bodyColsList.Add(new FIType(++pos, bfd.address, true, true).colData);
            bfd.bodyColsList.Add(new FIColour(++pos, bfd.address, true, true).colData);
            bfd.bodyColsList.Add(new FISize(++pos, bfd.address, true, true).colData);
            bfd.bodyColsList.Add(new FIPartNo(++pos, bfd.address, true, true).colData);
            bfd.bodyColsList.Add(GetExQty(++pos, bfd.address));
            bfd.bodyColsList.Add(new FINLC(++pos, bfd.address, true).colData);
            bfd.bodyColsList.Add(new FIRate(++pos, bfd.address,  true).colData);
            bfd.bodyColsList.Add(new FIGross(++pos, bfd.address).colData);
            bfd.bodyColsList.Add(new FIMRP(++pos, bfd.address, true).colData);
            bfd.bodyColsList.Add(new FIDiscRate(++pos, bfd.address, true).colData);
            bfd.bodyColsList.Add(new FIDisc(++pos, bfd.address, true).colData);
            bfd.bodyColsList.Add(new FIGMD(++pos, bfd.address).colData);
            bfd.bodyColsList.Add(new FIAV(++pos, bfd.address).colData);
            bfd.bodyColsList.Add(new FICGSTRate(++pos, bfd.address).colData);
            bfd.bodyColsList.Add(new FICGST(++pos, bfd.address).colData);
            bfd.bodyColsList.Add(new FISGSTRate(++pos, bfd.address).colData);
            bfd.bodyColsList.Add(new FISGST(++pos, bfd.address).colData);
            bfd.bodyColsList.Add(new FIIGSTRate(++pos, bfd.address).colData);
            bfd.bodyColsList.Add(new FIIGST(++pos, bfd.address).colData);
            bfd.bodyColsList.Add(new FINet(++pos, bfd.address).colData);
            bfd.bodyColsList.Add(new FIBarcodes(++pos, bfd.address).colData);
            bfd.bodyColsList.Add(new FINarration(++pos, bfd.address).colData);

            configData.BfdList.Add(bfd);
            
        }

        /// <summary>
        /// Uses the Qty column name but is read-only, so the quantity is shown in this grid rather
        /// than edited, even though it is also marked required.
        /// </summary>
        private TransColumnPropertiesData GetExQty(int position, string address)
        {
            TransColumnPropertiesData tsc = new TransColumnPropertiesData
            {
                ColumnName = FCols.Qty.ToString(),
                DataType = FDataTypes.Decimal.ToString(),
                Position = position,
                Address = address,
                IsRequired = true,
                Caption = "Qty",
                IsReadOnly=true
            };
            return tsc;
        }
        
        /// <summary>
        /// First-column checkbox for picking rows, with the header checkbox kept off through
        /// DoNotEnableHeaderCheckBox.
        /// </summary>
        private TransColumnPropertiesData GetSelect(int position, string address)
        {
            TransColumnPropertiesData tsc = new TransColumnPropertiesData
            {
                ColumnName = UnHoldEnum.Select.ToString(),
                DataType = FDataTypes.FirstColumnCheckBox.ToString(),
                Position = position,
                Address = address,
                Caption = "Select",
                DoNotEnableHeaderCheckBox=true
            };
            return tsc;
        }
        private TransColumnPropertiesData GetVoucherNo(int position, string address)
        {
            TransColumnPropertiesData tsc = new TransColumnPropertiesData
            {
                ColumnName = FCols.VoucherCode.ToString(),
                DataType = FDataTypes.String.ToString(),
                Position = position,
                Address = address,
                Caption = "Voucher No",
                IsReadOnly=true
            };
            return tsc;
        }
        
        /// <summary>
        /// The voucher date is carried as a String column rather than a date type.
        /// </summary>
        private TransColumnPropertiesData GetVoucherDate(int position, string address)
        {
            TransColumnPropertiesData tsc = new TransColumnPropertiesData
            {
                ColumnName = UnHoldEnum.VoucherDate.ToString(),
                DataType = FDataTypes.String.ToString(),
                Position = position,
                Address = address,
                Caption = "Voucher Date",
                IsReadOnly = true
            };
            return tsc;
        }
        /// <summary>
        /// TransId, like the customer id below, is a hidden read-only column, so its value stays in
        /// each row without being displayed.
        /// </summary>
        private TransColumnPropertiesData GetTransId(int position, string address)
        {
            TransColumnPropertiesData tsc = new TransColumnPropertiesData
            {
                ColumnName = UnHoldEnum.TransId.ToString(),
                DataType = FDataTypes.String.ToString(),
                Position = position,
                Address = address,
                Caption = "TransId",
                IsReadOnly = true,
                IsHidden=true
            };
            return tsc;
        }
        
        private TransColumnPropertiesData GetBillValue(int position, string address)
        {
            TransColumnPropertiesData tsc = new TransColumnPropertiesData
            {
                ColumnName = UnHoldEnum.BillValue.ToString(),
                DataType = FDataTypes.Amount.ToString(),
                Position = position,
                Address = address,
                Caption = "Bill Value",
                IsReadOnly = true
            };
            return tsc;
        }
        private TransColumnPropertiesData GetCustId(int position, string address)
        {
            TransColumnPropertiesData tsc = new TransColumnPropertiesData
            {
                ColumnName = UnHoldEnum.CustId.ToString(),
                DataType = FDataTypes.Integer.ToString(),
                Position = position,
                Address = address,
                Caption = "Customer Id",
                IsReadOnly = true,
                IsHidden = true
            };
            return tsc;
        }
         private TransColumnPropertiesData GetCustName(int position, string address)
        {
            TransColumnPropertiesData tsc = new TransColumnPropertiesData
            {
                ColumnName = UnHoldEnum.CustName.ToString(),
                DataType = FDataTypes.String.ToString(),
                Position = position,
                Address = address,
                Caption = "Customer Name",
                IsReadOnly = true
            };
            return tsc;
        }
         /// <summary>
         /// The caller decides whether the column is required and read-only. Enter key handling is
         /// turned off for this column through DisableEnterKey.
         /// </summary>
         private TransColumnPropertiesData GetCustMobileNo(int position, string address,bool isRequred,bool isReadonly )
        {
            TransColumnPropertiesData tsc = new TransColumnPropertiesData
            {
                ColumnName = UnHoldEnum.CustMobileNo.ToString(),
                DataType = FDataTypes.String.ToString(),
                Position = position,
                Address = address,
                Caption = "Mobile No",
                IsRequired = isRequred,
                IsReadOnly =isReadonly,
                DisableEnterKey=true
            };
            return tsc;
        }
        

    }
}
