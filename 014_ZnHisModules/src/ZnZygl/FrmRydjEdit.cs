/*
 * Defines a date text box whose Value turns a DateTime into yyyy-MM-dd Text and parses Text back,
 * and an admission dialog that lays labelled inputs out in a wrapping flow panel. The constructor
 * adds every field through AddField, which places a right-aligned caption label just before its
 * control so each pair flows together. Every input and the panel are public fields, so a host can
 * fill or read them and add its own fields or buttons to PanelMain before showing the form.
 * Anything a host adds lands after the 家庭编码 button, which is added once all built-in fields are in
 * place.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ZnCommon.MyControl;
using ZnCommon.ZnClass;

namespace ZnZygl.Frm
{
    /// <summary>
    /// 日期框：Text 为 yyyy-MM-dd 的日期，Value 为其日期值
    /// </summary>
    public class RqTextBox : MyTextBox
    {
        public DateTime Value
        {
            // The result depends entirely on how GetValueDateTime reads the current Text,
            // including text a user typed by hand.
            get { return Text.GetValueDateTime(); }
            // Only the day is written, so any time of day in the assigned value is lost from the
            // text.
            set { Text = value.ToString("yyyy-MM-dd"); }
        }
    }

    /// <summary>
    /// 入院登记：医保接口读卡后填写的病人信息
    /// </summary>
    public class FrmRydjEdit : Form
    {
        public MyTextBox T医疗证号 = new MyTextBox();
        public MyTextBox T患者姓名 = new MyTextBox();
        public RqTextBox T出生日期 = new RqTextBox();
        public MyTextBox T性别 = new MyTextBox();
        public MyTextBox T年龄 = new MyTextBox();
        public MyTextBox T身份证号 = new MyTextBox();
        public MyTextBox T单位地址 = new MyTextBox();
        public MyTextBox T家庭住址 = new MyTextBox();
        public MyTextBox T人员属性 = new MyTextBox();
        public MyTextBox T付款方式 = new MyTextBox();
        /// <summary>
        /// myTextBox1 and myTextBox2 are shown under the captions 单位编号 and IC卡号 given in the
        /// constructor.
        /// </summary>
        public MyTextBox myTextBox1 = new MyTextBox();
        public MyTextBox myTextBox2 = new MyTextBox();
        /// <summary>
        /// No Click handler is attached in this class.
        /// </summary>
        public MyButtonRzz myButtonRzz2 = new MyButtonRzz { Text = "家庭编码" };
        public TextBox TxtXx_hyzk = new TextBox();
        public MyComboBox myComboBox1 = new MyComboBox();
        public TextBox TxtXx_lxrgx = new TextBox();
        public TextBox TxtXx_zy = new TextBox();
        /// <summary>
        /// 放各项的面板，宿主可再加按钮等
        /// </summary>
        public FlowLayoutPanel PanelMain = new FlowLayoutPanel { Dock = DockStyle.Fill, Padding = new Padding(8) };

        public FrmRydjEdit()
        {
            Text = "入院登记";
            ClientSize = new Size(620, 330);
            StartPosition = FormStartPosition.CenterScreen;
            AddField("医疗证号", T医疗证号);
            AddField("患者姓名", T患者姓名);
            AddField("出生日期", T出生日期);
            AddField("性别", T性别);
            AddField("年龄", T年龄);
            AddField("身份证号", T身份证号);
            AddField("单位地址", T单位地址);
            AddField("家庭住址", T家庭住址);
            AddField("人员属性", T人员属性);
            AddField("付款方式", T付款方式);
            AddField("单位编号", myTextBox1);
            AddField("IC卡号", myTextBox2);
            AddField("婚姻状况", TxtXx_hyzk);
            AddField("民族", myComboBox1);
            AddField("与户主关系", TxtXx_lxrgx);
            AddField("职业", TxtXx_zy);
            // The button goes in after all sixteen fields, so it follows the last of them in flow
            // order.
            PanelMain.Controls.Add(myButtonRzz2);
            // The panel is docked to fill, so it takes the whole 620 by 330 client area and wraps
            // fields to its width.
            Controls.Add(PanelMain);
        }

        /// <summary>
        /// 加一项：标签和输入框
        /// </summary>
        public void AddField(string caption, Control control)
        {
            // Every control gets the same width of 180, overriding whatever width it had, so pairs
            // line up as the panel wraps.
            control.Width = 180;
            PanelMain.Controls.Add(new Label { Text = caption, Width = 100, TextAlign = ContentAlignment.MiddleRight });
            PanelMain.Controls.Add(control);
        }
    }
}
