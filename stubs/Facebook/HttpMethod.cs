// Stand-in for Facebook.Unity.HttpMethod: the verb of a graph API call.
namespace Facebook.Unity
{
    public enum HttpMethod
    {
        GET,
        POST
    }
}
