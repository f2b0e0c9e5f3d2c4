namespace VALNOREN.Shared.Client
{
    /// <summary>
    /// Login request carrying the user to sign in.
    /// </summary>
    public class LoginDto
    {
        public UserClient User { get; set; }
    }
}
