namespace LantedorPlugin.Licensing
{
    partial class OnlineActivation
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.passwordBoxPasswordValue = new System.Windows.Forms.TextBox();
            this.textBoxLicenseIDValue = new System.Windows.Forms.TextBox();
            this.labelPasswordText = new System.Windows.Forms.Label();
            this.labelLicenseIDText = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(144, 59);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(87, 23);
            this.buttonCancel.TabIndex = 15;
            this.buttonCancel.Text = "&Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(51, 59);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(87, 23);
            this.buttonOK.TabIndex = 14;
            this.buttonOK.Text = "&OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // passwordBoxPasswordValue
            // 
            this.passwordBoxPasswordValue.Location = new System.Drawing.Point(93, 33);
            this.passwordBoxPasswordValue.Name = "passwordBoxPasswordValue";
            this.passwordBoxPasswordValue.PasswordChar = '*';
            this.passwordBoxPasswordValue.Size = new System.Drawing.Size(138, 20);
            this.passwordBoxPasswordValue.TabIndex = 13;
            // 
            // textBoxLicenseIDValue
            // 
            this.textBoxLicenseIDValue.Location = new System.Drawing.Point(93, 7);
            this.textBoxLicenseIDValue.Name = "textBoxLicenseIDValue";
            this.textBoxLicenseIDValue.Size = new System.Drawing.Size(138, 20);
            this.textBoxLicenseIDValue.TabIndex = 12;
            // 
            // labelPasswordText
            // 
            this.labelPasswordText.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelPasswordText.Location = new System.Drawing.Point(12, 33);
            this.labelPasswordText.Name = "labelPasswordText";
            this.labelPasswordText.Size = new System.Drawing.Size(86, 18);
            this.labelPasswordText.TabIndex = 11;
            this.labelPasswordText.Text = "Password:";
            // 
            // labelLicenseIDText
            // 
            this.labelLicenseIDText.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelLicenseIDText.Location = new System.Drawing.Point(12, 9);
            this.labelLicenseIDText.Name = "labelLicenseIDText";
            this.labelLicenseIDText.Size = new System.Drawing.Size(86, 18);
            this.labelLicenseIDText.TabIndex = 10;
            this.labelLicenseIDText.Text = "License ID:";
            // 
            // OnlineActivation
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(245, 95);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.passwordBoxPasswordValue);
            this.Controls.Add(this.textBoxLicenseIDValue);
            this.Controls.Add(this.labelPasswordText);
            this.Controls.Add(this.labelLicenseIDText);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "OnlineActivation";
            this.Text = "Online License Upgrade";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.TextBox passwordBoxPasswordValue;
        private System.Windows.Forms.TextBox textBoxLicenseIDValue;
        private System.Windows.Forms.Label labelPasswordText;
        private System.Windows.Forms.Label labelLicenseIDText;
    }
}
