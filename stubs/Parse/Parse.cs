// Stands in for the Parse SDK (Parse.ParseObject, Parse.ParseQuery<T>): a backend that cannot be reached from here.
// A query keeps its class name and constraints; FindAsync reports the query on standard error and returns a faulted task.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Parse
{
	public class ParseObject
	{
		public static ParseQuery<ParseObject> GetQuery(string className)
		{
			return new ParseQuery<ParseObject>(className);
		}
	}

	public class ParseQuery<T> where T : ParseObject
	{
		private readonly string _className;
		private readonly Dictionary<string, object> _where = new Dictionary<string, object>();

		public ParseQuery(string className)
		{
			_className = className;
		}

		public ParseQuery<T> WhereEqualTo(string key, object value)
		{
			_where[key] = value;
			return this;
		}

		public Task<IEnumerable<T>> FindAsync()
		{
			var constraints = new List<string>();
			foreach (var pair in _where)
			{
				constraints.Add(pair.Key + "=" + pair.Value);
			}
			Console.Error.WriteLine("[Parse] find " + _className + " where " + string.Join(", ", constraints) + ": backend unreachable");
			return Task.FromException<IEnumerable<T>>(new InvalidOperationException("Parse backend unreachable in this stand-in"));
		}
	}
}
