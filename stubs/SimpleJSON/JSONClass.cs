// Stand-in for SimpleJSON.JSONClass: a JSON object, read through Newtonsoft.Json's JObject.
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SimpleJSON
{
    public class JSONClass : JSONNode, IEnumerable<KeyValuePair<string, JSONNode>>
    {
        private readonly JObject token;

        internal JSONClass(JObject token)
        {
            this.token = token;
        }

        /// <summary>
        /// Read-only in this stub, unlike SimpleJSON's JSONClass, which can set, add and remove
        /// keys.
        /// </summary>
        public override JSONNode this[string aKey]
        {
            get { return Wrap(token[aKey]); }
        }

        public IEnumerator<KeyValuePair<string, JSONNode>> GetEnumerator()
        {
            foreach (JProperty property in token.Properties())
            {
                yield return new KeyValuePair<string, JSONNode>(property.Name, Wrap(property.Value));
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public override string ToString()
        {
            return token.ToString(Formatting.None);
        }
    }
}
