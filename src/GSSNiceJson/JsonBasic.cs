/*
 * Leaf JSON node wrapping one value. ToJsonString writes null and booleans as JSON literals and
 * strings escaped and quoted. Anything else goes through its own ToString, so numbers appear in
 * their ToString form.
 */
using System;

namespace GSSNiceJson
{
	
	[Serializable]
	public class JsonBasic : JsonNode
	{		
		private object m_value;	
		
		public JsonBasic (object value)
		{
			m_value = value;
		}
		
		public object ValueObject {
			get {
				return m_value;
			}
		}
		
		public override string ToString ()
		{
			return m_value.ToString ();
		}
		

		public override string ToJsonString ()
		{			
			if (m_value == null)
				return STRING_LITERAL_NULL;
			if (m_value is string)
				return '"' + JsonNode.EscapeString(m_value.ToString ()) + '"';
			if (m_value is bool)
			{
				if ((bool)m_value)
					return STRING_LITERAL_TRUE;
				return STRING_LITERAL_FALSE;
			}
			
			return m_value.ToString ();
		}
		
	}
}
