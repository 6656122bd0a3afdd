/*
 * Function-key panel with twelve buttons, a red message label and a progress bar. A button click
 * and an unmodified F1–F12 press on the hosting form both raise cntFkey_Down with the key number
 * 1..12. Callers first fill the public mcntFP* fields, then call cntsubFP_Disp with a mode to copy
 * them to the controls. Nothing changes on screen until that call.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ClassLibrary1
{
    /// <summary>
    /// ファンクションキー・パネル。F1～F12 のボタン、メッセージ行、プログレスバー。
    /// ボタンのクリック、または親フォームで押されたＦキーで cntFkey_Down(キー番号) を発生する。
    /// </summary>
    public class cntFP : UserControl
    {
        public delegate void cntFkey_DownEventHandler(int e);
        public event cntFkey_DownEventHandler cntFkey_Down;

        public string mcntFPstrMsg = "";                    // メッセージ(cntsubFP_Disp(5))
        public int[] mcntFPintPbar = new int[2];            // [0]:最大値 [1]:現在値(cntsubFP_Disp(6))
        public string[] mcntFPstrFkey = new string[13];     // Ｆキーの表題(cntsubFP_Disp(1))
        public bool[] mcntFPblnFkey = new bool[13];         // Ｆキーの使用可否(cntsubFP_Disp(1))

        /// <summary>
        /// Slot 0 stays null, so buttons sit at 1..12 and the key number is the array index.
        /// </summary>
        public Button[] btnFkey = new Button[13];
        public Label lblMsg = new Label();
        public ProgressBar pbrBar = new ProgressBar();

        public cntFP()
        {
            Size = new Size(1100, 72);
            lblMsg.SetBounds(4, 2, 800, 20);
            lblMsg.ForeColor = Color.Red;
            pbrBar.SetBounds(810, 2, 280, 18);
            Controls.Add(lblMsg);
            Controls.Add(pbrBar);
            for (int intKey = 1; intKey <= 12; intKey++)
            {
                var btn = new Button();
                // Buttons are 91 px apart, with an extra 8 px gap before each group of four. For
                // example, F5 starts at 4 + 4*91 + 4/4*8 = 376.
                btn.SetBounds(4 + (intKey - 1) * 91 + (intKey - 1) / 4 * 8, 26, 86, 42);
                btn.Tag = intKey;
                btn.TabStop = false;
                btn.Click += (sender, e) => cntFkey_Down?.Invoke((int)((Button)sender).Tag);
                btnFkey[intKey] = btn;
                Controls.Add(btn);
            }
        }

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            Form frm = FindForm();
            if (frm != null)
            {
                // KeyPreview lets the form see F-keys before the focused control does. Removing
                // the handler before adding it keeps a single subscription when the parent changes
                // again.
                frm.KeyPreview = true;
                frm.KeyDown -= Form_KeyDown;
                frm.KeyDown += Form_KeyDown;
            }
        }

        void Form_KeyDown(object sender, KeyEventArgs e)
        {
            // Keys.F1..F12 are consecutive values, so F1 maps to 1 and F12 to 12. Any other key
            // falls outside 1..12.
            int intKey = e.KeyCode - Keys.F1 + 1;
            if (intKey >= 1 && intKey <= 12 && e.Modifiers == Keys.None)
            {
                // The key counts as handled even when its button is disabled, but then no event is
                // raised.
                e.Handled = true;
                if (btnFkey[intKey].Enabled)
                {
                    cntFkey_Down?.Invoke(intKey);
                }
            }
        }

        /// <summary>
        /// 1:Ｆキー 5:メッセージ 6:プログレスバー を表示する。
        /// </summary>
        public void cntsubFP_Disp(int intMode)
        {
            switch (intMode)
            {
                case 1:
                    for (int intKey = 1; intKey <= 12; intKey++)
                    {
                        btnFkey[intKey].Text = "F" + intKey + "\r\n" + mcntFPstrFkey[intKey];
                        // A button is enabled only when its flag is set and a caption has been
                        // assigned.
                        btnFkey[intKey].Enabled = mcntFPblnFkey[intKey] && mcntFPstrFkey[intKey] != null;
                    }
                    break;
                case 5:
                    lblMsg.Text = mcntFPstrMsg;
                    lblMsg.Refresh();
                    break;
                case 6:
                    // Maximum is raised to the current value when needed, so assigning Value does
                    // not exceed it.
                    pbrBar.Maximum = Math.Max(mcntFPintPbar[0], mcntFPintPbar[1]);
                    pbrBar.Value = mcntFPintPbar[1];
                    pbrBar.Refresh();
                    break;
            }
        }
    }
}
