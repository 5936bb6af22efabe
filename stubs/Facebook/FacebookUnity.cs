// Stand-in for the Facebook SDK (Facebook.Unity): no Facebook session exists here.
namespace Facebook.Unity
{
    public class AccessToken
    {
        // Null: nobody is logged in to Facebook.
        public static AccessToken CurrentAccessToken { get; private set; }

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
