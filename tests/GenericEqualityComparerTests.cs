/*
 * Checks GenericEqualityComparer.Equals on int, nullable int and enum values, enums backed by
 * long, structs with and without their own == operator, strings and nulls.
 */
using UnityEngine;
using Xunit;

namespace TordeRel.Tests
{
    public class GenericEqualityComparerTests
    {
        enum Colour
        {
            Red,
            Green
        }

        /// <summary>
        /// Backed by long and reaching long.MaxValue, to cover enums wider than int.
        /// </summary>
        enum Big : long
        {
            Small = 1,
            Huge = long.MaxValue
        }

        /// <summary>
        /// A struct with no == operator, unlike the stub's Vector3, so both kinds of struct are
        /// covered.
        /// </summary>
        struct Plain
        {
            public int value;
        }

        [Fact]
        public void PrimitivesAndEnums()
        {
            Assert.True(GenericEqualityComparer.Equals<int>(3, 3));
            Assert.False(GenericEqualityComparer.Equals<int>(3, 4));
            Assert.False(GenericEqualityComparer.Equals<int?>(3, null));
            Assert.True(GenericEqualityComparer.Equals<int?>(3, 3));
            Assert.True(GenericEqualityComparer.Equals(Colour.Green, Colour.Green));
            Assert.False(GenericEqualityComparer.Equals(Colour.Red, Colour.Green));
            Assert.True(GenericEqualityComparer.Equals(Big.Huge, Big.Huge));
            Assert.False(GenericEqualityComparer.Equals(Big.Small, Big.Huge));
            // Two null nullable enums count as equal; a null and a value do not.
            Assert.True(GenericEqualityComparer.Equals<Colour?>(null, null));
            Assert.False(GenericEqualityComparer.Equals<Colour?>(Colour.Red, null));
            Assert.False(GenericEqualityComparer.Equals<Colour?>(Colour.Red, Colour.Green));
            Assert.True(GenericEqualityComparer.Equals<Colour?>(Colour.Red, Colour.Red));
        }

        [Fact]
        public void StructsAndReferences()
        {
            Assert.True(GenericEqualityComparer.Equals(new Vector3 { x = 1 }, new Vector3 { x = 1 }));
            Assert.False(GenericEqualityComparer.Equals(new Vector3 { x = 1 }, new Vector3 { y = 1 }));
            Assert.True(GenericEqualityComparer.Equals(new Plain { value = 2 }, new Plain { value = 2 }));
            Assert.False(GenericEqualityComparer.Equals(new Plain { value = 2 }, new Plain { value = 5 }));
            // The ToString call makes the concatenation run at run time, giving a second string
            // object that is equal in value to the literal.
            Assert.True(GenericEqualityComparer.Equals("ab", "a" + "b".ToString()));
            Assert.False(GenericEqualityComparer.Equals<object>("ab", null));
        }
    }
}
