/*
 * A WPF user control that shows one grid row per service-executive label and lets the user pick a
 * category from the session's master data for each row. The constructor binds the grid to an
 * observable collection and then fills it. Loading runs a read procedure keyed by the menu item:
 * stored rows are rebuilt from its XML, and an empty result instead seeds one blank row per label.
 * Save turns the collection into numbered XML rows for a create procedure. Clear resets every
 * row's category and rebinds the grid.
 */
using PrivoLia.AutoModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using GarlaRex;
using TalleTor.Constants;
using System.Xml.Linq;
using TalleTor.Helpers;
using System.Collections.ObjectModel;
using TalleTor.LandevelEnums;
using GarlaRex.ControlFactory;

namespace RalbeFen
{
	/// <summary>
	/// Interaction logic for JobcardInvoicesSettings.xaml
	/// </summary>
	public partial class JobcardInvoicesSettings : System.Windows.Controls.UserControl
	{
		/// <summary>
		/// Its MenuItemId keys the read request and is written into every saved row.
		/// </summary>
		private LandevelMenuItemData _fmData;
		/// <summary>
		/// The grid is bound to this same instance, so rows added here appear in the grid; save and
		/// clear also iterate it.
		/// </summary>
		public ObservableCollection<JobcardInvoicesSettingsData> _bodyDataSource;
		private TrailVersionHelper tvh;
		private TextBox txtbox;
		private DataConnHelper dch;
		private MSGHelper msh;

		public JobcardInvoicesSettings(LandevelMenuItemData fmData, List<TextBlock> serviceExecutiveLabelList)
		{
			InitializeComponent();

			this._fmData = fmData;

			tvh = new TrailVersionHelper();
			dch = new DataConnHelper();
			msh = new MSGHelper();


			this._bodyDataSource = new ObservableCollection<JobcardInvoicesSettingsData>();
			this.dgJobcardInvoices.ItemsSource = this._bodyDataSource;

			// The handler is attached before the load adds rows, so the grid numbers the rows it
			// generates for them.
			this.dgJobcardInvoices.LoadingRow += dgJobcardInvoices_LoadingRow;

			this.LoadingExistingJobcardInvoicesSettings(serviceExecutiveLabelList);
		}

		void dgJobcardInvoices_LoadingRow(object sender, DataGridRowEventArgs e)
		{
			// Headers are one-based, so the row at index 0 shows "1".
			e.Row.Header = (e.Row.GetIndex() + 1).ToString();
		}

		private void LoadingExistingJobcardInvoicesSettings(List<TextBlock> serviceExecutiveLabelList)
		{
			
			var ele = new XElement("JobCardInvoicesSettings",
			                       new XElement("JobCardInvoicesSettingsData",
			                                    new XAttribute("MenuItemId", this._fmData.MenuItemId)));

			string ProcResult = string.Empty;

			ProcResult = dch.GetResultFromDataBase(SPName.FA_SP_ReadJobCardInvoicesSettings.ToString(), ele, TransType.Insert.ToString());
			// An empty result means nothing is stored yet, and the else branch seeds the rows from
			// the labels.
			if (!String.IsNullOrEmpty(ProcResult))
			{
				XElement doc = XElement.Parse(ProcResult);

				if (doc != null && doc.HasElements)
				{
					foreach (XElement xele in doc.Elements())
					{

						JobcardInvoicesSettingsData sd = new JobcardInvoicesSettingsData();
						sd.ServiceExecutiveComboName = xele.Attribute("ServiceExecutiveComboName").Value;
						// Captions follow a naming convention: a stored combo name "X" is looked
						// up as the TextBlock named "lblX".
						sd.ServiceExecutiveComboCaption = GetLabelCaption("lbl" + sd.ServiceExecutiveComboName, serviceExecutiveLabelList);

						// The category list keeps CategoryMaster entries that are not inactive and
						// whose GroupId is not 1; both combo Loaded handlers repeat this filter.
						List<CommonMstData> tempItemLst = LoginUserSession._LoginMstDataList.Where(x =>
						                                                                           x.TypeId.Equals(Convert.ToInt32(MstTypeId.CategoryMaster)) && (x.Inactive != 1) && !(x.GroupId == 1)
			                                                                           ).ToList<CommonMstData>();
						

						List<CommonMstData> tempItemLst1 = tempItemLst.Where(x =>
						                                                     x.Id.Equals(Convert.ToInt64(xele.Attribute("CategoryId").Value))
			                                                                    ).ToList<CommonMstData>();

						// If the stored CategoryId matches no category that passes the filter, the
						// row keeps its default Category.
						if (tempItemLst1.Count > 0)
						{
							sd.Category = tempItemLst1[0];
						}                                       
						this._bodyDataSource.Add(sd);
					}
				}

			}
			else
			{
				foreach (TextBlock t in serviceExecutiveLabelList)
				{
					JobcardInvoicesSettingsData sd = new JobcardInvoicesSettingsData();
					// Removing three characters strips the "lbl" prefix, which reverses
					// GetLabelCaption's lookup. A name shorter than three characters makes Remove
					// throw.
					sd.ServiceExecutiveComboName = t.Name.Remove(0, 3);
					sd.ServiceExecutiveComboCaption = t.Text;
					this._bodyDataSource.Add(sd);
				}
			}
		}


