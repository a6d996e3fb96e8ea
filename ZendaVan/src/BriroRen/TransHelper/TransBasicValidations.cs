/*
 * Checks that the required header and body fields of a transaction hold values, and resets header
 * values to their configured defaults. HeaderValidation and BodyValidation walk the configured
 * column groups. They pass each required column, with a row of TransDynamicData, to
 * CheckFieldValidation, which decides "filled" by the column's DataType. The first empty field
 * stops the walk, shows a warning naming that field, and returns false. BodyFieldsValidation runs
 * the same check without any message, and HeaderValueClearingProcess rewrites every header key
 * that matches a configured column.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GarlaRex.Helpers;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using GarlaRex.ControlFactory;

namespace ZendaVan.BriroRen.TransHelper
{
    public struct TransBasicValidations
    {
        /// <summary>
        /// Groups are checked in list order. A group without RequiredValidation sets the status to
        /// true, but it cannot hide an earlier failure because any failure has already returned. An
        /// empty group list counts as valid.
        /// </summary>
        public bool HeaderValidation(TransFeaturesData configData, TransDynamicData headerData)
        {
            bool Validstatus = false;
            if (configData.TransHeaderColsList.Count() > 0)
            {
                for (int i = 0; i < configData.TransHeaderColsList.Count(); i++)
                {
                    if (configData.TransHeaderColsList[i].RequiredValidation)
                    {
                        // The overload shows its own warning, so a false result here needs no
                        // further message.
                        Validstatus = HeaderValidation(configData.TransHeaderColsList[i].headerColsList, headerData);
                        if (!Validstatus)
                        {
                            return false;
                        }
                    }
                    else
                        Validstatus = true;
                }
            }
            else
            {
                Validstatus = true;
            }

            return Validstatus;
        }

        /// <summary>
        /// Only columns flagged IsRequired are examined, so a group with none passes. The first
        /// failing column ends the check, so the user sees one message per attempt.
        /// </summary>
        bool HeaderValidation(List<TransColumnPropertiesData> colsList, TransDynamicData headerData)
        {
            bool Validstatus = false;

            List<TransColumnPropertiesData> reqcolsList = colsList.Where(x => x.IsRequired).ToList();

            if (reqcolsList != null && reqcolsList.Count > 0)
            {
                foreach (TransColumnPropertiesData colData in reqcolsList)
                {
                    Validstatus = CheckFieldValidation(colData, headerData);

                    if (!Validstatus) //required Validation
                    {
                        // An empty Caption falls back to ColumnName. A null Caption is not equal
                        // to string.Empty, so it is used as it is.
                        var VCaption = colData.Caption == string.Empty ? colData.ColumnName : colData.Caption;
                        new CustomMessageBox(MessageType.Warning, "Please Enter Required Field '" + VCaption + "'").ShowDialog();
                        return false;
                    }
                }
            }
            else
            {
                Validstatus = true;
            }

            return Validstatus;//required Validation
        }

        /// <summary>
        /// Each body grid is checked in turn, and the generic body warning follows the
        /// field-specific one already shown. An empty TransBodyColsList returns false without any
        /// message.
        /// </summary>
        public bool BodyValidation(TransFeaturesData configData)
        {
            bool Validstatus = false;

            foreach (TransBodyFeaturesData bfd in configData.TransBodyColsList)
            {
                Validstatus = BodyFieldsValidationForSave(bfd);

                if (!Validstatus)
                {
                    new CustomMessageBox(MessageType.Warning, "Please Enter Required Field In Body.").ShowDialog();
                    return false;
                }
            }

            return Validstatus;
        }

        bool BodyFieldsValidationForSave(TransBodyFeaturesData bfd)
        {
            bool Validstatus = false;

            List<TransColumnPropertiesData> reqcolsList = bfd.bodyColsList.Where(x => x.IsRequired).ToList();

            // With no body rows, rowcount is below one, nothing is checked, and the grid fails
            // without a field message.
            if (reqcolsList != null && reqcolsList.Count > 0)
            {
                int rowcount = 0;

                // Unless DontRequiredDefaultRow is 1, the last row is left out. For example, with
                // 4 rows only rows 0 to 2 are checked, and with 1 row none are.
                if (bfd.DontRequiredDefaultRow == 1)
                    rowcount = bfd.dgBody._bodyDataSource.Count();
                else
                    rowcount = bfd.dgBody._bodyDataSource.Count() - 1;

                // Rows are checked in order and columns within each row, so the first empty field
                // of the earliest row is the one reported.
                for (int i = 0; i < bfd.dgBody._bodyDataSource.Count(); i++)
                {
                    if (i < rowcount)
                    {
                        for (int j = 0; j < reqcolsList.Count(); j++)
                        {
                            Validstatus = CheckFieldValidation(reqcolsList[j], bfd.dgBody._bodyDataSource[i]);

                            if (!Validstatus) //required Validation
                            {
                                var VCaption = (reqcolsList[j].Caption == string.Empty) ? reqcolsList[j].ColumnName : reqcolsList[j].Caption;
                                new CustomMessageBox(MessageType.Warning, "Please Enter Required Field '" + VCaption + "'").ShowDialog();
                                return false;
                            }
                        }
                    }
                    else
                    {
                        if (!Validstatus)
                            new CustomMessageBox(MessageType.Warning, "Please Enter Body.");
                    }
                }
            }
            else
            {
                Validstatus = true;
            }

            return Validstatus;
        }
        /// <summary>
        /// This Method Is Used To Check That The Required Body Fields Are Filled
        /// </summary>
        /// <param name="colsList">Body List Of Columns</param>
        /// <param name="_bodyDataSource">Body Rows</param>
        /// <returns>True When All Required Fields Are Filled, False Otherwise</returns>
        public bool BodyFieldsValidation(List<TransColumnPropertiesData> colsList, System.Collections.ObjectModel.ObservableCollection<TransDynamicData> _bodyDataSource)
        {
            bool Validstatus = false;

            // Unlike BodyFieldsValidationForSave, every row is checked and no message is shown. An
            // empty row collection returns false, while a column list with no required fields
            // returns true.
            TransColumnPropertiesData[] reqcolsList = colsList.Where(x => x.IsRequired).ToArray();  //get only required fields

            if (reqcolsList != null && reqcolsList.Count() > 0)
            {
                for (int i = 0; i < _bodyDataSource.Count(); i++)
                {
                    if (i < _bodyDataSource.Count())
                    {
                        for (int j = 0; j < reqcolsList.Count(); j++)
                        {
                            Validstatus = CheckFieldValidation(reqcolsList[j], _bodyDataSource[i]);

                            if (!Validstatus) //required Validation
                            {
                                return false;
                            }
                        }
                    }
                }
            }
            else
            {
                Validstatus = true;
            }

            return Validstatus;
        }

        /// <summary>
        /// Combo types need a selected record with Id above zero, strings must be non-empty, check
        /// boxes must be ticked, and numeric types must be above zero, so a required 0 fails. Date
        /// always counts as filled, and any other DataType never does.
        /// </summary>
        bool CheckFieldValidation(TransColumnPropertiesData colData, TransDynamicData transData)
        {
            bool result = false;

            switch (colData.DataType)
            {
                case "Combo":
                case "CustomCombo":
                case "ComboString":
                    if (transData.GetCommonMstDataResultOfMember(colData.ColumnName).Id > 0)
                        result = true;
                    break;
                case "String":
                    if (!string.IsNullOrEmpty(transData.GetStringResultOfMember(colData.ColumnName)))
                    result = true;
                    break;
                case "Date":
                    result = true;
                    break;
                case "CheckBox":
                    if (transData.GetBoolResultOfMember(colData.ColumnName))
                    {
                        result = true;
                    }
                    break;
                case "Qty":
                case "Amount":
                case "Rate":
                case "Decimal":
                case "Int":
                    if (transData.GetDecimalResultOfMember(colData.ColumnName) > 0)
                        result = true;
                    break;
            }

            return result;
        }

        /// <summary>
        /// Visits every key of headerData._MyDict by position and writes a default chosen by
        /// DataType when a column has that ColumnName; other keys are left alone. When names
        /// repeat, only the first matching column is used.
        /// </summary>
        public void HeaderValueClearingProcess(List<TransColumnPropertiesData> headerColumnsList, TransDynamicData headerData)
        {
            for (int i = 0; i < headerData._MyDict.Count; i++)
            {
                KeyValuePair<string, object> pair = headerData._MyDict.ElementAt(i);

                List<TransColumnPropertiesData> tCol = headerColumnsList.Where(x => x.ColumnName.Equals(pair.Key.ToString())).ToList();

                if (tCol != null && tCol.Count() > 0)
                {
                    switch (tCol[0].DataType)
                    {
                        case "Decimal":
                        case "Amount":
                        case "Rate":
                        case "Qty":
                            // The default is taken from CommonMst.Name as text. Text that does not
                            // parse leaves dec_d at zero, so "12.5" gives 12.5 and "abc" gives 0.
                            if (!string.IsNullOrEmpty(tCol[0].CommonMst.Name))
                            {
                                Decimal dec_d = new Decimal();
                                Decimal.TryParse(tCol[0].CommonMst.Name, out dec_d);
                                headerData.AssignKeyValue(tCol[0].ColumnName, dec_d);
                            }
                            else
                            {
                                headerData.AssignKeyValue(tCol[0].ColumnName, Decimal.Zero);
                            }
                            break;

                        // Int columns are reset to a decimal zero, not an int.
                        case "Int":                            
                            headerData.AssignKeyValue(tCol[0].ColumnName, Decimal.Zero);
                            break;

                        case "CheckBox":
                            // The box is ticked only when the default Name is exactly "1".
                            if (tCol[0].CommonMst.Name.Equals("1"))
                                headerData.AssignKeyValue(tCol[0].ColumnName, true);
                            else
                                headerData.AssignKeyValue(tCol[0].ColumnName, false);
                            break;

                        case "Date":
                            if (headerData._MyDict.ContainsKey(tCol[0].ColumnName))
                            {
                                // The date is set to the current time unless the session's
                                // _approval is 1, in which case the existing value is kept.
                                if (TalleTor.Constants.LoginUserSession._approval != 1)
                                {
                                    headerData.AssignKeyValue(tCol[0].ColumnName, DateTime.Now);
                                }
                            }
                            break;

                        case "Combo":
                        case "ComboString":
                        case "CustomCombo":
                            // A default record with Id above zero is restored as the selection;
                            // otherwise the value is cleared to null.
                            if (tCol[0].CommonMst.Id > 0)
                            {
                                headerData.AssignKeyValue(tCol[0].ColumnName, tCol[0].CommonMst);
                            }
                            else
                            {
                                headerData.AssignKeyValue(tCol[0].ColumnName, null);
                            }
                            break;
                        case "Button":
                            // Button columns get a fresh placeholder object.
                            headerData.AssignKeyValue(tCol[0].ColumnName, new object());
                            break;
                        default:
                            // Every other type, String included, is reset to an empty string.
                            headerData.AssignKeyValue(tCol[0].ColumnName, string.Empty);
                            break;
                    }
                }
            }
        }
    }
}
