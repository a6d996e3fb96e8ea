/*
 * Date picker for report filters that starts on today's date and keeps a date bound to FromDate,
 * ToDate, AsAtDate or AsAt inside the company's accounting period. A date can be checked along two
 * paths: the Tab key when typed text parses as a date, and the change event when the selection
 * changes. Each path reads the binding path name of SelectedDate and passes it with the date to
 * ConfigurationHelper.DateValidationForReports. A date that fails is replaced by the matching
 * company period date from LoginUserSession. Exceptions on either path are caught and ignored, so
 * a failed check leaves the date as it is.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using GarlaRex.Helpers;
using TalleTor.Constants;

namespace GarlaRex.ControlFactory 
{   
    public class ReportDatePicker : DatePicker
    {
        
        /// <summary>
        /// Shared by both checking paths for the period test.
        /// </summary>
        ConfigurationHelper ch = new ConfigurationHelper();
        /// <summary>
        /// Shows the out-of-period message.
        /// </summary>
        MSGHelper msh = new MSGHelper();
        public ReportDatePicker() 
        {
           
            // Starting on today means SelectedDate holds a value until the user clears it.
            SelectedDate = DateTime.Now;
            // The handler is added after the first date is set, so today's date is not checked
            // when the picker is built.
            SelectedDateChanged += new EventHandler<SelectionChangedEventArgs>(ReportDatePicker_SelectedDateChanged);
            KeyDown += new System.Windows.Input.KeyEventHandler(ReportDatePicker_KeyDown);
            FontSize = 13;
            Margin = new Thickness(10, 0, 20, 0);
            Height = 25;
            Width = 120;

            if (FontSize == 10)
            {
                Width = 150;
            }
            else if (FontSize == 11)
            {
                Width = 160;
            }
            else if (FontSize == 12)
            {
                Width = 170;
            }
            else if (FontSize == 14)
            {
                Width = 180;
            }
        }


        void ReportDatePicker_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            DateTime dt = DateTime.Now;
            // Only Tab with non-empty text starts a check.
            if (!String.IsNullOrEmpty(this.Text))
            {
                if (e.Key == System.Windows.Input.Key.Tab)
                {
                    try
                    {
                       
                        // Text that does not parse as a date is ignored here.
                        if (DateTime.TryParse(Text, out dt))
                        {
                            string strBindingName = string.Empty;
                            System.Windows.Data.BindingExpression exp = this.GetBindingExpression(DatePicker.SelectedDateProperty);
                            if (exp != null)
                            {
                                // The binding path name selects which period check applies and
                                // which company date replaces a failing value.
                                strBindingName = exp.ParentBinding.Path.Path;
                            }
                            // A picker without a SelectedDate binding is never checked.
                            if (!string.IsNullOrEmpty(strBindingName))
                            {
                                if (!ch.DateValidationForReports(dt, strBindingName))
                                {
                                    // This path always shows the message, whether or not the
                                    // drop-down is open.
                                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Please select the date between accounting period only.");

                                    // FromDate falls back to the period start; ToDate, AsAtDate
                                    // and AsAt fall back to the period end; any other path name
                                    // keeps the failing date.
                                    if (strBindingName == "FromDate")
                                    {
                                        SelectedDate = LoginUserSession._companyFromDate;
                                    }
                                    else if (strBindingName == "ToDate")
                                    {
                                        SelectedDate = LoginUserSession._companyToDate;
                                    }
                                    else if (strBindingName == "AsAtDate" || strBindingName=="AsAt")
                                    {
                                        SelectedDate = LoginUserSession._companyToDate;
                                    }
                                }
                            }
                        }
                    }
                

                    catch
                    {
                    }
                }
            }
        }

        public string SeleDateAsStr
        {
            get
            {                    
                // Formats the date as year, month and day; .Value throws if SelectedDate is null.
                return SelectedDate.Value.ToString("yyyy-MM-dd");
            }
        }

        public void ClearSelDate()
        {
            // Resets to today rather than to null.
            SelectedDate = DateTime.Now;
        }

        /// <summary>
        /// Runs on every change, including the changes this handler makes itself.
        /// </summary>
        private void ReportDatePicker_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!SelectedDate.HasValue)
            {
                // Setting today raises this event again, which then checks today's date.
                SelectedDate = DateTime.Now;
            }
            else
            {                
                try
                {
                    string strBindingName = string.Empty;
                    System.Windows.Data.BindingExpression exp = this.GetBindingExpression(DatePicker.SelectedDateProperty);
                    if (exp != null)
                    {
                        strBindingName = exp.ParentBinding.Path.Path;
                    }

                    if (!string.IsNullOrEmpty(strBindingName))
                    {
                        // SelectedDate is the nullable value here; it is not null on this branch.
                        if (!ch.DateValidationForReports(SelectedDate, strBindingName))
                        {
                            // The message appears only while the calendar drop-down is open; a
                            // change made any other way is reset without it.
                            if (IsDropDownOpen)
                            {
                                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Please select the date between accounting period only.");
                            }

                            // Same fallback as the Tab path: FromDate takes the period start, the
                            // other three names take the period end. Setting SelectedDate here
                            // runs this handler again with the new date.
                            if (strBindingName == "FromDate")
                            {
                                SelectedDate = LoginUserSession._companyFromDate;
                            }
                            else if (strBindingName == "ToDate")
                            {
                                SelectedDate = LoginUserSession._companyToDate;
                            }
                            else if (strBindingName == "AsAtDate" || strBindingName=="AsAt")
                            {
                                SelectedDate = LoginUserSession._companyToDate;
                            }
                        }
                    }
                }

                catch
                {
                }
            }
        }
    }
}