		/// <summary>
		/// Matches on the exact name and returns the first hit, or an empty string if no label
		/// matches.
		/// </summary>
		private string GetLabelCaption(string lblName, List<TextBlock> lblList)
		{
			foreach (TextBlock t in lblList)
			{
				if (t.Name.Equals(lblName))
				{
					return t.Text;
				}
			}
			return string.Empty;
		}

		private XElement GetSaveXElement()
		{
			var ele = new XElement("JobcardInvoicesSettings");
			// RNo counts from 1 in collection order, so the third row is sent with RNo 3.
			int rNo = 0;

			foreach (JobcardInvoicesSettingsData rd in _bodyDataSource)
			{
				rNo = rNo + 1;
				var detFileEle = new XElement("Data",
											  new XAttribute("RNo", rNo),
											  new XAttribute("MenuItemId", this._fmData.MenuItemId),
											  new XAttribute("TransId", this._fmData.MenuItemId),
											  new XAttribute("ServiceExecutiveComboName", rd.ServiceExecutiveComboName),
											  new XAttribute("CategoryId", rd.Category.Id)
											  );
				ele.Add(detFileEle);
			}
			return ele;
		}

		private void JobcardInvoicesSettingsLocalFileSaveProcess()
		{
			var ele = GetSaveXElement();

			// The success message is shown once this call returns.
			string ProcResult = dch.GetResultFromDataBase(SPName.FA_SP_CreateJobCardInvoicesSettings.ToString(), ele, TransType.Update.ToString());
			msh.MessageBox(MessageType.Success, "Jobcard Invoices Settings saved successfully.");
		}

		private void btnSave_Click(object sender, RoutedEventArgs e)
		{
			this.JobcardInvoicesSettingsLocalFileSaveProcess();
		}

		private void dgComboCategory_Loaded(object sender, RoutedEventArgs e)
		{
			(sender as ComboBox).ItemsSource = LoginUserSession._LoginMstDataList.Where(x =>
																						 x.TypeId.Equals(Convert.ToInt32(MstTypeId.CategoryMaster)) && (x.Inactive != 1) && !(x.GroupId == 1)
																							).ToList<CommonMstData>();
			// A row whose category Id is already above zero gets a read-only combo.
			if (this.dgJobcardInvoices.CurrentItem != null)
			{
				var selectedIcItemDet = this.dgJobcardInvoices.CurrentItem as JobcardInvoicesSettingsData;
				if (selectedIcItemDet != null && selectedIcItemDet.Category.Id > 0)
				{
					(sender as ComboBox).IsReadOnly = true;
				}
			}
		}

		private void newdgCACBDefaultValue_Loaded(object sender, RoutedEventArgs e)
		{
			// The combo and the newtxtConfig text box share a StackPanel. If a category is stored,
			// the combo is hidden and the text box is disabled; otherwise the text box is hidden
			// and the combo gets the filtered list.
			var cmb = sender as ComboBox;
			if (cmb != null)
			{
				cmb.Focus();

				var sp = cmb.Parent as StackPanel;
				// This field is overwritten each time a combo loads, so it holds the last row's
				// text box.
				this.txtbox = sp.FindName("newtxtConfig") as CustomTextBox;


				var selectedResult = cmb.DataContext as JobcardInvoicesSettingsData;
				if (selectedResult.Category.Id > 0)
				{
					cmb.Visibility = System.Windows.Visibility.Collapsed;
					txtbox.IsEnabled = false;
				}
				else
				{
					txtbox.Visibility = System.Windows.Visibility.Collapsed;
					cmb.ItemsSource = LoginUserSession._LoginMstDataList.Where(x =>
																			 x.TypeId.Equals(Convert.ToInt32(MstTypeId.CategoryMaster)) && x.Inactive != 1 && !(x.GroupId == 1)
																				).ToList<CommonMstData>();
				}
			}
		}

		private void btnClear_Click(object sender, RoutedEventArgs e)
		{
			foreach (JobcardInvoicesSettingsData rd in this._bodyDataSource)
			{
				// The rows stay in the collection; only their categories are replaced.
				rd.Category = new CommonMstData();
			}
			// Clearing and then restoring ItemsSource makes the grid regenerate its rows, so the
			// cell templates and their Loaded handlers run again against the reset categories.
			this.dgJobcardInvoices.ItemsSource = null;
			this.dgJobcardInvoices.ItemsSource = this._bodyDataSource;
		}

	}
}
