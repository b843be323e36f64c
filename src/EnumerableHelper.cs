/*
 * Extension methods that pick a random element from a sequence, detect duplicates and find the
 * index of the first match. Each random overload without a Random argument forwards to its twin
 * with one shared Random. The predicate overloads filter with Where before picking, so all random
 * picks end in the two array-based methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace TordeRel
{
    public static class EnumerableHelper
    {
        /// <summary>
        /// Shared generator for every overload that is not given its own Random.
        /// </summary>
        static System.Random random = new System.Random();

        public static T TakeRandom<T>(this IEnumerable<T> enumerable)
        {
            return enumerable.TakeRandom(random);
        }

        public static T TakeRandom<T>(this IEnumerable<T> enumerable, System.Random random)
        {
            // Materialises the sequence so its length is known and one index can be drawn; the
            // whole source is enumerated on every call.
            var array = enumerable.ToArray();

            if (array.Length == 0)
            {
                throw new InvalidOperationException("Enumeration object is empty");
            }

            // Next's upper bound is exclusive, so with 4 elements the index is 0 to 3.
            return array[random.Next(0, array.Length)];
        }


        public static T TakeRandomOrDefault<T>(this IEnumerable<T> enumerable)
        {
            return enumerable.TakeRandomOrDefault(random);
        }

        public static T TakeRandomOrDefault<T>(this IEnumerable<T> enumerable, System.Random random)
        {
            var array = enumerable.ToArray();

            if (array.Length == 0)
            {
                // An empty source, or one where no element passes the predicate, yields default(T)
                // instead of throwing.
                return default(T);
            }

            return array[random.Next(0, array.Length)];
        }

        public static T TakeRandom<T>(this IEnumerable<T> enumerable, Func<T,bool> predicate)
        {
            return enumerable.TakeRandom(predicate, random);
        }


        public static T TakeRandom<T>(this IEnumerable<T> enumerable, Func<T, bool> predicate, System.Random random)
        {
            // When nothing matches, the filtered sequence is empty and the inner call throws
            // InvalidOperationException.
            return enumerable.Where(predicate).TakeRandom(random);
        }


        public static T TakeRandomOrDefault<T>(this IEnumerable<T> enumerable, Func<T, bool> predicate)
        {
            return enumerable.TakeRandomOrDefault(predicate, random);
        }


        public static T TakeRandomOrDefault<T>(this IEnumerable<T> enumerable, Func<T, bool> predicate, System.Random random)
        {
            return enumerable.Where(predicate).TakeRandomOrDefault(random);
        }


        public static bool HasDuplicates<T>(this IEnumerable<T> enumerable)
        {
            return enumerable.HasDuplicates(EqualityComparer<T>.Default);
        }

        public static bool HasDuplicates<T>(this IEnumerable<T> enumerable, IEqualityComparer<T> comparer)
        {
            if (enumerable == null)
                throw new ArgumentNullException("enumerable");

            if (comparer == null)
                throw new ArgumentNullException("comparer");

            var set = new HashSet<T>(comparer);

            foreach (T t in enumerable)
            {
                // HashSet.Add returns false for an element already present under the comparer, so
                // enumeration stops at the first repeat: [1,2,1,3] returns true after reading
                // three items.
                if (!set.Add(t))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Returns the zero-based position of the first item the predicate accepts, or -1 if none
        /// does.
        /// </summary>
        public static int IndexOf<T>(this IEnumerable<T> enumerable, Predicate<T> predicate)
        {
            var index = 0;

            foreach (var item in enumerable)
            {
                if (predicate.Invoke(item))
                {
                    return index;
                }

                index++;
            }

            return -1;
        }


        public static int IndexOf<T>(this IEnumerable<T> enumerable, Predicate<T> predicate, out T t)
        {
            var index = 0;

            foreach (var item in enumerable)
            {
                if (predicate.Invoke(item))
                {
                    t = item;
                    return index;
                }

                index++;
            }

            // The out value must be assigned on every path, so a miss gives default(T) alongside
            // -1.
            t = default(T);
            return -1;
        }
    }
}
