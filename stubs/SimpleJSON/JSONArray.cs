// Stand-in for SimpleJSON.JSONArray: a JSON array, read through Newtonsoft.Json's JArray.
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SimpleJSON
{
    public class JSONArray : JSONNode, IEnumerable<JSONNode>
    {
        private readonly JArray token;

        internal JSONArray(JArray token)
        {
            this.token = token;
        }

        /// <summary>
        /// Read-only in this stub: it has no setter or Add, whereas SimpleJSON's JSONArray can be
        /// changed.
        /// </summary>
        public override JSONNode this[int aIndex]
        {
            get { return aIndex >= 0 && aIndex < token.Count ? Wrap(token[aIndex]) : new JSONMissing(); }
        }

        public int Count
        {
            get { return token.Count; }
        }

        public IEnumerable<JSONNode> Childs
        {
            get
            {
                foreach (JToken child in token)
                {
                    yield return Wrap(child);
                }
            }
        }

        public IEnumerator<JSONNode> GetEnumerator()
        {
            return Childs.GetEnumerator();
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
