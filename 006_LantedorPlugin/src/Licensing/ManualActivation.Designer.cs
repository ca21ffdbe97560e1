namespace LantedorPlugin.Licensing
{
    partial class ManualActivation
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
            this.labelCode1Text = new System.Windows.Forms.Label();
            this.labelCode2Text = new System.Windows.Forms.Label();
            this.labelRegKey1Text = new System.Windows.Forms.Label();
            this.labelRegKey2Text = new System.Windows.Forms.Label();
            this.textBoxCode1 = new System.Windows.Forms.TextBox();
            this.textBoxCode2 = new System.Windows.Forms.TextBox();
            this.textBoxRegKey1 = new System.Windows.Forms.TextBox();
            this.textBoxRegKey2 = new System.Windows.Forms.TextBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelCode1Text
            // 
            this.labelCode1Text.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelCode1Text.Location = new System.Drawing.Point(13, 13);
            this.labelCode1Text.Name = "labelCode1Text";
            this.labelCode1Text.Size = new System.Drawing.Size(86, 18);
            this.labelCode1Text.TabIndex = 0;
            this.labelCode1Text.Text = "Code 1:";
            // 
            // labelCode2Text
            // 
            this.labelCode2Text.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelCode2Text.Location = new System.Drawing.Point(13, 37);
            this.labelCode2Text.Name = "labelCode2Text";
            this.labelCode2Text.Size = new System.Drawing.Size(86, 18);
            this.labelCode2Text.TabIndex = 1;
            this.labelCode2Text.Text = "Code 2:";
            // 
            // labelRegKey1Text
            // 
            this.labelRegKey1Text.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelRegKey1Text.Location = new System.Drawing.Point(13, 63);
            this.labelRegKey1Text.Name = "labelRegKey1Text";
            this.labelRegKey1Text.Size = new System.Drawing.Size(86, 18);
            this.labelRegKey1Text.TabIndex = 2;
            this.labelRegKey1Text.Text = "Reg Key 1:";
            // 
            // labelRegKey2Text
            // 
            this.labelRegKey2Text.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelRegKey2Text.Location = new System.Drawing.Point(13, 89);
            this.labelRegKey2Text.Name = "labelRegKey2Text";
            this.labelRegKey2Text.Size = new System.Drawing.Size(86, 18);
            this.labelRegKey2Text.TabIndex = 3;
            this.labelRegKey2Text.Text = "Reg Key 2:";
            // 
            // textBoxCode1
            // 
            this.textBoxCode1.Location = new System.Drawing.Point(94, 11);
            this.textBoxCode1.Name = "textBoxCode1";
            this.textBoxCode1.Size = new System.Drawing.Size(138, 20);
            this.textBoxCode1.TabIndex = 4;
            // 
            // textBoxCode2
            // 
            this.textBoxCode2.Location = new System.Drawing.Point(94, 37);
            this.textBoxCode2.Name = "textBoxCode2";
            this.textBoxCode2.Size = new System.Drawing.Size(138, 20);
            this.textBoxCode2.TabIndex = 5;
            // 
            // textBoxRegKey1
            // 
            this.textBoxRegKey1.Location = new System.Drawing.Point(94, 63);
            this.textBoxRegKey1.Name = "textBoxRegKey1";
            this.textBoxRegKey1.Size = new System.Drawing.Size(138, 20);
            this.textBoxRegKey1.TabIndex = 6;
            // 
            // textBoxRegKey2
            // 
            this.textBoxRegKey2.Location = new System.Drawing.Point(94, 89);
            this.textBoxRegKey2.Name = "textBoxRegKey2";
            this.textBoxRegKey2.Size = new System.Drawing.Size(138, 20);
            this.textBoxRegKey2.TabIndex = 7;
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(238, 13);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(87, 23);
            this.buttonOK.TabIndex = 8;
            this.buttonOK.Text = "&OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(238, 39);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(87, 23);
            this.buttonCancel.TabIndex = 9;
            this.buttonCancel.Text = "&Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // ManualActivation
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(331, 122);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.textBoxRegKey2);
            this.Controls.Add(this.textBoxRegKey1);
            this.Controls.Add(this.textBoxCode2);
            this.Controls.Add(this.textBoxCode1);
            this.Controls.Add(this.labelRegKey2Text);
            this.Controls.Add(this.labelRegKey1Text);
            this.Controls.Add(this.labelCode2Text);
            this.Controls.Add(this.labelCode1Text);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "ManualActivation";
            this.Text = "Lantedor Plugin License Upgrade";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label labelCode1Text;
        private System.Windows.Forms.Label labelCode2Text;
        private System.Windows.Forms.Label labelRegKey1Text;
        private System.Windows.Forms.Label labelRegKey2Text;
        private System.Windows.Forms.TextBox textBoxCode1;
        private System.Windows.Forms.TextBox textBoxCode2;
        private System.Windows.Forms.TextBox textBoxRegKey1;
        private System.Windows.Forms.TextBox textBoxRegKey2;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
    }
}
