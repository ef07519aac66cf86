/*
 * Search dialog for scheme members. The caller passes an initial value, and Load runs the search
 * when that value is not blank. B查询_Click sends the typed value under one of three keys to
 * GzXnhClass.getPersonInfo and binds the returned DataTable to the grid through _bsRy. B确定_Click,
 * which is also wired to grid double-click, copies the current row into _drRun and returns OK, so
 * callers should read _drRun only after OK.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using ZnCommon.MyControl;
using ZnCommon.ZnClass;
using ZnybInhGuiZhou.MyClass;

namespace ZnybInhGuiZhou.MyFrm
{
    /// <summary>
    /// 群众基本信息查询：按医疗证号、身份证号或监护人身份证号查询参合人员，选中一人确定
    /// </summary>
    public partial class Frm查询参保人信息 : Form
    {
        /// <summary>
        /// 选中的参合人员，列名见 GzXnhClass.getPersonInfo
        /// </summary>
        public DataRow _drRun;
        /// <summary>
        /// Sits between the result table and the grid, so its Current gives B确定_Click the selected
        /// row.
        /// </summary>
        private readonly BindingSource _bsRy = new BindingSource();
        /// <summary>
        /// Passed as the category argument to GzXnhClass.getPersonInfo.
        /// </summary>
        private const string _strLb = "黔合";

        public Frm查询参保人信息(string strValue)
        {
            InitializeComponent();
            // Starts on the first item, so bookno carries the value unless the user picks another
            // type.
            myComboBox1.SelectedIndex = 0;
            T查询值.Text = strValue;
        }

        private void Frm查询参保人信息_Load(object sender, EventArgs e)
        {
            if (T查询值.Text.Trim() != "")
            {
                B查询_Click(sender, e);
            }
        }

        private void B查询_Click(object sender, EventArgs e)
        {
            // 三个号码只传所选的一个，其余为空
            string[] keys = { "bookno", "idcardno", "guardianCardno" };
            Dictionary<string, string> dict = new Dictionary<string, string>();
            // Keys match the combo items by index: picking 身份证号 (index 1) gives bookno="",
            // idcardno=typed value, guardianCardno=""; reordering either list breaks this mapping.
            for (int i = 0; i < keys.Length; i++)
            {
                dict.Add(keys[i], i == myComboBox1.SelectedIndex ? T查询值.Text.Trim() : "");
            }
            DataTable dt = GzXnhClass.getPersonInfo(dict, _strLb);
            // A null table means no match; clearing the source empties the grid before the message
            // is shown.
            if (dt == null)
            {
                _bsRy.DataSource = null;
                ZnGeneral.JbMess("没有查到参合人员！");
                return;
            }
            _bsRy.DataSource = dt;
            MyC1GridClass.C1GridCs(myC1FlexGrid1);
            MyC1GridClass.ColumnAddC1FlexGrid(myC1FlexGrid1, _bsRy, false, "成员编码", "成员编码", 100, "左", "");
            MyC1GridClass.ColumnAddC1FlexGrid(myC1FlexGrid1, _bsRy, false, "姓名", "姓名", 70, "中", "");
            MyC1GridClass.ColumnAddC1FlexGrid(myC1FlexGrid1, _bsRy, false, "性别", "性别", 40, "中", "");
            MyC1GridClass.ColumnAddC1FlexGrid(myC1FlexGrid1, _bsRy, false, "年龄", "年龄", 40, "中", "");
            MyC1GridClass.ColumnAddC1FlexGrid(myC1FlexGrid1, _bsRy, false, "身份证", "身份证", 140, "左", "");
            MyC1GridClass.ColumnAddC1FlexGrid(myC1FlexGrid1, _bsRy, false, "医疗证号", "医疗证号", 100, "左", "");
            MyC1GridClass.ColumnAddC1FlexGrid(myC1FlexGrid1, _bsRy, false, "监护人姓名", "监护人", 70, "中", "");
            MyC1GridClass.ColumnAddC1FlexGrid(myC1FlexGrid1, _bsRy, false, "个人身份属性名称", "身份属性", 80, "左", "");
            MyC1GridClass.ColumnAddC1FlexGrid(myC1FlexGrid1, _bsRy, false, "家庭住址", "家庭住址", 160, "左", "");
        }

        private void B确定_Click(object sender, EventArgs e)
        {
            // With no search yet or no row selected, Current is null and the click stops here.
            DataRowView drv = _bsRy.Current as DataRowView;
            if (drv == null)
            {
                ZnGeneral.JbMess("请选择参合人员！");
                return;
            }
            _drRun = drv.Row;
            // Setting DialogResult closes the modal dialog and returns control with _drRun already
            // set.
            DialogResult = DialogResult.OK;
        }

        private void B取消_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }
    }
}
