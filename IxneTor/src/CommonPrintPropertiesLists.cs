/*
 * Builds the fixed option lists that the print-formatting choices draw from: font sizes, font
 * names, styles, alignments, decimal places, column formats, column types and date/time format
 * strings. The methods share no state, and each call returns a newly built list. Most lists are
 * literal, but the date list is generated in three stages: base patterns, then copies with other
 * separators, then a time-suffixed copy of every date entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace IxneTor
{
    public class CommonPrintPropertiesLists
    {
        /// <summary>
        /// Sixteen whole sizes from 7 to 22, stored as doubles.
        /// </summary>
        public List<double> GetFontSizeList()
        {
            List<double> lst = new List<double>();
            lst.Add(7.0);
            lst.Add(8.0);
            lst.Add(9.0);
            lst.Add(10.0);
            lst.Add(11.0);
            lst.Add(12.0);
            lst.Add(13.0);
            lst.Add(14.0);
            lst.Add(15.0);
            lst.Add(16.0);
            lst.Add(17.0);
            lst.Add(18.0);
            lst.Add(19.0);
            lst.Add(20.0);
            lst.Add(21.0);
            lst.Add(22.0);
            return lst;
        }

        public List<string> GetFontTypeList()
        {
            List<string> lst = new List<string>();
            lst.Add("Arial");
            lst.Add("Arial Black");
            lst.Add("Calibri");
            lst.Add("Ms Sans Serif");
            lst.Add("Tahoma");
            lst.Add("Times New Roman");
            lst.Add("Verdana");
            return lst;
        }

        public List<string> GetFontStyleList()
        {
            List<string> lst = new List<string>();
            lst.Add("Regular");
            lst.Add("Bold");
            return lst;
        }

        public List<string> GetAlignmentList()
        {
            List<string> lst = new List<string>();
            lst.Add("Left");
            lst.Add("Center");
            lst.Add("Right");
            return lst;
        }

        /// <summary>
        /// A single-space entry comes before the digits 0 to 4, so it sits at index 0 and "0" is at
        /// index 1.
        /// </summary>
        public List<string> GetDecimalPlacesList()
        {
            List<string> lst = new List<string>();
            lst.Add(" ");
            lst.Add("0");
            lst.Add("1");
            lst.Add("2");
            lst.Add("3");
            lst.Add("4");
            return lst;
        }

        /// <summary>
        /// These two names also appear in GetDateFormatsList, at indexes 2 and 3 after the blank
        /// and "Text" entries.
        /// </summary>
        public List<string> GetColumnFormatsList()
        {
            List<string> lst = new List<string>();
            lst.Add("Amount Format US");
            lst.Add("Amount Format India");
            return lst;
        }

        /// <summary>
        /// The base list holds 88 entries, and 76 of them contain a hyphen. Each hyphenated entry
        /// is copied once for each of the 5 separators, giving 380 more entries and 468 in total.
        /// Every entry except the three non-date ones then gets a time form, adding 465 more, so
        /// the method returns 933 strings.
        /// </summary>
        public List<string> GetDateFormatsList()
        {
            List<string> itemsLst = new List<string>();
            itemsLst.Add(" ");
            itemsLst.Add("Text");
            itemsLst.Add("Amount Format US");
            itemsLst.Add("Amount Format India");
            itemsLst.Add("dd");
            itemsLst.Add("ddd");
            itemsLst.Add("dddd");
            itemsLst.Add("MM");
            itemsLst.Add("MMM");
            itemsLst.Add("MMMM");
            itemsLst.Add("yy");
            itemsLst.Add("yyyy");
            itemsLst.Add("dd-M");
            itemsLst.Add("dd-MM");
            itemsLst.Add("dd-MMM");
            itemsLst.Add("dd-MMMM");
            itemsLst.Add("ddd-M");
            itemsLst.Add("ddd-MM");
            itemsLst.Add("ddd-MMM");
            itemsLst.Add("ddd-MMMM");
            itemsLst.Add("dddd-M");
            itemsLst.Add("dddd-MM");
            itemsLst.Add("dddd-MMM");
            itemsLst.Add("dddd-MMMM");
            itemsLst.Add("M-dd");
            itemsLst.Add("MM-dd");
            itemsLst.Add("MMM-dd");
            itemsLst.Add("MMMM-dd");
            itemsLst.Add("M-ddd");
            itemsLst.Add("MM-ddd");
            itemsLst.Add("MMM-ddd");
            itemsLst.Add("MMMM-ddd");
            itemsLst.Add("M-dddd");
            itemsLst.Add("MM-dddd");
            itemsLst.Add("MMM-dddd");
            itemsLst.Add("MMMM-dddd");
            itemsLst.Add("M-yy");
            itemsLst.Add("MM-yy");
            itemsLst.Add("MMM-yy");
            itemsLst.Add("MMMM-yy");
            itemsLst.Add("M-yyyy");
            itemsLst.Add("MM-yyyy");
            itemsLst.Add("MMM-yyyy");
            itemsLst.Add("MMMM-yyyy");
            itemsLst.Add("yy-M");
            itemsLst.Add("yy-MM");
            itemsLst.Add("yy-MMM");
            itemsLst.Add("yy-MMMM");
            itemsLst.Add("yyyy-M");
            itemsLst.Add("yyyy-MM");
            itemsLst.Add("yyyy-MMM");
            itemsLst.Add("yyyy-MMMM");
            itemsLst.Add("dd-MM-yy");
            itemsLst.Add("ddd-MM-yy");
            itemsLst.Add("dddd-MM-yy");
            itemsLst.Add("dd-MMM-yy");
            itemsLst.Add("ddd-MMM-yy");
            itemsLst.Add("dddd-MMM-yy");
            itemsLst.Add("dd-MMMM-yy");
            itemsLst.Add("ddd-MMMM-yy");
            itemsLst.Add("dddd-MMMM-yy");
            itemsLst.Add("dd-MM-yyyy");
            itemsLst.Add("ddd-MM-yyyy");
            itemsLst.Add("dddd-MM-yyyy");
            itemsLst.Add("dd-MMM-yyyy");
            itemsLst.Add("ddd-MMM-yyyy");
            itemsLst.Add("dddd-MMM-yyyy");
            itemsLst.Add("dd-MMMM-yyyy");
            itemsLst.Add("ddd-MMMM-yyyy");
            itemsLst.Add("dddd-MMMM-yyyy");
            itemsLst.Add("yy-MM-dd");
            itemsLst.Add("yy-MM-ddd");
            itemsLst.Add("yy-MM-dddd");
            itemsLst.Add("yy-MMM-dd");
            itemsLst.Add("yy-MMM-ddd");
            itemsLst.Add("yy-MMM-dddd");
            itemsLst.Add("yy-MMMM-dd");
            itemsLst.Add("yy-MMMM-ddd");
            itemsLst.Add("yy-MMMM-dddd");
            itemsLst.Add("yyyy-MM-dd");
            itemsLst.Add("yyyy-MM-ddd");
            itemsLst.Add("yyyy-MM-dddd");
            itemsLst.Add("yyyy-MMM-dd");
            itemsLst.Add("yyyy-MMM-ddd");
            itemsLst.Add("yyyy-MMM-dddd");
            itemsLst.Add("yyyy-MMMM-dd");
            itemsLst.Add("yyyy-MMMM-ddd");
            itemsLst.Add("yyyy-MMMM-dddd");
            // The empty separator joins the parts directly, so "dd-MM-yy" becomes "ddMMyy", and
            // "/" makes it "dd/MM/yy".
            List<string> delimList = new List<string>();
            delimList.Add(" ");
            delimList.Add("");
            delimList.Add("/");
            delimList.Add(",");
            delimList.Add(".");
            List<string> tempList = new List<string>();
            // Separator is the outer loop, so the copies come grouped: all space variants first,
            // then the empty, slash, comma and dot variants, each group in base-list order.
            foreach (string delim in delimList)
            {
                foreach (string item in itemsLst)
                {
                    if (item.Contains('-'))
                    {
                        // Replace changes every hyphen in the entry, and the hyphenated original
                        // stays in itemsLst as well.
                        tempList.Add(item.Replace("-", delim));
                    }
                }
            }
            // The separator variants go after all base entries, so the original order and indexes
            // of the base entries do not change.
            itemsLst.AddRange(tempList);
            List<string> timeFormatLst = new List<string>();
            // This loop reads the combined list, so separator variants get a time form too, for
            // example "dd.MMM" becomes "dd.MMM Hr:Min:sec".
            foreach (string itemObj in itemsLst)
            {
                // These three entries are not date patterns, so they get no time form.
                if (!itemObj.Equals("Text") && !itemObj.Equals("Amount Format US") && !itemObj.Equals("Amount Format India"))
                {
                    // The blank " " entry trims to empty and becomes a bare "Hr:Min:sec" instead
                    // of one with a leading space.
                    if (!string.IsNullOrEmpty(itemObj.Trim()))
                        timeFormatLst.Add(itemObj + " Hr:Min:sec");
                    else
                        timeFormatLst.Add("Hr:Min:sec");
                }
            }
            itemsLst.AddRange(timeFormatLst);
            return itemsLst;
        }

        public List<string> GetColumnTypeList()
        {
            List<string> itemsLst = new List<string>();
            itemsLst.Add("NonNumericColumn");
            itemsLst.Add("NumericColumn");
            itemsLst.Add("Image");
            return itemsLst;
        }
    }
}
