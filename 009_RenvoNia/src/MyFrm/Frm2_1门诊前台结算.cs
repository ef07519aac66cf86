/*
 * Settles an outpatient prescription through the GetYb48 call, using a form built in code. The
 * constructor binds the prescription rows to the grid and loads the outpatient payment categories.
 * Reading a card stores the person row, and settlement needs that row. Settlement copies each
 * bound row into an upload table, sends it with the person and operator parameters, then looks up
 * the local GZ_YBMAIN record for the prescription number. The form returns OK with _decYbjz set
 * only after both the call and that lookup succeed.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using Ipublic.Iclass;
using Ipublic.Imz;
using ZnCommon.MyControl;
using ZnCommon.ZnClass;

namespace RenvoNia.MyFrm
{
    /// <summary>
    /// 门诊前台结算：读卡，列出处方明细，医保门诊结算（交易48）
    /// </summary>
    public class Frm2_1门诊前台结算 : Form
    {
        /// <summary>
        /// 医保支付金额（统筹支付+个人账户支付）
        /// </summary>
        public decimal _decYbjz = 0;

        private readonly DataRow _drCfmxbx;
        private readonly DataTable _dtCfq;
        private readonly WeldeDor.YhClass.HisInterfac _hisInterfac = new WeldeDor.YhClass.HisInterfac();
        /// <summary>
        /// Null until a card is read; B结算 refuses to settle while it is null, and Ry reads every
        /// person field from it.
        /// </summary>
        private DataRow _drRy;
        private readonly MyC1FlexGrid myC1FlexGrid1 = new MyC1FlexGrid { Dock = DockStyle.Fill };
        private readonly ComboBox C支付类别 = new ComboBox { Width = 160 };
        private readonly Label T人员信息 = new Label { AutoSize = true, Padding = new Padding(0, 6, 0, 0) };
        private readonly Button B读卡 = new Button { Text = "读卡" };
        private readonly Button B结算 = new Button { Text = "结算" };
        private readonly Button B退出 = new Button { Text = "退出" };

        public Frm2_1门诊前台结算(DataRow _drCfmxbx, DataTable _dtCfq)
        {
            this._drCfmxbx = _drCfmxbx;
            Text = "医保门诊前台结算";
            Width = 900;
            Height = 500;
            StartPosition = FormStartPosition.CenterScreen;
            FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 36 };
            panel.Controls.AddRange(new Control[] { new Label { Text = "支付类别", AutoSize = true, Padding = new Padding(0, 6, 0, 0) }, C支付类别, B读卡, B结算, B退出, T人员信息 });
            Controls.Add(myC1FlexGrid1);
            Controls.Add(panel);
            this._dtCfq = FrmMzClass.DataRefresh(myC1FlexGrid1, _dtCfq, "医保");
            _hisInterfac.GetZffs("门诊", C支付类别);
            T人员信息.Text = "姓名：" + _drCfmxbx["CF_XM"].GetValueString().Trim();
            B读卡.Click += B读卡_Click;
            B结算.Click += B结算_Click;
            B退出.Click += (s, e) => Close();
        }

        private void B读卡_Click(object sender, EventArgs e)
        {
            DataRow dr = MyClass.MyClass.GzGetYb03();
            // A failed read keeps any person read earlier.
            if (dr == null) return;
            _drRy = dr;
            T人员信息.Text = string.Format("个人编号：{0}　姓名：{1}", Ry("aac001"), Ry("aac003"));
        }

        /// <summary>
        /// 人员信息字段：贵州中心以 prm_ 开头命名，银海、攀枝花、贵港中心不带前缀
        /// </summary>
        private object Ry(string field)
        {
            // Example: for "aac001" this returns the prm_aac001 column when the table has it, and
            // otherwise the aac001 column.
            return _drRy.Table.Columns.Contains("prm_" + field) ? _drRy["prm_" + field] : _drRy[field];
        }

        private void B结算_Click(object sender, EventArgs e)
        {
            if (_drRy == null)
            {
                ZnGeneral.JbMess("请先读卡！");
                return;
            }
            DataTable dtSc = MyClass.MyClass.GetScCfq();
            // Builds one upload row per bound prescription row; department, doctor and date come
            // from the same header row for every line.
            foreach (DataRow drCfq in _dtCfq.Rows)
            {
                DataRow dr = dtSc.NewRow();
                MyClass.MyClass.UpScCfq(ref dr, drCfq);
                dr["yke123"] = _drCfmxbx["CF_KS"];
                dr["ykc141"] = _drCfmxbx["CF_YS"];
                dr["aae036"] = _drCfmxbx["CF_CFRQ"].GetDateTimeToString(19);
                dtSc.Rows.Add(dr);
            }
            string cfh = _drCfmxbx["CF_CFH"].ToString();
            Hashtable hs = new Hashtable
            {
                { "prm_aac001", Ry("aac001") },
                { "prm_aka130", C支付类别.Text.Split('.')[0] },
                { "prm_yab003", _hisInterfac._yab003 },
                { "prm_hisbh", _hisInterfac._hisbh },
                { "prm_aae011", _hisInterfac._czybm },
                { "prm_ykc141", _hisInterfac._czyxm },
                { "prm_aae036", DateTime.Now.GetDateTimeToString(19) }
            };
            decimal dBxje;
            // A null result leaves the form open and _decYbjz at 0, so the user can try again; the
            // out value is what is later stored in _decYbjz.
            if (_hisInterfac.GetYb48("m", cfh, MyClass.MyClass._hsGZ_YBMAIN, hs, dtSc, "prm_yka248+prm_akc087", out dBxje) == null) return;
            // 中心未确认时本地没有结算编号，可重新结算
            DataTable dt = UpLocaData.GetGzYbmainDr(cfh);
            if (dt.Rows.Count == 0 || dt.Rows[0]["PRM_YKA103"].GetValueString() == "") return;
            _decYbjz = dBxje;
            DialogResult = DialogResult.OK;
        }
    }
}
