namespace QuariTo.Common
{
  public enum FilterExpressionTypeEnum
  {
    Text,
    Wildcard,
    RegularExpression,
    LdapGroupMember,
  }

  public interface IFilterExpression
  {
    bool Match(string find);
  }
}
