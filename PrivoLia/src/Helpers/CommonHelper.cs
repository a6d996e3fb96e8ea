/*
 * Wraps XElement.Parse so that null input, or text that is not well-formed XML, returns null
 * instead of throwing.
 */
using System.Xml.Linq;

namespace PrivoLia.Helpers
{
    #region CommonHelper
    public class CommonHelper
    {
        public CommonHelper()
        {

        }

        public XElement ConvertStringToXElement(string result)
        {
            try
            {
                return XElement.Parse(result);
            }
            catch
            {
                return null;
            }
        }

    }
    #endregion
}
