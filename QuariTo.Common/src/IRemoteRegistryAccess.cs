namespace QuariTo.Common
{
  using System;

  public interface IRemoteRegistryAccess : IDisposable
  {
    string GetLMValue(ProductTypeEnum productType, string valueName, string defValue);
    bool GetLMValue(ProductTypeEnum productType, string valueName, bool defValue);
    int GetLMValue(ProductTypeEnum productType, string valueName, int defValue);
    string GetRootValue(ProductTypeEnum productType, string valueName, string defValue);
    DateTime GetStamp(string productName);
  }
}
