// Stand-in for the identity server VALNOREN.WebServer, which can't be had here: a small sign-in
// service with the discovery document, an empty key set and a password-grant token endpoint that
// checks users against the settings section "Users" (name = password).
using System;
using System.Security.Cryptography;

using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;

namespace VALNOREN.WebServer
{
    /// <summary>
    /// Serves the controllers of this assembly.
    /// </summary>
    public class Startup
    {
        public void ConfigureServices(IServiceCollection services)
        {
            services.AddControllers().AddApplicationPart(typeof(Startup).Assembly);
        }

        public void Configure(IApplicationBuilder app)
        {
            app.UseRouting();
            app.UseEndpoints(endpoints => endpoints.MapControllers());
        }
    }

    public static class Program
    {
        /// <summary>
        /// Builds and starts the identity server on http://localhost:port and returns its host.
        /// </summary>
        public static IHost ExecuteHost(int port)
        {
            var host = Host.CreateDefaultBuilder()
                .ConfigureWebHostDefaults(webBuilder => webBuilder.UseStartup<Startup>().UseUrls($"http://localhost:{port}"))
                .Build();
            host.Start();
            return host;
        }
    }
}

namespace VALNOREN.WebServer.Controllers
{
    public class IdentityController : Controller
    {
        private readonly IConfiguration configuration;

        public IdentityController(IConfiguration configuration)
        {
            this.configuration = configuration;
        }

        [HttpGet(".well-known/openid-configuration")]
        public IActionResult Discovery()
        {
            var issuer = $"{Request.Scheme}://{Request.Host}";
            return Json(new { issuer, token_endpoint = $"{issuer}/connect/token", jwks_uri = $"{issuer}/.well-known/jwks" });
        }

        [HttpGet(".well-known/jwks")]
        public IActionResult KeySet()
        {
            return Json(new { keys = Array.Empty<object>() });
        }

        [HttpPost("connect/token")]
        public IActionResult Token([FromForm] string grant_type, [FromForm] string username, [FromForm] string password)
        {
            if (grant_type != "password")
            {
                return BadRequest(new { error = "unsupported_grant_type" });
            }
            if (password is null || configuration[$"Users:{username}"] != password)
            {
                return BadRequest(new { error = "invalid_grant" });
            }
            var accessToken = Convert.ToHexString(RandomNumberGenerator.GetBytes(32));
            return Json(new { access_token = accessToken, token_type = "Bearer", expires_in = 3600 });
        }
    }
}
