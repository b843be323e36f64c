using UnityEngine;
using Xunit;

namespace TordeRel.Tests
{
    /// <summary>
    /// Plays the engine for the one FrameRateController that Instance keeps: time only moves forward.
    /// </summary>
    public class FrameRateControllerTests
    {
        /// <summary>
        /// The field is static so that the controller created for the first test is reused by later
        /// ones, even though each test gets a new class instance.
        /// </summary>
        static FrameRateController _controller;

        public FrameRateControllerTests()
        {
            Input.anyKey = false;
            Input.touchCount = 0;
            Input.mouseScrollDelta = Vector2.zero;
            QualitySettings.vSyncCount = 0;
            Application.platform = RuntimePlatform.LinuxPlayer;

            // Only the first test creates it; both windows are 1 s, so the 2 s of Frame() outlasts
            // either.
            if (_controller == null)
            {
                _controller = new GameObject("FrameRate").AddComponent<FrameRateController>();
                _controller.highFPSSecondsAtStart = 1f;
                _controller.keepHighFPSForSeconds = 1f;
            }

            _controller.vsyncMode = FrameRateController.VSyncMode.UseSecondBlankForLowFPS;
            _controller.mouseMoveRequestsHighFPS = false;
        }

        /// <summary>
        /// vSyncCount is set before Start because the tests expect the count in place at Start to
        /// return whenever high FPS is on.
        /// </summary>
        static void Start(int vSyncCount)
        {
            QualitySettings.vSyncCount = vSyncCount;
            _controller.SendMessage("Start");
        }

        static void Frame(float gameSeconds, float realSeconds)
        {
            Time.time += gameSeconds;
            Time.realtimeSinceStartup += realSeconds;
            _controller.SendMessage("Update");
        }

        static void Frame()
        {
            Frame(2f, 2f);
        }

        [Fact]
        public void HighAtStartLowWhenIdleHighAfterAKey()
        {
            Start(0);
            Assert.True(FrameRateController.isHighFPS);
            Assert.Equal(60, Application.targetFrameRate);

            Frame(0.5f, 0.5f);
            Assert.True(FrameRateController.isHighFPS);

            // The start window is 1 s: 0.5 s in it still holds, and after a further 0.6 s (1.1 s
            // in total) it has lapsed and the target drops from 60 to 30.
            Frame(0.6f, 0.6f);
            Assert.False(FrameRateController.isHighFPS);
            Assert.Equal(30, Application.targetFrameRate);

            Input.anyKey = true;
            Frame(0.1f, 0.1f);
            Input.anyKey = false;
            // Game time stands still while real time moves 0.8 s, which is inside the 1 s keep
            // window; a further 0.3 s (1.1 s since the key) ends it, so this window follows real
            // time.
            Frame(0f, 0.8f);
            Assert.True(FrameRateController.isHighFPS);
            Assert.Equal(60, Application.targetFrameRate);

            Frame(0f, 0.3f);
            Assert.False(FrameRateController.isHighFPS);
        }

        [Fact]
        public void RequestsHoldHighUntilEndedAndAnUnmatchedEndCountsNothing()
        {
            Start(0);
            // The end without a begin is logged, read back from the console and leaves the count
            // at zero, so the two begins below need two ends.
            var log = ConsoleLog.Of(FrameRateController.EndRequestHighFPS);

            Assert.Contains("EndRequestHighFPS() without prior BeginRequestHighFPS()", log);

            FrameRateController.BeginRequestHighFPS();
            FrameRateController.BeginRequestHighFPS();
            Frame();
            FrameRateController.EndRequestHighFPS();
            Frame();
            Assert.True(FrameRateController.isHighFPS);

            FrameRateController.EndRequestHighFPS();
            Frame();
            Assert.False(FrameRateController.isHighFPS);
        }

        [Fact]
        public void TimedRequestsFollowTheirClock()
        {
            Start(0);
            Frame();
            FrameRateController.RequestHighFPSForSeconds(1f);
            // RequestHighFPSForSeconds runs on game time, so 2 s of real time alone keeps it high;
            // the realtime form below works the other way round.
            Frame(0f, 2f);
            Assert.True(FrameRateController.isHighFPS);
            Frame(2f, 0f);
            Assert.False(FrameRateController.isHighFPS);

            FrameRateController.RequestHighFPSForSecondsRealtime(1f);
            Frame(2f, 0f);
            Assert.True(FrameRateController.isHighFPS);
            Frame(0f, 2f);
            Assert.False(FrameRateController.isHighFPS);
        }

        [Fact]
        public void TouchScrollAndMouseMoveAsInput()
        {
            Start(0);
            Frame();
            Input.touchCount = 1;
            Frame(0.1f, 0.1f);
            Assert.True(FrameRateController.isHighFPS);

            Input.touchCount = 0;
            Frame();
            Input.mouseScrollDelta = new Vector2 { y = 1f };
            Frame(0.1f, 0.1f);
            Assert.True(FrameRateController.isHighFPS);

            Input.mouseScrollDelta = Vector2.zero;
            Frame();
            // The mouse moves by one from wherever it was, so its position differs from the last
            // frame whatever earlier tests left; with mouseMoveRequestsHighFPS off, the move is
            // ignored.
            Input.mousePosition = new Vector3 { x = Input.mousePosition.x + 1f };
            Frame(0.1f, 0.1f);
            Assert.False(FrameRateController.isHighFPS);

            _controller.mouseMoveRequestsHighFPS = true;
            Input.mousePosition = new Vector3 { x = Input.mousePosition.x + 1f };
            Frame(0.1f, 0.1f);
            Assert.True(FrameRateController.isHighFPS);
        }

        [Fact]
        public void VSyncModes()
        {
            // Zero here shows that UseSecondBlankForLowFPS changes only vSyncCount: from a
            // starting 1 it goes to 2 when low and back to 1 when high.
            Application.targetFrameRate = 0;
            Start(1);
            Frame();
            Assert.Equal(2, QualitySettings.vSyncCount);
            Input.anyKey = true;
            Frame(0.1f, 0.1f);
            Assert.Equal(1, QualitySettings.vSyncCount);
            Assert.Equal(0, Application.targetFrameRate);

            _controller.vsyncMode = FrameRateController.VSyncMode.DisableVSyncForLowFPS;
            Input.anyKey = false;
            Start(1);
            Frame();
            Assert.Equal(0, QualitySettings.vSyncCount);
            Assert.Equal(30, Application.targetFrameRate);
            Input.anyKey = true;
            Frame(0.1f, 0.1f);
            Assert.Equal(1, QualitySettings.vSyncCount);
            Assert.Equal(60, Application.targetFrameRate);
        }

        [Fact]
        public void DisabledOnWebGLChangesNothing()
        {
            Application.platform = RuntimePlatform.WebGLPlayer;
            var webGL = new GameObject("WebGL").AddComponent<FrameRateController>();
            webGL.disableOnWebGL = true;
            webGL.highFPSSecondsAtStart = 0f;
            Application.targetFrameRate = 0;

            webGL.SendMessage("Start");
            webGL.SendMessage("Update");

            Assert.Equal(0, Application.targetFrameRate);
            Assert.Equal(0, QualitySettings.vSyncCount);
        }
    }
}
