namespace DimTest
{
    partial class FrmDim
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
            this.components = new System.ComponentModel.Container();
            this.tmrDim = new System.Windows.Forms.Timer(this.components);
            this.tmrMouse = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // tmrDim
            // 
            this.tmrDim.Enabled = true;
            this.tmrDim.Interval = 16;
            this.tmrDim.Tick += new System.EventHandler(this.tmrDim_Tick);
            // 
            // tmrMouse
            // 
            this.tmrMouse.Interval = 3000;
            this.tmrMouse.Tick += new System.EventHandler(this.tmrMouse_Tick);
            // 
            // FrmDim
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(300, 223);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FrmDim";
            this.Opacity = 0D;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "FrmDim";
            this.Load += new System.EventHandler(this.FrmDim_Load);
            this.MouseEnter += new System.EventHandler(this.FrmDim_MouseEnter);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Timer tmrDim;
        public System.Windows.Forms.Timer tmrMouse;
    }
}
