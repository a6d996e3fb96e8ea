/*
 * Two views of one transaction that take identical parameters, each returning a bool.
 */
namespace TalleTor.Rules
{
    public interface ITransEInv
    {
        bool ViewTransactionEInv(int menuItemId, string transId, string vs, int vn);

        bool ViewTransactionEWB(int menuItemId, string transId, string vs, int vn);

    }
}
