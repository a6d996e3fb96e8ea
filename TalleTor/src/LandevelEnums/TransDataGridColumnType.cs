/*
 * Grid column kinds fixed at 0 to 2; String is the default.
 */
using System;

namespace TalleTor.LandevelEnums
{
    public enum TransDataGridColumnType
    {
        String = 0,
        Rate = 1,
        Amount = 2
    }
}
