extern alias app;
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace geoSync3.Tests
{
    // Drives geoSync3's main form as the menu does: installs the program's data as start.sh does, builds Form1
    // behind its activation dialog (closed unconfirmed), calls handlers by name and answers modal dialogs.
    static class AppHarness
    {
        const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        public static void InstallData()
        {
            Assert.Equal("all", Environment.GetEnvironmentVariable("MONO_IOMAP"));
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(dir, "geoSync3/data")))
                dir = Path.GetDirectoryName(dir.TrimEnd('/'));
            string data = Path.Combine(dir, "geoSync3/data");
            foreach (string file in Directory.GetFiles(data, "*", SearchOption.AllDirectories))
            {
                string dest = "/Program Files/geoSync3" + file.Substring(data.Length);
                Directory.CreateDirectory(Path.GetDirectoryName(dest));
                if (!File.Exists(dest))
                    File.Copy(file, dest);
            }
            if (!Directory.Exists("/Program Files/geosync3"))
                System.Diagnostics.Process.Start("ln", "-s geoSync3 \"/Program Files/geosync3\"").WaitForExit();
        }

        // Form1 as Program.Main builds it, shown; the activation dialog is closed unconfirmed.
        public static app::geoSync3.Form1 Open()
        {
            InstallData();
            WhenShown<app::geoHelp.Activation>(f => ((Button)f.CancelButton).PerformClick());
            app::geoSync3.Form1 form = new app::geoSync3.Form1();
            form.Show();
            Application.DoEvents();
            return form;
        }

        // Calls a handler or method of the form (or of any object) by name.
        public static object Call(object target, string name, params object[] args)
        {
            MethodInfo m = null;
            foreach (MethodInfo c in target.GetType().GetMethods(All))
                if (c.Name == name && c.GetParameters().Length == (args.Length == 0 && c.GetParameters().Length == 2 ? 2 : args.Length))
                    m = c;
            if (m == null)
                throw new MissingMethodException(target.GetType().Name, name);
            if (args.Length == 0 && m.GetParameters().Length == 2)
                args = new object[] { null, EventArgs.Empty };
            object r = m.Invoke(m.IsStatic ? null : target, args);
            Application.DoEvents();
            return r;
        }

        public static T Get<T>(object target, string name)
        {
            Type t = target as Type ?? target.GetType();
            FieldInfo f = t.GetField(name, All);
            if (f != null)
                return (T)f.GetValue(f.IsStatic ? null : target);
            PropertyInfo p = t.GetProperty(name, All);
            return (T)p.GetValue(target is Type ? null : target, null);
        }

        public static void Set(object target, string name, object value)
        {
            Type t = target as Type ?? target.GetType();
            FieldInfo f = t.GetField(name, All);
            f.SetValue(f.IsStatic ? null : target, value);
        }

        // Answers the next form of type T that becomes visible (a modal dialog or message box owner).
        public static void WhenShown<T>(Action<T> answer) where T : Form
        {
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms)
                    if (f is T && f.Visible)
                    {
                        timer.Dispose();
                        answer((T)f);
                        return;
                    }
            };
            timer.Start();
        }
    }
}
