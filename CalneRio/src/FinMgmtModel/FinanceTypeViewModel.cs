/*
 * Declares an empty public view-model class with no members or behavior.
 */
namespace CalneRio.FinMgmtModel
{
    public class FinanceTypeViewModel
    {
    }
}
