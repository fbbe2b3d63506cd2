using System;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using SeldeVik.LabelingSetupGui.Interfaces;
using SeldeVik.Common;
using SeldeVik.Components;
using SeldeVik.LabelingSetupGui.Properties;

namespace SeldeVik.LabelingSetupGui.RulePropertyPanels
{
    partial class PointPlacementPosition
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlPositions = new System.Windows.Forms.Panel();
            this.btn_8 = new System.Windows.Forms.Button();
            this.btn_0 = new System.Windows.Forms.Button();
            this.btn_5 = new System.Windows.Forms.Button();
            this.btn_6 = new System.Windows.Forms.Button();
            this.btn_7 = new System.Windows.Forms.Button();
            this.btn_3 = new System.Windows.Forms.Button();
            this.btn_4 = new System.Windows.Forms.Button();
            this.btn_1 = new System.Windows.Forms.Button();
            this.btn_2 = new System.Windows.Forms.Button();
            this.btnClearLast = new System.Windows.Forms.Button();
            this.btnClearAll = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.gbPointOffset = new System.Windows.Forms.GroupBox();
            this.nudPointMaxOffset = new System.Windows.Forms.NumericUpDown();
            this.nudPointMinOffset = new System.Windows.Forms.NumericUpDown();
            this.cbxPointOffsetUnits = new System.Windows.Forms.ComboBox();
            this.lblPointMaxOffset = new System.Windows.Forms.Label();
            this.lblPointMinOffset = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.glyphBox)).BeginInit();
            this.pnlPositions.SuspendLayout();
            this.gbPointOffset.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudPointMaxOffset)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudPointMinOffset)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlPositions
            // 
            this.pnlPositions.BackgroundImage = global::SeldeVik.LabelingSetupGui.Properties.Resources.Point2;
            this.pnlPositions.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pnlPositions.Controls.Add(this.btn_8);
            this.pnlPositions.Controls.Add(this.btn_0);
            this.pnlPositions.Controls.Add(this.btn_5);
            this.pnlPositions.Controls.Add(this.btn_6);
            this.pnlPositions.Controls.Add(this.btn_7);
            this.pnlPositions.Controls.Add(this.btn_3);
            this.pnlPositions.Controls.Add(this.btn_4);
            this.pnlPositions.Controls.Add(this.btn_1);
            this.pnlPositions.Controls.Add(this.btn_2);
            this.pnlPositions.Location = new System.Drawing.Point(8, 8);
            this.pnlPositions.Name = "pnlPositions";
            this.pnlPositions.Size = new System.Drawing.Size(142, 105);
            this.pnlPositions.TabIndex = 18;
            // 
            // btn_8
            // 
            this.btn_8.Location = new System.Drawing.Point(51, 42);
            this.btn_8.Name = "btn_8";
            this.btn_8.Size = new System.Drawing.Size(40, 20);
            this.btn_8.TabIndex = 26;
            this.btn_8.Tag = "8";
            this.btn_8.UseVisualStyleBackColor = true;
            this.btn_8.Click += new System.EventHandler(this.positionButton_Click);
            // 
            // btn_0
            // 
            this.btn_0.Location = new System.Drawing.Point(101, 42);
            this.btn_0.Name = "btn_0";
            this.btn_0.Size = new System.Drawing.Size(40, 20);
            this.btn_0.TabIndex = 24;
            this.btn_0.Tag = "0";
            this.btn_0.UseVisualStyleBackColor = true;
            this.btn_0.Click += new System.EventHandler(this.positionButton_Click);
            // 
            // btn_5
            // 
            this.btn_5.Location = new System.Drawing.Point(11, 68);
            this.btn_5.Name = "btn_5";
            this.btn_5.Size = new System.Drawing.Size(40, 20);
            this.btn_5.TabIndex = 23;
            this.btn_5.Tag = "5";
            this.btn_5.UseVisualStyleBackColor = true;
            this.btn_5.Click += new System.EventHandler(this.positionButton_Click);
            // 
            // btn_6
            // 
            this.btn_6.Location = new System.Drawing.Point(51, 84);
            this.btn_6.Name = "btn_6";
            this.btn_6.Size = new System.Drawing.Size(40, 20);
            this.btn_6.TabIndex = 22;
            this.btn_6.Tag = "6";
            this.btn_6.UseVisualStyleBackColor = true;
            this.btn_6.Click += new System.EventHandler(this.positionButton_Click);
            // 
            // btn_7
            // 
            this.btn_7.Location = new System.Drawing.Point(91, 68);
            this.btn_7.Name = "btn_7";
            this.btn_7.Size = new System.Drawing.Size(40, 20);
            this.btn_7.TabIndex = 21;
            this.btn_7.Tag = "7";
            this.btn_7.UseVisualStyleBackColor = true;
            this.btn_7.Click += new System.EventHandler(this.positionButton_Click);
            // 
            // btn_3
            // 
            this.btn_3.Location = new System.Drawing.Point(11, 16);
            this.btn_3.Name = "btn_3";
            this.btn_3.Size = new System.Drawing.Size(40, 20);
            this.btn_3.TabIndex = 20;
            this.btn_3.Tag = "3";
            this.btn_3.UseVisualStyleBackColor = true;
            this.btn_3.Click += new System.EventHandler(this.positionButton_Click);
            // 
            // btn_4
            // 
            this.btn_4.Location = new System.Drawing.Point(1, 42);
            this.btn_4.Name = "btn_4";
            this.btn_4.Size = new System.Drawing.Size(40, 20);
            this.btn_4.TabIndex = 19;
            this.btn_4.Tag = "4";
            this.btn_4.UseVisualStyleBackColor = true;
            this.btn_4.Click += new System.EventHandler(this.positionButton_Click);
            // 
            // btn_1
            // 
            this.btn_1.Location = new System.Drawing.Point(91, 16);
            this.btn_1.Name = "btn_1";
            this.btn_1.Size = new System.Drawing.Size(40, 20);
            this.btn_1.TabIndex = 18;
            this.btn_1.Tag = "1";
            this.btn_1.UseVisualStyleBackColor = true;
            this.btn_1.Click += new System.EventHandler(this.positionButton_Click);
            // 
            // btn_2
            // 
            this.btn_2.Location = new System.Drawing.Point(51, 0);
            this.btn_2.Name = "btn_2";
            this.btn_2.Size = new System.Drawing.Size(40, 20);
            this.btn_2.TabIndex = 25;
            this.btn_2.Tag = "2";
            this.btn_2.UseVisualStyleBackColor = true;
            this.btn_2.Click += new System.EventHandler(this.positionButton_Click);
            // 
            // btnClearLast
            // 
            this.btnClearLast.Location = new System.Drawing.Point(167, 8);
            this.btnClearLast.Name = "btnClearLast";
            this.btnClearLast.Size = new System.Drawing.Size(75, 23);
            this.btnClearLast.TabIndex = 19;
            this.btnClearLast.Text = "Clear Last";
            this.btnClearLast.UseVisualStyleBackColor = true;
            this.btnClearLast.Click += new System.EventHandler(this.btnClearLast_Click);
            // 
            // btnClearAll
            // 
            this.btnClearAll.Location = new System.Drawing.Point(167, 37);
            this.btnClearAll.Name = "btnClearAll";
            this.btnClearAll.Size = new System.Drawing.Size(75, 23);
            this.btnClearAll.TabIndex = 20;
            this.btnClearAll.Text = "Clear All";
            this.btnClearAll.UseVisualStyleBackColor = true;
            this.btnClearAll.Click += new System.EventHandler(this.btnClearAll_Click);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 116);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(198, 30);
            this.label1.TabIndex = 21;
            this.label1.Text = "Select positions in order of priority. Unselected positions will not be tried.";
            // 
            // gbPointOffset
            // 
            this.gbPointOffset.Controls.Add(this.nudPointMaxOffset);
            this.gbPointOffset.Controls.Add(this.nudPointMinOffset);
            this.gbPointOffset.Controls.Add(this.cbxPointOffsetUnits);
            this.gbPointOffset.Controls.Add(this.lblPointMaxOffset);
            this.gbPointOffset.Controls.Add(this.lblPointMinOffset);
            this.gbPointOffset.Location = new System.Drawing.Point(8, 149);
            this.gbPointOffset.Name = "gbPointOffset";
            this.gbPointOffset.Size = new System.Drawing.Size(198, 72);
            this.gbPointOffset.TabIndex = 28;
            this.gbPointOffset.TabStop = false;
            this.gbPointOffset.Text = "Distance from Feature";
            // 
            // nudPointMaxOffset
            // 
            this.nudPointMaxOffset.DecimalPlaces = 3;
            this.nudPointMaxOffset.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.nudPointMaxOffset.Location = new System.Drawing.Point(83, 42);
            this.nudPointMaxOffset.Name = "nudPointMaxOffset";
            this.nudPointMaxOffset.Size = new System.Drawing.Size(51, 20);
            this.nudPointMaxOffset.TabIndex = 34;
            this.nudPointMaxOffset.ValueChanged += new System.EventHandler(this.nudMaxOffset_ValueChanged);
            // 
            // nudPointMinOffset
            // 
            this.nudPointMinOffset.DecimalPlaces = 3;
            this.nudPointMinOffset.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.nudPointMinOffset.Location = new System.Drawing.Point(83, 18);
            this.nudPointMinOffset.Name = "nudPointMinOffset";
            this.nudPointMinOffset.Size = new System.Drawing.Size(51, 20);
            this.nudPointMinOffset.TabIndex = 33;
            this.nudPointMinOffset.ValueChanged += new System.EventHandler(this.nudMinOffset_ValueChanged);
            // 
            // cbxPointOffsetUnits
            // 
            this.cbxPointOffsetUnits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxPointOffsetUnits.FormattingEnabled = true;
            this.cbxPointOffsetUnits.Location = new System.Drawing.Point(139, 29);
            this.cbxPointOffsetUnits.Name = "cbxPointOffsetUnits";
            this.cbxPointOffsetUnits.Size = new System.Drawing.Size(42, 21);
            this.cbxPointOffsetUnits.TabIndex = 29;
            // 
            // lblPointMaxOffset
            // 
            this.lblPointMaxOffset.AutoSize = true;
            this.lblPointMaxOffset.Location = new System.Drawing.Point(7, 44);
            this.lblPointMaxOffset.Name = "lblPointMaxOffset";
            this.lblPointMaxOffset.Size = new System.Drawing.Size(68, 13);
            this.lblPointMaxOffset.TabIndex = 31;
            this.lblPointMaxOffset.Text = "Retry Up To:";
            // 
            // lblPointMinOffset
            // 
            this.lblPointMinOffset.AutoSize = true;
            this.lblPointMinOffset.Location = new System.Drawing.Point(7, 20);
            this.lblPointMinOffset.Name = "lblPointMinOffset";
            this.lblPointMinOffset.Size = new System.Drawing.Size(73, 13);
            this.lblPointMinOffset.TabIndex = 28;
            this.lblPointMinOffset.Text = "Initial Attempt:";
            // 
            // PointPlacementPosition
            // 
            this.Controls.Add(this.gbPointOffset);
            this.Controls.Add(this.btnClearAll);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnClearLast);
            this.Controls.Add(this.pnlPositions);
            this.MainGlyphVisible = false;
            this.Name = "PointPlacementPosition";
            this.Size = new System.Drawing.Size(250, 225);
            this.Load += new System.EventHandler(this.PlacementPosition_Load);
            this.Controls.SetChildIndex(this.pnlPositions, 0);
            this.Controls.SetChildIndex(this.btnClearLast, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.btnClearAll, 0);
            this.Controls.SetChildIndex(this.gbPointOffset, 0);
            this.Controls.SetChildIndex(this.glyphBox, 0);
            ((System.ComponentModel.ISupportInitialize)(this.glyphBox)).EndInit();
            this.pnlPositions.ResumeLayout(false);
            this.gbPointOffset.ResumeLayout(false);
            this.gbPointOffset.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudPointMaxOffset)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudPointMinOffset)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Panel pnlPositions;
        private Button btn_0;
        private Button btn_5;
        private Button btn_6;
        private Button btn_7;
        private Button btn_3;
        private Button btn_4;
        private Button btn_1;
        private Button btn_2;
        private Button btnClearLast;
        private Button btnClearAll;
        private Label label1;
        private Button btn_8;
        private GroupBox gbPointOffset;
        private Label lblPointMaxOffset;
        private Label lblPointMinOffset;
        protected ComboBox cbxPointOffsetUnits;
        private NumericUpDown nudPointMinOffset;
        private NumericUpDown nudPointMaxOffset;
    }
}
