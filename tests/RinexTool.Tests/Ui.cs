using System;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace RinexTool.Tests
{
    /// <summary>
    /// Reaches a view's designer controls and raises their events as a user's click or key would.
    /// </summary>
    static class Ui
    {
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        public static T Field<T>(object owner, string name)
        {
            for (Type t = owner.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo field = t.GetField(name, Flags | BindingFlags.DeclaredOnly);
                if (field != null)
                    return (T)field.GetValue(owner);
            }
            throw new MissingFieldException(owner.GetType().Name, name);
        }

        public static void Raise(object control, string onMethod, EventArgs e)
        {
            control.GetType().GetMethod(onMethod, Flags, null, new[] { e.GetType() }, null).Invoke(control, new object[] { e });
        }

        public static string[] Column(ListView list, int column)
        {
            return list.Items.Cast<ListViewItem>().Select(i => i.SubItems[column].Text).ToArray();
        }

        [DllImport("libc")]
        static extern int setfsuid(int uid);

        [DllImport("libc")]
        public static extern int chmod(string path, int mode);

        /// <summary>
        /// Runs the action with this thread's file access checked as the user nobody, so that a
        /// run as root meets an unreadable folder or a read-only file as a user does.
        /// </summary>
        public static void AsNobody(Action action)
        {
            int previous = setfsuid(65534);
            try
            {
                action();
            }
            finally
            {
                setfsuid(previous);
            }
        }

        public static void Activate(ListView list, string text)
        {
            list.SelectedIndices.Clear();
            list.Items.Cast<ListViewItem>().First(i => i.Text == text).Selected = true;
            Raise(list, "OnItemActivate", EventArgs.Empty);
        }
    }
}
