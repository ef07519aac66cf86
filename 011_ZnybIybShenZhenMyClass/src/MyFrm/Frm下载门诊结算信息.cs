/*
 * Reconciles local outpatient settlements with the insurance centre. The upper grid shows
 * YB_CQJSMAIN rows filtered by the settlement-date range through _bsMain. Downloading fills the
 * lower grid with the centre's records for the same range. Uploading sends every row of the upper
 * list to the centre, and refund cancels the current upper row. The upper list only changes when
 * 查询 is pressed, so upload and refund act on the last query.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using hi.modDZ;
using WeifenLuo.WinFormsUI.Docking;
using ZnCommon.MyControl;
using ZnCommon.MyDataConnection;
using ZnCommon.ZnClass;
using ZnybIybShenZhen.MyClass;
using ZnybInterface.MainClass;

namespace ZnybIybShenZhen.MyFrm
{
    /// <summary>
    /// 门诊医保对账管理：本地门诊结算（YB_CQJSMAIN）与医保中心的结算对账，可退费
    /// </summary>
    public class Frm下载门诊结算信息 : DockContent
    {
        private readonly MyDateTime10 T结算日期 = new MyDateTime10 { MyCatpionText = "结算日期", StrRq = "今天", Dock = DockStyle.Top, Height = 30 };
        private readonly BindingSource _bsMain = new BindingSource();
        private readonly DataGridView _gridZx = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false };
        private readonly ToolStripButton B查询 = new ToolStripButton("查询");
        private readonly ToolStripButton B下载 = new ToolStripButton("下载中心结算");
        private readonly ToolStripButton B上传 = new ToolStripButton("上传对账");
        private readonly ToolStripButton B退费 = new ToolStripButton("退费");
        private readonly ToolStripButton B返回 = new ToolStripButton("返回");

        public Frm下载门诊结算信息()
        {
            Text = "门诊医保对账管理";
            Width = 1000;
            Height = 600;
            // Runs before T结算日期 is added to the form, using its initial "今天" range.
            DataRefresh();
            SplitContainer split = new SplitContainer { Dock = DockStyle.Fill, Orientation = Orientation.Horizontal };
            split.Panel1.Controls.Add(new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, DataSource = _bsMain });
            split.Panel2.Controls.Add(_gridZx);
            ToolStrip tool = new ToolStrip();
            tool.Items.AddRange(new ToolStripItem[] { B查询, B下载, B上传, B退费, B返回 });
            Controls.Add(split);
            Controls.Add(T结算日期);
            Controls.Add(tool);
            B查询.Click += (s, e) => DataRefresh();
            B下载.Click += B下载_Click;
            B上传.Click += B上传_Click;
            B退费.Click += B退费_Click;
            B返回.Click += (s, e) => Close();
        }

        private void DataRefresh()
        {
            // ZXJSSJ serves both as the filtered date column and as the sort order.
            _bsMain.DataSource = MySql.GetDataTable("*", "YB_CQJSMAIN", "MZ='mz' AND" + ZnGeneral.GetQzrq(T结算日期, "ZXJSSJ", false), "ZXJSSJ");
        }

        private void B下载_Click(object sender, EventArgs e)
        {
            MZJZDetail[] mzjzDetails;
            // Asks the centre using yyyy-MM-dd dates; a false result leaves the lower grid as it
            // was.
            if (!HisClass.Mz_MZJZDetail(T结算日期.DateStart.ToString("yyyy-MM-dd"), T结算日期.DateEnd.ToString("yyyy-MM-dd"), out mzjzDetails)) return;
            DataTable dt = new DataTable();
            foreach (string col in new[] { "门诊流水号", "单据号", "医疗证号", "姓名", "金额", "现金合计", "记帐合计", "结算时间" }) dt.Columns.Add(col);
            foreach (MZJZDetail d in mzjzDetails)
                dt.Rows.Add(d.MZLSH, d.DJH, d.YLZH, MyPublic.ShortsToString(d.XM), d.JE, d.XJHJ, d.JZHJ, d.JSSJ);
            _gridZx.DataSource = dt;
        }

        /// <summary>
        /// 列出的本地结算报给中心核对
        /// </summary>
        private void B上传_Click(object sender, EventArgs e)
        {
            // Maps each listed row: JYLSH to MZLSH, HISID to DJH, SHBZSBH to YLZH, BCJSZJE to JE,
            // XJZF to XJHJ, TCZF to JZHJ and ZXJSSJ to JSSJ, with amounts read as doubles. An
            // empty list sends an empty array.
            MZJZDetail[] mzjzDetails = _bsMain.List.Cast<DataRowView>().Select(dr => new MZJZDetail
            {
                MZLSH = dr["JYLSH"].ToString(), DJH = dr["HISID"].ToString(), YLZH = dr["SHBZSBH"].ToString(),
                XM = MyPublic.StringToShorts(dr["XM"].ToString()), JE = ZnGeneral.GetValueDouble(dr["BCJSZJE"]),
                XJHJ = ZnGeneral.GetValueDouble(dr["XJZF"]), JZHJ = ZnGeneral.GetValueDouble(dr["TCZF"]), JSSJ = dr["ZXJSSJ"].ToString()
            }).ToArray();
            if (HisClass.Mz_UploadMZDZ(mzjzDetails))
            {
                ZnGeneral.JbMess("对账成功!", 1);
            }
        }

        private void B退费_Click(object sender, EventArgs e)
        {
            // Acts on the row at the binding source's current position; when GetBsCurrent returns
            // null, nothing is cancelled.
            DataRow dr = MzClass.GetBsCurrent(_bsMain);
            if (dr != null)
            {
                HisClass.Mz_CancelJs(dr["JYLSH"].ToString(), dr["HISID"].ToString(), dr["KSBM"].ToString(), dr["YLLB"].ToString(), dr,
                    dr["MZ"].ToString(), ZnGeneral.GetValueDecimal(dr["BCJSZJE"]));
            }
        }
    }
}
