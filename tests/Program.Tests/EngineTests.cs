using UnityEngine;
using Xunit;

namespace Program.Tests
{
    /// <summary>The frame loop (Start, coroutines, WaitForSeconds, deferred Destroy) as the game's scripts rest on
    /// it. Tests that drive EngineLoop share its static state, so they run in this one collection.</summary>
    [Collection("EngineLoop")]
    public class EngineTests
    {
        [Fact]
        public void BarrageLineScrollsAcrossTheScreenAndDestroysItself()
        {
            GameObject go = new GameObject("Barrage");
            BarrageMessageItem item = go.AddComponent<BarrageMessageItem>();
            item.speed = 100f;
            item.gxq = 64f;

            // Start puts the line at the right edge and its coroutine takes the first step at once.
            EngineLoop.Frame();
            Assert.Equal(UILayout.DesignWidth / 2 - 100f, go.transform.localPosition.x);

            // One step a frame (each frame outlasts the 0.01 s wait) until DesignWidth + gxq = 1200 is covered.
            EngineLoop.Run(11);
            Assert.True(go != null);
            Assert.Equal(UILayout.DesignWidth / 2 - 1200f, go.transform.localPosition.x);

            // The next resume ends the loop; Destroy takes effect at the end of that frame.
            EngineLoop.Frame();
            Assert.True(go == null);
        }
    }
}
