// Stand-in for Facebook.Unity.AppEventParameterName: names of the standard app event parameters.
namespace Facebook.Unity
{
    public static class AppEventParameterName
    {
        public const string ContentID = "fb_content_id";
        public const string ContentType = "fb_content_type";
        public const string Currency = "fb_currency";
        public const string Description = "fb_description";
        public const string Level = "fb_level";
        public const string Success = "fb_success";
    }
}
