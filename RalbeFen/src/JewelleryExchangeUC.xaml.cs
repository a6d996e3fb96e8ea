/*
 * Collects the jewellery items a customer brings back for exchange, as rows of
 * JewelleryExchangeData bound to the dgBody grid through _bodyDataSource, and shows them in their
 * own OK/Cancel window. Rows come from three places: the caller's collection at construction, a
 * bill number whose sold lines are fetched after an exchange-period check, and a scanned barcode
 * whose matches the user picks in a JewelleryBarcodeWindowUC dialog. Bill and barcode lookups send
 * an XML request through DataConnHelper and parse the XML string it returns into rows. In edit
 * mode, OK and row deletion first check that stock can cover the quantity change. Deleted rows are
 * collected in _editedExchangeList in both modes.
 */
using PrivoLia.JewelleryModel;
using GarlaRex;
using GarlaRex.Helpers;
using GarlaRex.Masters;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using RalbeFen.Jewellery;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;
using Window = GarlaRex.ControlFactory.CustomWindow;
using GarlaRex.ControlFactory;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for JewelleryExchangeUC.xaml
    /// </summary>
    public partial class JewelleryExchangeUC : UserControl
    {
        ListHelper lh;
        /// <summary>
        /// Transaction date passed in by the caller; it is the reference point for the
        /// exchange-period day count and is sent as the Date attribute in barcode lookups.
        /// </summary>
        DateTime dt1;
        ConfigurationHelper ch ;
        DataConnHelper dch;
        /// <summary>
        /// Storage bin the exchange is booked against; it filters barcode matches and stock
        /// balances, and a value of 0 makes GetBalanceByBranchAndLocation return 0.
        /// </summary>
        long storageBinId = 0;
        /// <summary>
        /// When false, bill lookups skip the exchange-day limit and send a request element with no
        /// attributes.
        /// </summary>
        bool isPOSWithFinancialPosting = true;
        /// <summary>
        /// Switches OK and delete handling over to the stock check in
        /// EditModeExchangingBarcodeVlidation.
        /// </summary>
        bool _editMode = false;
        /// <summary>
        /// Filled by ApplyingAdvancedBodyConfiguration through a ref argument, so it must exist
        /// before ApplyingConfiguration runs.
        /// </summary>
        Dictionary<string, string> userRequiredBodyDict;
        public Window _cwin;
        BarcodesValidationHelper bvh;
        /// <summary>
        /// Grid rows; the DataGrid is bound to this collection, so adding, removing or clearing it
        /// updates the display directly.
        /// </summary>
        public ObservableCollection<JewelleryExchangeData> _bodyDataSource;
        /// <summary>
        /// Receives every row removed through the delete menu, in either mode, so the caller can
        /// see what was taken out.
        /// </summary>
        public List<JewelleryExchangeData> _editedExchangeList;
        MSGHelper msh;
        VoucherSeriesNoDisplayHelper vsd;

        /// <summary>
        /// Sets up the helpers and the hosting window at 1000 by 600 and loads the caller's rows
        /// into a new collection, so later adds and removals in the grid leave the caller's
        /// collection unchanged.
        /// </summary>
        public JewelleryExchangeUC(ObservableCollection<JewelleryExchangeData> exchangeDataSoure, DateTime dt, long binId, bool POSWithFinancialPosting, bool editMode)
        {
            InitializeComponent();
            storageBinId= binId;
            isPOSWithFinancialPosting=POSWithFinancialPosting;
            _editMode=editMode;
            _cwin = new Window(this, "Ok", "Cancel", "Exchange");
            this._cwin.Width = 1000;
            this._cwin.Height = 600;
            dt1 = dt;
            lh = new ListHelper();
            msh = new MSGHelper();
            ch = new ConfigurationHelper();
            dch = new DataConnHelper();
            bvh = new BarcodesValidationHelper(); ;
            vsd=new VoucherSeriesNoDisplayHelper();
            _bodyDataSource = new ObservableCollection<JewelleryExchangeData>();
            _editedExchangeList=new List<JewelleryExchangeData>();
            // An empty source leaves the grid empty; a non-empty one is appended item by item.
            if (exchangeDataSoure.Count > 0)
            {
                AssignExchangeBodyDataSource(exchangeDataSoure);
            }
            
            txtBarcode.KeyDown += txtBarcode_KeyDown;
            txtBillNo.KeyDown += txtBillNo_KeyDown;
            dgBody.ItemsSource = _bodyDataSource;
            userRequiredBodyDict = new Dictionary<string, string>();
            dgBody.LoadingRow+=dgBody_LoadingRow;

            // With the window's built-in OK close turned off, btnOk_Click alone decides whether
            // the window closes and sets OKClicked.
            this._cwin.isOkClickEventDisabled = true;
            this._cwin.btnOk.Click += new RoutedEventHandler(btnOk_Click);
            
            // Runs after InitializeComponent and after userRequiredBodyDict is created, since it
            // reshapes wpHeader and dgBody and writes into that dictionary.
            ApplyingConfiguration();
            DisableGSTName();
        }
        /// <summary>
        /// When the login option is set, the two tax columns are relabelled as VAT; otherwise the
        /// headers from the XAML stay.
        /// </summary>
        private void DisableGSTName()
        {
            if (LoginUserOptions.DisableGSTName == true)
            {
                dgtcVATRate.Header = "VAT Rate";
                dgtcVAT.Header = "VAT";
            }
        }

        /// <summary>
        /// Reads the saved layout for the "Jewellery Sales Exchange" window; with no saved
        /// configuration the control keeps its default header fields and grid columns.
        /// </summary>
        private void ApplyingConfiguration()
        {
            XElement appliedConfiguration = this.ch.GetApplyingConfiguraionXElementForCustomWindows("Jewellery Sales Exchange");
            if (appliedConfiguration != null)
            {
                foreach (XElement section in appliedConfiguration.Elements())
                {
                    // A Header section lays out fields in wpHeader using a blank
                    // JewelleryExchangeData as the template, and a Body section configures dgBody
                    // columns; other section names are ignored.
                    if (section.Name.ToString().Equals("Header"))
                    {
                        List<XElement> hdList = section.Elements().ToList();
                        this.ch.GetMasterNameAndConfigValuesAfterConfiguration(hdList, new JewelleryExchangeData(), this.wpHeader);
                    }
                    else if (section.Name.ToString().Equals("Body"))
                    {
                        this.ch.ApplyingAdvancedBodyConfiguration(this.dgBody, null, null, section, ref this.userRequiredBodyDict);
                    }
                }
            }
        }

        /// <summary>
        /// Closes the window with OKClicked set when the rows are acceptable. An empty grid closes
        /// at once in both modes. Otherwise at least one row must have Qty above zero, or an error
        /// is shown and the window stays open.
        /// </summary>
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            // In edit mode each positive-quantity row must also pass
            // EditModeExchangingBarcodeVlidation; the loop stops at the first failure, so one
            // failing row keeps the window open. Rows with Qty 0 are not checked.
            if (_editMode == true)
            {
                bool canOk = false;
                if (_bodyDataSource != null && _bodyDataSource.Count > 0)
                {
                    List<JewelleryExchangeData> data = _bodyDataSource.Where(x => x.Qty > 0).ToList();
                    if (data != null && data.Count > 0)
                    {
                        foreach (JewelleryExchangeData dataNew in data)
                        {
                            if (EditModeExchangingBarcodeVlidation(dataNew))
                            {
                                canOk = true;
                            }
                            else
                            {
                                canOk = false;
                                break;
                            }
                        }
                    }
                    else
                    {
                        canOk = false;
                        this.msh.MessageBox(MessageType.Error, "Qty should be greater than zero.");
                    }
                    if (canOk)
                    {
                        this._cwin.OKClicked = true;
                        this._cwin.Close();
                    }
                }
                else
                {
                    this._cwin.OKClicked = true;
                    this._cwin.Close();
                }
            }
            else
            {
                // Outside edit mode no stock check is made; any row with positive Qty is enough to
                // close.
                bool canOk = false;
                if (_bodyDataSource != null && _bodyDataSource.Count > 0)
                {
                    List<JewelleryExchangeData> data = _bodyDataSource.Where(x => x.Qty > 0).ToList();

                    if (data != null && data.Count > 0)
                    {
                        foreach (JewelleryExchangeData datanew in _bodyDataSource)
                        {
                            canOk = true;
                        }
                    }
                    else
                    {
                        canOk = false;
                        this.msh.MessageBox(MessageType.Error, "Qty should be greater than zero.");
                    }

                    if (canOk)
                    {
                        this._cwin.OKClicked = true;
                        this._cwin.Close();
                    }
                }
                else
                {
                    this._cwin.OKClicked = true;
                    this._cwin.Close();
                }
            }
            
        }

        /// <summary>
        /// Builds only the visual tree: no helpers, window or grid binding are set up and no event
        /// handlers are attached.
        /// </summary>
        public JewelleryExchangeUC(bool forConfiguration)
        {
            InitializeComponent();
        }

        /// <summary>
        /// Assiginb Exchange Body Data Source values
        /// </summary>
        /// <param name="exchangeDataSource"></param>
        private void AssignExchangeBodyDataSource(ObservableCollection<JewelleryExchangeData> exchangeDataSource)
        {
            // Appends in source order, after any rows already present.
            foreach (JewelleryExchangeData data in exchangeDataSource)
            {
                _bodyDataSource.Add(data);
            }
        }
        /// <summary>
        /// On Enter with a non-empty bill number, loads that bill's lines. If rows with the same
        /// voucher number, compared ignoring case, are already in the grid, the whole grid is
        /// cleared first, so re-entering a bill replaces its lines instead of doubling them; the
        /// clear also drops rows that came from other bills or barcodes.
        /// </summary>
        private void txtBillNo_KeyDown(object sender, KeyEventArgs e)
        {
           
            if (e.Key == Key.Return)
            {
               
                if (!string.IsNullOrEmpty(txtBillNo.Text))
                {
                    
                    string billNo = txtBillNo.Text;
                    List<JewelleryExchangeData> result = _bodyDataSource.Where(x => string.Equals(x.VoucherNo, billNo, StringComparison.OrdinalIgnoreCase)).ToList();
                    if (result != null && result.Count > 0)
                    {
                        _bodyDataSource.Clear();
                        GetExchangeBarcodeDataOnBillNo();
                    }
                    else
                    {
                            GetExchangeBarcodeDataOnBillNo();
                    }

                }
            }
        }
        /// <summary>
        /// Splits the bill number into series and number, asks the database for the bill, checks
        /// the exchange period, and fills rows on success. Every path ends with the bill box
        /// cleared and focused; an unsplittable number or an empty reply shows "Please Enter Valid
        /// BillNo".
        /// </summary>
        private void GetExchangeBarcodeDataOnBillNo()
        {
            string voucherNo = txtBillNo.Text;
            string[] voucherValues = this.vsd.GetVoucherSeriesAndVoucherNoBySpliting(voucherNo);

            // Anything other than exactly two parts counts as invalid.
            if (voucherValues !=null && voucherValues.Length.Equals(2))
            {
                XElement billXEle = new XElement("Data");
                // Financial-posting mode sends the POS and POS-return menu ids with the series as
                // VS and the number as VN.
                if (isPOSWithFinancialPosting == true)
                {
                    billXEle = new XElement("Data", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.JewelleryPOS)), new XAttribute("SalesReturnMenuItemId", Convert.ToInt32(MenuItemId.JewelleryPOSReturn)),new XAttribute("VS",voucherValues[0]),new XAttribute("VN",voucherValues[1]));
                }
                string result = this.dch.GetResultFromDataBase(SPName.spGetJewelleryPOSExchangeData.ToString(), (XElement)billXEle, TransType.LoadingPOSBills.ToString());
                if (!string.IsNullOrEmpty(result))
                {
                    // Date and ExchangeDays are read from each top-level element, so the last
                    // element's date wins; the limit keeps the last positive ExchangeDays seen and
                    // stays 0 if none is positive.
                    int exchangd = 0;
                    DateTime dateTime = DateTime.Now;
                    XElement dataXEle = XElement.Parse(result);
                    foreach (XElement ele in dataXEle.Elements())
                    {
                        dateTime = Convert.ToDateTime(ele.Attribute("Date").Value);
                        if (ele.Attribute("ExchangeDays").Value != null && Convert.ToInt32(ele.Attribute("ExchangeDays").Value) > 0)
                            exchangd = Convert.ToInt32(ele.Attribute("ExchangeDays").Value);
                    }

                    // Days between the caller's transaction date and the bill date, counting whole
                    // days only; dt1 ten days and a few hours after the bill date gives 10.
                    TimeSpan ts = dt1.Subtract(dateTime);
                    int daysDifference = ts.Days;

                    // Rows load when no limit is set, when financial posting is off, or when the
                    // bill is within the limit. With a limit of 7, a 7-day-old bill loads, while
                    // an 8-day-old bill shows the error and adds nothing.
                    if ((exchangd <= 0) || (isPOSWithFinancialPosting == false) || (daysDifference <= exchangd))
                    {
                        GetBodyFillingValuesByBillNo(dataXEle);
                    }
                    else
                    {
                        this.msh.MessageBox(MessageType.Error, "Entered Voucher No is not valid or returned or exchanged");
                    }
                    this.txtBillNo.Text = string.Empty;
                    this.txtBillNo.Focus();
                }
                else
                {
                    this.msh.MessageBox(MessageType.Error, "Please Enter Valid BillNo");
                    this.txtBillNo.Text = string.Empty;
                    this.txtBillNo.Focus();
                }
            }
            else
            {
                this.msh.MessageBox(MessageType.Error, "Please Enter Valid BillNo");
                this.txtBillNo.Text = string.Empty;
                this.txtBillNo.Focus();
            }

           
        }

        /// <summary>
        /// Numbers rows from 1, so the row at index 0 gets header "1".
        /// </summary>
        void dgBody_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }


        /// <summary>
        /// On Enter, looks up the scanned barcode in the bin and lets the user pick lines in a
        /// JewelleryBarcodeWindowUC dialog. When the exchange-day limit is above zero, the request
        /// also carries dt1 and the limit and goes to the exchange barcode procedure; otherwise a
        /// reporting procedure is used. The SM login option chooses the variant in both cases.
        /// </summary>
        void txtBarcode_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                if (!string.IsNullOrEmpty(txtBarcode.Text))
                {
                    XElement barcodeXEle = new XElement("ReportData", new XElement("Options", new XAttribute("BarcodeString", txtBarcode.Text), new XAttribute("BinId", this.storageBinId), new XAttribute("POSMenuItemId", Convert.ToInt32(MenuItemId.JewelleryPOS)), new XAttribute("POSReturnMenuItemId", Convert.ToInt32(MenuItemId.JewelleryPOSReturn))));
                    string resultData =string.Empty;
                    // Queried on every scan, so each Enter makes an extra database call before the
                    // lookup itself.
                    int exchangeDays = this.GetExchangeDays();

                    if (exchangeDays > 0)
                    {
                        barcodeXEle.Add(new XAttribute("Date", this.dt1.ToString("yyyy-MM-dd")), new XAttribute("ExchangeDays", exchangeDays));
                        if (!LoginUserOptions.EnableSM)
                            resultData = this.dch.GetResultFromDataBase(SPName.spGetJewelleryPOSBarcodeData.ToString(), barcodeXEle, TransType.GetExchangeBarcodeData.ToString());
                        else
                            resultData = this.dch.GetResultFromDataBase(SPName.spGetJewelleryPOSBarcodeData.ToString(), barcodeXEle, TransType.GetExchangeBarcodeDataSM.ToString());
                    }
                    else
                    {
                        if (!LoginUserOptions.EnableSM)
                            resultData = this.dch.GetResultFromDataBase(SPName.spGetReportBasedOnJewellertBarcode.ToString(), barcodeXEle, TransType.ReportingDataLoading.ToString());
                        else
                            resultData = this.dch.GetResultFromDataBase(SPName.spGetReportBasedOnBarcodeSM.ToString(), barcodeXEle, TransType.ReportingDataLoading.ToString());
                    }
                    // An empty reply shows an error and resets the barcode box.
                    if (!string.IsNullOrEmpty(resultData))
                    {
                        XElement dataContent = XElement.Parse(resultData);
                        JewelleryBarcodeWindowUC frmLBW = new JewelleryBarcodeWindowUC(dataContent, Convert.ToInt32(MenuItemId.DCPurch));
                        frmLBW._cwin.ShowDialog();
                        // On Cancel the grid is unchanged and the barcode text is kept.
                        if (frmLBW._cwin.OKClicked)
                        {
                            // Only lines ticked with Select equal to 1 are taken.
                            List<JewelleryExchangeData> data = frmLBW._bodyDataSource.Where(x => x.Select.Equals(1)).ToList();
                            if (data != null && data.Count > 0)
                            {
                                // Existing rows with the same barcode, ignoring case, are removed
                                // before the picked lines are added, so scanning a barcode again
                                // replaces its rows rather than doubling them. If the grid holds
                                // ab12 and AB12 is picked, the old row goes and the new one is
                                // appended at the end.
                                foreach (JewelleryExchangeData dataTest in data)
                                {
                                   List<JewelleryExchangeData> exchangeData = _bodyDataSource.Where(x => x.Barcode.ToLower().Equals(dataTest.Barcode.ToLower())).ToList();
                                   if(exchangeData != null && exchangeData.Count >0)
                                   {
                                       foreach(JewelleryExchangeData exchData in exchangeData)
                                       {
                                           _bodyDataSource.Remove(exchData);
                                       }
                                   }
                                }
                                foreach (JewelleryExchangeData dat in data)
                                {
                                    _bodyDataSource.Add(dat);
                                }
                            }
                            // Row headers are renumbered after the removals and additions.
                            DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _bodyDataSource.Count);
                            this.txtBarcode.Text = string.Empty;
                            this.txtBarcode.Focus();
                        }
                    }
                    else
                    {
                        this.msh.MessageBox(MessageType.Error, "Please Enter valid Barcode.");
                        this.txtBarcode.Text = string.Empty;
                        this.txtBarcode.Focus();
                    }
                }
            }
        }
        /// <summary>
        /// Reads the exchange-day limit. An empty or non-numeric reply gives 0, because TryParse
        /// sets 0 on failure, and barcode lookups then take the reporting path.
        /// </summary>
        private int GetExchangeDays()
        {
            int exchangeDays = 0;
            XElement daysXEle = new XElement("Trans");
            string result = this.dch.GetResultFromDataBase(SPName.spGetJewelleryPOSBarcodeData.ToString(), daysXEle, TransType.GetExchangeDays.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                int.TryParse(result, out exchangeDays);
            }
            return exchangeDays;
        }
        public bool CheckSameBarcodeExist(string barCode)
        {

            return true;
        }

        /// <summary>
        /// Get body data filling values by BillNo
        /// </summary>
        /// <param name="dataXEle"></param>
        private void GetBodyFillingValuesByBillNo(XElement dataXEle)
        {
            
            // The Inclusive value for every row comes from OrderVNoId on the first child element
            // named Data, or is 0 when that element or attribute is absent.
            int inc = 0;
            if (dataXEle.Element("Data") != null && dataXEle.Element("Data").Attribute("OrderVNoId") != null)
            {
                inc = Convert.ToInt32(dataXEle.Element("Data").Attribute("OrderVNoId").Value);
            }
            // Each row is a great-grandchild of the reply root: root, then top-level element, then
            // list element, then one line element per row.
            foreach (XElement transList in dataXEle.Elements().Elements())
            {
                foreach (XElement trans in transList.Elements())
                {
                    JewelleryExchangeData data = new JewelleryExchangeData();
                    data.Inclusive = inc;
                    // The voucher number is taken from the bill box text, which is why the caller
                    // clears the box only after this method returns.
                    data.VoucherNo = this.txtBillNo.Text;
                    if (trans.Attribute("TransId") != null)
                        data.TransId = Convert.ToInt64(trans.Attribute("TransId").Value);
                    if (trans.Attribute("RNo") != null)
                        data.RNo = Convert.ToInt32(trans.Attribute("RNo").Value);

                    // ProductId, ExecutiveId, ColorId, SizeId, CF, MRP, Rate, DiscRate, Disc,
                    // VATRate and LineInfo are read without a null check, so every line in the
                    // reply must carry them or the read throws.
                    data.Product = this.lh.GetMasterDataFromDataBaseUsingMstId(trans.Attribute("ProductId").Value);
                    MasterPropertiesHelper mph = new MasterPropertiesHelper();
                    MstBaseUnitData baseUnitdata = mph.GetMstBaseUnitDataByGivenId(data.Product.Id);
                    if (baseUnitdata != null)
                    {
                        data.Unit = baseUnitdata.BaseUnit;
                    }
                    // BillDate ends up as the Date of the last top-level element.
                    foreach (XElement transData in dataXEle.Elements())
                    {
                        data.BillDate = Convert.ToDateTime(transData.Attribute("Date").Value).ToShortDateString();
                    }
                    data.Description = data.Product.Description;
                    
                    data.Executive = this.lh.GetCommonMstData(trans.Attribute("ExecutiveId").Value);
                    data.Color = this.lh.GetCommonMstData(trans.Attribute("ColorId").Value);
                    data.Size = this.lh.GetCommonMstData(trans.Attribute("SizeId").Value);
                    data.CF = Convert.ToDecimal(trans.Attribute("CF").Value);
                    // Sales-line attributes are mapped onto jewellery fields. MRP fills RawWeight,
                    // Rate fills Gold, AddlDiscRate fills WastagePercentage and BEDRate fills
                    // MakingCharges, while the Free and SHEdCess attributes carry the stone
                    // figures.
                    data.RawWeight = Convert.ToDecimal(trans.Attribute("MRP").Value);
                    data.Gold = Convert.ToDecimal(trans.Attribute("Rate").Value);
                    if (trans.Attribute("AddlDiscRate") != null)
                        data.WastagePercentage = Convert.ToDecimal(trans.Attribute("AddlDiscRate").Value);
                    if (trans.Attribute("BEDRate") != null)
                    {
                        data.MakingCharges = Convert.ToDecimal(trans.Attribute("BEDRate").Value);
                    }
                    if (trans.Attribute("FreeQty") != null)
                        data.StoneCarat = Convert.ToDecimal(trans.Attribute("FreeQty").Value);
                    if (trans.Attribute("FreeCF") != null)
                        data.StoneCF = Convert.ToDecimal(trans.Attribute("FreeCF").Value);
                    if (trans.Attribute("SHEdCessRate") != null)
                        data.StonesCharges = Convert.ToDecimal(trans.Attribute("SHEdCessRate").Value);
                    if (trans.Attribute("SHEdCess") != null)
                        data.StonesWeight = Convert.ToDecimal(trans.Attribute("SHEdCess").Value);
                    data.DiscRate = Convert.ToDecimal(trans.Attribute("DiscRate").Value);
                    data.OriginalDisc= Convert.ToDecimal(trans.Attribute("Disc").Value);
                    if (trans.Attribute("STRate") != null)
                        data.STRate = Convert.ToDecimal(trans.Attribute("STRate").Value);
                    data.VATRate = Convert.ToDecimal(trans.Attribute("VATRate").Value);
                    if (trans.Attribute("CSTRate") != null)
                        data.CSTRate = Convert.ToDecimal(trans.Attribute("CSTRate").Value);
                    if (trans.Attribute("EdCessRate")!=null)
                    {
                        data.CessRate= Convert.ToDecimal(trans.Attribute("EdCessRate").Value);
                    }

                    if (trans.Attribute("IssuedQty") != null)
                        data.IssuedQty = Convert.ToDecimal(trans.Attribute("IssuedQty").Value);
                    if (trans.Attribute("ReturnedQty") != null)
                        data.ReturnedQty = Convert.ToDecimal(trans.Attribute("ReturnedQty").Value);
                    // Each line starts with Qty 0, so the user must enter the quantity to
                    // exchange; until some row has one, OK shows the zero-quantity error.
                    data.Qty = 0;
                    if (data.IssuedQty > 0)
                    {
                        // The discount is prorated as quantity over issued quantity, so with Qty 0
                        // it starts at 0; Disc 90, IssuedQty 3 and Qty 1 would give 30.
                        data.Disc = data.OriginalDisc * data.Qty/data.IssuedQty;
                    }

                    data.Barcode = trans.Attribute("LineInfo").Value;
                    // A BarcodeData child overrides the colour and size read from the line and
                    // adds brand and category details. Each StoneData child adds one stone entry,
                    // which the stone-details button shows.
                    foreach (XElement barcodeTrans in trans.Elements())
                    {
                        if (barcodeTrans.Name.ToString() == "BarcodeData")
                        {
                            data.Brand = this.lh.GetCommonMstData(barcodeTrans.Attribute("BrandId").Value);
                            data.Category = this.lh.GetCommonMstData(barcodeTrans.Attribute("CategoryId").Value);
                            data.SubCategory = this.lh.GetCommonMstData(barcodeTrans.Attribute("SubCategoryId").Value);
                            data.Color = this.lh.GetCommonMstData(barcodeTrans.Attribute("ColorId").Value);
                            data.Size = this.lh.GetCommonMstData(barcodeTrans.Attribute("SizeId").Value);
                            if (barcodeTrans.Attribute("ConsignmentNo") != null)
                                data.ConsignmentNo = barcodeTrans.Attribute("ConsignmentNo").Value;
                            if (barcodeTrans.Attribute("PartNo2") != null)
                                data.PartNo2 = barcodeTrans.Attribute("PartNo2").Value;
                        }
                        else if (barcodeTrans.Name.ToString() == "StoneData")
                        {
                            StoneDeatilsData objDat = new StoneDeatilsData();
                            objDat.Stone = this.lh.GetMasterDataFromDataBaseUsingMstId(barcodeTrans.Attribute("Item").Value);
                            objDat.StoneCarat = Convert.ToDecimal(barcodeTrans.Attribute("NetWeight").Value);
                            objDat.StoneCF = Convert.ToDecimal(barcodeTrans.Attribute("CurrentRate").Value);
                            objDat.StoneWeight = Convert.ToDecimal(barcodeTrans.Attribute("Weight").Value);
                            objDat.StoneCharge = Convert.ToDecimal(barcodeTrans.Attribute("EligibleAmount").Value);
                            objDat.TotalValue = Convert.ToDecimal(barcodeTrans.Attribute("AmountGiven").Value);
                            data.StonesDataSource.Add(objDat);
                        }
                    }
                    _bodyDataSource.Add(data);
                }
            }
            // Reassigns the same collection the grid already shows.
            dgBody.ItemsSource = _bodyDataSource;
        }

        /// <summary>
        /// Removes the current row after a Yes confirmation and records it in _editedExchangeList.
        /// In edit mode the row must first pass EditModeExchangingBarcodeVlidation; a failure skips
        /// the prompt and nothing is removed.
        /// </summary>
        private void miDelete_Click(object sender, RoutedEventArgs e)
        {

            var currentCell = dgBody.CurrentCell;
            if (_bodyDataSource.Count != 0)
            {
                // Uses the item of the current cell, so the row removed is the one holding the
                // focused cell, not necessarily a selected row.
                JewelleryExchangeData data = dgBody.CurrentCell.Item as JewelleryExchangeData;
                if (data != null)
                {
                    if (_editMode == true)
                    {
                        
                        if (EditModeExchangingBarcodeVlidation(data) == true)
                        {
                            if (this.msh.MessageBox(MessageType.Error, "Are you sure, want to delete the Row?", "Yes", "No"))
                            {
                                _bodyDataSource.Remove(data);
                                DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, this._bodyDataSource.Count);
                                this._editedExchangeList.Add(data);
                                this.msh.MessageBox(MessageType.Error, "Row deleted successfully.");
                            }
                            
                        }
                        
                    }
                    else
                    {
                        if (this.msh.MessageBox(MessageType.Error, "Are you sure, want to delete the Row?", "Yes", "No"))
                        {
                            _bodyDataSource.Remove(data);
                            DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, this._bodyDataSource.Count);
                            this._editedExchangeList.Add(data);
                            this.msh.MessageBox(MessageType.Error, "Row deleted successfully.");
                        }
                    }
                }
            }
            // The selection unit is reset after every delete attempt, whether or not a row was
            // removed.
            dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;

        }

        /// <summary>
        /// Checks that stock can absorb the change when an already saved exchange row is edited.
        /// Only rows with PreviousQty above zero are checked; others pass at once. The amount
        /// needed is PreviousQty minus Qty, so PreviousQty 3 edited to Qty 1 needs 2 units
        /// available. Rows with a barcode are matched against stock lines from the database, and
        /// rows without one use the bin balance.
        /// </summary>
        public bool EditModeExchangingBarcodeVlidation(JewelleryExchangeData data)
        {
            if (data != null)
            {
                if (data.PreviousQty >0)
                {
                    List<CheckBarcodeExistsData> errorList = new List<CheckBarcodeExistsData>();

                    // Color, Size and Product must be set, since their ids are read here. The
                    // request is built even for a row without a barcode, but it is sent only when
                    // the barcode is present.
                    XElement billXEle = new XElement("Barcode", new XElement("BarcodeData", new XAttribute("Barcode", data.Barcode), new XAttribute("ColorId", data.Color.Id), new XAttribute("SizeId", data.Size.Id), new XAttribute("PRate", data.PRate), new XAttribute("SalesRate", data.SRate), new XAttribute("MRP", data.MRP), new XAttribute("MarginRate", data.MarginPercentage),
                                       new XAttribute("SDiscRate", data.SaleDiscPercentage),
                                       new XAttribute("BinId", this.storageBinId),
                                       new XAttribute("ExpiryDate", data.ExpiryDateAsyyyyMMdd),
                                       new XAttribute("StyleNo", data.StyleNo),
                                       new XAttribute("ProductId", data.Product.Id)));
                    if (!string.IsNullOrEmpty(data.Barcode))
                    {
                        string result = this.dch.GetResultFromDataBase(SPName.spGetJewelleryPOSBarCodeDataForExchange.ToString(), billXEle, TransType.TransExchange.ToString());
                        // An empty reply, or one with no child elements, shows the
                        // sold-or-exceeded message and fails the row.
                        if (!string.IsNullOrEmpty(result))
                        {
                            XElement dataXEle = XElement.Parse(result);
                            if (dataXEle != null && dataXEle.HasElements)
                            {
                                MasterPropertiesHelper mph = new MasterPropertiesHelper();
                                MstBaseUnitData baseUnitdata = mph.GetMstBaseUnitDataByGivenId(data.Product.Id);
                                // When the barcode-type check returns false, no matching is done,
                                // errorList stays empty and the row passes.
                                if (!string.IsNullOrEmpty(data.Barcode) && bvh.ValidationForAllBarcodeTypes(baseUnitdata.IsSerialNoProduct) == true)
                                {
                                    List<XElement> barcodeList = new List<XElement>();
                                    // With the SM, garments or footwear option on, a stock line
                                    // must also match the purchase, sales and MRP rates, expiry
                                    // date, margin and sale discount. Otherwise barcode ignoring
                                    // case, product, colour, size and bin are enough.
                                    if ((LoginUserOptions.EnableSM) || (LoginUserOptions.EnableGarments) || (LoginUserOptions.EnableFootwear))
                                    {
                                        barcodeList = dataXEle.Elements().Where(x => (x.Attribute("Barcode").Value.ToLower().Equals(data.Barcode.ToLower()))
                                                         && (x.Attribute("ProductId").Value.Equals(data.Product.Id.ToString()))
                                                         && (x.Attribute("ColorId").Value.Equals(data.Color.Id.ToString()))
                                                         && (x.Attribute("SizeId").Value.Equals(data.Size.Id.ToString()))
                                                         && (x.Attribute("BinId").Value.Equals(storageBinId.ToString()))
                                                         && (Convert.ToDecimal(x.Attribute("PRate").Value).Equals(data.PRate))
                                                         && (Convert.ToDecimal(x.Attribute("SalesRate").Value).Equals(data.SRate))
                                                         &&(Convert.ToDecimal(x.Attribute("MRP").Value).Equals(data.MRP))
                                                         && (Convert.ToDateTime(x.Attribute("ExpiryDate").Value).Date.Equals(data.ExpiryDate.Date))
                                                         && (Convert.ToDecimal(x.Attribute("MarginRate").Value).Equals(data.MarginPercentage))
                                                         && (Convert.ToDecimal(x.Attribute("SDiscRate").Value).Equals(data.SaleDiscPercentage))
                                                       ).ToList();
                                    }
                                    else
                                    {
                                        barcodeList = dataXEle.Elements().Where(x => (x.Attribute("Barcode").Value.ToLower().Equals(data.Barcode.ToLower()))
                                                         && (x.Attribute("ProductId").Value.Equals(data.Product.Id.ToString()))
                                                         && (x.Attribute("ColorId").Value.Equals(data.Color.Id.ToString()))
                                                         && (x.Attribute("SizeId").Value.Equals(data.Size.Id.ToString()))
                                                         && (x.Attribute("BinId").Value.Equals(storageBinId.ToString()))
                                                       ).ToList();
                                    }
                                    if (barcodeList != null && barcodeList.Count > 0)
                                    {
                                        // Quantities of all matching stock lines are summed; lines
                                        // of 1 and 2 give 3, which is enough for a need of 2.
                                        decimal qty = barcodeList.Sum(x => Convert.ToDecimal(x.Attribute("Qty").Value));
                                        if (qty >= (data.PreviousQty - data.Qty))
                                        {

                                        }
                                        else
                                        {
                                            CheckBarcodeExistsData obj = new CheckBarcodeExistsData();
                                            obj.Product = data.Product.Name;
                                            obj.Barcode = data.Barcode;
                                            obj.Qty = (data.PreviousQty - data.Qty);
                                            obj.AvailQty = barcodeList.Sum(x => Convert.ToDecimal(x.Attribute("Qty").Value));
                                            errorList.Add(obj);
                                        }
                                    }
                                    else
                                    {
                                        // When no stock line matches, the needed quantity is
                                        // recorded with no available quantity.
                                        CheckBarcodeExistsData obj = new CheckBarcodeExistsData();
                                        obj.Product = data.Product.Name;
                                        obj.Barcode = data.Barcode;
                                        obj.Qty = (data.PreviousQty - data.Qty);
                                        errorList.Add(obj);
                                    }
                                }

                                // Any recorded shortage is listed in the barcode validation window
                                // and fails the row.
                                if (errorList.Count > 0)
                                {
                                    this.ch.BarcodeValidationWindow(errorList);
                                    return false;
                                }
                                else
                                {
                                    return true;
                                }
                            }
                            else
                            {
                                this.msh.MessageBox(MessageType.Information, "Given barcode sold or qty exceeded.");
                                return false;
                            }
                        }
                        else
                        {
                            this.msh.MessageBox(MessageType.Information, "Given barcode sold or qty exceeded.");
                            return false;
                        }
                    }
                    else
                    {
                        // Without a barcode the bin balance is compared: a balance of 5 against a
                        // need of 2 passes, while a balance of 1 records the shortage and the
                        // method ends by returning false.
                        decimal balance = GetBalanceByBranchAndLocation(storageBinId, data.Product);
                        if (balance >= (data.PreviousQty - data.Qty))
                        {
                            return true;
                        }
                        else
                        {
                            CheckBarcodeExistsData obj = new CheckBarcodeExistsData();
                            obj.Product = data.Product.Name;
                            obj.Barcode = data.Barcode;
                            obj.Qty = (data.PreviousQty - data.Qty);
                            obj.AvailQty = balance;
                            errorList.Add(obj);
                        }
                    }
                }
                else
                {
                    return true;
                }
            }
            // Reached for a null row, and for a short bin balance on a row without a barcode.
            return false;
        }

        /// <summary>
        /// Returns the balance of the first of the product's balance entries for the given bin. A
        /// product id or bin id of zero or less, no entries, or no entry for the bin all give 0.
        /// </summary>
        public decimal GetBalanceByBranchAndLocation(long storageBinId, CommonMstData givenProduct)
        {
            if (givenProduct.Id > 0 && storageBinId > 0)
            {
                MasterPropertiesHelper mph = new MasterPropertiesHelper();

                List<ItemBalanceData> iDataBal = mph.GetProductMstBalanceDataByGivenId(givenProduct.Id);
                if (iDataBal != null && iDataBal.Count > 0)
                {
                    List<ItemBalanceData> datalist = iDataBal.Where(x => x.StorageBinId.Equals(storageBinId)).ToList();
                    if (datalist != null && datalist.Count > 0)
                    {
                        return datalist[0].Balance;
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// Opens the current row's stone entries in a StoneDeatilsWindowUC with its stone columns
        /// set read-only.
        /// </summary>
        private void btnStoneDetails_Click(object sender, RoutedEventArgs e)
        {
            Button btn = sender as Button;
            if (btn != null)
            {
                JewelleryExchangeData data = dgBody.CurrentCell.Item as JewelleryExchangeData;
                if (data != null)
                {
                    StoneDeatilsWindowUC frmss = new StoneDeatilsWindowUC(data.StonesDataSource);
                    frmss.dgtmpStone.IsReadOnly = true;
                    frmss.dgtcFtrStoneCarat.IsReadOnly = true;
                    frmss.dgtcStoneWeight.IsReadOnly = true;
                    frmss.dgtcStoneCharges.IsReadOnly = true;

                    frmss.cwin.ShowDialog();
                    if (frmss.cwin.OKClicked == true)
                    {
                        frmss.cwin.Close();
                    }
                }
            }
        }


        /// <summary>
        /// Builds a request element naming the menu item, transaction id, row number and the
        /// logged-in user id from LoginUserSession.
        /// </summary>
        public XElement GetStoneDeatilsDataXElement(int menuItemId, long transId, int rNo)
        {
            return new XElement("StonetData", new XAttribute("MenuItemId", menuItemId), new XAttribute("TransId", transId), new XAttribute("RNo", rNo), new XAttribute("UserId", LoginUserSession._userId));
        }

    }
}
