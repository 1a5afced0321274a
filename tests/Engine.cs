// In-process engine tests share the stand-in's one scene and the game's singletons: they run in one
// collection, one at a time, against a data folder of their own.
using System;
using System.IO;
using System.Runtime.CompilerServices;
using Xunit;

[CollectionDefinition("engine", DisableParallelization = true)]
public class EngineCollection { }

static class TestSetup
{
    [ModuleInitializer]
    internal static void Init()
    {
        Environment.SetEnvironmentVariable("UNITY_DATA_PATH", GameRun.NewDataFolder());
        Environment.SetEnvironmentVariable("UNITY_UNPACED", "1");
    }
}
