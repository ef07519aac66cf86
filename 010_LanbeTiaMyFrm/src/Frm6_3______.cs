/*
 * Form that takes one row, hands it to the inherited upload form on load, and refreshes. After the
 * inherited upload step, each row in Tag is copied into a new table that goes to Run1103 together
 * with the stored row. A true result disables the upload button.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Ipublic.Izy;
using LanbeTia.MyClass;

namespace LanbeTia.MyFrm
{
    public partial class Frm6_3住院费用上传 : Frm_Public住院费用上传
    {
        DataRow _drGrid;
        public Frm6_3住院费用上传(DataRow drGrid)
        {
            _drGrid = drGrid;
            InitializeComponent();
        }
        private void Frm7_1住院费用上传_Load(object sender, EventArgs e)
        {
            // Both fields are set before the refresh handler is called.
            _drFzxxb = _drGrid;
            _yblx = "医保";
            B刷新_Click(sender, e);
        }

        protected override void B未上传费用上传_Click(object sender, EventArgs e)
        {
            base.B未上传费用上传_Click(sender, e);
            var dt = Tag as DataTable;
            // Tag is read only after the base handler has run; an empty or missing table means
            // nothing is sent.
            if (dt == null || dt.Rows.Count == 0) return;
            var dtScKf = MyClass.MyClass.GetScCfq();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                var drNew = dtScKf.NewRow();
                // The loop index is passed along with each source row.
                MyClass.MyClass.UpScCfq(ref drNew, dt.Rows[i], _drGrid, i);
                dtScKf.Rows.Add(drNew);
            }

            if (HisClass.Run1103(_drGrid, dtScKf)) B未上传费用上传.Enabled = false;
        }
    }
}
