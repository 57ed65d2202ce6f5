namespace ExamplePublisherClient
{
    partial class MenuView
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージド リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.PrescriptionLunch = new System.Windows.Forms.Button();
            this.DoctorIdText = new System.Windows.Forms.TextBox();
            this.DoctorIdLabel = new System.Windows.Forms.Label();
            this.NotifyCloseButton = new System.Windows.Forms.Button();
            this.PharmacistIdLabel = new System.Windows.Forms.Label();
            this.PharmacistIdText = new System.Windows.Forms.TextBox();
            this.DispenseLunch = new System.Windows.Forms.Button();
            this.SIngGroup = new System.Windows.Forms.GroupBox();
            this.ApiServerButton = new System.Windows.Forms.RadioButton();
            this.LibraryButton = new System.Windows.Forms.RadioButton();
            this.DocumentLunch = new System.Windows.Forms.Button();
            this.SIngGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // PrescriptionLunch
            // 
            this.PrescriptionLunch.Location = new System.Drawing.Point(418, 22);
            this.PrescriptionLunch.Margin = new System.Windows.Forms.Padding(4);
            this.PrescriptionLunch.Name = "PrescriptionLunch";
            this.PrescriptionLunch.Size = new System.Drawing.Size(144, 53);
            this.PrescriptionLunch.TabIndex = 0;
            this.PrescriptionLunch.Text = "処方箋\r\n発行アプリ";
            this.PrescriptionLunch.UseVisualStyleBackColor = true;
            this.PrescriptionLunch.Click += new System.EventHandler(this.PrescriptionLunch_Click);
            // 
            // DoctorIdText
            // 
            this.DoctorIdText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.DoctorIdText.Location = new System.Drawing.Point(135, 34);
            this.DoctorIdText.Margin = new System.Windows.Forms.Padding(4);
            this.DoctorIdText.Name = "DoctorIdText";
            this.DoctorIdText.Size = new System.Drawing.Size(276, 29);
            this.DoctorIdText.TabIndex = 1;
            // 
            // DoctorIdLabel
            // 
            this.DoctorIdLabel.AutoSize = true;
            this.DoctorIdLabel.Location = new System.Drawing.Point(13, 38);
            this.DoctorIdLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.DoctorIdLabel.Name = "DoctorIdLabel";
            this.DoctorIdLabel.Size = new System.Drawing.Size(96, 21);
            this.DoctorIdLabel.TabIndex = 2;
            this.DoctorIdLabel.Text = "医師職員キー";
            // 
            // NotifyCloseButton
            // 
            this.NotifyCloseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.NotifyCloseButton.Location = new System.Drawing.Point(418, 298);
            this.NotifyCloseButton.Margin = new System.Windows.Forms.Padding(4);
            this.NotifyCloseButton.Name = "NotifyCloseButton";
            this.NotifyCloseButton.Size = new System.Drawing.Size(144, 39);
            this.NotifyCloseButton.TabIndex = 0;
            this.NotifyCloseButton.Text = "閉じる";
            this.NotifyCloseButton.UseVisualStyleBackColor = true;
            this.NotifyCloseButton.Click += new System.EventHandler(this.NotifyCloseButton_Click);
            // 
            // PharmacistIdLabel
            // 
            this.PharmacistIdLabel.AutoSize = true;
            this.PharmacistIdLabel.Location = new System.Drawing.Point(14, 118);
            this.PharmacistIdLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.PharmacistIdLabel.Name = "PharmacistIdLabel";
            this.PharmacistIdLabel.Size = new System.Drawing.Size(112, 21);
            this.PharmacistIdLabel.TabIndex = 5;
            this.PharmacistIdLabel.Text = "薬剤師職員キー";
            // 
            // PharmacistIdText
            // 
            this.PharmacistIdText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.PharmacistIdText.Location = new System.Drawing.Point(136, 114);
            this.PharmacistIdText.Margin = new System.Windows.Forms.Padding(4);
            this.PharmacistIdText.Name = "PharmacistIdText";
            this.PharmacistIdText.Size = new System.Drawing.Size(275, 29);
            this.PharmacistIdText.TabIndex = 4;
            // 
            // DispenseLunch
            // 
            this.DispenseLunch.Location = new System.Drawing.Point(419, 100);
            this.DispenseLunch.Margin = new System.Windows.Forms.Padding(4);
            this.DispenseLunch.Name = "DispenseLunch";
            this.DispenseLunch.Size = new System.Drawing.Size(144, 56);
            this.DispenseLunch.TabIndex = 3;
            this.DispenseLunch.Text = "調剤済み\r\n処方箋発行アプリ";
            this.DispenseLunch.UseVisualStyleBackColor = true;
            this.DispenseLunch.Click += new System.EventHandler(this.DispenseLunch_Click);
            // 
            // SIngGroup
            // 
            this.SIngGroup.Controls.Add(this.ApiServerButton);
            this.SIngGroup.Controls.Add(this.LibraryButton);
            this.SIngGroup.Location = new System.Drawing.Point(17, 251);
            this.SIngGroup.Name = "SIngGroup";
            this.SIngGroup.Size = new System.Drawing.Size(377, 74);
            this.SIngGroup.TabIndex = 6;
            this.SIngGroup.TabStop = false;
            this.SIngGroup.Text = "署名方法";
            // 
            // ApiServerButton
            // 
            this.ApiServerButton.AutoSize = true;
            this.ApiServerButton.Location = new System.Drawing.Point(178, 35);
            this.ApiServerButton.Name = "ApiServerButton";
            this.ApiServerButton.Size = new System.Drawing.Size(82, 25);
            this.ApiServerButton.TabIndex = 0;
            this.ApiServerButton.Text = "WebAPI";
            this.ApiServerButton.UseVisualStyleBackColor = true;
            // 
            // LibraryButton
            // 
            this.LibraryButton.AutoSize = true;
            this.LibraryButton.Checked = true;
            this.LibraryButton.Location = new System.Drawing.Point(54, 35);
            this.LibraryButton.Name = "LibraryButton";
            this.LibraryButton.Size = new System.Drawing.Size(84, 25);
            this.LibraryButton.TabIndex = 0;
            this.LibraryButton.TabStop = true;
            this.LibraryButton.Text = "ライブラリ";
            this.LibraryButton.UseVisualStyleBackColor = true;
            // 
            // DocumentLunch
            // 
            this.DocumentLunch.Location = new System.Drawing.Point(418, 181);
            this.DocumentLunch.Margin = new System.Windows.Forms.Padding(4);
            this.DocumentLunch.Name = "DocumentLunch";
            this.DocumentLunch.Size = new System.Drawing.Size(144, 53);
            this.DocumentLunch.TabIndex = 7;
            this.DocumentLunch.Text = "電子カルテ情報共有サービス";
            this.DocumentLunch.UseVisualStyleBackColor = true;
            this.DocumentLunch.Click += new System.EventHandler(this.DocumentLunch_Click);
            // 
            // MenuView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 21F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(575, 350);
            this.Controls.Add(this.DocumentLunch);
            this.Controls.Add(this.SIngGroup);
            this.Controls.Add(this.PharmacistIdLabel);
            this.Controls.Add(this.PharmacistIdText);
            this.Controls.Add(this.DispenseLunch);
            this.Controls.Add(this.DoctorIdLabel);
            this.Controls.Add(this.DoctorIdText);
            this.Controls.Add(this.NotifyCloseButton);
            this.Controls.Add(this.PrescriptionLunch);
            this.Font = new System.Drawing.Font("Yu Gothic UI", 12F);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "MenuView";
            this.Text = "メニュー";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MenuView_FormClosing);
            this.SIngGroup.ResumeLayout(false);
            this.SIngGroup.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button PrescriptionLunch;
        private System.Windows.Forms.TextBox DoctorIdText;
        private System.Windows.Forms.Label DoctorIdLabel;
        private System.Windows.Forms.Button NotifyCloseButton;
        private System.Windows.Forms.Label PharmacistIdLabel;
        private System.Windows.Forms.TextBox PharmacistIdText;
        private System.Windows.Forms.Button DispenseLunch;
        private System.Windows.Forms.GroupBox SIngGroup;
        private System.Windows.Forms.RadioButton ApiServerButton;
        private System.Windows.Forms.RadioButton LibraryButton;
        private System.Windows.Forms.Button DocumentLunch;
    }
}
