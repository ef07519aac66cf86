namespace LanbeTia.MyFrm
{
    partial class Frm6_3住院费用上传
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
