namespace SeldeVik.LabelingSetupGui.RulePropertyPanels
{
    partial class Leadering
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Leadering));
            this.cbAllowLeadering = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.nudLeaderWidth = new System.Windows.Forms.NumericUpDown();
            this.cbxArrowType = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.leaderGlyphs = new System.Windows.Forms.ImageList(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.glyphBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudLeaderWidth)).BeginInit();
            this.SuspendLayout();
            // 
            // cbAllowLeadering
            // 
            this.cbAllowLeadering.AutoSize = true;
            this.cbAllowLeadering.Checked = true;
            this.cbAllowLeadering.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbAllowLeadering.Location = new System.Drawing.Point(8, 4);
            this.cbAllowLeadering.Name = "cbAllowLeadering";
            this.cbAllowLeadering.Size = new System.Drawing.Size(149, 17);
            this.cbAllowLeadering.TabIndex = 0;
            this.cbAllowLeadering.Text = "Allow Use of Leader Lines";
            this.cbAllowLeadering.UseVisualStyleBackColor = true;
            this.cbAllowLeadering.CheckedChanged += new System.EventHandler(this.cbAllowLeadering_CheckedChanged);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 20);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(100, 23);
            this.label1.TabIndex = 4;
            this.label1.Text = "Leader Line Width:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // nudLeaderWidth
            // 
            this.nudLeaderWidth.DecimalPlaces = 1;
            this.nudLeaderWidth.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.nudLeaderWidth.Location = new System.Drawing.Point(111, 23);
            this.nudLeaderWidth.Name = "nudLeaderWidth";
            this.nudLeaderWidth.Size = new System.Drawing.Size(42, 20);
            this.nudLeaderWidth.TabIndex = 5;
            this.nudLeaderWidth.ValueChanged += new System.EventHandler(this.nudLeaderWidth_ValueChanged);
            // 
            // cbxArrowType
            // 
            this.cbxArrowType.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbxArrowType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxArrowType.FormattingEnabled = true;
            this.cbxArrowType.Location = new System.Drawing.Point(83, 47);
            this.cbxArrowType.Name = "cbxArrowType";
            this.cbxArrowType.Size = new System.Drawing.Size(70, 21);
            this.cbxArrowType.TabIndex = 6;
            this.cbxArrowType.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.cbxArrowType_DrawItem);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 45);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(69, 23);
            this.label2.TabIndex = 7;
            this.label2.Text = "Arrow Style:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // leaderGlyphs
            // 
            this.leaderGlyphs.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("leaderGlyphs.ImageStream")));
            this.leaderGlyphs.TransparentColor = System.Drawing.Color.Transparent;
            this.leaderGlyphs.Images.SetKeyName(0, "Arrow11.png");
            this.leaderGlyphs.Images.SetKeyName(1, "Arrow0.png");
            this.leaderGlyphs.Images.SetKeyName(2, "Arrow1.png");
            this.leaderGlyphs.Images.SetKeyName(3, "Arrow2.png");
            this.leaderGlyphs.Images.SetKeyName(4, "Arrow3.png");
            this.leaderGlyphs.Images.SetKeyName(5, "Arrow4.png");
            this.leaderGlyphs.Images.SetKeyName(6, "Arrow5.png");
            this.leaderGlyphs.Images.SetKeyName(7, "Arrow6.png");
            this.leaderGlyphs.Images.SetKeyName(8, "Arrow7.png");
            this.leaderGlyphs.Images.SetKeyName(9, "Arrow8.png");
            this.leaderGlyphs.Images.SetKeyName(10, "Arrow9.png");
            this.leaderGlyphs.Images.SetKeyName(11, "Arrow10.png");
            // 
            // Leadering
            // 
            this.Controls.Add(this.label2);
            this.Controls.Add(this.cbxArrowType);
            this.Controls.Add(this.nudLeaderWidth);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cbAllowLeadering);
            this.Name = "Leadering";
            this.Load += new System.EventHandler(this.Leadering_Load);
            this.Controls.SetChildIndex(this.cbAllowLeadering, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.nudLeaderWidth, 0);
            this.Controls.SetChildIndex(this.cbxArrowType, 0);
            this.Controls.SetChildIndex(this.label2, 0);
            this.Controls.SetChildIndex(this.glyphBox, 0);
            ((System.ComponentModel.ISupportInitialize)(this.glyphBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudLeaderWidth)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.CheckBox cbAllowLeadering;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown nudLeaderWidth;
        private System.Windows.Forms.ComboBox cbxArrowType;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ImageList leaderGlyphs;
    }
}
