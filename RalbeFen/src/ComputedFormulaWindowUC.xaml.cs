/*
 * Builds a derived pay formula from clicks on pay-component, digit, operator, bracket and point
 * buttons, inside a modal CustomWindow that the constructor opens. Each click appends to three
 * parallel records: txtDerivedFormula.Text shows component names, baseFormulsStr stores each
 * component as its Id wrapped in "$$" and "@@", and arr keeps one entry per click. Component
 * entries in arr hold the stored form and the shown form joined by a comma, while every other
 * entry is just the button text. btnRemove_Click drops the last entry of arr and rebuilds both
 * strings from what is left, so arr must stay in step with the other two.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using GarlaRex;
using GarlaRex.ControlFactory;
using TalleTor.Constants;
using PrivoLia;
using TalleTor;
using TalleTor.Helpers;
using GarlaRex.Helpers;
using System.Windows.Media;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for ComputedFormulaWindowUC.xaml
    /// </summary>
    public partial class ComputedFormulaWindowUC : UserControl
    {
        #region "Properties"

        #region "Public Properties"

        /// <summary>
        /// Created fresh in the constructor and used as the data context of wpFormula; the
        /// constructor copies a non-empty incoming formula into its DerivedFormula.
        /// </summary>
        public PayComponentsMstData _payStructureData;

        public CommonMstData _commonMstData;

        public CustomWindow cwin;

        /// <summary>
        /// Stored form of the formula, e.g. clicking a component with Id 4, then "+", then "2"
        /// gives "$$4@@+2".
        /// </summary>
        public string baseFormulsStr = String.Empty;

        private ConfigurationHelper ch;

        /// <summary>
        /// One entry per click, in click order; btnRemove_Click rebuilds both formula strings from
        /// this list alone.
        /// </summary>
        private List<string> arr = new List<string>();
        #endregion
        #endregion

        #region "Constructor"
        /// <summary>
        ///  Constructor 
        /// </summary>
        public ComputedFormulaWindowUC(PayComponentsMstData data, List<CommonMstData> payComponentList, string formula)
        {
            // Must run first so that wpVariables, wpFormula and txtDerivedFormula exist before the
            // steps below use them.
            InitializeComponent();

            ch = new ConfigurationHelper();

            _payStructureData = new PayComponentsMstData();

            // Buttons are built before the window opens, because CustomWindow() shows it modally
            // at the end of this constructor.
            AddComponentButtons(payComponentList);

            wpFormula.DataContext = _payStructureData;

            // An empty or null formula leaves DerivedFormula at whatever the new object holds; arr
            // stays empty either way.
            if (!string.IsNullOrEmpty(formula)) _payStructureData.DerivedFormula = formula;

            // ShowDialog blocks, so the constructor returns only after the window closes.
            CustomWindow();
        }
        #endregion

        /// <summary>
        /// Adds one sky-blue button per pay component, each wrapped in its own margin panel and
        /// wired to btn_Click.
        /// </summary>
        public void AddComponentButtons(List<CommonMstData> payComponentList)
        {
            // Clearing first means a repeat call replaces the buttons instead of adding a second
            // set.
            wpVariables.Children.Clear();

            int width = 0; int height = 0;

            // The total count, not the position, picks the size, so all buttons in one call share
            // one size.
            int PayCount = payComponentList.Count;

            foreach (CommonMstData item in payComponentList)
            {
                StackPanel sp = new StackPanel();

                // The 15-unit side margins add 30 to each button's footprint: 60 + 30 = 90 for
                // small lists and 50 + 30 = 80 for large ones, so within the 350 cap at most three
                // or four fit side by side.
                sp.Margin = new Thickness(15, 10, 15, 10);

                CustomButton btn = new CustomButton();

                btn.Content = item.Name;

                // The Id in the Tag becomes the stored token; the Name in Content is only what the
                // user sees.
                btn.Tag = item.Id;

                wpVariables.MaxWidth = 350;

                // With ten or more components the buttons shrink from 60 to 50 wide; the height
                // stays 30.
                if (PayCount > 9)
                {
                    width = 50; height = 30;
                }
                else
                {
                    width = 60; height = 30;
                }

                btn.Background = new SolidColorBrush(System.Windows.Media.Colors.SkyBlue);

                btn.Width = width;

                btn.Height = height;

                sp.Children.Add(btn);

                wpVariables.Children.Add(sp);

                btn.Click += new RoutedEventHandler(btn_Click);

            }

        }

        /// <summary>
        /// Appends the clicked component as "$$Id@@" to the stored string and as its name to the
        /// shown text.
        /// </summary>
        private void btn_Click(object sender, RoutedEventArgs e)
        {
            CustomButton rb = sender as CustomButton;
            String s1 = String.Empty;
            // A null Tag yields the token "$$@@" with an empty Id.
            if (rb.Tag != null)
            {
                s1 = rb.Tag.ToString();
            }
            baseFormulsStr = baseFormulsStr + "$$" + s1 + "@@";
            txtDerivedFormula.Text = txtDerivedFormula.Text + rb.Content.ToString();
            // Stored and shown forms are kept together with a comma so btnRemove_Click can split
            // them apart again; for Id 4 and name "Basic" the entry is "$$4@@,Basic".
            arr.Add("$$" + s1 + "@@," + rb.Content.ToString());


        }
        #region "Methods"



        #region "Public Methods"

        /// <summary>
        /// To set design for UserControl in modal window
        /// </summary>
        public void CustomWindow()
        {
            // Hosts this control in a new 800 by 470 window, kept in cwin.
            cwin = new CustomWindow(this, "Ok", "Cancel", "DerivedFormula");
            cwin.Width = 800;
            cwin.Height = 470;
          
            cwin.ShowDialog();
        }
        #endregion

        #endregion

        /// <summary>
        /// Operator, digit, bracket and point handlers all append the button text unchanged to the
        /// shown text, the stored string and arr.
        /// </summary>
        private void btnPlus_Click(object sender, RoutedEventArgs e)
        {
            var btn = sender as Button;
            txtDerivedFormula.Text = txtDerivedFormula.Text + btn.Content.ToString();

            baseFormulsStr += btn.Content.ToString();

            arr.Add(btn.Content.ToString());
        }

        /// <summary>
        /// The order differs from btnPlus_Click, but the three records end up the same.
        /// </summary>
        private void btnMinus_Click(object sender, RoutedEventArgs e)
        {
            var btn = sender as Button;

            arr.Add(btn.Content.ToString());

            txtDerivedFormula.Text = txtDerivedFormula.Text + btn.Content.ToString();

            baseFormulsStr += btn.Content.ToString();
        }

        private void btnMultiple_Click(object sender, RoutedEventArgs e)
        {
            var btn = sender as Button;

            arr.Add(btn.Content.ToString());

            txtDerivedFormula.Text = txtDerivedFormula.Text + btn.Content.ToString();

            baseFormulsStr += btn.Content.ToString();
        }

        private void btnDividedBy_Click(object sender, RoutedEventArgs e)
        {
            var btn = sender as Button;

            arr.Add(btn.Content.ToString());

            txtDerivedFormula.Text = txtDerivedFormula.Text + btn.Content.ToString();

            baseFormulsStr += btn.Content.ToString();
        }

        /// <summary>
        /// Each digit is a separate arr entry, so a number such as "12" takes two entries and one
        /// removal strips only the "2".
        /// </summary>
        private void btnOne_Click(object sender, RoutedEventArgs e)
        {
            var btn = sender as Button;

            arr.Add(btn.Content.ToString());

            txtDerivedFormula.Text = txtDerivedFormula.Text + btn.Content.ToString();

            baseFormulsStr += btn.Content.ToString();
        }

        private void btnTwo_Click(object sender, RoutedEventArgs e)
        {
            var btn = sender as Button;

            arr.Add(btn.Content.ToString());

            txtDerivedFormula.Text = txtDerivedFormula.Text + btn.Content.ToString();

            baseFormulsStr += btn.Content.ToString();
        }

        private void btnThree_Click(object sender, RoutedEventArgs e)
        {
            var btn = sender as Button;

            arr.Add(btn.Content.ToString());

            txtDerivedFormula.Text = txtDerivedFormula.Text + btn.Content.ToString();

            baseFormulsStr += btn.Content.ToString();
        }

        private void btnFour_Click(object sender, RoutedEventArgs e)
        {
            var btn = sender as Button;

            arr.Add(btn.Content.ToString());

            txtDerivedFormula.Text = txtDerivedFormula.Text + btn.Content.ToString();

            baseFormulsStr += btn.Content.ToString();
        }

        private void btnFive_Click(object sender, RoutedEventArgs e)
        {
            var btn = sender as Button;

            arr.Add(btn.Content.ToString());

            txtDerivedFormula.Text = txtDerivedFormula.Text + btn.Content.ToString();

            baseFormulsStr += btn.Content.ToString();
        }

        private void btnSix_Click(object sender, RoutedEventArgs e)
        {
            var btn = sender as Button;

            arr.Add(btn.Content.ToString());

            txtDerivedFormula.Text = txtDerivedFormula.Text + btn.Content.ToString();

            baseFormulsStr += btn.Content.ToString();
        }

        private void btn7_Click(object sender, RoutedEventArgs e)
        {
            var btn = sender as Button;

            arr.Add(btn.Content.ToString());

            txtDerivedFormula.Text = txtDerivedFormula.Text + btn.Content.ToString();

            baseFormulsStr += btn.Content.ToString();
        }

        private void btn8_Click(object sender, RoutedEventArgs e)
        {
            var btn = sender as Button;

            arr.Add(btn.Content.ToString());

            txtDerivedFormula.Text = txtDerivedFormula.Text + btn.Content.ToString();

            baseFormulsStr += btn.Content.ToString();
        }

        private void btn9_Click(object sender, RoutedEventArgs e)
        {
            var btn = sender as Button;

            arr.Add(btn.Content.ToString());

            txtDerivedFormula.Text = txtDerivedFormula.Text + btn.Content.ToString();

            baseFormulsStr += btn.Content.ToString();
        }

        private void btn0_Click(object sender, RoutedEventArgs e)
        {
            var btn = sender as Button;

            arr.Add(btn.Content.ToString());

            txtDerivedFormula.Text = txtDerivedFormula.Text + btn.Content.ToString();

            baseFormulsStr += btn.Content.ToString();
        }

        /// <summary>
        /// Brackets are appended as typed; nothing here checks that they balance.
        /// </summary>
        private void btnLeftBrace_Click(object sender, RoutedEventArgs e)
        {
            var btn = sender as Button;

            arr.Add(btn.Content.ToString());

            txtDerivedFormula.Text = txtDerivedFormula.Text + btn.Content.ToString();

            baseFormulsStr += btn.Content.ToString();
        }

        private void btnRightBrace_Click(object sender, RoutedEventArgs e)
        {
            var btn = sender as Button;

            arr.Add(btn.Content.ToString());

            txtDerivedFormula.Text = txtDerivedFormula.Text + btn.Content.ToString();

            baseFormulsStr += btn.Content.ToString();
        }

        /// <summary>
        /// Undoes the last click by rebuilding both strings from arr rather than trimming
        /// characters, because a component's shown name and stored token differ in length.
        /// </summary>
        private void btnRemove_Click(object sender, RoutedEventArgs e)
        {
            var btn = sender as Button;

            // Both strings are reset here, so any text not produced through arr is gone after one
            // removal.
            baseFormulsStr = String.Empty;

            txtDerivedFormula.Text = String.Empty;

            // On an empty list nothing is removed and both strings simply stay empty.
            if (arr.Count != 0)
            {
                arr.RemoveAt(arr.Count - 1);
            }

            foreach (var item in arr)
            {
                // An entry without a comma gives one part and is used whole; a component entry
                // gives at least two parts.
                string[] r = item.Split(',');

                if (r.Count() > 1)
                {
                    txtDerivedFormula.Text += r[1];
                }
                else
                {
                    txtDerivedFormula.Text += item;
                }
                // For "$$4@@,Basic", r[0] "$$4@@" goes to the stored string while r[1] "Basic"
                // went to the shown text above.
                if (r.Count() > 1)
                {
                    baseFormulsStr += r[0];
                }
                else
                {
                    baseFormulsStr += item;
                }


            }
        }

        /// <summary>
        /// The point is a token of its own like a digit, so "1.5" takes three arr entries.
        /// </summary>
        private void btnPoint_Click(object sender, RoutedEventArgs e)
        {
            var btn = sender as Button;

            arr.Add(btn.Content.ToString());

            txtDerivedFormula.Text = txtDerivedFormula.Text + btn.Content.ToString();

            baseFormulsStr += btn.Content.ToString();
        }

    }
}
