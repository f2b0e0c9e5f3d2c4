namespace VALNOREN.Shared.Client
{
    /// <summary>
    /// OAuth 2.0 grant type names sent to the identity server.
    /// </summary>
    public static class GrantType
    {
        public const string ResourceOwnerPassword = "password";
    }
}
