using System;
using System.IO;
using Xunit;

// Settings.xml beside the exe and the forms are shared, so the tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace L3DDateiOrg.Tests
{
    /// <summary>
    /// A Loksim data folder in a temp folder, removed after the test.
    /// </summary>
    public class LoksimTree : IDisposable
    {
        public readonly string Root = Path.Combine(Path.GetTempPath(), "l3d" + Guid.NewGuid().ToString("N"));

        public string this[string relative]
        {
            get { return Path.Combine(Root, relative.Replace('\\', Path.DirectorySeparatorChar)); }
        }

        public void Write(string relative, byte[] bytes)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(this[relative]));
            File.WriteAllBytes(this[relative], bytes);
        }

        public void Dispose()
        {
            foreach (string dir in new[] { Root, Root + "bak" })
                if (Directory.Exists(dir))
                    Directory.Delete(dir, true);
        }
    }
}
