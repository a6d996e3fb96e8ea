/*
 * Extends CommonMstData with a Selected flag that starts false and has no notification code here.
 * The two constructors forward to the matching CommonMstData constructors.
 */
namespace PrivoLia
{
    public class SectionSelectionCommonMstData : CommonMstData
    {
        public bool Selected
        {
            get
            {
                return selected;
            }
            set
            {
                selected = value;
            }
        }
        bool selected = false;
       
        public SectionSelectionCommonMstData(long id, string name) : base(id,name)
        {
        }
        public SectionSelectionCommonMstData()
        {
            
        }
    }
}
