/*
 * Drives the installer's wizard in-process, as a person would: builds MainForm from command-line
 * arguments, shows it, clicks Next/Back and pumps the message loop until a condition holds.
 * Dialogs (message boxes, the success form) are answered and their text recorded; the success
 * form is closed by throwing, so that the install screen's own catch skips its Environment.Exit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Inspector2Installer.GenericWizard;

namespace Inspector2Installer.Tests
{
    public class SuccessShown : Exception
    {
    }

    public class Wizard : IDisposable
    {
        public MainForm Form;
        public GenericWizardControl Wc;
        /// <summary>Text of every dialog answered: caption, then message.</summary>
        public List<string> Dialogs = new List<string>();
        public bool SuccessShown;
        /// <summary>The answer given to the next message boxes.</summary>
        public DialogResult Answer = DialogResult.OK;
        /// <summary>The folder chosen in the next folder dialogs.</summary>
        public string Folder;
        private System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();

        public Wizard(params string[] args)
        {
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.ThrowException);
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            // Every field of SharedData back to its first value, as in a new process.
            typeof(SharedData).TypeInitializer.Invoke(null, null);
            timer.Interval = 100;
            timer.Tick += AnswerDialogs;
            timer.Start();
            Form = new MainForm(new List<string>(args));
            Wc = Form.wc;
            // The test host's base folder lacks the trailing separator that a started program's has.
            if (!MainForm.cwd.EndsWith("/"))
            {
                MainForm.cwd += "/";
            }
            Form.Show();
            Pump(300);
        }

        public static T Get<T>(object o, string field)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(field, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
                if (f != null)
                {
                    return (T)f.GetValue(o);
                }
            }
            throw new ArgumentException(field);
        }

        public static object Call(object o, string method, params object[] args)
        {
            return o.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(o, args);
        }

        public List<WizardScreen> Screens
        {
            get { return Get<List<WizardScreen>>(Wc, "screens"); }
        }

        public T Screen<T>() where T : WizardScreen
        {
            return Screens.OfType<T>().First();
        }

        public WizardScreen Current
        {
            get { return Screens[Get<int>(Wc, "screenIndex")]; }
        }

        public string Title
        {
            get { return Get<Label>(Wc, "topLabel").Text; }
        }

        /// <summary>The side list as shown: the labels of the screens that are options.</summary>
        public List<string> SideList
        {
            get { return Screens.Where(s => s.isOption).Select(s => s.sectionLabel.Text.Trim()).ToList(); }
        }

        public void Next()
        {
            Wc.GetNextButton().PerformClick();
            Pump(200);
        }

        public void Back()
        {
            Wc.GetBackButton().PerformClick();
            Pump(200);
        }

        public static void Pump(int ms)
        {
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>Pumps until the condition holds; false after the timeout.</summary>
        public static bool PumpUntil(Func<bool> condition, int seconds = 60)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (DateTime.Now < end)
            {
                if (condition())
                {
                    return true;
                }
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return condition();
        }

        private void AnswerDialogs(object sender, EventArgs e)
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
            {
                if (f == Form || !f.Visible || !f.Modal)
                {
                    continue;
                }

                if (f is SuccessForm)
                {
                    Dialogs.Add(f.Text);
                    SuccessShown = true;
                    f.Close();
                    throw new SuccessShown();
                }

                FieldInfo owner = f.GetType().GetField("owner", BindingFlags.Instance | BindingFlags.NonPublic);
                if (owner != null && owner.GetValue(f) is FolderBrowserDialog)
                {
                    ((FolderBrowserDialog)owner.GetValue(f)).SelectedPath = Folder;
                }

                FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                Dialogs.Add(f.Text + ": " + (text != null ? text.GetValue(f) : ""));
                f.DialogResult = Answer;
            }
        }

        public void Dispose()
        {
            timer.Stop();
            SharedData.forceClose = true;
            try
            {
                Form.Close();
                Form.Dispose();
            }
            catch
            {
            }
            Pump(100);
        }
    }
}
