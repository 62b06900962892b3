using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Runtime.Serialization;
using ClientBootstrapper.ViewModel;
using Xunit;

namespace Tests.Bootstrapper
{
    // MainViewModel's constructor and SetStatus touch WPF, so its file rules are called by reflection.
    public class UpdateInstallTests : IDisposable
    {
        private readonly string root = Path.Combine(Path.GetTempPath(), "bootstrapper_test_" + Guid.NewGuid().ToString("N"));

        public UpdateInstallTests() => Directory.CreateDirectory(root);

        public void Dispose() => Directory.Delete(root, true);

        private static object Call(object target, string name, params object[] args) =>
            typeof(MainViewModel).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance)
                .Invoke(target, args);

        [Fact]
        public void PackageEntryClimbingOutOfTargetIsRefused()
        {
            string zip = Path.Combine(root, "update.zip");
            using (ZipArchive archive = ZipFile.Open(zip, ZipArchiveMode.Create))
            {
                using (StreamWriter writer = new(archive.CreateEntry("sub/ok.txt").Open())) writer.Write("ok");
                using (StreamWriter writer = new(archive.CreateEntry("../evil.txt").Open())) writer.Write("evil");
            }
            string target = Path.Combine(root, "extract");

            var error = Assert.Throws<TargetInvocationException>(() => Call(null, "ExtractSafely", zip, target));

            Assert.IsType<InvalidDataException>(error.InnerException);
            Assert.Equal("ok", File.ReadAllText(Path.Combine(target, "sub", "ok.txt")));
            Assert.False(File.Exists(Path.Combine(root, "evil.txt")));
        }

        [Fact]
        public void ConfigAndBootstrapperAreNotReplaced()
        {
            Assert.True((bool)Call(null, "IsProtectedFile", "WinUI.exe.config"));
            Assert.True((bool)Call(null, "IsProtectedFile", Path.Combine("sub", "ClientBootstrapper.exe")));
            Assert.False((bool)Call(null, "IsProtectedFile", "WinUI.exe"));
        }

        [Fact]
        public void RollBackRestoresReplacedFilesAndRemovesNewOnes()
        {
            string appDir = Path.Combine(root, "app"), backupDir = Path.Combine(root, "backup");
            Directory.CreateDirectory(Path.Combine(appDir, "sub"));
            Directory.CreateDirectory(backupDir);
            File.WriteAllText(Path.Combine(appDir, "WinUI.exe"), "new");
            File.WriteAllText(Path.Combine(backupDir, "WinUI.exe"), "old");
            File.WriteAllText(Path.Combine(appDir, "sub", "added.dll"), "new");
            object vm = FormatterServices.GetUninitializedObject(typeof(MainViewModel));
            typeof(MainViewModel).GetField("appDir", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(vm, appDir);

            Call(vm, "RollBack",
                new List<string> { "WinUI.exe", "sub/added.dll" },
                new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "WinUI.exe" },
                backupDir);

            Assert.Equal("old", File.ReadAllText(Path.Combine(appDir, "WinUI.exe")));
            Assert.False(File.Exists(Path.Combine(appDir, "sub", "added.dll")));
        }
    }
}
