/*
 * Lists saved inpatient or outpatient settlements and cancels the selected one through GzGetYb42
 * with the lowercased type.
 */
using System;
using System.Data;

namespace RenvoNia.MyFrm
{
    /// <summary>
    /// HIS结算查询：本地保存的住院（Z）或门诊（M）医保结算，可取消结算（交易42）
    /// </summary>
    public class Frm8_3HIS结算查询 : Ipublic.Ifrm.Frm_PublicHis结算查询
    {
        public Frm8_3HIS结算查询(string mz)
        {
            // GZ_YBMAIN 的 MZ 以小写保存
            _mz = mz.ToLower();
            Text = _mz == "z" ? "HIS住院结算查询" : "HIS门诊结算查询";
        }

        protected override void B取消结算_Click(object sender, EventArgs e)
        {
            base.B取消结算_Click(sender, e);
            DataRowView drv = Tag as DataRowView;
            if (drv == null) return;
            // 列表行不是住院界面的行，不传给回退
            DataRow drGrid = null;
            // Passes a null row reference; only a true result reloads the list through
            // B获取数据_Click.
            if (MyClass.MyClass.GzGetYb42(_mz, drv["ZY_ZYH"].ToString(), ref drGrid))
                B获取数据_Click(sender, e);
        }
    }
}
