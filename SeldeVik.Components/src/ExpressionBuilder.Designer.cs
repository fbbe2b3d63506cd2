namespace SeldeVik.Components
{
    partial class ExpressionBuilder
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
            this.components = new System.ComponentModel.Container();
            this.lblFields = new System.Windows.Forms.Label();
            this.lbFields = new System.Windows.Forms.ListBox();
            this.btnInsertField = new System.Windows.Forms.Button();
            this.lblCommands = new System.Windows.Forms.Label();
            this.lbCommands = new System.Windows.Forms.ListBox();
            this.btnInsertCommand = new System.Windows.Forms.Button();
            this.lblDescription = new System.Windows.Forms.Label();
            this.lblExpression = new System.Windows.Forms.Label();
            this.tbExpression = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnClear = new System.Windows.Forms.Button();
            this.errors = new global::SeldeVik.Common.ErrorProviderFixed(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.errors)).BeginInit();
            this.SuspendLayout();
            // 
            // lblFields
            // 
            this.lblFields.AutoSize = true;
            this.lblFields.Location = new System.Drawing.Point(12, 9);
            this.lblFields.Name = "lblFields";
            this.lblFields.Size = new System.Drawing.Size(37, 13);
            this.lblFields.TabIndex = 0;
            this.lblFields.Text = "Fields:";
            // 
            // lbFields
            // 
            this.lbFields.FormattingEnabled = true;
            this.lbFields.Location = new System.Drawing.Point(12, 25);
            this.lbFields.Name = "lbFields";
            this.lbFields.Size = new System.Drawing.Size(150, 147);
            this.lbFields.TabIndex = 1;
            this.lbFields.DoubleClick += new System.EventHandler(this.btnInsertField_Click);
            // 
            // btnInsertField
            // 
            this.btnInsertField.Location = new System.Drawing.Point(12, 178);
            this.btnInsertField.Name = "btnInsertField";
            this.btnInsertField.Size = new System.Drawing.Size(150, 23);
            this.btnInsertField.TabIndex = 2;
            this.btnInsertField.Text = "Insert Field";
            this.btnInsertField.UseVisualStyleBackColor = true;
            this.btnInsertField.Click += new System.EventHandler(this.btnInsertField_Click);
            // 
            // lblCommands
            // 
            this.lblCommands.AutoSize = true;
            this.lblCommands.Location = new System.Drawing.Point(174, 9);
            this.lblCommands.Name = "lblCommands";
            this.lblCommands.Size = new System.Drawing.Size(62, 13);
            this.lblCommands.TabIndex = 3;
            this.lblCommands.Text = "Commands:";
            // 
            // lbCommands
            // 
            this.lbCommands.FormattingEnabled = true;
            this.lbCommands.Location = new System.Drawing.Point(174, 25);
            this.lbCommands.Name = "lbCommands";
            this.lbCommands.Size = new System.Drawing.Size(230, 147);
            this.lbCommands.TabIndex = 4;
            this.lbCommands.SelectedIndexChanged += new System.EventHandler(this.lbCommands_SelectedIndexChanged);
            this.lbCommands.DoubleClick += new System.EventHandler(this.btnInsertCommand_Click);
            // 
            // btnInsertCommand
            // 
            this.btnInsertCommand.Location = new System.Drawing.Point(174, 178);
            this.btnInsertCommand.Name = "btnInsertCommand";
            this.btnInsertCommand.Size = new System.Drawing.Size(230, 23);
            this.btnInsertCommand.TabIndex = 5;
            this.btnInsertCommand.Text = "Insert Command...";
            this.btnInsertCommand.UseVisualStyleBackColor = true;
            this.btnInsertCommand.Click += new System.EventHandler(this.btnInsertCommand_Click);
            // 
            // lblDescription
            // 
            this.lblDescription.Location = new System.Drawing.Point(12, 208);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(480, 28);
            this.lblDescription.TabIndex = 6;
            // 
            // lblExpression
            // 
            this.lblExpression.AutoSize = true;
            this.lblExpression.Location = new System.Drawing.Point(12, 240);
            this.lblExpression.Name = "lblExpression";
            this.lblExpression.Size = new System.Drawing.Size(61, 13);
            this.lblExpression.TabIndex = 7;
            this.lblExpression.Text = "Expression:";
            // 
            // tbExpression
            // 
            this.tbExpression.Location = new System.Drawing.Point(12, 256);
            this.tbExpression.Multiline = true;
            this.tbExpression.Name = "tbExpression";
            this.tbExpression.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbExpression.Size = new System.Drawing.Size(466, 80);
            this.tbExpression.TabIndex = 8;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(417, 25);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 9;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(417, 54);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 10;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnClear
            // 
            this.btnClear.Location = new System.Drawing.Point(417, 96);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(75, 23);
            this.btnClear.TabIndex = 11;
            this.btnClear.Text = "Clear";
            this.btnClear.UseVisualStyleBackColor = true;
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // errors
            // 
            this.errors.ContainerControl = this;
            // 
            // ExpressionBuilder
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(504, 348);
            this.Controls.Add(this.lblFields);
            this.Controls.Add(this.lbFields);
            this.Controls.Add(this.btnInsertField);
            this.Controls.Add(this.lblCommands);
            this.Controls.Add(this.lbCommands);
            this.Controls.Add(this.btnInsertCommand);
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.lblExpression);
            this.Controls.Add(this.tbExpression);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnClear);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ExpressionBuilder";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Expression Builder";
            this.Load += new System.EventHandler(this.ExpressionBuilder_Load);
            ((System.ComponentModel.ISupportInitialize)(this.errors)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblFields;
        private System.Windows.Forms.ListBox lbFields;
        private System.Windows.Forms.Button btnInsertField;
        private System.Windows.Forms.Label lblCommands;
        private System.Windows.Forms.ListBox lbCommands;
        private System.Windows.Forms.Button btnInsertCommand;
        private System.Windows.Forms.Label lblDescription;
        private System.Windows.Forms.Label lblExpression;
        private System.Windows.Forms.TextBox tbExpression;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnClear;
        private global::SeldeVik.Common.ErrorProviderFixed errors;
    }
}
