namespace SharpBits.Base
{
    /// <summary>
    /// Native BITS authentication targets (AuthenticationTarget casts to these values).
    /// </summary>
    internal enum BG_AUTH_TARGET
    {
        BG_AUTH_TARGET_SERVER = 1,
        BG_AUTH_TARGET_PROXY = 2
    }
}
