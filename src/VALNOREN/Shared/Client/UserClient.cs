namespace VALNOREN.Shared.Client
{
    /// <summary>
    /// A user's credentials and, after a successful login, the access token.
    /// </summary>
    public class UserClient
    {
        public string Name { get; set; }

        public string Password { get; set; }

        public string Token { get; set; }
    }
}
