/*
 * Checks that MainThread.Call only queues its action, and that one Engine.Step with a MainThread
 * component in the scene runs it once.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class MainThreadTests
    {
        [Fact]
        public void CallQueuedThroughMainThreadRunsOnTheNextFixedStep()
        {
            PlayerHost.Start();
            var go = new GameObject("MainThread");
            go.AddComponent<MainThread>();
            var ran = 0;
            MainThread.Call(() => ran++);
            Assert.Equal(0, ran);

            Engine.Step();

            Assert.Equal(1, ran);
        }
    }
}
