/*
 * Shows a modal window that reads a product's weight from a serial-port scale into a Weight field.
 * The constructor builds the layout from SplitableProductTransDesign and overlays the
 * role-specific saved screen configuration. It copies the product id from the caller's row, reads
 * the weight, and then blocks in ShowDialog. Pressing Enter while leaving the Weight field, or
 * clicking OK, sets cwin.OKClicked and closes the window. The Get Weight button reads the scale
 * again. Saving the sub-window configuration closes the window and opens a fresh one.
 */
using GarlaRex.ControlFactory;
using GarlaRex.Rules;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using ZensaTro.Enums;
using ZendaVan;
using ZendaVan.LandevelDesigner;
using ZendaVan.BriroRen.Helpers;
using ZendaVan.BriroRen.Tool;
using ZendaVan.BriroRen.TransHelper;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;


namespace ZensaTro.Transactions
{
    public class SMSplitableProductWeightWindow : LandevelBaseTrans, IFSubWindowConfig
    {
        LandevelTransDesigner _dh;
        CustomGrid mainGrid;
        public FTransFeaturesData _configData;
        public FICustomWindow cwin;
        public CustomGrid mainGridPanel;
        public LandevelTransProcess _oth;

        private FTransDynamicData _rowData;
        /// <summary>
        /// Replaced on every QtyGetting call, so it refers to the most recent scale read.
        /// </summary>
        SerialPortWeightMachineHelper sph;


        public SMSplitableProductWeightWindow(FTransDynamicData rowData)
        {
            _rowData = rowData;

            _dh = new LandevelTransDesigner(this);
            mainGrid = new CustomGrid();


            _configData = new SplitableProductTransDesign().GetSptblProductCols();
            // The saved configuration is looked up by this screen's id and the logged-in user's
            // role id, and replaces the default design.
            _configData = new FApplyScreenConfigHelper().ApplyConfiguration((int)FOtherTabs.SptblAndPortHoldingWeightGetting, TalleTor.Constants.LoginUserSession._userRoleId, _configData);

            // The header is designed into mainGrid before MainGridProcess wraps it. The body is
            // added afterwards to the same grid.
            _dh.GetHeaderDesignProcess(_configData, mainGrid);
            mainGridPanel = _oth.MainGridProcess(mainGrid);

            mainGrid = _dh.BodyDesignProcess(_configData, mainGrid);

            // Copies the product id from the caller's row so the read-only Product field shows
            // which product is being weighed.
            _configData._headerData.AssignKeyValue(FCols.po_ProductId.ToString(), rowData.GetCMDTValue(FCols.po_ProductId.ToString()));
            // The scale is read before the window is shown, so the window opens with a weight
            // already filled in.
            GetProductWeight();

            cwin = new FICustomWindow(mainGridPanel, "OK", "Close", "Product Weight", false, this);
            cwin._ButtonOkClickEvent += cwin__ButtonOkClickEvent;
            cwin.Loaded += cwin_Loaded;
            _configData = SetWindowHeightWidth(_configData);
            cwin.Height = _configData.WindowHeight;
            cwin.Width = _configData.WindowWidth;
            // ShowDialog blocks, so the constructor returns only after the window closes. At that
            // point cwin.OKClicked and _configData hold the outcome.
            cwin.ShowDialog();
        }

        private void cwin_Loaded(object sender, RoutedEventArgs e)
        {
            new FControlsFocusHelper().ScreenOpenFirstControlGotFocus(_configData);
        }

        private void cwin__ButtonOkClickEvent(object sender, RoutedEventArgs e)
        {
            // OKClicked is set before Close so the flag is already true when ShowDialog returns.
            cwin.OKClicked = true;
            cwin.Close();
        }


        FTransFeaturesData SetWindowHeightWidth(FTransFeaturesData configdata)
        {
            // Only zero values are replaced, so saved sizes are kept. For example, 0×0 becomes 130
            // high and 300 wide.
            if (configdata.WindowHeight == 0) configdata.WindowHeight = 130;
            if (configdata.WindowWidth == 0) configdata.WindowWidth = 300;
            return configdata;
        }

        /// <summary>
        /// Only header columns, whose address starts with "H", are handled, and only for po_Qty.
        /// Always returns 0.
        /// </summary>
        public override int LostKeyboardFocus(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData)
        {
            if (columnData != null)
            {
                if (columnData.Address.StartsWith("H"))
                {
                    var bfd = _fdh.GetBFD(FTabs.B.ToString(), _configData);

                    switch (columnData.ColumnName)
                    {
                        case "po_Qty":
                            QtyFillEnterClickProcess();
                            break;
                    }

                }
            }
            return 0;
        }

        void QtyFillEnterClickProcess()
        {
            // IsKeyDown checks the key state at the moment focus is lost. Leaving the field with
            // Enter closes the window as OK, while Tab or a mouse click does not.
            if (Keyboard.IsKeyDown(Key.Return))
            {
                cwin.OKClicked = true;
                cwin.Close();
            }

        }

