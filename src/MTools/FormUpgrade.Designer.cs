namespace MTools {
    partial class FormUpgrade {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent() {
			this.panelUpgrade = new System.Windows.Forms.Panel();
			this.SuspendLayout();
			// 
			// panelUpgrade
			// 
			this.panelUpgrade.AutoScroll = true;
			this.panelUpgrade.Location = new System.Drawing.Point(13, 14);
			this.panelUpgrade.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this.panelUpgrade.Name = "panelUpgrade";
			this.panelUpgrade.Size = new System.Drawing.Size(388, 434);
			this.panelUpgrade.TabIndex = 0;
			// 
			// FormUpgrade
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 19F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(414, 462);
			this.Controls.Add(this.panelUpgrade);
			this.Font = new System.Drawing.Font("微软雅黑", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormUpgrade";
			this.ShowInTaskbar = false;
			this.Text = "升级状态";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormUpgrade_FormClosing);
			this.ResumeLayout(false);

		}

		#endregion
		private System.Windows.Forms.Panel panelUpgrade;
	}
}
