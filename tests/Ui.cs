using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using ZnCommon.MyDataConnection;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Znyb.Tests
{
    /// <summary>
    /// Answers the program's modal dialogs from the test side, in the order they open, and keeps
    /// the text of every message box shown.
    /// </summary>
    public static class Ui
    {
        public static readonly List<string> Messages = new List<string>();
        /// <summary>Every modal dialog that opened during the last Run, in order.</summary>
        public static readonly List<Form> Dialogs = new List<Form>();

        /// <summary>Runs act; each modal dialog that opens meanwhile gets the next reply (none left: it is closed).</summary>
        public static void Run(Action act, params Action<Form>[] replies)
        {
            Queue<Action<Form>> queue = new Queue<Action<Form>>(replies);
            HashSet<Form> seen = new HashSet<Form>();
            Messages.Clear();
            Dialogs.Clear();
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                    {
                        if (!f.Modal || !f.Visible || !seen.Add(f)) continue;
                        Dialogs.Add(f);
                        FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                        if (text != null) Messages.Add((string)text.GetValue(f));
                        (queue.Count > 0 ? queue.Dequeue() : Close)(f);
                    }
                };
                timer.Start();
                act();
            }
        }
        public static void Close(Form f) => f.DialogResult = DialogResult.Cancel;
        /// <summary>Clicks the button whose text starts with text ("Yes", "No", "OK", "确定").</summary>
        public static Action<Form> Click(string text) => f => All(f).OfType<Button>().First(b => b.Text.StartsWith(text)).PerformClick();
        /// <summary>Types value into the dialog's first text box and accepts it.</summary>
        public static Action<Form> Input(string value) => f =>
        {
            All(f).OfType<TextBoxBase>().First().Text = value;
            ((Button)f.AcceptButton).PerformClick();
        };
        public static IEnumerable<Control> All(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));

        /// <summary>Clicks the form's tool item or button held in the named field.</summary>
        public static void Press(Form form, string field)
        {
            object item = Field(form, field);
            if (item is ToolStripItem) ((ToolStripItem)item).PerformClick();
            else ((Button)item).PerformClick();
        }
        /// <summary>The total of the column captioned caption on the grid's total line.</summary>
        public static decimal Hj(Control grid, string caption) =>
            decimal.Parse(((Label)Field(grid, "HjLabel")).Text.Split('　').Single(t => t.StartsWith(caption + "：")).Substring(caption.Length + 1));

        public static object Field(object o, string name)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo fi = t.GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
                if (fi != null) return fi.GetValue(o);
            }
            throw new MissingFieldException(name);
        }
    }

    /// <summary>A fresh database made from db/schema.sql, and rows put into it.</summary>
    public static class Db
    {
        public static void Reset()
        {
            string file = RunSqlCommon.GetConstring().Substring("Data Source=".Length);
            System.IO.File.Delete(file);
            RunSqlCommon.GetConstring();
        }
        /// <summary>Inserts a row into table from name/value pairs.</summary>
        public static void Add(string table, params object[] pairs)
        {
            DataRow dr = MySql.GetDataTable("*", table, "1=2").NewRow();
            for (int i = 0; i < pairs.Length; i += 2) dr[(string)pairs[i]] = pairs[i + 1];
            RunSqlCommon.RunDataAdd(dr);
        }
    }
}
