namespace LANNOLOR.ResultPresenter.ResultTocControl
{
    partial class AnimationBar
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing)
            {
                // The shared services outlive the bar, so it leaves them before it goes.
                _animateService.AnimationAxesChanged -= AnimateService_AnimationAxesChanged;
                LANNOLOR.MapSuite.DesktopEdition.AsyncAnimationManager.AnimationFinished -= AsyncAnimationManager_AnimationFinished;
                LANNOLOR.MapSuite.DesktopEdition.AsyncAnimationManager.AnimTimer -= UpdateTimeStep;
                _animTimer.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.toolbarAnimation = new System.Windows.Forms.ToolStrip();
            this.tButtonPrev = new System.Windows.Forms.ToolStripButton();
            this.tButtonRun = new System.Windows.Forms.ToolStripButton();
            this.tButtonPause = new System.Windows.Forms.ToolStripButton();
            this.tButtonStop = new System.Windows.Forms.ToolStripButton();
            this.tButtonNext = new System.Windows.Forms.ToolStripButton();
            this.tButtonRewind = new System.Windows.Forms.ToolStripButton();
            this.tButtonFaster = new System.Windows.Forms.ToolStripButton();
            this.tButtonSlower = new System.Windows.Forms.ToolStripButton();
            this.tButtonAnimTool = new System.Windows.Forms.ToolStripButton();
            this.tsComResList = new System.Windows.Forms.ToolStripComboBox();
            this.toolbarAnimation.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolbarAnimation
            // 
            this.toolbarAnimation.Dock = System.Windows.Forms.DockStyle.None;
            this.toolbarAnimation.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tButtonPrev,
            this.tButtonRun,
            this.tButtonPause,
            this.tButtonStop,
            this.tButtonNext,
            this.tButtonRewind,
            this.tButtonFaster,
            this.tButtonSlower,
            this.tButtonAnimTool,
            this.tsComResList});
            this.toolbarAnimation.Location = new System.Drawing.Point(0, 0);
            this.toolbarAnimation.Name = "toolbarAnimation";
            this.toolbarAnimation.Size = new System.Drawing.Size(342, 25);
            this.toolbarAnimation.TabIndex = 3;
            this.toolbarAnimation.Text = "animation toolbar";
            // 
            // tButtonPrev
            // 
            this.tButtonPrev.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tButtonPrev.Image = global::LANNOLOR.ResultPresenter.ResultTocControl.Properties.Resources.AnimPrev;
            this.tButtonPrev.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tButtonPrev.Name = "tButtonPrev";
            this.tButtonPrev.Size = new System.Drawing.Size(23, 22);
            this.tButtonPrev.Text = "previous step";
            // 
            // tButtonRun
            // 
            this.tButtonRun.CheckOnClick = true;
            this.tButtonRun.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tButtonRun.Image = global::LANNOLOR.ResultPresenter.ResultTocControl.Properties.Resources.AnimRun;
            this.tButtonRun.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tButtonRun.Name = "tButtonRun";
            this.tButtonRun.Size = new System.Drawing.Size(23, 22);
            this.tButtonRun.Text = "run";
            // 
            // tButtonPause
            // 
            this.tButtonPause.CheckOnClick = true;
            this.tButtonPause.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tButtonPause.Image = global::LANNOLOR.ResultPresenter.ResultTocControl.Properties.Resources.AnimPause;
            this.tButtonPause.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tButtonPause.Name = "tButtonPause";
            this.tButtonPause.Size = new System.Drawing.Size(23, 22);
            this.tButtonPause.Text = "pause";
            // 
            // tButtonStop
            // 
            this.tButtonStop.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tButtonStop.Image = global::LANNOLOR.ResultPresenter.ResultTocControl.Properties.Resources.AnimStop;
            this.tButtonStop.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tButtonStop.Name = "tButtonStop";
            this.tButtonStop.Size = new System.Drawing.Size(23, 22);
            this.tButtonStop.Text = "stop";
            // 
            // tButtonNext
            // 
            this.tButtonNext.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tButtonNext.Image = global::LANNOLOR.ResultPresenter.ResultTocControl.Properties.Resources.AnimNext;
            this.tButtonNext.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tButtonNext.Name = "tButtonNext";
            this.tButtonNext.Size = new System.Drawing.Size(23, 22);
            this.tButtonNext.Text = "next step";
            // 
            // tButtonRewind
            // 
            this.tButtonRewind.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tButtonRewind.Image = global::LANNOLOR.ResultPresenter.ResultTocControl.Properties.Resources.AnimRewind;
            this.tButtonRewind.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tButtonRewind.Name = "tButtonRewind";
            this.tButtonRewind.Size = new System.Drawing.Size(23, 22);
            this.tButtonRewind.Text = "rewind";
            // 
            // tButtonFaster
            // 
            this.tButtonFaster.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tButtonFaster.Image = global::LANNOLOR.ResultPresenter.ResultTocControl.Properties.Resources.AnimFaster;
            this.tButtonFaster.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tButtonFaster.Name = "tButtonFaster";
            this.tButtonFaster.Size = new System.Drawing.Size(23, 22);
            this.tButtonFaster.Text = "speed up";
            // 
            // tButtonSlower
            // 
            this.tButtonSlower.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tButtonSlower.Image = global::LANNOLOR.ResultPresenter.ResultTocControl.Properties.Resources.AnimSlower;
            this.tButtonSlower.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tButtonSlower.Name = "tButtonSlower";
            this.tButtonSlower.Size = new System.Drawing.Size(23, 22);
            this.tButtonSlower.Text = "speed down";
            // 
            // tButtonAnimTool
            // 
            this.tButtonAnimTool.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tButtonAnimTool.Image = global::LANNOLOR.ResultPresenter.ResultTocControl.Properties.Resources.AnimTools;
            this.tButtonAnimTool.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tButtonAnimTool.Name = "tButtonAnimTool";
            this.tButtonAnimTool.Size = new System.Drawing.Size(23, 22);
            this.tButtonAnimTool.Text = "animation tool";
            // 
            // tsComResList
            // 
            this.tsComResList.Name = "tsComResList";
            this.tsComResList.Size = new System.Drawing.Size(121, 25);
            // 
            // AnimationBar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.toolbarAnimation);
            this.Name = "AnimationBar";
            this.Size = new System.Drawing.Size(494, 25);
            this.Load += new System.EventHandler(this.AnimationBar_Load);
            this.toolbarAnimation.ResumeLayout(false);
            this.toolbarAnimation.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private System.Windows.Forms.ToolStrip toolbarAnimation;
        private System.Windows.Forms.ToolStripButton tButtonPrev;
        private System.Windows.Forms.ToolStripButton tButtonRun;
        private System.Windows.Forms.ToolStripButton tButtonPause;
        private System.Windows.Forms.ToolStripButton tButtonStop;
        private System.Windows.Forms.ToolStripButton tButtonNext;
        private System.Windows.Forms.ToolStripButton tButtonRewind;
        private System.Windows.Forms.ToolStripButton tButtonFaster;
        private System.Windows.Forms.ToolStripButton tButtonSlower;
        private System.Windows.Forms.ToolStripButton tButtonAnimTool;
        private System.Windows.Forms.ToolStripComboBox tsComResList;
    }
}
