/*
 * Holds the settings for one barcode image (encoded data, encode type, size, gaps, alignments and
 * label font) as bindable properties, so a UI or other listener can follow each change through
 * PropertyChanged. Every setter stores the new value and then calls FirePropertyChanged with the
 * property's name. That method raises the event and then turns a null into String.Empty for six of
 * the string properties, by calling the setter again. Values are not range-checked anywhere, so
 * widths, sizes and gaps are passed on exactly as they are assigned.
 */
namespace IxneTor
{
    using System;
    using System.ComponentModel;

    public class BarcodeImagePropertiesData : INotifyPropertyChanged
    {
        #region Variable declaration

        private string data = String.Empty;
        private string member = String.Empty;
        private string encodeType = String.Empty;
        /// <summary>
        /// An int rather than a bool, starting at 0; any int is accepted and none is rejected.
        /// </summary>
        private int includeLabel = 0;
        private string barcodeAlignment = String.Empty;
        private string lableAlignment = String.Empty;
        /// <summary>
        /// Default size is 200 by 50, used until a caller assigns BarcodeWidth or BarcodeHeight.
        /// </summary>
        private int barcodeWidth = 200;
        private int barcodeHeight = 50;
        private int isBarcodeProperty = 0;
        private int rowWiseGap = 0;
        private int columnWiseGap = 0;
        /// <summary>
        /// The label settings start at size 100 with an "Ms Sans Serif" font in "Bold" style, so a
        /// new instance has a usable label font without any setup.
        /// </summary>
        private int lableSize = 100;
        private string lableFontType = "Ms Sans Serif";
        private string lableFontStyle = "Bold";
        #endregion

        #region Constructor
        public BarcodeImagePropertiesData() 
        {
        } 
        #endregion

        #region Properties

        public string LableFontStyle
        {
            get
            {
                return this.lableFontStyle;
            }

            set
            {
                // The value is stored before the event fires, so handlers that read LableFontStyle
                // see the new value, even if it is null.
                this.lableFontStyle = value;
                this.FirePropertyChanged("LableFontStyle");
            }
        }

        public string LableFontType
        {
            get
            {
                return this.lableFontType;
            }

            set
            {
                this.lableFontType = value;
                this.FirePropertyChanged("LableFontType");
            }
        }

        public int LableSize
        {
            get
            {
                return this.lableSize;
            }

            set
            {
                this.lableSize = value;
                this.FirePropertyChanged("LableSize");
            }
        }

        public int ColumnWiseGap
        {
            get
            {
                return this.columnWiseGap;
            }

            set
            {
                this.columnWiseGap = value;
                this.FirePropertyChanged("ColumnWiseGap");
            }
        }

        public int RowWiseGap
        {
            get
            {
                return this.rowWiseGap;
            }

            set
            {
                this.rowWiseGap = value;
                this.FirePropertyChanged("RowWiseGap");
            }
        }

        public int IsBarcodeProperty
        {
            get
            {
                return this.isBarcodeProperty;
            }

            set
            {
                this.isBarcodeProperty = value;
                this.FirePropertyChanged("IsBarcodeProperty");
            }
        }

        public int BarcodeWidth
        {
            get
            {
                return this.barcodeWidth;
            }

            // There is no lower or upper bound: 0 or a negative width is stored and announced like
            // any other value.
            set
            {
                this.barcodeWidth = value;
                this.FirePropertyChanged("BarcodeWidth");
            }
        }

        public int BarcodeHeight
        {
            get
            {
                return this.barcodeHeight;
            }

            set
            {
                this.barcodeHeight = value;
                this.FirePropertyChanged("BarcodeHeight");
            }
        }

        public string EncodeType
        {
            get
            {
                return this.encodeType;
            }

            set
            {
                this.encodeType = value;
                this.FirePropertyChanged("EncodeType");
            }
        }

        public int IncludeLabel
        {
            get
            {
                return this.includeLabel;
            }

            set
            {
                this.includeLabel = value;
                this.FirePropertyChanged("IncludeLabel");
            }
        }

        public string BarcodeAlignment
        {
            get
            {
                return this.barcodeAlignment;
            }

            set
            {
                this.barcodeAlignment = value;
                this.FirePropertyChanged("BarcodeAlignment");
            }
        }

        public string LableAlignment
        {
            get
            {
                return this.lableAlignment;
            }

            set
            {
                this.lableAlignment = value;
                this.FirePropertyChanged("LableAlignment");
            }
        }

        public string Data
        {
            get
            {
                return this.data;
            }

            set
            {
                this.data = value;
                this.FirePropertyChanged("Data");
            }
        }

        public string Member
        {
            get
            {
                return this.member;
            }

            // Member is not among the names that FirePropertyChanged normalizes, so a null
            // assigned here stays null.
            set
            {
                this.member = value;
                this.FirePropertyChanged("Member");
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Raised once per setter call; for the normalized strings, a null assignment raises it
        /// twice (see FirePropertyChanged).
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Announces a change and then replaces a null with String.Empty for Data, EncodeType,
        /// BarcodeAlignment, LableAlignment, LableFontType and LableFontStyle.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            // With no handler attached, the method returns at once, so the null-to-empty step is
            // also skipped and a null assigned to one of these properties stays null.
            if (this.PropertyChanged != null)
            {
                // Raise the PropertyChanged event, passing the name of the property whose value has changed.
                if (!String.IsNullOrEmpty(propertyName))
                {
                    // The event is raised before the null check, so a handler first sees the null
                    // value and then a second event carrying the empty string.
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    if (propertyName.Equals("Data"))
                    {
                        if (this.Data == null)
                        {
                            // This goes back through the Data setter, which calls this method
                            // again with "Data"; on that second pass Data is String.Empty, the
                            // check fails and the recursion stops after one extra event.
                            this.Data = String.Empty;
                        }
                    }
                    else if (propertyName.Equals("EncodeType"))
                    {
                        if (this.EncodeType == null)
                        {
                            this.EncodeType = String.Empty;
                        }
                    }
                    else if (propertyName.Equals("BarcodeAlignment"))
                    {
                        if (this.BarcodeAlignment == null)
                        {
                            this.BarcodeAlignment = String.Empty;
                        }
                    }
                    else if (propertyName.Equals("LableAlignment"))
                    {
                        if (this.LableAlignment == null)
                        {
                            this.LableAlignment = String.Empty;
                        }
                    }
                    else if (propertyName.Equals("LableFontType"))
                    {
                        if (this.LableFontType == null)
                        {
                            this.LableFontType = String.Empty;
                        }
                    }
                    else if (propertyName.Equals("LableFontStyle"))
                    {
                        if (this.LableFontStyle == null)
                        {
                            this.LableFontStyle = String.Empty;
                        }
                    }
                }
            }
        }
        #endregion
    }
}
