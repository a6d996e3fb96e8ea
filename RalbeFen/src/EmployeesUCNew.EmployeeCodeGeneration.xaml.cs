/*
 * Generates and checks employee codes for the employee master screen. GetEmployeeCodeSettingsData
 * loads the payroll code settings into _viewModel._empCodeSettingsData. AutoGeneratationOfEmpCode
 * reads those settings to build a prefix from the series, an optional branch series and the
 * separator. It takes the highest stored number for that prefix plus one, raises it to the
 * starting number if needed, and steps upward until the database reports the code unused.
 * IsValidCode runs the same existence check on a typed code, and generation leaves its prefix and
 * number in _empSeries and _maxCode.
 */
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using PrivoLia.PayRollModel;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ZendaVan;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using GarlaRex.Rules;
using EmployeePositionData = PrivoLia.EmployeePositionData;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for EmployeesUCNew.xaml
    /// </summary>
    public partial class EmployeesUCNew : UserControl, IMaster    
    {
        private string AutoGeneratationOfEmpCode()
        {
            string EmpCode = string.Empty;
            string BranchSeries = string.Empty;
            // The branch part is added only when IsBranch is set; it comes from the category of
            // the employee's currently effective position.
            if(_viewModel._empCodeSettingsData.IsBranch)
                BranchSeries = GetBranchVoucherSeriesText();
            // A separator of "None" means no separator. For example, series "EMP", branch "BR" and
            // separator "-" give the prefix "EMP-BR-" without the middle dash, that is "EMPBR-".
            _empSeries = _viewModel._empCodeSettingsData.Series + BranchSeries + (_viewModel._empCodeSettingsData.Seperator.Equals("None")?string.Empty:_viewModel._empCodeSettingsData.Seperator);
            _maxCode = new MstHelper().GetMaxEmployeeCode(_empSeries);
            _maxCode = _maxCode + 1;
            // The starting number acts as a floor: with StartingNo 100 and a stored maximum of 41,
            // the candidate 42 becomes 100.
            if(_viewModel._empCodeSettingsData.StartingNo > _maxCode)
                _maxCode = _viewModel._empCodeSettingsData.StartingNo;
            // This may raise _maxCode further, so the returned code uses the first free number at
            // or above the candidate.
            CheckEmployeeCodeExistsOrNot(_empSeries, ref _maxCode);
            EmpCode = _empSeries + _maxCode.ToString();
            return EmpCode;
        }

        /// <summary>
        /// Each call queries one candidate code. A result of "0" keeps maxCode, any other non-empty
        /// result bumps it by one and recurses, and an empty result stops with maxCode unchanged.
        /// Recursion depth grows with the run of taken numbers.
        /// </summary>
        private void CheckEmployeeCodeExistsOrNot(string code, ref int maxCode)
        {
            // The edit mode and current master id are sent with the candidate code so the
            // procedure can judge it against this record.
            XElement xEle = new XElement("Data", 
                new XAttribute("TypeId", Convert.ToInt32(MstTypeId.EmployeePersonal)),
                new XAttribute("Code", code + maxCode.ToString()),
                new XAttribute("EditMode",Convert.ToInt32(editMode)),
                new XAttribute("MstId",_viewModel._employeeMstData.BaseData.Id));
            string result = new DataConnHelper().GetResultFromDataBase(SPName.CheckMstCodeExistsOrNot.ToString(), xEle, TransType.ViewData.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                if (result == "0")
                    return;
                else
                {
                    maxCode = maxCode + 1;
                    CheckEmployeeCodeExistsOrNot(code, ref maxCode);
                }
            }
        }

        /// <summary>
        /// The code is valid only when the procedure returns "0"; an empty result counts as
        /// invalid.
        /// </summary>
        private bool IsValidCode(string code)
        {
            XElement xEle = new XElement("Data",
                new XAttribute("TypeId", Convert.ToInt32(MstTypeId.EmployeePersonal)),
                new XAttribute("Code", code),                
                new XAttribute("EditMode", Convert.ToInt32(editMode)),
                new XAttribute("MstId",_viewModel._employeeMstData.BaseData.Id));
            string result = new DataConnHelper().GetResultFromDataBase(SPName.CheckMstCodeExistsOrNot.ToString(), xEle, TransType.ViewData.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                if (result == "0")
                    return true;
            }
            return false;
        }

        private string GetBranchVoucherSeriesText()
        {
            string branchSeriesText = string.Empty;
            // Keeps positions whose effective range covers today, comparing dates only and
            // inclusive at both ends, and whose category id is positive.
            IEnumerable<EmployeePositionData> employeePositionQuery =
                              from pr in _viewModel._employeeMstData.PositionDataSource
                              where DateTime.Now.Date >= pr.EffectiveFrom.Date
                              where DateTime.Now.Date <= pr.EffectiveTo.Date
                              where pr.Category.Id > 0
                              select pr;
            List<EmployeePositionData> ePoslist = employeePositionQuery.ToList();
            if (ePoslist != null && ePoslist.Count > 0)
            {
                // Only the first matching position is used, in the order of PositionDataSource.
                if (ePoslist[0].Category != null && ePoslist[0].Category.Id > 0)
                {
                    XElement iEle = new XElement("Data", new XAttribute("PayLocationId", ePoslist[0].Category.Id));
                    // The category id is sent as PayLocationId, and the returned text is used
                    // unchanged as the branch series.
                    string result = new DataConnHelper().GetResultFromDataBase(SPName.CheckMstCodeExistsOrNot.ToString(), iEle, TransType.PayLocationVoucherNumberingSeries.ToString());
                    if (!string.IsNullOrEmpty(result))
                    {
                        branchSeriesText = result;
                    }
                }
            }            
            // Empty when there is no current position or the lookup returns nothing.
            return branchSeriesText;
        }

        /// <summary>
        /// Looks for PayRollEmployeeCodeSettings elements three levels below the root of the
        /// general-options result.
        /// </summary>
        private void GetEmployeeCodeSettingsData()
        {            
            XElement iEle = new XElement("Data");
            string result = new DataConnHelper().GetResultFromDataBase(SPName.GetGeneralOption.ToString(), iEle, TransType.MenuPayRoll.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                XElement xEle = XElement.Parse(result);
                foreach (XElement oEle in xEle.Elements())
                {
                    foreach (XElement kpEle in oEle.Elements())
                    {
                        foreach (XElement oOption in kpEle.Elements())
                        {
                            if (oOption.Name.ToString().Equals("PayRollEmployeeCodeSettings"))
                            {
                                // Flags arrive as integers, and any non-zero value becomes true.
                                if (oOption.Attribute("EmpCodeAutoGeneration") != null)
                                    _viewModel._empCodeSettingsData.EmpCodeAutoGeneration = Convert.ToBoolean(Convert.ToInt32(oOption.Attribute("EmpCodeAutoGeneration").Value));

                                // Every child element may set any setting, so a later child
                                // overwrites a value set by an earlier one.
                                foreach (XElement ele in oOption.Elements())
                                {
                                    if (ele.Attribute("Series") != null)
                                        _viewModel._empCodeSettingsData.Series = Convert.ToString(ele.Attribute("Series").Value);
                                    if (ele.Attribute("StartingNo") != null)
                                        _viewModel._empCodeSettingsData.StartingNo = Convert.ToInt32(ele.Attribute("StartingNo").Value);
                                    if (ele.Attribute("IsBranch") != null)
                                        _viewModel._empCodeSettingsData.IsBranch = Convert.ToBoolean(Convert.ToInt32(ele.Attribute("IsBranch").Value));
                                    if (ele.Attribute("Seperator") != null)
                                        _viewModel._empCodeSettingsData.Seperator = Convert.ToString(ele.Attribute("Seperator").Value);
                                }
                                // The break only leaves the innermost loop, so a matching element
                                // under another parent is still applied.
                                break;
                            }
                        }
                    }
                }
            }
        }
    }
}
