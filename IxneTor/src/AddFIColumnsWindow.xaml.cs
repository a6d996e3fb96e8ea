/*
 * Collects the settings for a new FI column in a dialog. The constructor wraps the control in a
 * PrintingCustomWindow, binds the panel to one AddFIColumnData instance and fills the data combo.
 * Members the user types are appended to that instance's Member string, and the clear button
 * empties it.
 */
using System.Windows;
using System.Windows.Controls;
using IxneTor.Views;
using System.Collections.Generic;
using System;
using TalleTor;
using Microsoft.Win32;
using ValdaVio.Helper;

namespace IxneTor
{   
    public partial class AddFIColumnsWindow : UserControl
    {
        public PrintingCustomWindow cwin;
        public AddFIColumnData _fiColumnData;
        List<string> dataList;

        public AddFIColumnsWindow(List<string> bodyNamesList)
        {
            InitializeComponent();
            
            cwin = new PrintingCustomWindow(this, "Ok", "Cancel", "Add FI Column");
            cwin.Width = 600;
            cwin.Height = 550;
            _fiColumnData = new AddFIColumnData();
            spFIColumns.DataContext = _fiColumnData;
            GetDataList(bodyNamesList);
        }

        /// <summary>
        /// Builds the data choices as "Header" followed by each distinct body name in input order,
        /// so ["A","B","A"] gives Header, A, B; a body name equal to "Header" is dropped as a
        /// duplicate.
        /// </summary>
        public void GetDataList(List<string> bodyNamesList)
        {
            //Add Data in data Combo
            dataList = new List<string>();
            dataList.Add("Header");
            if (bodyNamesList.Count > 0)
            {
                for (int i = 0; i < bodyNamesList.Count; i++)
                {
                    if (!dataList.Contains(bodyNamesList[i]))
                    {
                        dataList.Add(bodyNamesList[i]);
                    }
                }
            }

            comboData.ItemsSource = dataList;
            // The list always starts with Header, so Data defaults to "Header".
            if (dataList.Count > 0)
                _fiColumnData.Data = dataList[0];
        }
       
        //TO add member
        void btnAdd_Click(object sender, RoutedEventArgs e)
        {
            // Each non-empty entry gets the "@@#" prefix, and entries after the first are preceded
            // by a comma, so typing X then Y yields "@@#X,@@#Y".
            if (!string.IsNullOrEmpty(textMemeber.Text))
            {
                if (!string.IsNullOrEmpty(_fiColumnData.Member))
                   _fiColumnData.Member = _fiColumnData.Member + ",@@#" + textMemeber.Text;
                else
                   _fiColumnData.Member = _fiColumnData.Member + "@@#" + textMemeber.Text;
            }
            else
            {
                MessageBox.Show("Please Enter Member.");
            }

            // The box is cleared and refocused whether or not an entry was added.
            textMemeber.Text = "";
            textMemeber.Focus();
        }

        //To Reset Member
        void btnMemberClear_Click(object sender, RoutedEventArgs e)
        {
            _fiColumnData.Member = string.Empty;
        }
    }
}
