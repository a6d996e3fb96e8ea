/*
 * Opens a modal Customer Creation dialog. Its header fields come from the system-defined customer
 * columns, adjusted by the configuration saved for the user's role. The constructor builds the
 * layout, then blocks in ShowDialog until the window closes. On OK, the header is validated, given
 * the next customer id and inserted as one row of the customer master. After a successful insert,
 * its values are copied into the caller's row data for each key that row already has, so the
 * caller sees them once the constructor returns.
 */
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using TalleTor.Constants;
using System.Collections.Generic;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace ZendaVan.BriroRen
{
    public class CustomerCreation : IMenuItem, ITransactionControls, IDisposable
    {
        private TransHelper.DesignerHelper _dh;
        private CustomGrid mainGrid;
        public TransFeaturesData _configData;
        public CustomWindow cwin;

        /// <summary>
        /// The caller's record; it receives the new customer's values after a successful insert.
        /// </summary>
        private TransDynamicData _rowData;
        public CustomerCreation(TransDynamicData rowData)
        {
            _rowData = rowData;
            _dh = new TransHelper.DesignerHelper(this);
            mainGrid = new CustomGrid();
            _configData = new SystemDefinedColumns().GetCustomerCreationCols();
            // Applies the role-specific configuration saved for this tab on top of the default
            // columns. It must run before the header is designed from _configData.
            _configData = new TransHelper.TransConfigJSONHelper(this).ApplyConfiguration((int)FOtherTabs.FOtherTab6, LoginUserSession._userRoleId, _configData);
            // Lays the header controls into mainGrid and returns the header data bound to them,
            // which later supplies the insert values.
            _configData._headerData = _dh.GetHeaderDesignProcess(_configData, mainGrid, _configData._headerData);
            cwin = new CustomWindow(mainGrid, "OK", "Close", "Customer  Creation");
            cwin.Height = 320;
            cwin.Width = 300;
            // Handlers are attached before ShowDialog because that call does not return until the
            // window closes.
            cwin.Loaded += cwin_Loaded;
            cwin.btnOk.Click += btnOk_Click;
            cwin.ShowDialog();
        }
        private void cwin_Loaded(object sender, RoutedEventArgs e)
        {
            TransHelper.FControlsFocusHelper _FCfh = new TransHelper.FControlsFocusHelper();
            _FCfh.ScreenOpenFirstControlGotFocus(_configData);
        }
        private static string SqlText(string value)
        {
            // Doubles single quotes, so O'Neil becomes O''Neil inside the quoted SQL literal. Null
            // stays null and concatenates as empty text.
            return value == null ? null : value.Replace("'", "''");
        }
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            TransHelper.TransBasicValidations tbv = new TransHelper.TransBasicValidations();
            if (tbv.HeaderValidation(_configData, _configData._headerData))
            {
                // The id is written into the header data first so the insert reads it back through
                // GetIntResultOfMember.
                _configData._headerData.AssignKeyValue(Helpers.FColumnNames.CustomerId.ToString(), GetMaxUserCustomerId());
                // The values list is positional, so the table's columns must be in this order: id,
                // name, mobile, email, three address lines, GSTN.
                string query = "Insert Into dbo." + Helpers.FTables.FCustomerMst.ToString() + " values (" +
                    _configData._headerData.GetIntResultOfMember(Helpers.FColumnNames.CustomerId.ToString()) + ",'" +
                    SqlText(_configData._headerData.GetStringResultOfMember(Helpers.FColumnNames.CustName.ToString())) +  "','" +
                    SqlText(_configData._headerData.GetStringResultOfMember(Helpers.FColumnNames.CustMobileNo.ToString())) + "','" +
                    SqlText(_configData._headerData.GetStringResultOfMember(Helpers.FColumnNames.CustEmail.ToString())) + "','" +
                    SqlText(_configData._headerData.GetStringResultOfMember(Helpers.FColumnNames.CustAddress1.ToString())) + "','" +
                    SqlText(_configData._headerData.GetStringResultOfMember(Helpers.FColumnNames.CustAddress2.ToString())) + "','" +
                     SqlText(_configData._headerData.GetStringResultOfMember(Helpers.FColumnNames.CustAddress3.ToString())) + "','" +
                      SqlText(_configData._headerData.GetStringResultOfMember(Helpers.FColumnNames.CustGSTN.ToString())) + "')";
                string result = new GetDataBaseResultHelper().GetResultFromDB(query);
                // An empty result from the helper is treated as success; any other text is shown
                // as the error.
                if (string.IsNullOrEmpty(result))
                {
                    new CustomMessageBox(MessageType.Success, "Customer Created Succesfully.").ShowDialog();

                    // Only keys already present in the caller's row are copied; header fields it
                    // lacks are skipped.
                    for (int i = 0; i < _configData._headerData._MyDict.Count(); i++)
                    {
                        KeyValuePair<string, object> row = _configData._headerData._MyDict.ElementAt(i);
                        if (_rowData._MyDict.ContainsKey(row.Key))
                        {
                            _rowData.AssignKeyValue(row.Key, row.Value);
                        }
                    }

                    // The header is cleared only after its values were copied out.
                    _dh.HeaderClearProcess(_configData, _configData._headerData);
                }
                else
                {
                    new CustomMessageBox(MessageType.Error, result).ShowDialog();
                    // Returning here keeps the dialog open so the user can correct the entry and
                    // retry.
                    return;
                }
                // Once header validation passes and the insert succeeds, the window closes with
                // OKClicked set. A failed validation or insert keeps it open.
                cwin.OKClicked = true;
                cwin.Close();
            }
        }
        private int GetMaxUserCustomerId()
        {
            // ISNULL makes an empty table return 0 instead of a null maximum.
            string query = "select ISNULL(MAX(CustomerId),0) CustomerId from dbo." + Helpers.FTables.FCustomerMst.ToString();
            string result = new GetDataBaseResultHelper().GetResultFromDB(query);
            if (!string.IsNullOrEmpty(result))
            {
                // An empty table (result "0") or an empty result starts numbering at 10001.
                // Otherwise the maximum plus one is used, so a maximum of 10005 gives 10006. A
                // non-numeric result would make Convert.ToInt32 throw.
                if (result == "0")
                {
                    return 10001;
                }
                else
                {
                    return Convert.ToInt32(result) + 1;
                }
            }
            else
            {
                return 10001;
            }
        }
        public int MenuItemClickEvent(object sender)
        {
            if (sender != null)
            {
                CustomMenuItem senderItem = sender as CustomMenuItem;
                if (senderItem != null)
                {
                    // Only a menu item headed "Delete" acts, passing the row deletion to the
                    // designer helper; every path returns 0.
                    if (senderItem.Header.Equals("Delete"))
                    {
                        _dh.RowDeleteProcess(senderItem, _configData);
                    }
                }
            }
            return 0;
        }
        #region NotIMplemented
        /// <summary>
        /// These interface handlers take no action in this dialog and return 0.
        /// </summary>
        public int DatePickerSelectedDateChanged(object sender, TransColumnPropertiesData columnData)
        {
            return 0;
        }

        public int TextBoxPreviewKeyDown(object sender, TransColumnPropertiesData columnData, KeyEventArgs e)
        {
            return 0;
        }


        public int LostKeyboardFocus(object sender, TransColumnPropertiesData columnData)
        {
            return 0;
        }
        public int ComboBoxLoadedProcess(object sender, TransColumnPropertiesData columnData)
        {
            return 0;
        }
        public int ComboBoxSelectionChangedProcess(object sender, TransColumnPropertiesData columnData)
        {
            return 0;
        }
        public int ButtonProcess(object sender, TransColumnPropertiesData columnData)
        {
            return 0;
        }


        public int CheckBoxProcess(object sender, TransColumnPropertiesData columnData)
        {
            return 0;
        }
        public int DataGridRowEditEnding(TransEntryDataGrid dg, DataGridRowEditEndingEventArgs e, TransBodyFeaturesData bfd)
        {
            return 0;
        }
        #endregion
        public void Dispose()
        {
        }
    }
}
