/*
 * Compares two values of the same generic type. Reference types go to object.Equals; value types
 * go to a per-type comparer delegate chosen once by reflection and cached. The first call for a
 * value type tries, in a fixed order, nullable handling, the primitive overloads at the bottom of
 * the class, enum hash comparison, a static Equals on the type, its == operator, and finally a
 * hash-then-Equals fallback. The chosen delegate is stored in the shared dictionary, so later
 * calls cost one lookup and one delegate call.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using TordeRel.WinRT;
using UnityEngine;

namespace TordeRel
{
    /// <summary>
    /// Provides Equals using quick comparers (i.e. without boxing).
    /// </summary>
    public static class GenericEqualityComparer
    {
        /// <summary>
        /// Keyed by the closed type T; each value is a Compare&lt;T&gt; for that same T, which is
        /// why the cast after lookup succeeds.
        /// </summary>
        static readonly Dictionary<Type, Delegate> comparers = new Dictionary<Type, Delegate>();

        /// <summary>
        /// Shape every cached comparer has, so the primitive overloads and static Equals or
        /// op_Equality methods taking two T can be bound to it directly.
        /// </summary>
        delegate bool Compare<T>(T a, T b);

        public static bool Equals<T>(T a, T b)
        {
            var type = typeof(T);

            // Reference types never touch the cache.
            if (!WinRTHelper.IsValueType(type))
                return object.Equals(a, b);

            Delegate deleg;

            if (comparers.TryGetValue(type, out deleg))
                return ((Compare<T>)deleg)(a, b);

            // Non-null only for Nullable<X>; then X decides the strategy, but method lookups still
            // use the nullable type, e.g. int? looks for Equals(int?, int?).
            var nullableType = Nullable.GetUnderlyingType(type);

            if (nullableType != null)
            {
                if (WinRTHelper.IsPrimitive(nullableType))
                {
                    // Asks for a public static Equals on this class with the nullable type as both
                    // parameter types; the bool? to decimal? overloads below are the candidates.
                    var methodInfo = WinRTHelper.GetMethod(typeof(GenericEqualityComparer), "Equals", BindingFlags.Public | BindingFlags.Static, type, type);

                    if (methodInfo == null)
                        throw new NotImplementedException("Equals for nullable Primitive not implemented. DO IT NOW!");

                    var comparer = (Compare<T>)WinRTHelper.CreateDelegate(typeof(Compare<T>), methodInfo);
                    comparers[type] = comparer;

                    return comparer(a, b);
                }

                if (WinRTHelper.IsEnum(nullableType))
                {
                    // Enums of at most four bytes are compared by hash code alone; wider ones,
                    // such as a long-based enum, get a hash check followed by Equals.
                    if (Marshal.SizeOf(Enum.GetUnderlyingType(nullableType)) <= 4)
                    {
                        comparers[type] = new Compare<T>(NullableEnumEquals);
                        return NullableEnumEquals(a, b);
                    }

                    comparers[type] = new Compare<T>(NullableValueTypeEquals);
                    return NullableValueTypeEquals(a, b);
                }

                // The flags include FlattenHierarchy, which in reflection admits public static
                // members of base types; only a bool-returning method is accepted, else the
                // nullable fallback is cached.
                var equalsMethod = WinRTHelper.GetMethod(nullableType, "Equals", BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy, type, type);

                if (equalsMethod != null
                    && equalsMethod.ReturnType == typeof(bool))
                {
                    var comparer = (Compare<T>)WinRTHelper.CreateDelegate(typeof(Compare<T>), equalsMethod);
                    comparers[type] = comparer;

                    return comparer(a, b);
                }
                
                comparers[type] = new Compare<T>(NullableValueTypeEquals);
                return NullableValueTypeEquals(a, b);
            }


            // Non-nullable primitives bind to the matching overload below, e.g. int to Equals(int,
            // int); a primitive with no overload here throws NotImplementedException.
            if (WinRTHelper.IsPrimitive(type))
            {
                var methodInfo = WinRTHelper.GetMethod(typeof(GenericEqualityComparer), "Equals", BindingFlags.Public | BindingFlags.Static, type, type);

                if (methodInfo == null)
                    throw new NotImplementedException("Equals for Primitive not implemented. DO IT NOW!");
                
                var comparer = (Compare<T>)WinRTHelper.CreateDelegate(typeof(Compare<T>), methodInfo);
                comparers[type] = comparer;

                return comparer(a, b);
            }

            if (WinRTHelper.IsEnum(type))
            {
                if (Marshal.SizeOf(Enum.GetUnderlyingType(type)) <= 4)
                {
                    comparers[type] = new Compare<T>(EnumEquals);
                    return EnumEquals(a, b);
                }

                comparers[type] = new Compare<T>(ValueTypeEquals);
                return ValueTypeEquals(a, b);
            }

            {
                var equalsMethod = WinRTHelper.GetMethod(type, "Equals", BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy, type, type);

                if (equalsMethod != null
                    && equalsMethod.ReturnType == typeof(bool))
                {
                    var comparer = (Compare<T>)WinRTHelper.CreateDelegate(typeof(Compare<T>), equalsMethod);
                    comparers[type] = comparer;

                    return comparer(a, b);
                }
            }

            {
                // op_Equality is the compiled name of a user-defined == operator, tried only when
                // no bool-returning static Equals was found.
                var equalsMethod = WinRTHelper.GetMethod(type, "op_Equality", BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy, type, type);

                if (equalsMethod != null
                    && equalsMethod.ReturnType == typeof(bool))
                {
                    var comparer = (Compare<T>)WinRTHelper.CreateDelegate(typeof(Compare<T>), equalsMethod);
                    comparers[type] = comparer;

                    return comparer(a, b);
                }
            }

            // Last resort for structs with neither method; cached like the rest so the search runs
            // once per type.
            comparers[type] = new Compare<T>(ValueTypeEquals);
            return ValueTypeEquals(a, b);
        }

        static bool ValueTypeEquals<T>(T a, T b)
        {
            // Unequal hash codes mean unequal values under the usual hashing contract, so Equals
            // only runs when the hashes match.
            if (a.GetHashCode() != b.GetHashCode())
                return false;

            return a.Equals(b);
        }

        static bool NullableValueTypeEquals<T>(T a, T b)
        {
            // For a nullable type, a == null tests for no value: two empty values are equal, one
            // empty and one set are not.
            if (a == null)
                return b == null;

            if (b == null)
                return false;

            if (a.GetHashCode() != b.GetHashCode())
                return false;

            return a.Equals(b);
        }

        static bool EnumEquals<T>(T a, T b)
        {
            // Treats equal hash codes as equal values; chosen only for enums whose underlying type
            // is four bytes or less.
            return a.GetHashCode() == b.GetHashCode();
        }

        static bool NullableEnumEquals<T>(T a, T b)
        {
            if (a == null)
                return b == null;

            if (b == null)
                return false;

            return a.GetHashCode() == b.GetHashCode();
        }

        /// <summary>
        /// Targets of the reflection lookups above, one plain and one nullable overload per
        /// primitive; == on nullables is true when both are null or both hold equal values.
        /// </summary>
        public static bool Equals(bool a, bool b)
        {
            return a == b;
        }

        public static bool Equals(bool? a, bool? b)
        {
            return a == b;
        }
        
        public static bool Equals(byte a, byte b)
        {
            return a == b;
        }
        
        public static bool Equals(byte? a, byte? b)
        {
            return a == b;
        }
        
        public static bool Equals(sbyte a, sbyte b)
        {
            return a == b;
        }
        
        public static bool Equals(sbyte? a, sbyte? b)
        {
            return a == b;
        }
        
        public static bool Equals(char a, char b)
        {
            return a == b;
        }
        
        public static bool Equals(char? a, char? b)
        {
            return a == b;
        }

        public static bool Equals(short a, short b)
        {
            return a == b;
        }
        
        public static bool Equals(short? a, short? b)
        {
            return a == b;
        }
        
        public static bool Equals(ushort a, ushort b)
        {
            return a == b;
        }
        
        public static bool Equals(ushort? a, ushort? b)
        {
            return a == b;
        }
        
        public static bool Equals(int a, int b)
        {
            return a == b;
        }
        
        public static bool Equals(int? a, int? b)
        {
            return a == b;
        }

        public static bool Equals(uint a, uint b)
        {
            return a == b;
        }

        public static bool Equals(uint? a, uint? b)
        {
            return a == b;
        }
        
        public static bool Equals(long a, long b)
        {
            return a == b;
        }
        
        public static bool Equals(long? a, long? b)
        {
            return a == b;
        }
        
        public static bool Equals(ulong a, ulong b)
        {
            return a == b;
        }
        
        public static bool Equals(ulong? a, ulong? b)
        {
            return a == b;
        }
        
        public static bool Equals(float a, float b)
        {
            return a == b;
        }
        
        public static bool Equals(float? a, float? b)
        {
            return a == b;
        }
        
        public static bool Equals(double a, double b)
        {
            return a == b;
        }
        
        public static bool Equals(double? a, double? b)
        {
            return a == b;
        }
        
        public static bool Equals(decimal a, decimal b)
        {
            return a == b;
        }
        
        public static bool Equals(decimal? a, decimal? b)
        {
            return a == b;
        }

    }
}
