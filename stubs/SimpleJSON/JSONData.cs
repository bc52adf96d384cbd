// Stand-in for SimpleJSON.JSONData: a JSON string, number or boolean, read through Newtonsoft.Json's JValue.
using System;
using System.Globalization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SimpleJSON
{
    public class JSONData : JSONNode
    {
        private readonly JValue token;

        internal JSONData(JValue token)
        {
            this.token = token;
        }

        /// <summary>
        /// Read-only here; SimpleJSON's JSONData also lets Value be set.
        /// </summary>
        public override string Value
        {
            get
            {
                if (token.Type == JTokenType.Boolean)
                {
                    return (bool)token ? "true" : "false";
                }
                return Convert.ToString(token.Value, CultureInfo.InvariantCulture);
            }
        }

        public override string ToString()
        {
            return token.ToString(Formatting.None);
        }
    }
}
