// Stand-in for the Facebook SDK (Facebook.Unity): a local session is always logged in, as FBWrapper assumes.
namespace Facebook.Unity
{
    public class AccessToken
    {
        // The local player's session.
        public static AccessToken CurrentAccessToken { get; private set; } = new AccessToken { TokenString = "local-token", UserId = "local_player" };

        public string TokenString { get; private set; }

        public string UserId { get; private set; }
    }

    public static class FB
    {
        public static string ClientToken { get { return ""; } }
    }

    public interface IGraphResult
    {
        string Error { get; }

        string RawResult { get; }
    }

    public interface ILoginResult
    {
    }
}

namespace Facebook.MiniJSON
{
}
