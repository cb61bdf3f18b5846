/*
 * JSON object node backed by a string-keyed dictionary of child nodes. Most members forward to
 * that dictionary. ToJsonString writes each key escaped and quoted, followed by the child's own
 * JSON or a null literal, in the dictionary's enumeration order.
 */
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;

namespace GSSNiceJson
{
	
	[Serializable]
	public class JsonObject : JsonNode, IEnumerable
	{
		
		private Dictionary<string,JsonNode> m_dictionary = new Dictionary<string, JsonNode>();
		
		public JsonObject ()
		{
		}

		public Dictionary<string,JsonNode>.KeyCollection Keys {
			get {
				return m_dictionary.Keys;
			}
		}
		
		public Dictionary<string,JsonNode>.ValueCollection Values {
			get {
				return m_dictionary.Values;
			}
		}
		
		public JsonNode this [string key] {
			get {
				// Throws KeyNotFoundException for a missing key; the setter adds the key or
				// replaces its node.
				return m_dictionary[key];
			}
			set {
				m_dictionary[key] = value;
			}
		}
		
		/// <summary>
		/// Unlike the indexer setter, this throws ArgumentException when the key already exists.
		/// </summary>
		public void Add (string key,JsonNode value)
		{
			m_dictionary.Add(key,value);
		}
		
		public bool Remove (string key)
		{
			return m_dictionary.Remove (key);
		}
		
		public bool ContainsKey (string key)
		{
			return m_dictionary.ContainsKey (key);
		}
		
		public bool ContainsValue (JsonNode value)
		{
			return m_dictionary.ContainsValue (value);
		}
		
		public void Clear ()
		{
			m_dictionary.Clear ();
		}
		
		public int Count {
			get {
				return m_dictionary.Count;
			}
		}
		
        /// <summary>
        /// Yields each entry as a boxed KeyValuePair of key and node, so foreach callers must cast.
        /// </summary>
        public IEnumerator GetEnumerator() 
		{
            foreach (KeyValuePair<string, JsonNode> jsonKeyValue in m_dictionary){
                yield return jsonKeyValue;
            }
        }

        IEnumerator IEnumerable.GetEnumerator() {
            return GetEnumerator();
        }

		public override string ToJsonString ()
		{
			if (m_dictionary == null)
				return STRING_LITERAL_NULL;
			
			StringBuilder builder = new StringBuilder ();
			builder.Append ('{');
			
			foreach (string key in m_dictionary.Keys) {
				builder.Append ('\"');
				builder.Append(JsonNode.EscapeString(key));
				builder.Append ('\"');
				builder.Append (':');
				
				if (m_dictionary[key] != null)
					builder.Append (m_dictionary[key].ToJsonString ());
				else
					builder.Append (JsonNode.STRING_LITERAL_NULL);
				
				builder.Append (',');
			}
			
			// Drops the comma after the last pair, giving for example {"a":1,"b":null}; with no
			// entries the last character is '{', so the result is "{}".
			if (builder[builder.Length - 1] == ',')
				builder.Remove (builder.Length - 1, 1);
			
			builder.Append ('}');
			return builder.ToString ();
		}
	}
}
