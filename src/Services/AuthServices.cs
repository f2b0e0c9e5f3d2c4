/*
 * Logs a user in against the local identity server with the OAuth resource-owner password grant.
 * It returns the user with its access token.
 */
using IdentityModel.Client;

using System;
using System.Net.Http;
using System.Threading.Tasks;

using VALNOREN.Shared.Client;

namespace VALNOREN.LauncherLib.Services
{
    public class AuthServices : IAuthServices
    {
        public async Task<UserClient> Login(LoginDto login)
        {
            UserClient userClient= default;

            using var client = new HttpClient();            
            var server = "http://localhost:4242";
            // The discovery document supplies the token endpoint used below.
            var disco = await client.GetDiscoveryDocumentAsync(server);

            var passwordTokenRequest = new PasswordTokenRequest
            {
                Address = disco.TokenEndpoint,
                ClientId = "<client-id>",
                ClientSecret = "<client-secret>",
                GrantType = GrantType.ResourceOwnerPassword,
                Scope = "LicenserServerAPI.scope",
                UserName = login.User.Name,
                Password = login.User.Password,
            };

            var tokenResponse = await client.RequestPasswordTokenAsync(passwordTokenRequest);

            // On a token error the method returns null rather than throwing. On success it sets
            // Token on the same login.User object, so the caller's object changes too.
            if (!tokenResponse.IsError)
            {
                userClient = login.User;
                userClient.Token = tokenResponse.AccessToken;
            }

            return userClient;
        }
    }
}
