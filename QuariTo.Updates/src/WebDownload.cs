/*
 * Extends WebClient so that each request it creates gets a timeout in milliseconds, applied by
 * overriding GetWebRequest. The default is 60000, which is one minute, and Timeout can be changed
 * before a download.
 */
using System;
using System.Net;

namespace QuariTo.Updates
{
	public class WebDownload : WebClient
	{
		#region Properties
		private int _timeout;
		#endregion

		#region Constructors
		public WebDownload() : base()
		{
			_timeout = 60000;
		}

		public WebDownload(int timeout) : base()
		{
			_timeout = timeout;
		}
		#endregion

		#region Accessors
		public int Timeout
		{
			get { return _timeout; }
			set { _timeout = value; }
		}
		#endregion

		#region Protected Methods
		protected override WebRequest GetWebRequest(Uri address)
		{
			WebRequest request = base.GetWebRequest(address);
			request.Timeout = _timeout;
			return request;
		}
		#endregion
	}
}
