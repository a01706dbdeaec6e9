/*
 * Audiences an exception message can be aimed at, with values spaced by ten.
 */
namespace ObdeRen.LoggingAndExceptions {

  public enum TargetAudience {
    Dev = 0,
    Technical = 10,
    Admin = 20,
    Ui = 30,
    Tester = 40,
    Everyone = 50
  }
}