        public override int ButtonProcess(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData)
        {
            if (columnData != null)
            {
                var bfd = _fdh.GetBFD(FTabs.B.ToString(), _configData);
                if (columnData.Address.StartsWith("H"))
                {
                    switch (columnData.ColumnName)
                    {
                        // Reads the scale again and overwrites the Weight field.
                        case "GetWeight":
                            GetProductWeight();
                            break;

                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// At most two reads are made. If the second read also yields 0, the field stays 0.
        /// </summary>
        private void GetProductWeight()
        {
            QtyGetting();
            if (_configData._headerData.GetDecimalTValue(FCols.po_Qty.ToString()) == 0)
            {
                QtyGetting();
            }
        }

        private void QtyGetting()
        {
            string qtyStr = string.Empty;


            // A new helper is made for each read, and its qtyStr is taken right after
            // construction. The trim lengths come from that same helper's portdata.
            sph = new SerialPortWeightMachineHelper();
            qtyStr = sph.qtyStr;
            _configData._headerData.AssignKeyValue(FCols.po_Qty.ToString(), ConvertStringToQty(qtyStr, sph.portdata.PrefixRemoveLength, sph.portdata.SuffixRemoveLength));
        }

        /// <summary>
        /// Worked example: "AB12.50KG" with prifix 2 and sufix 2 is lowercased to "ab12.50kg".
        /// Substring(2) gives "12.50kg", Remove(7) gives "12.50", and the result is 12.50. A null
        /// or empty string, or anything unparsable, gives 0. A trim is skipped when the string is
        /// shorter than its count.
        /// </summary>
        decimal ConvertStringToQty(string qtyStr, int prifix, int sufix)
        {
            decimal wqty = new decimal();
            try
            {
                if (!string.IsNullOrEmpty(qtyStr))
                {
                    qtyStr = qtyStr.ToLower();
                    try
                    {
                        if (prifix > 0)
                        {
                            if (qtyStr.Length >= prifix)
                                qtyStr = qtyStr.Substring(prifix);
                        }

                        if (sufix > 0)
                        {
                            if (qtyStr.Length >= sufix)
                                qtyStr = qtyStr.Remove(qtyStr.Length - (sufix));
                        }
                    }
                    catch { }
                }

                // TryParse uses the current culture's number format and sets wqty to 0 when
                // parsing fails.
                decimal.TryParse(qtyStr, out wqty);
            }
            catch { }

            return wqty;
        }

        /// <summary>
        /// After the configuration is saved, a new window is built with the same row. Its
        /// constructor shows that window modally again, and afterwards this object takes over the
        /// new window's config and window references.
        /// </summary>
        public void GetConfigData(object sender)
        {
            if (new FConfigHelper().AssignSubWindowConfiguration(FOtherTabs.SptblAndPortHoldingWeightGetting, _configData, this))
            {
                cwin.Close();
                SMSplitableProductWeightWindow reopened = new SMSplitableProductWeightWindow(_rowData);
                this._configData = reopened._configData;
                this.cwin = reopened.cwin;
            }
        }

        /// <summary>
        /// Returns the plain default design, without the role configuration or window size.
        /// </summary>
        public override FTransFeaturesData GetTransConfigBtnClick(object sender)
        {
            return new SplitableProductTransDesign().GetSptblProductCols();
        }

        public override FTransFeaturesData GetTransConfigRestoreClick(object sender)
        {
            // The restored design gets the 130×300 fallback size, matching what the constructor
            // applies.
            FTransFeaturesData _configData = new SplitableProductTransDesign().GetSptblProductCols();
            _configData = SetWindowHeightWidth(_configData);

            return _configData;
        }
    }

    public struct SplitableProductTransDesign
    {
        /// <summary>
        /// The argument is ignored; the constructor only exists to allow `new
        /// SplitableProductTransDesign(x)`.
        /// </summary>
        public SplitableProductTransDesign(object iContextMenu)
        {

        }

        /// <summary>
        /// Produces a single header section H1 with three columns at positions 0–2: the read-only
        /// product, the weight (po_Qty) and the Get Weight button. There is no body section.
        /// </summary>
        public FTransFeaturesData GetSptblProductCols()
        {
            FTransFeaturesData _selPanelConfigData = new FTransFeaturesData() { DefaultVS = FTransDefaultValueStates.POSHold.ToString() };

            HFD fid0 = new HFD() { MaxHeaderHeight = 200, GridLength = 100, address = FTabs.H1.ToString(), RowDefinitions = 0, ColumnDefinitions = 0 };
            _selPanelConfigData.HeaderColsList.Add(SplitableProduct(_selPanelConfigData.HeaderColsList.Count(), fid0.address));
            _selPanelConfigData.HeaderColsList.Add(SplitableQty(_selPanelConfigData.HeaderColsList.Count(), fid0.address));
            _selPanelConfigData.HeaderColsList.Add(GetWeight(_selPanelConfigData.HeaderColsList.Count(), fid0.address));

            _selPanelConfigData.HfdList.Add(fid0);
            return _selPanelConfigData;
        }



        TransColumnPropertiesData SplitableProduct(int position, string address)
        {
            return new TransColumnPropertiesData { ColumnName = FCols.po_ProductId.ToString(), DataType = FDataTypes.SptblProduct.ToString(), MstTypeGroup = new PrivoLia.MstType { Id = Convert.ToInt64(MstTypeGroups.Products) }, Width = 200, Position = position, Address = address, IsReadOnly = true, Caption = "Product" };
        }

        TransColumnPropertiesData SplitableQty(int position, string address)
        {
            // The po_Qty name is the key that LostKeyboardFocus matches and QtyGetting writes, so
            // it must stay in step with those methods.
            return new TransColumnPropertiesData { ColumnName = FCols.po_Qty.ToString(), DataType = FDataTypes.Qty.ToString(), Position = position, Address = address, Width = 100, Caption = "Weight" };
        }

        TransColumnPropertiesData GetWeight(int position, string address)
        {
            // The GetWeight enum name must equal the "GetWeight" case label in ButtonProcess for
            // the button to do anything.
            return new TransColumnPropertiesData { ColumnName = SMColsNames.GetWeight.ToString(), DataType = FDataTypes.Button.ToString(), Position = position, Address = address, Width = 100, Caption = "Get Weight" };
        }



    }
}
