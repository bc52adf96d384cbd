// Stand-in for SimpleJSON's lazy node: what a missing key or index reads as; it compares equal to null.
namespace SimpleJSON
{
    internal class JSONMissing : JSONNode
    {
        public override JSONNode this[string aKey]
        {
            get { return this; }
        }

        public override JSONNode this[int aIndex]
        {
            get { return this; }
        }

        public override JSONArray AsArray
        {
            get { return new JSONArray(new Newtonsoft.Json.Linq.JArray()); }
        }

        public override JSONClass AsObject
        {
            get { return new JSONClass(new Newtonsoft.Json.Linq.JObject()); }
        }

        public override string ToString()
        {
            return "";
        }
    }
}
