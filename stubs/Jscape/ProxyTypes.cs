// Stand-in for the Jscape library's proxy types, which cannot be had here: the names EmailProfiles offers.
namespace Jscape.Util.Proxy
{
	public enum ProxyTypes
	{
		NONE,
		HTTP_CONNECT,
		SOCKS4
	}
}
