/*
 * One click handler that takes the sender and returns an int.
 */
using System;
using System.Data.SqlClient;

namespace TalleTor.Rules
{
    public interface IMenuItem
    {
        int MenuItemClickEvent(Object sender);
    }
}
