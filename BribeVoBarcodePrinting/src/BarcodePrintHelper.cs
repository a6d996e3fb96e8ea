/*
 * Turns the rows of a transaction body into barcode label files and sends each file to a chosen
 * printer. Label templates come from the database as hex text. Before any file is written, the
 * user picks the templates, the copy count, the panel layout and the printer through dialogs.
 * Every template line is scanned for marker-prefixed placeholders closed by "$$", and each one is
 * filled with a value found by reflection in dictionary properties of the body row or the header.
 * Single-label mode writes and prints one file per label, while multi-panel modes fill one panel's
 * placeholder set per call, keep the half-filled file on disk between calls, thread the panel
 * position and running label count through out parameters, and blank the unused panels of the last
 * sheet.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using WelvoNo.BarcodePrinting;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using TalleTor.LandevelEnums;
using System.Collections;
using TalleTor.LandevelDesigner;
using System.Xml.Linq;


namespace BribeVo.BarcodePrinting
{
    public class BarcodePrintHelper
    {
        /// <summary>
        /// Database access object used only to fetch the stored label configurations; each helper
        /// instance builds its own in the constructor.
        /// </summary>
        DataConnHelper dch;
        public BarcodePrintHelper()
        {
            dch = new DataConnHelper();
        }

        #region Weaving Fabric Inward/Outward barcode file generating process for transactions
        /// <summary>
        /// Returns false for an empty body. Only one stored configuration means it is used without
        /// asking. Several configurations mean the user picks one or more. Choosing none prints
        /// nothing.
        /// </summary>
        public bool BarcodeFileGenerationAndPrintProcessForTransactions(object headerObj, IEnumerable<object> bodyObj)
        {
            bool IsPrinted = false;
            // Count() runs the enumeration here, and GetTotalQty and the label loop enumerate the
            // body again for each configuration, so a lazily built sequence is read several times.
            // A null body throws here.
            if (bodyObj.Count() > 0)
            {
                bool IsConfigurationFileExists = false;
                // The out flag turns true only when at least one element was read, and every
                // element adds one entry, so the flag and a non-empty list go together.
                ObservableCollection<FBarcodeConfigurationData> BarcodeConfigurationList = GetBarcodeConfigurationListFromDB(out IsConfigurationFileExists);
                if (IsConfigurationFileExists && BarcodeConfigurationList.Count > 0)
                {
                    if (BarcodeConfigurationList.Count == 1)
                    {
                        // With exactly one configuration no selection dialog appears; ToList
                        // copies the observable collection into the List the generating method
                        // expects.
                        IsPrinted = PRNFileGeneratingProcessForRMA(BarcodeConfigurationList.ToList(), headerObj, bodyObj);
                    }
                    else
                    {
                        FBarcodeConfigurationWindow configurationWindow = new FBarcodeConfigurationWindow(BarcodeConfigurationList, "Barcode Configuration");
                        // ShowDialog blocks until the selection window closes, so
                        // SelectedBarcodeConfigurationList is read only after the user has
                        // finished choosing.
                        configurationWindow.cwin.ShowDialog();
                        if (configurationWindow.SelectedBarcodeConfigurationList.Count > 0)
                        {
                            IsPrinted = PRNFileGeneratingProcessForRMA(configurationWindow.SelectedBarcodeConfigurationList, headerObj, bodyObj);
                        }
                    }

                }
                else
                {
                    // Only reached for a non-empty body; an empty body returns false without any
                    // message.
                    MessageBox.Show("There is no Barcode Configuration File.");
                }
            }
            return IsPrinted;
        }

        #region Barcode Configuration DB Methods

        /// <summary>
        /// Reads the stored label configurations. The PRNFile attribute is hex text decoded into
        /// the UTF-8 template. An empty result gives an empty list and leaves the flag false.
        /// </summary>
        private ObservableCollection<FBarcodeConfigurationData> GetBarcodeConfigurationListFromDB(out bool isConfigurationFileExists)
        {
            isConfigurationFileExists = false;
            ObservableCollection<FBarcodeConfigurationData> barcodeConfigurationDataList = new ObservableCollection<FBarcodeConfigurationData>();
            // The request element's name, together with the procedure name and transaction type
            // name taken from the enums, tells GetResultFromDataBase which master data to return.
            XElement BDataTags = new XElement("BarcodeConfigurationData");
            string result = dch.GetResultFromDataBase(SPName.P_GetMstData.ToString(), BDataTags, TransType.CommonMstData.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                // A null or empty result skips parsing and leaves an empty list. A malformed
                // result makes XElement.Parse throw, and nothing in this method catches it, so the
                // exception reaches the caller.
                var xmlDocument = XElement.Parse(result);
                // Each child element is one configuration. Attributes are read by name, and an
                // absent attribute leaves that property at its default, but the entry is still
                // added to the list.
                foreach (var element in xmlDocument.Elements())
                {
                    isConfigurationFileExists = true;
                    FBarcodeConfigurationData barcodeConfigurationData = new FBarcodeConfigurationData();
                    if (element.Attribute("Name") != null)
                        barcodeConfigurationData.Name = element.Attribute("Name").Value;
                    if (element.Attribute("PRNFile") != null)
                    {
                        // The hex text is decoded to bytes and then read as UTF-8; a null from the
                        // decoder leaves PRN unset, so that configuration has no template text.
                        byte[] PRNFileInByte = GetImageResultOfMember(element.Attribute("PRNFile").Value);
                        if (PRNFileInByte != null)
                            barcodeConfigurationData.PRN = System.Text.Encoding.UTF8.GetString(PRNFileInByte);
                    }

                    if (element.Attribute("QtyMode") != null)
                    {
                        barcodeConfigurationData.QtyMode = element.Attribute("QtyMode").Value;
                    }

                    barcodeConfigurationDataList.Add(barcodeConfigurationData);
                }
            }
            return barcodeConfigurationDataList;
        }

        /// <summary>
        /// Decodes hex pairs, so "4142" gives bytes 0x41 and 0x42. A value containing a backslash
        /// is taken to be a path and rejected. An odd length or a bad digit makes Convert throw,
        /// and that returns null.
        /// </summary>
        private byte[] GetImageResultOfMember(object value)
        {
            try
            {
                if (value != null && !value.ToString().Contains("\\"))
                {
                    int numberChars = value.ToString().Length;
                    // Integer division sizes the array, so 8 hex characters give 4 bytes, and each
                    // loop step converts the two characters at positions i and i+1 in base 16.
                    byte[] bytes = new byte[numberChars / 2];
                    for (int i = 0; i < numberChars; i += 2)
                        bytes[i / 2] = Convert.ToByte(value.ToString().Substring(i, 2), 16);
                    return bytes;
                }
            }
            catch (Exception)
            {
            }
            return null;
        }

        #endregion

        #region RMA Barcode process
        /// <summary>
        /// Prints a single grid row by wrapping it in a one-item list. A null row returns false.
        /// </summary>
        public bool RowWiseBarcodePrintProcess(object dgbodyrow, object headerData)
        {
            try
            {
                // The single row is wrapped in a list so it goes through the same configuration,
                // dialog and print path as a full body, with the same header object.
                List<object> PrintedobjectList = new List<object>();
                if (dgbodyrow != null)
                {
                    PrintedobjectList.Add(dgbodyrow);
                    return BarcodeFileGenerationAndPrintProcessForTransactions(headerData, PrintedobjectList);

                }
            }
            catch (Exception ex)
            {
                // Any exception from that path, including a malformed configuration result from
                // the database, shows its message here, and the method then returns false.
                MessageBox.Show(ex.Message);
            }
            return false;
        }

        /// <summary>
        /// Prints the row of a report grid whose print button raised the event; a report row has
        /// no transaction header.
        /// </summary>
        public bool RowWiseBarcodePrintProcess(RoutedEventArgs e)
        {
            // When the routed event started on an element that is not itself a Button, the as-cast
            // gives null and the method returns false without printing.
            Button btn = e.OriginalSource as Button;
            // The && short-circuits, so the row lookup runs only when a button was found. The
            // header passed on is null, so header placeholders depend on each replacer's fallback
            // to the row.
            return btn != null && RowWiseBarcodePrintProcess(GarlaRex.Helpers.EditGridCellDataHelper.GetButtonRowData(btn), null);
        }

        /// <summary>
        /// Every placeholder replacer looks values up through this wrapper, so the lookup rules of
        /// GetBodyValueInDict apply to row and header objects alike.
        /// </summary>
        private string GetVariablevalue(object data, string variableName)
        {
            return GetBodyValueInDict(data, variableName);
        }

        /// <summary>
        /// Unlike GetBodyValueInDict, this looks the name up in Obj itself when Obj is one of the
        /// two dictionary shapes, instead of in Obj's dictionary-typed properties. Any other type
        /// gives "".
        /// </summary>
        private string GetPropertyValue(object Obj, string variableName)
        {
            string variableValue = string.Empty;
            Dictionary<string, FTransValuesData> rowObject = null;
            rowObject = Obj as Dictionary<string, FTransValuesData>;
            if (rowObject != null)
            {
                // A key that is present but holds null, or whose TValue is null, gives "" just as
                // an absent key does.
                if (rowObject.ContainsKey(variableName) && rowObject[variableName] != null)
                {
                    FTransValuesData FTransValutvalues = rowObject[variableName] as FTransValuesData;
                    if (FTransValutvalues != null && FTransValutvalues.TValue != null)
                    {
                        variableValue = this.GetValueOfDict(FTransValutvalues.TValue);
                    }
                }
            }
            else if (Obj is Dictionary<string, object>)
            {
                Dictionary<string, object> rowObj = Obj as Dictionary<string, object>;
                if (rowObj != null && rowObj.Count() > 0)
                {
                    if (rowObj.ContainsKey(variableName) && rowObj[variableName] != null)
                    {
                        return GetValueOfDict(rowObj[variableName]);
                    }
                }

            }
            return variableValue;
        }

        /// <summary>
        /// Formats a field for printing. CommonMstData gives its Name. A decimal uses the user's
        /// rate format, and zero becomes "". A DateTime gives its short date in the current
        /// culture. Anything else uses ToString.
        /// </summary>
        private string GetValueOfDict(object obj)
        {
            string value = string.Empty;
            // Every caller checks the value for null before calling, because GetType would throw
            // on null.
            Type type = obj.GetType();
            // The match is on the simple type name, and the as-cast then confirms the type; a
            // value whose type has that name but casts to null gives "".
            if (type.Name == FTransRowTypeValues.CommonMstData.ToString())
            {
                CommonMstData FTransValutvalues = obj as CommonMstData;
                if (FTransValutvalues != null)
                    value = FTransValutvalues.Name;
                return value;
            }
            else if (type.Name == "Decimal")
            {
                decimal outputValue = 0;
                // The boxed decimal goes through ToString and TryParse in the current culture to
                // get a typed value back.
                bool isparse = decimal.TryParse(obj.ToString(), out outputValue);
                if (isparse)
                {
                    // The format string is built on each call from the rate decimal places held in
                    // the login session, so a change there affects the next label printed.
                    string DecimalFormatString = new VoucherDataHelper().GetUserPreferedNumericFormatString(LoginUserSession._rateDecimalPlaces);
                    // Because zero gives "", ClearLable treats a zero amount as empty and drops
                    // its caption. The rounded decimal placeholders later turn this "" into "0"
                    // through ConvertDecimaltoIntbyUsingStringvalue.
                    if (outputValue == 0)
                    {
                        return string.Empty;
                    }
                    return outputValue.ToString(DecimalFormatString);
                }
            }
            else if (type.Name == "DateTime")
            {
                DateTime outputValue = (DateTime)obj;
                // The short date is in the current culture, and CheckExpiryDate later parses it
                // back with DateTime.TryParse in that same culture before reformatting it.
                return outputValue.Date.ToShortDateString();
            }
            else
            {
                return obj.ToString();
            }
            // Reached only when the decimal text fails to parse, which gives an empty string.
            return value;
        }

        #region RMA Barcode file generating process

        /// <summary>
        /// Asks for the copy count and the panel layout. A copy count of zero or less reopens the
        /// dialog. The result of that repeat is discarded, so this call still returns false. Text
        /// that does not parse as a number ends the method quietly.
        /// </summary>
        private bool PRNFileGeneratingProcessForRMA(List<FBarcodeConfigurationData> configurationDataList, object headerObj, IEnumerable<object> bodyObj)
        {
            bool IsPrinted = false;
            // The count window is hosted inside the custom popup, and after ShowDialog its text
            // box, panel combo box and check box are read directly from NoOfPrintsWindow.
            FNoOfPrintsWindowNew NoOfPrintsWindow = new FNoOfPrintsWindowNew();
            BarcodeCustomWindow popUpWindow = new BarcodeCustomWindow(NoOfPrintsWindow, "Ok", "Cancel", "No Of Prints");
            NoOfPrintsWindow.txtNoOfPrints.SelectAll();
            NoOfPrintsWindow.txtNoOfPrints.Focus();
            popUpWindow.Height = 50;
            popUpWindow.Width = 100;
            popUpWindow.ShowDialog();
            // Cancel leaves OKClicked false, and the method returns false with nothing printed.
            if (popUpWindow.OKClicked)
            {
                int barcodePanelTypeId = 0;
                // With no panel layout selected, barcodePanelTypeId stays 0, which is single-label
                // printing.
                MstTypeAccountsData mstData = NoOfPrintsWindow.comboBarcodePanel.SelectedItem as MstTypeAccountsData;
                if (mstData != null)
                {
                    barcodePanelTypeId = mstData.Id;
                }
                decimal noOfPrints = 0;
                // The count is a decimal, so a fractional entry is accepted. Quantity placeholders
                // multiply by it and round the product, so 2.5 copies of a unique barcode print
                // "2" in a Qty placeholder.
                if (decimal.TryParse(NoOfPrintsWindow.txtNoOfPrints.Text.ToString(), out noOfPrints))
                {
                    if (noOfPrints > 0)
                    {
                        // A fresh PrinterSettings object starts on the system default printer.
                        // Only the chosen PrinterName is passed on, and other settings changed in
                        // the dialog are not used.
                        System.Windows.Forms.PrintDialog printdialog = new System.Windows.Forms.PrintDialog();
                        printdialog.PrinterSettings = new System.Drawing.Printing.PrinterSettings();
                        if (System.Windows.Forms.DialogResult.OK == printdialog.ShowDialog())
                        {
                            // The window's check box value becomes isManualBarcodeAlsoPrint, which
                            // decides whether rows of the Manual barcode type get labels.
                            IsPrinted = CreateandPrintPRNFileForRMA(configurationDataList, printdialog.PrinterSettings.PrinterName, headerObj, bodyObj, noOfPrints, NoOfPrintsWindow.isChecked, barcodePanelTypeId);
                        }
                    }
                    else
                    {
                        PRNFileGeneratingProcessForRMA(configurationDataList, headerObj, bodyObj);
                    }
                }
            }
            return IsPrinted;
        }


        /// <summary>
        /// Always returns false, because IsPrinted is never set from the print results. Any
        /// exception stops all remaining rows and configurations after showing a message.
        /// </summary>
        private bool CreateandPrintPRNFileForRMA(List<FBarcodeConfigurationData> configurationDataList,
            string printerName, object headerObj, IEnumerable<object> bodyObj, decimal noOfPrints, bool isManualBarcodeAlsoPrint, int barcodePanelTypeId)
        {
            bool IsPrinted = false;
            try
            {


                // Each selected configuration is run over the whole body in turn. PRNFileName, rNo
                // and totalRows are reset per configuration, so a sheet never mixes two templates.
                foreach (FBarcodeConfigurationData configurationData in configurationDataList)
                {
                    string PRNFileName = string.Empty;
                    int rNo = 0, totalRows = 0;
                    // The quantity member is taken from the first "$@#name$$" in the template. It
                    // defaults to Qty. The total across all rows drives when the last partial
                    // multi-panel sheet is flushed.
                    string QtyMemberName = GetQtyVariableName(configurationData.PRN);
                    decimal totalQty = GetTotalQty(bodyObj, QtyMemberName);
                    int bodyRowNo = 0;
                    foreach (var obj in bodyObj)
                    {
                        // bodyRowNo also counts null rows, so the number used in single-label file
                        // names matches the row's position in the body.
                        bodyRowNo++;

                        if (obj != null)
                        {
                            // isUnique is 1 only when BarcodeType parses to 1. A missing or
                            // non-numeric type counts as 0.
                            int isUnique = 1;
                            int isUniqueData = 0;
                            string strUnique = GetBodyValueInDict(obj, FCols.BarcodeType.ToString());
                            int.TryParse(strUnique, out isUniqueData);

                            if (isUniqueData != 1)
                                isUnique = 0;
                            if (isManualBarcodeAlsoPrint)
                            {
                                if (barcodePanelTypeId.Equals(1))
                                {
                                    // The same rNo and totalRows variables go in and come back
                                    // through the out parameters, so a panel sheet can span rows.
                                    // Take rows with quantities 3 and 4, each giving that many
                                    // labels, in double-panel mode. The first row prints one sheet
                                    // and leaves label 3 on an open panel 1. The second row's
                                    // first label fills panel 2 and prints that sheet, and label 7
                                    // is flushed alone because 7 is odd and equals the total.
                                    PRNFileName = GeneratePRNFileForRMADoublePanel(rNo, totalRows, configurationData, printerName, headerObj, obj, noOfPrints, isUnique, totalQty, PRNFileName, out rNo, out totalRows);
                                }
                                else if (barcodePanelTypeId.Equals(2))
                                {
                                    PRNFileName = GeneratePRNFileForTriplePanel(rNo, totalRows, configurationData, printerName, headerObj, obj, noOfPrints, isUnique, totalQty, PRNFileName, out rNo, out totalRows);
                                }
                                else if (barcodePanelTypeId.Equals(3))
                                {
                                    PRNFileName = GeneratePRNFileForFourPanel(rNo, totalRows, configurationData, printerName, headerObj, obj, noOfPrints, isUnique, totalQty, PRNFileName, out rNo, out totalRows);
                                }
                                else if (barcodePanelTypeId.Equals(0))
                                {
                                    // Single-label mode keeps no state between rows. It writes and
                                    // prints each label file at once, and its return value is not
                                    // used.
                                    GeneratePRNFileForRMA(configurationData, printerName, headerObj, obj, noOfPrints, isUnique, bodyRowNo);
                                }
                            }
                            else
                            {
                                // When manual barcodes are not requested, rows whose type is
                                // Manual are skipped. Panel type 0 is single-label printing. Types
                                // 1 to 3 are two, three and four labels per row. Any other id
                                // prints nothing.
                                if (!isUniqueData.Equals(Convert.ToInt32(BarcodeTypeId.Manual)))
                                {
                                    if (barcodePanelTypeId.Equals(1))
                                    {
                                        PRNFileName = GeneratePRNFileForRMADoublePanel(rNo, totalRows, configurationData, printerName, headerObj, obj, noOfPrints, isUnique, totalQty, PRNFileName, out rNo, out totalRows);
                                    }
                                    else if (barcodePanelTypeId.Equals(2))
                                    {
                                        PRNFileName = GeneratePRNFileForTriplePanel(rNo, totalRows, configurationData, printerName, headerObj, obj, noOfPrints, isUnique, totalQty, PRNFileName, out rNo, out totalRows);
                                    }
                                    else if (barcodePanelTypeId.Equals(3))
                                    {
                                        PRNFileName = GeneratePRNFileForFourPanel(rNo, totalRows, configurationData, printerName, headerObj, obj, noOfPrints, isUnique, totalQty, PRNFileName, out rNo, out totalRows);
                                    }
                                    else if (barcodePanelTypeId.Equals(0))
                                    {
                                        GeneratePRNFileForRMA(configurationData, printerName, headerObj, obj, noOfPrints, isUnique, bodyRowNo);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            return IsPrinted;
        }

        /// <summary>
        /// Absent or unparsable quantities count as 0, so "5", "" and "2.5" total 7.5. A zero
        /// quantity also arrives as "", because GetValueOfDict blanks zero decimals.
        /// </summary>
        private decimal GetTotalQty(IEnumerable<object> objlist, string member)
        {
            decimal totalQty = 0;
            foreach (var data in objlist)
            {
                decimal qty = 0;
                string qtyStr = GetBodyValueInDict(data, member);
                decimal.TryParse(qtyStr, out qty);
                totalQty = totalQty + qty;
            }
            return totalQty;
        }

        /// <summary>
        /// Same search as GetBodyValueInDict, but a FTransValuesData entry is returned raw, which
        /// lets callers cast it, for example to CommonMstData or to a List. An object-dictionary
        /// entry is still returned formatted, as a string.
        /// </summary>
        private object GetObjValue(object obj, string member)
        {
            // Type.Name of a generic dictionary is "Dictionary`2", so the Contains test matches
            // every dictionary-typed property whatever its type arguments; the is checks below
            // then keep only the two supported shapes.
            PropertyInfo[] propertiesInfo = obj.GetType().GetProperties();
            foreach (var pinfo in propertiesInfo)
            {
                if (pinfo != null)
                {

                    Type valuestype = pinfo.PropertyType;
                    if (valuestype != null)
                    {
                        if (valuestype.Name.Contains(FTransRowTypeValues.Dictionary.ToString()))
                        {

                            if (obj.GetType().GetProperty(pinfo.Name).GetValue(obj, null) is Dictionary<string, FTransValuesData>)
                            {
                                Dictionary<string, FTransValuesData> rowObject = (Dictionary<string, FTransValuesData>)obj.GetType().GetProperty(pinfo.Name).GetValue(obj, null);
                                if (rowObject != null && rowObject.Count() > 0)
                                {
                                    if (rowObject.ContainsKey(member) && rowObject[member] != null)
                                    {
                                        FTransValuesData FTransValutvalues = rowObject[member] as FTransValuesData;
                                        if (FTransValutvalues != null && FTransValutvalues.TValue != null)
                                        {
                                            // The FTransValuesData value is returned without
                                            // formatting, so GetBarcodeList can detect a List and
                                            // the panel methods can read the unit's Code.
                                            return FTransValutvalues.TValue;
                                        }
                                    }
                                }
                            }
                            else if (obj.GetType().GetProperty(pinfo.Name).GetValue(obj, null) is Dictionary<string, object>)
                            {
                                Dictionary<string, object> rowObj = (Dictionary<string, object>)obj.GetType().GetProperty(pinfo.Name).GetValue(obj, null);
                                if (rowObj != null && rowObj.Count() > 0)
                                {
                                    if (rowObj.ContainsKey(member) && rowObj[member] != null)
                                    {
                                        return GetValueOfDict(rowObj[member]);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Gives null when no dictionary property holds a non-null value under member; callers
            // test for null or use an as-cast.
            return null;
        }

        /// <summary>
        /// Searches every public property of obj whose type name contains the dictionary marker. It
        /// returns the formatted value for member from the first dictionary that holds it, or "" if
        /// none does.
        /// </summary>
        private string GetBodyValueInDict(object obj, string member)
        {
            string variableValue = string.Empty;
            PropertyInfo[] propertiesInfo = obj.GetType().GetProperties();
            foreach (var pinfo in propertiesInfo)
            {
                if (pinfo != null)
                {

                    Type valuestype = pinfo.PropertyType;
                    if (valuestype != null)
                    {
                        // Same property filter as GetObjValue; the two methods differ only in
                        // formatting the FTransValuesData value before returning it.
                        if (valuestype.Name.Contains(FTransRowTypeValues.Dictionary.ToString()))
                        {
                            if (obj.GetType().GetProperty(pinfo.Name).GetValue(obj, null) is Dictionary<string, FTransValuesData>)
                            {
                                Dictionary<string, FTransValuesData> rowObject = (Dictionary<string, FTransValuesData>)obj.GetType().GetProperty(pinfo.Name).GetValue(obj, null);
                                if (rowObject != null && rowObject.Count() > 0)
                                {
                                    if (rowObject.ContainsKey(member) && rowObject[member] != null)
                                    {
                                        FTransValuesData FTransValutvalues = rowObject[member] as FTransValuesData;
                                        if (FTransValutvalues != null && FTransValutvalues.TValue != null)
                                        {
                                            return this.GetValueOfDict(FTransValutvalues.TValue);
                                        }
                                    }
                                }
                            }
                            else if (obj.GetType().GetProperty(pinfo.Name).GetValue(obj, null) is Dictionary<string, object>)
                            {
                                Dictionary<string, object> rowObj = (Dictionary<string, object>)obj.GetType().GetProperty(pinfo.Name).GetValue(obj, null);
                                if (rowObj != null && rowObj.Count() > 0)
                                {
                                    if (rowObj.ContainsKey(member) && rowObj[member] != null)
                                    {
                                        return GetValueOfDict(rowObj[member]);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // An object with no matching dictionary entry gives "", which the int and decimal
            // TryParse calls in the callers read as 0.
            return variableValue;
        }

        /// <summary>
        /// Single-label mode. The unique types print one file with the serial. The other types
        /// print one file per barcode in the list. Each file is sent to the printer right after it
        /// is written.
        /// </summary>
        private bool GeneratePRNFileForRMA(FBarcodeConfigurationData confData, string printerName, object headerObj, object obj, decimal noOfPrints, int isUnique, int bodyRNo)
        {
            bool IsPrinted = false;
            int barcodetypeId = 0;
            // The type is parsed again here because this method needs the exact type id, while the
            // caller passes only the 0 or 1 isUnique flag.
            string barcodetypeStr = GetBodyValueInDict(obj, FCols.BarcodeType.ToString());
            int.TryParse(barcodetypeStr, out barcodetypeId);
            // The unit is fetched raw through GetObjValue so its Code can serve as the serial; a
            // value of any other type casts to null.
            CommonMstData UnitData = GetObjValue(obj, FCols.Unit.ToString()) as CommonMstData;

            if (barcodetypeId.Equals(Convert.ToInt32(BarcodeTypeId.Unique)) || barcodetypeId.Equals(Convert.ToInt32(BarcodeTypeId.UniqueUnqiueId)))
            {
                string serialNo = string.Empty;
                // Only the UniqueUnqiueId type takes the serial from the unit's Code. This is the
                // reverse of the check in the panel methods.
                if (!barcodetypeId.Equals(Convert.ToInt32(BarcodeTypeId.Unique)))
                {
                    if (UnitData != null)
                        serialNo = UnitData.Code;
                }
                else
                {
                    CommonMstData Unitdata = (CommonMstData)obj.GetType().GetProperty("Unit").GetValue(obj, null);
                }
                // The unique types print one file per row, passing 1 as the barcode position for
                // its file name.
                PRNFileGenerationForRMA(confData, headerObj, obj, serialNo, printerName, noOfPrints, isUnique, bodyRNo, 1);
            }
            else
            {
                List<CommonMstData> barcodeList = GetBarcodeList(obj);
                if (barcodeList != null && barcodeList.Count > 0)
                {
                    int rmaRno = 0;
                    foreach (var d in barcodeList)
                    {
                        rmaRno = rmaRno + 1;
                        // Each barcode gets its own file and print job, and rmaRno numbers it
                        // within the row, so row 2's third barcode gives a file name beginning
                        // "BarcodePRNFile23". A row with no barcodes prints nothing.
                        PRNFileGenerationForRMA(confData, headerObj, obj, d.Name, printerName, noOfPrints, isUnique, bodyRNo, rmaRno);

                    }
                }
            }

            return IsPrinted;

        }

        /// <summary>
        /// Prefers the row's BarcodeList. Otherwise it splits the Barcode text on commas, so "A,B"
        /// gives two entries and empty items are kept as blank barcodes. When there is no barcode
        /// at all, it returns an empty list.
        /// </summary>
        public List<CommonMstData> GetBarcodeList(object rowData)
        {

            // GetObjValue returns the FTransValuesData value raw, so a stored List of
            // CommonMstData is used as it is. From an object dictionary the value comes back as
            // formatted text, so the list test fails and the Barcode text is used instead.
            object value = GetObjValue(rowData, FCols.BarcodeList.ToString());
            if (value != null && value is List<CommonMstData>)
            {
                return value as List<CommonMstData>;
            }
            else
            {
                List<CommonMstData> mstList = new List<CommonMstData>();
                object barcodeValue = GetObjValue(rowData, FCols.Barcode.ToString());
                // The raw Barcode value is turned into text with ToString, and an absent value
                // gives "".
                string barcode = barcodeValue != null ? barcodeValue.ToString() : string.Empty;
                if (!string.IsNullOrEmpty(barcode))
                {
                    // Split keeps spaces and empty items, so "A, B" gives "A" and " B", and "A,,B"
                    // gives three entries with an empty middle one.
                    string[] dList = barcode.Split(',');

                    if (dList.Count() > 0)
                    {
                        for (int i = 0; i < dList.Count(); i++)
                        {
                            CommonMstData data = new CommonMstData(0, dList[i]);
                            mstList.Add(data);
                        }
                    }
                    return mstList;
                }
                else
                {
                    return new List<CommonMstData>();
                }
            }
        }

        /// <summary>
        /// Fills the whole template for one label, writes it under a new timestamped name and sends
        /// that file to the printer; the result is the send result.
        /// </summary>
        private bool PRNFileGenerationForRMA(FBarcodeConfigurationData confData, object headerObj, object obj, string serialNo, string printerName, decimal noOfPrints, int isUnique, int bodyRNo, int rmaRNo)
        {
            bool IsPrinted = false;
            string PRNFileContent = ReadTheTextFileForRMA(headerObj, obj, serialNo, noOfPrints, confData, isUnique);
            string filename = GetFileNameWithPath(bodyRNo, rmaRNo);

            CreateFileWithGivenString(filename, PRNFileContent);
            IsPrinted = RawFilePrint.SendFileToPrinter(printerName, filename);
            return IsPrinted;
        }

        private string ReadTheTextFileForRMA(object headerObj, object data, string serialNo, decimal noOfPrints, FBarcodeConfigurationData configurationData, int isUnique)
        {
            // StringReader.ReadLine accepts CR, LF or CRLF endings, and each line is written back
            // with CRLF, so the output uses CRLF whatever the template used.
            StringReader reader = new StringReader(configurationData.PRN);

            string PRNFileContent = string.Empty;
            using (reader)
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    // Each marker is checked on the already changed line, so the steps run in this
                    // order: row values, header values, quantity, rounded decimals, header date,
                    // expiry date.
                    if (line.Contains("@@"))
                    {
                        line = ReplaceTheGivenVariableDataForRMA("@@", data, serialNo, noOfPrints, configurationData, line, isUnique);
                    }
                    if (line.Contains("@##@"))
                    {
                        line = ReplaceTheGivenVariableDataForRMA("@##@", headerObj, serialNo, noOfPrints, configurationData, line, isUnique);
                    }
                    if (line.Contains("$@#"))
                    {
                        line = ReplaceTheQtyVariableDataForRMA("$@#", data, serialNo, noOfPrints, configurationData, line, isUnique);
                    }
                    if (line.Contains("$@1#"))
                    {
                        line = ReplaceTheDicimalVariableDataForRMA("$@1#", data, serialNo, noOfPrints, configurationData, line, isUnique);
                    }
                    if (line.Contains("@1@"))
                    {
                        // The header date step deletes the "@1F@format$$" text it uses, so an
                        // expiry date on the same line that relied on that format run no longer
                        // finds it and prints as dd-MM-yyyy.
                        line = ReplaceTheDateVariableData("@1@", "@1F@", headerObj, line);
                    }
                    if (line.Contains("$1@"))
                    {
                        line = ReplaceExpiryDateTheVariableData("$1@", data, configurationData, line, noOfPrints, "$1#", "#1$");
                    }

                    // Every line, including the last, gets CRLF appended.
                    PRNFileContent = PRNFileContent + line + "\r\n";

                }
            }

            reader.Close();
            return PRNFileContent;

        }

        /// <summary>
        /// Fills "$1@name$$" expiry placeholders from the row. Any failure shows the message and
        /// returns "", so the whole template line is left out of the label.
        /// </summary>
        public string ReplaceExpiryDateTheVariableData(string str, object data, FBarcodeConfigurationData configurationData, string line, decimal noOfPrints, string lblconststr, string lblconstrRev)
        {
            string stringToReturn = string.Empty;
            string format = string.Empty;
            try
            {
                // The variable is the text after "$1@" up to the next "$$". The format comes from
                // the first "@1F@...$$" on the line, and that format is used for every date on the
                // line.
                string variableName = line.Substring(line.IndexOf(str) + str.Length).Remove(line.Substring(line.IndexOf(str) + str.Length).IndexOf("$$"));
                string variableValue = string.Empty;

                variableValue = GetVariablevalue(data, variableName);


                if (line.Contains("@1F@"))
                {
                    format = line.Substring(line.IndexOf("@1F@") + "@1F@".Length).Remove(line.Substring(line.IndexOf("@1F@") + "@1F@".Length).IndexOf("$$"));
                    variableValue = CheckExpiryDate(variableValue, format);
                    // This replace expects the format run right after the variable. For
                    // "$1@ExpDate$$@1F@yyyy-MM-dd$$", the whole run, format included, becomes the
                    // reformatted date.
                    stringToReturn = line.Replace(str + variableName + "$$@1F@" + format + "$$", variableValue);
                }
                else
                {
                    variableValue = CheckExpiryDate(variableValue, format);
                    stringToReturn = line.Replace(str + variableName + "$$", variableValue);

                }
                // The caption pair comes from the caller. The single-label and panel-1 paths pass
                // "$1#" and "#1$", so an empty date also removes its caption.
                stringToReturn = ClearLable(variableValue, stringToReturn, lblconststr, lblconstrRev);
                // Replace has already changed every copy of the same placeholder, so a recursive
                // pass only happens for a different variable behind the same marker.
                if (stringToReturn.Contains(str))
                {
                    stringToReturn = ReplaceExpiryDateTheVariableData(str, data, configurationData, stringToReturn, noOfPrints, lblconststr, lblconstrRev);
                }


            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

            return stringToReturn;

        }

        /// <summary>
        /// Removes the "formatStr format$$" part first and then replaces "str name$$" with the
        /// formatted header date. The method recurses until no str remains, and on any failure it
        /// returns an empty line.
        /// </summary>
        public string ReplaceTheDateVariableData(string str, string formatStr, object data, string line)
        {
            // Fills header dates such as "@1@name$$", taking the value from data, and both callers
            // pass the header there. With a null data the lookup throws, and the catch returns "".
            string stringToReturn = string.Empty;
            string format = string.Empty;
            try
            {
                string variableName = line.Substring(line.IndexOf(str) + str.Length).Remove(line.Substring(line.IndexOf(str) + str.Length).IndexOf("$$"));
                string variableValue = string.Empty;

                variableValue = GetVariablevalue(data, variableName);


                if (line.Contains(formatStr))
                {
                    format = line.Substring(line.IndexOf(formatStr) + formatStr.Length).Remove(line.Substring(line.IndexOf(formatStr) + formatStr.Length).IndexOf("$$"));
                    variableValue = CheckExpiryDate(variableValue, format);
                    // The format run is removed on its own before the placeholder is replaced, so
                    // here it may sit anywhere on the line, unlike the expiry method, where it
                    // must follow the variable.
                    stringToReturn = line.Replace(formatStr + format + "$$", string.Empty);
                    stringToReturn = stringToReturn.Replace(str + variableName + "$$", variableValue);
                }
                else
                {
                    variableValue = CheckExpiryDate(variableValue, format);
                    stringToReturn = line.Replace(str + variableName + "$$", variableValue);

                }

                // The recursive pass finds the format run already removed, so a second date behind
                // the same marker uses dd-MM-yyyy unless its own, different format run remains.
                if (stringToReturn.Contains(str))
                {
                    stringToReturn = ReplaceTheDateVariableData(str, formatStr, data, stringToReturn);
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

            return stringToReturn;

        }

        /// <summary>
        /// Reformats a date string. An empty or invalid format falls back to dd-MM-yyyy. An
        /// unparsable date becomes the default DateTime formatted that way. A result of 01-01-1800
        /// is treated as an empty date and comes back as "". An empty input is returned unchanged.
        /// </summary>
        private string CheckExpiryDate(string value, string format)
        {
            string cDateValue = string.Empty;
            bool IsEDate = false;
            if (!string.IsNullOrEmpty(value))
            {
                DateTime cdate;
                // Parsing uses the current culture, so the value must be in a form that culture
                // accepts, such as the short date GetValueOfDict produces.
                IsEDate = DateTime.TryParse(value, out cdate);
                // This is a non-short-circuit &, but both sides are plain bools, so the result is
                // the same as &&.
                if (!string.IsNullOrEmpty(format) & IsEDate)
                {
                    try
                    {
                        cDateValue = cdate.ToString(format);
                    }
                    catch
                    {
                        cDateValue = cdate.ToString("dd-MM-yyyy");
                    }
                }
                else
                {
                    cDateValue = cdate.ToString("dd-MM-yyyy");
                }
                // The sentinel is compared as text, so it matches only when the chosen format
                // gives exactly that form; under a format such as yyyy-MM-dd the same date is
                // printed.
                if (cDateValue == "01-01-1800")
                {
                    return string.Empty;
                }
                else
                {
                    return cDateValue;
                }
            }
            else
                return value;
        }

        /// <summary>
        /// This overload takes BarcodeConfigurationData. It follows the same steps as the
        /// FBarcodeConfigurationData overload further down and passes the configuration only to its
        /// own recursive call. There is no try, so a failure reaches the caller.
        /// </summary>
        public string ReplaceTheExpiryDateVariableDataForRMAMultiplePanel(string str, object data, string serialNo, decimal noOfPrints, BarcodeConfigurationData configurationData, string line, string lblconststr, string lblconstrRev)
        {
            string stringToReturn = string.Empty;
            string format = string.Empty;
            // The format marker is the fixed "@1F@", whichever panel's expiry marker str holds.
            string variableName = line.Substring(line.IndexOf(str) + str.Length).Remove(line.Substring(line.IndexOf(str) + str.Length).IndexOf("$$"));
            string variableValue = string.Empty;

            variableValue = GetVariablevalue(data, variableName);


            if (line.Contains("@1F@"))
            {
                format = line.Substring(line.IndexOf("@1F@") + "@1F@".Length).Remove(line.Substring(line.IndexOf("@1F@") + "@1F@".Length).IndexOf("$$"));
                variableValue = CheckExpiryDate(variableValue, format);
                stringToReturn = line.Replace(str + variableName + "$$@1F@" + format + "$$", variableValue);
            }
            else
            {
                variableValue = CheckExpiryDate(variableValue, format);
                stringToReturn = line.Replace(str + variableName + "$$", variableValue);

            }
            stringToReturn = ClearLable(variableValue, stringToReturn, lblconststr, lblconstrRev);
            if (stringToReturn.Contains(str))
            {
                stringToReturn = ReplaceTheExpiryDateVariableDataForRMAMultiplePanel(str, data, serialNo, noOfPrints, configurationData, stringToReturn, lblconststr, lblconstrRev);
            }

            return stringToReturn;

        }

        /// <summary>
        /// Empty input gives "0". Input that is not a number throws. All the callers of this method
        /// catch that exception except the single-panel quantity path.
        /// </summary>
        private string ConvertDecimaltoIntbyUsingStringvalue(string value)
        {
            int cindex = 0;
            if (!string.IsNullOrEmpty(value))
            {
                // The value goes through decimal first so text such as "12.6" converts, giving
                // "13". Values beyond the int range throw OverflowException.
                cindex = Convert.ToInt32(Convert.ToDecimal(value));
            }
            return cindex.ToString();
        }

        /// <summary>
        /// Only when QtyMode is exactly "Four" is the value zero-padded on the left to four
        /// characters, so 7 becomes "0007". Longer values are left unchanged.
        /// </summary>
        private string GetFourDigitQty(string qtyMode, string value)
        {
            // The comparison is exact and case-sensitive, so "four" or a null QtyMode leaves the
            // value as it is. For "12" the loop runs for i = 2 and 3 and gives "0012".
            if (qtyMode == "Four")
            {
                if (value.Length < 4)
                {
                    for (int i = value.Length; i < 4; i++)
                    {
                        value = "0" + value;
                    }
                }
            }
            return value;
        }



        private string ReplaceTheGivenVariableDataForRMA(string str, object data, string serialNo, decimal noOfPrints, FBarcodeConfigurationData configurationData, string line, int isUnique)
        {
            string stringToReturn = string.Empty;

            try
            {
                // The variable name is the text between the marker and the next "$$". With no "$$"
                // after it, IndexOf returns -1, Remove throws, and the catch shows a message and
                // returns an empty line.
                string variableName = line.Substring(line.IndexOf(str) + str.Length).Remove(line.Substring(line.IndexOf(str) + str.Length).IndexOf("$$"));
                string variableValue = string.Empty;

                // SerialNo and Barcode take the serialNo argument, the barcode of the label being
                // printed, rather than any value stored in the row.
                if (variableName.Equals(FCols.SerialNo.ToString()) || variableName.Equals(FCols.Barcode.ToString()) || variableName.Equals(FCols.Barcode.ToString()))
                {
                    variableValue = serialNo;
                }
                else if (variableName.Equals(FCols.Qty.ToString()))
                {
                    // A unique barcode stands for a single item, so the printed quantity is 1
                    // times the number of prints. Otherwise it is the row quantity times prints.
                    // For example, qty 12.5 and 2 prints gives 25.
                    if (isUnique.Equals(1))
                    {
                        variableValue = (decimal.One * noOfPrints).ToString();
                    }
                    else
                    {
                        // Here variableName is Qty, so the row's Qty member is read. A zero
                        // quantity arrives as "", skips the multiplication, and becomes "0" in the
                        // next step.
                        string qty = GetVariablevalue(data, variableName);
                        if (!string.IsNullOrEmpty(qty))
                        {
                            variableValue = (Convert.ToDecimal(qty) * noOfPrints).ToString();
                        }
                    }
                    // The quantity is rounded to a whole number before padding. Convert.ToInt32
                    // rounds half to even, so 2.5 becomes 2 and 3.5 becomes 4.
                    variableValue = ConvertDecimaltoIntbyUsingStringvalue(variableValue);
                    variableValue = GetFourDigitQty(configurationData.QtyMode, variableValue);
                }
                else
                {
                    variableValue = GetVariablevalue(data, variableName);
                }

                // Replace changes every copy of this exact placeholder in one step.
                stringToReturn = line.Replace(str + variableName + "$$", variableValue);
                // The caption pair is fixed to "$1#" and "#1$" here, so an empty value drops the
                // caption between them.
                stringToReturn = ClearLable(variableValue, stringToReturn, "$1#", "#1$");


                // The recursion ends once no str remains; each pass fills a different variable
                // name behind the same marker.
                if (stringToReturn.Contains(str))
                {
                    stringToReturn = ReplaceTheGivenVariableDataForRMA(str, data, serialNo, noOfPrints, configurationData, stringToReturn, isUnique);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

            return stringToReturn;
        }

        /// <summary>
        /// Fills quantity placeholders "$@#name$$". The name after the marker is the row member
        /// read, so "$@#Pcs$$" reads Pcs. For a non-unique row with quantity 3 and 2 copies the
        /// text is "6", or "0006" when QtyMode is Four.
        /// </summary>
        private string ReplaceTheQtyVariableDataForRMA(string str, object data, string serialNo, decimal noOfPrints, FBarcodeConfigurationData configurationData, string line, int isUnique)
        {
            string stringToReturn = string.Empty;
            try
            {
                string variableName = line.Substring(line.IndexOf(str) + str.Length).Remove(line.Substring(line.IndexOf(str) + str.Length).IndexOf("$$"));
                string variableValue = string.Empty;
                if (isUnique.Equals(1))
                {
                    variableValue = (decimal.One * noOfPrints).ToString();
                }
                else
                {
                    string qty = GetVariablevalue(data, variableName);
                    if (!string.IsNullOrEmpty(qty))
                    {
                        variableValue = (Convert.ToDecimal(qty) * noOfPrints).ToString();
                    }
                }
                variableValue = ConvertDecimaltoIntbyUsingStringvalue(variableValue);
                variableValue = GetFourDigitQty(configurationData.QtyMode, variableValue);
                stringToReturn = line.Replace(str + variableName + "$$", variableValue);

                if (stringToReturn.Contains(str))
                {
                    stringToReturn = ReplaceTheQtyVariableDataForRMA(str, data, serialNo, noOfPrints, configurationData, stringToReturn, isUnique);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            return stringToReturn;
        }

        private string ReplaceTheDicimalVariableDataForRMA(string str, object data, string serialNo, decimal noOfPrints, FBarcodeConfigurationData configurationData, string line, int isUnique)
        {
            string stringToReturn = string.Empty;
            try
            {
                string variableName = line.Substring(line.IndexOf(str) + str.Length).Remove(line.Substring(line.IndexOf(str) + str.Length).IndexOf("$$"));
                string variableValue = string.Empty;

                variableValue = GetVariablevalue(data, variableName);
                variableValue = ConvertDecimaltoIntbyUsingStringvalue(variableValue);

                stringToReturn = line.Replace(str + variableName + "$$", variableValue);

                if (stringToReturn.Contains(str))
                {
                    stringToReturn = ReplaceTheDicimalVariableDataForRMA(str, data, serialNo, noOfPrints, configurationData, stringToReturn, isUnique);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            return stringToReturn;
        }


        /// <summary>
        /// Packs labels two to a row. rNo is the panel position, 1 or 2, and resets to 0 after the
        /// second panel. totalRows counts labels across all body rows. Both are passed in and out
        /// so that one row's odd label can share a sheet with the next row's first. The returned
        /// fileName is the open half-filled file, or empty once a row has been sent.
        /// </summary>
        private string GeneratePRNFileForRMADoublePanel(int rNoo, int totalRowss, FBarcodeConfigurationData confData, string printerName, object headerObj, object obj, decimal noOfPrints, int isUnique, decimal totalQty, string fileName, out int rNo, out int totalRows)
        {
            // Out parameters must be assigned before use, so the incoming counters are copied to
            // them first and updated in place from here on.
            rNo = rNoo;
            totalRows = totalRowss;
            // The quantity member comes from the template, so a template with "$@#Pcs$$" drives
            // this row's label count from Pcs.
            string QtyMemberName = GetQtyVariableName(confData.PRN);

            string qtyMemberValue = GetBodyValueInDict(obj, QtyMemberName);
            decimal qty = 0;
            // An unparsable or blank quantity leaves qty at 0, so the unique-type loop prints no
            // labels for this row.
            decimal.TryParse(qtyMemberValue, out qty);

            int barcodetypeId = 0;
            string barcodetypeStr = GetBodyValueInDict(obj, FCols.BarcodeType.ToString());
            int.TryParse(barcodetypeStr, out barcodetypeId);
            CommonMstData UnitData = GetObjValue(obj, FCols.Unit.ToString()) as CommonMstData;

            if (barcodetypeId.Equals(Convert.ToInt32(BarcodeTypeId.Unique)) || barcodetypeId.Equals(Convert.ToInt32(BarcodeTypeId.UniqueUnqiueId)))
            {
                string serialNo = string.Empty;
                if (barcodetypeId.Equals(Convert.ToInt32(BarcodeTypeId.Unique)))
                {
                    if (UnitData != null)
                        serialNo = UnitData.Code;
                }

                // When the barcode type is Unique or the unique-id variant, one label is printed
                // per unit of quantity, all with the same serial. For example, qty 2.5 loops for i
                // = 0, 1, 2, which gives three labels, because the comparison is against a
                // decimal.
                for (int i = 0; i < qty; i++)
                {
                    // totalRows counts labels across the whole configuration and is compared with
                    // totalQty to find the last sheet, while rNo is the panel position within the
                    // current sheet.
                    totalRows = totalRows + 1;
                    rNo = rNo + 1;
                    // The callee starts a new file at rNo 1 and prints at rNo 2. The returned name
                    // carries an open file into the next call, even across rows.
                    fileName = ReplacePRNFileForRMADoublePanel(rNo, totalRows, totalQty, serialNo, fileName, confData, printerName, headerObj, obj, noOfPrints);
                    // The callee resets only its own copy of rNo, so the position is reset here
                    // after panel 2.
                    if (rNo == 2)
                        rNo = 0;
                }
            }
            else
            {
                List<CommonMstData> barcodeList = GetBarcodeList(obj);
                if (barcodeList != null && barcodeList.Count > 0)
                {
                    // A single barcode is repeated qty times when the quantity differs from the
                    // list length. This applies to non-unique rows and to the two serial types
                    // named here. In every other case, each barcode in the list gets exactly one
                    // label.
                    if ((isUnique.Equals(0) || barcodetypeId.Equals(Convert.ToInt32(BarcodeTypeId.SerialWithoutPrefixSuffix))
                        || barcodetypeId.Equals(Convert.ToInt32(BarcodeTypeId.Link3))) && qty != 0 && qty != barcodeList.Count && barcodeList.Count == 1)
                    {
                        foreach (var d in barcodeList)
                        {
                            for (int i = 0; i < qty; i++)
                            {
                                totalRows = totalRows + 1;
                                rNo = rNo + 1;
                                fileName = ReplacePRNFileForRMADoublePanel(rNo, totalRows, totalQty, d.Name, fileName, confData, printerName, headerObj, obj, noOfPrints);
                                if (rNo == 2)
                                    rNo = 0;
                            }
                        }
                    }
                    else
                    {
                        foreach (var d in barcodeList)
                        {
                            totalRows = totalRows + 1;
                            rNo = rNo + 1;
                            // Each barcode in the list takes the next panel position, so a list of
                            // 3 fills one sheet and leaves the third on an open panel 1 unless it
                            // is the last label of the total.
                            fileName = ReplacePRNFileForRMADoublePanel(rNo, totalRows, totalQty, d.Name, fileName, confData, printerName, headerObj, obj, noOfPrints);
                            if (rNo == 2)
                                rNo = 0;

                        }
                    }
                }
            }
            return fileName;
        }

        /// <summary>
        /// Panel 1 starts a new file from the template with only the panel-1 placeholders filled.
        /// Panel 2 re-reads that file, fills the second set of placeholders, and prints it. This
        /// order matters: the panel-2 step expects the file written by panel 1 to exist.
        /// </summary>
        private string ReplacePRNFileForRMADoublePanel(int rNo, int totalRows, decimal qty, string serialNo, string fileName, FBarcodeConfigurationData confData, string printerName, object headerObj, object obj, decimal noOfPrints)
        {

            if (rNo == 1)
            {
                string PRNFileContent = ReadTheTextFileForRMASinglePanel(headerObj, obj, serialNo, noOfPrints, confData);
                // Each sheet gets a new file, whose name uses 1 and 1 plus the current time to the
                // millisecond.
                fileName = GetFileNameWithPath(1, 1);
                CreateFileWithGivenString(fileName, PRNFileContent);
                // Here qty is the total across all rows, not this row's quantity. When the total
                // is odd, the last label sits alone on panel 1. The empty panel-2 placeholders are
                // stripped and the file is printed at once, because no panel-2 call will follow.
                if (qty % 2 != 0)
                {
                    if (totalRows == qty)
                    {
                        // ReadTheTextFileForDoublePanelOddNumber blanks every panel-2 to panel-4
                        // placeholder still in the file, and its result overwrites the file before
                        // it is sent.
                        string replacedString = ReadTheTextFileForDoublePanelOddNumber(confData, fileName);
                        CreateFileWithGivenString(fileName, replacedString);
                        RawFilePrint.SendFileToPrinter(printerName, fileName);
                    }
                }
            }
            else if (rNo == 2)
            {
                // The arguments are panel 2's marker set, in this order: row placeholder, header
                // placeholder, constant segment open and close, expiry, caption open and close,
                // rounded decimal, header date and its format.
                string PRNFileContent = ReadTheTextFileForMultiPanel("@$", "@##$", "@#", "#@",
                    headerObj, obj, serialNo, noOfPrints, fileName, confData, "$2@", "$2#", "#2$", "$@2#",
                    "@2@", "@2F@");
                CreateFileWithGivenString(fileName, PRNFileContent);
                RawFilePrint.SendFileToPrinter(printerName, fileName);

                // An empty name tells the caller the sheet was sent; the reset of the local rNo
                // does not reach the caller.
                fileName = string.Empty;
                rNo = 0;
            }
            return fileName;
        }

        /// <summary>
        /// Clears out every panel-2 to panel-4 placeholder and constant segment that is still
        /// unfilled, so a partial sheet prints blanks instead of raw marker text. The whole line is
        /// inside try, and a failure keeps the line as it was.
        /// </summary>
        private string ReadTheTextFileForDoublePanelOddNumber(FBarcodeConfigurationData configurationData, string fileName)
        {
            // Reads back the file just written for panel 1, so its panel-1 values are already in
            // place.
            string stringToReturn = string.Empty;
            StreamReader reader = new StreamReader(fileName);
            using (reader)
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    try
                    {
                        if (line.Contains("@#") && line.Contains("#@"))
                        {
                            // Deletes from the opening marker through the closing marker. The +2
                            // or +3 is the closing marker's length, so the closing marker is
                            // removed as well.
                            line = line.Replace(line.Substring(line.IndexOf("@#")).Remove(line.Substring(line.IndexOf("@#")).IndexOf("#@") + 2), string.Empty);
                        }
                        if (line.Contains("@3#") && line.Contains("#3@"))
                        {
                            line = line.Replace(line.Substring(line.IndexOf("@3#")).Remove(line.Substring(line.IndexOf("@3#")).IndexOf("#3@") + 3), string.Empty);
                        }
                        if (line.Contains("@4#") && line.Contains("#4@"))
                        {
                            line = line.Replace(line.Substring(line.IndexOf("@4#")).Remove(line.Substring(line.IndexOf("@4#")).IndexOf("#4@") + 3), string.Empty);
                        }
                        // This runs after the constant segments are cut, so any placeholders
                        // inside those segments are already gone; the remaining variable
                        // placeholders for panels 2 to 4 are blanked here.
                        if (line.Contains("@$"))
                        {
                            line = ReplaceTheGivenVariableDataForDoublePanelOddNumber("@$", line);
                        }
                        if (line.Contains("@##$"))
                        {
                            line = ReplaceTheGivenVariableDataForDoublePanelOddNumber("@##$", line);
                        }
                        if (line.Contains("$@2#"))
                        {
                            line = ReplaceTheGivenVariableDataForDoublePanelOddNumber("$@2#", line);
                        }
                        if (line.Contains("@3$"))
                        {
                            line = ReplaceTheGivenVariableDataForDoublePanelOddNumber("@3$", line);
                        }
                        if (line.Contains("@3##$"))
                        {
                            line = ReplaceTheGivenVariableDataForDoublePanelOddNumber("@3##$", line);
                        }
                        if (line.Contains("$@3#"))
                        {
                            line = ReplaceTheGivenVariableDataForDoublePanelOddNumber("$@3#", line);
                        }
                        if (line.Contains("@4$"))
                        {
                            line = ReplaceTheGivenVariableDataForDoublePanelOddNumber("@4$", line);
                        }
                        if (line.Contains("@4##$"))
                        {
                            line = ReplaceTheGivenVariableDataForDoublePanelOddNumber("@4##$", line);
                        }
                        if (line.Contains("$@4#"))
                        {
                            line = ReplaceTheGivenVariableDataForDoublePanelOddNumber("$@4#", line);
                        }





                        // Caption segments are cut together with their captions, so an unfilled
                        // panel prints neither the value nor its caption.
                        if (line.Contains("$2#") && line.Contains("#2$"))
                        {
                            line = line.Replace(line.Substring(line.IndexOf("$2#")).Remove(line.Substring(line.IndexOf("$2#")).IndexOf("#2$") + 3), string.Empty);
                        }
                        if (line.Contains("$3#") && line.Contains("#3$"))
                        {
                            line = line.Replace(line.Substring(line.IndexOf("$3#")).Remove(line.Substring(line.IndexOf("$3#")).IndexOf("#3$") + 3), string.Empty);
                        }
                        if (line.Contains("$4#") && line.Contains("#4$"))
                        {
                            line = line.Replace(line.Substring(line.IndexOf("$4#")).Remove(line.Substring(line.IndexOf("$4#")).IndexOf("#4$") + 3), string.Empty);
                        }


                        // The header date, its format run and the expiry placeholders of panels 2
                        // to 4 are blanked last. For "@2F@", the format text up to "$$" goes too.
                        if (line.Contains("@2@"))
                        {
                            line = ReplaceTheGivenVariableDataForDoublePanelOddNumber("@2@", line);
                        }
                        if (line.Contains("@2F@"))
                        {
                            line = ReplaceTheGivenVariableDataForDoublePanelOddNumber("@2F@", line);
                        }
                        if (line.Contains("$2@"))
                        {
                            line = ReplaceTheGivenVariableDataForDoublePanelOddNumber("$2@", line);
                        }
                        if (line.Contains("@3@"))
                        {
                            line = ReplaceTheGivenVariableDataForDoublePanelOddNumber("@3@", line);
                        }
                        if (line.Contains("@3F@"))
                        {
                            line = ReplaceTheGivenVariableDataForDoublePanelOddNumber("@3F@", line);
                        }
                        if (line.Contains("$3@"))
                        {
                            line = ReplaceTheGivenVariableDataForDoublePanelOddNumber("$3@", line);
                        }
                        if (line.Contains("@4@"))
                        {
                            line = ReplaceTheGivenVariableDataForDoublePanelOddNumber("@4@", line);
                        }
                        if (line.Contains("@4F@"))
                        {
                            line = ReplaceTheGivenVariableDataForDoublePanelOddNumber("@4F@", line);
                        }
                        if (line.Contains("$4@"))
                        {
                            line = ReplaceTheGivenVariableDataForDoublePanelOddNumber("$4@", line);
                        }
                    }
                    catch
                    {
                    }

                    // Each line is added with CRLF whether or not its cleanup succeeded.
                    stringToReturn = stringToReturn + line + "\r\n";
                }
            }
            reader.Close();
            return stringToReturn;

        }

        /// <summary>
        /// Replaces each "&lt;marker&gt;name$$" with nothing, recursing until none remain. A marker
        /// with no closing "$$" throws, and the caller's catch swallows it.
        /// </summary>
        private string ReplaceTheGivenVariableDataForDoublePanelOddNumber(string str, string line)
        {
            string stringToReturn = string.Empty;

            string variableName = line.Substring(line.IndexOf(str) + str.Length).Remove(line.Substring(line.IndexOf(str) + str.Length).IndexOf("$$"));
            string variableValue = string.Empty;

            // For example, with str "@$", the line "@$Name$$ x" becomes " x".
            stringToReturn = line.Replace(str + variableName + "$$", variableValue);

            if (stringToReturn.Contains(str))
            {
                stringToReturn = ReplaceTheGivenVariableDataForDoublePanelOddNumber(str, stringToReturn);
            }

            return stringToReturn;

        }


        /// <summary>
        /// Same flow as GeneratePRNFileForRMADoublePanel with a cycle of three panels; rNo and
        /// totalRows travel through the out parameters in the same way.
        /// </summary>
        private string GeneratePRNFileForTriplePanel(int rNoo, int totalRowss, FBarcodeConfigurationData confData, string printerName, object headerObj, object obj, decimal noOfPrints, int isUnique, decimal totalQty, string fileName, out int rNo, out int totalRows)
        {
            rNo = rNoo;
            totalRows = totalRowss;
            string QtyMemberName = GetQtyVariableName(confData.PRN);

            string qtyMemberValue = GetBodyValueInDict(obj, QtyMemberName);
            decimal qty = 0;
            decimal.TryParse(qtyMemberValue, out qty);

            int barcodetypeId = 0;
            string barcodetypeStr = GetBodyValueInDict(obj, FCols.BarcodeType.ToString());
            int.TryParse(barcodetypeStr, out barcodetypeId);
            CommonMstData UnitData = GetObjValue(obj, FCols.Unit.ToString()) as CommonMstData;

            if (barcodetypeId.Equals(Convert.ToInt32(BarcodeTypeId.Unique)) || barcodetypeId.Equals(Convert.ToInt32(BarcodeTypeId.UniqueUnqiueId)))
            {
                string serialNo = string.Empty;
                if (barcodetypeId.Equals(Convert.ToInt32(BarcodeTypeId.Unique)))
                {
                    if (UnitData != null)
                        serialNo = UnitData.Code;
                }
                // qty is a decimal, so a quantity of 2.5 loops three times, as in the double-panel
                // method.
                for (int i = 0; i < qty; i++)
                {
                    totalRows = totalRows + 1;
                    rNo = rNo + 1;
                    fileName = ReplacePRNFileForTriplePanel(rNo, totalRows, totalQty, serialNo, fileName, confData, printerName, headerObj, obj, noOfPrints);
                    // The reset is guarded by the empty fileName that ReplacePRNFileForTriplePanel
                    // returns after printing panel 3. The callee's own reset of rNo is local and
                    // does not reach this method.
                    if (rNo == 3 && string.IsNullOrEmpty(fileName))
                        rNo = 0;
                }

            }
            else
            {
                List<CommonMstData> barcodeList = GetBarcodeList(obj);
                if (barcodeList != null && barcodeList.Count > 0)
                {
                    if ((isUnique.Equals(0) || barcodetypeId.Equals(Convert.ToInt32(BarcodeTypeId.SerialWithoutPrefixSuffix))
                        || barcodetypeId.Equals(Convert.ToInt32(BarcodeTypeId.Link3))) && qty != 0 && qty != barcodeList.Count && barcodeList.Count == 1)
                    {
                        foreach (var d in barcodeList)
                        {
                            for (int i = 0; i < qty; i++)
                            {
                                totalRows = totalRows + 1;
                                rNo = rNo + 1;
                                fileName = ReplacePRNFileForTriplePanel(rNo, totalRows, totalQty, d.Name, fileName, confData, printerName, headerObj, obj, noOfPrints);
                                if (rNo == 3 && string.IsNullOrEmpty(fileName))
                                    rNo = 0;
                            }
                        }
                    }
                    else
                    {
                        foreach (var d in barcodeList)
                        {
                            totalRows = totalRows + 1;
                            rNo = rNo + 1;
                            fileName = ReplacePRNFileForTriplePanel(rNo, totalRows, totalQty, d.Name, fileName, confData, printerName, headerObj, obj, noOfPrints);
                            if (rNo == 3 && string.IsNullOrEmpty(fileName))
                                rNo = 0;
                        }
                    }
                }
            }
            return fileName;
        }

        /// <summary>
        /// Same scheme as the double panel, but with three panels. The partial sheet is flushed on
        /// panel 1 or 2 when the running count reaches a total that is not a multiple of 3. For
        /// example, a total of 7 prints two full sheets and then one sheet holding only panel 1.
        /// </summary>
        private string ReplacePRNFileForTriplePanel(int rNo, int totalRows, decimal qty, string serialNo, string fileName, FBarcodeConfigurationData confData, string printerName, object headerObj, object obj, decimal noOfPrints)
        {

            if (rNo == 1)
            {
                string PRNFileContent = ReadTheTextFileForRMASinglePanel(headerObj, obj, serialNo, noOfPrints, confData);
                fileName = GetFileNameWithPath(1, 1);
                CreateFileWithGivenString(fileName, PRNFileContent);
                // qty is the total label count for the body. A total of 7 flushes here at label 7;
                // a total that ends at panel 2 is flushed in the branch below.
                if (qty % 3 != 0)
                {
                    if (totalRows == qty)
                    {
                        string replacedString = ReadTheTextFileForDoublePanelOddNumber(confData, fileName);
                        CreateFileWithGivenString(fileName, replacedString);
                        RawFilePrint.SendFileToPrinter(printerName, fileName);
                    }
                }
            }
            else if (rNo == 2)
            {
                string PRNFileContent = ReadTheTextFileForMultiPanel("@$", "@##$", "@#", "#@",
                    headerObj, obj, serialNo, noOfPrints, fileName, confData, "$2@", "$2#", "#2$", "$@2#",
                    "@2@", "@2F@");
                CreateFileWithGivenString(fileName, PRNFileContent);
                // For a total of 8, labels 7 and 8 share the third sheet, and label 8 at panel 2
                // matches the total, so the sheet prints with panel 3 blanked.
                if (qty % 3 != 0)
                {
                    if (totalRows == qty)
                    {
                        string replacedString = ReadTheTextFileForDoublePanelOddNumber(confData, fileName);
                        CreateFileWithGivenString(fileName, replacedString);
                        RawFilePrint.SendFileToPrinter(printerName, fileName);
                    }
                }

            }
            else if (rNo == 3)
            {
                // Panel 3's marker set mirrors panel 2's with 3 in each marker. This call
                // completes the sheet, which is printed at once.
                string PRNFileContent = ReadTheTextFileForMultiPanel("@3$", "@3##$", "@3#", "#3@",
                    headerObj, obj, serialNo, noOfPrints, fileName, confData, "$3@", "$3#", "#3$", "$@3#",
                    "@3@", "@3F@");
                CreateFileWithGivenString(fileName, PRNFileContent);
                RawFilePrint.SendFileToPrinter(printerName, fileName);
                fileName = string.Empty;
                rNo = 0;
            }
            return fileName;
        }

        /// <summary>
        /// Same flow as the double and triple methods with a cycle of four panels; the reset below
        /// is guarded by the empty name returned after panel 4.
        /// </summary>
        private string GeneratePRNFileForFourPanel(int rNoo, int totalRowss, FBarcodeConfigurationData confData, string printerName, object headerObj, object obj, decimal noOfPrints, int isUnique, decimal totalQty, string fileName, out int rNo, out int totalRows)
        {
            rNo = rNoo;
            totalRows = totalRowss;
            string QtyMemberName = GetQtyVariableName(confData.PRN);

            string qtyMemberValue = GetBodyValueInDict(obj, QtyMemberName);
            decimal qty = 0;
            decimal.TryParse(qtyMemberValue, out qty);

            int barcodetypeId = 0;
            string barcodetypeStr = GetBodyValueInDict(obj, FCols.BarcodeType.ToString());
            int.TryParse(barcodetypeStr, out barcodetypeId);
            CommonMstData UnitData = GetObjValue(obj, FCols.Unit.ToString()) as CommonMstData;

            if (barcodetypeId.Equals(Convert.ToInt32(BarcodeTypeId.Unique)) || barcodetypeId.Equals(Convert.ToInt32(BarcodeTypeId.UniqueUnqiueId)))
            {
                string serialNo = string.Empty;
                if (barcodetypeId.Equals(Convert.ToInt32(BarcodeTypeId.Unique)))
                {
                    if (UnitData != null)
                        serialNo = UnitData.Code;
                }
                for (int i = 0; i < qty; i++)
                {
                    totalRows = totalRows + 1;
                    rNo = rNo + 1;
                    fileName = ReplacePRNFileForFourPanel(rNo, totalRows, totalQty, serialNo, fileName, confData, printerName, headerObj, obj, noOfPrints);
                    if (rNo == 4 && string.IsNullOrEmpty(fileName))
                        rNo = 0;
                }

            }
            else
            {
                List<CommonMstData> barcodeList = GetBarcodeList(obj);
                if (barcodeList != null && barcodeList.Count > 0)
                {
                    if ((isUnique.Equals(0) || barcodetypeId.Equals(Convert.ToInt32(BarcodeTypeId.SerialWithoutPrefixSuffix))
                        || barcodetypeId.Equals(Convert.ToInt32(BarcodeTypeId.Link3))) && qty != 0 && qty != barcodeList.Count && barcodeList.Count == 1)
                    {
                        foreach (var d in barcodeList)
                        {
                            for (int i = 0; i < qty; i++)
                            {
                                totalRows = totalRows + 1;
                                rNo = rNo + 1;
                                fileName = ReplacePRNFileForFourPanel(rNo, totalRows, totalQty, d.Name, fileName, confData, printerName, headerObj, obj, noOfPrints);
                                if (rNo == 4 && string.IsNullOrEmpty(fileName))
                                    rNo = 0;
                            }
                        }
                    }
                    else
                    {
                        foreach (var d in barcodeList)
                        {
                            totalRows = totalRows + 1;
                            rNo = rNo + 1;
                            fileName = ReplacePRNFileForFourPanel(rNo, totalRows, totalQty, d.Name, fileName, confData, printerName, headerObj, obj, noOfPrints);
                            if (rNo == 4 && string.IsNullOrEmpty(fileName))
                                rNo = 0;
                        }
                    }
                }
            }
            return fileName;
        }

        /// <summary>
        /// Handles an optional label segment marked by the pair lblconststr and lblconstrRev, for
        /// example "$1#Exp: #1$". When value is empty, the text between the markers is removed
        /// along with the markers, so the caption drops out. When value is set, only the markers
        /// are removed and the caption stays. Each pass touches only the first occurrence of each
        /// marker.
        /// </summary>
        private string ClearLable(string value, string givenLine, string lblconststr, string lblconstrRev)
        {
            if (string.IsNullOrEmpty(value))
            {
                if (givenLine.Contains(lblconststr) && givenLine.Contains(lblconstrRev))
                {
                    // A worked example with value "": in "A $1#Exp: #1$ B" the caption "Exp: " is
                    // cut, then "$1#" and "#1$" are removed, which leaves "A  B".
                    int startIndex = givenLine.IndexOf(lblconststr) + lblconststr.Length;
                    int endIndex = givenLine.IndexOf(lblconstrRev);
                    // Replace removes every copy of this caption text anywhere in the line, not
                    // just the copy between the markers. A caption that also appears elsewhere in
                    // the line is stripped there too.
                    string lblString = givenLine.Substring(startIndex, endIndex - startIndex);
                    givenLine = givenLine.Replace(lblString, string.Empty);
                    string givenLinew = givenLine.Remove(givenLine.IndexOf(lblconststr), lblconststr.Length);
                    givenLine = givenLinew.Remove(givenLinew.IndexOf(lblconstrRev), lblconstrRev.Length);
                }
            }
            // With a value, "A $1#Exp: #1$ B" becomes "A Exp:  B".
            if (!string.IsNullOrEmpty(value))
            {
                if (givenLine.Contains(lblconststr))
                {
                    givenLine = givenLine.Remove(givenLine.IndexOf(lblconststr), lblconststr.Length);
                }
                if (givenLine.Contains(lblconstrRev))
                {
                    givenLine = givenLine.Remove(givenLine.IndexOf(lblconstrRev), lblconstrRev.Length);
                }
            }
            return givenLine;
        }

        /// <summary>
        /// Defaults to "Qty" when the template has no quantity placeholder.
        /// </summary>
        private string GetQtyVariableName(string prnContent)
        {
            // Only the first line with "$@#" is used, so "$@#Pcs$$" gives "Pcs". A marker with no
            // "$$" after it throws; nothing here catches that, and it reaches the catch in
            // CreateandPrintPRNFileForRMA.
            string variableName = "Qty";
            if (!string.IsNullOrEmpty(prnContent))
            {
                StringReader reader = new StringReader(prnContent);
                using (reader)
                {
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        if (line.Contains("$@#"))
                        {
                            string str = "$@#";
                            variableName = line.Substring(line.IndexOf(str) + str.Length).Remove(line.Substring(line.IndexOf(str) + str.Length).IndexOf("$$"));
                            break;
                        }
                    }
                }
                reader.Close();
            }
            return variableName;
        }

        /// <summary>
        /// Creates the BarcodePRNFiles folder under the application folder if it is missing.
        /// </summary>
        private string GetFileNameWithPath(int rNo, int rmarNo)
        {
            string strPath = AppDomain.CurrentDomain.BaseDirectory + "BarcodePRNFiles";

            DirectoryInfo dir = new DirectoryInfo(strPath);

            string directorypath = strPath + "\\";

            if (!dir.Exists)
                dir.Create();



            // The name joins the two numbers, then the day, month and year with hyphens, then the
            // hour, minute, second and millisecond in brackets, with no zero padding. With 2 and 3
            // it begins "BarcodePRNFile23".
            string fileName = "BarcodePRNFile" + rNo.ToString() + rmarNo.ToString() + DateTime.Now.Date.Day.ToString() + "-" +
                DateTime.Now.Date.Month.ToString() + "-" +
                DateTime.Now.Date.Year.ToString() + "(" +
                DateTime.Now.Hour.ToString() + "." +
                DateTime.Now.Minute.ToString() + "." +
                DateTime.Now.Second.ToString() + "." +
                DateTime.Now.Millisecond.ToString() + ").txt";

            return directorypath + fileName;
        }

        /// <summary>
        /// Overwrites any existing file. WriteLine adds one more CRLF after content that already
        /// ends in CRLF. A failure shows a message and returns false.
        /// </summary>
        private bool CreateFileWithGivenString(string filePath, string strValue)
        {
            bool IsCreated = false;
            try
            {
                // Passing false overwrites rather than appends. This constructor writes UTF-8
                // without a byte order mark, matching how the stored template was decoded.
                StreamWriter file1 = new StreamWriter(filePath, false);
                file1.WriteLine(strValue);
                file1.Close();
                IsCreated = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            return IsCreated;
        }

        /// <summary>
        /// Re-reads the partly filled label file rather than the template, so placeholders for the
        /// earlier panels are already filled. The marker arguments pick out this panel's set. For
        /// example, panel 2 passes "@$", "@##$", "@#", "#@", "$2@", and so on. Constant markers are
        /// stripped, removing only the first occurrence of each.
        /// </summary>
        public string ReadTheTextFileForMultiPanel(string str, string headerStr, string constantStr, string constantStrRev,
            object headerObj, object data, string serialNo, decimal noOfPrints, string fileName, FBarcodeConfigurationData configurationData,
            string expstring, string lblconststr, string lblconststrRev, string decimalStr, string headerDateStr, string headerDateFormateStr)
        {
            // Callers pass the file written for the earlier panels, and they write the result back
            // over that file.
            string stringToReturn = string.Empty;
            StreamReader reader = new StreamReader(fileName);
            using (reader)
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    // Checks run in this order on the changed line: row values, header values,
                    // header date, expiry, rounded decimals, then the constant markers.
                    if (line.Contains(str))
                    {
                        line = ReplaceTheGivenVariableDataForMultiPanel(str, data, serialNo, noOfPrints, configurationData, line, lblconststr, lblconststrRev);
                    }
                    // When there is no header, header placeholders are filled from the body row
                    // instead.
                    if (line.Contains(headerStr))
                    {
                        if (headerObj != null)
                            line = ReplaceTheGivenVariableDataForMultiPanel(headerStr, headerObj, serialNo, noOfPrints, configurationData, line, lblconststr, lblconststrRev);
                        else
                            line = ReplaceTheGivenVariableDataForMultiPanel(headerStr, data, serialNo, noOfPrints, configurationData, line, lblconststr, lblconststrRev);

                    }

                    if (line.Contains(headerDateStr))
                    {
                        // Header dates have no fallback to the row. With a null header the lookup
                        // throws inside ReplaceTheDateVariableData, which shows the message and
                        // returns an empty line.
                        line = ReplaceTheDateVariableData(headerDateStr, headerDateFormateStr, headerObj, line);
                    }
                    if (line.Contains(expstring))
                    {
                        // The per-panel format marker passed as headerDateFormateStr is used only
                        // for header dates; the expiry replacer looks for "@1F@".
                        line = ReplaceTheExpiryDateVariableDataForRMAMultiplePanel(expstring, data, serialNo, noOfPrints, configurationData, line, lblconststr, lblconststrRev);
                    }
                    if (line.Contains(decimalStr))
                    {
                        line = ReplaceTheDecimalVariableDataForMultiPanel(decimalStr, data, serialNo, noOfPrints, configurationData, line, lblconststr, lblconststrRev);
                    }
                    // Only the constant markers are removed here, and the text between them stays;
                    // the odd-sheet cleanup deletes the segment along with its text.
                    if (line.Contains(constantStr))
                    {
                        line = line.Remove(line.IndexOf(constantStr), constantStr.Length);
                    }
                    if (line.Contains(constantStrRev))
                    {
                        line = line.Remove(line.IndexOf(constantStrRev), constantStrRev.Length);
                    }
                    stringToReturn = stringToReturn + line + "\r\n";
                }
            }
            reader.Close();
            return stringToReturn;
        }

        /// <summary>
        /// Multi-panel version of the rounded decimal placeholder, using the panel's caption pair.
        /// A failure is caught, shows a message and blanks the line.
        /// </summary>
        public string ReplaceTheDecimalVariableDataForMultiPanel(string str, object data, string serialNo, decimal noOfPrints, FBarcodeConfigurationData configurationData, string line, string lblconststr, string lblconstrRev)
        {
            string stringToReturn = string.Empty;
            try
            {
                string variableName = line.Substring(line.IndexOf(str) + str.Length).Remove(line.Substring(line.IndexOf(str) + str.Length).IndexOf("$$"));
                string variableValue = string.Empty;

                variableValue = GetVariablevalue(data, variableName);
                variableValue = ConvertDecimaltoIntbyUsingStringvalue(variableValue);

                stringToReturn = line.Replace(str + variableName + "$$", variableValue);
                // The value is never empty here, because a blank turns into "0", so the caption is
                // kept and only its markers are removed.
                stringToReturn = ClearLable(variableValue, stringToReturn, lblconststr, lblconstrRev);
                if (stringToReturn.Contains(str))
                {
                    stringToReturn = ReplaceTheDecimalVariableDataForMultiPanel(str, data, serialNo, noOfPrints, configurationData, stringToReturn, lblconststr, lblconstrRev);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

            return stringToReturn;
        }

        /// <summary>
        /// Exceptions are not caught here. They pass through ReadTheTextFileForMultiPanel and the
        /// panel methods to the catch in CreateandPrintPRNFileForRMA.
        /// </summary>
        public string ReplaceTheExpiryDateVariableDataForRMAMultiplePanel(string str, object data, string serialNo, decimal noOfPrints, FBarcodeConfigurationData configurationData, string line, string lblconststr, string lblconstrRev)
        {
            string stringToReturn = string.Empty;
            string format = string.Empty;
            string variableName = line.Substring(line.IndexOf(str) + str.Length).Remove(line.Substring(line.IndexOf(str) + str.Length).IndexOf("$$"));
            string variableValue = string.Empty;

            variableValue = GetVariablevalue(data, variableName);


            if (line.Contains("@1F@"))
            {
                format = line.Substring(line.IndexOf("@1F@") + "@1F@".Length).Remove(line.Substring(line.IndexOf("@1F@") + "@1F@".Length).IndexOf("$$"));
                variableValue = CheckExpiryDate(variableValue, format);
                stringToReturn = line.Replace(str + variableName + "$$@1F@" + format + "$$", variableValue);
            }
            else
            {
                variableValue = CheckExpiryDate(variableValue, format);
                stringToReturn = line.Replace(str + variableName + "$$", variableValue);

            }
            stringToReturn = ClearLable(variableValue, stringToReturn, lblconststr, lblconstrRev);
            if (stringToReturn.Contains(str))
            {
                stringToReturn = ReplaceTheExpiryDateVariableDataForRMAMultiplePanel(str, data, serialNo, noOfPrints, configurationData, stringToReturn, lblconststr, lblconstrRev);
            }

            return stringToReturn;

        }

        /// <summary>
        /// For multi-panel labels, both the Qty and the Rate placeholders print the number of
        /// copies, not the row's own value.
        /// </summary>
        public string ReplaceTheGivenVariableDataForMultiPanel(string str, object data, string serialNo, decimal noOfPrints, FBarcodeConfigurationData configurationData, string line, string lblconststr, string lblconstrRev)
        {
            string stringToReturn = string.Empty;

            string variableName = line.Substring(line.IndexOf(str) + str.Length).Remove(line.Substring(line.IndexOf(str) + str.Length).IndexOf("$$"));
            string variableValue = string.Empty;

            // As in the single-label path, SerialNo and Barcode take the label's own barcode.
            if (variableName.Equals(FCols.SerialNo.ToString()) || variableName.Equals(FCols.Barcode.ToString()) || variableName.Equals(FCols.Barcode.ToString()))
            {
                variableValue = serialNo;
            }
            else if (variableName.Equals(FCols.Qty.ToString()))
            {
                // For 3 copies with QtyMode Four this prints "0003".
                variableValue = (decimal.One * noOfPrints).ToString();
                variableValue = ConvertDecimaltoIntbyUsingStringvalue(variableValue);
                variableValue = GetFourDigitQty(configurationData.QtyMode, variableValue);
            }
            else if (variableName.Equals(FCols.Rate.ToString()))
            {
                variableValue = (decimal.One * noOfPrints).ToString();
                variableValue = ConvertDecimaltoIntbyUsingStringvalue(variableValue);
                variableValue = GetFourDigitQty(configurationData.QtyMode, variableValue);
            }
            else
            {
                variableValue = GetVariablevalue(data, variableName);
            }
            stringToReturn = line.Replace(str + variableName + "$$", variableValue);
            // The caption pair is the one passed for this panel, for example "$2#" and "#2$" for
            // panel 2.
            stringToReturn = ClearLable(variableValue, stringToReturn, lblconststr, lblconstrRev);
            if (stringToReturn.Contains(str))
            {
                stringToReturn = ReplaceTheGivenVariableDataForMultiPanel(str, data, serialNo, noOfPrints, configurationData, stringToReturn, lblconststr, lblconstrRev);
            }
            return stringToReturn;
        }

        #region Supporting methods and classes

        /// <summary>
        /// Panel 1 of a multi-panel sheet. Qty always prints the copy count here, whatever the
        /// barcode type. An empty template gives an empty file.
        /// </summary>
        private string ReadTheTextFileForRMASinglePanel(object headerobj, object data, string serialNo, decimal noOfPrints, FBarcodeConfigurationData configurationData)
        {
            // Uses the same marker order as ReadTheTextFileForRMA, but header placeholders fall
            // back to the row, and quantity placeholders ignore the row.
            string stringToReturn = string.Empty;
            if (!string.IsNullOrEmpty(configurationData.PRN))
            {
                StringReader reader = new StringReader(configurationData.PRN);
                using (reader)
                {
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        if (line.Contains("@@"))
                        {
                            line = ReplaceTheGivenVariableDataForRMASinglePanel("@@", data, serialNo, noOfPrints, configurationData, line);
                        }
                        if (line.Contains("@##@"))
                        {
                            // With no header, as for a report row, header placeholders are filled
                            // from the row.
                            if (headerobj != null)
                                line = ReplaceTheGivenVariableDataForRMASinglePanel("@##@", headerobj, serialNo, noOfPrints, configurationData, line);
                            else
                            line = ReplaceTheGivenVariableDataForRMASinglePanel("@##@", data, serialNo, noOfPrints, configurationData, line);
                        }
                        if (line.Contains("$@#"))
                        {
                            line = ReplaceTheQtyVariableDataForRMASinglePanel("$@#", data, serialNo, noOfPrints, configurationData, line);
                        }
                        if (line.Contains("$@1#"))
                        {
                            line = ReplaceTheDecimalVariableDataForRMASinglePanel("$@1#", data, serialNo, noOfPrints, configurationData, line);
                        }
                        if (line.Contains("@1@"))
                        {
                            // Header dates are still read from headerobj, with no fallback to the
                            // row.
                            line = ReplaceTheDateVariableData("@1@", "@1F@", headerobj, line);
                        }
                        if (line.Contains("$1@"))
                        {
                            line = ReplaceExpiryDateTheVariableData("$1@", data, configurationData, line, noOfPrints, "$1#", "#1$");
                        }

                        stringToReturn = stringToReturn + line + "\r\n";

                    }
                }
                reader.Close();
            }
            return stringToReturn;
        }

        /// <summary>
        /// This method has no try. A non-numeric value from ConvertDecimaltoIntbyUsingStringvalue
        /// propagates to the caller's catch.
        /// </summary>
        private string ReplaceTheQtyVariableDataForRMASinglePanel(string str, object data, string serialNo, decimal noOfPrints, FBarcodeConfigurationData configurationData, string line)
        {
            string stringToReturn = string.Empty;

            string variableName = line.Substring(line.IndexOf(str) + str.Length).Remove(line.Substring(line.IndexOf(str) + str.Length).IndexOf("$$"));
            string variableValue = string.Empty;


            // The member name after the marker is used only to build the text to replace, and the
            // value is the copy count, so "$@#Qty$$" with 2 copies gives "2".
            variableValue = (decimal.One * noOfPrints).ToString();

            variableValue = ConvertDecimaltoIntbyUsingStringvalue(variableValue);
            variableValue = GetFourDigitQty(configurationData.QtyMode, variableValue);

            stringToReturn = line.Replace(str + variableName + "$$", variableValue);
            // Every "$@#" placeholder on the line gets the same copy count.
            if (stringToReturn.Contains(str))
            {
                stringToReturn = ReplaceTheQtyVariableDataForRMASinglePanel(str, data, serialNo, noOfPrints, configurationData, stringToReturn);
            }
            return stringToReturn;

        }

        /// <summary>
        /// Panel-1 version of the rounded decimal placeholder; no caption markers are cleared.
        /// </summary>
        private string ReplaceTheDecimalVariableDataForRMASinglePanel(string str, object data, string serialNo, decimal noOfPrints, FBarcodeConfigurationData configurationData, string line)
        {
            string stringToReturn = string.Empty;
            try
            {
                string variableName = line.Substring(line.IndexOf(str) + str.Length).Remove(line.Substring(line.IndexOf(str) + str.Length).IndexOf("$$"));
                string variableValue = string.Empty;

                variableValue = GetVariablevalue(data, variableName);
                variableValue = ConvertDecimaltoIntbyUsingStringvalue(variableValue);

                stringToReturn = line.Replace(str + variableName + "$$", variableValue);

                if (stringToReturn.Contains(str))
                {
                    stringToReturn = ReplaceTheDecimalVariableDataForRMASinglePanel(str, data, serialNo, noOfPrints, configurationData, stringToReturn);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

            return stringToReturn;
        }

        /// <summary>
        /// Four-panel version. When the total is not a multiple of 4, the last sheet is flushed at
        /// whichever of panels 1 to 3 reaches it. For example, a total of 10 prints two full sheets
        /// and then a sheet with panels 1 and 2 only.
        /// </summary>
        private string ReplacePRNFileForFourPanel(int rNo, int totalRows, decimal qty, string serialNo, string fileName, FBarcodeConfigurationData confData, string printerName, object headerObj, object obj, decimal noOfPrints)
        {

            if (rNo == 1)
            {
                string PRNFileContent = ReadTheTextFileForRMASinglePanel(headerObj, obj, serialNo, noOfPrints, confData);
                fileName = GetFileNameWithPath(1, 1);
                CreateFileWithGivenString(fileName, PRNFileContent);
                // A total of 9 flushes here at label 9, so the last sheet holds only panel 1.
                if (qty % 4 != 0)
                {
                    if (totalRows == qty)
                    {
                        string replacedString = ReadTheTextFileForDoublePanelOddNumber(confData, fileName);
                        CreateFileWithGivenString(fileName, replacedString);
                        RawFilePrint.SendFileToPrinter(printerName, fileName);
                    }
                }
            }
            else if (rNo == 2)
            {
                string PRNFileContent = ReadTheTextFileForMultiPanel("@$", "@##$", "@#", "#@",
                    headerObj, obj, serialNo, noOfPrints, fileName, confData, "$2@", "$2#", "#2$", "$@2#",
                    "@2@", "@2F@");
                CreateFileWithGivenString(fileName, PRNFileContent);
                if (qty % 4 != 0)
                {
                    if (totalRows == qty)
                    {
                        string replacedString = ReadTheTextFileForDoublePanelOddNumber(confData, fileName);
                        CreateFileWithGivenString(fileName, replacedString);
                        RawFilePrint.SendFileToPrinter(printerName, fileName);
                    }
                }

            }
            else if (rNo == 3)
            {
                string PRNFileContent = ReadTheTextFileForMultiPanel("@3$", "@3##$", "@3#", "#3@",
                    headerObj, obj, serialNo, noOfPrints, fileName, confData, "$3@", "$3#", "#3$", "$@3#",
                    "@3@", "@3F@");
                CreateFileWithGivenString(fileName, PRNFileContent);
                if (qty % 4 != 0)
                {
                    if (totalRows == qty)
                    {
                        string replacedString = ReadTheTextFileForDoublePanelOddNumber(confData, fileName);
                        CreateFileWithGivenString(fileName, replacedString);
                        RawFilePrint.SendFileToPrinter(printerName, fileName);
                    }
                }
            }
            else if (rNo == 4)
            {
                // Panel 4's marker set. This call completes the sheet, which is printed at once.
                string PRNFileContent = ReadTheTextFileForMultiPanel("@4$", "@4##$", "@4#", "#4@",
                   headerObj, obj, serialNo, noOfPrints, fileName, confData, "$4@", "$4#", "#4$", "$@4#",
                   "@4@", "@4F@");
                CreateFileWithGivenString(fileName, PRNFileContent);
                RawFilePrint.SendFileToPrinter(printerName, fileName);

                fileName = string.Empty;
                rNo = 0;
            }
            return fileName;
        }

        /// <summary>
        /// Panel-1 version of the row and header placeholder replacer. It has no try, so a
        /// placeholder with no closing "$$" throws up to the catch in CreateandPrintPRNFileForRMA.
        /// </summary>
        private string ReplaceTheGivenVariableDataForRMASinglePanel(string str, object data, string serialNo, decimal noOfPrints, FBarcodeConfigurationData configurationData, string line)
        {
            string stringToReturn = string.Empty;

            string variableName = line.Substring(line.IndexOf(str) + str.Length).Remove(line.Substring(line.IndexOf(str) + str.Length).IndexOf("$$"));
            string variableValue = string.Empty;

            if (variableName.Equals(FCols.SerialNo.ToString()) || variableName.Equals(FCols.Barcode.ToString()) || variableName.Equals(FCols.Barcode.ToString()))
            {
                variableValue = serialNo;
            }
            else if (variableName.Equals(FCols.Qty.ToString()))
            {
                variableValue = (decimal.One * noOfPrints).ToString();
                variableValue = ConvertDecimaltoIntbyUsingStringvalue(variableValue);
                variableValue = GetFourDigitQty(configurationData.QtyMode, variableValue);
            }
            else
            {
                variableValue = GetVariablevalue(data, variableName);
            }

            stringToReturn = line.Replace(str + variableName + "$$", variableValue);
            // Panel 1 clears the "$1#" and "#1$" caption pair, the same pair the single-label path
            // uses.
            stringToReturn = ClearLable(variableValue, stringToReturn, "$1#", "#1$");


            if (stringToReturn.Contains(str))
            {
                stringToReturn = ReplaceTheGivenVariableDataForRMASinglePanel(str, data, serialNo, noOfPrints, configurationData, stringToReturn);
            }

            return stringToReturn;
        }

        #endregion

        #endregion

        #endregion

        #endregion

        /// <summary>
        /// Marks a grid row whose barcodes were printed (the opening stock's row print) in light
        /// green.
        /// </summary>
        public void SetPrintedRowColor(DataGridRow row)
        {
            // A null row is ignored, and nothing in this class resets the color.
            if (row != null)
                row.Background = Brushes.LightGreen;
        }
    }
}
