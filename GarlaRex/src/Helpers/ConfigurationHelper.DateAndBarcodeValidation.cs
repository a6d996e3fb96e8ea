/*
 * Validates voucher and report dates and the serial barcodes on voucher rows before a save, and
 * lists any barcode problems it finds in a modal grid. The date checks read the company's
 * accounting period, the server date and a locking-day count. That data comes as XML from stored
 * procedures through the shared dch helper, and each check runs only when its LoginUserOptions
 * flag is on. GetLockingDays supplies the daysLock argument that DaysLockValidation expects, and
 * GetServerDate gives the day that lock is measured from. The barcode checks read each row's
 * product and RMA serial list by reflection, then query the server either once for all serials or
 * once per serial. The hits are gathered as CheckBarcodeExistsData items, which
 * DuplicateBarcodesWindow or BarcodeValidationWindow then shows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using System.Windows.Data;
using GarlaRex.ControlFactory;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System.Reflection;
using System.Data;


using System.Windows.Documents;
using System.Windows.Annotations;
using System.Collections.ObjectModel;


namespace GarlaRex.Helpers
{
    public partial class ConfigurationHelper
    {
        /// <summary>
        /// Returns false and shows an error when the voucher date falls outside the company's
        /// accounting year, and returns true without any lookup when the option is off. With the
        /// option on, missing company info also refuses the save, so a date can only pass when that
        /// info exists.
        /// </summary>
        public bool DateValidation(DateTime date)
        {
            if (LoginUserOptions.ValidateTransactionSavingForAccountingPeriod == true)
            {
                // The returned element's children are expected to carry the accounting year
                // attributes read in the loop below.
                XElement compInfo = GetCompanyInfo();
                if (compInfo != null)
                {
                    // Both bounds start at the current local time. If the company info lacks an
                    // attribute, that bound stays at now, and the allowed range can shrink to a
                    // single day.
                    DateTime fromDate = DateTime.Now;
                    DateTime toDate = DateTime.Now;
                    
                    // checking the date against accounting period, if it is true validation is true and processes otherwise returns
                    foreach (XElement compInfoele in compInfo.Elements())
                    {
                        // Every child element is scanned, so if several carry the attribute the
                        // last one wins. Convert.ToDateTime parses with the current culture and
                        // throws on text it cannot read.
                        if (compInfoele.Attribute("AccountingYearFromDate") != null)
                        {
                            String dateVal = compInfoele.Attribute("AccountingYearFromDate").Value.ToString();
                            fromDate = Convert.ToDateTime(dateVal);
                        }
                        if (compInfoele.Attribute("AccountingYearToDate") != null)
                        {
                            String dateVal = compInfoele.Attribute("AccountingYearToDate").Value.ToString();
                            toDate = Convert.ToDateTime(dateVal);
                        }
                    }
                    // Only the calendar day is compared, so any time on the year's last day
                    // falls inside the range.
                    if (fromDate.Date > date.Date || date.Date > toDate.Date)
                    {
                        msh.MessageBox(MessageType.Error, "Please select the date between accounting period only.");
                        return false;
                    }
                }
                else
                {
                    // Without company info there is no period to check against, so the same
                    // message is shown and the save is refused.
                    msh.MessageBox(MessageType.Error, "Please select the date between accounting period only.");
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Checks a report parameter against the period cached in LoginUserSession and shows no
        /// message, so the caller decides what false means. Only the four date binding members
        /// listed are checked, and any other name passes. A null date also passes, because a lifted
        /// comparison with null is false on both sides.
        /// </summary>
        public bool DateValidationForReports(DateTime? date,string bindingmember)
        {
            if (bindingmember == "FromDate" || bindingmember == "ToDate" || bindingmember == "AsAtDate" || bindingmember == "AsAt")
            {
                if (LoginUserOptions.ValidateAccountingPeriodForReports == true)
                {
                    // Full date-and-time values are compared here, not just the calendar day as in
                    // DateValidation.
                    if (LoginUserSession._companyFromDate > date || date > LoginUserSession._companyToDate)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Reads the locking day count from the common master procedure. Returns 0 when the result
        /// is empty or no element has the attribute, and a 0 turns DaysLockValidation off. If
        /// several elements carry LockingDays the last one wins, and a non-numeric value throws
        /// from Convert.ToInt32.
        /// </summary>
        public Int32 GetLockingDays()
        {
            Int32 daysLock = 0;
            XElement ele = new XElement("Locking");
            // The Locking element is sent empty; the Locking transaction type alone tells the
            // procedure what to return.
            String Result = dch.GetResultFromDataBase(SPName.ProcGetDataFor_CommonMaster.ToString(), ele, TransType.Locking.ToString());
            if (!String.IsNullOrEmpty(Result))
            {
                XElement parEle = XElement.Parse(Result);
                foreach (XElement innerEle in parEle.Elements())
                {
                    if (innerEle.Attribute("LockingDays") != null)
                    {
                        daysLock = Convert.ToInt32(innerEle.Attribute("LockingDays").Value);
                    }
                }
            }
            return daysLock;
        }

        /// <summary>
        /// Asks the database for its current date, so lock checks are measured from the server
        /// clock. Falls back to the local DateTime.Now when the result is empty or holds no usable
        /// element.
        /// </summary>
        public DateTime GetServerDate()
        {
            DateTime serverDate = DateTime.Now;
            XElement ele = new XElement("ServerDate");
            String result = dch.GetResultFromDataBase(SPName.ProcGetDataFor_CommonMaster.ToString(), ele, TransType.ServerDate.ToString());
            if (!String.IsNullOrEmpty(result))
            {
                XElement parentEle = XElement.Parse(result);
                if (parentEle != null && parentEle.HasElements)
                {
                    foreach (XElement ele1 in parentEle.Elements())
                    {
                        if (ele1.Attribute("ServerDate") != null)
                            serverDate = Convert.ToDateTime(ele1.Attribute("ServerDate").Value);
                        // The break sits outside the if, so only the first child is examined; if
                        // that child lacks the ServerDate attribute, the local time is kept even
                        // when a later child has one.
                        break;
                    }
                }
            }
            return serverDate;
        }

        /// <summary>
        /// Refuses saving or editing when the date is older than the server date minus daysLock
        /// days. A zero or negative daysLock, or the option being off, lets every date through, and
        /// the server is queried only when a check is actually needed.
        /// </summary>
        public bool DaysLockValidation(DateTime date, Int32 daysLock)
        {
            if (LoginUserOptions.ValidateTransactionSaveandEditforDaysLock == true)
            {
                if (daysLock > 0)
                {
                    DateTime serverdate = GetServerDate();
                    // The subtraction keeps the server's time of day, while the voucher date is
                    // cut to midnight. For example, a server time of day 15 at 10:00 with daysLock
                    // 3 gives day 12 at 10:00. A voucher dated day 12 becomes day 12 at 00:00,
                    // which is earlier, so it is locked and day 13 is the first allowed day. Day
                    // 12 passes only when the server time is exactly midnight.
                    serverdate = serverdate.AddDays(-daysLock);
                    if (date.Date < serverdate)
                    {
                        // The locked date is written as dd-MM-yyyy whatever the current culture.
                        msh.MessageBox(MessageType.Error, "Transaction can't be saved/edited. The date is locked for '" + date.Date.ToString("dd-MM-yyyy") + "'");
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Warns when the date the procedure returns for this menu item is later than the date
        /// being saved, and lets the user go on or stop. Every other path returns true: the option
        /// is off, the tag is not a LandevelMenuItemData, its id is 0 or less, or the result is
        /// empty.
        /// </summary>
        public bool BackDatedEntriesValidation(Object menuTag, DateTime date)
        {
            if (LoginUserOptions.EnableWarningsForBackDatedEntries == true)
            {
                LandevelMenuItemData ioMenuTag = menuTag as LandevelMenuItemData;
                if (ioMenuTag != null && ioMenuTag.MenuItemId > 0)
                {
                    // Only the menu item id is sent, so the returned date depends on the voucher
                    // type alone, not on the voucher being saved.
                    XElement ele = new XElement("VoucherData", new XAttribute("MenuItemId", ioMenuTag.MenuItemId));
                    String result = dch.GetResultFromDataBase(SPName.ProcGetDataFor_Voucher.ToString(), ele, TransType.BackDated.ToString());
                    if (!String.IsNullOrEmpty(result))
                    {
                        // The result is read as a single date string rather than XML, and
                        // Convert.ToDateTime throws if the text is not a date. Only calendar days
                        // are compared, so an equal day does not warn.
                        if (Convert.ToDateTime(result).Date > date.Date)
                        {
                            // Yes keeps the save going; No returns false so the caller stops.
                            if (msh.MessageBox(MessageType.Confirmation, "Previous voucher date is higher than the current voucher date. Are you sure to save the transaction ? ", "Yes", "No"))
                                return true;
                            else
                                return false;
                        }
                        else
                            return true;
                    }
                    else
                        return true;
                }
                else
                    return true;
            }
            else
                return true;
        }

        /// <summary>
        /// Checks the serial barcodes of the voucher rows before a save, and returns false after
        /// listing the reported barcodes in DuplicateBarcodesWindow. With RMA off it returns true
        /// at once and queries nothing. editTransId goes into every request; the overloads at the
        /// end pass 0.
        /// </summary>
        public Boolean OnSaveBarcodeValidation(IEnumerable<object> bodyObj, Int64 editTransId)
        {

            // Gathers the Product and Barcode pairs the server reports, from either query mode,
            // into one list.
            List<CheckBarcodeExistsData> negativeBalancesList = new List<CheckBarcodeExistsData>();
            if (TalleTor.Constants.LoginUserOptions.EnableRMA)
            {
                int count = 0;
                // Root of the batched request. Serials are added here only when
                // DoNotAllowDuplicateBarcode is on.
                XElement ele = new XElement("Barcode", new XAttribute("EditTransId", editTransId));
                foreach (dynamic bodytem in bodyObj)
                {
                    count = count + 1;
                    // The last item of bodyObj is never checked. With three rows, count takes the
                    // values 1, 2 and 3, and only rows 1 and 2 pass this test.
                    if (count != bodyObj.Count())
                    {
                        // Each row must expose a Product property of type CommonMstData and an
                        // RMADataSource property of type ObservableCollection<RMAData>. Both are
                        // read by reflection, and a row lacking either one throws.
                        CommonMstData ProductDetails = (CommonMstData)bodytem.GetType().GetProperty("Product").GetValue(bodytem, null);
                        MstBaseUnitData data = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(ProductDetails.Id);
                        // Serials are sent only for rows whose product passes this check on its
                        // IsSerialNoProduct value; other rows are skipped.
                        bool ValidationBool = new BarcodesValidationHelper().ValidationForAllBarcodeTypes(data.IsSerialNoProduct);

                        if (ValidationBool)
                        {
                            ObservableCollection<RMAData> serialList = (ObservableCollection<RMAData>)bodytem.GetType().GetProperty("RMADataSource").GetValue(bodytem, null);
                            if (serialList != null && serialList.Count > 0)
                            {
                                foreach (RMAData item in serialList)
                                {
                                    // Each serial is paired with its row's product id, so the same
                                    // serial on two products is sent as two entries.
                                    XElement barcodexelement = new XElement("BarcodeData",
                                                      new XAttribute("Barcode", item.SerialNo),
                                                          new XAttribute("ProductId", ProductDetails.Id));

                                    // With duplicates disallowed, serials are only queued here and
                                    // sent in one batch after the loop. Otherwise each serial goes
                                    // to the server on its own right away.
                                    if (TalleTor.Constants.LoginUserOptions.DoNotAllowDuplicateBarcode)
                                        ele.Add(barcodexelement);
                                    else
                                    {
                                        // Each serial gets a fresh request holding the
                                        // EditTransId, then the five menu item ids, and last its
                                        // single BarcodeData element.
                                        XElement parEle = new XElement("Barcode", new XAttribute("EditTransId", editTransId));

                                        XElement invMenuTag = new XElement("MenuItemData",
                                                  new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.InvoiceT)));
                                        parEle.Add(invMenuTag);

                                        XElement salesordMenuTag = new XElement("MenuItemData",
                                            new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.SalesOrder)));
                                        parEle.Add(salesordMenuTag);

                                        XElement porMenuTag = new XElement("MenuItemData",
                                            new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.Purchaseorder)));
                                        parEle.Add(porMenuTag);

                                        XElement pchMenuTag = new XElement("MenuItemData",
                                                  new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.PurchaseT)));
                                        parEle.Add(pchMenuTag);

                                        XElement prMenuTag = new XElement("MenuItemData",
                                                  new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.PurchaseR)));
                                        parEle.Add(prMenuTag);

                                        parEle.Add(barcodexelement);

                                        //push data to server  
                                        String Result = dch.GetResultFromDataBase(SPName.ProcGetDataFor_ImportTally.ToString(), parEle, TransType.CheckBarcodeExists.ToString());
                                        if (!String.IsNullOrEmpty(Result))
                                        {
                                            XElement parentEle = XElement.Parse(Result);
                                            if (parentEle != null && parentEle.HasElements)
                                            {
                                                foreach (XElement childEle in parentEle.Elements())
                                                {
                                                    CheckBarcodeExistsData obj = new CheckBarcodeExistsData();
                                                    // Each returned child must carry both Product and
                                                    // Barcode attributes; a missing one makes .Value
                                                    // throw.
                                                    obj.Product = childEle.Attribute("Product").Value;
                                                    obj.Barcode = childEle.Attribute("Barcode").Value;
                                                    negativeBalancesList.Add(obj);
                                                }
                                            }
                                        }
                                    }



                                }
                            }
                        }
                    }
                }

                // ele gains children only when the batched mode queued at least one serial, so
                // nothing is sent if none were queued.
                if (ele.HasElements)
                {
                    if (TalleTor.Constants.LoginUserOptions.DoNotAllowDuplicateBarcode)
                    {
                        // The menu item elements are appended after the queued BarcodeData
                        // elements, so the request lists all barcodes first and the five menu ids
                        // last.
                        XElement invMenuTag = new XElement("MenuItemData",
                                  new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.InvoiceT)));
                        ele.Add(invMenuTag);

                        XElement salesordMenuTag = new XElement("MenuItemData",
                            new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.SalesOrder)));
                        ele.Add(salesordMenuTag);

                        XElement porMenuTag = new XElement("MenuItemData",
                            new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.Purchaseorder)));
                        ele.Add(porMenuTag);

                        XElement pchMenuTag = new XElement("MenuItemData",
                                  new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.PurchaseT)));
                        ele.Add(pchMenuTag);

                        XElement prMenuTag = new XElement("MenuItemData",
                                  new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.PurchaseR)));
                        ele.Add(prMenuTag);

                        //push data to server  
                        String Result = dch.GetResultFromDataBase(SPName.ProcGetDataFor_ImportTally.ToString(), ele, TransType.CheckNegativeBalanceWithEditTransId.ToString());
                        if (!String.IsNullOrEmpty(Result))
                        {
                            XElement parentEle = XElement.Parse(Result);
                            if (parentEle != null && parentEle.HasElements)
                            {
                                foreach (XElement childEle in parentEle.Elements())
                                {
                                    CheckBarcodeExistsData obj = new CheckBarcodeExistsData();
                                    obj.Product = childEle.Attribute("Product").Value;
                                    obj.Barcode = childEle.Attribute("Barcode").Value;
                                    negativeBalancesList.Add(obj);
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                return true;
            }

            // Any hit refuses the save. The window's own return value is not used here.
            if (negativeBalancesList.Count > 0)
            {
                DuplicateBarcodesWindow(negativeBalancesList);
                return false;
            }
            else
            {
                return true;
            }

        }

        /// <summary>
        /// Runs the same queries as OnSaveBarcodeValidation but shows no window. It returns the
        /// gathered list and leaves the display and the decision to the caller. An empty list means
        /// no hits, or that RMA is off.
        /// </summary>
        public List<CheckBarcodeExistsData> OnSaveBarcodeValidationNew(IEnumerable<object> bodyObj, Int64 editTransId)
        {

            List<CheckBarcodeExistsData> negativeBalancesList = new List<CheckBarcodeExistsData>();
            if (TalleTor.Constants.LoginUserOptions.EnableRMA)
            {
                int count = 0;
                XElement ele = new XElement("Barcode", new XAttribute("EditTransId", editTransId));
                foreach (dynamic bodytem in bodyObj)
                {
                    count = count + 1;
                    // Same rule as in the Boolean version: the last row is never sent.
                    if (count != bodyObj.Count())
                    {
                        CommonMstData ProductDetails = (CommonMstData)bodytem.GetType().GetProperty("Product").GetValue(bodytem, null);
                        MstBaseUnitData data = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(ProductDetails.Id);
                        bool ValidationBool = new BarcodesValidationHelper().ValidationForAllBarcodeTypes(data.IsSerialNoProduct);

                        if (ValidationBool)
                        {
                            ObservableCollection<RMAData> serialList = (ObservableCollection<RMAData>)bodytem.GetType().GetProperty("RMADataSource").GetValue(bodytem, null);
                            if (serialList != null && serialList.Count > 0)
                            {
                                foreach (RMAData item in serialList)
                                {
                                    XElement barcodexelement = new XElement("BarcodeData",
                                                      new XAttribute("Barcode", item.SerialNo),
                                                          new XAttribute("ProductId", ProductDetails.Id));

                                    // Same split between the batched query and per-serial queries
                                    // as in the Boolean version.
                                    if (TalleTor.Constants.LoginUserOptions.DoNotAllowDuplicateBarcode)
                                        ele.Add(barcodexelement);
                                    else
                                    {
                                        XElement parEle = new XElement("Barcode", new XAttribute("EditTransId", editTransId));

                                        XElement invMenuTag = new XElement("MenuItemData",
                                                  new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.InvoiceT)));
                                        parEle.Add(invMenuTag);

                                        XElement salesordMenuTag = new XElement("MenuItemData",
                                            new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.SalesOrder)));
                                        parEle.Add(salesordMenuTag);

                                        XElement porMenuTag = new XElement("MenuItemData",
                                            new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.Purchaseorder)));
                                        parEle.Add(porMenuTag);

                                        XElement pchMenuTag = new XElement("MenuItemData",
                                                  new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.PurchaseT)));
                                        parEle.Add(pchMenuTag);

                                        XElement prMenuTag = new XElement("MenuItemData",
                                                  new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.PurchaseR)));
                                        parEle.Add(prMenuTag);

                                        parEle.Add(barcodexelement);

                                        //push data to server  
                                        String Result = dch.GetResultFromDataBase(SPName.ProcGetDataFor_ImportTally.ToString(), parEle, TransType.CheckBarcodeExists.ToString());
                                        if (!String.IsNullOrEmpty(Result))
                                        {
                                            XElement parentEle = XElement.Parse(Result);
                                            if (parentEle != null && parentEle.HasElements)
                                            {
                                                foreach (XElement childEle in parentEle.Elements())
                                                {
                                                    CheckBarcodeExistsData obj = new CheckBarcodeExistsData();
                                                    obj.Product = childEle.Attribute("Product").Value;
                                                    obj.Barcode = childEle.Attribute("Barcode").Value;
                                                    negativeBalancesList.Add(obj);
                                                }
                                            }
                                        }
                                    }



                                }
                            }
                        }
                    }
                }

                if (ele.HasElements)
                {
                    if (TalleTor.Constants.LoginUserOptions.DoNotAllowDuplicateBarcode)
                    {
                        XElement invMenuTag = new XElement("MenuItemData",
                                  new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.InvoiceT)));
                        ele.Add(invMenuTag);

                        XElement salesordMenuTag = new XElement("MenuItemData",
                            new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.SalesOrder)));
                        ele.Add(salesordMenuTag);

                        XElement porMenuTag = new XElement("MenuItemData",
                            new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.Purchaseorder)));
                        ele.Add(porMenuTag);

                        XElement pchMenuTag = new XElement("MenuItemData",
                                  new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.PurchaseT)));
                        ele.Add(pchMenuTag);

                        XElement prMenuTag = new XElement("MenuItemData",
                                  new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.PurchaseR)));
                        ele.Add(prMenuTag);

                        //push data to server  
                        String Result = dch.GetResultFromDataBase(SPName.ProcGetDataFor_ImportTally.ToString(), ele, TransType.CheckNegativeBalanceWithEditTransId.ToString());
                        if (!String.IsNullOrEmpty(Result))
                        {
                            XElement parentEle = XElement.Parse(Result);
                            if (parentEle != null && parentEle.HasElements)
                            {
                                foreach (XElement childEle in parentEle.Elements())
                                {
                                    CheckBarcodeExistsData obj = new CheckBarcodeExistsData();
                                    obj.Product = childEle.Attribute("Product").Value;
                                    obj.Barcode = childEle.Attribute("Barcode").Value;
                                    negativeBalancesList.Add(obj);
                                }
                            }
                        }
                    }
                }
            }

            // Both branches return the same list, which is empty when nothing was found.
            if (negativeBalancesList.Count > 0)
            {
                return negativeBalancesList;
            }
            else return negativeBalancesList;

        }

        /// <summary>
        /// Shows the Product and Barcode pairs in a modal grid, and returns true only when
        /// CustomWindow reports OKClicked after it closes. ShowDialog blocks the calling thread
        /// until the dialog closes.
        /// </summary>
        public bool DuplicateBarcodesWindow(List<CheckBarcodeExistsData> negativeBalancesList)
        {
            CustomWindow msgWin;
            StackPanel topStackPanel = new StackPanel();
            topStackPanel.Orientation = Orientation.Horizontal;

            Label lbl_Message = new Label();
            bool status = false;
            lbl_Message.Content = "The below Barcode(s) are Repeated.";
            lbl_Message.Height = 50;
            lbl_Message.Width = 350;
            lbl_Message.FontSize = 14;

            topStackPanel.Children.Add(lbl_Message);

            EntryDataGrid dg = new EntryDataGrid();
            dg.AutoGenerateColumns = false;
            dg.CanUserAddRows = false;
            dg.CanUserDeleteRows = false;
            dg.CanUserReorderColumns = false;
            dg.CanUserResizeColumns = false;
            dg.CanUserResizeRows = false;
            dg.CanUserSortColumns = false;
            dg.SelectionUnit = DataGridSelectionUnit.Cell;
            // dg_LoadingRow numbers the rows from 1 in the row header.
            dg.LoadingRow += new EventHandler<DataGridRowEventArgs>(dg_LoadingRow);

            EntryDataGridTextColumn col1 = new EntryDataGridTextColumn();
            col1.Header = "Product";
            col1.Width = 150;
            col1.IsReadOnly = true;

            // The columns are read-only, so the TwoWay binding never writes edits back to the
            // items.
            Binding col1Bind1 = new Binding("Product");
            col1Bind1.Mode = BindingMode.TwoWay;
            col1Bind1.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            col1.Binding = col1Bind1;

            EntryDataGridTextColumn col2 = new EntryDataGridTextColumn();
            col2.Header = "Barcode";
            col2.Width = 150;
            col2.IsReadOnly = true;

            Binding col2Bind1 = new Binding("Barcode");
            col2Bind1.Mode = BindingMode.TwoWay;
            col2Bind1.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            col2.Binding = col2Bind1;


            dg.Columns.Add(col1);
            dg.Columns.Add(col2);

            dg.ItemsSource = negativeBalancesList;
            Grid gd = new Grid();
            RowDefinition rd1 = new RowDefinition();
            // Star heights of 0.25 and 0.75 split the space 1 to 3 between the message and the
            // grid.
            rd1.Height = new GridLength(0.25, GridUnitType.Star);
            RowDefinition rd2 = new RowDefinition();
            rd2.Height = new GridLength(0.75, GridUnitType.Star);

            gd.RowDefinitions.Add(rd1);
            gd.RowDefinitions.Add(rd2);

            // The panel has no Grid.Row set, so it stays in row 0; only the grid is moved to row
            // 1.
            gd.Children.Add(topStackPanel);
            gd.Children.Add(dg);

            Grid.SetRow(dg, 1);
            msgWin = new CustomWindow(gd, "", "Close", "Message");
            msgWin.Height = 350;
            msgWin.Width = 590;
            msgWin.ShowDialog();
            if (msgWin.OKClicked)
            {
                status =  true;
            }

            return status;
        }


        /// <summary>
        /// Same layout and return rule as DuplicateBarcodesWindow, with two more columns for the
        /// given and available quantity. These are bound to the Qty and AvailQty paths on each list
        /// item.
        /// </summary>
        public bool BarcodeValidationWindow(List<CheckBarcodeExistsData> negativeBalancesList)
        {
            CustomWindow msgWin;
            StackPanel topStackPanel = new StackPanel();
            topStackPanel.Orientation = Orientation.Horizontal;

            Label lbl_Message = new Label();
            bool status = false;
            lbl_Message.Content = "The below barcodes are already sold or qty Exceeded.";
            lbl_Message.Height = 50;
            lbl_Message.Width = 350;
            lbl_Message.FontSize = 14;


            topStackPanel.Children.Add(lbl_Message);

            EntryDataGrid dg = new EntryDataGrid();
            dg.AutoGenerateColumns = false;
            dg.CanUserAddRows = false;
            dg.CanUserDeleteRows = false;
            dg.CanUserReorderColumns = false;
            dg.CanUserResizeColumns = false;
            dg.CanUserResizeRows = false;
            dg.CanUserSortColumns = false;
            dg.SelectionUnit = DataGridSelectionUnit.Cell;
            dg.LoadingRow += new EventHandler<DataGridRowEventArgs>(dg_LoadingRow);

            EntryDataGridTextColumn col1 = new EntryDataGridTextColumn();
            col1.Header = "Product";
            col1.Width = 150;
            col1.IsReadOnly = true;

            Binding col1Bind1 = new Binding("Product");
            col1Bind1.Mode = BindingMode.TwoWay;
            col1Bind1.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            col1.Binding = col1Bind1;

            EntryDataGridTextColumn col2 = new EntryDataGridTextColumn();
            col2.Header = "Barcode";
            col2.Width = 150;
            col2.IsReadOnly = true;

            Binding col2Bind1 = new Binding("Barcode");
            col2Bind1.Mode = BindingMode.TwoWay;
            col2Bind1.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            col2.Binding = col2Bind1;

            EntryDataGridQtyColumn col3 = new EntryDataGridQtyColumn();
            col3.Header = "Given Qty";
            col3.Width = 80;
            col3.IsReadOnly = true;

            Binding col3Bind1 = new Binding("Qty");
            col3Bind1.Mode = BindingMode.TwoWay;
            col3Bind1.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            // Both quantity columns are shown through QtyConverter rather than the raw bound
            // value.
            col3Bind1.Converter = new QtyConverter();
            col3.Binding = col3Bind1;

            EntryDataGridQtyColumn col4 = new EntryDataGridQtyColumn();
            col4.Header = "Avail Qty";
            col4.Width = 80;
            col4.IsReadOnly = true;

            Binding col4Bind1 = new Binding("AvailQty");
            col4Bind1.Mode = BindingMode.TwoWay;
            col4Bind1.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            col4Bind1.Converter = new QtyConverter();
            col4.Binding = col4Bind1;

            dg.Columns.Add(col1);
            dg.Columns.Add(col2);
            dg.Columns.Add(col3);
            dg.Columns.Add(col4);


            dg.ItemsSource = negativeBalancesList;
            Grid gd = new Grid();
            RowDefinition rd1 = new RowDefinition();
            rd1.Height = new GridLength(0.25, GridUnitType.Star);
            RowDefinition rd2 = new RowDefinition();
            rd2.Height = new GridLength(0.75, GridUnitType.Star);

            gd.RowDefinitions.Add(rd1);
            gd.RowDefinitions.Add(rd2);

            gd.Children.Add(topStackPanel);
            gd.Children.Add(dg);

            Grid.SetRow(dg, 1);
            msgWin = new CustomWindow(gd, "", "Close", "Message");
            msgWin.Height = 350;
            msgWin.Width = 590;
            msgWin.ShowDialog();
            if (msgWin.OKClicked)
            {
                status = true;
            }

            return status;
        }

        /// <summary>
        /// Writes a 1-based number into the row header: GetIndex returns 0 for the first row, which
        /// is shown as 1. The event also fires when a row container is reused, so the number
        /// follows the row's current position.
        /// </summary>
        private void dg_LoadingRow(object sender, System.Windows.Controls.DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>The barcode check of a new voucher (no voucher being edited).</summary>
        public Boolean OnSaveBarcodeValidation(IEnumerable<object> bodyObj)
        {
            // Every request built by the full overload then carries EditTransId 0.
            return OnSaveBarcodeValidation(bodyObj, 0);
        }

        /// <summary>
        /// Sends EditTransId 0 like the Boolean overload, and returns the list without showing any
        /// window.
        /// </summary>
        public List<CheckBarcodeExistsData> OnSaveBarcodeValidationNew(IEnumerable<object> bodyObj)
        {
            return OnSaveBarcodeValidationNew(bodyObj, 0);
        }
    }
}
