/*
 * Declares the texts for the application URL settings: the page title and change warning,
 * validation messages for a URL and its protocol or domain, and messages reporting the outcome of
 * testing a URL. Every member is a read-only string property.
 */
using System.Linq.Expressions;

namespace PRILEVEX.Localization
{
    public interface IApplicationUrlLocalization : ILocalization, ILocalizationBase
    {
        // GENERATED CODE //
			
        string ApplicationUrlTitle { get; }
        string UrlChangeWarning { get; }
        string Url { get; }
        string InvalidUrlProtocol { get; }
        string TenantUrlHasFixedFormat { get; }
        string DomainRequired { get; }
        string InvalidUrl { get; }
        string ServerCertificateNotValidated { get; }
        string ProtocolLevelError { get; }
        string UrlRequired { get; }
        string UrlUpdated { get; }
        string UnhandledStatus { get; }
        string CouldNotTestUrl { get; }
        string ReturnedForUrl { get; }
        string ExceptionIs { get; }
        string NameResolutionFailure { get; }
        string TheUrl { get; }
        string CouldNotBeReached { get; }
    }
}
