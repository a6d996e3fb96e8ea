namespace ValdaVio
{
    /// <summary>
    /// Class to store infomation about bodies.
    /// </summary>
    public class BodiesInfoData
    {
        /// <summary>
        /// Every layout value except the wrap increase is held as a string and starts as an empty
        /// string, never null, so callers must convert before doing arithmetic.
        /// </summary>
        string bodyName = string.Empty;
        string rowCount = string.Empty;
        string top = string.Empty;
        string columnHeaderHeight = string.Empty;
        string bodyHeight = string.Empty;
        string nextBodyPlace = string.Empty;
        string left = string.Empty;
        string width = string.Empty;
        /// <summary>
        /// Starts at zero, meaning no extra height from wrapped text.
        /// </summary>
        double increasedRowHeightDueToWordWrapBodyWise = 0;

        /// <summary>
        /// Property for row height increased by word wrap in the body.
        /// </summary>
        public double IncreasedRowHeightDueToWordWrapBodyWise
        {
            get
            {
                return increasedRowHeightDueToWordWrapBodyWise;
            }
            set
            {
                increasedRowHeightDueToWordWrapBodyWise = value;
            }
        }

        /// <summary>
        /// Property for next body place.
        /// </summary>
        public string NextBodyPlace
        {
            get
            {
                return nextBodyPlace;
            }
            set
            {
                nextBodyPlace = value;
            }
        }

        /// <summary>
        /// Property for body height.
        /// </summary>
        public string BodyHeight
        {
            get
            {
                return bodyHeight;
            }
            set
            {
                bodyHeight = value;
            }
        }

        /// <summary>
        /// Property for column header height.
        /// </summary>
        public string ColumnHeaderHeight
        {
            get
            {
                return columnHeaderHeight;
            }
            set
            {
                columnHeaderHeight = value;
            }
        }

        /// <summary>
        /// Property for body top position.
        /// </summary>
        public string Top
        {
            get
            {
                return top;
            }
            set
            {
                top = value;
            }
        }

        /// <summary>
        /// Property for rows count.
        /// </summary>
        public string RowsCount
        {
            get
            {
                return rowCount;
            }
            set
            {
                rowCount = value;
            }
        }

        /// <summary>
        /// Property for body name.
        /// </summary>
        public string BodyName
        {
            get
            {
                return bodyName;
            }
            set
            {
                bodyName = value;
            }
        }

        /// <summary>
        /// Property for body left position.
        /// </summary>
        public string Left
        {
            get
            {
                return left;
            }
            set
            {
                left = value;
            }
        }

        /// <summary>
        /// Property for body width.
        /// </summary>
        public string Width
        {
            get
            {
                return width;
            }
            set
            {
                width = value;
            }
        }
    }
}
