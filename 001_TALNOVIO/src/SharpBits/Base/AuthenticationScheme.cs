/*
 * Mirrors the BG_AUTH_SCHEME values one for one, so a plain cast converts between the two.
 */
namespace SharpBits.Base
{
	public enum AuthenticationScheme
	{
		Basic = (int)BG_AUTH_SCHEME.BG_AUTH_SCHEME_BASIC,
		Digest = (int)BG_AUTH_SCHEME.BG_AUTH_SCHEME_DIGEST,
		Ntlm = (int)BG_AUTH_SCHEME.BG_AUTH_SCHEME_NTLM,
		Negotiate = (int)BG_AUTH_SCHEME.BG_AUTH_SCHEME_NEGOTIATE,
		Passport = (int)BG_AUTH_SCHEME.BG_AUTH_SCHEME_PASSPORT
	}
}
