using UnityEngine;
using Xunit;

public class BeginTests
{
    [Fact]
    public void StartSetsUpAnalyticsAndHidesTheSplash()
    {
        Harness.Boot();
        Harness.Run(2.1f);
        Assert.True(Harness.Logged("GameStart"));
        Assert.True(Harness.Logged("HideSplash"));
    }
}
