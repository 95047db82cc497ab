/*
 * Adapts a generic enumerator over string-keyed JsonData pairs to the non-generic dictionary
 * enumerator interfaces. Each step of the wrapped enumerator is exposed as a DictionaryEntry, or
 * as separate key and value objects.
 */
using System.Collections;
using System.Collections.Generic;

internal class OrderedDictionaryEnumerator : IEnumerator, IDictionaryEnumerator {
	IEnumerator<KeyValuePair<string, JsonData>> list_enumerator;

	public OrderedDictionaryEnumerator (IEnumerator<KeyValuePair<string, JsonData>> enumerator)
	{
		list_enumerator = enumerator;
	}

	/// <summary>
	/// Current boxes the DictionaryEntry built by Entry, so non-generic callers get the key and
	/// value together.
	/// </summary>
	public object Current {
		get { return Entry; }
	}

	public DictionaryEntry Entry {
		get { 
            KeyValuePair<string, JsonData> cur = list_enumerator.Current;
            return new DictionaryEntry (cur.Key, cur.Value);
		}
	}

	public object Key {
		get { return list_enumerator.Current.Key; }
	}

	public object Value {
		get { return list_enumerator.Current.Value; }
	}

	public bool MoveNext ()
	{
		return list_enumerator.MoveNext ();
	}

	public void Reset ()
	{
		list_enumerator.Reset ();
	}
}
