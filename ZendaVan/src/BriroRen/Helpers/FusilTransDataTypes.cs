/*
 * Enum of eleven data kinds numbered from zero; Combo is 4.
 */
using System;

namespace ZendaVan.BriroRen.Helpers
{
    public enum FusilTransDataTypes { String, Date, Int, Decimal, Combo, CustomCombo, ComboString ,Button ,CheckBox, ValidationColumn, WarningColumn  }
}
