/*
 * A changeable list of directory objects with no members beyond IList. ADSync's constructor takes
 * one to fill its watch list.
 */
using System.Collections.Generic;
using QuariTo.DirectoryServices;

namespace QuariTo.ActiveDirectory
{
    public interface IADObjectList : IList<IADObject>
    {
    }
}
