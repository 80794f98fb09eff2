using System;
using System.IO;
using System.Linq;
using UnityStandIn;
using Xunit;

// The scripts keep static singletons, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Before each test the stand-in is reset, with PlayerPrefs in a temporary file; a test fails when an
// exception reached the log.
public abstract class StandInTest : IDisposable
{
    protected readonly string PrefsPath = Path.GetTempFileName();

    protected StandInTest()
    {
        Host.Reset();
        Host.LoadPrefs(PrefsPath);
    }

    public void Dispose()
    {
        var errors = Host.Errors.ToList();
        Host.Reset();
        File.Delete(PrefsPath);
        Assert.Empty(errors);
    }
}
