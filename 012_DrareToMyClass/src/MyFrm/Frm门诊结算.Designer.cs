namespace DrareTo.MyFrm
{
    partial class Frm门诊结算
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
            this.myC1FlexGrid1 = new ZnCommon.MyControl.MyC1FlexGrid();
            this.panel1 = new System.Windows.Forms.Panel();
            this.L病人 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.T个人编号 = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.T医疗类别 = new System.Windows.Forms.TextBox();
            this.L结算 = new System.Windows.Forms.Label();
            this.B读卡 = new System.Windows.Forms.Button();
            this.B结算 = new System.Windows.Forms.Button();
            this.B回退 = new System.Windows.Forms.Button();
            this.B关闭 = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.myC1FlexGrid1)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // myC1FlexGrid1
            // 
            this.myC1FlexGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myC1FlexGrid1.Name = "myC1FlexGrid1";
            this.myC1FlexGrid1.TabIndex = 1;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.L病人);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.T个人编号);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.T医疗类别);
            this.panel1.Controls.Add(this.L结算);
            this.panel1.Controls.Add(this.B读卡);
            this.panel1.Controls.Add(this.B结算);
            this.panel1.Controls.Add(this.B回退);
            this.panel1.Controls.Add(this.B关闭);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(760, 96);
            this.panel1.TabIndex = 0;
            // 
            // L病人
            // 
            this.L病人.AutoSize = true;
            this.L病人.Location = new System.Drawing.Point(12, 10);
            this.L病人.Name = "L病人";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 40);
            this.label1.Name = "label1";
            this.label1.Text = "个人编号";
            // 
            // T个人编号
            // 
            this.T个人编号.Location = new System.Drawing.Point(75, 36);
            this.T个人编号.Name = "T个人编号";
            this.T个人编号.ReadOnly = true;
            this.T个人编号.Size = new System.Drawing.Size(130, 23);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(215, 40);
            this.label2.Name = "label2";
            this.label2.Text = "医疗类别";
            // 
            // T医疗类别
            // 
            this.T医疗类别.Location = new System.Drawing.Point(278, 36);
            this.T医疗类别.Name = "T医疗类别";
            this.T医疗类别.Size = new System.Drawing.Size(50, 23);
            this.T医疗类别.Text = "11";
            // 
            // L结算
            // 
            this.L结算.AutoSize = true;
            this.L结算.Location = new System.Drawing.Point(12, 70);
            this.L结算.Name = "L结算";
            // 
            // B读卡
            // 
            this.B读卡.Location = new System.Drawing.Point(400, 34);
            this.B读卡.Name = "B读卡";
            this.B读卡.Size = new System.Drawing.Size(75, 28);
            this.B读卡.Text = "读卡";
            this.B读卡.Click += new System.EventHandler(this.B读卡_Click);
            // 
            // B结算
            // 
            this.B结算.Location = new System.Drawing.Point(485, 34);
            this.B结算.Name = "B结算";
            this.B结算.Size = new System.Drawing.Size(75, 28);
            this.B结算.Text = "结算";
            this.B结算.Click += new System.EventHandler(this.B结算_Click);
            // 
            // B回退
            // 
            this.B回退.Enabled = false;
            this.B回退.Location = new System.Drawing.Point(570, 34);
            this.B回退.Name = "B回退";
            this.B回退.Size = new System.Drawing.Size(75, 28);
            this.B回退.Text = "回退";
            this.B回退.Click += new System.EventHandler(this.B回退_Click);
            // 
            // B关闭
            // 
            this.B关闭.Location = new System.Drawing.Point(655, 34);
            this.B关闭.Name = "B关闭";
            this.B关闭.Size = new System.Drawing.Size(75, 28);
            this.B关闭.Text = "关闭";
            this.B关闭.Click += new System.EventHandler(this.B关闭_Click);
            // 
            // Frm门诊结算
            // 
            this.ClientSize = new System.Drawing.Size(760, 460);
            this.Controls.Add(this.myC1FlexGrid1);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.Name = "Frm门诊结算";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "邢台医保门诊结算";
            this.Load += new System.EventHandler(this.Frm门诊结算_Load);
            ((System.ComponentModel.ISupportInitialize)(this.myC1FlexGrid1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private ZnCommon.MyControl.MyC1FlexGrid myC1FlexGrid1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label L病人;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox T个人编号;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox T医疗类别;
        private System.Windows.Forms.Label L结算;
        private System.Windows.Forms.Button B读卡;
        private System.Windows.Forms.Button B结算;
        private System.Windows.Forms.Button B回退;
        private System.Windows.Forms.Button B关闭;
    }
}
