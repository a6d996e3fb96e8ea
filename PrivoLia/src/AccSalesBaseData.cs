/*
 * Declares a public class that has no fields, properties or methods.
 */
using TalleTor.FusilEnums;
using TalleTor.Helpers;

namespace PrivoLia
{
    public class AccSalesBaseData
    {
    }
}
