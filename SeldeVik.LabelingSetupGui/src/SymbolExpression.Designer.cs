namespace SeldeVik.LabelingSetupGui
{
    partial class SymbolExpression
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
            this.label1 = new System.Windows.Forms.Label();
            this.cbxExpression = new System.Windows.Forms.ComboBox();
            this.btnExpressionBuilder = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.tbSymbolFile = new System.Windows.Forms.TextBox();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.spSymbols = new SeldeVik.Components.SymbolPicker();
            this.label3 = new System.Windows.Forms.Label();
            this.btnTextColor = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.errors = new SeldeVik.Common.ErrorProviderFixed(this.components);
            this.colorDialog = new System.Windows.Forms.ColorDialog();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.errors)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(76, 23);
            this.label1.TabIndex = 0;
            this.label1.Text = "&Expression:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cbxExpression
            // 
            this.cbxExpression.FormattingEnabled = true;
            this.cbxExpression.Location = new System.Drawing.Point(90, 10);
            this.cbxExpression.Name = "cbxExpression";
            this.cbxExpression.Size = new System.Drawing.Size(256, 21);
            this.cbxExpression.TabIndex = 1;
            this.cbxExpression.Leave += new System.EventHandler(this.cbxExpression_Leave);
            // 
            // btnExpressionBuilder
            // 
            this.btnExpressionBuilder.Location = new System.Drawing.Point(360, 9);
            this.btnExpressionBuilder.Name = "btnExpressionBuilder";
            this.btnExpressionBuilder.Size = new System.Drawing.Size(30, 23);
            this.btnExpressionBuilder.TabIndex = 2;
            this.btnExpressionBuilder.Text = "...";
            this.btnExpressionBuilder.UseVisualStyleBackColor = true;
            this.btnExpressionBuilder.Click += new System.EventHandler(this.btnExpressionBuilder_Click);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 38);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(76, 23);
            this.label2.TabIndex = 3;
            this.label2.Text = "Symbol &file:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // tbSymbolFile
            // 
            this.tbSymbolFile.Location = new System.Drawing.Point(90, 40);
            this.tbSymbolFile.Name = "tbSymbolFile";
            this.tbSymbolFile.Size = new System.Drawing.Size(256, 20);
            this.tbSymbolFile.TabIndex = 4;
            this.tbSymbolFile.Leave += new System.EventHandler(this.tbSymbolFile_Leave);
            // 
            // btnBrowse
            // 
            this.btnBrowse.Location = new System.Drawing.Point(360, 38);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(30, 23);
            this.btnBrowse.TabIndex = 5;
            this.btnBrowse.Text = "...";
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // spSymbols
            // 
            this.spSymbols.ErrorProvider = this.errors;
            this.spSymbols.Location = new System.Drawing.Point(11, 70);
            this.spSymbols.MultiSelect = false;
            this.spSymbols.Name = "spSymbols";
            this.spSymbols.Size = new System.Drawing.Size(335, 200);
            this.spSymbols.SymbolFileName = "";
            this.spSymbols.SymbolPreviewSize = 48;
            this.spSymbols.TabIndex = 6;
            this.spSymbols.UseCompatibleStateImageBehavior = false;
            this.spSymbols.SelectedIndexChanged += new System.EventHandler(this.spSymbols_SelectedIndexChanged);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(8, 280);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(76, 23);
            this.label3.TabIndex = 7;
            this.label3.Text = "Text &colour:";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // btnTextColor
            // 
            this.btnTextColor.BackColor = System.Drawing.Color.Black;
            this.btnTextColor.Location = new System.Drawing.Point(90, 280);
            this.btnTextColor.Name = "btnTextColor";
            this.btnTextColor.Size = new System.Drawing.Size(50, 23);
            this.btnTextColor.TabIndex = 8;
            this.btnTextColor.UseVisualStyleBackColor = false;
            this.btnTextColor.Click += new System.EventHandler(this.btnTextColor_Click);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(234, 318);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 9;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.CausesValidation = false;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(315, 318);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 10;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // errors
            // 
            this.errors.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.errors.ContainerControl = this;
            // 
            // SymbolExpression
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(400, 352);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnTextColor);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.spSymbols);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.tbSymbolFile);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.btnExpressionBuilder);
            this.Controls.Add(this.cbxExpression);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SymbolExpression";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Symbol Expression";
            this.Load += new System.EventHandler(this.SymbolExpression_Load);
            ((System.ComponentModel.ISupportInitialize)(this.errors)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cbxExpression;
        private System.Windows.Forms.Button btnExpressionBuilder;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox tbSymbolFile;
        private System.Windows.Forms.Button btnBrowse;
        private SeldeVik.Components.SymbolPicker spSymbols;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button btnTextColor;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private SeldeVik.Common.ErrorProviderFixed errors;
        private System.Windows.Forms.ColorDialog colorDialog;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
    }
}
