namespace SharpBits.Base
{
    /// <summary>
    /// Native BITS authentication schemes (AuthenticationScheme casts to these values).
    /// </summary>
    internal enum BG_AUTH_SCHEME
    {
        BG_AUTH_SCHEME_BASIC = 1,
        BG_AUTH_SCHEME_DIGEST = 2,
        BG_AUTH_SCHEME_NTLM = 3,
        BG_AUTH_SCHEME_NEGOTIATE = 4,
        BG_AUTH_SCHEME_PASSPORT = 5
    }
}
