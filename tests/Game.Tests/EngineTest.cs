// Shared set-up for tests on the engine stand-in: one test at a time (the engine and the library
// keep statics), each with a fresh persistent data folder, the test Resources and a reset engine.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	public abstract class EngineTest : IDisposable
	{
		protected readonly string DataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

		protected EngineTest()
		{
			Environment.SetEnvironmentVariable("GAME_DATA_PATH", DataPath);
			Engine.ResourcesRoot = Path.Combine(AppContext.BaseDirectory, "TestResources");
			Engine.Reset();
		}

		public virtual void Dispose()
		{
			Engine.Reset();
			if (Directory.Exists(DataPath)) Directory.Delete(DataPath, true);
		}
	}
}
