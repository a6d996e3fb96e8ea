/*
 * Exports a list of objects to a fixed-width, comma-separated file, and reads and writes the small
 * helper text files that drive such exports. CreateCSVFile loads a property-to-width map with
 * GetIntegrationHelperData and asks for a target path with GetSavedFilePath. It then formats each
 * object through GetPropertyValue and writes the same text to a .csv and a .txt file. The
 * GetHelperData methods turn other helper files into string maps, differing in folder and in which
 * column becomes the value. The GetHelperTextFile methods write such files from a DataGrid's
 * column headers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using TalleTor;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using DataGrid = System.Windows.Controls.DataGrid;


namespace GarlaRex.Helpers
{
    /// <summary>
    /// This helper class is used to create CSV file
    /// </summary>
    public class CSVFileCreationHelper
    {
        /// <summary>
        /// Resolves every helper file path and folder used below, so all helper files live where
        /// this object says.
        /// </summary>
        private TrailVersionHelper tvh;
        /// <summary>
        /// Shows the information and error boxes that the reading methods use instead of throwing
        /// to their callers.
        /// </summary>
        private MSGHelper msh;
        public CSVFileCreationHelper()
        {
            tvh = new TrailVersionHelper();
            msh = new MSGHelper();
        }

        /// <summary>
        /// This method is used to create a Csv file.
        /// </summary>
        public void CreateCSVFile(IEnumerable<object> classList, string fileName, string startingString, int strLength)
        {
            //Get integration helper data from integration helper file
            var hdata = this.GetIntegrationHelperData(fileName);

            // An empty map ends the export silently, before any dialog opens; this happens when
            // the helper file is missing, unreadable or has no three-part lines.
            if (hdata.Count > 0)
            {
                // Cancelling the dialog yields an empty string, which skips writing, so no file is
                // touched.
                string savedFilePath = this.GetSavedFilePath();

                if (!string.IsNullOrEmpty(savedFilePath))
                {
                    string strFile = string.Empty;
                    // The first line is the starting string padded by GetDataString; every line,
                    // this one included, ends with "@" and a newline.
                    strFile = this.GetDataString(startingString, strLength) + "@\n";

                    foreach (var obj in classList)
                    {
                        // Counts fields written so far so that a comma goes between fields but not
                        // after the last one.
                        int i = 0;
                        foreach (KeyValuePair<string, int> h in hdata)
                        {
                            // A null item still gets its commas, so it becomes a line of empty
                            // fields and keeps the line count equal to the item count.
                            if (obj != null)
                            {
                                // Each field is padded or cut to the width stored with its
                                // property name in the helper map.
                                strFile += this.GetPropertyValue(obj, h.Key, h.Value);
                            }
                            i++;
                            if (i < hdata.Count)
                            {
                                strFile += ",";
                            }
                        }
                        strFile += "@\n";

                    }
                    // A single U+0004 control character closes the text after the last record.
                    strFile += "\x0004";

                    // Replaces the last four characters of the chosen path, so "C:\out\data.csv"
                    // gives "C:\out\data.txt"; this relies on the path ending in a four-character
                    // extension such as ".csv".
                    string filePathTxt = savedFilePath.Remove(savedFilePath.Length - 4) + ".txt";


                    // Both files get identical content, and each call overwrites any file already
                    // at those paths.
                    File.WriteAllText(savedFilePath, strFile);
                    File.WriteAllText(filePathTxt, strFile);
                }
            }


        }

        /// <summary>
        /// This method is used to get integration helper data from integration helper file based on the fileName.
        /// </summary>
        public Dictionary<string, int> GetIntegrationHelperData(string fileName)
        {
            // Maps a property name to its field width; read order from the file is the order in
            // which entries are added.
            Dictionary<string, int> res = new Dictionary<string, int>();

            try
            {
                // The file name is used as given, with no ".txt" added, unlike the GetHelperData
                // methods below.
                string path = this.tvh.GetBaseDirectoryPathWithFileName(fileName);

                if (!string.IsNullOrEmpty(path) && File.Exists(path))
                {
                    StreamReader _file = new StreamReader(path);
                    string s = string.Empty;

                    using (_file)
                    {
                        string line;
                        while ((line = _file.ReadLine()) != null)
                        {
                            string[] textSplit = line.Split(new char[] { ',' });
                            // Only lines with exactly three comma-separated parts count; other
                            // lines are skipped without notice.
                            if (textSplit.Count() == 3)
                            {
                                // The second part is the property name and the third its width, so
                                // "1, Amount, 12" adds Amount mapped to 12. A repeated name or a
                                // non-numeric width throws, and the catch below returns whatever
                                // was read before that line.
                                res.Add(textSplit[1].Trim(), Convert.ToInt32(textSplit[2].Trim()));
                            }
                        }

                    }
                    _file.Close();
                }
                else
                {
                    // A missing file is reported but not thrown, and the caller gets an empty map.
                    this.msh.MessageBox(MessageType.Information, "Helper file Not Exists.");
                }
            }
            catch(Exception ex)
            {
                // Any failure while reading is shown to the user, and the partly filled map is
                // still returned.
                this.msh.MessageBox(MessageType.Error, ex.Message);
            }          

            return res;
        }

        /// <summary>
        /// Set the Length for the String.
        /// </summary>
        public string GetDataString(string str, int strLength)
        {
            // Pads with spaces to one less than strLength, so ("AB", 5) gives "AB" plus two
            // spaces. A longer string is returned unchanged, not cut.
            if (str.Length != strLength - 1)
            {
                for (int i = str.Length; i < strLength - 1; i++)
                {
                    str = str + " ";
                }

            }
            return str;
        }

        /// <summary>
        /// Set Path for save file dialog
        /// </summary>
        public string GetSavedFilePath()
        {
            string filePath = string.Empty;
            // The default extension of ".csv" is what lets CreateCSVFile swap the last four
            // characters for ".txt".
            var dialog = new SaveFileDialog();
            dialog.DefaultExt = ".csv";
            dialog.Filter = "csv files (*.csv)|*.csv|All Files.* (*.*)|*.*";
          
            
            
            // Returns the chosen full path, or an empty string if the user cancels.
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                return dialog.FileName;
            }

            return string.Empty;
        }

        /// <summary>
        /// This method is used to get Attribute value from obj property
        /// </summary>
        public string GetPropertyValue(object obj, string pname, int valueSize)
        {
            // Stays empty when no public property matches pname, so an unknown name gives an empty
            // field.
            string value = string.Empty;

            PropertyInfo[] pInfo = obj.GetType().GetProperties();

            foreach (PropertyInfo pInf in pInfo)
            {
                if (pInf.Name == pname)
                {
                    try
                    {

                        if (pInf.GetValue(obj, null) != null)
                        {
                            // Types are told apart by their type name, so only decimal and Int32
                            // properties get numeric formatting; every other type goes through
                            // ToString.
                            if (pInf.PropertyType.Name.ToLower() == "decimal")
                            {
                                value = pInf.GetValue(obj, null).ToString();
                                // Formats with two decimals through double, so 12.5 becomes
                                // "12.50".
                                value = double.Parse(value).ToString("0.00");
                                // The loop runs once for each missing character, adding one zero
                                // per pass, so the result is exactly valueSize long when shorter.
                                // "12.50" at width 8 gives "00012.50", and "-1.50" at width 7
                                // gives "-001.50" because the minus is moved back to the front
                                // each time.
                                for (int i = value.Length; i < valueSize; i++)
                                {
                                    if (value.StartsWith("-"))
                                    {
                                        value = value.Remove(0, 1);
                                        value = "-0" + value;
                                    }
                                    else
                                    {
                                        value = "0" + value;
                                    }
                                }
                            }
                            else if (pInf.PropertyType.Name.ToLower() == "int32")
                            {
                                value = pInf.GetValue(obj, null).ToString();
                                // Integers are zero-padded on the left: 42 at width 5 gives
                                // "00042". A negative value keeps its minus sign in front of the
                                // zeros.
                                for (int i = value.Length; i < valueSize; i++)
                                {
                                    if (value.StartsWith("-"))
                                    {
                                        value = value.Remove(0, 1);
                                        value = "-0" + value;
                                    }
                                    else
                                    {
                                        value = "0" + value;
                                    }
                                }
                            }
                            else
                            {
                                // Text and other types are padded with trailing spaces or cut to
                                // exactly valueSize characters.
                                value = pInf.GetValue(obj, null).ToString();

                                if (value.Length == valueSize)
                                {
                                    return value;
                                }
                                else if (value.Length < valueSize)
                                {
                                    for (int i = value.Length; i < valueSize; i++)
                                    {
                                        value = value + " ";
                                    }
                                }
                                else if (value.Length > valueSize)
                                {
                                    // This removes everything from position valueSize onward,
                                    // keeping the first valueSize characters, so "ABCDEFG" at
                                    // width 4 gives "ABCD".
                                    value = value.Remove(value.Length - (value.Length - valueSize));

                                }
                            }
                        }
                        else
                        {
                            // A null property value becomes valueSize spaces, so the column width
                            // is kept.
                            for (int i = value.Length; i < valueSize; i++)
                            {
                                value = value + " ";
                            }
                            return value;
                        }
                    }
                    catch
                    {
                        // Any exception while reading or formatting returns the value built so far
                        // instead of failing the export.
                        return value;
                    }
                }
            }
            return value;
        }

        /// <summary>
        /// This method is used to set value of obj property
        /// </summary>
        private void SetPropertyValue(object obj, string pname, object objValue)
        {
            string value = string.Empty;

            PropertyInfo[] pInfo = obj.GetType().GetProperties();

            foreach (PropertyInfo pInf in pInfo)
            {
                if (pInf.Name == pname)
                {
                    try
                    {
                        // Converts the incoming value to the property's own type, chosen by type
                        // name as in GetPropertyValue. Other types get the value's trimmed text,
                        // and any conversion or assignment error leaves the property unchanged.
                        if (pInf.PropertyType.Name.ToLower() == "decimal")
                        {
                            pInf.SetValue(obj, Convert.ToDecimal(objValue), null);
                        }
                        else if (pInf.PropertyType.Name.ToLower() == "int32")
                        {
                            pInf.SetValue(obj, Convert.ToInt32(objValue), null);
                        }
                        else
                        {
                            objValue = objValue.ToString().Trim();
                            pInf.SetValue(obj, objValue, null);
                        }
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Open file dialog
        /// </summary>
        private string OpenDialogMethod()
        {
            string filePath = string.Empty;
            FileDialog dialog = new OpenFileDialog();
            dialog.Filter = "All files (*.*)|*.*";

            // Returns the chosen file path, or an empty string if the dialog is cancelled.
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                return dialog.FileName;
            }

            return string.Empty;
        }

        /// <summary>
        /// This method is used to get helper data from helper file based on the fileName.
        /// </summary>
        public Dictionary<string, string> GetHelperData(string fileName)
        {
            Dictionary<string, string> res = new Dictionary<string, string>();
            try
            {
                // Reads "<fileName>.txt" from the same place that GetHelperTextFile writes to.
                string path = this.tvh.GetBaseDirectoryPathWithFileName(fileName + ".txt");
                
                if (!string.IsNullOrEmpty(path) && File.Exists(path))
                {
                    StreamReader _file = new StreamReader(path);
                    string s = string.Empty;

                    using (_file)
                    {
                        string line;
                        while ((line = _file.ReadLine()) != null)
                        {
                            string[] textSplit = line.Split(new char[] { ',' });
                            // Only two-part lines are taken, first part as key and second as
                            // value. A line "Amount," written by GetHelperTextFile gives Amount
                            // mapped to an empty string, and a repeated key throws into the catch
                            // below.
                            if (textSplit.Count() == 2)
                            {
                                res.Add(textSplit[0].Trim(), textSplit[1].Trim());
                            }
                        }

                    }
                    _file.Close();
                }
                else
                {
                    this.msh.MessageBox(MessageType.Information, "Helper file Not Exists.");
                }
            }
            catch (Exception ex)
            {
                this.msh.MessageBox(MessageType.Error, ex.Message);
            }
            return res;
        }

        /// <summary>
        /// This method is used to get helper data from helper file from the folder path based on the fileName.
        /// </summary>
        public Dictionary<string, string> GetHelperDataForAuto(string fileName)
        {
            Dictionary<string, string> res = new Dictionary<string, string>();
            try
            {
                // The message below is shown only when the auto folder itself is missing; if the
                // folder exists but the file does not, an empty map is returned without notice.
                if (this.GetFolderExists())
                {
                    string path = this.tvh.GetBaseDirectoryPathWithFileNameForAuto(fileName + ".txt");

                    if (!string.IsNullOrEmpty(path) && File.Exists(path))
                    {
                        StreamReader _file = new StreamReader(path);
                        string s = string.Empty;

                        using (_file)
                        {
                            string line;
                            while ((line = _file.ReadLine()) != null)
                            {
                                // The line is trimmed before splitting, and any parts after the
                                // second are ignored.
                                string[] textSplit = line.Trim().Split(new char[] { ',' });
                                if (textSplit.Count() == 1)
                                {
                                }
                                else if (textSplit.Count() >= 2 && !string.IsNullOrEmpty(textSplit[1].Trim()))
                                {
                                    res.Add(textSplit[0].Trim(), textSplit[1].Trim());
                                }
                            }

                        }
                        _file.Close();
                    } 
                }
                else
                {
                    this.msh.MessageBox(MessageType.Information, "Helper file Not Exists.");
                }

            }
            catch (Exception ex)
            {
                this.msh.MessageBox(MessageType.Error, ex.Message);
            }
            return res;
        }


        /// <summary>
        /// This method is used to get helper data for required from helper file from the folder path based on the fileName.
        /// </summary>
        public Dictionary<string, string> GetHelperDataForAutoForRequired(string fileName)
        {
            Dictionary<string, string> res = new Dictionary<string, string>();
            try
            {
                if (this.GetFolderExists())
                {
                    string path = this.tvh.GetBaseDirectoryPathWithFileNameForAuto(fileName + ".txt");

                    if (!string.IsNullOrEmpty(path) && File.Exists(path))
                    {
                        StreamReader _file = new StreamReader(path);
                        string s = string.Empty;

                        using (_file)
                        {
                            string line;
                            while ((line = _file.ReadLine()) != null)
                            {
                                string[] textSplit = line.Split(new char[] { ',' });
                                // Only three-part lines count here, taking the first part as key
                                // and the third as value, so "Amount,x,Y" maps Amount to "Y".
                                if (textSplit.Count() == 3)
                                {
                                    res.Add(textSplit[0].Trim(), textSplit[2].Trim());
                                }
                            }
                        }
                        _file.Close();
                    }
                }
                else
                {
                    this.msh.MessageBox(MessageType.Information, "Helper file Not Exists.");
                }

            }
            catch (Exception ex)
            {
                this.msh.MessageBox(MessageType.Error, ex.Message);
            }
            return res;
        }

        /// <summary>
        /// This method is used to get helper data for required from helper file from the folder path based on the fileName for branch code.
        /// </summary>
        public Dictionary<string, string> GetHelperDataForAutoForRequiredForBranchCode(string fileName)
        {
            Dictionary<string, string> res = new Dictionary<string, string>();
            try
            {
                if (this.GetFolderExists())
                {
                    string path = this.tvh.GetBaseDirectoryPathWithFileNameForAuto(fileName + ".txt");

                    if (!string.IsNullOrEmpty(path) && File.Exists(path))
                    {
                        StreamReader _file = new StreamReader(path);
                        string s = string.Empty;

                        using (_file)
                        {
                            string line;
                            while ((line = _file.ReadLine()) != null)
                            {
                                string[] textSplit = line.Split(new char[] { ',' });
                                // Only four-part lines count, taking the first part as key and the
                                // fourth as value; lines read by the two methods above never match
                                // here.
                                if (textSplit.Count() == 4)
                                {
                                    res.Add(textSplit[0].Trim(), textSplit[3].Trim());
                                }
                            }

                        }
                        _file.Close();
                    }
                }
                else
                {
                    this.msh.MessageBox(MessageType.Information, "Helper file Not Exists.");
                }

            }
            catch (Exception ex)
            {
               this. msh.MessageBox(MessageType.Error, ex.Message);
            }
            return res;
        }

        /// <summary>
        ///  This method is used to get helper  file if folder exists
        /// </summary>
        public void GetHelperTextFile(DataGrid dgBody, string fileName)
        {
            if (dgBody != null && !string.IsNullOrEmpty(fileName))
            {
                string helperKey = this.tvh.GetBaseDirectoryPathWithFileName(fileName + ".txt");

                // When missing, the file is created first and then filled; when present, it is
                // rewritten from scratch, since the StreamWriter overwrites its contents.
                if (!File.Exists(helperKey))
                {
                    File.Create(helperKey).Close();


                    TextWriter tw = new StreamWriter(helperKey);
                    foreach (var cols in dgBody.Columns)
                    {
                        // Writes one line per editable, visible column: its header followed by a
                        // comma, which GetHelperData later reads as a key with an empty value.
                        if (!(cols.IsReadOnly) && (cols.Visibility == Visibility.Visible)) tw.WriteLine(cols.Header+"" + ",");
                    }

                    tw.Close();
                }
                else if (File.Exists(helperKey))
                {
                    TextWriter tw = new StreamWriter(helperKey);
                    foreach (var cols in dgBody.Columns)
                    {
                        if (!(cols.IsReadOnly) && (cols.Visibility == Visibility.Visible)) tw.WriteLine(cols.Header + "" + ",");
                    }

                    tw.Close();
                }
            }
        }

        /// <summary>
        /// This method is used to get helper text file for auto based on the fileName.
        /// </summary>
        public void GetHelperTextFileForAuto(DataGrid dgBody, string fileName)
        {

            if (dgBody != null && !string.IsNullOrEmpty(fileName))
            {
                string helperKey = this.tvh.GetBaseDirectoryPathWithFileName(fileName + ".txt");

                // Unlike GetHelperTextFile, an existing file is left untouched, and every column
                // is written whatever its read-only state or visibility.
                if (!File.Exists(helperKey))
                {
                    
                    using (FileStream fs = new FileStream(helperKey, FileMode.Create, FileAccess.ReadWrite))
                    {
                        //Nothing to be written
                        fs.Close();
                    }

                    using (var sw = new StreamWriter(helperKey))
                    {
                        foreach (var cols in dgBody.Columns)
                        {
                            sw.WriteLine(cols.Header + "" + ",");
                        }
                        sw.Close();
                    }
                }
              
            }
        }

        /// <summary>
        /// This method is used to get folder if the folder exists.
        /// </summary>
        private bool GetFolderExists()
        {
            // Checks the folder that the GetHelperDataForAuto methods read from, which has its own
            // path lookup, separate from the one GetHelperTextFile writes to.
            string path = this.tvh.GetFilePathWithoutFileNameForAuto();

            DirectoryInfo dInfo = new DirectoryInfo(path);
            if (dInfo.Exists)
            {
                return true;
            }

            return false;
        }
    }
}
