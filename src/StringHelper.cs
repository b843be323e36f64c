/*
 * Extension methods that turn strings, sequences and scene objects into readable text, plus
 * character-by-character prefix and suffix tests and backslash unescaping. InString picks a
 * formatter by runtime type, drawing on the quoting, list and hierarchy-path helpers. Stringify
 * and the StringBuilder Append overload share one separator loop. Unescape replaces a small fixed
 * set of escapes through a lookup table.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using System.Linq;

namespace TordeRel
{
    public static class StringHelper
    {
        public static string Quoted(this string s)
        {
            return "\"" + s + "\"";
        }

        public static string Quoted(this object o)
        {
            return o.ToString().Quoted();
        }

        public static string List(this IEnumerable<string> strings)
        {
            // Every string, the last included, is followed by a newline: a and b give a, newline,
            // b, newline; an empty sequence gives an empty string.
            return strings.Aggregate("", (aggregate, s) => aggregate += s + "\n");
        }

        public static string QuotedList(this IEnumerable<string> strings)
        {
            return strings.Aggregate("", (aggregate, s) => aggregate += s.Quoted() + "\n");
        }

        public static string Path(this Component cmp)
        {
            // Adds the component's runtime type name after the object path, e.g.
            // Root/Child.Rigidbody.
            return cmp.transform.Path() + "." + cmp.GetType().Name;
        }

        public static string Path(this GameObject go)
        {
            return go.transform.Path();
        }

        /// <summary>
        /// Walks parents up to the root, prepending each name with a slash, so a leaf under Child
        /// under Root gives Root/Child/Leaf.
        /// </summary>
        public static string Path(this Transform transform)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            sb.Append(transform.name);

            while (transform.parent != null)
            {
                transform = transform.parent;

                sb.Insert(0,transform.name + "/");
            }
            return sb.ToString();
        }

        public static string InString(this object o)
        {
            if (o == null)
            {
                return "NULL";
            }

            // Checks run in order: a string sequence is listed quoted, one per line, before the
            // generic fallback that quotes ToString().
            if (o is IEnumerable<string>)
            {
                return (o as IEnumerable<string>).QuotedList();
            }

            if (o is Component)
            {
                return (o as Component).Path();
            }

            if (o is GameObject)
            {
                return (o as GameObject).transform.Path();
            }

            return o.Quoted();
        }

        public static bool StartsWithFast(this string str, string prefix)
        {
            // A longer prefix cannot match, and this keeps the loop inside str; characters are
            // compared one by one with no culture rules.
            if (prefix.Length > str.Length)
            {
                return false;
            }

            for (int i = 0; i < prefix.Length; ++i)
            {
                if (str[i] != prefix[i])
                {
                    return false;
                }
            }

            return true;
        }

        public static bool EndsWithFast(this string str, string postfix)
        {
            if (postfix.Length > str.Length)
            {
                return false;
            }
            // Indexes count back from the ends, so i = 0 compares the two final characters.
            int strOffset = str.Length - 1;
            int postfixOffset = postfix.Length - 1;
            for (int i = 0; i < postfix.Length; ++i)
            {
                if (str[strOffset - i] != postfix[postfixOffset - i])
                {
                    return false;
                }
            }

            return true;
        }

        public static string Stringify<T>(this IEnumerable<T> source, string seperator = " ")
        {
            return source.Stringify(seperator, (b, a) => b.Append(a));
        }

        public static string Stringify<T>(this IEnumerable<T> source, string seperator, System.Action<StringBuilder, T> aggregate)
        {
            return new System.Text.StringBuilder().Append(source, seperator, aggregate).ToString();
        }

        public static StringBuilder Append<T>(this StringBuilder builder, IEnumerable<T> source, string seperator,
                                              System.Action<StringBuilder, T> aggregate)
        {
            bool first = true;

            foreach (var item in source)
            {
                // The separator goes only between items, so 1, 2, 3 with a comma separator gives
                // 1,2,3 and an empty sequence gives an empty string.
                if (first == false)
                {
                    builder.Append(seperator);
                }
                first = false;
                
                aggregate(builder, item);
            }

            return builder;
        }


        /// <summary>
        /// Maps the character after a backslash to the character it stands for; any other follower
        /// leaves the backslash and that character as written.
        /// </summary>
        static Dictionary<char, char> _escapeLookUp = new Dictionary<char, char>()
            {
                {'\\', '\\'},
                {'n', '\n'},
                {'t', '\t'},
                {'"', '"'},
            };

        public static string Unescape(this string str)
        {
            if (str == null)
            {
                return null;
            }

            var findIndex = 0;

            var escapeStartIndex = str.IndexOf('\\', findIndex);

            var restOffset = 0;

            if (escapeStartIndex < 0)
            {
                return str;
            }


            var builder = new StringBuilder();

            // restOffset marks the start of text not yet copied; findIndex marks where the next
            // backslash search begins.
            while (findIndex < str.Length && escapeStartIndex >= 0)
            {
                // check if available
                if (escapeStartIndex + 1 < str.Length)
                {
                    char unescaped;

                    if (_escapeLookUp.TryGetValue(str[escapeStartIndex + 1], out unescaped))
                    {
                        builder.Append(str, restOffset, escapeStartIndex - restOffset);
                        builder.Append(unescaped);

                        // Skipping both characters keeps an escaped backslash from starting
                        // another escape: backslash, backslash, n becomes a backslash followed by
                        // n, not a newline.
                        findIndex = escapeStartIndex + 2;


                        restOffset = escapeStartIndex + 2;
                        escapeStartIndex = str.IndexOf('\\', findIndex);
                        continue;
                    }
                }

                // An unknown escape, or a backslash at the very end, is stepped over and left in
                // the uncopied text.
                findIndex = escapeStartIndex + 1;
                escapeStartIndex = str.IndexOf('\\', findIndex);
            }

            // Still zero only if no escape was replaced, so the input is returned unchanged.
            if (restOffset == 0)
            {
                return str;
            }

            if (restOffset < str.Length)
            {
                // Copies the text after the last replaced escape.
                builder.Append(str, restOffset, str.Length - restOffset);
            }

            return builder.ToString();
        }
    }
}
