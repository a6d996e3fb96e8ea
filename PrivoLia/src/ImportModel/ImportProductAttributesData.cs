/*
 * Holds one imported row of product attributes: product text, seven CommonMstData lookups from
 * brand through variant, and ErrorLabel and ToolTip text. Every setter raises a change
 * notification, and the helper keeps each lookup non-null once a listener is attached. Nothing
 * here sets ErrorLabel or ToolTip; they are only stored and announced.
 */
using TalleTor.Constants;
using System;
using System.ComponentModel;

namespace PrivoLia.ImportModel
{
    public class ImportProductAttributesData : INotifyPropertyChanged
    {
        /// <summary>
        /// All seven are null at declaration and get values only in the constructor.
        /// </summary>
        private CommonMstData brand, category, subCategory, type, subType, style, variant;
        private string product = string.Empty;
        private string errorLabel = string.Empty, toolTip = string.Empty;
        /// <summary>
        /// Product is free text and gets no null replacement; assigning null leaves it null.
        /// </summary>
        public string Product { get { return product; } set { product = value; FirePropertyChanged("Product"); } }
        public CommonMstData Brand { get { return brand; } set { brand = value; FirePropertyChanged("Brand"); } }
        public CommonMstData Category { get { return category; } set { category = value; FirePropertyChanged("Category"); } }
        public CommonMstData SubCategory { get { return subCategory; } set { subCategory = value; FirePropertyChanged("SubCategory"); } }
        public CommonMstData Type { get { return type; } set { type = value; FirePropertyChanged("Type"); } }
        public CommonMstData SubType { get { return subType; } set { subType = value; FirePropertyChanged("SubType"); } }
        public CommonMstData Style { get { return style; } set { style = value; FirePropertyChanged("Style"); } }
        public string ErrorLabel
        {
            get
            { return errorLabel; }
            set
            {
                errorLabel = value;
                FirePropertyChanged("ErrorLabel");
            }
        }
        public string ToolTip
        {
            get { return toolTip; }
            set
            {
                toolTip = value;
                FirePropertyChanged("ToolTip");
            }
        }
        public CommonMstData Variant { get { return variant; } set { variant = value; FirePropertyChanged("Variant"); } }

        /// <summary>
        /// Fills every lookup before any binding, since the helper only repairs a null when a
        /// property is set while a handler exists.
        /// </summary>
        public ImportProductAttributesData()
        {
            brand = new CommonMstData();
            category = new CommonMstData();
            subCategory = new CommonMstData();
            type = new CommonMstData();
            subType = new CommonMstData();
            style = new CommonMstData();
            variant = new CommonMstData();
        }

        /// <summary>
        /// Matches the name against the seven lookup properties; a match whose value is null gets a
        /// new CommonMstData, assigned through the setter so a second notification follows and ends
        /// because the value is then set. Other names, such as Product, ErrorLabel or ToolTip, only
        /// raise the event.
        /// </summary>
        private void FirePropertyChanged(String propertyName)
        {
            if (this.PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // Listeners see the null value first, before the replacement notification
                    // arrives.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    if (propertyName == "Brand")
                    {
                        if (this.Brand == null)
                        {
                            this.Brand = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Category")
                    {
                        if (this.Category == null)
                        {
                            this.Category = new CommonMstData();
                        }
                    }
                    else if (propertyName == "SubCategory")
                    {
                        if (this.SubCategory == null)
                        {
                            this.SubCategory = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Type")
                    {
                        if (this.Type == null)
                        {
                            this.Type = new CommonMstData();
                        }
                    }
                    else if (propertyName == "SubType")
                    {
                        if (this.SubType == null)
                        {
                            this.SubType = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Style")
                    {
                        if (this.Style == null)
                        {
                            this.Style = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Variant")
                    {
                        if (this.Variant == null)
                        {
                            this.Variant = new CommonMstData();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Starts null, so the helper raises nothing and repairs nothing until a handler
        /// subscribes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
