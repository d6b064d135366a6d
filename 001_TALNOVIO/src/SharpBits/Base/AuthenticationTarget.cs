/*
 * Mirrors the BG_AUTH_TARGET values, so a cast converts either way.
 */
namespace SharpBits.Base
{
	public enum AuthenticationTarget
	{
		Server = (int)BG_AUTH_TARGET.BG_AUTH_TARGET_SERVER,
		Proxy = (int)BG_AUTH_TARGET.BG_AUTH_TARGET_PROXY
	}
}
