using System.IO;
using System.Net.Sockets;
using com.fennovan.engine.core;
using com.fennovan.engine.utils;

namespace com.fennovan.gui
{
	/// <summary>The GUI's client of the engine's control server on 127.0.0.1.</summary>
	public class EngineLauncher
	{
		/// <summary>
		/// Sends "password^message" and returns the engine's answer. An empty admin password is sent
		/// as "-", since the server's tokenizer skips empty tokens.
		/// </summary>
		public static string sendEngineServerMsg(string msg)
		{
			string password = PasswordEncDec.decodePassword(Engine.EncryptedAdminPassword);
			using (TcpClient client = new TcpClient("127.0.0.1", Engine.EnginePort))
			using (NetworkStream stream = client.GetStream())
			{
				StreamWriter writer = new StreamWriter(stream);
				writer.WriteLine((password.Length == 0 ? "-" : password) + "^" + msg);
				writer.Flush();
				return new StreamReader(stream).ReadLine();
			}
		}
	}
}
