/*
 * Builds lookup lists of CommonMstData id/name pairs for text formatting choices: font styles, the
 * font families installed on the machine, WPF brush color names, and font sizes. Each method
 * builds and returns a new list on every call, and the methods share no state, so they can be
 * called in any order.
 */
using TalleTor.Constants;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;

namespace TalleTor.LandevelEnums
{
    public class FStaticClass
    {
        //1 = Normal, 2 = Bold, 3 = ExtraBold
        public List<CommonMstData> GetFontStylesList()
        {
            List<CommonMstData> lstFonts = new List<CommonMstData>();

            lstFonts.Add(new CommonMstData() { Id = 1, Name = "Normal" });
            lstFonts.Add(new CommonMstData() { Id = 2, Name = "Bold" });
            lstFonts.Add(new CommonMstData() { Id = 3, Name = "ExtraBold" });

            return lstFonts;
        }

        public List<CommonMstData> GetFontTypeList()
        {
            List<CommonMstData> lstFonts = new List<CommonMstData>();
            // The families come from the fonts installed on the running machine, so this list and
            // its ids can differ between machines.
            InstalledFontCollection InstalledFonts = new InstalledFontCollection();
            int count = 0;
            foreach (FontFamily family in InstalledFonts.Families)
            {
                // The counter goes up before the add, so the first family gets Id 1 and each Id is
                // the family's 1-based position in enumeration order.
                count++;
                lstFonts.Add(new CommonMstData() { Id = count, Name = family.Name });
            }
            return lstFonts;
        }

        public List<CommonMstData> GetColorsList()
        {
            List<CommonMstData> lstColors = new List<CommonMstData>();
            // Reads the public static properties of the WPF Brushes class by reflection; the
            // property names become the color names.
            var Colors = typeof(System.Windows.Media.Brushes).GetProperties();
            int count = 0;
            foreach (var item in Colors)
            {
                // The counter goes up before the type check, so each Id is the property's position
                // among all properties returned, not among the ones kept.
                count++;
                // Only properties whose type is SolidColorBrush are kept, matched by the type's
                // full name as a string.
                if (item.PropertyType.FullName == "System.Windows.Media.SolidColorBrush")
                    lstColors.Add(new CommonMstData()
                    {
                        Id = count,
                        Name = item.Name
                    });
            }

            return lstColors;
        }

        public List<CommonMstData> GetFontSizeList()
        {

            List<CommonMstData> lstSizes = new List<CommonMstData>();

            // Ids start at 100 while Name holds the point size as text, so Id is always the size
            // plus 93; for example, Id 107 means size "14".
            lstSizes.Add(new CommonMstData() { Id = 100, Name = "7" });
            lstSizes.Add(new CommonMstData() { Id = 101, Name = "8" });
            lstSizes.Add(new CommonMstData() { Id = 102, Name = "9" });
            lstSizes.Add(new CommonMstData() { Id = 103, Name = "10" });
            lstSizes.Add(new CommonMstData() { Id = 104, Name = "11" });
            lstSizes.Add(new CommonMstData() { Id = 105, Name = "12" });
            lstSizes.Add(new CommonMstData() { Id = 106, Name = "13" });
            lstSizes.Add(new CommonMstData() { Id = 107, Name = "14" });
            lstSizes.Add(new CommonMstData() { Id = 108, Name = "15" });
            lstSizes.Add(new CommonMstData() { Id = 109, Name = "16" });
            lstSizes.Add(new CommonMstData() { Id = 110, Name = "17" });
            lstSizes.Add(new CommonMstData() { Id = 111, Name = "18" });
            lstSizes.Add(new CommonMstData() { Id = 112, Name = "19" });
            lstSizes.Add(new CommonMstData() { Id = 113, Name = "20" });
            lstSizes.Add(new CommonMstData() { Id = 114, Name = "21" });
            lstSizes.Add(new CommonMstData() { Id = 115, Name = "22" });

            return lstSizes;
        }
    }
}
