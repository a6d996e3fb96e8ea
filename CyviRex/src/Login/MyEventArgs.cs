/*
 * Event arguments carrying a login menu XML element, which stays null until a caller sets it.
 */
using System;
using System.Xml.Linq;

namespace CyviRex.Login
{
    public class MyEventArgs : EventArgs
    {
        public XElement _loginMenuXElement;
        public MyEventArgs()
        {
           

        }
    }
}
