using GamesMedia.Host;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    public class HostStartTests
    {
        [Fact]
        public void SplashSceneRunsFramesWithoutException()
        {
            using (HostSession.Start())
            {
                EngineLoop.RunFrames(120);
                Assert.NotNull(EngineLoop.FindPath(HostSession.FirstScene));
                Assert.Empty(EngineLoop.Exceptions);
            }
        }
    }
}
