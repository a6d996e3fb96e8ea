/*
 * Enum of three column kinds numbered 0 to 2: Standared, Function, Formula.
 */
namespace ZendaVan.BriroRen.Helpers
{
    public enum FusilColumnTypes { Standared,Function, Formula}
}
