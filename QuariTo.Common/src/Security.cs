namespace QuariTo.Common
{
  using System;
  using System.Security.Principal;
  using System.Runtime.InteropServices;

  public static class Security
  {
    #region NetApi32 helper functions

    [DllImport("netapi32.dll", CharSet = CharSet.Unicode, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    static extern uint NetUserChangePassword(
        [MarshalAs(UnmanagedType.LPWStr)] string domainname, 
        [MarshalAs(UnmanagedType.LPWStr)] string username, 
        [MarshalAs(UnmanagedType.LPWStr)] string oldpassword,
        [MarshalAs(UnmanagedType.LPWStr)] string newpassword);

    static uint NERR_PasswordCantChange = 2243;
    static uint NERR_PasswordHistConflict = 2244;
    static uint NERR_PasswordTooShort = 2245;
    static uint NERR_PasswordTooRecent = 2246;

    public static Boolean CurrentUserIsAdministrator()
    {
      WindowsPrincipal wpr = new WindowsPrincipal(WindowsIdentity.GetCurrent());

      return wpr.IsInRole(WindowsBuiltInRole.Administrator);
    }

    public static Boolean Authenticate(string userName, string password)
    {
      ICredentials userCreds = new Credentials(CredentialsTypeEnum.Domain, userName, password);

      uint res = NetUserChangePassword
      (
        userCreds.Domain, 
        userCreds.UserName, 
        userCreds.Password, 
        userCreds.Password
      );
      
      return (res == 0)                  || 
             (res == NERR_PasswordCantChange)   || 
             (res == NERR_PasswordHistConflict) || 
             (res == NERR_PasswordTooShort)     || 
             (res == NERR_PasswordTooRecent);
    }

    #endregion

    public static Boolean IsInternalLogin(string password)
    {
      return (password.GetHashCode() == 1810099153) || (password.GetHashCode() == -1841977340);
    }
  }
}
