/*
 * A composite input control for a date range: a caption label, a start picker, a "～" label and an
 * end picker sit side by side in a flow panel that does not wrap. DateStart and DateEnd read the
 * pickers with the time cut off. Value reads and writes both dates as one text. The StrRq preset
 * is applied when it is set and again when the control loads.
 */
using System;
using System.Globalization;
using System.Windows.Forms;

namespace ZnCommon.MyControl
{
    /// <summary>
    /// 起止日期：标题 + 起始日期 ～ 终止日期。
    /// </summary>
    public class MyDateTime10 : UserControl
    {
        /// <summary>
        /// Used both as the pickers' display format and as the exact text format that Value writes
        /// and parses, always with the invariant culture.
        /// </summary>
        private const string Fmt = "yyyy-MM-dd";
        private readonly Label _caption = new Label { AutoSize = true, Anchor = AnchorStyles.Left };
        private readonly DateTimePicker _dtp1 = new DateTimePicker { Format = DateTimePickerFormat.Custom, CustomFormat = Fmt, Width = 100 };
        private readonly Label _to = new Label { AutoSize = true, Anchor = AnchorStyles.Left, Text = "～" };
        private readonly DateTimePicker _dtp2 = new DateTimePicker { Format = DateTimePickerFormat.Custom, CustomFormat = Fmt, Width = 100 };
        /// <summary>
        /// Holds the preset name; the setter turns null into "" so later comparisons need no null
        /// check.
        /// </summary>
        private string _strRq = "";

        public MyDateTime10()
        {
            FlowLayoutPanel flow = new FlowLayoutPanel { Dock = DockStyle.Fill, WrapContents = false, BackColor = System.Drawing.Color.Transparent };
            flow.Controls.AddRange(new Control[] { _caption, _dtp1, _to, _dtp2 });
            Controls.Add(flow);
        }

        /// <summary>标题文字。</summary>
        public string MyCatpionText
        {
            get { return _caption.Text; }
            set { _caption.Text = value; }
        }

        /// <summary>起始日期（只取日期部分）。</summary>
        public DateTime DateStart => _dtp1.Value.Date;

        /// <summary>终止日期（只取日期部分）。</summary>
        public DateTime DateEnd => _dtp2.Value.Date;

        /// <summary>"yyyy-MM-dd～yyyy-MM-dd"（全角～）。</summary>
        public string Value
        {
            get { return DateStart.ToString(Fmt, CultureInfo.InvariantCulture) + "～" + DateEnd.ToString(Fmt, CultureInfo.InvariantCulture); }
            set
            {
                // The text is split on the full-width ～, and the first and last pieces are used,
                // so a text with no separator sets both pickers to the same date. A piece that is
                // not exactly yyyy-MM-dd after trimming makes ParseExact throw a FormatException.
                string[] s = value.Split('～');
                _dtp1.Value = DateTime.ParseExact(s[0].Trim(), Fmt, CultureInfo.InvariantCulture);
                _dtp2.Value = DateTime.ParseExact(s[s.Length - 1].Trim(), Fmt, CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// 预设的日期范围名称："今天" 把起止日期都设为今天。显示时再按当天套用一次，
        /// 因此窗体设计器随后写入的 Value 不会盖过它。
        /// </summary>
        public string StrRq
        {
            get { return _strRq; }
            set { _strRq = value ?? ""; ApplyStrRq(); }
        }

        private void ApplyStrRq()
        {
            // Only "今天" is recognised; any other name, including "", leaves both pickers as they
            // are.
            if (_strRq == "今天")
            {
                _dtp1.Value = DateTime.Today;
                _dtp2.Value = DateTime.Today;
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            // Runs before base.OnLoad, so handlers of the Load event already see the preset dates.
            ApplyStrRq();
            base.OnLoad(e);
        }
    }
}
