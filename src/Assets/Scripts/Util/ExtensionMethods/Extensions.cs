/*
 * Small helpers that clamp a float from below in place, drop a vector's vertical axis, and trim or
 * slice strings.
 */
using System;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;

namespace Util.ExtensionMethods
{
    public static class Extensions
    {
        public static void Above(this ref float flt, float min)
        {
            if (flt <= min)
            {
                flt = min;
            }
        }

        public static Vector2 RemoveY(this Vector3 vctr)
        {
            // Keeps x and z, so (1, 2, 3) becomes (1, 3).
            return new Vector2(vctr.x, vctr.z);
        }

        public static string Truncate(this string text, int maxLength)
        {
            if (text.Length > maxLength)
            {
                text = text.Substring(0, maxLength);
            }

            return text;
        }

        public static string RemoveSubstring(this string text, string substring)
        {
            if (text.Contains(substring))
            {
                text = text.Replace(substring, "");
            }

            return text;
        }

        public static string GetFinalSection(this string text)
        {
            // With no dot, LastIndexOf gives -1, so the whole string returns; "a.b.c" gives "c".
            return text.Substring(text.LastIndexOf(".") + 1);
        }
    }
}
