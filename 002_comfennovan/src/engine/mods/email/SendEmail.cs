using System;
using System.Net;
using System.Net.Mail;
using com.fennovan.engine.mods.log;

namespace com.fennovan.engine.mods.email
{
	/// <summary>
	/// Sends one plain-text message over SMTP with the framework's SmtpClient: port 25 (or port), or
	/// sslPort with SSL. The client cannot go through a proxy, so a proxy other than NONE fails.
	/// </summary>
	public class SendEmail
	{
		private readonly string host, from, to, subject, body;

		public int port = 25;
		public bool useSSL;
		public int sslPort = 465;
		public bool authentication;
		public string username = "";
		public string password = "";
		public string proxy = "";
		public string proxyServer = "";
		public string proxyPort = "";
		public string proxyUser = "";
		public string proxyPassword = "";

		/// <summary>Why the last Send() failed.</summary>
		public string FAIL_MESSAGE = "";

		public SendEmail(string host, string from, string to, string subject, string body)
		{
			this.host = host;
			this.from = from;
			this.to = to;
			this.subject = subject;
			this.body = body;
		}

		public bool Send()
		{
			if (proxy.Length > 0 && !proxy.Equals("NONE"))
			{
				FAIL_MESSAGE = "Sending through a proxy is not supported: " + proxy;
				return false;
			}
			try
			{
				using (SmtpClient client = new SmtpClient(host, useSSL ? sslPort : port))
				{
					client.EnableSsl = useSSL;
					if (authentication)
					{
						client.Credentials = new NetworkCredential(username, password);
					}
					client.Send(new MailMessage(from, to, subject, body));
				}
				return true;
			}
			catch (Exception e)
			{
				Log.debug(e);
				FAIL_MESSAGE = e.Message;
				return false;
			}
		}
	}
}
