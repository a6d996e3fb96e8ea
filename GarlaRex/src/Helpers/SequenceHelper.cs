/*
 * Saves and applies per-screen ordering for a transaction entry form, and loads a translation
 * table. SequenceFileGenerationProcess writes two text files named after the menu item id: one for
 * header fields and one for body columns. Each line has the form "ColumnName,Caption,n", numbered
 * from 1 in collection order. The two apply methods first store fmData in _fmData, and the private
 * readers use it to find the file. The body reader converts n to a zero-based DataGrid
 * DisplayIndex, while the header reader only sorts by n and re-adds header panels in that order.
 * GetDictionaryList fills the instance field that GetTranslatedData searches, so translation works
 * only after it has run on the same instance.
 */
using GarlaRex.ControlFactory;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;

namespace GarlaRex.Helpers
{
    /// <summary>
    /// Holds one parsed sequence line. A field left empty in the file keeps its default: an empty
    /// string for the texts and 0 for Sequence.
    /// </summary>
    public class SequenceData
    {
        public string ColumnName
        {
            get { return columnName; }
            set { columnName = value; }
        }

        public string Caption
        {
            get { return caption; }
            set { caption = value; }
        }

        public int Sequence
        {
            get { return sequence; }
            set { sequence = value; }
        }

        string columnName = string.Empty;
        string caption = string.Empty;
        int sequence = 0;
    }

    public class SequenceHelper
    {
        /// <summary>
        /// This field is overwritten by each apply method before the matching reader runs. The
        /// readers take MenuItemId from here, so calling them before an apply method would use the
        /// default item.
        /// </summary>
        LandevelMenuItemData _fmData = new LandevelMenuItemData();
        /// <summary>
        /// Used to turn a bare file name into a full path, and the same call is used for reading
        /// and for writing. The written files are therefore the ones the readers later open.
        /// </summary>
        TrailVersionHelper tvh = new TrailVersionHelper();
        MSGHelper msh;
        /// <summary>
        /// Replaced by a new dictionary on each GetDictionaryList call, which discards earlier
        /// entries.
        /// </summary>
        Dictionary<string, string> dictionaryList = new Dictionary<string, string>();

        public SequenceHelper()
        {
        }

