/*
 * Turns the visible fields of an entry screen's header into leading columns of a body grid and a
 * footer grid for automatic import, and hides header fields on the form.
 * AddHeaderFieldsToBodyWhenImportingForAuto walks the header WrapPanel's visible StackPanels and
 * skips any whose name GetHeaderFieldsListForAuto returns. For each remaining field it reads the
 * binding path of the value control and builds a body column bound to that same path on each row
 * object. Each ComboBox or DatePicker field also adds a footer column, and a TextBox field adds
 * one only when it is enabled. SetHeaderFieldsVisibilityCollapsedWhenImportingForAuto collapses
 * header panels, and the comboCommonMstPreviewTextInput overloads send combo typing to a
 * branch-wise or a plain lookup handler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalleTor.Constants;
using GarlaRex.ControlFactory;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using TalleTor.Helpers;
using TalleTor;
using System.Reflection;
using System.Windows.Input;
using TalleTor.LandevelEnums;
using System.Collections;
using DevExpress.Data.Filtering;
using DevExpress.Xpf.Grid;
using System.Data;
using System.Windows.Data;
using Microsoft.Win32;

namespace GarlaRex.Helpers
{
	public partial class ConfigurationHelper
	{
		/// <summary>
		/// dgBody and dgFooter are used without null checks, so both must be supplied. A null
		/// wpHeader adds no columns, and both grids are refilled with their own columns in the same
		/// order.
		/// </summary>
		public void AddHeaderFieldsToBodyWhenImportingForAuto(WrapPanel wpHeader, DataGrid dgBody, DataGrid dgFooter)
		{
			// Columns built from header fields collect here in header order. The grid's existing
			// columns are appended after them near the end of the method.
			List<DataGridColumn> dgColsFinal = new List<DataGridColumn>();
			List<DataGridColumn> dgColsFinalForFooter = new List<DataGridColumn>();

			if (wpHeader != null)
			{
				// Only visible panels are read, so a header field that is hidden or collapsed
				// produces no column.
				List<StackPanel> headerStackPanels = wpHeader.Children.OfType<StackPanel>().Where(x => x.Visibility.Equals(Visibility.Visible)).ToList();

				if (headerStackPanels != null && headerStackPanels.Count > 0)
				{
					int headerFieldIndex = 0;
					foreach (StackPanel sp in headerStackPanels)
					{
						// A panel whose Name matches an entry in GetHeaderFieldsListForAuto is
						// excluded. Only panels with no match go on to become columns.
						List<string> headerIdeals = GetHeaderFieldsListForAuto().Where(x => x.Equals(sp.Name)).ToList();
						if (headerIdeals.Count == 0)
						{
							// The panel is expected to hold the caption first and the input
							// control second. Panels with fewer than two children are skipped.
							if (sp.Children.Count > 1)
							{
								// If the first child is not a TextBlock, the cast gives null and
								// the whole panel is skipped.
								var headerStackPanelTypeOne = sp.Children[0] as TextBlock;
								var headerStackPanelTypeOneAndValue = sp.Children[1];
								if (headerStackPanelTypeOne != null && headerStackPanelTypeOneAndValue != null)
								{
									// The type id is read only when the caption is a CustomLabel
									// and stays 0 otherwise. It ends up in the column's TypeId or
									// in the Tag of the cell elements.
									int headerColumnAddButtonTypeId = 0;
									CustomLabel cl = headerStackPanelTypeOne as CustomLabel;
									if (cl != null)
									{
										headerColumnAddButtonTypeId = cl.TypeId;
									}

									headerFieldIndex = headerFieldIndex + 1;

									if (headerStackPanelTypeOneAndValue is ComboBox)
									{
										//For Combobox Columns
										ComboBox headerComboBox = headerStackPanelTypeOneAndValue as ComboBox;
										string headerSeriesBindingPropertyNameVoucher = string.Empty;
										// The path of the header combo's SelectedItem binding
										// names the row property that the new column will bind to,
										// for example "Division".
										BindingExpression headerBindingExpressionVoucher = headerComboBox.GetBindingExpression(ComboBox.SelectedItemProperty);
										if (headerBindingExpressionVoucher != null)
										{
											headerSeriesBindingPropertyNameVoucher = headerBindingExpressionVoucher.ParentBinding.Path.Path.ToString();
										}

										PropertyInfo headerPropertyInfo = null;
										// The property is looked up on the type of the header
										// combo's DataContext. Its type later decides which
										// display path the grid cells use.
										if (!string.IsNullOrEmpty(headerSeriesBindingPropertyNameVoucher))
										{
											var vhs = headerComboBox.DataContext;
											if (vhs != null)
											{
												headerPropertyInfo = vhs.GetType().GetProperty(headerSeriesBindingPropertyNameVoucher);
											}
										}
										else
										{
											var vhs = headerComboBox.DataContext;
											if (vhs != null)
											{
												headerPropertyInfo = vhs.GetType().GetProperty("Party");
											}
										}

										// Party, Account and FinancerAccount become template
										// columns that show a TextBlock and switch to a ComboBox
										// when edited. Every other path becomes an
										// EntryDataGridComboBoxColumn.
										if (headerSeriesBindingPropertyNameVoucher.Equals("Party") || headerSeriesBindingPropertyNameVoucher.Equals("Account") || headerSeriesBindingPropertyNameVoucher.Equals("FinancerAccount"))
										{
											DataGridTemplateColumn dgColsFinal_header_templateComboBoxColumnProduct = new DataGridTemplateColumn();
											dgColsFinal_header_templateComboBoxColumnProduct.Header = headerStackPanelTypeOne.Text;
											dgColsFinal_header_templateComboBoxColumnProduct.Width = new DataGridLength(150);

											FrameworkElementFactory headerBodyTextBlockFactory = GetFrameWorkFactoryForTextBlock();
											headerBodyTextBlockFactory.Name = "txt" + headerSeriesBindingPropertyNameVoucher;

											if (headerPropertyInfo != null)
											{
												bool headerIsvalid = false;
												Type auctionDataType = headerPropertyInfo.PropertyType;
												// The display binding depends on the property's type
												// name. CommonMstData binds "<path>.Name", while
												// PartyMstData and any other type bind
												// "<path>.BaseData.Name". For example, an Account
												// property of type CommonMstData binds
												// "Account.Name".
												if (auctionDataType.Name.Equals("PartyMstData"))
												{
													Binding del_cbAccountNameBinding = new Binding(headerSeriesBindingPropertyNameVoucher + ".BaseData.Name");
													del_cbAccountNameBinding.Mode = BindingMode.TwoWay;
													del_cbAccountNameBinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
													headerBodyTextBlockFactory.SetBinding(TextBlock.TextProperty, del_cbAccountNameBinding);
													headerBodyTextBlockFactory.SetValue(TextBlock.TagProperty, headerColumnAddButtonTypeId);
												}
												else if (auctionDataType.Name.Equals("CommonMstData"))
												{
													Binding del_cbAccountNameBinding = new Binding(headerSeriesBindingPropertyNameVoucher + ".Name");
													del_cbAccountNameBinding.Mode = BindingMode.TwoWay;
													del_cbAccountNameBinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
													headerBodyTextBlockFactory.SetBinding(TextBlock.TextProperty, del_cbAccountNameBinding);
													headerBodyTextBlockFactory.SetValue(TextBlock.TagProperty, headerColumnAddButtonTypeId);
												}
												else
												{
													Binding del_cbAccountNameBinding = new Binding(headerSeriesBindingPropertyNameVoucher + ".BaseData.Name");
													del_cbAccountNameBinding.Mode = BindingMode.TwoWay;
													del_cbAccountNameBinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
													headerBodyTextBlockFactory.SetBinding(TextBlock.TextProperty, del_cbAccountNameBinding);
													headerBodyTextBlockFactory.SetValue(TextBlock.TagProperty, headerColumnAddButtonTypeId);
												}
											}
											else
											{
												// When the property cannot be found on the
												// DataContext, the cell assumes the BaseData.Name
												// shape.
												Binding voucherHeaderTextBlockWithFactory_Party = new Binding(headerSeriesBindingPropertyNameVoucher + ".BaseData.Name");
												voucherHeaderTextBlockWithFactory_Party.Mode = BindingMode.TwoWay;
												voucherHeaderTextBlockWithFactory_Party.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
												headerBodyTextBlockFactory.SetBinding(TextBlock.TextProperty, voucherHeaderTextBlockWithFactory_Party);
												headerBodyTextBlockFactory.SetValue(TextBlock.TagProperty, headerColumnAddButtonTypeId);
											}
											FrameworkElementFactory headerComboBoxWithFactory = GetFrameWorkFactoryForComboBox();
											headerComboBoxWithFactory.Name = "dgcombo" + headerSeriesBindingPropertyNameVoucher;
											// The editing combo's SelectedItem is bound two-way
											// with PropertyChanged, so a pick is written to the
											// row object at once rather than when the cell
											// commits.
											Binding del_cb = new Binding(headerSeriesBindingPropertyNameVoucher);
											del_cb.Mode = BindingMode.TwoWay;
											del_cb.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
											headerComboBoxWithFactory.SetBinding(Selector.SelectedItemProperty, del_cb);

											if (headerPropertyInfo != null)
											{
												var auctionDataType = headerPropertyInfo.PropertyType;
												if (auctionDataType.Name.Equals("PartyMstData"))
												{
													// The DisplayMemberPath follows the same type rule
													// as the text binding above, so the combo shows the
													// same text as the read-only cell.
													headerComboBoxWithFactory.SetValue(ItemsControl.DisplayMemberPathProperty, "BaseData.Name");
												}
												else if (auctionDataType.Name.Equals("CommonMstData"))
												{
													headerComboBoxWithFactory.SetValue(ItemsControl.DisplayMemberPathProperty, "Name");
												}
												else
												{
													headerComboBoxWithFactory.SetValue(ItemsControl.DisplayMemberPathProperty, "BaseData.Name");
												}
											}
											else
											{
												headerComboBoxWithFactory.SetValue(ItemsControl.DisplayMemberPathProperty, "BaseData.Name");
											}

											headerComboBoxWithFactory.SetValue(TextBlock.TagProperty, headerColumnAddButtonTypeId);
											// The handlers are registered on the factory, so every
											// combo the editing template creates gets both the
											// Loaded and PreviewTextInput handlers.
											headerComboBoxWithFactory.AddHandler(FrameworkElement.LoadedEvent, new RoutedEventHandler(Party_Loaded));
											headerComboBoxWithFactory.AddHandler(UIElement.PreviewTextInputEvent, new TextCompositionEventHandler(Party_PreviewTextInput));

											// The TextBlock factory becomes the CellTemplate and
											// the combo factory becomes the CellEditingTemplate,
											// so the combo exists only while a cell is being
											// edited.
											DataTemplate null_del_cbAccountNameTemplate = new DataTemplate();
											null_del_cbAccountNameTemplate.VisualTree = headerBodyTextBlockFactory;

											dgColsFinal_header_templateComboBoxColumnProduct.CellTemplate = null_del_cbAccountNameTemplate;

											DataTemplate null_del_cbTemplate = new DataTemplate();
											null_del_cbTemplate.VisualTree = headerComboBoxWithFactory;

											dgColsFinal_header_templateComboBoxColumnProduct.CellEditingTemplate = null_del_cbTemplate;

											dgColsFinal.Add(dgColsFinal_header_templateComboBoxColumnProduct);
										}
										else
										{
											EntryDataGridComboBoxColumn ecbc = new EntryDataGridComboBoxColumn();
											ecbc.Header = headerStackPanelTypeOne.Text;
											ecbc.Width = new DataGridLength(150);
											// Each known path loads its master list from lh by its
											// MstTypeId, and the column takes the caption's type
											// id. An unknown path reuses the header combo's
											// ItemsSource as it is.
											if (headerSeriesBindingPropertyNameVoucher.Equals("VoucherType"))
											{
												ecbc.ItemsSource = lh.GetCommonMstDataList(MstTypeId.VoucherType);
												ecbc.TypeId = headerColumnAddButtonTypeId;
											}
											else if (headerSeriesBindingPropertyNameVoucher.Equals("Division"))
											{
												ecbc.ItemsSource = lh.GetCommonMstDataList(MstTypeId.Division);
												ecbc.TypeId = headerColumnAddButtonTypeId;
											}
											else if (headerSeriesBindingPropertyNameVoucher.Equals("Reason"))
											{
												ecbc.ItemsSource = lh.GetCommonMstDataList(MstTypeId.Reason);
												ecbc.TypeId = headerColumnAddButtonTypeId;
											}
											else if (headerSeriesBindingPropertyNameVoucher.Equals("CostCentre"))
											{
												ecbc.ItemsSource = lh.GetCommonMstDataList(MstTypeId.CostCentre);
												ecbc.TypeId = headerColumnAddButtonTypeId;
											}
											else if (headerSeriesBindingPropertyNameVoucher.Equals("Agent"))
											{
												ecbc.ItemsSource = lh.GetCommonMstDataList(MstTypeId.Agent);
												ecbc.TypeId = headerColumnAddButtonTypeId;
											}
											else if (headerSeriesBindingPropertyNameVoucher.Equals("Transporter"))
											{
												ecbc.ItemsSource = lh.GetCommonMstDataList(MstTypeId.Transporter);
												ecbc.TypeId = headerColumnAddButtonTypeId;
											}
											else if (headerSeriesBindingPropertyNameVoucher.Equals("Executive"))
											{
												ecbc.ItemsSource = lh.GetCommonMstDataList(MstTypeId.Executives);
												ecbc.TypeId = headerColumnAddButtonTypeId;
											}
											else if (headerSeriesBindingPropertyNameVoucher.Equals("Party"))
											{
												List<PartyMstData> parties = new List<PartyMstData>();
												MstTypeGroup lg = new MstTypeGroup();
												foreach (int i in lg.PartiesGroupWithCashBankODAccounts)
												{
													parties.AddRange(lh.GetTop50PartyMstDataList(i));
												}
												ecbc.ItemsSource = parties;
												ecbc.TypeId = headerColumnAddButtonTypeId;
											}
											else
											{
												ecbc.ItemsSource = headerComboBox.ItemsSource;
												ecbc.TypeId = headerColumnAddButtonTypeId;
											}

											// The display path is taken from the header combo's
											// items. The loop keeps the last item it enumerates,
											// and that item's type decides the path: PartyMstData
											// gives "BaseData.Name" and CommonMstData gives
											// "Name". Any other type, or an empty source, leaves
											// DisplayMemberPath unset.
											var headerComboBoxItemSource = headerComboBox.ItemsSource;
											object firstHeaderItem = null;
											if (headerComboBoxItemSource != null)
											{
												foreach (var firstHeader in headerComboBoxItemSource)
												{
													firstHeaderItem = firstHeader;
												}
												if (firstHeaderItem != null)
												{
													var firstSelectedHeaderPartiesObject = firstHeaderItem as PartyMstData;
													if (firstSelectedHeaderPartiesObject != null)
													{
														ecbc.DisplayMemberPath = "BaseData.Name";
													}
													else
													{
														var firstSelectedHeaderCommonMstObject = firstHeaderItem as CommonMstData;
														if (firstSelectedHeaderCommonMstObject != null)
														{
															ecbc.DisplayMemberPath = "Name";
														}
													}
												}
											}
											// SelectedItemBinding writes the chosen item back to
											// the same row property that the header combo was
											// bound to.
											Binding del_cb = new Binding(headerSeriesBindingPropertyNameVoucher);
											del_cb.Mode = BindingMode.TwoWay;
											del_cb.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
											ecbc.SelectedItemBinding = del_cb;
											dgColsFinal.Add(ecbc);
										}

										// The footer column only has a matching header text and
										// width and no binding. It keeps footer columns lined up
										// under the body columns.
										EntryDataGridTextColumn edgtc_foot = new EntryDataGridTextColumn();
										edgtc_foot.Header = headerStackPanelTypeOne.Text;
										edgtc_foot.Width = new DataGridLength(150);
										dgColsFinalForFooter.Add(edgtc_foot);
									}
									else if (headerStackPanelTypeOneAndValue is TextBox)
									{
										TextBox headerTextBox = headerStackPanelTypeOneAndValue as TextBox;
										// A disabled text box yields neither a body column nor a
										// footer column.
										if (headerTextBox.IsEnabled)
										{
											string headerTextBoxBindPath = string.Empty;
											BindingExpression headerBindingExpressionForTextbox = headerTextBox.GetBindingExpression(TextBox.TextProperty);
											if (headerBindingExpressionForTextbox != null)
											{
												// The body column binds to the same path that the
												// header text box uses, read from its Text binding.
												headerTextBoxBindPath = headerBindingExpressionForTextbox.ParentBinding.Path.Path.ToString();
											}

											EntryDataGridTextColumn edgtc = new EntryDataGridTextColumn();
											edgtc.Header = headerStackPanelTypeOne.Text;
											edgtc.Width = new DataGridLength(150);
											Binding null_tb = new Binding(headerTextBoxBindPath);
											null_tb.Mode = BindingMode.TwoWay;
											null_tb.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
											edgtc.Binding = null_tb;

											EntryDataGridTextColumn edgtc_foot = new EntryDataGridTextColumn();
											edgtc_foot.Header = headerStackPanelTypeOne.Text;
											edgtc_foot.Width = new DataGridLength(150);

											dgColsFinal.Add(edgtc);
											dgColsFinalForFooter.Add(edgtc_foot);
										}
									}
									else if (headerStackPanelTypeOneAndValue is DatePicker)
									{
										DatePicker dp = headerStackPanelTypeOneAndValue as DatePicker;
										string dpName = string.Empty;
										BindingExpression dpBindingExpr = dp.GetBindingExpression(DatePicker.SelectedDateProperty);
										if (dpBindingExpr != null)
										{
											dpName = dpBindingExpr.ParentBinding.Path.Path.ToString();
										}

										// A date field gets only a CellTemplate. The DatePicker
										// from GetFrameWorkFactory is therefore shown and bound
										// two-way at all times, not just while the cell is edited.
										DataGridTemplateColumn templateTransactionColumnInvoice = new DataGridTemplateColumn();
										templateTransactionColumnInvoice.Header = headerStackPanelTypeOne.Text;
										templateTransactionColumnInvoice.Width = new DataGridLength(150);

										FrameworkElementFactory null_dAuctionDateWithFactory = GetFrameWorkFactory();
										Binding null_bAuctionDateBinding = new Binding(dpName);
										null_bAuctionDateBinding.Mode = BindingMode.TwoWay;
										null_bAuctionDateBinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
										null_dAuctionDateWithFactory.SetBinding(DatePicker.SelectedDateProperty, null_bAuctionDateBinding);

										DataTemplate null_dAuctionTemplate = new DataTemplate();
										null_dAuctionTemplate.VisualTree = null_dAuctionDateWithFactory;

										templateTransactionColumnInvoice.CellTemplate = null_dAuctionTemplate;

										EntryDataGridTextColumn edgtc_foot = new EntryDataGridTextColumn();
										edgtc_foot.Header = headerStackPanelTypeOne.Text;
										edgtc_foot.Width = new DataGridLength(150);

										dgColsFinal.Add(templateTransactionColumnInvoice);
										dgColsFinalForFooter.Add(edgtc_foot);
									}
								}
							}
						}
					}
				}
			}

			// The new header columns come first, followed by the grid's existing columns, and then
			// the grid is cleared and refilled. For example, header fields Date and Party with
			// body columns Item and Qty give Date, Party, Item, Qty. Each call adds another set,
			// so calling it twice on the same grids repeats the header columns.
			List<DataGridColumn> dgColumns = dgBody.Columns.ToList();
			dgColsFinal.AddRange(dgColumns);

			dgBody.Columns.Clear();

			foreach (DataGridColumn itemDg in dgColsFinal)
			{
				dgBody.Columns.Add(itemDg);
			}

			// The footer is rebuilt the same way, so its new columns line up under the new body
			// columns.
			List<DataGridColumn> footerColumns = dgFooter.Columns.ToList();
			dgColsFinalForFooter.AddRange(footerColumns);

			dgFooter.Columns.Clear();

			foreach (var item in dgColsFinalForFooter)
			{
				dgFooter.Columns.Add(item);
			}
		}

		/// <summary>
		/// Every StackPanel is checked here, whether visible or not. A panel not named in
		/// GetHeaderFieldsVisibilityColumnsListForAuto is collapsed. Running this before
		/// AddHeaderFieldsToBodyWhenImportingForAuto means the collapsed panels produce no grid
		/// columns, because that method reads only visible panels.
		/// </summary>
		public void SetHeaderFieldsVisibilityCollapsedWhenImportingForAuto(WrapPanel wpHeader)
		{
			if (wpHeader != null)
			{
				List<StackPanel> headerStackPanels = wpHeader.Children.OfType<StackPanel>().ToList();

				if (headerStackPanels != null && headerStackPanels.Count > 0)
				{
					foreach (StackPanel sp in headerStackPanels)
					{
						List<string> headerIdeals = GetHeaderFieldsVisibilityColumnsListForAuto().Where(x => x.Equals(sp.Name)).ToList();
						if (headerIdeals.Count == 0)
						{
							// The panel is looked up again by name and the first match is
							// collapsed. If several panels share a name, only the first of them is
							// ever collapsed.
							List<StackPanel> spl = headerStackPanels.Where(x => x.Name.Equals(sp.Name)).ToList();
							if (spl != null && spl.Count > 0)
							{
								spl[0].Visibility = Visibility.Collapsed;
							}
							
						}
					}
				}
			}
		}

		/// <summary>
		/// The branch argument is passed on only when branch-wise financial accounts are enabled
		/// for the logged-in user. Otherwise it is ignored and the plain handler runs.
		/// </summary>
		public void comboCommonMstPreviewTextInput(MstTypeId mstType, ComboBox senderCB, TextCompositionEventArgs e, IEnumerable<object> objList, TalleTor.LandevelEnums.MasterType masterType, CommonMstData branch)
		{
			if (LoginUserOptions.EnableBranchWiseFinancialAccounts)
			{
				PartyComboBoxPreviewTextInputForBranchWise(mstType, senderCB, e, objList, masterType, branch);
			}
			else
			{
				PartyComboBoxPreviewTextInputNew(mstType, senderCB, e, objList, masterType);
			}
		}

		/// <summary>
		/// This matches the MstTypeId overload, but filters by a list of type ids instead of a
		/// single master type.
		/// </summary>
		public void comboCommonMstPreviewTextInput(List<int> typeIdList, ComboBox senderCB, TextCompositionEventArgs e, IEnumerable<object> objList, TalleTor.LandevelEnums.MasterType masterType, CommonMstData branch)
		{
			if (LoginUserOptions.EnableBranchWiseFinancialAccounts)
			{
				PartyComboBoxPreviewTextInputForBranchWise(typeIdList, senderCB, e, objList, masterType, branch);
			}
			else
			{
				PartyComboBoxPreviewTextInputNew(typeIdList, senderCB, e, objList, masterType);
			}
		}

		/// <summary>
		/// Without a branch argument, the plain handler runs even when branch-wise financial
		/// accounts are enabled.
		/// </summary>
		public void comboCommonMstPreviewTextInput(MstTypeId mstType, ComboBox senderCB, TextCompositionEventArgs e, IEnumerable<object> objList, TalleTor.LandevelEnums.MasterType masterType)
		{
			PartyComboBoxPreviewTextInputNew(mstType, senderCB, e, objList, masterType);
		}

		/// <summary>
		/// This is the list-of-type-ids form of the overload above. It always calls the plain
		/// handler, whatever the branch-wise option is set to.
		/// </summary>
		public void comboCommonMstPreviewTextInput(List<int> typeIdList, ComboBox senderCB, TextCompositionEventArgs e, IEnumerable<object> objList, TalleTor.LandevelEnums.MasterType masterType)
		{
			PartyComboBoxPreviewTextInputNew(typeIdList, senderCB, e, objList, masterType);
		}
	}
}
