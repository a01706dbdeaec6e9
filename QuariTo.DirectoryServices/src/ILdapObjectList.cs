using System.Collections.Generic;

namespace QuariTo.DirectoryServices
{
    public interface ILdapObjectList : IList<ILdapObject>
    {
    }
}
