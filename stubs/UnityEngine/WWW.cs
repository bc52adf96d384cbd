// Stand-ins for UnityEngine.WWW and WWWForm. No run reaches the network: a request is done at once with an error,
// empty text and bytes; it can be yielded like the engine's.
using System.Collections.Generic;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction
    {
        readonly string requestUrl;

        public WWW(string url) { requestUrl = url; }

        public override bool keepWaiting => false;

        public bool isDone => true;

        public string error => "Cannot reach " + requestUrl + ": no network here";

        public string text => "";

        public byte[] bytes => new byte[0];

        /// <summary>As the engine gives for data that is no image: a small blank texture.</summary>
        public Texture2D texture => new Texture2D(8, 8) { name = "" };
    }

    public class WWWForm
    {
        /// <summary>The fields and files added, in order (name, value or bytes, file name).</summary>
        internal readonly List<(string name, object value, string fileName)> parts = new List<(string name, object value, string fileName)>();

        public WWWForm() { }

        public void AddField(string fieldName, string value) { parts.Add((fieldName, value, null)); }

        public void AddBinaryData(string fieldName, byte[] contents, string fileName) { parts.Add((fieldName, contents, fileName)); }
    }
}
