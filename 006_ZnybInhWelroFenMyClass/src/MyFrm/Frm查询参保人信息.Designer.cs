namespace ZnybInhWelroFen.MyFrm
{
    partial class Frm查询参保人信息
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.Lhbh = new System.Windows.Forms.Label();
            this.Thbh = new ZnCommon.MyControl.MyTextBox();
            this.Lbrxm = new System.Windows.Forms.Label();
            this.Tbrxm = new ZnCommon.MyControl.MyTextBox();
            this.Lxb = new System.Windows.Forms.Label();
            this.Txb = new ZnCommon.MyControl.MyTextBox();
            this.Lbrnl = new System.Windows.Forms.Label();
            this.Tbrnl = new ZnCommon.MyControl.MyTextBox();
            this.Ldzbm = new System.Windows.Forms.Label();
            this.Tdzbm = new ZnCommon.MyControl.MyTextBox();
            this.Lcbzt = new System.Windows.Forms.Label();
            this.Tcbzt = new ZnCommon.MyControl.MyTextBox();
            this.B确定 = new ZnCommon.MyControl.MyButtonRzz();
            this.B取消 = new ZnCommon.MyControl.MyButtonRzz();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // Lhbh
            // 
            this.Lhbh.Location = new System.Drawing.Point(10, 28);
            this.Lhbh.Size = new System.Drawing.Size(80, 20);
            this.Lhbh.Text = "合作医疗证号";
            // 
            // Thbh
            // 
            this.Thbh.Location = new System.Drawing.Point(92, 25);
            this.Thbh.Name = "Thbh";
            this.Thbh.Size = new System.Drawing.Size(110, 25);
            // 
            // Lbrxm
            // 
            this.Lbrxm.Location = new System.Drawing.Point(210, 28);
            this.Lbrxm.Size = new System.Drawing.Size(80, 20);
            this.Lbrxm.Text = "姓名";
            // 
            // Tbrxm
            // 
            this.Tbrxm.Location = new System.Drawing.Point(292, 25);
            this.Tbrxm.Name = "Tbrxm";
            this.Tbrxm.Size = new System.Drawing.Size(110, 25);
            // 
            // Lxb
            // 
            this.Lxb.Location = new System.Drawing.Point(410, 28);
            this.Lxb.Size = new System.Drawing.Size(80, 20);
            this.Lxb.Text = "性别";
            // 
            // Txb
            // 
            this.Txb.Location = new System.Drawing.Point(492, 25);
            this.Txb.Name = "Txb";
            this.Txb.Size = new System.Drawing.Size(110, 25);
            // 
            // Lbrnl
            // 
            this.Lbrnl.Location = new System.Drawing.Point(10, 60);
            this.Lbrnl.Size = new System.Drawing.Size(80, 20);
            this.Lbrnl.Text = "年龄";
            // 
            // Tbrnl
            // 
            this.Tbrnl.Location = new System.Drawing.Point(92, 57);
            this.Tbrnl.Name = "Tbrnl";
            this.Tbrnl.Size = new System.Drawing.Size(110, 25);
            // 
            // Ldzbm
            // 
            this.Ldzbm.Location = new System.Drawing.Point(210, 60);
            this.Ldzbm.Size = new System.Drawing.Size(80, 20);
            this.Ldzbm.Text = "地址";
            // 
            // Tdzbm
            // 
            this.Tdzbm.Location = new System.Drawing.Point(292, 57);
            this.Tdzbm.Name = "Tdzbm";
            this.Tdzbm.Size = new System.Drawing.Size(110, 25);
            // 
            // Lcbzt
            // 
            this.Lcbzt.Location = new System.Drawing.Point(410, 60);
            this.Lcbzt.Size = new System.Drawing.Size(80, 20);
            this.Lcbzt.Text = "参保状态";
            // 
            // Tcbzt
            // 
            this.Tcbzt.Location = new System.Drawing.Point(492, 57);
            this.Tcbzt.Name = "Tcbzt";
            this.Tcbzt.Size = new System.Drawing.Size(110, 25);
            // 
            // B确定
            // 
            this.B确定.Location = new System.Drawing.Point(610, 23);
            this.B确定.Name = "B确定";
            this.B确定.Size = new System.Drawing.Size(90, 28);
            this.B确定.Text = "确定";
            this.B确定.Click += new System.EventHandler(this.B确定_Click);
            // 
            // B取消
            // 
            this.B取消.Location = new System.Drawing.Point(705, 23);
            this.B取消.Name = "B取消";
            this.B取消.Size = new System.Drawing.Size(90, 28);
            this.B取消.Text = "取消";
            this.B取消.Click += new System.EventHandler(this.B取消_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.Lhbh);
            this.groupBox1.Controls.Add(this.Thbh);
            this.groupBox1.Controls.Add(this.Lbrxm);
            this.groupBox1.Controls.Add(this.Tbrxm);
            this.groupBox1.Controls.Add(this.Lxb);
            this.groupBox1.Controls.Add(this.Txb);
            this.groupBox1.Controls.Add(this.Lbrnl);
            this.groupBox1.Controls.Add(this.Tbrnl);
            this.groupBox1.Controls.Add(this.Ldzbm);
            this.groupBox1.Controls.Add(this.Tdzbm);
            this.groupBox1.Controls.Add(this.Lcbzt);
            this.groupBox1.Controls.Add(this.Tcbzt);
            this.groupBox1.Controls.Add(this.B确定);
            this.groupBox1.Controls.Add(this.B取消);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(820, 95);
            this.groupBox1.Text = "参合人员";
            this.AcceptButton = this.B确定;
            // 
            // Frm查询参保人信息
            // 
            this.ClientSize = new System.Drawing.Size(820, 95);
            this.Controls.Add(this.groupBox1);
            this.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.Name = "Frm查询参保人信息";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "参合人员信息";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label Lhbh;
        private ZnCommon.MyControl.MyTextBox Thbh;
        private System.Windows.Forms.Label Lbrxm;
        private ZnCommon.MyControl.MyTextBox Tbrxm;
        private System.Windows.Forms.Label Lxb;
        private ZnCommon.MyControl.MyTextBox Txb;
        private System.Windows.Forms.Label Lbrnl;
        private ZnCommon.MyControl.MyTextBox Tbrnl;
        private System.Windows.Forms.Label Ldzbm;
        private ZnCommon.MyControl.MyTextBox Tdzbm;
        private System.Windows.Forms.Label Lcbzt;
        private ZnCommon.MyControl.MyTextBox Tcbzt;
        private ZnCommon.MyControl.MyButtonRzz B确定;
        private ZnCommon.MyControl.MyButtonRzz B取消;
    }
}
