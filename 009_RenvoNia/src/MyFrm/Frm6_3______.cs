/*
 * Uploads a patient's inpatient fee rows in batches of 100 from a form derived from the shared
 * inpatient-fee upload form. On load, the patient row given to the constructor is copied into the
 * base form's fields and a refresh is run. The upload override runs the base handler first, then
 * reads the fee table held in Tag. For each batch it fills a shared upload table, sends it through
 * GetYb31, and writes any returned message back onto the matching fee row. A progress bar tracks
 * the batches, and a summary message follows.
 */
using C1.Win.C1FlexGrid;
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using ZnCommon.ZnClass;
using ZnCommon.ZnControl;
using RenvoNia.MyClass;

namespace RenvoNia.MyFrm
{
    public class Frm6_3住院费用上传 : Ipublic.Izy.Frm_Public住院费用上传
    {

        /// <summary>
        /// Patient row that supplies the upload parameters and the department and doctor fields; it
        /// is passed by ref to GetYb31, so that call may change it.
        /// </summary>
        private DataRow _drGrid;
        private WeldeDor.YhClass.HisInterfac _hisInterfac = new WeldeDor.YhClass.HisInterfac();

        private System.ComponentModel.IContainer components = null;
        public Frm6_3住院费用上传(DataRow drGrid)
        {
            _drGrid = drGrid;
            InitializeComponent();
        }


        private void Frm7_1住院费用上传_Load(object sender, EventArgs e)
        {
            // The base fields are set before the refresh call so that the refresh works on this
            // patient.
            _drFzxxb = _drGrid;
            _yblx = "医保";
            B刷新_Click(sender, e);
        }

        protected override void B未上传费用上传_Click(object sender, EventArgs e)
        {
            base.B未上传费用上传_Click(sender, e);
            DataTable zTable = Tag as DataTable;
            // Nothing is uploaded unless Tag holds a non-empty DataTable once the base handler has
            // run.
            if (zTable == null||zTable.Rows.Count==0) return;
            MyProgressBar pb = new MyProgressBar();
            DataTable ScCfq = MyClass.MyClass.GetScCfq();
            Hashtable hsParm = new Hashtable()
                            {
                                 {"akc190",_drGrid["prm_akc190"]}
                                ,{"aka130",_drGrid["prm_aka130"]}
                                ,{"yab003",_drGrid["prm_yab003"]}
                                ,{"aac001",_drGrid["xx_ylzh"]}//医疗账号
                                ,{"ykb065",_drGrid["prm_ykb065"]}
                            };
            decimal CishuAll = 100;
            // Number of batches, rounded up: 250 rows gives Ceiling(2.5) = 3 batches.
            decimal cishu = Math.Ceiling(Convert.ToDecimal(zTable.Rows.Count) / CishuAll);
            int cc = 0;
            int number = 0;
            for (int ic = 0; ic < cishu; ic++)
            {
                // The one upload table is reused for every batch, so it is cleared to stop the
                // previous batch's rows being resent.
                ScCfq.Rows.Clear();
                for (int i = 0; i < CishuAll; i++)
                {
                    // cc keeps counting past the last row, and this check skips those slots in the
                    // final batch; for 250 rows, cc goes up to 300.
                    if (cc < zTable.Rows.Count)
                    {
                        DataRow drSc = zTable.Rows[cc];
                        DataRow dr1 = ScCfq.NewRow();
                        MyClass.MyClass.UpScCfq(ref dr1, drSc);
                        dr1["yka098"] = _drGrid["XX_CYKB"];
                        dr1["yka099"] = _drGrid["ZZYS"];
                        dr1["yka101"] = _drGrid["XX_CYKB"];
                        dr1["yka102"] = _drGrid["ZZYS"];
                        dr1["yke123"] = drSc["zy_zxsj"];
                        dr1["ykc141"] = drSc["zy_zxff"];
                        dr1["aae036"] = drSc["zy_zxsj"];
                        ScCfq.Rows.Add(dr1);
                    }
                    cc++;
                }
                // The amount passed is the XY_SE total of the whole fee table, not of the current
                // batch.
                DataTable Table1 = _hisInterfac.GetYb31(hsParm, ScCfq, ZnGeneral.GetValueDecimal(zTable.Compute("sum(XY_SE)","")), ref _drGrid,"31");
                if (Table1 != null && Table1.Rows.Count > 0)
                {
                    foreach (DataRow dr in Table1.Rows)
                    {
                        // Each returned row is matched to its fee row by yka105 = ID; rows with no
                        // match, or with an empty message, are skipped.
                        DataRow[] drSub = zTable.Select(string.Format("ID={0}", dr["yka105"]));
                        if (drSub.Length == 0) continue;
                        string mess = ZnGeneral.GetValueString(dr["message"]).Trim();
                        if (string.IsNullOrEmpty(mess)) continue;
                        drSub[0]["MESS"] = mess;
                        number++;
                    }
                }
                // Progress is reported before each batch is counted as done: 3 batches show 0, 33
                // and 66, then 100 after the loop.
                pb.PtValue((int)((Convert.ToDecimal(ic) / Convert.ToDecimal(cishu)) * 100));
            }
            pb.PtValue(100);
            if (number == 0)
            {
                ZnGeneral.JbMess("住院费用明细上传成功！");
            }
            else
            {
                ZnGeneral.JbMess(String.Format("{0}条数据上传有误!", number));
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // Frm6_3住院费用上传
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(284, 161);
            this.Name = "Frm6_3住院费用上传";
            this.Load += new System.EventHandler(this.Frm7_1住院费用上传_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
