/*
 * Fades a form in after showing it. The constructor shows the form at zero opacity and then starts
 * a 20 ms timer, and each tick raises the opacity by 0.05 until the form snaps to fully opaque and
 * the timer stops.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace SampleBars
{
	/// <summary>
	/// Form that fades in after it is shown.
	/// </summary>
	public class HideBaseForm : System.Windows.Forms.Form
	{
		#region Member Variables
		protected internal System.Timers.Timer tmrFade;
		private System.ComponentModel.Container components = null;
		#endregion

        #region Construction and Finalization
        public HideBaseForm()
        {
            InitializeComponent();
            this.Opacity = 0;
            this.Show();
            tmrFade.Enabled = true;
        }

		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
        #endregion

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.tmrFade = new System.Timers.Timer();
			((System.ComponentModel.ISupportInitialize)(this.tmrFade)).BeginInit();
			// 
			// tmrFade
			// 
			this.tmrFade.Interval = 20;
			this.tmrFade.SynchronizingObject = this;
			this.tmrFade.Elapsed += new System.Timers.ElapsedEventHandler(this.tmrFade_Elapsed);
			// 
			// BaseForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(292, 266);
			this.Name = "BaseForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Form1";
			((System.ComponentModel.ISupportInitialize)(this.tmrFade)).EndInit();

		}
		#endregion

		#region Application Entry Point
		[STAThread]
		static void Main() 
		{
			Application.EnableVisualStyles();
			Application.DoEvents();
			Application.Run(new HideBaseForm());
		}  
		#endregion

		#region Member Methods

		#region Event Handling
		/// <summary>
		/// SynchronizingObject is the form, so this runs on the UI thread. Starting from 0, the
		/// 0.95 threshold is reached after about 19 ticks, roughly 0.4 s.
		/// </summary>
		private void tmrFade_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
		{
			this.Opacity += 0.05;
			if(this.Opacity >= 0.95)
			{
				this.Opacity = 1;
				this.tmrFade.Enabled = false;
			}
		}
		#endregion
		#endregion
	}
}
