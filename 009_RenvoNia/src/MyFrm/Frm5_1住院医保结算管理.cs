/*
 * Adds the insurance transactions to the buttons of the base inpatient settlement form. Each
 * override first runs the base handler, then reads Tag as a DataRow and does nothing when Tag is
 * not one. Several calls pass that row by reference to the interface. Hs builds the common
 * parameters from the prm_ columns of an already registered row, so every call that uses it needs
 * those columns filled. The form loads its list through B刷新_Click when it is shown.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using ZnCommon.ZnClass;

namespace RenvoNia.MyFrm
{
    /// <summary>
    /// 贵州医保住院结算管理：入院（21）、修改（23）、取消入院（22）、费用上传（31）与删除（33）、
    /// 出院（25）与回退（26）、预结算（43）、结算（41）与取消结算（42）
    /// </summary>
    public class Frm5_1住院医保结算管理 : Ipublic.Izy.Frm_public住院医保结算管理系统
    {
        /// <summary>
        /// 医保支付金额的字段：统筹支付+个人账户支付
        /// </summary>
        private const string YbName = "prm_yka248+prm_akc087";
        private readonly WeldeDor.YhClass.HisInterfac _hisInterfac = new WeldeDor.YhClass.HisInterfac();
        /// <summary>
        /// Filled with the inpatient payment categories; only the text before the first dot is
        /// sent, at admission and at modification.
        /// </summary>
        private readonly ToolStripComboBox C支付类别 = new ToolStripComboBox { Width = 120 };

        public Frm5_1住院医保结算管理()
        {
            Text = "贵州医保住院结算管理";
            // Reuses the base form's spare ToolFj1 item as the pre-settlement button, which
            // ToolFj1_Click handles.
            ToolFj_.Visible = true;
            ToolFj1.Text = "住院预结算";
            ToolFj1.Visible = true;
            toolStrip1.Items.Add(new ToolStripLabel("支付类别"));
            toolStrip1.Items.Add(C支付类别);
            _hisInterfac.GetZffs("住院", C支付类别.ComboBox);
            Load += (s, e) => B刷新_Click(s, e);
        }

        /// <summary>
        /// 已登记就诊的交易参数
        /// </summary>
        private Hashtable Hs(DataRow dr)
        {
            return new Hashtable
            {
                { "prm_akc190", dr["prm_akc190"] },
                { "prm_aac001", dr["prm_aac001"] },
                { "prm_aka130", dr["prm_aka130"] },
                { "prm_yab003", dr["prm_yab003"] },
                { "prm_ykb065", dr["prm_ykb065"] },
                { "prm_aae011", _hisInterfac._czybm }
            };
        }

        protected override void B入院办理_Click(object sender, EventArgs e)
        {
            base.B入院办理_Click(sender, e);
            DataRow dr = Tag as DataRow;
            if (dr == null) return;
            // Admission builds its own parameters because the prm_ columns are not yet filled: the
            // person number is the trimmed xx_ylzh and the category is the current selection.
            Hashtable hs = new Hashtable
            {
                { "prm_aac001", dr["xx_ylzh"].ToString().Trim() },
                { "prm_aka130", C支付类别.Text.Split('.')[0] },
                { "prm_yab003", _hisInterfac._yab003 },
                { "prm_hisbh", _hisInterfac._hisbh },
                { "prm_aae011", _hisInterfac._czybm }
            };
            _hisInterfac.GetYb21(dr["zy_zyh"].ToString(), MyClass.MyClass._hsGZ_YBMAIN, hs, ref dr);
        }

        protected override void B入院办理修改_Click(object sender, EventArgs e)
        {
            base.B入院办理修改_Click(sender, e);
            DataRow dr = Tag as DataRow;
            if (dr == null) return;
            Hashtable hs = Hs(dr);
            // Replaces the stored category with the current selection, so a changed choice is what
            // the modification sends.
            hs["prm_aka130"] = C支付类别.Text.Split('.')[0];
            _hisInterfac.GetYb23(dr["zy_zyh"].ToString(), MyClass.MyClass._hsGZ_YBMAIN, hs, ref dr);
        }

        protected override void B取消入院办理_Click(object sender, EventArgs e)
        {
            base.B取消入院办理_Click(sender, e);
            DataRow dr = Tag as DataRow;
            if (dr != null) _hisInterfac.GetYb22(Hs(dr), ref dr);
        }

        protected override void B费用上传_Click(object sender, EventArgs e)
        {
            base.B费用上传_Click(sender, e);
            DataRow dr = Tag as DataRow;
            if (dr == null) return;
            // Fee upload runs in its own dialog that is given the row; the dialog is disposed
            // after it closes.
            Frm6_3住院费用上传 frm = new Frm6_3住院费用上传(dr);
            frm.ShowDialog();
            frm.Dispose();
        }

        protected override void B取消上传费用_Click(object sender, EventArgs e)
        {
            base.B取消上传费用_Click(sender, e);
            DataRow dr = Tag as DataRow;
            if (dr != null) _hisInterfac.GetYb33(Hs(dr), ref dr);
        }

        protected override void B出院办理_Click(object sender, EventArgs e)
        {
            base.B出院办理_Click(sender, e);
            DataRow dr = Tag as DataRow;
            if (dr != null) _hisInterfac.GetYb25(Hs(dr));
        }

        protected override void B取消出院办理_Click(object sender, EventArgs e)
        {
            base.B取消出院办理_Click(sender, e);
            DataRow dr = Tag as DataRow;
            if (dr != null) _hisInterfac.GetYb26(Hs(dr));
        }

        /// <summary>
        /// 住院预结算
        /// </summary>
        protected override void ToolFj1_Click(object sender, EventArgs e)
        {
            base.ToolFj1_Click(sender, e);
            DataRow dr = Tag as DataRow;
            // Sends the row's zy_yyje as a decimal together with the field sum named by YbName.
            if (dr != null) _hisInterfac.GetYb43(Hs(dr), YbName, dr["zy_yyje"].GetValueDecimal());
        }

        protected override void B补偿结算_Click(object sender, EventArgs e)
        {
            base.B补偿结算_Click(sender, e);
            DataRow dr = Tag as DataRow;
            if (dr == null) return;
            decimal dBxje;
            _hisInterfac.GetYb41(dr["zy_zyh"].ToString(), MyClass.MyClass._hsGZ_YBMAIN, Hs(dr), YbName, out dBxje, ref dr);
        }

        protected override void B取消补偿结算_Click(object sender, EventArgs e)
        {
            base.B取消补偿结算_Click(sender, e);
            DataRow dr = Tag as DataRow;
            // Cancellation goes through the shared GzGetYb42 with "z" and the admission number,
            // not through the interface object.
            if (dr != null) MyClass.MyClass.GzGetYb42("z", dr["zy_zyh"].ToString(), ref dr);
        }
    }
}
