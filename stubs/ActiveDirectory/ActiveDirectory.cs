// Stand-in for the sign-in library, whose served versions lack this API and whose directory service
// can't be reached here. The silent call fails until the interactive call has signed in for that
// resource and client id during this run; the interactive call signs in without asking, unless a
// test has set UserCancels.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Microsoft.IdentityModel.Clients.ActiveDirectory
{
    public enum AuthenticationStatus
    {
        Success,
        ClientError
    }

    public class AuthenticationResult
    {
        public AuthenticationStatus Status { get; set; }

        public string AccessToken { get; set; }
    }

    public class AuthenticationContext
    {
        private static readonly Dictionary<string, string> SignedIn = new Dictionary<string, string>();

        public static bool UserCancels { get; set; }

        public AuthenticationContext(string authority)
        {
        }

        public Task<AuthenticationResult> AcquireTokenSilentAsync(string resource, string clientId)
        {
            bool found = SignedIn.TryGetValue(resource + " " + clientId, out string token);
            return Result(found ? AuthenticationStatus.Success : AuthenticationStatus.ClientError, token);
        }

        public Task<AuthenticationResult> AcquireTokenAsync(string resource, string clientId, Uri redirectUri)
        {
            if (UserCancels)
            {
                return Result(AuthenticationStatus.ClientError, null);
            }
            string token = Guid.NewGuid().ToString("N");
            SignedIn[resource + " " + clientId] = token;
            return Result(AuthenticationStatus.Success, token);
        }

        private static Task<AuthenticationResult> Result(AuthenticationStatus status, string token)
        {
            return Task.FromResult(new AuthenticationResult { Status = status, AccessToken = token });
        }
    }
}
