/*
 * Builds an editable screen configuration from the layout of a transaction's own entry form, and
 * turns the edited result back into XML. The binding methods pick the transaction id, read header
 * labels or data grid columns from that form, turn each one into a
 * TransactionConfigurationBodyData row in screenConfigHeaderDataSource or
 * screenConfigBodyDataSource, and bind those lists to dgHeaderConfig and dgBodyConfig. After the
 * user edits the rows, GetXElementForConfiguration walks the same two lists plus newEmailData and
 * hData to produce one TransactionConfiguration element, leaving out rows and sections that carry
 * no setting. The binding methods append to the shared lists, so anything already in them stays
 * and is serialized too.
 */
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.DataModel;
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;

namespace RalbeFen.Tools
{
	/// <summary>
	/// Interaction logic for TransactionConfigurationNewUC.xaml
	/// </summary>
	public partial class TransactionConfigurationNewUC : UserControl
	{
		#region Methods
		/// <summary>
		/// Produces a TransactionConfiguration element carrying MenuItemId, UserRoleId and the SMS
		/// and email flags, followed by optional Header, Body and EmailConfiguration children. It
		/// changes IsRequired and IsReadOnly on the list rows while it runs, so the bound grids
		/// hold those adjusted values afterwards.
		/// </summary>
		private XElement GetXElementForConfiguration(int configMenuItemId)
		{
			XElement xmlData = new XElement("TransactionConfiguration",
				new XAttribute("MenuItemId", configMenuItemId),
				new XAttribute("UserRoleId", hData.UserRole.Id),
				new XAttribute("SendSMS", hData.SendSMS),
				new XAttribute("SendEmail", hData.SendEmail)
				);
			//Header
			int sno = 0;
			// sno is raised only for rows that are actually written, so RNo runs 1, 2, 3 without
			// gaps even when rows in between are skipped.
			var headerElement = new XElement("Header");
			foreach (var info in screenConfigHeaderDataSource)
			{

				// Rows of config type 1 or 2 lose their required flag here, so they are always
				// saved with IsRequired 0; rows of other types keep the flag they have.
				if ((info.ConfigTypeId == 1 || info.ConfigTypeId == 2) && info.IsRequired) info.IsRequired = false; else if (info.IsRequired) info.IsRequired = true;
				List<long> lstHeaderSections = new List<long>();
				string fields = string.Empty;
				// GroupValue becomes the comma-joined Ids of the selected account groups, in list
				// order; with selected Ids 3 and 7 it is "3,7", and with nothing selected it stays
				// empty.
				if (info.HeaderAccountGroupsList != null && info.HeaderAccountGroupsList.Count > 0)
				{
					foreach (var commonMstData in info.HeaderAccountGroupsList)
					{
						if (commonMstData.Selected)
						{
							if (string.IsNullOrEmpty(fields))
							{
								fields = commonMstData.Id.ToString();
							}
							else
							{
								fields = fields + "," + commonMstData.Id;
							}
							lstHeaderSections.Add(commonMstData.Id);
						}
					}
				}
				// A row is skipped when it has no caption, its height equals the design height,
				// none of the hidden, read-only, required or label flags are set, it has no
				// default value name and no group is selected; any other row produces a HeaderData
				// entry.
				if ((string.IsNullOrEmpty(info.Caption) && info.DesignHeight == info.Height && info.IsHidden == false && info.IsReadOnly == false && info.IsRequired == false && info.IsLable == false)
					&& (info.CommonMst == null || string.IsNullOrEmpty(info.CommonMst.Name)) && string.IsNullOrEmpty(fields))
				{
				}
				else
				{
					string stringValue = string.Empty;

					// DefaultValue prefers the Id of the chosen CommonMst when it is positive;
					// with an Id of 0 or less the Name is used, but only on rows whose TypeId is
					// 0, and in every other case the value stays empty.
					if (info.CommonMst != null)
					{
						if (info.CommonMst.Id > 0)
						{
							stringValue = info.CommonMst.Id.ToString();
						}
						else
						{
							if (!string.IsNullOrEmpty(info.CommonMst.Name))
							{
								if (info.TypeId == 0)
								{
									stringValue = info.CommonMst.Name;
								}
							}
						}
					}
					sno++;

					// Flags go through Convert.ToInt32, so they appear in the XML as 1 or 0 rather
					// than True or False.
					var element = new XElement("HeaderData",
								new XAttribute("RNo", sno),
								new XAttribute("ColumnName", info.ColumnName),
								new XAttribute("TypeId", info.TypeId),
								new XAttribute("Caption", info.Caption),
								new XAttribute("GroupValue", fields),
								new XAttribute("DefaultValue", stringValue),
								new XAttribute("DesignHeight", info.DesignHeight),
								new XAttribute("Height", info.Height),
								new XAttribute("IsHidden", Convert.ToInt32(info.IsHidden)),
								new XAttribute("IsReadOnly", Convert.ToInt32(info.IsReadOnly)),
								new XAttribute("IsRequired", Convert.ToInt32(info.IsRequired)),
								new XAttribute("RNoPosition", Convert.ToInt32(info.RNoPosition)),
								new XAttribute("ConfigTypeId", Convert.ToInt32(info.ConfigTypeId)),
								new XAttribute("IsLable", Convert.ToInt32(info.IsLable))
								);
					headerElement.Add(element);
				}
			}
			if (headerElement.HasElements)
			{
				xmlData.Add(headerElement);
			}

			//Body
			var bodyElement = new XElement("Body");
			// i numbers the written BodyData rows and, like sno above, is raised only when a row
			// is actually written.
			int i = 0;
			foreach (var info in screenConfigBodyDataSource)
			{
				if (i < screenConfigBodyDataSource.Count)
				{
					// As in the header, rows of config type 1 or 2 are saved as not required; rows
					// of config type 3 also lose the read-only flag.
					if ((info.ConfigTypeId == 2 || info.ConfigTypeId == 1) && info.IsRequired) info.IsRequired = false; else if (info.IsRequired) info.IsRequired = true;
					if (info.ConfigTypeId == 3 && info.IsReadOnly) info.IsReadOnly = false; else if (info.IsReadOnly) info.IsReadOnly = true;
					List<long> lstGroups = new List<long>();
					string fields = string.Empty;
					string trnsIds = string.Empty;
					if (info.AllAccountsGroupsList != null && info.AllAccountsGroupsList.Count > 0)
					{
						// Each selected group adds its Id, or its Name when the Id is 0. For
						// example, selected entries with Id 5 and with Id 0 and Name "A" give
						// "5,A".
						foreach (var commonMstData in info.AllAccountsGroupsList)
						{
							if (commonMstData.Selected)
							{
								if (string.IsNullOrEmpty(fields))
								{
									if (commonMstData.Id == 0)
										fields = commonMstData.Name;
									else
										fields = commonMstData.Id.ToString();
								}
								else
								{
									if (commonMstData.Id == 0)
										fields = fields + "," + commonMstData.Name;
									else
										fields = fields + "," + commonMstData.Id.ToString();
								}

								// trnsIds collects the TypeIds of the selected groups. The
								// Contains check compares text, so a value that already appears
								// anywhere inside the collected string is not appended again.
								if (string.IsNullOrEmpty(trnsIds))
								{
									trnsIds = commonMstData.TypeIds;
								}
								else if (!trnsIds.Contains(commonMstData.TypeIds))
								{
									trnsIds = trnsIds + "," + commonMstData.TypeIds;
								}

								lstGroups.Add(commonMstData.Id);
							}
						}
					}
					// A body row is skipped when it has no caption, its width equals the design
					// width, it is not hidden, read-only or required, and no group is selected.
					// Unlike the header rule, the label flag and the default value play no part
					// here.
					if ((string.IsNullOrEmpty(info.Caption) && info.DesignWidth == info.Width && info.IsHidden == false && info.IsReadOnly == false && info.IsRequired == false) && string.IsNullOrEmpty(fields))
					{
					}
					else
					{
						i++;
						// Both widths are written as whole numbers through Convert.ToInt32.
						var element = new XElement("BodyData",
								new XAttribute("RNo", i),
								new XAttribute("ColumnName", info.ColumnName),
								new XAttribute("GroupValue", fields),
								new XAttribute("Caption", info.Caption),
								new XAttribute("DesignWidth", Convert.ToInt32(info.DesignWidth)),
								new XAttribute("Width", Convert.ToInt32(info.Width)),
								new XAttribute("IsHidden", Convert.ToInt32(info.IsHidden)),
								new XAttribute("IsReadOnly", Convert.ToInt32(info.IsReadOnly)),
								new XAttribute("IsRequired", Convert.ToInt32(info.IsRequired)),
								new XAttribute("RNoPosition", Convert.ToInt32(info.RNoPosition)),
								new XAttribute("ConfigTypeId", Convert.ToInt32(info.ConfigTypeId)));
						bodyElement.Add(element);
					}
				}
			}

			if (bodyElement.HasElements)
			{
				xmlData.Add(bodyElement);
			}

			//Email
			var emailElement = new XElement("EmailConfiguration");
			// The email entry is written when any of To, Cc, Bcc or Subject has text, or when Body
			// has text. When all five are empty, the EmailConfiguration section is left out.
			if (!(string.IsNullOrEmpty(newEmailData.To) && string.IsNullOrEmpty(newEmailData.Cc)
				&& string.IsNullOrEmpty(newEmailData.Bcc) && string.IsNullOrEmpty(newEmailData.Subject)) || !string.IsNullOrEmpty(newEmailData.Body))
			{
				var element = new XElement("EmailConfigurationData",
					new XAttribute("ToEmail", newEmailData.To),
					new XAttribute("Cc", newEmailData.Cc),
					new XAttribute("Bcc", newEmailData.Bcc),
					new XAttribute("Subject", newEmailData.Subject),
					new XAttribute("Body", newEmailData.Body));
				emailElement.Add(element);

			}

			if (emailElement.HasElements)
			{
				xmlData.Add(emailElement);
			}
			return xmlData;
		}

