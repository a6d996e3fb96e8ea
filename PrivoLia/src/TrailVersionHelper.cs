/*
 * Reads and writes XML data files under the application's base directory, in the LoginData and
 * PayRoll folders, and builds paths for HelperFiles and the base directory itself. Most methods
 * load a whole file into an XElement root, filter its children or descendants by an attribute
 * value, change the tree in memory and save the whole file back. The save and update helpers act
 * only on files that already exist; SavingProcessPayRoll is the exception and creates its folder
 * and file when they are missing. Payroll voucher numbers are derived from the VN attributes
 * already stored in PayRoll\Voucher.xml.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.IO;

namespace PrivoLia
{
    public class TrailVersionHelper
    {
        /// <summary>
        /// Keeps the elements whose EffectiveFrom value falls between fromDate and toDate, with
        /// both ends included. All three strings are parsed with Convert.ToDateTime, which uses the
        /// current culture. An element without EffectiveFrom throws when its Value is read.
        /// </summary>
        public List<XElement> GetXElementListWithEffectiveFromValidation(List<XElement> xeleList, string fromDate, string toDate)
        {
            List<XElement> queryResult = new List<XElement>();
            queryResult = xeleList.Where(x => (Convert.ToDateTime(x.Attribute("EffectiveFrom").Value) >= Convert.ToDateTime(fromDate) &&
                                                     Convert.ToDateTime(x.Attribute("EffectiveFrom").Value) <= Convert.ToDateTime(toDate))).ToList();
            return queryResult;
        }

        /// <summary>
        /// Returns true when the loaded root has at least one child, so the caller can merge into
        /// it. Otherwise it tries to append the new children and returns false. That append writes
        /// only if the file exists on disk.
        /// </summary>
        private bool XElementValidation(XElement existingXEle, XElement newEditedDataXElement, string fileName)
        {
            if (existingXEle != null && existingXEle.HasElements)
            {
                return true;
            }
            else
            {
                SaveGivenXElementListInGivenTableName(fileName, newEditedDataXElement.Elements().ToList());
                return false;
            }
        }
        /// <summary>
        /// Reads VoucherNo from the first Voucher child; it throws if that child or the attribute
        /// is absent.
        /// </summary>
        public string GetEditedVoucherVS(XElement dataXEle)
        {
            string rtnStrResult = string.Empty;
            rtnStrResult = dataXEle.Element("Voucher").Attribute("VoucherNo").Value.ToString();
            return rtnStrResult;
        }

        /// <summary>
        /// Applies the same edit to both files in turn. For a file that already has rows, every
        /// direct child whose TransId equals transId is removed and the edited rows are appended.
        /// If no row matches, the edited rows are just appended, so this also inserts. Every direct
        /// child must carry TransId, or the filter throws.
        /// </summary>
        public void UpdatingProcess(XElement newEditedDataXElement, string fileName1, string fileName2, string transId)
        {
            List<string> tableNameList = new List<string>();
            tableNameList.Add(fileName1);
            tableNameList.Add(fileName2);
            foreach (var item in tableNameList)
            {
                XElement existingXEle = GetXElementDataByGivenTableName(item);
                if (XElementValidation(existingXEle, newEditedDataXElement, item))
                {
                    List<XElement> xEleList = GetXElementListByGivenXElement(existingXEle, "TransId", transId);
                    if (xEleList != null && xEleList.Count > 0)
                    {
                        // This is the LINQ to XML Remove extension, which detaches each listed
                        // element from the loaded tree.
                        xEleList.Remove();
                        foreach (XElement itemXEle in newEditedDataXElement.Elements())
                        {
                            XElement localEle = itemXEle;
                            // The source element already has a parent, so Add attaches a copy;
                            // newEditedDataXElement keeps its children and can still feed the
                            // second file.
                            existingXEle.Add(localEle);
                        }
                        existingXEle.Save(GetFilePath(item));
                    }
                    else
                    {
                        foreach (XElement itemXEle in newEditedDataXElement.Elements())
                        {
                            XElement localEle = itemXEle;
                            existingXEle.Add(localEle);
                        }
                        existingXEle.Save(GetFilePath(item));
                    }
                }
            }
        }
        /// <summary>
        /// Appends the children of newDataXElement to both files. Both files must exist, because a
        /// missing one yields null and the Add call then throws. Add copies children that already
        /// have a parent, so one source fills both files.
        /// </summary>
        public void SavingProcess(XElement newDataXElement, string fileName1, string fileName2)
        {
            XElement dataXEle1 = GetXElementDataByGivenTableName(fileName1);
            dataXEle1.Add(newDataXElement.Elements());
            dataXEle1.Save(GetFilePath(fileName1));


            XElement dataXEle2 = GetXElementDataByGivenTableName(fileName2);
            dataXEle2.Add(newDataXElement.Elements());
            dataXEle2.Save(GetFilePath(fileName2));
        }
        /// <summary>
        /// The path helpers join strings onto AppDomain.CurrentDomain.BaseDirectory without adding
        /// a separator, so they depend on that string ending with one. Folder names use
        /// backslashes.
        /// </summary>
        public string GetFilePath(string fileName)
        {
            return this.GetBaseDirectoryPath() + @"LoginData\" + fileName;
        }
        public string GetFilePathWithoutFileName()
        {
            return this.GetBaseDirectoryPath() + @"LoginData";
        }       
        public string GetFilePathWithoutFileNameForAuto()
        {
            return this.GetBaseDirectoryPath() + @"HelperFiles";
        }       
        
        public string GetBaseDirectoryPath()
        {
            return AppDomain.CurrentDomain.BaseDirectory.ToString();
        }
        public string GetBaseDirectoryPathWithFileNameForAuto(string fileName)
        {
            return this.GetBaseDirectoryPath() + @"HelperFiles\" + fileName;
        }
        public string GetBaseDirectoryPathWithFileName(string fileName)
        {
            return this.GetBaseDirectoryPath() + fileName;
        }
        

        /// <summary>
        /// Returns null, not an empty element, when the file is missing; callers must check before
        /// use.
        /// </summary>
        public XElement GetXElementDataByGivenTableName(string fileName)
        {
            string filePath = GetFilePath(fileName);
            XElement xEle = null;

            if (File.Exists(filePath))
            {
                xEle = XElement.Load(filePath);
            }
            return xEle;
        }
        public XElement GetXElementDataByGivenTableNameInBaseDirectory(string fileName)
        {
            string filePath = GetBaseDirectoryPathWithFileName(fileName);
            XElement xEle = null;

            if (File.Exists(filePath))
            {
                xEle = XElement.Load(filePath);
            }
            return xEle;
        }
        /// <summary>
        /// Searches Descendants, so it matches nested elements at any depth. Every descendant must
        /// carry the attribute, or Value throws. A missing file gives an empty list.
        /// </summary>
        public List<XElement> GetXElementListDataByGivenTableNameandAttribute(string fileName, string attribute, string attValue)
        {
            string filePath = GetFilePath(fileName);
            List<XElement> xEleList = new List<XElement>();
            if (File.Exists(filePath))
            {
                XElement xEle = XElement.Load(filePath);
                xEleList = xEle.Descendants().Where(x => x.Attribute(attribute).Value.Equals(attValue)).ToList();
            }
            return xEleList;
        }
        /// <summary>
        /// Looks only at direct children; a null input gives an empty list.
        /// </summary>
        public List<XElement> GetXElementListByGivenXElement(XElement xElement, string attribute, string attValue)
        {
            List<XElement> xEleList = new List<XElement>();
            if (xElement != null)
            {
                xEleList = xElement.Elements().Where(x => x.Attribute(attribute).Value.Equals(attValue)).ToList();
            }
            return xEleList;
        }
        public List<XElement> GetXElementListByGivenFileName(string fileName)
        {
            List<XElement> xEleList = new List<XElement>();
            XElement xEle = GetXElementDataByGivenTableName(fileName);
            if (xEle !=null && xEle.HasElements)
            {
                xEleList = xEle.Elements().ToList();
            }
            return xEleList;
        }
        /// <summary>
        /// Returns false without writing when the file does not exist.
        /// </summary>
        public bool SaveGivenXElementDataByGivenTableName(string fileName, XElement newXEleData)
        {
            string filePath = GetFilePath(fileName);
            XElement xEle = null;
            if (File.Exists(filePath))
            {
                xEle = XElement.Load(filePath);
                xEle.Add(newXEleData);
                xEle.Save(filePath);
                return true;
            }
            return false;
        }       

        /// <summary>
        /// An empty list or a missing file leaves the file untouched, and the method reports
        /// neither case.
        /// </summary>
        public void SaveGivenXElementListInGivenTableName(string fileName, List<XElement> newXEleList)
        {
            if (newXEleList.Count > 0)
            {
                string filePath = GetFilePath(fileName);
                XElement xEle = null;
                if (File.Exists(filePath))
                {
                    xEle = XElement.Load(filePath);
                    xEle.Add(newXEleList);
                    xEle.Save(filePath);
                }
            }
        }

        /// <summary>
        /// Removes every matching descendant, then appends newXEleData at the root and saves. When
        /// nothing matches, the new element is still appended. It returns true whenever the file
        /// exists.
        /// </summary>
        public bool UpdateGivenXElementDataByGivenTableNameandAttribute(string fileName, string attribute, string attValue, XElement newXEleData)
        {
            string filePath = GetFilePath(fileName);
            List<XElement> xEleList = new List<XElement>();
            if (File.Exists(filePath))
            {
                XElement xEle = XElement.Load(filePath);
                xEleList = xEle.Descendants().Where(x => x.Attribute(attribute).Value.Equals(attValue)).ToList();
                if (xEleList != null && xEleList.Count > 0)
                {
                    xEleList.Remove();
                    xEle.Add(newXEleData);
                    xEle.Save(filePath);
                    return true;
                }
                else
                {
                    xEle.Add(newXEleData);
                    xEle.Save(filePath);
                    return true;
                }
            }
            return false;
        }
        
        /// <summary>
        /// Returns the Name of the single Mst.xml element with a matching MstId. A non-numeric id,
        /// no match, or several matches all give string.Empty. The parse only checks the format;
        /// the search compares the original string, so "007" would not match a stored "7".
        /// </summary>
        public string GetMasterNameByGivenId(string mstIdstr)
        {
            long mstId = 0;
            bool istrue=false;
             istrue = long.TryParse(mstIdstr, out mstId);
             if (istrue)
             {
                 List<XElement> xEleList = GetXElementListDataByGivenTableNameandAttribute("Mst.xml", "MstId", mstIdstr);
                 if (xEleList != null && xEleList.Count == 1)
                 {
                     return xEleList[0].Attribute("Name").Value;
                 }
             }
            return string.Empty;
        }
               
        /// <summary>
        /// Builds the display string as the first match's VS, a space, then the largest VN for this
        /// MenuItemId. For example, VS "PR" with VN values 3 and 7 gives "PR 7". A missing or empty
        /// file, or no match, gives "1". Every descendant must carry MenuItemId and every match a
        /// numeric VN.
        /// </summary>
        public string GetLastVoucherNo(int _menuItemId)
        {
            string vs = string.Empty;
            XElement dataXEle = GetXElementDataByGivenTableNamePayRoll("Voucher.xml");
            if (dataXEle != null && dataXEle.HasElements)
            {
                List<XElement> xEleList = dataXEle.Descendants().Where(x => x.Attribute("MenuItemId").Value.Equals(_menuItemId.ToString())).ToList();
                if (xEleList != null && xEleList.Count > 0)
                {
                    int maxVN = xEleList.Attributes("VN").Select(x => Convert.ToInt32(x.Value)).Max();
                    string checkVS = xEleList[0].Attribute("VS").Value;
                    vs = checkVS + " " + maxVN;
                }
                else
                {
                    vs = "1";
                }
            }
            else
            {
                vs = "1";
            }
            return vs;
        }
        /// <summary>
        /// Wraps one VoucherData element in a Voucher root. VN is set to transId, UserId comes from
        /// LoginUserSession._userId, and Status is fixed at 0.
        /// </summary>
        public XElement GetVoucherDataXElementTrail(int menuItemId, string vs, long transId)
        {
            XElement Voucher = new XElement("Voucher");
            XElement dataXEle = new XElement("VoucherData", new XAttribute("MenuItemId", menuItemId), new XAttribute("VS", vs), new XAttribute("VN", transId),
                                                                 new XAttribute("UserId", LoginUserSession._userId), new XAttribute("Status", 0));
            Voucher.Add(dataXEle);
            return Voucher;
        }
        /// <summary>
        /// Returns the next voucher number for a menu item: the largest VN among its elements plus
        /// one. For example, VN values 3 and 7 give 8. A missing or empty file, or no element for
        /// the item, gives 1.
        /// </summary>
        public int TrailVersionTransIdForPayRoll(int _menuItemId)
        {
            int maxId = 0;
            XElement dataXEle = GetXElementDataByGivenTableNamePayRoll("Voucher.xml");
            if (dataXEle != null && dataXEle.HasElements)
            {
                List<XElement> xEleList = dataXEle.Descendants().Where(x => Convert.ToInt32(x.Attribute("MenuItemId").Value).Equals(_menuItemId)).ToList();
                if (xEleList != null && xEleList.Count > 0)
                {
                    maxId = xEleList.Attributes("VN").Select(x => Convert.ToInt32(x.Value)).Max() + 1;
                }
                else
                {
                    maxId = 1;
                }
            }
            else
            {
                maxId = 1;
            }
            return maxId;
        }

        public void SavingProcessPayRoll(XElement newDataXElement, string fileName1)
        {
            XElement dataXEle1 = GetXElementDataByGivenTableNamePayRoll(fileName1);
            if (dataXEle1 != null)
            {
                dataXEle1.Add(newDataXElement.Elements());
                dataXEle1.Save(GetFilePathPayRoll(fileName1));
            }
            else
            {
                // When the file is missing, this creates the PayRoll folder if needed and writes
                // an empty Employee root. It then adds the children and saves again. The root is
                // named Employee whatever fileName is.
                string dirPath = AppDomain.CurrentDomain.BaseDirectory.ToString() + @"PayRoll";
                DirectoryInfo dir = new DirectoryInfo(dirPath);
                if (!dir.Exists)
                {
                    dir.Create();
                }
                string filePath = dirPath + @"\" + fileName1;
                XElement mainxel = new XElement("Employee");
                mainxel.Save(filePath);
                mainxel.Add(newDataXElement.Elements());
                mainxel.Save(filePath);
            }
        }

        /// <summary>
        /// Works like the LoginData loader but reads under PayRoll, and returns null for a missing
        /// file.
        /// </summary>
        public XElement GetXElementDataByGivenTableNamePayRoll(string fileName)
        {
            string filePath = GetFilePathPayRoll(fileName);
            XElement xEle = null;
            if (File.Exists(filePath))
            {
                xEle = XElement.Load(filePath);
            }
            return xEle;
        }
        public string GetFilePathPayRoll(string fileName)
        {
            return this.GetBaseDirectoryPath() + @"PayRoll\" + fileName;
        }
        public List<XElement>GetXElementListDataByGivenTableNameandAttributePayRoll(string fileName, string attribute, string attValue)
        {
            string filePath = GetFilePathPayRoll(fileName);
            List<XElement> xEleList = new List<XElement>();
            if (File.Exists(filePath))
            {
                XElement xEle = XElement.Load(filePath);
                xEleList = xEle.Descendants().Where(x => x.Attribute(attribute).Value.Equals(attValue)).ToList();
            }
            return xEleList;
        }
    }
}
