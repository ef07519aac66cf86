namespace DrareTo.MyFrm
{
    partial class Frm读人员信息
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
            this.label1 = new System.Windows.Forms.Label();
            this.T个人编号 = new System.Windows.Forms.TextBox();
            this.B读取 = new System.Windows.Forms.Button();
            this.B取消 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 18);
            this.label1.Name = "label1";
            this.label1.Text = "个人编号(空为读卡)";
            // 
            // T个人编号
            // 
            this.T个人编号.Location = new System.Drawing.Point(140, 14);
            this.T个人编号.Name = "T个人编号";
            this.T个人编号.Size = new System.Drawing.Size(160, 23);
            this.T个人编号.TabIndex = 0;
            // 
            // B读取
            // 
            this.B读取.Location = new System.Drawing.Point(140, 50);
            this.B读取.Name = "B读取";
            this.B读取.Size = new System.Drawing.Size(75, 28);
            this.B读取.TabIndex = 1;
            this.B读取.Text = "读取";
            this.B读取.Click += new System.EventHandler(this.B读取_Click);
            // 
            // B取消
            // 
            this.B取消.Location = new System.Drawing.Point(225, 50);
            this.B取消.Name = "B取消";
            this.B取消.Size = new System.Drawing.Size(75, 28);
            this.B取消.TabIndex = 2;
            this.B取消.Text = "取消";
            this.B取消.Click += new System.EventHandler(this.B取消_Click);
            // 
            // Frm读人员信息
            // 
            this.AcceptButton = this.B读取;
            this.CancelButton = this.B取消;
            this.ClientSize = new System.Drawing.Size(320, 92);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.T个人编号);
            this.Controls.Add(this.B读取);
            this.Controls.Add(this.B取消);
            this.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Frm读人员信息";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "读取参保人员信息";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox T个人编号;
        private System.Windows.Forms.Button B读取;
        private System.Windows.Forms.Button B取消;
    }
}
