/*
 * Holds the set-up shared by the test classes in the "App" collection, for which xUnit creates one
 * AppFixture. The fixture points Mono's registry at a new temporary folder, runs stubs/install.sh
 * to fill that folder and the products folder, then starts a TestApp as a program would. Parallel
 * runs are disabled for the assembly because the tests share that registry, the app singletons and
 * the log file. The static helpers close message boxes a call opens, capture the log lines it
 * writes and set Web registry values.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using RenteLio.ComConst;
using RenteLio.Initialize;
using RenteLio.NtComDll;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RenteLio.Tests
{
    /// <summary>An app, as a program makes one.</summary>
    public class TestApp : AbAppInitialize
    {
        public override void setModuleName()
        {
            moduleName = "RenteLioTests";
        }
    }

    /// <summary>
    /// Lays what the installer would (stubs/install.sh) in a registry store of its own, then starts
    /// an app before the first test, as a program does.
    /// </summary>
    public class AppFixture : IDisposable
    {
        public static readonly string[] Args = { "web=\\Web", "rlp=\\RLP" };
        /// <summary>
        /// These are read on each use rather than cached, so they follow InitData's current
        /// products path.
        /// </summary>
        public static string Products { get { return InitData.Instance.GaltenexProductsPath; } }
        public static string InstallDir { get { return Path.Combine(Products, "Web"); } }
        public static string LogFile { get { return Path.Combine(InstallDir, "NtWebClientLog.log"); } }

        private readonly string store;
        public TestApp App { get; private set; }

        public AppFixture()
        {
            // Each run gets a new store name from a Guid in N format, so separate runs do not
            // share registry data.
            store = Path.Combine(Path.GetTempPath(), "RenteLio.Tests." + Guid.NewGuid().ToString("N"));
            // MONO_REGISTRY_PATH makes Mono keep its emulated registry under this folder. Both
            // variables are set before the install script runs and before the app starts.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", store);
            Environment.SetEnvironmentVariable("ProgramFiles", "/ProgramFiles");
            // The products folder from an earlier run is removed so the script starts from an
            // empty one.
            if (Directory.Exists(Products))
            {
                Directory.Delete(Products, true);
            }
            string script = Path.Combine(RepoRoot(), "stubs", "install.sh");
            // Each path is wrapped in double quotes so a path with spaces stays one argument.
            Process install = Process.Start(new ProcessStartInfo("/bin/sh", "\"" + script + "\" \"" + store + "\" \"" + Products + "\"") { UseShellExecute = false });
            install.WaitForExit();
            // A failed install throws in the fixture constructor, which fails every test in the
            // collection.
            Assert.Equal(0, install.ExitCode);
            App = Start();
        }

        public static TestApp Start()
        {
            TestApp app = new TestApp();
            app.setModuleName();
            Assert.True(app.ArgNativeInitilize(0, Args));
            Assert.True(app.InitilizeClientApp());
            return app;
        }

        public void Dispose()
        {
            // The app is finalized before its registry store is deleted; the products folder is
            // left in place.
            App.FinalizeClientApp();
            Directory.Delete(store, true);
        }

        private static string RepoRoot()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            // This walks up from the test binary's folder, for example "/repo/tests/bin/Debug/"
            // becomes "/repo/tests/bin/Debug" after TrimEnd and then "/repo/tests/bin". Without
            // TrimEnd, GetDirectoryName would return the same folder for a trailing slash.
            while (!File.Exists(Path.Combine(dir, "stubs", "install.sh")))
            {
                dir = Path.GetDirectoryName(dir.TrimEnd('/'));
            }
            return dir;
        }

        /// <summary>Runs the call, closing each message box it opens; gives their titles.</summary>
        public static List<string> CloseDialogs(Action call)
        {
            List<string> titles = new List<string>();
            // A Windows Forms timer ticks only while messages are pumped, which a modal message
            // box does. So the handler runs while call() waits on a dialog, records each open
            // form's title and closes it.
            Timer timer = new Timer();
            timer.Interval = 100;
            timer.Tick += (sender, e) =>
            {
                // The open forms are copied to a list first because closing a form changes
                // Application.OpenForms during the loop.
                foreach (Form form in new List<Form>(System.Linq.Enumerable.Cast<Form>(Application.OpenForms)))
                {
                    titles.Add(form.Text);
                    form.Close();
                }
            };
            timer.Start();
            try
            {
                call();
            }
            finally
            {
                timer.Dispose();
            }
            return titles;
        }

        /// <summary>The log lines the call writes.</summary>
        public static string LogOf(Action call)
        {
            // The log's length before the call marks where the call's own lines begin;
            // FileInfo.Length throws if the log does not exist yet.
            long start = new FileInfo(LogFile).Length;
            call();
            // FileShare.ReadWrite lets the log be read while the app may still have it open for
            // writing.
            using (FileStream fs = new FileStream(LogFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                fs.Seek(start, SeekOrigin.Begin);
                return new StreamReader(fs).ReadToEnd();
            }
        }

        /// <summary>Sets a string value in the Web key of the registry.</summary>
        public static void SetWebValue(string name, string value)
        {
            Assert.Equal(AbComConst.NT_SUCCESS, NtComDllCtrl.SetSzEntry(AbComConst.REG_LOCAL_MACHINE, InitData.Instance.RegWeb, name, value));
        }
    }

    [CollectionDefinition("App")]
    public class AppCollection : ICollectionFixture<AppFixture>
    {
    }
}
