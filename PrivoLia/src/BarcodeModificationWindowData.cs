using PrivoLia;
using System;
using System.ComponentModel;

namespace RalbeFen.Tools
{
    /// <summary>
    /// One barcode of the barcode modification screens: the barcode with its product, its masters
    /// (brand, category, … as the barcode look-ups return them by id), style and part numbers,
    /// quantity and prices; the header row also holds the barcode searched for (HBarcode) and the
    /// new and existing barcodes of a renumbering.
    /// </summary>
    public class BarcodeModificationWindowData : INotifyPropertyChanged
    {
        private string barcode = string.Empty;
        private string hBarcode = string.Empty;
        private string newBarcode = string.Empty;
        private string existingBarcode = string.Empty;
        private string branch = string.Empty;
        private string location = string.Empty;
        private CommonMstData bin = new CommonMstData();
        private ItemMstData product = new ItemMstData();
        private CommonMstData brand = new CommonMstData();
        private CommonMstData category = new CommonMstData();
        private CommonMstData subCategory = new CommonMstData();
        private CommonMstData type = new CommonMstData();
        private CommonMstData subType = new CommonMstData();
        private CommonMstData style = new CommonMstData();
        private CommonMstData variant = new CommonMstData();
        private CommonMstData color = new CommonMstData();
        private CommonMstData size = new CommonMstData();
        private CommonMstData rack = new CommonMstData();
        private string styleNo = string.Empty;
        private string accStyleNo = string.Empty;
        private string partNo2 = string.Empty;
        private string consignmentNo = string.Empty;
        private decimal qty = 0;
        private decimal rate = 0;
        private decimal mRP = 0;
        private decimal sDiscRate = 0;
        private DateTime expiryDate = DateTime.Today;

        public string Barcode
        {
            get { return barcode; }
            set
            {
                barcode = value;
                FirePropertyChanged("Barcode");
            }
        }

        public string HBarcode
        {
            get { return hBarcode; }
            set
            {
                hBarcode = value;
                FirePropertyChanged("HBarcode");
            }
        }

        public string NewBarcode
        {
            get { return newBarcode; }
            set
            {
                newBarcode = value;
                FirePropertyChanged("NewBarcode");
            }
        }

        public string ExistingBarcode
        {
            get { return existingBarcode; }
            set
            {
                existingBarcode = value;
                FirePropertyChanged("ExistingBarcode");
            }
        }

        public string Branch
        {
            get { return branch; }
            set
            {
                branch = value;
                FirePropertyChanged("Branch");
            }
        }

        public string Location
        {
            get { return location; }
            set
            {
                location = value;
                FirePropertyChanged("Location");
            }
        }

        public CommonMstData Bin
        {
            get { return bin; }
            set
            {
                bin = value;
                FirePropertyChanged("Bin");
            }
        }

        public ItemMstData Product
        {
            get { return product; }
            set
            {
                product = value;
                FirePropertyChanged("Product");
            }
        }

        public CommonMstData Brand
        {
            get { return brand; }
            set
            {
                brand = value;
                FirePropertyChanged("Brand");
            }
        }

        public CommonMstData Category
        {
            get { return category; }
            set
            {
                category = value;
                FirePropertyChanged("Category");
            }
        }

        public CommonMstData SubCategory
        {
            get { return subCategory; }
            set
            {
                subCategory = value;
                FirePropertyChanged("SubCategory");
            }
        }

        public CommonMstData Type
        {
            get { return type; }
            set
            {
                type = value;
                FirePropertyChanged("Type");
            }
        }

        public CommonMstData SubType
        {
            get { return subType; }
            set
            {
                subType = value;
                FirePropertyChanged("SubType");
            }
        }

        public CommonMstData Style
        {
            get { return style; }
            set
            {
                style = value;
                FirePropertyChanged("Style");
            }
        }

        public CommonMstData Variant
        {
            get { return variant; }
            set
            {
                variant = value;
                FirePropertyChanged("Variant");
            }
        }

        public CommonMstData Color
        {
            get { return color; }
            set
            {
                color = value;
                FirePropertyChanged("Color");
            }
        }

        public CommonMstData Size
        {
            get { return size; }
            set
            {
                size = value;
                FirePropertyChanged("Size");
            }
        }

        public CommonMstData Rack
        {
            get { return rack; }
            set
            {
                rack = value;
                FirePropertyChanged("Rack");
            }
        }

        public string StyleNo
        {
            get { return styleNo; }
            set
            {
                styleNo = value;
                FirePropertyChanged("StyleNo");
            }
        }

        public string AccStyleNo
        {
            get { return accStyleNo; }
            set
            {
                accStyleNo = value;
                FirePropertyChanged("AccStyleNo");
            }
        }

        public string PartNo2
        {
            get { return partNo2; }
            set
            {
                partNo2 = value;
                FirePropertyChanged("PartNo2");
            }
        }

        public string ConsignmentNo
        {
            get { return consignmentNo; }
            set
            {
                consignmentNo = value;
                FirePropertyChanged("ConsignmentNo");
            }
        }

        public decimal Qty
        {
            get { return qty; }
            set
            {
                qty = value;
                FirePropertyChanged("Qty");
            }
        }

        public decimal Rate
        {
            get { return rate; }
            set
            {
                rate = value;
                FirePropertyChanged("Rate");
            }
        }

        public decimal MRP
        {
            get { return mRP; }
            set
            {
                mRP = value;
                FirePropertyChanged("MRP");
            }
        }

        public decimal SDiscRate
        {
            get { return sDiscRate; }
            set
            {
                sDiscRate = value;
                FirePropertyChanged("SDiscRate");
            }
        }

        public DateTime ExpiryDate
        {
            get { return expiryDate; }
            set
            {
                expiryDate = value;
                FirePropertyChanged("ExpiryDate");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
