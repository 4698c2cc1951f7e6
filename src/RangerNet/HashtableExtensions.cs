/*
 * Helpers for the custom property tables of rooms and players: Merge copies every entry of one
 * table into another, StripToStringKeys makes a new Hashtable holding only the string keys (empty
 * for null), and StripKeysWithNullValues removes the entries whose value is null.
 */
using System.Collections;
using System.Collections.Generic;

namespace RangerNet
{
    public static class HashtableExtensions
    {
        public static void Merge(this IDictionary target, IDictionary addHash)
        {
            if (target == null || addHash == null)
            {
                return;
            }
            foreach (object key in addHash.Keys)
            {
                target[key] = addHash[key];
            }
        }

        public static IDictionary StripToStringKeys(this IDictionary original)
        {
            Hashtable target = new Hashtable();
            if (original != null)
            {
                foreach (DictionaryEntry entry in original)
                {
                    if (entry.Key is string)
                    {
                        target[entry.Key] = entry.Value;
                    }
                }
            }
            return target;
        }

        public static void StripKeysWithNullValues(this IDictionary original)
        {
            List<object> keys = new List<object>();
            foreach (DictionaryEntry entry in original)
            {
                if (entry.Value == null)
                {
                    keys.Add(entry.Key);
                }
            }
            foreach (object key in keys)
            {
                original.Remove(key);
            }
        }
    }
}
