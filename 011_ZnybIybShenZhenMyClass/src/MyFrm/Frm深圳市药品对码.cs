/*
 * Extends the shared item-matching form with two toolbar buttons. One reports the mapping of the
 * currently selected hospital item to the insurance centre. The other lets the user pick a disease
 * from the downloaded dictionary and reports its code. The constructor passes the catalogue table
 * and its column names to the base form.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using ZnCommon.MyDataConnection;
using ZnCommon.ZnClass;
using ZnybIybShenZhen.MyClass;
using ZnybInterface.MainFrm;

namespace ZnybIybShenZhen.MyFrm
{
    /// <summary>
    /// 深圳市医保项目对码：医院的药品和诊疗项目对到下载的医保目录（GZ_YBXM），再把对码报给医保中心；
    /// 疾病从下载的疾病目录（GZ_NHDICT）中选出报给中心
    /// </summary>
    public class Frm深圳市药品对码 : Frm药品对码
    {
        private readonly ToolStripButton B上传 = new ToolStripButton("上传对码");
        private readonly ToolStripButton B疾病上传 = new ToolStripButton("上传疾病");

        public Frm深圳市药品对码() : base("GZ_YBXM", "YKA002", "YKA003", "YKA389", 1, false)
        {
            Text = "深圳市医保项目对码";
            // Adds the buttons to the first ToolStrip among the form's direct controls; First
            // throws if the base form has none.
            Controls.OfType<ToolStrip>().First().Items.AddRange(new ToolStripItem[] { B上传, B疾病上传 });
            B上传.Click += B上传_Click;
            B疾病上传.Click += B疾病上传_Click;
        }

        /// <summary>
        /// 当前项目的对码报给中心：药品用 GZ_YPXXB 的行，诊疗项目用 GZ_MZXMDMB 的行
        /// </summary>
        private void B上传_Click(object sender, EventArgs e)
        {
            DataRowView xm = _bsXm.Current as DataRowView;
            if (xm == null)
            {
                ZnGeneral.JbMess("请选择项目后继续！");
                return;
            }
            // LB holds a table name that is joined into the SQL text, so it decides which local
            // table is read; only the item code is a parameter. Rows[0] throws when no row
            // matches.
            string lb = xm["LB"].ToString();
            DataRow dr = RunSqlCommon.GetDataTableSql("SELECT * FROM " + lb + " WHERE YP_XMBM=@xm",
                new Dictionary<string, object> { { "@xm", xm["YP_XMBM"] } }).Rows[0];
            // Rows from GZ_YPXXB go up as drugs; rows from any other table are sent as treatment
            // items.
            if (lb == "GZ_YPXXB" ? HisClass.Ml_UpdateYLJGYPML(dr) : HisClass.Ml_UpdateYLJGZLML(dr))
            {
                ZnGeneral.JbMess("上传成功!", 1);
            }
        }

        private void B疾病上传_Click(object sender, EventArgs e)
        {
            // A null row means nothing was picked, and then nothing is sent.
            DataRow dr = ZnGeneral.GridShow(MySql.GetDataTable("BM,NHMC", "GZ_NHDICT"), "");
            if (dr != null)
            {
                HisClass.Ml_UpdateYLJGJBML(dr["BM"].ToString().Trim());
            }
        }
    }
}
