using System;
using UnityEngine;
using Xunit;

namespace TordeRel.Tests
{
    public class PlatformHelperTests : IDisposable
    {
        public void Dispose()
        {
            Application.platform = RuntimePlatform.LinuxPlayer;
        }

        [Fact]
        public void GetPlatformMapsRuntimePlatforms()
        {
            // Both editors, on macOS and on Linux, map to Editor, while player platforms keep a
            // value of their own.
            Assert.Equal(PlatformHelper.Platform.Editor, PlatformHelper.GetPlatform(RuntimePlatform.OSXEditor));
            Assert.Equal(PlatformHelper.Platform.Editor, PlatformHelper.GetPlatform(RuntimePlatform.LinuxEditor));
            Assert.Equal(PlatformHelper.Platform.PS4, PlatformHelper.GetPlatform(RuntimePlatform.PS4));
            Assert.Equal(PlatformHelper.Platform.Ios, PlatformHelper.GetPlatform(RuntimePlatform.IPhonePlayer));
            Assert.Equal(PlatformHelper.Platform.WSA, PlatformHelper.GetPlatform(RuntimePlatform.WSAPlayerARM));
            Assert.Equal(PlatformHelper.Platform.XBoxOne, PlatformHelper.GetPlatform(RuntimePlatform.XboxOne));
            Assert.Equal(PlatformHelper.Platform.Linux, PlatformHelper.GetPlatform());

            Application.platform = RuntimePlatform.WebGLPlayer;
            Assert.Equal(PlatformHelper.Platform.WebGL, PlatformHelper.GetPlatform());
        }

        [Fact]
        public void GetPlatformOfAnUnmappedOneLogsAndThrows()
        {
            // -1 is not a named RuntimePlatform; the expected log is captured by wrapping the
            // whole Assert.Throws in ConsoleLog.Of.
            var log = ConsoleLog.Of(() => Assert.Throws<NotImplementedException>(() => PlatformHelper.GetPlatform((RuntimePlatform)(-1))));

            Assert.Contains("-1 is not mapped", log);
        }

        [Fact]
        public void ChecksFollowTheRunningPlatform()
        {
            Assert.True(PlatformHelper.IsPlatformWithMouse());
            Assert.False(PlatformHelper.IsMobilePlatform());
            Assert.False(PlatformHelper.IsEditorPlatform());

            // Android counts as mobile with a touch pad and no mouse; the Linux editor below has
            // no touch pad.
            Application.platform = RuntimePlatform.Android;
            Assert.False(PlatformHelper.IsPlatformWithMouse());
            Assert.True(PlatformHelper.IsPlatformWithTouchPad());
            Assert.True(PlatformHelper.IsMobilePlatform());

            Application.platform = RuntimePlatform.LinuxEditor;
            Assert.True(PlatformHelper.IsEditorPlatform());
            Assert.False(PlatformHelper.IsPlatformWithTouchPad());
        }

        [Fact]
        public void PlatformListAndBuildTarget()
        {
            var platforms = PlatformHelper.PlatfomStrings();

            Assert.Equal(13, platforms.Count);
            Assert.Equal(PlatformHelper.Platform.WSA, platforms[12]);
            Assert.Equal(PlatformHelper.Platform.Linux, PlatformHelper.GetBuildTargetPlatform());
        }
    }
}
