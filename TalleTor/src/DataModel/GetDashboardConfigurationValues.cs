/*
 * Loads the current user's dashboard setup from the database and turns it into session state:
 * display flags plus a list of tile entries with computed figures. GetDashBoardConfigurationData
 * fetches the configuration XML and copies flag attributes into LoginUserSession. It then walks
 * the enabled tiles in Sequence order and dispatches on each tile's Key. Each branch calls private
 * helpers that turn the period id into a from/to date range, send an XML request through the
 * shared DataConnHelper to a stored procedure, and read back one figure or a list of rows. The
 * session user id and default date must be set before the load runs.
 */
using TalleTor.Constants;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml.Linq;
using TalleTor.LandevelEnums;

namespace TalleTor.DataModel
{
    /// <summary>
    /// The class keeps no computed results of its own. Everything it works out is written into
    /// LoginUserSession static fields, so an instance can be dropped once the load call returns.
    /// </summary>
    public class GetDashboardConfigurationValues
    {
        /// <summary>
        /// One connection helper per instance, shared by every stored-procedure call below. Each
        /// call passes a procedure name, an XML parameter element and a transaction type string.
        /// </summary>
        DataConnHelper dch;
        public GetDashboardConfigurationValues()
        {
            // Created in the constructor so every method can use it without a null check.
            dch = new DataConnHelper();
        }
        /// <summary>
        /// Returns the root element of the dashboard configuration file in the application's base
        /// directory. If the file does not exist, an empty DashBoardConfiguration root is written
        /// to disk and returned, so a later call finds and loads that file instead.
        /// </summary>
        XElement GetXElementForDBCUsingFileSystem()
        {
            // BaseDirectory ends with a directory separator, so plain concatenation yields a path
            // inside the application folder.
            String fileName = AppDomain.CurrentDomain.BaseDirectory + "DashBoardConfiguration.xml";
            // This empty root is the value returned, and the content saved, whenever no file
            // exists yet.
            XElement xmlData = new XElement("DashBoardConfiguration");

            // An existing file is loaded as it stands. XElement.Load throws if its content is not
            // well-formed XML, and nothing here catches that.
            if (System.IO.File.Exists(fileName))
            {
                xmlData = XElement.Load(fileName);
            }
            else
            {
                // Saving needs write access to the application folder. No exception is caught
                // here, so a failed save reaches the caller.
                xmlData.Save(fileName);
            }
            return xmlData;
        }
        /// <summary>
        /// Reads the configuration stored for the session user and rebuilds session state from it.
        /// The result is walked as root, then groups, then rows. Flag attributes are read from each
        /// row, and tiles are read from DashBoardConfiguration elements nested inside a row. Every
        /// enabled tile costs at least one database round trip; Net Sales costs six and Net
        /// Purchases four.
        /// </summary>
        public void GetDashBoardConfigurationData()
        {
            // Request shape: a DBC root with one DBCData child carrying UserId. The procedure name
            // plus the GetDBCData transaction type select the configuration query.
            XElement query_values = new XElement("DBC", new XElement("DBCData", new XAttribute("UserId", LoginUserSession._userId)));
            String result = dch.GetResultFromDataBase(SPName.USP_DashBoardConfiguration.ToString(), query_values, TransType.GetDBCData.ToString());
            // A null or empty result leaves every session flag and the tile list exactly as they
            // were before the call.
            if (!string.IsNullOrEmpty(result))
            {
                // Parse throws on malformed XML. With no catch here, a bad result aborts the whole
                // load part-way, possibly after some flags are already set.
                XElement xml = XElement.Parse(result);
                // Outer loop over groups, inner loop over rows; only the rows (xele) carry flag
                // attributes and tile containers.
                foreach (XElement xelem in xml.Elements())
                {
                    foreach (XElement xele in xelem.Elements())
                    {
                        // Shared flag rule: a missing or empty attribute leaves the session flag
                        // untouched. A positive integer sets it on, and zero or a negative integer
                        // sets it off. For example, LineInfo="2" gives true and LineInfo="0" gives
                        // false. A non-integer text throws FormatException.
                        if (xele.Attribute("LineInfo") != null)
                        {
                            // An empty string is treated like a missing attribute, so it never
                            // resets the flag to false.
                            if (!string.IsNullOrEmpty(xele.Attribute("LineInfo").Value))
                            {
                                if (Convert.ToInt32(xele.Attribute("LineInfo").Value) > 0)
                                {
                                    LoginUserSession._branelorShow = true;
                                }
                                else
                                    LoginUserSession._branelorShow = false;
                            }
                        }
                        // Same rule as LineInfo, applied to the value display flag.
                        if (xele.Attribute("ValueShow") != null)
                        {
                            if (!string.IsNullOrEmpty(xele.Attribute("ValueShow").Value))
                            {
                                if (Convert.ToInt32(xele.Attribute("ValueShow").Value) > 0)
                                {
                                    LoginUserSession._valueShow = true;
                                }
                                else
                                    LoginUserSession._valueShow = false;
                            }
                        }
                        // Same rule again, for the commission display flag.
                        if (xele.Attribute("CommissionShow") != null)
                        {
                            if (!string.IsNullOrEmpty(xele.Attribute("CommissionShow").Value))
                            {
                                if (Convert.ToInt32(xele.Attribute("CommissionShow").Value) > 0)
                                {
                                    LoginUserSession._commissionShow = true;
                                }
                                else
                                    LoginUserSession._commissionShow = false;
                            }
                        }
                        // Unlike the other three, this flag is stored as an int rather than a
                        // bool. For example, SortByName="5" stores 1 and SortByName="-1" stores 0.
                        if (xele.Attribute("SortByName") != null)
                        {
                            if (!string.IsNullOrEmpty(xele.Attribute("SortByName").Value))
                            {
                                if (Convert.ToInt32(xele.Attribute("SortByName").Value) > 0)
                                {
                                    LoginUserSession._sortByName = 1;
                                }
                                else
                                    LoginUserSession._sortByName = 0;
                            }
                        }
                        // A rule of every later row overwrites the flags set by an earlier row,
                        // because all rows write the same session fields.
                        foreach (XElement xnode in xele.Elements())
                        {
                            // Child elements with no children of their own are skipped, so an
                            // empty DashBoardConfiguration container adds no tiles. The null test
                            // cannot fire, because Elements never yields null.
                            if (xnode != null && xnode.HasElements)
                            {
                                // The name test converts the string to an XName with no namespace.
                                // An element that carries a namespace would not match and its
                                // tiles would be ignored.
                                if (xnode.Name == "DashBoardConfiguration")
                                {
                                    // Tiles are processed in ascending Sequence order, so entries
                                    // reach the session list in display order. Every child must
                                    // carry a numeric Sequence attribute, or the sort throws.
                                    List<XElement> ele = xnode.Elements().OrderBy(x => Convert.ToInt32(x.Attribute("Sequence").Value)).ToList();
                                    // Each tile is handled independently. A throw inside one
                                    // branch stops the loop, and later tiles are not added.
                                    foreach (XElement xele1 in ele)
                                    {
                                        // A tile with no Value attribute is skipped without error,
                                        // the same as a disabled tile.
                                        if (xele1.Attribute("Value") != null)
                                        {
                                            // Only entries whose Value is exactly 1 are fetched;
                                            // any other number skips the tile. A non-numeric Value
                                            // throws.
                                            if (Convert.ToInt32(xele1.Attribute("Value").Value).Equals(1))
                                            {
                                                // A missing PeriodTypeId falls back to AsAtDate. A
                                                // present but empty value throws in Convert.ToInt64
                                                // rather than falling back.
                                                long periodTypeId = 0;
                                                // Only the presence of the attribute is checked
                                                // here; its text goes straight into the conversion.
                                                if (xele1.Attribute("PeriodTypeId") != null)
                                                {
                                                    // Worked case: PeriodTypeId="0" is passed to the
                                                    // helpers as 0. No date branch matches 0, so the
                                                    // default range from the session default date to
                                                    // today is used, and GetDBCData records the period
                                                    // as AsAtDate.
                                                    periodTypeId = Convert.ToInt64(xele1.Attribute("PeriodTypeId").Value);
                                                }
                                                else
                                                {
                                                    // The enum member is turned into its numeric value,
                                                    // so it compares directly with the ids that the date
                                                    // helpers test.
                                                    periodTypeId = Convert.ToInt64(TalleTor.LandevelEnums.PeriodType.AsAtDate);
                                                }

                                                // Keys are matched case-sensitively and must be
                                                // spelled exactly as written here. An unknown key
                                                // produces no entry at all.
                                                if (xele1.Attribute("Key").Value.Equals("Cash"))
                                                {
                                                    // Account balances are fetched again for each cash
                                                    // or bank tile, because each tile may carry its own
                                                    // period.
                                                    List<DCBAccountBalancesData> accountBalancesList = GetAllAccountBalancesData(periodTypeId);
                                                    // This branch adds one entry per cash account, each
                                                    // keyed by the account name. No entry carries the
                                                    // tile key "Cash".
                                                    GetCashAndBankAccountsData(MstTypeId.CashAccounts, accountBalancesList, periodTypeId);
                                                }
                                                else if (xele1.Attribute("Key").Value.Equals("Bank"))
                                                {
                                                    // Each bank tile gets its own balance list for its
                                                    // own period, so a Cash tile and a Bank tile with
                                                    // different periods never share balances.
                                                    List<DCBAccountBalancesData> accountBalancesList = GetAllAccountBalancesData(periodTypeId);
                                                    // The group property is a list of type ids, so the
                                                    // List<int> overload runs. It adds one entry per
                                                    // bank or OD asset account returned by the lookup.
                                                    GetCashAndBankAccountsData(new MstTypeGroup().BankODAssetsAccountsGroup, accountBalancesList, periodTypeId);

                                                }
                                                else if (xele1.Attribute("Key").Value.Equals("Net Sales"))
                                                {
                                                    // Net Sales sums invoices and POS sales, including
                                                    // their derived screens, then subtracts returns
                                                    // found the same way. For example, sales of 1,000
                                                    // and returns of 150 give 850.
                                                    List<String> derivedMenusList = GetDerivedScreensList(Convert.ToInt32(MenuItemId.SalesInvoices));
                                                    // The POS screens are merged into the invoice list,
                                                    // so a single query covers invoices, POS sales and
                                                    // every screen derived from either.
                                                    List<String> derivedMenusList1 = GetDerivedScreensList(Convert.ToInt32(MenuItemId.AccountingPOS));
                                                    foreach (String str in derivedMenusList1)
                                                    {
                                                        derivedMenusList.Add(str);
                                                    }

                                                    // The base ids are passed separately and appended
                                                    // inside the overload. The final request therefore
                                                    // holds the derived ids first, then the two base
                                                    // ids. For example, two derived screens give four
                                                    // DCBData elements in total.
                                                    List<int> menuItemidList = new List<int>();
                                                    menuItemidList.Add(Convert.ToInt32(MenuItemId.SalesInvoices));
                                                    menuItemidList.Add(Convert.ToInt32(MenuItemId.AccountingPOS));
                                                    // This call appends the two base menu ids to
                                                    // derivedMenusList, so the list is changed after the
                                                    // call returns.
                                                    decimal invValue = GetTransactionsNetValue(derivedMenusList, menuItemidList, periodTypeId);

                                                    // The returns side is assembled exactly like the
                                                    // sales side, from the sales-return and POS-return
                                                    // screens.
                                                    List<String> derivedMenusList2 = GetDerivedScreensList(Convert.ToInt32(MenuItemId.SalesReturns));
                                                    List<String> derivedMenusList3 = GetDerivedScreensList(Convert.ToInt32(MenuItemId.AccountingPOSReturns));
                                                    foreach (String str in derivedMenusList3)
                                                    {
                                                        derivedMenusList2.Add(str);
                                                    }

                                                    // These base ids are appended to derivedMenusList2
                                                    // by the overload, just as on the sales side.
                                                    List<int> menuItemidList1 = new List<int>();
                                                    menuItemidList1.Add(Convert.ToInt32(MenuItemId.SalesReturns));
                                                    menuItemidList1.Add(Convert.ToInt32(MenuItemId.AccountingPOSReturns));
                                                    // Returns here go through the plain net-value query,
                                                    // whereas the Sales Returns tile uses the SR query.
                                                    // The two tiles can therefore report different
                                                    // return figures.
                                                    decimal srValue = GetTransactionsNetValue(derivedMenusList2, menuItemidList1, periodTypeId);
                                                    // Net tiles can be negative when returns exceed
                                                    // sales within the period.
                                                    GetDBCData(xele1, invValue - srValue, periodTypeId);
                                                }
                                                else if (xele1.Attribute("Key").Value.Equals("Net Purchases"))
                                                {
                                                    // Purchases use a single base screen plus the
                                                    // screens derived from it. Net Purchases is
                                                    // purchases minus purchase returns.
                                                    List<String> derivedMenusList = GetDerivedScreensList(Convert.ToInt32(MenuItemId.PurchaseVouchers));
                                                    // The single-id overload appends the
                                                    // PurchaseVouchers id to derivedMenusList before
                                                    // querying.
                                                    decimal invValue = GetTransactionsNetValue(derivedMenusList, Convert.ToInt32(MenuItemId.PurchaseVouchers), periodTypeId);

                                                    // Purchase returns get their own derived-screens
                                                    // lookup, separate from the purchases list.
                                                    List<String> derivedMenusList1 = GetDerivedScreensList(Convert.ToInt32(MenuItemId.PurchaseReturns));
                                                    // Worked case: purchases of 500 and purchase returns
                                                    // of 80 make the next line store 420.
                                                    decimal srValue = GetTransactionsNetValue(derivedMenusList1, Convert.ToInt32(MenuItemId.PurchaseReturns), periodTypeId);

                                                    // The stored balance is a plain difference, with no
                                                    // rounding applied here.
                                                    GetDBCData(xele1, invValue - srValue, periodTypeId);
                                                }
                                                else if (xele1.Attribute("Key").Value.Equals("Payables"))
                                                {
                                                    // One call returns the payables figure for the
                                                    // tile's period. When the database returns nothing,
                                                    // 0 is stored.
                                                    decimal payablesValue = GetDBCPayablesData(periodTypeId);

                                                    GetDBCData(xele1, payablesValue, periodTypeId);
                                                }
                                                else if (xele1.Attribute("Key").Value.Equals("Receivables"))
                                                {
                                                    // The local variable keeps the payables name, but
                                                    // the value holds receivables.
                                                    decimal payablesValue = GetDBCReceivablesData(periodTypeId);

                                                    // Same flow as Payables, but the figure comes from
                                                    // the receivables transaction type.
                                                    GetDBCData(xele1, payablesValue, periodTypeId);
                                                }
                                                else if (xele1.Attribute("Key").Value.Equals("Sales"))
                                                {
                                                    // The Sales tile runs the same invoice-plus-POS
                                                    // query as the first half of Net Sales. For one
                                                    // period it therefore equals the sales amount before
                                                    // returns are subtracted.
                                                    List<String> derivedMenusList = GetDerivedScreensList(Convert.ToInt32(MenuItemId.SalesInvoices));
                                                    List<String> derivedMenusList1 = GetDerivedScreensList(Convert.ToInt32(MenuItemId.AccountingPOS));
                                                    foreach (String str in derivedMenusList1)
                                                    {
                                                        derivedMenusList.Add(str);
                                                    }

                                                    List<int> menuItemidList = new List<int>();
                                                    menuItemidList.Add(Convert.ToInt32(MenuItemId.SalesInvoices));
                                                    menuItemidList.Add(Convert.ToInt32(MenuItemId.AccountingPOS));
                                                    // This overload also appends both base ids to
                                                    // derivedMenusList before the query.
                                                    decimal invValue = GetTransactionsNetValue(derivedMenusList, menuItemidList, periodTypeId);
                                                    GetDBCData(xele1, invValue, periodTypeId);
                                                }
                                                else if (xele1.Attribute("Key").Value.Equals("Sales Returns"))
                                                {
                                                    // The sales-return screens and POS-return screens
                                                    // are merged, so one query covers both.
                                                    List<String> derivedMenusList = GetDerivedScreensList(Convert.ToInt32(MenuItemId.SalesReturns));
                                                    List<String> derivedMenusList1 = GetDerivedScreensList(Convert.ToInt32(MenuItemId.AccountingPOSReturns));
                                                    foreach (String str in derivedMenusList1)
                                                    {
                                                        derivedMenusList.Add(str);
                                                    }

                                                    List<int> menuItemidList = new List<int>();
                                                    menuItemidList.Add(Convert.ToInt32(MenuItemId.SalesReturns));
                                                    menuItemidList.Add(Convert.ToInt32(MenuItemId.AccountingPOSReturns));
                                                    // The SR variant sends a different transaction type
                                                    // to the same procedure, so the database decides how
                                                    // returns are totalled.
                                                    decimal srValue = GetSRTransactionsNetValue(derivedMenusList, menuItemidList, periodTypeId);
                                                    // The SR figure is stored as it is returned, with no
                                                    // sign change.
                                                    GetDBCData(xele1, srValue, periodTypeId);
                                                }
                                                else if (xele1.Attribute("Key").Value.Equals("Purchase"))
                                                {
                                                    // The Purchase tile equals the first half of Net
                                                    // Purchases for the same period.
                                                    List<String> derivedMenusList = GetDerivedScreensList(Convert.ToInt32(MenuItemId.PurchaseVouchers));
                                                    decimal invValue = GetTransactionsNetValue(derivedMenusList, Convert.ToInt32(MenuItemId.PurchaseVouchers), periodTypeId);
                                                    GetDBCData(xele1, invValue, periodTypeId);
                                                }

                                                else if (xele1.Attribute("Key").Value.Equals("Purchase Returns"))
                                                {
                                                    // Purchase returns use the plain net-value query,
                                                    // not the SR variant that the Sales Returns tile
                                                    // uses.
                                                    List<String> derivedMenusList = GetDerivedScreensList(Convert.ToInt32(MenuItemId.PurchaseReturns));
                                                    // Here the single base id PurchaseReturns is
                                                    // appended to the derived list before querying.
                                                    decimal invValue = GetTransactionsNetValue(derivedMenusList, Convert.ToInt32(MenuItemId.PurchaseReturns), periodTypeId);
                                                    GetDBCData(xele1, invValue, periodTypeId);
                                                }
                                                else if (xele1.Attribute("Key").Value.Equals("Pending Sales Orders"))
                                                {
                                                    // Pending tiles hold a quantity, not an amount, but
                                                    // they are stored in the same Balance field.
                                                    decimal invValue = GetPendingQty(Convert.ToInt32(PendingType.SalesOrders), periodTypeId);
                                                    // The quantity is read as a decimal, so it fits the
                                                    // shared Balance field without a cast.
                                                    GetDBCData(xele1, invValue, periodTypeId);
                                                }

                                                else if (xele1.Attribute("Key").Value.Equals("Pending Purchase Orders"))
                                                {
                                                    // Same query as the sales-order tile, with only the
                                                    // pending type changed.
                                                    decimal invValue = GetPendingQty(Convert.ToInt32(PendingType.PurchaseOrders), periodTypeId);
                                                    GetDBCData(xele1, invValue, periodTypeId);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Adds one dashboard entry to the session list. Nothing is cleared here, so running the
        /// load twice duplicates entries. A period id of zero or below is stored as AsAtDate.
        /// </summary>
        void GetDBCData(XElement xele, decimal balance, long periodTypeId)
        {
            // Builds one tile entry from the tile element, the computed figure and the period id.
            DashBoardConfigurationData d = new DashBoardConfigurationData();
            // The display identifies the tile by its configured Key text, for example "Net Sales".
            // Callers have already read Key, so it is present by this point.
            d.Key = xele.Attribute("Key").Value;
            d.Balance = balance;
            // This is the same fallback that the cash and bank builders use, so every entry
            // carries a positive period id.
            if (periodTypeId > 0)
                d.PeriodType.Id = periodTypeId;
            else
                d.PeriodType.Id = Convert.ToInt64(TalleTor.LandevelEnums.PeriodType.AsAtDate);
            // The session list must already exist; adding to a null list throws
            // NullReferenceException.
            LoginUserSession._dashBoardConfigDataList.Add(d);
        }

        /// <summary>
        /// Builds a date range from the period type and asks the database for the payables balance.
        /// If several rows carry Balance, the last one wins. If there is no result, the method
        /// returns 0.
        /// </summary>
        decimal GetDBCPayablesData(long periodTypeId)
        {
            // Returned unchanged when the result is empty or no row has a Balance attribute.
            decimal payablesValue = 0;

            // AsAtDate, and any period not matched below, runs from the session default date up to
            // today.
            string fromDate = LoginUserSession._defaultDate.ToString("yyyy-MM-dd");
            // All dates come from the local clock of the machine running this code.
            string toDate = DateTime.Now.ToString("yyyy-MM-dd");

            // The id is compared with each period enum's value in turn. Any other id, including
            // AsAtDate, zero or an unknown number, keeps the default range from the session
            // default date to today.
            if (periodTypeId == Convert.ToInt64(TalleTor.LandevelEnums.PeriodType.CurrentDate))
            {
                // CurrentDate sends the same day as both bounds, so only today's documents count.
                fromDate = DateTime.Now.ToString("yyyy-MM-dd");
                toDate = DateTime.Now.ToString("yyyy-MM-dd");
            }
            else if (periodTypeId == Convert.ToInt64(TalleTor.LandevelEnums.PeriodType.CurrentMonth))
            {
                DateTime date = DateTime.Today;
                // The month range starts on day 1. In a 30-day month it runs from day 1 to day 30.
                fromDate = new DateTime(date.Year, date.Month, 1).ToString("yyyy-MM-dd");
                // The month range runs to the last calendar day, for example 2-01 to 2-28 or 2-29,
                // so future-dated documents in the month are included.
                toDate = new DateTime(date.Year, date.Month, DateTime.DaysInMonth(date.Year, date.Month)).ToString("yyyy-MM-dd");
            }
            else if (periodTypeId == Convert.ToInt64(TalleTor.LandevelEnums.PeriodType.CurrentWeek))
            {
                DateTime date = DateTime.Today;
                DateTime weekStart = DateTime.Today;
                // DayOfWeek counts Sunday as 0, so the week starts on Sunday. On a Wednesday, the
                // value 3 moves the start back 3 days.
                weekStart = weekStart.AddDays(-1 * (int)DateTime.Today.DayOfWeek);
                fromDate = weekStart.ToString("yyyy-MM-dd");
                toDate = DateTime.Now.ToString("yyyy-MM-dd");
            }
            else if (periodTypeId == Convert.ToInt64(TalleTor.LandevelEnums.PeriodType.CurrentYear))
            {
                // The year is read once, so both bounds use the same year.
                int year = DateTime.Now.Year;
                // The year is joined with fixed month-day text, giving the first day of the
                // current year in the same yyyy-MM-dd shape as the other dates.
                fromDate = year.ToString() + "-01-01";
                // The year range ends on 31 December, past today, like the month range.
                toDate = year.ToString() + "-12-31";
            }

            // Dates are sent as yyyy-MM-dd strings. The format uses no separators that depend on
            // culture, so the database can parse them.
            XElement query_values = new XElement("DCB", new XAttribute("FromDate", fromDate), new XAttribute("ToDate", toDate), new XAttribute("UserId", LoginUserSession._userId));
            // Payables and receivables share one procedure; only the transaction type string tells
            // them apart.
            String result = dch.GetResultFromDataBase(SPName.USP_DBCPayablesReceivables.ToString(), query_values, TransType.GetDBCPayablesData.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                // Every child of the result root is scanned as a candidate row.
                XElement xml = XElement.Parse(result);
                foreach (XElement xele in xml.Elements())
                {
                    if (xele.Attribute("Balance") != null)
                    {
                        // Convert.ToDecimal parses with the current culture's number format. A
                        // non-numeric Balance throws and aborts the load.
                        payablesValue = Convert.ToDecimal(xele.Attribute("Balance").Value);
                    }
                }
            }
            // A single decimal is returned; rows without a Balance attribute do not affect it.
            return payablesValue;
        }

        /// <summary>
        /// Mirrors the payables method, but sends the receivables transaction type to the same
        /// procedure.
        /// </summary>
        decimal GetDBCReceivablesData(long periodTypeId)
        {
            // Stays 0 when the database returns nothing usable.
            decimal receivablesValue = 0;

            // The four period branches are repeated in every helper here. Changing a period's
            // range means editing each copy so the tiles stay consistent.
            string fromDate = LoginUserSession._defaultDate.ToString("yyyy-MM-dd");
            string toDate = DateTime.Now.ToString("yyyy-MM-dd");

            if (periodTypeId == Convert.ToInt64(TalleTor.LandevelEnums.PeriodType.CurrentDate))
            {
                fromDate = DateTime.Now.ToString("yyyy-MM-dd");
                toDate = DateTime.Now.ToString("yyyy-MM-dd");
            }
            else if (periodTypeId == Convert.ToInt64(TalleTor.LandevelEnums.PeriodType.CurrentMonth))
            {
                DateTime date = DateTime.Today;
                fromDate = new DateTime(date.Year, date.Month, 1).ToString("yyyy-MM-dd");
                toDate = new DateTime(date.Year, date.Month, DateTime.DaysInMonth(date.Year, date.Month)).ToString("yyyy-MM-dd");
            }
            else if (periodTypeId == Convert.ToInt64(TalleTor.LandevelEnums.PeriodType.CurrentWeek))
            {
                DateTime date = DateTime.Today;
                DateTime weekStart = DateTime.Today;
                weekStart = weekStart.AddDays(-1 * (int)DateTime.Today.DayOfWeek);
                fromDate = weekStart.ToString("yyyy-MM-dd");
                toDate = DateTime.Now.ToString("yyyy-MM-dd");
            }
            else if (periodTypeId == Convert.ToInt64(TalleTor.LandevelEnums.PeriodType.CurrentYear))
            {
                int year = DateTime.Now.Year;
                fromDate = year.ToString() + "-01-01";
                toDate = year.ToString() + "-12-31";
            }

            XElement query_values = new XElement("DCB", new XAttribute("FromDate", fromDate), new XAttribute("ToDate", toDate), new XAttribute("UserId", LoginUserSession._userId));
            // The receivables transaction type is the only difference from the payables request.
            String result = dch.GetResultFromDataBase(SPName.USP_DBCPayablesReceivables.ToString(), query_values, TransType.GetDBCReceivablesData.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                XElement xml = XElement.Parse(result);
                foreach (XElement xele in xml.Elements())
                {
                    if (xele.Attribute("Balance") != null)
                    {
                        // Parsed the same way as the payables Balance, with the same
                        // current-culture rule.
                        receivablesValue = Convert.ToDecimal(xele.Attribute("Balance").Value);
                    }
                }
            }
            // Returns the receivables figure for the requested period, or 0.
            return receivablesValue;
        }

        /// <summary>
        /// Builds one entry per account among the top 50 of the given type. An account with no
        /// balance row shows 0. Only the first matching balance row is used.
        /// </summary>
        void GetCashAndBankAccountsData(MstTypeId accounts, List<DCBAccountBalancesData> accountBalancesList, long periodTypeId)
        {
            // Only accounts returned by ListHelper's top-50 lookup for this single type appear. A
            // balance row for any other account is ignored.
            List<PartyMstData> dataList = new ListHelper().GetTop50PartyMstDataList(accounts);
            // A null or empty account list adds no entries and raises no error.
            if (dataList != null && dataList.Count > 0)
            {
                foreach (PartyMstData ppm in dataList)
                {
                    DashBoardConfigurationData dcb = new DashBoardConfigurationData();
                    // Balances are matched by account id against the list fetched once for this
                    // period, so there is no database call per account.
                    List<DCBAccountBalancesData> list = accountBalancesList.Where(x => x.AccountId.Equals(ppm.BaseData.Id)).ToList();
                    // A match comes from the balance list that the caller passed in. Fetching the
                    // list again here would cost one more database call per account.
                    if (list.Count > 0)
                    {
                        dcb.Balance = list[0].Balance;
                    }
                    else
                    {
                        // An account with no balance row is shown with zero rather than being left
                        // out.
                        dcb.Balance = 0;
                    }
                    // TypeId is copied so the display can tell cash and bank entries apart, since
                    // both share the Key field with account names.
                    dcb.TypeId = ppm.BaseData.TypeId;
                    // The account name becomes the entry Key, so cash and bank entries sit in the
                    // same list as the named tiles.
                    dcb.Key = ppm.BaseData.Name;
                    // The period is recorded on each account entry, so the display can label every
                    // balance with its range.
                    if (periodTypeId > 0)
                        dcb.PeriodType.Id = periodTypeId;
                    else
                        dcb.PeriodType.Id = Convert.ToInt64(TalleTor.LandevelEnums.PeriodType.AsAtDate);
                    // One entry is added per account, in the order the lookup returned the
                    // accounts.
                    LoginUserSession._dashBoardConfigDataList.Add(dcb);
                }
            }
        }

        /// <summary>
        /// Same as the method above, but takes a group of type ids; it is used for bank and OD
        /// asset accounts.
        /// </summary>
        void GetCashAndBankAccountsData(List<int> accounts, List<DCBAccountBalancesData> accountBalancesList, long periodTypeId)
        {
            // Group overload: the lookup takes the list of type ids, so accounts of every type in
            // the group are merged into one list.
            List<PartyMstData> dataList = new ListHelper().GetTop50PartyMstDataList(accounts);
            if (dataList != null && dataList.Count > 0)
            {
                foreach (PartyMstData ppm in dataList)
                {
                    DashBoardConfigurationData dcb = new DashBoardConfigurationData();
                    // The balance list is searched once for every account. The work therefore
                    // grows with the number of accounts times the number of balance rows.
                    List<DCBAccountBalancesData> list = accountBalancesList.Where(x => x.AccountId.Equals(ppm.BaseData.Id)).ToList();
                    if (list.Count > 0)
                    {
                        dcb.Balance = list[0].Balance;
                    }
                    else
                    {
                        dcb.Balance = 0;
                    }
                    // TypeId lets the display tell bank accounts from OD asset accounts within the
                    // same group.
                    dcb.TypeId = ppm.BaseData.TypeId;
                    dcb.Key = ppm.BaseData.Name;
                    if (periodTypeId > 0)
                        dcb.PeriodType.Id = periodTypeId;
                    else
                        dcb.PeriodType.Id = Convert.ToInt64(TalleTor.LandevelEnums.PeriodType.AsAtDate);
                    LoginUserSession._dashBoardConfigDataList.Add(dcb);
                }
            }
        }

        /// <summary>
        /// Returns the user-level screen ids derived from a base menu item. An empty or missing
        /// result gives an empty list, never null.
        /// </summary>
        List<String> GetDerivedScreensList(int menuItemId)
        {
            // Starts empty and stays empty when the database returns nothing, so callers can
            // always add to the list.
            List<String> derivedMenusList = new List<String>();
            // The request carries only the menu id, with no user or dates, so the derived screens
            // do not depend on the period.
            XElement query_values = new XElement("DCB", new XElement("DCBData", new XAttribute("MenuItemId", menuItemId)));
            // The derived-screens procedure also serves the pending and balance queries further
            // down, each selected by its own transaction type.
            String result = dch.GetResultFromDataBase(SPName.USP_DBCDerivedScreens.ToString(), query_values, TransType.GetDBCDerivedScreensData.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                XElement xml = XElement.Parse(result);
                foreach (XElement xele in xml.Elements())
                {
                    // Rows without UserMenuItemId are skipped, so a partial result still gives a
                    // usable list.
                    if (xele.Attribute("UserMenuItemId") != null)
                    {
                        // Ids are kept as strings because they go straight back into MenuItemId
                        // attributes in later requests.
                        derivedMenusList.Add(xele.Attribute("UserMenuItemId").Value);
                    }
                }
            }
            // Callers add more ids to this list, so each caller gets its own new instance.
            return derivedMenusList;
        }

        /// <summary>
        /// Appends the base menu ids to the caller's list, so the query covers base and derived
        /// screens together. This changes the argument.
        /// </summary>
        decimal GetTransactionsNetValue(List<String> derivedMenusList, List<int> menuItemIdList, long periodTypeId)
        {
            // Worked case: a derived list of two ids plus base ids for invoices and POS becomes
            // four ids, in that order.
            foreach (int str in menuItemIdList)
            {
                derivedMenusList.Add(str.ToString());
            }
            // The string-list overload builds the request and runs the query.
            return GetTransactionsNetValue(derivedMenusList, periodTypeId);
        }

        /// <summary>
        /// Appends the base ids to the caller's list just as the net-value overload does, then runs
        /// the SR returns query.
        /// </summary>
        decimal GetSRTransactionsNetValue(List<String> derivedMenusList, List<int> menuItemIdList, long periodTypeId)
        {
            foreach (int str in menuItemIdList)
            {
                derivedMenusList.Add(str.ToString());
            }
            // Only the transaction type differs from the plain net-value path.
            return GetSRTransactionsNetValue(derivedMenusList, periodTypeId);
        }

        /// <summary>
        /// The single-id overload also appends to the caller's list.
        /// </summary>
        decimal GetTransactionsNetValue(List<String> derivedMenusList, int menuItemId, long periodTypeId)
        {
            // One base id is appended after the derived ids, so the request covers the base screen
            // and its derived screens.
            derivedMenusList.Add(menuItemId.ToString());
            // Passes the now-extended list on to the query builder.
            return GetTransactionsNetValue(derivedMenusList, periodTypeId);
        }

        /// <summary>
        /// Sends one DCBData element per screen id under a DCB element that holds the date range.
        /// If the list is empty, it still queries, with no screen filter elements.
        /// </summary>
        decimal GetTransactionsNetValue(List<String> derivedMenusList, long periodTypeId)
        {
            // Same default range as the other helpers: session default date to today.
            string fromDate = LoginUserSession._defaultDate.ToString("yyyy-MM-dd");
            string toDate = DateTime.Now.ToString("yyyy-MM-dd");
            // The period chain matches the one in GetDBCPayablesData, so all tiles with one period
            // share identical bounds.
            if (periodTypeId == Convert.ToInt64(TalleTor.LandevelEnums.PeriodType.CurrentDate))
            {
                fromDate = DateTime.Now.ToString("yyyy-MM-dd");
                toDate = DateTime.Now.ToString("yyyy-MM-dd");
            }
            else if (periodTypeId == Convert.ToInt64(TalleTor.LandevelEnums.PeriodType.CurrentMonth))
            {
                DateTime date = DateTime.Today;
                fromDate = new DateTime(date.Year, date.Month, 1).ToString("yyyy-MM-dd");
                toDate = new DateTime(date.Year, date.Month, DateTime.DaysInMonth(date.Year, date.Month)).ToString("yyyy-MM-dd");
            }
            else if (periodTypeId == Convert.ToInt64(TalleTor.LandevelEnums.PeriodType.CurrentWeek))
            {
                DateTime date = DateTime.Today;
                DateTime weekStart = DateTime.Today;
                weekStart = weekStart.AddDays(-1 * (int)DateTime.Today.DayOfWeek);
                fromDate = weekStart.ToString("yyyy-MM-dd");
                toDate = DateTime.Now.ToString("yyyy-MM-dd");
            }
            else if (periodTypeId == Convert.ToInt64(TalleTor.LandevelEnums.PeriodType.CurrentYear))
            {
                int year = DateTime.Now.Year;
                fromDate = year.ToString() + "-01-01";
                toDate = year.ToString() + "-12-31";
            }
            // Dates and user id sit on the root as attributes; screen ids are added below as child
            // elements.
            XElement query_values = new XElement("DCB", new XAttribute("FromDate", fromDate), new XAttribute("ToDate", toDate), new XAttribute("UserId", LoginUserSession._userId));
            // Duplicate ids in the list produce duplicate DCBData elements; nothing removes them
            // here.
            foreach (String menuItemId in derivedMenusList)
            {
                XElement xtra = new XElement("DCBData", new XAttribute("MenuItemId", menuItemId));
                query_values.Add(xtra);
            }
            // Zero is returned when the database gives no Amount row.
            decimal invValue = 0;
            // The net transaction type selects the plain sales or purchase total.
            String result = dch.GetResultFromDataBase(SPName.USP_DBCTransactionsNet.ToString(), query_values, TransType.GetDBCTransactionsNetData.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                XElement xml = XElement.Parse(result);
                foreach (XElement xele in xml.Elements())
                {
                    // Rows without Amount are ignored.
                    if (xele.Attribute("Amount") != null)
                    {
                        // Only the last Amount row is kept, so the procedure is expected to return
                        // a single total row.
                        invValue = Convert.ToDecimal(xele.Attribute("Amount").Value);
                    }
                }
            }
            // The returned decimal is used either as a tile figure or as one side of a net
            // difference.
            return invValue;
        }

        /// <summary>
        /// Same as the net-value method, except for the transaction type sent, which selects the
        /// returns calculation.
        /// </summary>
        decimal GetSRTransactionsNetValue(List<String> derivedMenusList, long periodTypeId)
        {
            // The date handling is identical to GetTransactionsNetValue, so the SR and plain
            // queries see the same period.
            string fromDate = LoginUserSession._defaultDate.ToString("yyyy-MM-dd");
            string toDate = DateTime.Now.ToString("yyyy-MM-dd");

            if (periodTypeId == Convert.ToInt64(TalleTor.LandevelEnums.PeriodType.CurrentDate))
            {
                fromDate = DateTime.Now.ToString("yyyy-MM-dd");
                toDate = DateTime.Now.ToString("yyyy-MM-dd");
            }
            else if (periodTypeId == Convert.ToInt64(TalleTor.LandevelEnums.PeriodType.CurrentMonth))
            {
                DateTime date = DateTime.Today;
                fromDate = new DateTime(date.Year, date.Month, 1).ToString("yyyy-MM-dd");
                toDate = new DateTime(date.Year, date.Month, DateTime.DaysInMonth(date.Year, date.Month)).ToString("yyyy-MM-dd");
            }
            else if (periodTypeId == Convert.ToInt64(TalleTor.LandevelEnums.PeriodType.CurrentWeek))
            {
                DateTime date = DateTime.Today;
                DateTime weekStart = DateTime.Today;
                weekStart = weekStart.AddDays(-1 * (int)DateTime.Today.DayOfWeek);
                fromDate = weekStart.ToString("yyyy-MM-dd");
                toDate = DateTime.Now.ToString("yyyy-MM-dd");
            }
            else if (periodTypeId == Convert.ToInt64(TalleTor.LandevelEnums.PeriodType.CurrentYear))
            {
                int year = DateTime.Now.Year;
                fromDate = year.ToString() + "-01-01";
                toDate = year.ToString() + "-12-31";
            }

            XElement query_values = new XElement("DCB", new XAttribute("FromDate", fromDate), new XAttribute("ToDate", toDate), new XAttribute("UserId", LoginUserSession._userId));
            foreach (String menuItemId in derivedMenusList)
            {
                XElement xtra = new XElement("DCBData", new XAttribute("MenuItemId", menuItemId));
                query_values.Add(xtra);
            }
            decimal invValue = 0;
            // The same procedure as the plain net value, called with the SR transaction type.
            String result = dch.GetResultFromDataBase(SPName.USP_DBCTransactionsNet.ToString(), query_values, TransType.GetDBCTransactionsSRNetData.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                XElement xml = XElement.Parse(result);
                foreach (XElement xele in xml.Elements())
                {
                    if (xele.Attribute("Amount") != null)
                    {
                        // Parsed with the current culture, like every other figure in this class.
                        invValue = Convert.ToDecimal(xele.Attribute("Amount").Value);
                    }
                }
            }
            // Zero when no Amount row came back.
            return invValue;
        }

        /// <summary>
        /// Counts pending sales or purchase orders for the period through the derived-screens
        /// procedure. The last PendingQty row wins.
        /// </summary>
        decimal GetPendingQty(int pendingTypeId, long periodTypeId)
        {
            // Pending counts use the same period rules as the monetary tiles.
            string fromDate = LoginUserSession._defaultDate.ToString("yyyy-MM-dd");
            string toDate = DateTime.Now.ToString("yyyy-MM-dd");

            if (periodTypeId == Convert.ToInt64(TalleTor.LandevelEnums.PeriodType.CurrentDate))
            {
                fromDate = DateTime.Now.ToString("yyyy-MM-dd");
                toDate = DateTime.Now.ToString("yyyy-MM-dd");
            }
            else if (periodTypeId == Convert.ToInt64(TalleTor.LandevelEnums.PeriodType.CurrentMonth))
            {
                DateTime date = DateTime.Today;
                fromDate = new DateTime(date.Year, date.Month, 1).ToString("yyyy-MM-dd");
                toDate = new DateTime(date.Year, date.Month, DateTime.DaysInMonth(date.Year, date.Month)).ToString("yyyy-MM-dd");
            }
            else if (periodTypeId == Convert.ToInt64(TalleTor.LandevelEnums.PeriodType.CurrentWeek))
            {
                DateTime date = DateTime.Today;
                DateTime weekStart = DateTime.Today;
                weekStart = weekStart.AddDays(-1 * (int)DateTime.Today.DayOfWeek);
                fromDate = weekStart.ToString("yyyy-MM-dd");
                toDate = DateTime.Now.ToString("yyyy-MM-dd");
            }
            else if (periodTypeId == Convert.ToInt64(TalleTor.LandevelEnums.PeriodType.CurrentYear))
            {
                int year = DateTime.Now.Year;
                fromDate = year.ToString() + "-01-01";
                toDate = year.ToString() + "-12-31";
            }

            // No screen list is sent; PendingTypeId alone chooses between sales orders and
            // purchase orders.
            XElement query_values = new XElement("DCB", new XAttribute("FromDate", fromDate), new XAttribute("ToDate", toDate), new XAttribute("PendingTypeId", pendingTypeId), new XAttribute("UserId", LoginUserSession._userId));
            // The count stays zero when nothing is returned.
            decimal cnt = 0;
            // Sent to the derived-screens procedure with the pending-quantity transaction type.
            String result = dch.GetResultFromDataBase(SPName.USP_DBCDerivedScreens.ToString(), query_values, TransType.GetDBCPendingQtyData.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                XElement xml = XElement.Parse(result);
                foreach (XElement xele in xml.Elements())
                {
                    if (xele.Attribute("PendingQty") != null)
                    {
                        // Decimal parsing means a fractional count is accepted without error.
                        cnt = Convert.ToDecimal(xele.Attribute("PendingQty").Value);
                    }
                }
            }
            // Returned as a decimal so it fits the shared Balance field.
            return cnt;
        }

        /// <summary>
        /// Loads every account balance for the period in one call. Each row must have Balance and
        /// AccountId attributes, or parsing throws.
        /// </summary>
        List<DCBAccountBalancesData> GetAllAccountBalancesData(long periodTypeId)
        {
            // Cash and bank balances respect the tile's period through the same date rules as the
            // other helpers.
            string fromDate = LoginUserSession._defaultDate.ToString("yyyy-MM-dd");
            string toDate = DateTime.Now.ToString("yyyy-MM-dd");

            if (periodTypeId == Convert.ToInt64(TalleTor.LandevelEnums.PeriodType.CurrentDate))
            {
                fromDate = DateTime.Now.ToString("yyyy-MM-dd");
                toDate = DateTime.Now.ToString("yyyy-MM-dd");
            }
            else if (periodTypeId == Convert.ToInt64(TalleTor.LandevelEnums.PeriodType.CurrentMonth))
            {
                DateTime date = DateTime.Today;
                fromDate = new DateTime(date.Year, date.Month, 1).ToString("yyyy-MM-dd");
                toDate = new DateTime(date.Year, date.Month, DateTime.DaysInMonth(date.Year, date.Month)).ToString("yyyy-MM-dd");
            }
            else if (periodTypeId == Convert.ToInt64(TalleTor.LandevelEnums.PeriodType.CurrentWeek))
            {
                DateTime date = DateTime.Today;
                DateTime weekStart = DateTime.Today;
                weekStart = weekStart.AddDays(-1 * (int)DateTime.Today.DayOfWeek);
                fromDate = weekStart.ToString("yyyy-MM-dd");
                toDate = DateTime.Now.ToString("yyyy-MM-dd");
            }
            else if (periodTypeId == Convert.ToInt64(TalleTor.LandevelEnums.PeriodType.CurrentYear))
            {
                int year = DateTime.Now.Year;
                fromDate = year.ToString() + "-01-01";
                toDate = year.ToString() + "-12-31";
            }
            // Starts empty; with no result every account in the builders shows 0.
            List<DCBAccountBalancesData> accountBalancesList = new List<DCBAccountBalancesData>();

            // Neither account ids nor type ids are sent, so the result may hold balances for
            // accounts that are never displayed.
            XElement query_values = new XElement("DCB", new XAttribute("FromDate", fromDate), new XAttribute("ToDate", toDate), new XAttribute("UserId", LoginUserSession._userId));
            // One request returns every balance for the period, and the builders match accounts
            // against it in memory.
            String result = dch.GetResultFromDataBase(SPName.USP_DBCDerivedScreens.ToString(), query_values, TransType.GetDBCCashAndBankBalancesData.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                // Each child row becomes one balance record, in result order.
                XElement xml = XElement.Parse(result);
                foreach (XElement xele in xml.Elements())
                {
                    // Rows are kept in result order. Duplicate account ids are allowed, but
                    // callers use only the first match.
                    DCBAccountBalancesData acc = new DCBAccountBalancesData();
                    // A missing Balance attribute throws NullReferenceException, and a non-numeric
                    // one throws FormatException.
                    acc.Balance = Convert.ToDecimal(xele.Attribute("Balance").Value);
                    // AccountId is parsed as a long so that it compares directly with the
                    // account's BaseData.Id.
                    acc.AccountId = Convert.ToInt64(xele.Attribute("AccountId").Value);
                    accountBalancesList.Add(acc);
                }
            }
            // The caller owns this list and passes it on to one builder call.
            return accountBalancesList;
        }
    }
}
