// Stand-in for SimpleJSON.JSON: Parse hands the text on to Newtonsoft.Json and wraps the tree it reads.
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SimpleJSON
{
    public static class JSON
    {
        public static JSONNode Parse(string aJSON)
        {
            // Strings that look like dates stay strings, as SimpleJSON keeps them.
            using (JsonTextReader reader = new JsonTextReader(new StringReader(aJSON)) { DateParseHandling = DateParseHandling.None })
            {
                return JSONNode.Wrap(JToken.ReadFrom(reader));
            }
        }
    }
}
