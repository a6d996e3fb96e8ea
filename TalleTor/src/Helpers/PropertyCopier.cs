using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace TalleTor.Helpers
{
    /// <summary>
    /// Copies one public property from a TParent to a TChild. GetProperties gives one copier for
    /// each public instance property of the type that can be read and written; Set copies the
    /// value as it is, so a reference-typed property ends up shared by both objects.
    /// </summary>
    public class PropertyCopier<TParent, TChild>
    {
        private readonly PropertyInfo property;

        private PropertyCopier(PropertyInfo property)
        {
            this.property = property;
        }

        public static List<PropertyCopier<TParent, TChild>> GetProperties(Type type)
        {
            return type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0)
                .Select(p => new PropertyCopier<TParent, TChild>(p))
                .ToList();
        }

        public void Set(TParent source, TChild target)
        {
            property.SetValue(target, property.GetValue(source, null), null);
        }
    }
}
