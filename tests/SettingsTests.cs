using System.Linq;
using Xunit;

namespace L3DDateiOrg.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void SaveAndLoadKeepPathBackupAndAskAndRebuildTheTypeList()
        {
            Settings settings = new Settings(true);
            // Two trailing separators are written; the assertion below expects both to be gone
            // after loading.
            settings.L3dPath = @"C:\Loksim3D\\";
            settings.BackUp = "/tmp/sicherung";
            settings.Ask = false;
            settings.Save();

            // A fresh Load, so only what Save persisted is checked.
            Settings loaded = Settings.Load();

            Assert.Equal(@"C:\Loksim3D", loaded.L3dPath);
            Assert.Equal("/tmp/sicherung", loaded.BackUp);
            Assert.False(loaded.Ask);
            // Every pattern of AutoExtList once, sorted and ticked, *.l3drail too, which the
            // defaults lack.
            Assert.Equal(loaded.AutoExtList.SelectMany(p => p.second).Distinct().OrderBy(s => s), loaded.FileExtensions.Select(p => p.first));
            Assert.Contains("*.l3drail", loaded.FileExtensions.Select(p => p.first));
            Assert.All(loaded.FileExtensions, p => Assert.True(p.second));
        }
    }
}
