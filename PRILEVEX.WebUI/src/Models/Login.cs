using System.ComponentModel;

namespace PRILEVEX.WebUI.Models
{
	public class Login
	{
		public Login()
		{
		}

		public class LogonViewModel
        {
			private string company;
			private string userName;
			/// <summary>
			/// The name of the MFT Instance
			/// </summary>
			[DisplayName("[MftInstanceName]")]
            public string Company
            {
				get { return company; }
				set
				{
					company = value == null ? value : value.Trim();
					if (string.IsNullOrEmpty(Company))
					{
						IsCompanyEditable = true;
					}
				}
            }

			/// <summary>
			/// This is either an email or username
			/// </summary>
			[DisplayName("[UsernameOrEmail]")]
			public string UserName
			{
				get { return userName; }
				set { userName = value == null ? value : value.Trim(); }
			}

            public string Password { get; set; }
			
			public string ReturnUrl { get; set; }

			public bool IsLogoffAfterDownload { get; set; }


			/// <summary>
			/// Link to the "change url" view, in order to allow changed company names 
			/// </summary>
			public string ChangeCompanyUrl { get; set; }
			
			/// <summary>
			/// Whether the company name can be edited
			/// </summary>
			public bool IsCompanyEditable { get; set; }

			/// <summary>
			/// Errormessage, if any
			/// </summary>
			public string ErrorMessage { get; set; }
        }
	}
} 
