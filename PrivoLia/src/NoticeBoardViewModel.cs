/*
 * Holds a notice board entry's header values along with the menu item and transaction ids. It
 * turns them into a NoticeBoard XML element with a single NoticeBoardData child that carries every
 * value as an attribute.
 */
using TalleTor.Constants;
using TalleTor.Helpers;
using System.Collections.Generic;
using System.Xml.Linq;

namespace PrivoLia
{
    public class NoticeBoardViewModel
    {        
        public NoticeBoardData _headerData = null;
        private ListHelper lh;
        public List<PartyMstData> BranchList = new List<PartyMstData>();  
        public int _menuItemId = 0;
        /// <summary>
        /// Starts at 0 and is written as the TransId attribute unchanged, so if no caller sets it
        /// the output carries TransId="0".
        /// </summary>
        public long _transId = 0;

        public NoticeBoardViewModel(int menuItemId)
        {
            _headerData = new NoticeBoardData(this);
            lh = new ListHelper();
            _menuItemId = menuItemId;
           
        }

        public XElement GetHeaderDataXElement()
        {
            XElement xdatatag = new XElement("NoticeBoard");

            // Date comes from the header's yyyyMMdd form, and the four narration values each go
            // out as their own attribute.
            XElement subDatatag = new XElement("NoticeBoardData",
                  new XAttribute("MenuItemId", _menuItemId),
                  new XAttribute("TransId", _transId),
                  new XAttribute("Date",_headerData.DateAsyyyyMMdd),
                  new XAttribute("Narration1", _headerData.Narration1),
                  new XAttribute("Narration2", _headerData.Narration2),
                 new XAttribute("Narration3", _headerData.Narration3),
                 new XAttribute("Narration4", _headerData.Narration4)
                  
                  );

            xdatatag.Add(subDatatag);

            return xdatatag;
        }

    }
}
