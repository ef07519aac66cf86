// Regions that MzClass names but whose insurer interface the program does not hold (Chongqing,
// Sichuan and Anhui Linquan co-ops): their forms show what the shared code gives and settle with
// no insurer, so the insurer pays nothing and the person's details are typed in by hand.
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Ipublic.Imz;
using ZnCommon.MyControl;

namespace ZnybRegions
{
    /// <summary>
    /// 门诊结算：列出处方费用；没有医保接口，医保支付为 0
    /// </summary>
    public class FrmMz费用 : Form
    {
        public decimal _decYbjz = 0;

        public FrmMz费用(string title, DataRow drCfmxbx, DataTable dtCfq)
        {
            Text = title + "　" + drCfmxbx["CF_XM"];
            ClientSize = new Size(800, 450);
            StartPosition = FormStartPosition.CenterScreen;
            MyC1FlexGrid grid = new MyC1FlexGrid { Dock = DockStyle.Fill };
            Button ok = new Button { Text = "确定", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
            Controls.Add(grid);
            Controls.Add(ok);
            AcceptButton = ok;
            FrmMzClass.DataRefresh(grid, dtCfq, "农合");
        }
    }

    /// <summary>
    /// 参保人信息录入：一行，各列为 fields，确定后返回该行，取消返回 null
    /// </summary>
    public class FrmRyxx录入 : Form
    {
        public DataRow _dr;

        public FrmRyxx录入(string title, params string[] fields)
        {
            Text = title;
            ClientSize = new Size(800, 130);
            StartPosition = FormStartPosition.CenterScreen;
            DataTable dt = new DataTable();
            foreach (string f in fields) dt.Columns.Add(f);
            dt.Rows.Add(dt.NewRow());
            DataGridView grid = new DataGridView { Dock = DockStyle.Fill, DataSource = dt, AllowUserToAddRows = false };
            Button ok = new Button { Text = "确定", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
            Controls.Add(grid);
            Controls.Add(ok);
            AcceptButton = ok;
            FormClosing += (s, e) =>
            {
                grid.EndEdit();
                _dr = DialogResult == DialogResult.OK ? dt.Rows[0] : null;
            };
        }
    }
}

namespace ZnybInhChongQing.MyFrm
{
    public class Frm重庆医保门诊结算 : ZnybRegions.FrmMz费用
    {
        public Frm重庆医保门诊结算(DataRow drCfmxbx, DataTable dtCfq) : base("重庆门诊结算", drCfmxbx, dtCfq) { }
    }
}

namespace ZnybInhAnHuiLinQuan.MyFrm
{
    public class Frm2_1门诊前台结算 : ZnybRegions.FrmMz费用
    {
        public Frm2_1门诊前台结算(DataRow drCfmxbx, DataTable dtCfq) : base("临泉新农合门诊结算", drCfmxbx, dtCfq) { }
    }
}

namespace ZnybInhAnHuiLinQuan.MyClass
{
    public class MyClass
    {
        /// <summary>
        /// 参保人信息，录入取消返回 null
        /// </summary>
        public static Dictionary<string, string> GetCbryxx()
        {
            using (ZnybRegions.FrmRyxx录入 frm = new ZnybRegions.FrmRyxx录入("临泉新农合参保人信息", "人员编号", "人员姓名", "出生日期", "性别", "身份证号", "地址", "人员性质名称"))
            {
                frm.ShowDialog();
                return frm._dr == null ? null : frm._dr.Table.Columns.Cast<DataColumn>().ToDictionary(c => c.ColumnName, c => frm._dr[c].ToString().Trim());
            }
        }
    }
}

namespace ZnybInhSiChuan.ScFrm
{
    public class Frm查询参保人信息 : ZnybRegions.FrmRyxx录入
    {
        public Frm查询参保人信息() : base("四川农合参保人信息", "农合个人编码", "姓名", "性别", "出生日期", "身份证", "婚姻状况", "民族", "与户主关系", "地址", "职业", "个人属性") { }
    }
}
