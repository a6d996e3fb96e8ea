/*
 * Adds empty bordered labels to a WPF Grid for a printable body: one border label per column, or
 * blank filler rows that pad a fixed body up to the row count its height allows. Labels are placed
 * with the Grid.Row and Grid.Column attached properties, and row indexes come from the grid's
 * current RowDefinitions count.
 */
using System;
namespace ValdaVio
{
    /// <summary>
    /// Class to add body border lines
    /// </summary>
    public class BodyPrintableBorderLines
    {
        /// <summary>
        /// Constructor for BodyPrintableBorderLines class
        /// </summary>
        public BodyPrintableBorderLines()
        {
        }

        /// <summary>
        /// One label goes in each column from 0 to colcount - 1, in row RowDefinitions.Count -
        /// borderindex; for example, borderindex 1 targets the last defined row. No row is added,
        /// and only column 0 gets 1 as its first constructor argument.
        /// </summary>
        public System.Windows.Controls.Grid AddDataGridBottomBorderForFixedBody(int colcount,System.Windows.Controls.Grid bodypanel, int borderindex)
        {
            #region desing part
            for (int x = 0; x < colcount; x++)
            {
                MyPrintableLabel borderlabel;
                double left = 0;
                double bottom = 0;
                if (x == 0)
                {
                    left = 1.0;
                }
                bottom = 1.0;
                borderlabel = new MyPrintableLabel(left, 0, 1, bottom);
                borderlabel.SetValue(System.Windows.Controls.Grid.RowProperty, bodypanel.RowDefinitions.Count - borderindex);
                borderlabel.SetValue(System.Windows.Controls.Grid.ColumnProperty, x);
                bodypanel.Children.Add(borderlabel);
            }
            #endregion
            return bodypanel;
        }

        public void BorderLineIfNextNodeIsNull(int fixedBody,double height,int itemsCount,System.Xml.Linq.XElement xdata,System.Windows.Controls.Grid bodypanel, int rowHeight, double increasedRowHeightDueToWordWrap,int rowMargin)
		{
			// Word-wrap growth is rounded up to whole pixels, so 4.2 becomes 5, before it is taken
			// off the height.
			int extraRowSpaceDueToWordWrap = 0;
			if (increasedRowHeightDueToWordWrap > 0)
			{
				extraRowSpaceDueToWordWrap = Convert.ToInt32(Math.Ceiling(increasedRowHeightDueToWordWrap));
            }
			if (fixedBody > 0)
			{
                // With height 205, extra 5 and rowHeight 20 this gives 10 rows; Convert.ToInt32
                // rounds halves to even, so 10.5 gives 10.
                double actualBodyHeight = (height - extraRowSpaceDueToWordWrap) / rowHeight;
				int modified_bodyheight = Convert.ToInt32(actualBodyHeight);

				// With 7 items and 10 fitting rows, 3 filler rows are added; with as many items as
				// fit, or more, none are added.
				if (itemsCount < modified_bodyheight)
				{
					for (int i = 0; i < modified_bodyheight - itemsCount; i++)
					{
						bodypanel.RowDefinitions.Add(new System.Windows.Controls.RowDefinition() { Height = new System.Windows.GridLength(rowHeight, System.Windows.GridUnitType.Pixel) });
						int x = 0;
						// Each attribute of xdata yields one empty label, in attribute order, so x
						// is its column.
						foreach (System.Xml.Linq.XAttribute s in xdata.Attributes())
						{
							MyPrintableLabel label;
							double top = 0;
							if (s.PreviousAttribute == null)
							{
								top = 1.0;
							}
							if(rowMargin == 0)
							{
								label = new MyPrintableLabel(top, 0, 1, 0);
								label.Height = rowHeight;
							}
							else
							{
								// When rowMargin is set, only the last filler row drops the fixed
								// height and instead gets all-zero constructor arguments and a top
								// and bottom margin of rowMargin.
								if(i + 1 < modified_bodyheight - itemsCount)
								{
									label = new MyPrintableLabel(top, 0, 1, 0);
									label.Height = rowHeight;
								}
								else
								{
									label = new MyPrintableLabel(0,0,0, 0);
                                    label.Margin = new System.Windows.Thickness(0, rowMargin, 0, rowMargin);
								}
							}
							// Count - 1 is the row added in this pass.
							label.SetValue(System.Windows.Controls.Grid.RowProperty, bodypanel.RowDefinitions.Count - 1);
							label.SetValue(System.Windows.Controls.Grid.ColumnProperty, x);
							label.Content = string.Empty;
							x++;
							bodypanel.Children.Add(label);

						}
					}
				}

			}
		}

		public System.Windows.Controls.Grid AddDataGridBottomBorderLine(int colcount, System.Windows.Controls.Grid bodypanel)
        {
            #region desing part
            for (int x = 0; x < colcount; x++)
            {
                MyPrintableLabel borderlabel;
                double left = 0;
                double bottom = 0;
                if (x == 0)
                {
                    left = 1.0;
                }
                bottom = 1.0;
                borderlabel = new MyPrintableLabel(left, 0, 1, bottom);
                // The row index is the current row count, with no offset parameter, unlike the
                // fixed-body variant.
                borderlabel.SetValue(System.Windows.Controls.Grid.RowProperty, (bodypanel.RowDefinitions.Count));
                borderlabel.SetValue(System.Windows.Controls.Grid.ColumnProperty, x);
                bodypanel.Children.Add(borderlabel);
            }
            #endregion
            return bodypanel;
        }
	}
}
