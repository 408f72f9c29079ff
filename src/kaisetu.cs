/*
 * Shows the correct answer and explanation for the question code passed to the constructor, in a
 * fixed, topmost tool window. On load it reads kaisetu.txt from the application base directory. It
 * copies each line, and a pattern built from Code, into unmanaged ANSI buffers and compares them
 * with a recursive wildcard matcher. The first matching line fills the combo box and text box; if
 * no line matches, a not-found message is shown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace 問題回答画面
{
    public partial class kaisetu : Form
    {
        /// <summary>
        /// Code is read only in the Load handler, so changing it after the form has loaded has no
        /// effect.
        /// </summary>
        public string Code;
        private ComboBox comboBox1;
        private TextBox textBox1;
        private Label label1;
        private Container components;

        public kaisetu(string str)
        {
            InitializeComponent();
            Code = str;
        }

        private void ReleaseComponents()
        {
            if (components != null)
            {
                components.Dispose();
            }
        }

        private void InitializeComponent()
        {
            this.comboBox1 = new ComboBox();
            this.textBox1 = new TextBox();
            this.label1 = new Label();
            this.SuspendLayout();
            // 
            // comboBox1
            // 
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Items.AddRange(new object[] {
                "ア",
                "イ",
                "ウ",
                "エ"});
            this.comboBox1.Location = new Point(49, 12);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new Size(43, 20);
            this.comboBox1.TabIndex = 11;
            this.comboBox1.Text = "ア";
            // 
            // textBox1
            // 
            this.textBox1.BackColor = Color.White;
            this.textBox1.Font = new Font("MS UI Gothic", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.textBox1.Location = new Point(12, 38);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.ScrollBars = ScrollBars.Vertical;
            this.textBox1.Size = new Size(497, 115);
            this.textBox1.TabIndex = 10;
            this.textBox1.TabStop = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(14, 15);
            this.label1.Name = "label1";
            this.label1.Size = new Size(29, 12);
            this.label1.TabIndex = 12;
            this.label1.Text = "正答";
            // 
            // kaisetu
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(519, 167);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.comboBox1);
            this.Controls.Add(this.textBox1);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Name = "kaisetu";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "解説";
            this.TopMost = true;
            this.Load += new EventHandler(this.kaisetu_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// 解説データ(kaisetu.txt)からCodeの行を探し、正答と解説を表示する.  
        /// </summary>
        private unsafe void kaisetu_Load(object sender, EventArgs e)
        {
            // コード欄の終わり(タブ)までを照合するので、Q1はQ10の行に一致しない.
            sbyte* ptn = String_conv(Code + "\t*");
            // The pattern buffer is freed in the outer finally, including on the early return
            // after a match.
            try
            {
                foreach (string line in File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "kaisetu.txt")))
                {
                    sbyte* str = String_conv(line);
                    try
                    {
                        // Any * or ? inside Code itself also acts as a wildcard here.
                        if (strmatch(ptn, str) != 0)
                        {
                            // A matching line needs at least three tab-separated fields for the
                            // indexes below.
                            string[] fields = line.Split('\t');
                            comboBox1.Text = fields[1];
                            textBox1.Text = fields[2];
                            return;
                        }
                    }
                    finally
                    {
                        Marshal.FreeHGlobal((IntPtr)str);
                    }
                }
            }
            finally
            {
                Marshal.FreeHGlobal((IntPtr)ptn);
            }
            // Reached only when no line matched, since a match returns from inside the loop.
            comboBox1.Text = "";
            textBox1.Text = "コード「" + Code + "」の解説は見つかりませんでした。";
        }


        #region 文字列型とchar*型の相互変換

        /// <summary>
        /// C++関数のchar*型引数の代わりにC#のstring型を利用する場合に使用する.  
        /// </summary>
        private unsafe sbyte* String_conv(string st)
        {
            // The caller owns the returned buffer and must release it with Marshal.FreeHGlobal.
            return (sbyte*)(Marshal.StringToHGlobalAnsi(st));
        }

        /// <summary>
        /// C++関数のchar*型戻り値をC#のstring型に変換する場合に使用する.  
        /// </summary>
        private unsafe string Char_conv(sbyte* c)
        {
            return new string(c);
        }
        #endregion

        #region Wildcard Function

        /// <summary>
        /// ワイルドカード(*、?)による条件(ptn)で文字列を照合します
        /// 　str：照合したい文字列
        /// </summary>

        private unsafe int strmatch(sbyte* ptn, sbyte* str)
        {
            // Returns 1 only when all of str matches ptn. For example, "Q1\t*" against "Q1\tア"
            // matches Q, 1 and the tab literally, then * takes the rest.
            switch (*ptn)
            {
                case 0:
                    return (*str == '\0') ? (1) : (0);

                case (sbyte)'*':
                    // A * first tries to match nothing, then consumes one character of str and
                    // retries with the same *.
                    return ((strmatch(ptn + 1, str) != 0) || (*str != '\0') && (strmatch(ptn, str + 1) !=0)) ? (1) : (0);

                case (sbyte)'?':
                    return ((*str != '\0') && (strmatch(ptn + 1, str + 1) != 0)) ? (1) : (0);

                default:
                    return ((*ptn == *str) && (strmatch(ptn + 1, str + 1) !=0)) ? (1) : (0);
            }

        }

        #endregion

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    ReleaseComponents();
                }
                finally
                {
                    // The base dispose runs even if releasing the components throws.
                    base.Dispose(true);
                }
            }
            else { base.Dispose(false); }
        }
    }
}
