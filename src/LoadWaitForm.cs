/*
 * A small top-most wait window with a bold caption and a description line, centred on screen.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraSplashScreen;

namespace LANNOLOR.ResultPresenter.ResultTocControl
{
    /// <summary>
    /// The wait form shown while result files are compared.
    /// </summary>
    public class LoadWaitForm : WaitForm
    {
        private Label labelCaption;
        private Label labelDescription;

        public LoadWaitForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Replaces the Loading... text under the caption with the given description.
        /// </summary>
        public override void SetDescription(string description)
        {
            labelDescription.Text = description;
        }

        private void InitializeComponent()
        {
            this.labelCaption = new Label();
            this.labelDescription = new Label();
            this.SuspendLayout();
            // 
            // labelCaption
            // 
            this.labelCaption.AutoSize = true;
            this.labelCaption.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.labelCaption.Location = new Point(20, 15);
            this.labelCaption.Name = "labelCaption";
            this.labelCaption.Text = "Please Wait";
            // 
            // labelDescription
            // 
            this.labelDescription.AutoSize = true;
            this.labelDescription.Location = new Point(20, 40);
            this.labelDescription.Name = "labelDescription";
            this.labelDescription.Text = "Loading...";
            // 
            // LoadWaitForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(246, 73);
            this.Controls.Add(this.labelCaption);
            this.Controls.Add(this.labelDescription);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Name = "LoadWaitForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "LoadWaitForm";
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
