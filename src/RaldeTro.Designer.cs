namespace Cymeren.ZenriNia
{
    partial class RaldeTro
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose( bool disposing )
        {
            if( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region コンポーネント デザイナで生成されたコード

        private void InitializeComponent()
        {
            this.pnlBottom = new System.Windows.Forms.Panel();
            this.ScrollX = new System.Windows.Forms.HScrollBar();
            this.pnlBottom_Right = new System.Windows.Forms.Panel();
            this.pnlBottom_Left = new System.Windows.Forms.Panel();
            this.pnlLB = new System.Windows.Forms.Panel();
            this.pnlLeft = new System.Windows.Forms.Panel();
            this.ScrollY = new System.Windows.Forms.VScrollBar();
            this.pnlLeft_Top = new System.Windows.Forms.Panel();
            this.pnlLeft_Bottom = new System.Windows.Forms.Panel();
            this.pnlMarginBottom = new System.Windows.Forms.Panel();
            this.pnlMarginTop = new System.Windows.Forms.Panel();
            this.pnlMarginLeft = new System.Windows.Forms.Panel();
            this.pnlMarginRight = new System.Windows.Forms.Panel();
            this.Description = new GraphDescription();
            this.pnlBottom.SuspendLayout();
            this.pnlLeft.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlBottom
            // 
            this.pnlBottom.Controls.Add( this.ScrollX );
            this.pnlBottom.Controls.Add( this.pnlBottom_Right );
            this.pnlBottom.Controls.Add( this.pnlBottom_Left );
            this.pnlBottom.Controls.Add( this.pnlLB );
            this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlBottom.Location = new System.Drawing.Point( 1, 413 );
            this.pnlBottom.Margin = new System.Windows.Forms.Padding( 0 );
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Size = new System.Drawing.Size( 730, 17 );
            this.pnlBottom.TabIndex = 0;
            // 
            // ScrollX
            // 
            this.ScrollX.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ScrollX.Location = new System.Drawing.Point( 61, 0 );
            this.ScrollX.Name = "ScrollX";
            this.ScrollX.Size = new System.Drawing.Size( 553, 17 );
            this.ScrollX.TabIndex = 3;
            this.ScrollX.ValueChanged += new System.EventHandler( this.ScrollX_ValueChanged );
            // 
            // pnlBottom_Right
            // 
            this.pnlBottom_Right.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnlBottom_Right.Location = new System.Drawing.Point( 614, 0 );
            this.pnlBottom_Right.Name = "pnlBottom_Right";
            this.pnlBottom_Right.Size = new System.Drawing.Size( 116, 17 );
            this.pnlBottom_Right.TabIndex = 4;
            // 
            // pnlBottom_Left
            // 
            this.pnlBottom_Left.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlBottom_Left.Location = new System.Drawing.Point( 17, 0 );
            this.pnlBottom_Left.Name = "pnlBottom_Left";
            this.pnlBottom_Left.Size = new System.Drawing.Size( 44, 17 );
            this.pnlBottom_Left.TabIndex = 4;
            // 
            // pnlLB
            // 
            this.pnlLB.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlLB.Location = new System.Drawing.Point( 0, 0 );
            this.pnlLB.Margin = new System.Windows.Forms.Padding( 0 );
            this.pnlLB.Name = "pnlLB";
            this.pnlLB.Size = new System.Drawing.Size( 17, 17 );
            this.pnlLB.TabIndex = 3;
            // 
            // pnlLeft
            // 
            this.pnlLeft.Controls.Add( this.ScrollY );
            this.pnlLeft.Controls.Add( this.pnlLeft_Top );
            this.pnlLeft.Controls.Add( this.pnlLeft_Bottom );
            this.pnlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlLeft.Location = new System.Drawing.Point( 1, 1 );
            this.pnlLeft.Margin = new System.Windows.Forms.Padding( 0 );
            this.pnlLeft.Name = "pnlLeft";
            this.pnlLeft.Size = new System.Drawing.Size( 17, 412 );
            this.pnlLeft.TabIndex = 1;
            // 
            // ScrollY
            // 
            this.ScrollY.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ScrollY.Location = new System.Drawing.Point( 0, 63 );
            this.ScrollY.Name = "ScrollY";
            this.ScrollY.Size = new System.Drawing.Size( 17, 290 );
            this.ScrollY.TabIndex = 2;
            this.ScrollY.ValueChanged += new System.EventHandler( this.ScrollY_ValueChanged );
            // 
            // pnlLeft_Top
            // 
            this.pnlLeft_Top.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlLeft_Top.Location = new System.Drawing.Point( 0, 0 );
            this.pnlLeft_Top.Name = "pnlLeft_Top";
            this.pnlLeft_Top.Size = new System.Drawing.Size( 17, 63 );
            this.pnlLeft_Top.TabIndex = 3;
            // 
            // pnlLeft_Bottom
            // 
            this.pnlLeft_Bottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlLeft_Bottom.Location = new System.Drawing.Point( 0, 353 );
            this.pnlLeft_Bottom.Name = "pnlLeft_Bottom";
            this.pnlLeft_Bottom.Size = new System.Drawing.Size( 17, 59 );
            this.pnlLeft_Bottom.TabIndex = 3;
            // 
            // pnlMarginBottom
            // 
            this.pnlMarginBottom.BackColor = System.Drawing.Color.Transparent;
            this.pnlMarginBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlMarginBottom.Location = new System.Drawing.Point( 0, 430 );
            this.pnlMarginBottom.Name = "pnlMarginBottom";
            this.pnlMarginBottom.Size = new System.Drawing.Size( 732, 1 );
            this.pnlMarginBottom.TabIndex = 2;
            // 
            // pnlMarginTop
            // 
            this.pnlMarginTop.BackColor = System.Drawing.Color.Transparent;
            this.pnlMarginTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlMarginTop.Location = new System.Drawing.Point( 0, 0 );
            this.pnlMarginTop.Name = "pnlMarginTop";
            this.pnlMarginTop.Size = new System.Drawing.Size( 732, 1 );
            this.pnlMarginTop.TabIndex = 2;
            // 
            // pnlMarginLeft
            // 
            this.pnlMarginLeft.BackColor = System.Drawing.Color.Transparent;
            this.pnlMarginLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlMarginLeft.Location = new System.Drawing.Point( 0, 1 );
            this.pnlMarginLeft.Name = "pnlMarginLeft";
            this.pnlMarginLeft.Size = new System.Drawing.Size( 1, 429 );
            this.pnlMarginLeft.TabIndex = 2;
            // 
            // pnlMarginRight
            // 
            this.pnlMarginRight.BackColor = System.Drawing.Color.Transparent;
            this.pnlMarginRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnlMarginRight.Location = new System.Drawing.Point( 731, 1 );
            this.pnlMarginRight.Name = "pnlMarginRight";
            this.pnlMarginRight.Size = new System.Drawing.Size( 1, 429 );
            this.pnlMarginRight.TabIndex = 2;
            // 
            // Description
            // 
            this.Description.BackColor = System.Drawing.Color.LightYellow;
            this.Description.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Description.Dock = System.Windows.Forms.DockStyle.Top;
            this.Description.Font = new System.Drawing.Font( "ＭＳ ゴシック", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 128 ) ) );
            this.Description.Location = new System.Drawing.Point( 18, 1 );
            this.Description.Margin = new System.Windows.Forms.Padding( 4 );
            this.Description.Name = "Description";
            this.Description.Size = new System.Drawing.Size( 713, 40 );
            this.Description.TabIndex = 3;
            // 
            // RaldeTro
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 8F, 15F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add( this.Description );
            this.Controls.Add( this.pnlLeft );
            this.Controls.Add( this.pnlBottom );
            this.Controls.Add( this.pnlMarginRight );
            this.Controls.Add( this.pnlMarginLeft );
            this.Controls.Add( this.pnlMarginTop );
            this.Controls.Add( this.pnlMarginBottom );
            this.Font = new System.Drawing.Font( "ＭＳ ゴシック", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 128 ) ) );
            this.Name = "RaldeTro";
            this.Size = new System.Drawing.Size( 732, 431 );
            this.Load += new System.EventHandler( this.RaldeTro_Load );
            this.SizeChanged += new System.EventHandler( this.RaldeTro_SizeChanged );
            this.pnlBottom.ResumeLayout( false );
            this.pnlLeft.ResumeLayout( false );
            this.ResumeLayout( false );

        }

        #endregion

        private System.Windows.Forms.Panel pnlBottom;
        private System.Windows.Forms.Panel pnlLeft;
        private System.Windows.Forms.Panel pnlLB;
        private System.Windows.Forms.Panel pnlBottom_Right;
        private System.Windows.Forms.Panel pnlBottom_Left;
        private System.Windows.Forms.Panel pnlLeft_Top;
        private System.Windows.Forms.Panel pnlLeft_Bottom;
        private System.Windows.Forms.Panel pnlMarginBottom;
        private System.Windows.Forms.Panel pnlMarginTop;
        private System.Windows.Forms.Panel pnlMarginLeft;
        private System.Windows.Forms.Panel pnlMarginRight;
        public System.Windows.Forms.VScrollBar ScrollY;
        public System.Windows.Forms.HScrollBar ScrollX;
    }
}
