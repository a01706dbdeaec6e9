using Microsoft.Samples.GZipEncoder;
using System;
using System.ServiceModel.Channels;
using System.Net.Security;
using System.ServiceModel.Description;
using System.ServiceModel;
using System.Net;

namespace PRILEVEX.WcfCommon
{
    public class EndpointConfigurator
    {
        /// <summary>
        /// Builds a new binding on every call.
        /// </summary>
        static public Binding GetWcfBinding()
        {
            // MaxBufferPoolSize is twice MaxReceivedMessageSize, so messages over 1,100,000 bytes
            // are rejected.
            HttpTransportBindingElement transport = new HttpTransportBindingElement
            {
                ManualAddressing = false,
                AuthenticationScheme = AuthenticationSchemes.Anonymous,
                MaxBufferPoolSize = 2200000L,
                MaxReceivedMessageSize = 1100000L,
                BypassProxyOnLocal = false,
                HostNameComparisonMode = HostNameComparisonMode.StrongWildcard,
                ProxyAuthenticationScheme = AuthenticationSchemes.Anonymous,
                Realm = "",
                UseDefaultWebProxy = true
            };
            // The casts assume the inner encoder is a TextMessageEncodingBindingElement; any other
            // inner type throws InvalidCastException.
            var messageEncoding = new GZipMessageEncodingBindingElement();
            ((TextMessageEncodingBindingElement)messageEncoding.InnerMessageEncodingBindingElement).ReaderQuotas.MaxArrayLength = Int32.MaxValue;
            ((TextMessageEncodingBindingElement)messageEncoding.InnerMessageEncodingBindingElement).ReaderQuotas.MaxStringContentLength = Int32.MaxValue;
     
            // The encoder must come before the transport: a CustomBinding needs the transport
            // element last, and the GZip element wraps the text encoder inside it.
            // Both go to the constructor: Mono takes the binding's Scheme from the elements it is built with.
            var binding = new CustomBinding(messageEncoding, transport);
          
            return binding;
        }
    }
}