        /// <summary>
        /// For each file entry, the method finds body columns whose header, trimmed and
        /// lower-cased, equals the entry's name. Only the five Entry column types with ConfigTypeId
        /// not -1 are moved. For example, the third line "Qty,Quantity,5" becomes Sequence 4. A
        /// body column headed "quantity" then gets DisplayIndex 4, and the footer column at
        /// position 2 also gets DisplayIndex 4.
        /// </summary>
        public void SequenceWiseBodySettingProcess(LandevelMenuItemData fmData, DataGrid dgBody, DataGrid dgFooter = null)
        {
            try
            {
                _fmData = fmData;
                if (dgBody != null)
                {
                    List<SequenceData> sequenceList = GetColumnsSequenceList().ToList();
                    if (sequenceList != null && sequenceList.Count > 0)
                    {
                        // index counts file entries, not matched columns. It still advances when
                        // no column matches, so footer columns are taken to be in file order.
                        int index = 0;
                        foreach (SequenceData sd in sequenceList)
                        {
                            List<DataGridColumn> dataGridItemCollection = new List<DataGridColumn>();

                            // When a caption is given, only the caption is matched. ColumnName is
                            // used only when Caption is empty.
                            if (!string.IsNullOrEmpty(sd.Caption))
                                dataGridItemCollection = dgBody.Columns.Where(x => x.Header.ToString().ToLower().Trim().Equals(sd.Caption.ToLower().Trim())).ToList();
                            else
                                dataGridItemCollection = dgBody.Columns.Where(x => x.Header.ToString().ToLower().Trim().Equals(sd.ColumnName.ToLower().Trim())).ToList();

                            foreach (DataGridColumn column in dataGridItemCollection)
                            {
                                // ConfigTypeId is read through each concrete column type in turn.
                                // A column of any other type is left where it is, and so is its
                                // footer column.
                                if (column is EntryDataGridTemplateColumn)
                                {
                                    if (((EntryDataGridTemplateColumn)column).ConfigTypeId != -1)
                                    {
                                        ((EntryDataGridTemplateColumn)column).DisplayIndex = sd.Sequence;
                                        if (dgFooter != null)
                                        {
                                            // If the footer has no column at index, the indexer
                                            // throws. The catch below then shows the message, and
                                            // later file entries are not applied.
                                            dgFooter.Columns[index].DisplayIndex = sd.Sequence;
                                        }
                                    }
                                }
                                else if (column is EntryDataGridMultiTextColumn)
                                {
                                    if (((EntryDataGridMultiTextColumn)column).ConfigTypeId != -1)
                                    {
                                        ((EntryDataGridMultiTextColumn)column).DisplayIndex = sd.Sequence;
                                        if (dgFooter != null)
                                        {
                                            dgFooter.Columns[index].DisplayIndex = sd.Sequence;
                                        }
                                    }
                                }
                                else if (column is EntryDataGridTextColumn)
                                {
                                    if (((EntryDataGridTextColumn)column).ConfigTypeId != -1)
                                    {
                                        ((EntryDataGridTextColumn)column).DisplayIndex = sd.Sequence;
                                        if (dgFooter != null)
                                        {
                                            dgFooter.Columns[index].DisplayIndex = sd.Sequence;
                                        }
                                    }
                                }
                                else if (column is EntryDataGridComboBoxColumn)
                                {
                                    if (((EntryDataGridComboBoxColumn)column).ConfigTypeId != -1)
                                    {
                                        ((EntryDataGridComboBoxColumn)column).DisplayIndex = sd.Sequence;
                                        if (dgFooter != null)
                                        {
                                            dgFooter.Columns[index].DisplayIndex = sd.Sequence;
                                        }
                                    }
                                }
                                else if (column is EntryDataGridCheckBoxColumn)
                                {
                                    if (((EntryDataGridCheckBoxColumn)column).ConfigTypeId != -1)
                                    {
                                        ((EntryDataGridCheckBoxColumn)column).DisplayIndex = sd.Sequence;
                                        if (dgFooter != null)
                                        {
                                            dgFooter.Columns[index].DisplayIndex = sd.Sequence;
                                        }
                                    }
                                }
                            }
                            index++;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // MSGHelper is a struct, so the unassigned msh can still show the message here
                // and in every other call to msh.
                msh.MessageBox(MessageType.Information, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Reads the body file for _fmData's MenuItemId. A missing file or an empty path gives an
        /// empty list, and the caller then changes nothing. Lines with fewer than three
        /// comma-separated fields are skipped. A non-numeric third field makes Convert.ToInt32
        /// throw, and the exception reaches the caller's catch.
        /// </summary>
        private List<SequenceData> GetColumnsSequenceList()
        {
            List<SequenceData> sequenceList = new List<SequenceData>();

            string fileName = _fmData.MenuItemId.ToString() + "SequenceFile.txt";
            string filePath = tvh.GetBaseDirectoryPathWithFileNameForAuto(fileName);
            if (!string.IsNullOrEmpty(filePath))
            {
                if (System.IO.File.Exists(filePath) == true)
                {
                    System.IO.StreamReader objReader = new System.IO.StreamReader(filePath);
                    string sLine = string.Empty;
                    using (objReader)
                    {
                        while ((sLine = objReader.ReadLine()) != null)
                        {
                            SequenceData sd = new SequenceData();
                            string[] rowValues = sLine.Split(',');
                            if (rowValues != null && rowValues.Count() > 2)
                            {
                                if (!string.IsNullOrEmpty(rowValues[0])) sd.ColumnName = rowValues[0];
                                if (!string.IsNullOrEmpty(rowValues[1])) sd.Caption = rowValues[1];
                                // Subtracting 1 turns the one-based file number into a zero-based
                                // DisplayIndex, so "1" becomes 0. An empty third field keeps 0
                                // instead of becoming -1.
                                if (!string.IsNullOrEmpty(rowValues[2])) sd.Sequence = Convert.ToInt32(rowValues[2]) - 1;
                                sequenceList.Add(sd);
                            }

                        }
                    }
                    objReader.Close();
                }
            }

            return sequenceList;
        }

        public void SequenceWiseHeaderSettingProcess(LandevelMenuItemData fmData, WrapPanel wpHeader)
        {
            try
            {
                _fmData = fmData;
                if (wpHeader != null)
                {
                    // OrderBy keeps file order for equal numbers. The numbers stay one-based here
                    // because only their order matters.
                    List<SequenceData> sequenceList = GetHeaderFieldsSequenceList().OrderBy(x => x.Sequence).ToList();
                    if (sequenceList != null && sequenceList.Count > 0)
                    {
                        // Only StackPanel children are captured before Clear. Children of other
                        // types, and panels that no entry matches, are not added back. The method
                        // reaches this point only when the file has at least one entry, so with no
                        // file the panel is left untouched.
                        List<StackPanel> lstStackPanelCollection = wpHeader.Children.OfType<StackPanel>().ToList();
                        wpHeader.Children.Clear();
                        foreach (SequenceData sd in sequenceList)
                        {
                            if (lstStackPanelCollection != null && lstStackPanelCollection.Count > 0)
                            {
                                foreach (StackPanel sp in lstStackPanelCollection)
                                {
                                    List<CustomLabel> customLabelList = sp.Children.OfType<CustomLabel>().ToList();
                                    if (customLabelList != null && customLabelList.Count > 0)
                                    {
                                        CustomLabel lbl = customLabelList[0];
                                        // A panel matches when its first CustomLabel's text
                                        // exactly equals the entry's ColumnName or Caption, with
                                        // case significant. The break adds at most one panel for
                                        // each entry.
                                        if (lbl != null && (lbl.Text.Equals(sd.ColumnName) || lbl.Text.Equals(sd.Caption)))
                                        {
                                            wpHeader.Children.Add(sp);
                                            break;
                                        }
                                    }
                                }
                            }

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Information, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Same format as the body file, but without the minus one, because the header apply method
        /// only sorts by these numbers.
        /// </summary>
        private List<SequenceData> GetHeaderFieldsSequenceList()
        {
            List<SequenceData> sequenceList = new List<SequenceData>();

            string fileName = _fmData.MenuItemId.ToString() + "HeaderSequenceFile.txt";
            string filePath = tvh.GetBaseDirectoryPathWithFileNameForAuto(fileName);
            if (!string.IsNullOrEmpty(filePath))
            {
                if (System.IO.File.Exists(filePath) == true)
                {
                    System.IO.StreamReader objReader = new System.IO.StreamReader(filePath);
                    string sLine = string.Empty;
                    using (objReader)
                    {
                        while ((sLine = objReader.ReadLine()) != null)
                        {
                            SequenceData sd = new SequenceData();
                            string[] rowValues = sLine.Split(',');
                            if (rowValues != null && rowValues.Count() > 2)
                            {
                                if (!string.IsNullOrEmpty(rowValues[0])) sd.ColumnName = rowValues[0];
                                if (!string.IsNullOrEmpty(rowValues[1])) sd.Caption = rowValues[1];
                                if (!string.IsNullOrEmpty(rowValues[2])) sd.Sequence = Convert.ToInt32(rowValues[2]);
                                sequenceList.Add(sd);
                            }

                        }
                    }
                    objReader.Close();
                }
            }
            return sequenceList;
        }

        /// <summary>
        /// The header file is written before the body file. If writing the header file throws, the
        /// body file is not written and only the error message is shown.
        /// </summary>
        public void SequenceFileGenerationProcess(ObservableCollection<TransactionConfigurationBodyData> headerDataSource, ObservableCollection<TransactionConfigurationBodyData> bodyDataSource, int menuItemId)
        {
            try
            {
                HeaderSequenceSettingProcess(headerDataSource, menuItemId);
                BodySequenceSettingProcess(bodyDataSource, menuItemId);
                msh.MessageBox(MessageType.Information, "Sequence File Saved Successfully.");
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Information, ex.Message.ToString());
            }
        }

        private void HeaderSequenceSettingProcess(ObservableCollection<TransactionConfigurationBodyData> headerDataSource, int menuItemId)
        {
            string fileName = menuItemId.ToString() + "HeaderSequenceFile.txt";
            string filePath = tvh.GetBaseDirectoryPathWithFileNameForAuto(fileName);
            // The StreamWriter constructor creates or overwrites the file. An empty path makes it
            // throw, and the caller's catch handles that.
            System.IO.StreamWriter textFile = new System.IO.StreamWriter(filePath);
            SequenceSetting(textFile, headerDataSource);
        }

        private void BodySequenceSettingProcess(ObservableCollection<TransactionConfigurationBodyData> bodyDataSource, int menuItemId)
        {
            string fileName = menuItemId.ToString() + "SequenceFile.txt";
            string filePath = tvh.GetBaseDirectoryPathWithFileNameForAuto(fileName);
            System.IO.StreamWriter textFile = new System.IO.StreamWriter(filePath);
            SequenceSetting(textFile, bodyDataSource);
        }

        /// <summary>
        /// Writes the lines in collection order and closes the writer when done. For example, items
        /// A and B produce "A,capA,1" and "B,capB,2", each ending in CRLF. A comma inside a name or
        /// caption adds a field, which shifts the number the readers take from the third field.
        /// </summary>
        private void SequenceSetting(System.IO.StreamWriter textFile, ObservableCollection<TransactionConfigurationBodyData> dataSource)
        {
            int sequenceNo = 0;
            foreach (TransactionConfigurationBodyData tcb in dataSource)
            {
                sequenceNo = sequenceNo + 1;
                textFile.Write(tcb.ColumnName + "," + tcb.Caption + "," + sequenceNo.ToString() + "\r\n");
            }
            textFile.Close();
        }

        //Translated data
        public string GetLanguageFile(int lang)
        {
            string fileName = string.Empty;

            string filePath = string.Empty;

            // Any language value other than the three listed leaves the path empty. A caller's
            // IsNullOrEmpty check then skips reading a file.
            switch (lang)
            {
                case (int)LandevelEnums.ApplicationLanguages.Hindhi:
                    filePath = tvh.GetBaseDirectoryPathWithFileNameForAuto("HindiFile.txt");
                    break;
                case (int)LandevelEnums.ApplicationLanguages.Telugu:
                    filePath = tvh.GetBaseDirectoryPathWithFileNameForAuto("TeluguFile.txt");
                    break;
                case (int)LandevelEnums.ApplicationLanguages.Arabic:
                    filePath = tvh.GetBaseDirectoryPathWithFileNameForAuto("ArabicFile.txt");
                    break;
                default:
                    break;
            }

            return filePath;
        }

        public Dictionary<string, string> GetDictionaryList()
        {
            dictionaryList = new Dictionary<string, string>();

            // Always loads the Arabic file, whatever language is active. If the file is missing,
            // the dictionary stays empty, and GetTranslatedData then returns every input
            // unchanged.
            string filePath = GetLanguageFile((int)LandevelEnums.ApplicationLanguages.Arabic);
            if (!string.IsNullOrEmpty(filePath))
            {
                if (System.IO.File.Exists(filePath) == true)
                {
                    System.IO.StreamReader objReader = new System.IO.StreamReader(filePath);
                    string sLine = string.Empty;
                    using (objReader)
                    {
                        while ((sLine = objReader.ReadLine()) != null)
                        {
                            string[] rowValues = sLine.Split(',');
                            // Lines with fewer than two fields, or with an empty key or value, are
                            // skipped. Fields after the second are ignored, so a translation
                            // containing a comma is cut at that comma.
                            if (rowValues != null && rowValues.Count() > 1)
                            {
                                if (!string.IsNullOrEmpty(rowValues[0]) && !string.IsNullOrEmpty(rowValues[1]))
                                {
                                    // ContainsKey matches exact case, so the first line for a key
                                    // wins. Keys that differ only in case are both stored.
                                    if (!dictionaryList.ContainsKey(rowValues[0]))
                                        dictionaryList.Add(rowValues[0], rowValues[1]);
                                }
                            }

                        }
                    }
                    objReader.Close();
                }
            }

            return dictionaryList;
        }

        /// <summary>
        /// This reads the instance field dictionaryList, which GetDictionaryList fills and
        /// returns. The match ignores case. A value
        /// that is not found, or is empty, is returned unchanged.
        /// </summary>
        public string GetTranslatedData(string value)
        {
            if (dictionaryList != null && dictionaryList.Count > 0 && !string.IsNullOrEmpty(value))
            {
                // Every entry is scanned because the dictionary uses the default case-sensitive
                // comparer, so a direct lookup could not match regardless of case. Each call costs
                // time in proportion to the number of entries.
                foreach (KeyValuePair<string, string> data in dictionaryList)
                {
                    if (data.Key.ToLower() == value.ToLower())
                    {
                        return data.Value;
                    }
                }
            }

            return value;
        }
    }
}
