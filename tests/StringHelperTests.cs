/*
 * Checks the string helpers by their exact output: quoting, newline lists and space joins, paths
 * of scene objects, the InString form of each kind of value, prefix and suffix checks, escape
 * handling, and the url that WWWHelper builds from a Uri.
 */
using System;
using UnityEngine;
using Xunit;

namespace TordeRel.Tests
{
    public class StringHelperTests
    {
        class SomeComponent : MonoBehaviour
        {
        }

        [Fact]
        public void QuotesListsAndJoins()
        {
            Assert.Equal("\"a\"", "a".Quoted());
            Assert.Equal("\"3\"", 3.Quoted());
            // Each item ends in a newline, the last one too, whereas Stringify joins with single
            // spaces and adds nothing after.
            Assert.Equal("a\nb\n", new[] { "a", "b" }.List());
            Assert.Equal("\"a\"\n\"b\"\n", new[] { "a", "b" }.QuotedList());
            Assert.Equal("1 2 3", new[] { 1, 2, 3 }.Stringify());
        }

        [Fact]
        public void PathsAndInString()
        {
            var root = new GameObject("Root");
            var child = new GameObject("Child");
            child.transform.parent = root.transform;
            var component = child.AddComponent<SomeComponent>();

            Assert.Equal("Root/Child", child.transform.Path());
            Assert.Equal("Root/Child", child.Path());
            // A component's path is its GameObject's path, followed by a dot and the type name.
            Assert.Equal("Root/Child.SomeComponent", component.Path());

            // InString gives NULL for null, the quoted list for an array, the path for scene
            // objects and quoted text for anything else.
            Assert.Equal("NULL", ((object)null).InString());
            Assert.Equal("\"a\"\n", new[] { "a" }.InString());
            Assert.Equal("Root/Child.SomeComponent", component.InString());
            Assert.Equal("Root", root.InString());
            Assert.Equal("\"4\"", 4.InString());
        }

        [Fact]
        public void StartsAndEndsWithFast()
        {
            Assert.True("Assets/Scenes".StartsWithFast("Assets"));
            Assert.False("Assets/Scenes".StartsWithFast("Scenes"));
            Assert.False("a".StartsWithFast("ab"));
            Assert.True("Assets/Scenes".EndsWithFast("Scenes"));
            Assert.False("Assets/Scenes".EndsWithFast("Assets"));
            Assert.False("b".EndsWithFast("ab"));
        }

        [Fact]
        public void Unescape()
        {
            Assert.Equal("a\nb\tc\"d\\e", @"a\nb\tc\""d\\e".Unescape());
            Assert.Equal(@"a\qb", @"a\qb".Unescape());
            // An unknown escape is kept as written and later escapes are still read; a lone
            // trailing backslash is kept too.
            Assert.Equal("a\\q\n", @"a\q\n".Unescape());
            Assert.Equal(@"ab\", @"ab\".Unescape());
            Assert.Equal("plain", "plain".Unescape());
            Assert.Null(((string)null).Unescape());
        }

        [Fact]
        public void WWWFromUri()
        {
            // A UNC path becomes a file url with four slashes and forward slashes throughout.
            Assert.Equal("file:////server/share/file.txt", WWWHelper.FromUri(new Uri(@"\\server\share\file.txt")).url);
            Assert.Equal("http://example.com/a?b=1", WWWHelper.FromUri(new Uri("http://example.com/a?b=1")).url);
        }
    }
}
