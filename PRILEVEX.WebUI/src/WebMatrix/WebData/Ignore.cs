/*
 * An empty internal class whose only effect is to declare the namespace WebMatrix.WebData in this
 * assembly.
 */
using System.Web;
using System.Web.Helpers;
using System.Web.Mvc;
using System.Web.UI;
using WebMatrix.Data;
using WebMatrix.WebData;

namespace WebMatrix.WebData
{
    class Ignore
    {
    }
}
