namespace SeldeVik.LabelingSetupGui
{
    partial class WarningConfirmationForm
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
            this.btnConfirmWarningYes = new System.Windows.Forms.Button();
            this.btnConfirmWarningNo = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.chbxStopPrompting = new System.Windows.Forms.CheckBox();
            this.tbWarningMessage = new System.Windows.Forms.TextBox();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnConfirmWarningYes
            // 
            this.btnConfirmWarningYes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnConfirmWarningYes.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.btnConfirmWarningYes.Location = new System.Drawing.Point(236, 73);
            this.btnConfirmWarningYes.Name = "btnConfirmWarningYes";
            this.btnConfirmWarningYes.Size = new System.Drawing.Size(56, 26);
            this.btnConfirmWarningYes.TabIndex = 1;
            this.btnConfirmWarningYes.Text = "Yes";
            this.btnConfirmWarningYes.UseVisualStyleBackColor = true;
            this.btnConfirmWarningYes.Click += new System.EventHandler(this.btnConfirmWarningYes_Click);
            // 
            // btnConfirmWarningNo
            // 
            this.btnConfirmWarningNo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnConfirmWarningNo.DialogResult = System.Windows.Forms.DialogResult.No;
            this.btnConfirmWarningNo.Location = new System.Drawing.Point(298, 73);
            this.btnConfirmWarningNo.Name = "btnConfirmWarningNo";
            this.btnConfirmWarningNo.Size = new System.Drawing.Size(56, 26);
            this.btnConfirmWarningNo.TabIndex = 2;
            this.btnConfirmWarningNo.Text = "No";
            this.btnConfirmWarningNo.UseVisualStyleBackColor = true;
            this.btnConfirmWarningNo.Click += new System.EventHandler(this.btnConfirmWarningNo_Click);
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.Controls.Add(this.chbxStopPrompting);
            this.panel1.Controls.Add(this.tbWarningMessage);
            this.panel1.Controls.Add(this.btnConfirmWarningNo);
            this.panel1.Controls.Add(this.btnConfirmWarningYes);
            this.panel1.Location = new System.Drawing.Point(1, -1);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(379, 109);
            this.panel1.TabIndex = 3;
            // 
            // chbxStopPrompting
            // 
            this.chbxStopPrompting.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.chbxStopPrompting.AutoSize = true;
            this.chbxStopPrompting.Location = new System.Drawing.Point(26, 79);
            this.chbxStopPrompting.Name = "chbxStopPrompting";
            this.chbxStopPrompting.Size = new System.Drawing.Size(122, 17);
            this.chbxStopPrompting.TabIndex = 4;
            this.chbxStopPrompting.Text = "Do not prompt again";
            this.chbxStopPrompting.UseVisualStyleBackColor = true;
            // 
            // tbWarningMessage
            // 
            this.tbWarningMessage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbWarningMessage.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbWarningMessage.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbWarningMessage.Location = new System.Drawing.Point(23, 23);
            this.tbWarningMessage.Multiline = true;
            this.tbWarningMessage.Name = "tbWarningMessage";
            this.tbWarningMessage.ReadOnly = true;
            this.tbWarningMessage.Size = new System.Drawing.Size(331, 44);
            this.tbWarningMessage.TabIndex = 3;
            // 
            // WarningConfirmationForm
            // 
            this.AcceptButton = this.btnConfirmWarningYes;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnConfirmWarningNo;
            this.ClientSize = new System.Drawing.Size(381, 110);
            this.ControlBox = false;
            this.Controls.Add(this.panel1);
            this.Name = "WarningConfirmationForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Warning Confirmation";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.WarningConfirmationForm_FormClosed);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btnConfirmWarningYes;
        private System.Windows.Forms.Button btnConfirmWarningNo;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TextBox tbWarningMessage;
        private System.Windows.Forms.CheckBox chbxStopPrompting;
    }
}
