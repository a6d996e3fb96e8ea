namespace GarlaRex.ControlFactory
{
    /// <summary>
    /// Quantity column: a decimal column marked "Qty".
    /// </summary>
    public class EntryDataGridQtyColumn : EntryDataGridDecimalColumn
    {
        public EntryDataGridQtyColumn()
        {
            ColumnType = "Qty";
        }

        private int decimals = 2;
        /// <summary>
        /// The decimal places the column shows its quantities with (the binding's "F" format).
        /// </summary>
        public int Decimals
        {
            get { return decimals; }
            set
            {
                decimals = value;
                if (Binding != null)
                    Binding.StringFormat = "F" + value;
            }
        }
    }

    /// <summary>
    /// Rate column: a decimal column marked "Rate".
    /// </summary>
    public class EntryDataGridRateColumn : EntryDataGridDecimalColumn
    {
        public EntryDataGridRateColumn()
        {
            ColumnType = "Rate";
        }
    }

    /// <summary>
    /// Percentage column: a rate column that keeps the value at 100 or less.
    /// </summary>
    public class EntryDataGridPercentageColumn : EntryDataGridDependencyPercentageColumn
    {
    }

    /// <summary>
    /// Quantity column that the user cannot edit.
    /// </summary>
    public class EntryDataGridReadOnlyQtyColumn : EntryDataGridQtyColumn
    {
        public EntryDataGridReadOnlyQtyColumn()
        {
            IsReadOnly = true;
        }
    }

    /// <summary>
    /// Rate column that the user cannot edit.
    /// </summary>
    public class EntryDataGridReadOnlyRateColumn : EntryDataGridRateColumn
    {
        public EntryDataGridReadOnlyRateColumn()
        {
            IsReadOnly = true;
        }
    }

    /// <summary>
    /// Amount column that the user cannot edit.
    /// </summary>
    public class EntryDataGridReadOnlyAmountColumn : EntryDataGridAmountColumn
    {
        public EntryDataGridReadOnlyAmountColumn()
        {
            IsReadOnly = true;
        }
    }

    /// <summary>
    /// Read-only quantity column that keeps the grid's own cell style.
    /// </summary>
    public class EntryDataGridRedOnlyQtyColumnWOStyle : EntryDataGridReadOnlyTextColumn
    {
        public EntryDataGridRedOnlyQtyColumnWOStyle()
        {
            ColumnType = "Qty";
        }
    }

    /// <summary>
    /// Read-only rate column that keeps the grid's own cell style.
    /// </summary>
    public class EntryDataGridReadOnlyRateColumnWOStyle : EntryDataGridReadOnlyTextColumn
    {
        public EntryDataGridReadOnlyRateColumnWOStyle()
        {
            ColumnType = "Rate";
        }
    }

    /// <summary>
    /// Read-only amount column that keeps the grid's own cell style.
    /// </summary>
    public class EntryDataGridReadOnlyAmountColumnWOStyle : EntryDataGridReadOnlyTextColumn
    {
        public EntryDataGridReadOnlyAmountColumnWOStyle()
        {
            ColumnType = "Amount";
        }
    }
}
