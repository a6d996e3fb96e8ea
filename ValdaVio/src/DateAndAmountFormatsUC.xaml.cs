/*
 * Lets the user build a date format string or pick an amount format, shown inside a
 * PrintingCustomWindow that the constructor creates. Two radio buttons swap which panels are
 * visible. Every combo box and checkbox change goes to SetDateAndTime, which joins the day,
 * separator, month and year pieces into a .NET custom format string and shows the current time in
 * that format as a live preview. ComboBoxesList must fill the item lists before the ItemsSource
 * assignments run.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using ValdaVio.Helper;

namespace ValdaVio
{
    /// <summary>
    /// Interaction logic for DateAndAmountFormatsUC.xaml
    /// </summary>
    public partial class DateAndAmountFormatsUC : UserControl
    {
        #region Fields
        /// <summary>
        /// Host window for this control, built with Ok/Cancel labels and a title; it is public, so
        /// code outside this control can reach it.
        /// </summary>
        public PrintingCustomWindow cwin;
        #endregion

        #region Declaration
        /// <summary>
        /// Item sources for the combo boxes; each list starts with an empty or blank entry, so the
        /// user can leave that part out.
        /// </summary>
        List<string> amountList;
        List<string> seperatorList;
        List<string> daysList;
        List<string> monthsList;
        List<string> yearsList;
        #endregion

        #region Constructor
        public DateAndAmountFormatsUC()
        {
            InitializeComponent();
            // Date-format mode is the initial view.
            radiobtnDF.IsChecked = true;
            // Must run before the ItemsSource assignments below, because the lists stay null until
            // it builds them.
            ComboBoxesList();
            comboAF.ItemsSource = amountList;
            comboSeprator.ItemsSource = seperatorList;
            comboDay.ItemsSource = daysList;
            comboMonth.ItemsSource = monthsList;
            comboYear.ItemsSource = yearsList;
            // The window receives this control, and its size is set only after it is constructed.
            cwin = new PrintingCustomWindow(this, "Ok", "Cancel", "Date And Amount Formats");
            cwin.Height = 525;
            cwin.Width = 800;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Builds new item lists; the day, month and year entries are .NET custom date specifiers,
        /// so they can be joined directly into a format string, e.g. M gives 3 and MMMM gives the
        /// full month name for March.
        /// </summary>
        private void ComboBoxesList()
        {
            amountList = new List<string>();
            amountList.Add(" ");
            amountList.Add("Amount For USA");
            amountList.Add("Amount For India");
            seperatorList = new List<string>();
            // The empty separator lets the parts run together, e.g. ddMMyyyy.
            seperatorList.Add("");
            seperatorList.Add(" ");
            seperatorList.Add("/");
            seperatorList.Add("-");
            seperatorList.Add(",");
            seperatorList.Add(".");
            daysList = new List<string>();
            daysList.Add("");
            daysList.Add("dd");
            daysList.Add("ddd");
            daysList.Add("ddd");
            monthsList = new List<string>();
            monthsList.Add("");
            monthsList.Add("M");
            monthsList.Add("MM");
            monthsList.Add("MMM");
            monthsList.Add("MMMM");
            yearsList = new List<string>();
            yearsList.Add("");
            yearsList.Add("yy");
            yearsList.Add("yyyy");
        }

        #endregion

        /// <summary>
        /// Date mode hides the amount panels and shows the separator, year, checkbox and date
        /// format/example panels; it acts only when the button is actually checked.
        /// </summary>
        private void radiobtnDF_Checked(object sender, RoutedEventArgs e)
        {
           if(radiobtnDF.IsChecked==true)
           {
               spAF.Visibility = Visibility.Hidden;
               spAFExample.Visibility = Visibility.Hidden;
               spSeparator.Visibility = Visibility.Visible;
               spLblsYear.Visibility = Visibility.Visible;
               spCombYear.Visibility = Visibility.Visible;
               spChekBox.Visibility = Visibility.Visible;
               spDFFormat.Visibility = Visibility.Visible;
               spDFExample.Visibility = Visibility.Visible;
               
           }

        }

        /// <summary>
        /// Mirror of the date-mode handler: hides every date panel and shows only the two amount
        /// panels.
        /// </summary>
        private void radiobtnAF_Checked(object sender, RoutedEventArgs e)
        {
            if (radiobtnAF.IsChecked == true)
            {
                spSeparator.Visibility = Visibility.Hidden;
                spLblsYear.Visibility = Visibility.Hidden;
                spCombYear.Visibility = Visibility.Hidden;
                spChekBox.Visibility = Visibility.Hidden;
                spDFFormat.Visibility = Visibility.Hidden;
                spDFExample.Visibility = Visibility.Hidden;
                spAF.Visibility = Visibility.Visible;
                spAFExample.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// This and the handlers below all recompute the whole preview, so the result never depends
        /// on which control changed.
        /// </summary>
        private void comboAF_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SetDateAndTime();
        }

        private void chBxDate_Checked(object sender, RoutedEventArgs e)
        {
            SetDateAndTime();
        }

        private void chBxTime_Checked(object sender, RoutedEventArgs e)
        {
            SetDateAndTime();
        }

        private void comboSeprator_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SetDateAndTime();
        }

        private void comboDay_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SetDateAndTime();
        }
        private void comboMonth_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SetDateAndTime();
        }

        private void comboYear_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SetDateAndTime();
        }

        private void chBxTime_Unchecked(object sender, RoutedEventArgs e)
        {
            SetDateAndTime();
        }

        private void chBxDate_Unchecked(object sender, RoutedEventArgs e)
        {
            SetDateAndTime();
        }
        /// <summary>
        /// Builds day + separator + month + separator + year; Convert.ToString turns a missing
        /// selection into an empty string. The separator is added even when a part is blank, so day
        /// '', separator '-', month 'MM', year 'yyyy' gives '-MM-yyyy'.
        /// </summary>
        private void SetDateAndTime()
        {
            // IsChecked is bool?, so an indeterminate checkbox does not equal false and takes the
            // time branch.
            if (chBxDate.IsChecked == false && chBxTime.IsChecked == false)
            {
                txtDFFormat.Text = Convert.ToString(comboDay.SelectedValue) + Convert.ToString(comboSeprator.SelectedValue) + Convert.ToString(comboMonth.SelectedValue) + Convert.ToString(comboSeprator.SelectedValue) + Convert.ToString(comboYear.SelectedValue);
                // An all-empty format clears the example instead of being passed to ToString; '/'
                // in a custom format prints the culture's date separator.
                if (!string.IsNullOrEmpty(txtDFFormat.Text))
                    txtDFExample.Text = DateTime.Now.ToString(txtDFFormat.Text);
                else
                    txtDFExample.Text = string.Empty;
            }
            else
            {
                txtDFFormat.Text = Convert.ToString(comboDay.SelectedValue) + Convert.ToString(comboSeprator.SelectedValue) + Convert.ToString(comboMonth.SelectedValue) + Convert.ToString(comboSeprator.SelectedValue) + Convert.ToString(comboYear.SelectedValue);
                // With date or time ticked, the example adds a space and a 24-hour HH:mm:ss time.
                if (!string.IsNullOrEmpty(txtDFFormat.Text))
                    txtDFExample.Text = DateTime.Now.ToString(txtDFFormat.Text) + " " + string.Format("{0:HH:mm:ss}", DateTime.Now);
                else
                    txtDFExample.Text = string.Empty;
                // The format text is overwritten only after the example is produced, so the
                // readable ' Hr:Min:Sec' suffix is for display and never reaches ToString.
                txtDFFormat.Text = Convert.ToString(comboDay.SelectedValue) + Convert.ToString(comboSeprator.SelectedValue) + Convert.ToString(comboMonth.SelectedValue) + Convert.ToString(comboSeprator.SelectedValue) + Convert.ToString(comboYear.SelectedValue) + " Hr:Min:Sec";
            }
        }

    }
}
