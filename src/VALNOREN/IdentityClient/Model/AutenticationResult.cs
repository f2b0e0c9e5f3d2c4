/*
 * Login outcome with status, user, error text and tokens; Autenticator.Login sets only IsAuth.
 */
namespace VALNOREN.IdentityClient.Model
{
    public class AutenticationResult
    {
        public bool IsAuth { get; set; }

        public string User { get; set; }

        public bool HasErrors { get; set; }

        public string Error { get; set; }

        public string AuthToken { get; set; }

        public string IdentityToken { get; set; }

        public string Output { get; set; }
    }
}
