/*
 * Logs any number of values to the Unity console, one per line, expanding lists, arrays and
 * dictionaries. StringRep picks a format by runtime type, and collection elements go back through
 * StringRep via ToStringList, so nested collections expand too. Dictionary keys and values are
 * converted separately and then zipped by position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Util
{
    public static class Debugging
    {
        private static List<string> ToStringList(this System.Collections.ICollection collection)
        {
            List<string> list = new List<string>();
            foreach (var item in collection)
            {
                list.Add(StringRep(item));
            }

            return list;
        }

        /// <summary>
        /// Pairs entries by position, relying on Keys and Values enumerating in matching order.
        /// </summary>
        private static List<string> MergeSerializedDict(List<string> keys, List<string> values)
        {
            List<string> result = new List<string>();
            for (int i = 0; i < keys.Count; i++)
            {
                result.Add($"{keys[i]}: {values[i]}");
            }

            return result;
        }
        public static void Print(params object[] objects)
        {
            string msg = "";
            foreach (object item in objects)
            {
                msg += StringRep(item);
                msg += "\n";
            }

            Debug.Log(msg);
        }

        private static string StringRep(object o)
        {
            string msg = "";
            if (o == null)
            {
                msg = "null";
            }
            else if (o is System.Collections.IList && o.GetType().IsGenericType)
            {
                // Only generic lists reach here; arrays are not generic types, so they fall to the
                // Array case.
                var l = o as System.Collections.IList;
                msg = "List<";
                // The element type comes from the first item, e.g. a List<int> of 1 and 2 prints
                // List<System.Int32>: (1, 2); an empty list or a null first item shows "?".
                msg += l == null ? "null>" : $"{(l.Count > 0 && l[0] != null ? l[0].GetType().ToString() : "?")}>: ({string.Join<string>(", ", l.ToStringList())})";
            }
            else if (o is System.Array)
            {
                var a = o as System.Array;
                msg = "Array<";
                msg += a == null ? "null>" : $"{(a.Length > 0 && a.GetValue(0) != null ? a.GetValue(0).GetType().ToString() : "?")}>: [{string.Join<string>(", ", a.ToStringList())}]";
            }
            else if (o is System.Collections.IDictionary)
            {
                var d = o as System.Collections.IDictionary;
                msg = "Dictionary<";
                msg += d == null ? "null>" : $"{string.Join<Type>(", ", d.GetType().GetGenericArguments())}>: ({string.Join<string>(", ", MergeSerializedDict(d.Keys.ToStringList(), d.Values.ToStringList()))})";
            }
            else
            {
                msg = o.ToString();
            }

            return msg;
        }
    }
}
