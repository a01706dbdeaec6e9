// Stand-in for EmailAttribute of the outside Foolproof assembly, which is not served: an e-mail address is one "@"
// between a local part and a dotted domain, without spaces. Empty values pass (Required checks presence).
namespace Foolproof
{
    using System;
    using System.ComponentModel.DataAnnotations;

    [AttributeUsage(AttributeTargets.Property)]
    public class EmailAttribute : RegularExpressionAttribute
    {
        public EmailAttribute() : base(@"^[^@\s]+@[^@\s]+\.[^@\s]+$")
        {
        }
    }
}
