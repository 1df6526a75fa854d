using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Properties.AuxiliarForms;
using Xunit;

// Forms of one test are not to be reached by another's timers, and the programmer stand-in is shared
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>Reaches the controls a form holds and clicks them as the user would.</summary>
    static class Ui
    {
        public static T Get<T>(object owner, string field)
        {
            for (Type t = owner.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (f != null)
                    return (T)f.GetValue(owner);
            }
            throw new MissingFieldException(owner.GetType().Name, field);
        }

        public static void Click(Control control)
        {
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { EventArgs.Empty });
        }

        /// <summary>Answers the message forms to come, in order, with these buttons (bYes, bNo, bOK).</summary>
        public static Timer Answer(params string[] buttons)
        {
            Queue<string> left = new Queue<string>(buttons);
            HashSet<Form> answered = new HashSet<Form>();
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += delegate
            {
                MessageForm message = Application.OpenForms.OfType<MessageForm>().FirstOrDefault(f => f.Visible && !answered.Contains(f));
                if (message != null && left.Count > 0 && answered.Add(message))
                    Click(Get<Button>(message, left.Dequeue()));
            };
            timer.Start();
            return timer;
        }

        /// <summary>Answers the file dialog, once it shows, with this path.</summary>
        public static void AnswerFile(FileDialog dialog, string path)
        {
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += delegate
            {
                if (!Get<Form>(dialog, "form").Visible)
                    return;
                timer.Dispose();
                Get<ComboBox>(dialog, "fileNameComboBox").Text = path;
                Get<Button>(dialog, "openSaveButton").PerformClick();
            };
            timer.Start();
        }
    }
}
