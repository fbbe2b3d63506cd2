using System;
using System.Windows.Forms;
using System.Drawing;
using SeldeVik.Common;
using SeldeVik.Components;

namespace SeldeVik.LabelingSetupGui.RulePropertyPanels
{
    partial class RulePropertyPanel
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
            this.glyphBox = new SeldeVik.Components.DimmedImage();
            ((System.ComponentModel.ISupportInitialize)(this.glyphBox)).BeginInit();
            this.SuspendLayout();
            // 
            // glyphBox
            // 
            this.glyphBox.Location = new System.Drawing.Point(182, 7);
            this.glyphBox.Margin = new System.Windows.Forms.Padding(0);
            this.glyphBox.Name = "glyphBox";
            this.glyphBox.Size = new System.Drawing.Size(60, 60);
            this.glyphBox.TabIndex = 0;
            this.glyphBox.TabStop = false;
            this.glyphBox.Visible = true;
            // 
            // RulePropertyPanel
            // 
            this.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.Controls.Add(this.glyphBox);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "RulePropertyPanel";
            this.Padding = new System.Windows.Forms.Padding(5);
            this.Size = new System.Drawing.Size(250, 75);
            this.Load += new System.EventHandler(this.RulePropertyPanel_Load);
            ((System.ComponentModel.ISupportInitialize)(this.glyphBox)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        protected SeldeVik.Components.DimmedImage glyphBox;
    }
}
