using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Proxies;
using Xunit;

// The tests share the static data service and the one WinForms thread.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AdminLib.Tests
{
    static class TestSupport
    {
        /// <summary>A fresh, empty data service for the test.</summary>
        public static DataService NewData() => ProxyManager.ThinDataServiceProxy = new DataService();

        /// <summary>Reads a private field of a control.</summary>
        public static T Field<T>(object owner, string name)
        {
            for (var type = owner.GetType(); type != null; type = type.BaseType)
            {
                var field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (field != null) return (T)field.GetValue(owner);
            }
            throw new MissingFieldException(owner.GetType().Name, name);
        }

        /// <summary>Calls a private method of a control.</summary>
        public static object Call(object owner, string name, params object[] args)
        {
            for (var type = owner.GetType(); type != null; type = type.BaseType)
            {
                var method = type.GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
                if (method != null) return method.Invoke(owner, args);
            }
            throw new MissingMethodException(owner.GetType().Name, name);
        }

        /// <summary>
        /// Runs the action; each modal window that it opens is answered by `answer` (which may work
        /// the window and returns the result to close it with). Returns what each window said.
        /// </summary>
        public static List<string> Modal(Action action, Func<Form, DialogResult> answer)
        {
            var said = new List<string>();
            var before = Application.OpenForms.Cast<Form>().ToList();
            using (var timer = new Timer { Interval = 30 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (var form in Application.OpenForms.Cast<Form>().Where(f => f.Modal && !before.Contains(f)).ToList())
                    {
                        timer.Stop();
                        said.Add(TextOf(form));
                        form.DialogResult = answer(form);
                        timer.Start();
                    }
                };
                timer.Start();
                action();
            }
            return said;
        }

        /// <summary>Answers every modal window with the same result.</summary>
        public static List<string> Modal(Action action, DialogResult result = DialogResult.OK) => Modal(action, f => result);

        static string TextOf(Form form) =>
            form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(form) as string ?? form.Text;
    }
}
