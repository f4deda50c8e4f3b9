using System;
using System.IO;

namespace Tests
{
    /// <summary>
    /// Tests that work in a temp folder of their own, deleted after each test.
    /// </summary>
    public abstract class TempFolderTests : IDisposable
    {
        protected readonly string _dir = Path.Combine(Path.GetTempPath(), "tests-" + Guid.NewGuid().ToString("N"));

        protected TempFolderTests()
        {
            Directory.CreateDirectory(_dir);
        }

        public virtual void Dispose()
        {
            Directory.Delete(_dir, true);
        }
    }
}
