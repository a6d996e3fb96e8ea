/*
 * A WPF user control that edits a grid of barcode print configurations (name, quantity mode,
 * attached PRN file) and saves them through a stored procedure. On construction it loads the
 * stored rows from the database, turning their hex-encoded file content into byte arrays, and
 * appends a blank row for new entry. Saving checks that names are distinct and rows are complete,
 * then builds one XML element per row except the trailing one, posting the file content as hex
 * text. A row's FilePath holds either a disk path string (recognised by a backslash) or a byte
 * array loaded from the database, and the encoding, decoding and viewing code all branch on that.
 * Other handlers browse for a file, show file content as text, edit the PRN text in a separate
 * dialog and delete rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using TalleTor.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using GarlaRex;
using TalleTor.LandevelEnums;
using GarlaRex.Helpers;
using System.Collections.ObjectModel;
using GarlaRex.ControlFactory;
using Newtonsoft.Json;
using System.Data;
using System.IO;
using FenlaTra;
using System.Windows.Documents;
using OpenFileDialog = System.Windows.Forms.OpenFileDialog;
using Screen = System.Windows.Forms.Screen;

namespace RalbeFen.Tools
{
    /// <summary>
    /// Interaction logic for BarcodeConfiguration.xaml
    /// </summary>
    public partial class BarcodeConfiguration : UserControl
    {
        /// <summary>
        /// Menu item this screen was opened for; its MenuItemId is written into every saved row and
        /// it is handed on when the screen refreshes.
        /// </summary>
        LandevelMenuItemData _fmData;
        TrailVersionHelper tvh;
        /// <summary>
        /// Header object bound to wpBarcodeHeader; its Name is sent as the filter when the rows are
        /// first loaded, and it is the fallback target of the notepad menu item.
        /// </summary>
        BarcodeConfigurationData _data;
        bool IsShortCtrlKeyDown = false;
        /// <summary>
        /// Rows shown in dgBody; the last row is treated as the blank entry row and is skipped by
        /// validation and by the XML builder.
        /// </summary>
        ObservableCollection<BarcodeConfigurationData> _bodyDataSource;
        DataConnHelper dch;
        ConfigurationHelper ch;
        MSGHelper msh;
                
        /// <summary>
        /// The grid is bound and its handlers attached before the database load, so the loaded rows
        /// and the trailing blank row go straight into the bound collection.
        /// </summary>
        public BarcodeConfiguration(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            this._fmData = fmData;
            dch = new DataConnHelper();
            msh = new MSGHelper();
            ch = new ConfigurationHelper();
            _data = new BarcodeConfigurationData();
            _bodyDataSource = new ObservableCollection<BarcodeConfigurationData>();
            wpBarcodeHeader.DataContext = _data;
            dgBody.ItemsSource = _bodyDataSource;
            dgComboQtyMode.ItemsSource = GetQtyModeList();
            dgBody.LoadingRow += new EventHandler<DataGridRowEventArgs>(dgBody_LoadingRow);
            this.dgBody.RowEditEnding += new EventHandler<DataGridRowEditEndingEventArgs>(this.DgBody_RowEditEnding);
            GetPNRFileDataFromDB();
        }

        #region Add New Row

        /// <summary>
        /// Each row edit that ends tries to append a fresh blank row; AddNewRow decides whether one
        /// is needed.
        /// </summary>
        private void DgBody_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            this.AddNewRow();
        }
        private void AddNewRow()
        {
            if (this.CanAddNewRow())
            {
                this._bodyDataSource.Add(new BarcodeConfigurationData());
            }
        }
        /// <summary>
        /// Returns true only when the collection is non-empty and every row has a Name, a QtyMode
        /// and a non-empty FilePath; the first incomplete row returns false at once. Example: rows
        /// [complete, blank] give false, so no second blank row appears until the current blank row
        /// has been filled in; an empty collection also gives false.
        /// </summary>
        private bool CanAddNewRow()
        {
            bool canAddRow = false;
            int pointer = 0;
            foreach (BarcodeConfigurationData _data in this._bodyDataSource)
            {
                pointer++;
                if (!string.IsNullOrEmpty(_data.Name))
                {
                    if (!string.IsNullOrEmpty(_data.QtyMode))
                    {
                        if (_data.FilePath != null && !string.IsNullOrEmpty(_data.FilePath.ToString()))
                        {
                            canAddRow = true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            return canAddRow;
        }
        #endregion

        /// <summary>
        /// The two values offered by the grid's quantity-mode combo column.
        /// </summary>
        private List<string> GetQtyModeList()
        {
            List<string> QtyModeList = new List<string>();
            QtyModeList.Add("Normal");
            QtyModeList.Add("Four");
            return QtyModeList;
        }
        /// <summary>
        /// Row headers show the 1-based position, so the row at index 0 is labelled "1".
        /// </summary>
        void dgBody_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }
        /// <summary>
        /// Turns a row's FilePath into uppercase hex text with no separators. A string containing a
        /// backslash is read from disk; any other value is treated as a byte array. Example: bytes
        /// {0x1A, 0xF0} become "1A-F0" from BitConverter and then "1AF0". A null or empty value
        /// gives an empty string.
        /// </summary>
        private string GetImageResultForPosting(object imagePath)
        {
            if (imagePath != null)
            {
                if (!string.IsNullOrEmpty(imagePath.ToString()))
                {
                    byte[] bytes;
                    string picResult;
                    if (imagePath.ToString().Contains("\\"))
                    {
                        bytes = GetImageArray(imagePath.ToString());
                        if (bytes == null)
                        {
                            // The IOException is caught in btnSave_Click, which shows the message
                            // and stops the save.
                            throw new IOException("Unable to read file " + imagePath.ToString());
                        }
                        picResult = BitConverter.ToString(bytes).Replace("-", "");
                        return picResult;
                    }
                    else
                    {
                        picResult = BitConverter.ToString(imagePath as byte[]).Replace("-", "");
                        return picResult;
                    }

                }
            }
            return string.Empty;
        }
        /// <summary>
        /// Returns the file bytes, or null for an empty path or when reading throws; the exception
        /// is discarded here and the caller decides how to report it.
        /// </summary>
        private byte[] GetImageArray(string imagePath)
        {
            try
            {
                if (!string.IsNullOrEmpty(imagePath))
                {
                    return File.ReadAllBytes(imagePath);
                }
            }
            catch
            {
            }
            return null;
        }
        /// <summary>
        /// The save runs only when the number of distinct names equals the number of rows. The
        /// trailing blank row counts in both, so [A, B, blank] gives 3 == 3 and continues, while
        /// [A, A, blank] gives 2 != 3 and shows the repeated-name message.
        /// </summary>
        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            XElement xmlRow = new XElement("BarcodeConfiguration");
            if (this._bodyDataSource.Count >= 1)
            {
                var dist = _bodyDataSource.Select(x => x.Name).Distinct().ToList();
                if (dist.Count >= 1)
                {
                    if (dist.Count == _bodyDataSource.Count)
                    {
                        if (NameValidation())
                        {
                            XElement resultRowbyRow;
                            try
                            {
                                resultRowbyRow = GetBarcodeConfigDataXElementRowWise();
                            }
                            catch (IOException ex)
                            {
                                msh.MessageBox(MessageType.Error, ex.Message);
                                return;
                            }
                            // An empty result from the stored procedure is taken as success; the
                            // screen is refreshed whatever the result.
                            string resultSave = dch.GetResultFromDataBase(SPName.spInsertBarcodeConfiguration.ToString(), resultRowbyRow, TransType.BarcodeConfiguration.ToString());
                            if (string.IsNullOrEmpty(resultSave))
                            {
                                msh.MessageBox(MessageType.Success, "Barcode Configuration saved successfully");
                            }

                            RefreshTransaction();
                        }
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Success, "The same name repeated , please change the name.");
                    }

                }
            }
            else
            {
                // With no rows at all, an empty BarcodeConfiguration element is posted without any
                // checks.
                XElement resultRowbyRow = GetBarcodeConfigDataXElementRowWise();
                string resultSave = dch.GetResultFromDataBase(SPName.spInsertBarcodeConfiguration.ToString(), resultRowbyRow, TransType.BarcodeConfiguration.ToString());
            }

        }
        /// <summary>
        /// Checks every row except the last and reports the first incomplete one by its 1-based
        /// number. Example: [complete, missing QtyMode, blank] shows "Please enter QtyMode in Row
        /// 2". With only one row (the blank one) it returns false and shows nothing, so the save
        /// does nothing.
        /// </summary>
        private bool NameValidation()
        {
            bool result = false;
            if (this._bodyDataSource.Count > 1)
            {
                int pointer = 0;
                foreach (BarcodeConfigurationData _data in this._bodyDataSource)
                {
                    // When pointer reaches Count - 1 the last row is skipped; pointer is
                    // incremented before the checks, so the numbers in the messages start at 1.
                    if (this._bodyDataSource.Count - 1 != pointer)
                    {
                        pointer++;
                        if (!string.IsNullOrEmpty(_data.Name))
                        {
                            if (!string.IsNullOrEmpty(_data.QtyMode))
                            {
                                if (_data.FilePath != null && !string.IsNullOrEmpty(_data.FilePath.ToString()))
                                {
                                    result = true;
                                }
                                else
                                {
                                    msh.MessageBox(MessageType.Success, "Please Select PRN File in Row " + pointer.ToString());
                                    return false;
                                }
                            }
                            else
                            {
                                msh.MessageBox(MessageType.Success, "Please enter QtyMode in Row " + pointer.ToString());
                                return false;
                            }
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Success, "Please enter Name in Row " + pointer.ToString());
                            return false;
                        }
                    }

                }
            }
            return result;
        }

        /// <summary>
        /// Sends the header Name to the select procedure and parses the returned XML. Each child
        /// element becomes a row and must carry Name, QtyMode, PRN and PRNFile attributes. PRNFile
        /// is hex text that is decoded into bytes.
        /// </summary>
        private void GetPNRFileDataFromDB()
        {
            XElement xmlRow = new XElement("BarcodeConfigurationData", new XAttribute("Name", this._data.Name));
            string pnrResult = dch.GetResultFromDataBase(SPName.spPrintconfigPRNfileSELECT.ToString(), xmlRow, TransType.BarcodeConfigurationSelect.ToString());
            if (!string.IsNullOrEmpty(pnrResult))
            {
                XElement xRow = XElement.Parse(pnrResult);

                foreach (XElement xElement in xRow.Elements())
                {
                    BarcodeConfigurationData pnrData = new BarcodeConfigurationData();
                    pnrData.Name = xElement.Attribute("Name").Value;
                    pnrData.QtyMode = xElement.Attribute("QtyMode").Value;
                    pnrData.PRN = xElement.Attribute("PRN").Value;
                    pnrData.FilePath = GetImageResultOfMember(xElement.Attribute("PRNFile").Value);
                    this._bodyDataSource.Add(pnrData);
                }
            }
            // Added whether or not anything was loaded, so the grid always starts with one blank
            // row at its end.
            this._bodyDataSource.Add(new BarcodeConfigurationData());
        }

        /// <summary>
        /// Reverses the hex encoding used when saving: a value without a backslash is read as pairs
        /// of hex digits, so "1AF0" becomes {0x1A, 0xF0}. Null values and values containing a
        /// backslash are returned unchanged. Any parse error makes the result an empty string; for
        /// example "1AF" gives a one-byte array, and Substring(2, 2) then throws.
        /// </summary>
        private object GetImageResultOfMember(object value)
        {
            object result;
            try
            {
                if (value != null && !value.ToString().Contains("\\"))
                {
                    int chars = value.ToString().Length;
                    byte[] bytes = new byte[chars / 2];
                    for (int i = 0; i < chars; i += 2)
                    {
                        bytes[i / 2] = Convert.ToByte(value.ToString().Substring(i, 2), 16);
                    }
                    result = bytes;
                }
                else
                {
                    result = value;
                }
            }
            catch (Exception)
            {
                result = string.Empty;
            }
            return result;
        }

        /// <summary>
        /// Builds one BarcodeConfigurationData element per row except the last. Name is trimmed,
        /// and PRN and ConfigurationValue are always posted as empty strings, so PRN text edited in
        /// the dialog is not part of this XML. An unreadable file path ends the build with an
        /// IOException.
        /// </summary>
        public XElement GetBarcodeConfigDataXElementRowWise()
        {
            XElement xRow = new XElement("BarcodeConfiguration");
            int pointer = 0;
            foreach (var item in _bodyDataSource)
            {
                if (_bodyDataSource.Count - 1 != pointer)
                {
                    pointer++;

                    string PRNImgBytes = GetImageResultForPosting(item.FilePath);

                    XElement xItem = new XElement("BarcodeConfigurationData",
                        new XAttribute("MenuItemId", this._fmData.MenuItemId),
                        new XAttribute("Name", item.Name.Trim()),
                        new XAttribute("QtyMode", item.QtyMode),
                        new XAttribute("PRN", String.Empty),
                        new XAttribute("ConfigurationValue", String.Empty),
                        new XAttribute("PRNFile", PRNImgBytes)
                        );
                    xRow.Add(xItem);
                }
            }
            return xRow;
        }
        /// <summary>
        /// Doubles single quotes and wraps the result in quotes, so it's becomes 'it''s'.
        /// </summary>
        public string GetStringValueForPostingNew(string value)
        {
            if (value.Contains("'"))
            {
                value = value.Replace("'", "''");
            }
            return "'" + value + "'";
        }

        /// <summary>
        /// Resets the grid to a single blank row, keeping the trailing-blank-row layout; nothing is
        /// written to the database.
        /// </summary>
        private void btnClear_Click(object sender, RoutedEventArgs e)
        {
            this._bodyDataSource.Clear();
            this._bodyDataSource.Add(new BarcodeConfigurationData());
        }

        public void RefreshTransaction()
        {
            ch.NewMenuCallingWhenRefreshTransaction(_fmData);
        }

        /// <summary>
        /// Resets the bound header object; QtyMode becomes null, not empty.
        /// </summary>
        public void HeaderClear()
        {
            _data.Name = string.Empty;
            _data.QtyMode = null;
            _data.PRN = string.Empty;

        }

        /// <summary>
        /// Switches to full-row selection and selects the current cell's row, so a click on the row
        /// number marks the whole row; miDelete_Click switches back to CellOrRowHeader.
        /// </summary>
        private void DataGridRNo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            //Row Header selection Code
            this.dgBody.SelectionUnit = DataGridSelectionUnit.FullRow;
            this.dgBody.SelectedItem = this.dgBody.CurrentCell.Item as BarcodeConfigurationData;
        }

        private void miDelete_Click(object sender, RoutedEventArgs e)
        {
            var colName = this.dgBody.CurrentCell;
            if (this._bodyDataSource.Count >= 0)
            {
                BarcodeConfigurationData _data = this.dgBody.CurrentCell.Item as BarcodeConfigurationData;
                if (_data != null)
                {
                    // The trailing blank row can be deleted too; a fresh blank row then takes its
                    // place at the end.
                    if (msh.MessageBox(MessageType.Success, "Are you sure, want to delete the Row?", true))
                    {
                        // The position has to be read before Remove, because afterwards IndexOf
                        // would return -1. Example: with 3 rows, deleting index 2 sets wasLastRow.
                        bool wasLastRow = this._bodyDataSource.IndexOf(_data) == this._bodyDataSource.Count - 1;
                        this._bodyDataSource.Remove(_data);
                        if (wasLastRow)
                        {
                            this._bodyDataSource.Add(new BarcodeConfigurationData());
                        }
                        // Headers are assigned in dgBody_LoadingRow, so the remaining rows are
                        // numbered again through the helper after a deletion.
                        DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(this.dgBody, this._bodyDataSource.Count);
                        msh.MessageBox(MessageType.Success, "Row deleted successfully");
                    }
                }
            }
            else
            {
                msh.MessageBox(MessageType.Success, "The current row cannot be deleted.");
            }
            //Row Header selection Code
            this.dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
        }

        private void txtPRN_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                if (IsShortCtrlKeyDown)
                {
                    if (e.Key == Key.I)
                    {
                        BarcodeConfigKeyUp(sender as TextBox);
                    }
                }
                IsShortCtrlKeyDown = false;
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }

        /// <summary>
        /// The row is taken from the TextBox's DataContext; a sender that is not a TextBox does
        /// nothing.
        /// </summary>
        public void BarcodeConfigKeyUp(Object sender)
        {
            try
            {
                TextBox tb = sender as TextBox;
                if (tb != null)
                {
                    var data = tb.DataContext as BarcodeConfigurationData;
                    NotepadCallingProcess(data);
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }

        /// <summary>
        /// Only sets the flag, and only for Ctrl; txtPRN_KeyUp uses it and clears it.
        /// </summary>
        private void txtPRN_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.LeftCtrl || e.Key == Key.RightCtrl)
                {
                    IsShortCtrlKeyDown = true;
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }

        }

        /// <summary>
        /// Edits the PRN of the current cell's row, or of the header object when the current cell
        /// has no row item.
        /// </summary>
        private void miNotepad_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var colName = this.dgBody.CurrentCell;

                BarcodeConfigurationData _data = this.dgBody.CurrentCell.Item as BarcodeConfigurationData;
                if (_data != null)
                    NotepadCallingProcess(_data);
                else
                    NotepadCallingProcess(this._data);

            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }

        /// <summary>
        /// Opens the narration dialog with the row's current PRN and writes the text back only when
        /// the dialog reports OK, so cancelling leaves PRN unchanged.
        /// </summary>
        private void NotepadCallingProcess(BarcodeConfigurationData data)
        {
            try
            {
                if (data != null)
                {
                    var narrationObj = new NarrationShortCutKeyForBodyUC(data.PRN, ScreenType.PNR.ToString());
                    if (narrationObj.win.OKClicked)
                    {
                        data.PRN = narrationObj._narrationData.Narration1;
                    }
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }

        /// <summary>
        /// The row comes from the button's DataContext, so the button of each grid row edits its
        /// own row.
        /// </summary>
        private void btnPRN_Click(object sender, RoutedEventArgs e)
        {
            var btn = sender as Button;
            BarcodeConfigurationData bodyData = null;
            if (btn != null && btn.DataContext != null)
            {
                bodyData = btn.DataContext as BarcodeConfigurationData;
                if (bodyData != null)
                {
                    BrowseButtonProcess(bodyData);
                }
            }
        }

        /// <summary>
        /// An accepted file is stored as its full path string, so a later save reads it from disk.
        /// Files that are too large are rejected and the row keeps its previous FilePath.
        /// </summary>
        private void BrowseButtonProcess(BarcodeConfigurationData bodyData)
        {
            var open = OpenDialogBox();
            // SafeFileName is empty when the dialog was cancelled, so nothing changes.
            if (!string.IsNullOrEmpty(open.SafeFileName))
            {
                if (ImageValidation(open.FileName))
                {
                    bodyData.FilePath = open.FileName;
                }
                else
                {
                    msh.MessageBox(MessageType.Success, "Image should be less than or equal to 3MB.");
                }
            }
        }
        /// <summary>
        /// Shows the file content decoded as UTF-8 in a wrapping TextBox inside a window 200 pixels
        /// smaller in each direction than the primary screen's working area. A path to a missing
        /// file shows nothing, and any exception is swallowed.
        /// </summary>
        private void btnShow_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var btn = sender as Button;
                BarcodeConfigurationData bodyData = null;
                if (btn != null && btn.DataContext != null)
                {
                    bodyData = btn.DataContext as BarcodeConfigurationData;
                    if (bodyData != null)
                    {
                        if (bodyData.FilePath != null && !string.IsNullOrEmpty(bodyData.FilePath.ToString()))
                        {
                            if (bodyData.FilePath.ToString().Contains("\\"))
                            {
                                var f = new FileInfo(bodyData.FilePath.ToString());
                                if (f != null)
                                {
                                    bool exists = f.Exists;
                                    if (exists)
                                    {
                                        var bytes = File.ReadAllBytes(bodyData.FilePath.ToString());
                                        var scroll = new ScrollViewer();
                                        var textBox = new System.Windows.Controls.TextBox();
                                        textBox.TextWrapping = System.Windows.TextWrapping.Wrap;
                                        string s = System.Text.Encoding.UTF8.GetString(bytes);
                                        textBox.Text = s;
                                        scroll.Content = textBox;
                                        var grid = new Grid();
                                        grid.Children.Add(scroll);
                                        var _win = new CustomWindow(grid, "", "", "PRN File");
                                        _win.Height = Screen.PrimaryScreen.WorkingArea.Height - 200;
                                        _win.Width = Screen.PrimaryScreen.WorkingArea.Width - 200;
                                        _win.ShowDialog();
                                    }
                                }
                            }
                            else
                            {
                                // Here FilePath holds bytes loaded from the database, not a path.
                                var bytes = bodyData.FilePath as byte[];
                                var scroll = new ScrollViewer();
                                var textBox = new System.Windows.Controls.TextBox();
                                textBox.TextWrapping = System.Windows.TextWrapping.Wrap;
                                string s = System.Text.Encoding.UTF8.GetString(bytes);
                                textBox.Text = s;
                                scroll.Content = textBox;
                                var grid = new Grid();
                                grid.Children.Add(scroll);
                                var win = new CustomWindow(grid, "", "", "PRN File");
                                win.Height = Screen.PrimaryScreen.WorkingArea.Height - 200;
                                win.Width = Screen.PrimaryScreen.WorkingArea.Width - 200;
                                win.ShowDialog();
                            }
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Success, "No file selected.");
                        }
                    }
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Opens in the application base directory with the PRN filter preselected (FilterIndex is
        /// 1-based, so 3 is the third filter). The dialog object is returned even after a cancel;
        /// callers test SafeFileName.
        /// </summary>
        public OpenFileDialog OpenDialogBox()
        {
            OpenFileDialog open = new OpenFileDialog();
            try
            {
                string currentDirectory = System.AppDomain.CurrentDomain.BaseDirectory;
                open.InitialDirectory = currentDirectory;
                open.Filter = "All Files|*.*|Text Files|*.txt|PRN Files|*.prn";
                open.FilterIndex = 3;
                open.ShowDialog();

                if (!string.IsNullOrEmpty(open.FileName))
                {
                    if (!string.IsNullOrEmpty(open.SafeFileName))
                    {
                        return open;
                    }
                    msh.MessageBox(MessageType.Success, "Please Select Proper File.");
                }
            }
            catch
            {
            }
            return open;
        }

        /// <summary>
        /// Accepts sizes strictly below 3145728 bytes (3 × 1024 × 1024).
        /// </summary>
        public bool ImageValidation(string filePath)
        {
            var f = new FileInfo(filePath);
            if (f != null)
            {
                var keyImageSize = f.Length;
                if (keyImageSize < 3145728) //3 mb=3145728
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            return true;
        }


    }
}
