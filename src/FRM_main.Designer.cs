namespace ZalraNia {
    partial class FRM_main {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if(disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.TB_log = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // TB_log
            // 
            this.TB_log.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TB_log.Multiline = true;
            this.TB_log.Name = "TB_log";
            this.TB_log.ReadOnly = true;
            this.TB_log.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.TB_log.WordWrap = false;
            // 
            // FRM_main
            // 
            this.ClientSize = new System.Drawing.Size(640, 400);
            this.Controls.Add(this.TB_log);
            this.Name = "FRM_main";
            this.Text = "ZalraNia";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox TB_log;
    }
}
