/*
 * Adapts a generic enumerator of string and JsonData pairs to the non-generic
 * IDictionaryEnumerator, so JSON object members can be walked as DictionaryEntry values in the
 * wrapped enumerator's order. Key, Value and Entry all read the wrapped enumerator's current pair,
 * and MoveNext and Reset forward to it.
 */
using System.Collections;
using System.Collections.Generic;


namespace LitJson
{    
    internal class OrderedDictionaryEnumerator : IEnumerator,
                                                 IDictionaryEnumerator
    {
        IEnumerator<KeyValuePair<string, JsonData>> list_enumerator;

        public OrderedDictionaryEnumerator (
            IEnumerator<KeyValuePair<string, JsonData>> enumerator)
        {
            list_enumerator = enumerator;
        }
        
        public object Current {
            // Returns a boxed DictionaryEntry that is built anew on every read.
            get { return Entry; }
        }
        
        public DictionaryEntry Entry {
            get {
                KeyValuePair<string, JsonData> curr =
                    list_enumerator.Current;
                return new DictionaryEntry (curr.Key, curr.Value);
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
}
