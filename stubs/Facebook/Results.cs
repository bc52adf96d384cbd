// Stand-in for the Facebook.Unity result interfaces (IResult, IGraphResult, ILoginResult, IShareResult, IAppRequestResult, IAccessTokenRefreshResult).
using UnityEngine;

namespace Facebook.Unity
{
    public interface IResult
    {
        string Error { get; }

        string RawResult { get; }
    }

    public interface IGraphResult : IResult
    {
        Texture2D Texture { get; }
    }

    public interface ILoginResult : IResult
    {
    }

    public interface IShareResult : IResult
    {
    }

    public interface IAppRequestResult : IResult
    {
    }

    public interface IAccessTokenRefreshResult : IResult
    {
    }

    /// <summary>The one answer type of the stand-in: no error means success.</summary>
    internal class Result : IGraphResult, ILoginResult, IShareResult, IAppRequestResult, IAccessTokenRefreshResult
    {
        public string Error { get; set; }

        public string RawResult { get; set; }

        public Texture2D Texture
        {
            get { return null; }
        }
    }
}
