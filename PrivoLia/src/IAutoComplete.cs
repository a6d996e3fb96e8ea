/*
 * Declares the settable properties IAutoComplete implementers expose: id, name, type, parent,
 * code, description, Inactive.
 */
namespace PrivoLia
{
    public interface IAutoComplete
    {
        long Id { get; set; }
        string Name { get; set; }
        int TypeId { get; set; }
        string TypeName { get; set; }
        long ParentId { get; set; }
        string Code { get; set; }
        string Description { get; set; }
        int Inactive { get; set; }
    }
}