		/// <summary>
		/// Fills the body rows from the columns of the transaction's regular entry grid, copying
		/// each column's header, width, position and type ids along with hidden and read-only
		/// flags, and binds the list to dgBodyConfig.
		/// </summary>
		private void BindingDataGridWithBodyDefaultValuesLayout()
		{
			// The layout is read from the base menu item when there is one. For example,
			// MenuItemId 12 with BaseMenuItemId 4 reads the layout of 4, while a BaseMenuItemId of
			// 0 keeps 12.
			int selectedTransId = hData.Transaction.MenuItemId;
			if (hData.Transaction.BaseMenuItemId > 0)
			{
				selectedTransId = hData.Transaction.BaseMenuItemId;
			}
			List<DataGridColumn> dgColumns = GetBodyDataGridHeaderList(selectedTransId);
			foreach (var dataGridcolumn in dgColumns)
			{
				// Each column gets a fresh row, which is held in the bodyData field. A column of
				// none of the handled types still adds a row with default values, because the Add
				// below runs for every column.
				bodyData = new TransactionConfigurationBodyData();

				if (dataGridcolumn is EntryDataGridTemplateColumn)
				{
					bodyData.BindingMember = DataGridHelper.GetBindingMember(dataGridcolumn).Name;
					bodyData.ColumnName = dataGridcolumn.Header.ToString();
					// Convert.ToInt32 on a double rounds to the nearest whole number and sends
					// ties to the even one, so a width of 100.5 gives 100 and 101.5 gives 102.
					// Width and DesignWidth start equal, and that equality is what lets the XML
					// step treat an untouched width as no change.
					bodyData.DesignWidth = Convert.ToInt32(dataGridcolumn.Width.Value);
					bodyData.Width = Convert.ToInt32(dataGridcolumn.Width.Value);
					bodyData.RNoPosition = ((EntryDataGridTemplateColumn)dataGridcolumn).RNoPosition;
					bodyData.ConfigTypeId = ((EntryDataGridTemplateColumn)dataGridcolumn).ConfigTypeId;
					bodyData.ComboTypeId = ((EntryDataGridTemplateColumn)dataGridcolumn).ComboTypeId;
					// For config types 5, 6 and 7, the row is hidden when the column is collapsed.
					// For type 9, IsHidden is set to false when the column is visible and
					// otherwise keeps the new row's default. For type 10, the row is hidden when
					// the column is collapsed and is always read-only.
					if (bodyData.ConfigTypeId == 5 || bodyData.ConfigTypeId == 6 || bodyData.ConfigTypeId == 7)
					{
						if (((EntryDataGridTemplateColumn)dataGridcolumn).Visibility == Visibility.Collapsed)
						{
							bodyData.IsHidden = true;
						}
					}
					else if (bodyData.ConfigTypeId == 9)
					{
						if (((EntryDataGridTemplateColumn)dataGridcolumn).Visibility == Visibility.Visible)
						{
							bodyData.IsHidden = false;
						}
					}
					else if (bodyData.ConfigTypeId == 10)
					{
						if (((EntryDataGridTemplateColumn)dataGridcolumn).Visibility == Visibility.Collapsed)
						{
							bodyData.IsHidden = true;
						}
						bodyData.IsReadOnly = true;
					}
				}
				else if (dataGridcolumn is EntryDataGridTextColumn)
				{
					bodyData.BindingMember = DataGridHelper.GetBindingMember(dataGridcolumn).Name;
					bodyData.ColumnName = dataGridcolumn.Header.ToString();
					bodyData.DesignWidth = Convert.ToInt32(dataGridcolumn.Width.Value);
					bodyData.Width = Convert.ToInt32(dataGridcolumn.Width.Value);
					bodyData.RNoPosition = ((EntryDataGridTextColumn)dataGridcolumn).RNoPosition;
					bodyData.ConfigTypeId = ((EntryDataGridTextColumn)dataGridcolumn).ConfigTypeId;
					bodyData.ColumnTypeId = ((EntryDataGridTextColumn)dataGridcolumn).ColumnTypeId;
					// Text columns copy ColumnTypeId instead of ComboTypeId but follow the same
					// visibility and read-only rules as template columns.
					if (bodyData.ConfigTypeId == 5 || bodyData.ConfigTypeId == 6 || bodyData.ConfigTypeId == 7)
					{
						if (((EntryDataGridTextColumn)dataGridcolumn).Visibility == Visibility.Collapsed)
						{
							bodyData.IsHidden = true;
						}
					}
					else if (bodyData.ConfigTypeId == 9)
					{
						if (((EntryDataGridTextColumn)dataGridcolumn).Visibility == Visibility.Visible)
						{
							bodyData.IsHidden = false;
						}
					}
					else if (bodyData.ConfigTypeId == 10)
					{
						if (((EntryDataGridTextColumn)dataGridcolumn).Visibility == Visibility.Collapsed)
						{
							bodyData.IsHidden = true;
						}
						bodyData.IsReadOnly = true;
					}
				}
				else if (dataGridcolumn is EntryDataGridComboBoxColumn)
				{
					bodyData.BindingMember = DataGridHelper.GetBindingMember(dataGridcolumn).Name;
					bodyData.ColumnName = dataGridcolumn.Header.ToString();
					bodyData.DesignWidth = Convert.ToInt32(dataGridcolumn.Width.Value);
					bodyData.Width = Convert.ToInt32(dataGridcolumn.Width.Value);
					bodyData.RNoPosition = ((EntryDataGridComboBoxColumn)dataGridcolumn).RNoPosition;
					bodyData.ConfigTypeId = ((EntryDataGridComboBoxColumn)dataGridcolumn).ConfigTypeId;
					// Combo box columns apply only the rule for types 5, 6 and 7. Types 9 and 10
					// get no special handling, and no ComboTypeId or ColumnTypeId is copied.
					if (bodyData.ConfigTypeId == 5 || bodyData.ConfigTypeId == 6 || bodyData.ConfigTypeId == 7)
					{
						if (((EntryDataGridComboBoxColumn)dataGridcolumn).Visibility == Visibility.Collapsed)
						{
							bodyData.IsHidden = true;
						}
					}
				}
				else if (dataGridcolumn is EntryDataGridCheckBoxColumn)
				{
					bodyData.BindingMember = DataGridHelper.GetBindingMember(dataGridcolumn).Name;
					bodyData.ColumnName = dataGridcolumn.Header.ToString();
					bodyData.DesignWidth = Convert.ToInt32(dataGridcolumn.Width.Value);
					bodyData.Width = Convert.ToInt32(dataGridcolumn.Width.Value);
					bodyData.RNoPosition = ((EntryDataGridCheckBoxColumn)dataGridcolumn).RNoPosition;
					bodyData.ConfigTypeId = ((EntryDataGridCheckBoxColumn)dataGridcolumn).ConfigTypeId;
					// Check box columns follow the same reduced rule as combo box columns.
					if (bodyData.ConfigTypeId == 5 || bodyData.ConfigTypeId == 6 || bodyData.ConfigTypeId == 7)
					{
						if (((EntryDataGridCheckBoxColumn)dataGridcolumn).Visibility == Visibility.Collapsed)
						{
							bodyData.IsHidden = true;
						}
					}
				}
				else if (dataGridcolumn is EntryDataGridMultiTextColumn)
				{
					bodyData.BindingMember = DataGridHelper.GetBindingMember(dataGridcolumn).Name;
					bodyData.ColumnName = dataGridcolumn.Header.ToString();
					bodyData.DesignWidth = Convert.ToInt32(dataGridcolumn.Width.Value);
					bodyData.Width = Convert.ToInt32(dataGridcolumn.Width.Value);
					bodyData.RNoPosition = ((EntryDataGridMultiTextColumn)dataGridcolumn).RNoPosition;
					bodyData.ConfigTypeId = ((EntryDataGridMultiTextColumn)dataGridcolumn).ConfigTypeId;
					bodyData.ColumnTypeId = ((EntryDataGridMultiTextColumn)dataGridcolumn).ColumnTypeId;
					if (bodyData.ConfigTypeId == 5 || bodyData.ConfigTypeId == 6 || bodyData.ConfigTypeId == 7)
					{
						if (((EntryDataGridMultiTextColumn)dataGridcolumn).Visibility == Visibility.Collapsed)
						{
							bodyData.IsHidden = true;
						}
					}
					else if (bodyData.ConfigTypeId == 9)
					{
						if (((EntryDataGridMultiTextColumn)dataGridcolumn).Visibility == Visibility.Visible)
						{
							bodyData.IsHidden = false;
						}
					}
					else if (bodyData.ConfigTypeId == 10)
					{
						if (((EntryDataGridMultiTextColumn)dataGridcolumn).Visibility == Visibility.Collapsed)
						{
							bodyData.IsHidden = true;
						}
						bodyData.IsReadOnly = true;
					}
				}
				else if (dataGridcolumn is EntryDataGridMultiTemplateColumn)
				{
					bodyData.BindingMember = DataGridHelper.GetBindingMember(dataGridcolumn).Name;
					bodyData.ColumnName = dataGridcolumn.Header.ToString();
					bodyData.DesignWidth = Convert.ToInt32(dataGridcolumn.Width.Value);
					bodyData.Width = Convert.ToInt32(dataGridcolumn.Width.Value);
					bodyData.RNoPosition = ((EntryDataGridMultiTemplateColumn)dataGridcolumn).RNoPosition;
					bodyData.ConfigTypeId = ((EntryDataGridMultiTemplateColumn)dataGridcolumn).ConfigTypeId;
					// Multi-template columns copy both ComboTypeId and ColumnTypeId and apply the
					// full set of rules for types 5 to 10.
					bodyData.ComboTypeId = ((EntryDataGridMultiTemplateColumn)dataGridcolumn).ComboTypeId;
					bodyData.ColumnTypeId = ((EntryDataGridMultiTemplateColumn)dataGridcolumn).ColumnTypeId;
					if (bodyData.ConfigTypeId == 5 || bodyData.ConfigTypeId == 6 || bodyData.ConfigTypeId == 7)
					{
						if (((EntryDataGridMultiTemplateColumn)dataGridcolumn).Visibility == Visibility.Collapsed)
						{
							bodyData.IsHidden = true;
						}
					}
					else if (bodyData.ConfigTypeId == 9)
					{
						if (((EntryDataGridMultiTemplateColumn)dataGridcolumn).Visibility == Visibility.Visible)
						{
							bodyData.IsHidden = false;
						}
					}
					else if (bodyData.ConfigTypeId == 10)
					{
						if (((EntryDataGridMultiTemplateColumn)dataGridcolumn).Visibility == Visibility.Collapsed)
						{
							bodyData.IsHidden = true;
						}
						bodyData.IsReadOnly = true;
					}
				}
				// The row is added whatever branch ran, including when none did.
				screenConfigBodyDataSource.Add(bodyData);

			}
			dgBodyConfig.ItemsSource = screenConfigBodyDataSource;
		}
		/// <summary>
		/// Does the same for the POS grid, but handles only template, text and combo box columns.
		/// It copies no BindingMember or type ids and applies only the hidden rule for config types
		/// 5, 6 and 7.
		/// </summary>
		private void BindingPOSDataGridWithBodyDefaultValuesLayout()
		{
			int selectedTransId = hData.Transaction.MenuItemId;
			if (hData.Transaction.BaseMenuItemId > 0)
			{
				selectedTransId = hData.Transaction.BaseMenuItemId;
			}
			List<DataGridColumn> dgColumns = GetPOSBodyDataGridHeaderList(selectedTransId);
			foreach (var dataGridcolumn in dgColumns)
			{
				bodyData = new TransactionConfigurationBodyData();

				if (dataGridcolumn is  EntryDataGridTemplateColumn)
				{
					bodyData.ColumnName = dataGridcolumn.Header.ToString();
					bodyData.DesignWidth = Convert.ToInt32(dataGridcolumn.Width.Value);
					bodyData.Width = Convert.ToInt32(dataGridcolumn.Width.Value);
					bodyData.RNoPosition = ((EntryDataGridTemplateColumn)dataGridcolumn).RNoPosition;
					bodyData.ConfigTypeId = ((EntryDataGridTemplateColumn)dataGridcolumn).ConfigTypeId;
					if (bodyData.ConfigTypeId == 5 || bodyData.ConfigTypeId == 6 || bodyData.ConfigTypeId == 7)
					{
						if (((EntryDataGridTemplateColumn)dataGridcolumn).Visibility == Visibility.Collapsed)
						{
							bodyData.IsHidden = true;
						}
					}
				}
				else if (dataGridcolumn is EntryDataGridTextColumn)
				{
					bodyData.ColumnName = dataGridcolumn.Header.ToString();
					bodyData.DesignWidth = Convert.ToInt32(dataGridcolumn.Width.Value);
					bodyData.Width = Convert.ToInt32(dataGridcolumn.Width.Value);
					bodyData.RNoPosition = ((EntryDataGridTextColumn)dataGridcolumn).RNoPosition;
					bodyData.ConfigTypeId = ((EntryDataGridTextColumn)dataGridcolumn).ConfigTypeId;
					if (bodyData.ConfigTypeId == 5 || bodyData.ConfigTypeId == 6 || bodyData.ConfigTypeId == 7)
					{
						if (((EntryDataGridTextColumn)dataGridcolumn).Visibility == Visibility.Collapsed)
						{
							bodyData.IsHidden = true;
						}
					}
				}
				else if (dataGridcolumn is EntryDataGridComboBoxColumn)
				{
					bodyData.ColumnName = dataGridcolumn.Header.ToString();
					bodyData.DesignWidth = Convert.ToInt32(dataGridcolumn.Width.Value);
					bodyData.Width = Convert.ToInt32(dataGridcolumn.Width.Value);
					bodyData.RNoPosition = ((EntryDataGridComboBoxColumn)dataGridcolumn).RNoPosition;
					bodyData.ConfigTypeId = ((EntryDataGridComboBoxColumn)dataGridcolumn).ConfigTypeId;
					if (bodyData.ConfigTypeId == 5 || bodyData.ConfigTypeId == 6 || bodyData.ConfigTypeId == 7)
					{
						if (((EntryDataGridComboBoxColumn)dataGridcolumn).Visibility == Visibility.Collapsed)
						{
							bodyData.IsHidden = true;
						}
					}
				}
				screenConfigBodyDataSource.Add(bodyData);

			}
			dgBodyConfig.ItemsSource = screenConfigBodyDataSource;
		}
		/// <summary>
		/// Fills the header rows from the configurable labels of the transaction's header. For
		/// config type 6 or 7, IsHidden mirrors whether the label is collapsed. Type 3 or 7 labels
		/// that are disabled become read-only, and type 8 labels are always required. DesignHeight
		/// and Height start equal, so the XML step can skip rows whose height is unchanged.
		/// </summary>
		private void BindingDataGridWithHeaderDefaultValuesNew()
		{
			int selectedTransId = hData.Transaction.MenuItemId;
			if (hData.Transaction.BaseMenuItemId > 0)
			{
				selectedTransId = hData.Transaction.BaseMenuItemId;
			}
			List<CustomLabel> cLabels = GetHeaderCustomLabelListForHeader(selectedTransId);
			foreach (var cLabel in cLabels)
			{
				headerData = new TransactionConfigurationBodyData();
				headerData.ColumnName = cLabel.Text;
				headerData.TypeId = cLabel.TypeId;
				headerData.RNoPosition = cLabel.RNoPosition;
				headerData.ConfigTypeId = cLabel.ConfigTypeId;
				headerData.DesignHeight = Convert.ToInt32(cLabel.Height);
				headerData.Height = Convert.ToInt32(cLabel.Height);
				headerData.ColumnTypeId =cLabel.ColumnTypeId;
				if (headerData.ConfigTypeId == 6 || headerData.ConfigTypeId == 7)
				{
					if (cLabel.Visibility == Visibility.Collapsed)
					{
						headerData.IsHidden = true;
					}
					else
					{
						headerData.IsHidden = false;
					}
				}
				// A type 7 label can match both the hidden rule above and the read-only rule here,
				// so it may end up both hidden and read-only.
				if (headerData.ConfigTypeId == 3 && !cLabel.IsEnabled)
				{
					headerData.IsReadOnly = true;
				}
				if (headerData.ConfigTypeId == 7 && !cLabel.IsEnabled)
				{
					headerData.IsReadOnly = true;
				}
				if (headerData.ConfigTypeId == 8)
				{
					headerData.IsRequired = true;
				}
				screenConfigHeaderDataSource.Add(headerData);

			}
			dgHeaderConfig.ItemsSource = screenConfigHeaderDataSource;
		}
		/// <summary>
		/// POS variant of the header binding. It applies the same hidden, read-only and required
		/// rules but does not copy ColumnTypeId.
		/// </summary>
		private void BindingPOSDataGridWithHeaderDefaultValuesNew()
		{
			int selectedTransId = hData.Transaction.MenuItemId;
			if (hData.Transaction.BaseMenuItemId > 0)
			{
				selectedTransId = hData.Transaction.BaseMenuItemId;
			}
			List<CustomLabel> cLabels = GetPOSHeaderCustomLabelListForHeader(selectedTransId);
			foreach (var cLabel in cLabels)
			{
				headerData = new TransactionConfigurationBodyData();
				headerData.ColumnName = cLabel.Text;
				headerData.TypeId = cLabel.TypeId;
				headerData.RNoPosition = cLabel.RNoPosition;
				headerData.ConfigTypeId = cLabel.ConfigTypeId;
				headerData.DesignHeight = Convert.ToInt32(cLabel.Height);
				// Height is copied from the already rounded DesignHeight, so the two start equal,
				// just as in the regular variant.
				headerData.Height = headerData.DesignHeight;
				if (headerData.ConfigTypeId == 6 || headerData.ConfigTypeId == 7)
				{
					if (cLabel.Visibility == Visibility.Collapsed)
					{
						headerData.IsHidden = true;
					}
					else
					{
						headerData.IsHidden = false;
					}
				}
				if (headerData.ConfigTypeId == 3 && !cLabel.IsEnabled)
				{
					headerData.IsReadOnly = true;
				}
				if (headerData.ConfigTypeId == 7 && !cLabel.IsEnabled)
				{
					headerData.IsReadOnly = true;
				}
				if (headerData.ConfigTypeId == 8)
				{
					headerData.IsRequired = true;
				}
				screenConfigHeaderDataSource.Add(headerData);

			}
			dgHeaderConfig.ItemsSource = screenConfigHeaderDataSource;
		}
		/// <summary>
		/// Collects header labels from the form that ConfigHelperForTrans returns for the
		/// transaction. Positions are numbered from 0 in the order the labels are added.
		/// </summary>
		private List<CustomLabel> GetHeaderCustomLabelListForHeaderNew(int selectedTransId)
		{
			UserControl tempForm = new ConfigHelperForTrans().GetSelectedTransIdUserControlName(selectedTransId);
			List<CustomLabel> cLabels = new List<CustomLabel>();

			int rNoPosition = 0;

			// A form with a single panel named wpHeader is handed whole to
			// SubGetHeaderCustomLabelListForHeader, and its result is returned as is.
			WrapPanel wpHeader = tempForm.FindName("wpHeader") as WrapPanel;
			if (wpHeader != null)
			{
				SubGetHeaderCustomLabelListForHeader(wpHeader, cLabels);
				return cLabels;
			}
			else
			{

				// Otherwise the numbered panels wpHeader1 to wpHeader9 are read in order. The
				// first missing number ends the search, so any panel after a gap is never read.
				for (int i = 1; i < 10; i++)
				{
					string txtId = "wpHeader" + i.ToString();
					WrapPanel wpHeader1 = tempForm.FindName(txtId) as WrapPanel;
					if (wpHeader1 == null)
					{
						break;
					}
					else
					{
						foreach (UIElement c in wpHeader1.Children)
						{
							if (c is StackPanel)
							{
								// Each label is looked up inside a StackPanel child of the panel,
								// and children that are not StackPanels are ignored.
								var child = DataGridHelper.GetVisualChild<CustomLabel>(c as StackPanel);

								// Type 6 and 7 labels are listed only when their StackPanel is
								// collapsed. They take over that panel's visibility, so the hidden
								// check in the header binding sees them as collapsed; visible
								// labels of these types are not listed at all.
								if (child != null && (child.ConfigTypeId == 6 || child.ConfigTypeId == 7))
								{
									if (c.Visibility == Visibility.Collapsed)
									{
										child.RNoPosition = rNoPosition++;
										child.Visibility = c.Visibility;
										cLabels.Add(child);
									}
								}
								else
								{
									// All other labels are listed only when IsConfigurable is
									// true. rNoPosition increases only for labels that are added,
									// so the positions run without gaps.
									if (child != null && child.IsConfigurable == true)
									{
										child.RNoPosition = rNoPosition++;
										cLabels.Add(child);
									}
								}
							}
						}
					}
				}
				return cLabels;


			}
		}
		#endregion
	}
}
