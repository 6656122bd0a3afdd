using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ClassLibrary1;
using FrmSetmf_Out;
using ModSETMF;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace SETMF_Out.Tests
{
    /// <summary>
    /// Runs the screen on a UI thread as the program does, presses its keys and answers its modal windows.
    /// </summary>
    static class Ui
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        public static void Run(Action body)
        {
            Exception error = null;
            var thread = new Thread(() => { try { body(); } catch (Exception ex) { error = ex; } });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (error != null)
            {
                throw new Exception(error.ToString());
            }
        }

        /// <summary>The start as Main does it (INI, XML, database, masters), the screen shown.</summary>
        public static mFrmSETMF_Out Start()
        {
            var frm = ModSETMF_Main.fnc起動処理();
            frm.Show();
            Application.DoEvents();
            return frm;
        }

        public static T Get<T>(object obj, string name) => (T)obj.GetType().GetField(name, Any).GetValue(obj);

        /// <summary>Calls a control's protected On… method, which raises its event as the user's action does.</summary>
        public static void Raise(object ctl, string method, object args) => ctl.GetType().GetMethod(method, Any).Invoke(ctl, new[] { args });

        public static void Key(mFrmSETMF_Out frm, int key) => Get<cntFP>(frm, "CntFP").btnFkey[key].PerformClick();

        public static string Message(mFrmSETMF_Out frm) => Get<cntFP>(frm, "CntFP").lblMsg.Text;

        /// <summary>Runs act while each modal window that opens is handed to answer; one left open 30 s is closed.</summary>
        public static void Modal(Action act, Action<Form> answer)
        {
            var clock = Stopwatch.StartNew();
            var timer = new System.Windows.Forms.Timer { Interval = 300 };
            timer.Tick += (sender, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToList())
                {
                    if (clock.Elapsed.TotalSeconds > 30) f.Close(); else answer(f);
                }
            };
            timer.Start();
            try { act(); } finally { timer.Dispose(); }
        }

        public static IEnumerable<Control> All(Control parent) => parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));

        /// <summary>Answers a save dialog: name null cancels, else the name is typed and Save pressed.</summary>
        public static void Save(Form f, string name)
        {
            var buttons = All(f).OfType<Button>().ToList();
            if (name == null)
            {
                buttons.First(b => b.Text.Contains("Cancel")).PerformClick();
                return;
            }
            All(f).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = name;
            buttons.First(b => b.Text.Contains("Save")).PerformClick();
        }
    }
}
