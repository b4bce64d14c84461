using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using CodeProject.SystemHotkey;

namespace SampleBars
{
    /// <summary>
    /// Borderless search bar shown by a global hotkey; it hides instead of closing, so one instance
    /// keeps its state (selected index type, history) between showings.
    /// </summary>
    public class HotkeyForm : System.Windows.Forms.Form
    {

        public const int WM_NCLBUTTONDOWN = 0xA1;
        public const int HTCAPTION = 0x2;

        [DllImport("user32.dll")]
        public static extern bool ReleaseCapture();
        [DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);


        private CodeProject.SystemHotkey.SystemHotkey systemHotkey1;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolTip toolTip1;
        
        private string[] savedSearchItems;
        
        protected internal System.Timers.Timer tmrFade;

        private string emptyQueryHint = "";

        private PictureBox pictureBox_CloseButton;
        private ToolTip toolTip2;
        private PictureBox pictureBox_LogoLeft;
        private PictureBox pictureBox_CornerRight;
        private PictureBox pictureBox_SearchButton;
        private CodeProject.SystemHotkey.SystemHotkey systemHotkey2;
        private PictureBox pictureBox_EntireForm;
        private TextBox textBox_Search;
        private PictureBox pictureBox_SearchBorder;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem menuItem_Configuration;
        private ToolStripMenuItem menuItem_Info;
        private ToolStripMenuItem menuItem_Help;
        private PictureBox pictureBox_IndexType;
        private Label label_SearchIn;
        private ComboBox comboBox_SearchIn;

        Boolean active;

        private string indextypeStr = "all";

        /// <summary>
        /// The order matters: the language strings fill the combo box before InitializeSearchIn
        /// selects from it. The form starts hidden until the hotkey fires.
        /// </summary>
        public HotkeyForm()
        {
            active = false;
            InitializeComponent();
            setLanguageStrings(Configuration.getLanguage());
            TopMost = Configuration.isAlwaysOnTop();
            indextypeStr = Configuration.getIndexType();
            InitializeSearchIn(indextypeStr);

            reloadHistory();
            setHotkey(Configuration.getHotKey());
            textBox_Search.Select();
            this.Hide();
        }

        /// <summary>
        /// Replaces the suggestions with the stored history so that entries saved elsewhere appear.
        /// </summary>
        public void reloadHistory()
        {
            savedSearchItems = Configuration.loadHistoryItems();

            textBox_Search.AutoCompleteCustomSource.Clear();
            textBox_Search.AutoCompleteCustomSource.AddRange(savedSearchItems);
        }

        /// <summary>
        /// Rebuilds the "search in" entries and the captions. Any language other than "de",
        /// including null, gets English. The ids stay the same in both languages, and only the
        /// shown text changes.
        /// </summary>
        public void setLanguageStrings(String language)
        {
            comboBox_SearchIn.Items.Clear();
            if(language != null && language.Equals("de"))
            {
                comboBox_SearchIn.Items.Add(new ComboBoxItem("all", "Allen Indexen"));
                comboBox_SearchIn.Items.Add(new ComboBoxItem("quaretra", "Lokalen Indexen"));
                comboBox_SearchIn.Items.Add(new ComboBoxItem("file", "Dateien"));
                comboBox_SearchIn.Items.Add(new ComboBoxItem("news", "News"));
                comboBox_SearchIn.Items.Add(new ComboBoxItem("mail", "Emails"));
                // Contact, task, appointment and note entries exist only when Configuration allows
                // Outlook items, so code that takes an index into this list must not assume fixed
                // positions.
                if(Configuration.isOutlookItemsAllowed())
                {
                    comboBox_SearchIn.Items.Add(new ComboBoxItem("contact", "Kontakte"));
                    comboBox_SearchIn.Items.Add(new ComboBoxItem("task", "Aufgaben"));
                    comboBox_SearchIn.Items.Add(new ComboBoxItem("appointment", "Termine"));
                    comboBox_SearchIn.Items.Add(new ComboBoxItem("note", "Notizen"));
                }
                
                
                comboBox_SearchIn.Items.Add(new ComboBoxItem("web", "Internet"));
                if (Configuration.isIntranetItemAllowed())
                {

                    comboBox_SearchIn.Items.Add(new ComboBoxItem("website", "Intranet"));

                }
                
                
                label_SearchIn.Text = "Suche in";
                toolTip2.SetToolTip(pictureBox_CloseButton, "Fenster schließen"); 
                toolTip2.SetToolTip(pictureBox_SearchButton, "Suchen");
                menuItem_Configuration.Text = "Konfiguration";
                menuItem_Info.Text = "Info";
                menuItem_Help.Text = "Hilfe";
                emptyQueryHint = "Bitte geben Sie einen Suchbegriff ein.";
                

            } else
            {
                comboBox_SearchIn.Items.Add(new ComboBoxItem("all", "All indexes"));
                comboBox_SearchIn.Items.Add(new ComboBoxItem("quaretra", "Local indexes"));
                comboBox_SearchIn.Items.Add(new ComboBoxItem("file", "Files"));
                comboBox_SearchIn.Items.Add(new ComboBoxItem("news", "News"));
                comboBox_SearchIn.Items.Add(new ComboBoxItem("mail", "Mails"));
                if (Configuration.isOutlookItemsAllowed())
                {
                    comboBox_SearchIn.Items.Add(new ComboBoxItem("contact", "Contacts"));
                    comboBox_SearchIn.Items.Add(new ComboBoxItem("task", "Tasks"));
                    comboBox_SearchIn.Items.Add(new ComboBoxItem("appointment", "Appointments"));
                    comboBox_SearchIn.Items.Add(new ComboBoxItem("note", "Notes"));
                }
                comboBox_SearchIn.Items.Add(new ComboBoxItem("web", "Internet"));
                if (Configuration.isIntranetItemAllowed())
                {
                    comboBox_SearchIn.Items.Add(new ComboBoxItem("website", "Intranet"));
                }
                label_SearchIn.Text = "Search in";
                toolTip2.SetToolTip(pictureBox_CloseButton, "Close window");
                toolTip2.SetToolTip(pictureBox_SearchButton, "Search");
                menuItem_Configuration.Text = "Configuration";
                menuItem_Info.Text = "Info";
                menuItem_Help.Text = "Help";
                emptyQueryHint = "Please enter a search term.";

            }
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.pictureBox_CloseButton = new System.Windows.Forms.PictureBox();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuItem_Configuration = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItem_Info = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItem_Help = new System.Windows.Forms.ToolStripMenuItem();
            this.pictureBox_LogoLeft = new System.Windows.Forms.PictureBox();
            this.pictureBox_CornerRight = new System.Windows.Forms.PictureBox();
            this.pictureBox_SearchButton = new System.Windows.Forms.PictureBox();
            this.toolTip2 = new System.Windows.Forms.ToolTip(this.components);
            this.pictureBox_EntireForm = new System.Windows.Forms.PictureBox();
            this.textBox_Search = new System.Windows.Forms.TextBox();
            this.pictureBox_SearchBorder = new System.Windows.Forms.PictureBox();
            this.pictureBox_IndexType = new System.Windows.Forms.PictureBox();
            this.label_SearchIn = new System.Windows.Forms.Label();
            this.comboBox_SearchIn = new System.Windows.Forms.ComboBox();
            this.systemHotkey1 = new CodeProject.SystemHotkey.SystemHotkey(this.components);
            this.systemHotkey2 = new CodeProject.SystemHotkey.SystemHotkey(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_CloseButton)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_LogoLeft)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_CornerRight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_SearchButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_EntireForm)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_SearchBorder)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_IndexType)).BeginInit();
            this.SuspendLayout();
            // pictureBox_CloseButton
            this.pictureBox_CloseButton.ContextMenuStrip = this.contextMenuStrip1;
            this.pictureBox_CloseButton.Image = global::SampleBars.Properties.Resources.butt_x_smaller;
            this.pictureBox_CloseButton.Location = new System.Drawing.Point(473, 14);
            this.pictureBox_CloseButton.Name = "pictureBox_CloseButton";
            this.pictureBox_CloseButton.Size = new System.Drawing.Size(20, 20);
            this.pictureBox_CloseButton.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox_CloseButton.TabIndex = 13;
            this.pictureBox_CloseButton.TabStop = false;
            this.toolTip2.SetToolTip(this.pictureBox_CloseButton, "Fenster schließen");
            this.pictureBox_CloseButton.Click += new System.EventHandler(this.pictureBox_CloseButtonClicked);
            // contextMenuStrip1
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItem_Configuration,
            this.menuItem_Info,
            this.menuItem_Help});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(151, 70);
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            // menuItem_Configuration
            this.menuItem_Configuration.Image = global::SampleBars.Properties.Resources.preferences;
            this.menuItem_Configuration.Name = "menuItem_Configuration";
            this.menuItem_Configuration.Size = new System.Drawing.Size(150, 22);
            this.menuItem_Configuration.Text = "Configuration";
            this.menuItem_Configuration.Click += new System.EventHandler(this.menuItem_ConfigurationClicked);
            // menuItem_Info
            this.menuItem_Info.Image = global::SampleBars.Properties.Resources.info;
            this.menuItem_Info.Name = "menuItem_Info";
            this.menuItem_Info.Size = new System.Drawing.Size(150, 22);
            this.menuItem_Info.Text = "Info";
            this.menuItem_Info.Click += new System.EventHandler(this.menuItem_Info_Clicked);
            // menuItem_Help
            this.menuItem_Help.Image = global::SampleBars.Properties.Resources.help;
            this.menuItem_Help.Name = "menuItem_Help";
            this.menuItem_Help.Size = new System.Drawing.Size(150, 22);
            this.menuItem_Help.Text = "Help";
            this.menuItem_Help.Click += new System.EventHandler(this.menuItem_Help_Clicked);
            // pictureBox_LogoLeft
            this.pictureBox_LogoLeft.ContextMenuStrip = this.contextMenuStrip1;
            this.pictureBox_LogoLeft.Image = global::SampleBars.Properties.Resources.quaretra_logo_with_corner;
            this.pictureBox_LogoLeft.Location = new System.Drawing.Point(3, 6);
            this.pictureBox_LogoLeft.Name = "pictureBox_LogoLeft";
            this.pictureBox_LogoLeft.Size = new System.Drawing.Size(154, 59);
            this.pictureBox_LogoLeft.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox_LogoLeft.TabIndex = 10;
            this.pictureBox_LogoLeft.TabStop = false;
            this.pictureBox_LogoLeft.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox_LogoLeft_MouseDown);
            // pictureBox_CornerRight
            this.pictureBox_CornerRight.ContextMenuStrip = this.contextMenuStrip1;
            this.pictureBox_CornerRight.Image = global::SampleBars.Properties.Resources.corner_logo_bar_right;
            this.pictureBox_CornerRight.Location = new System.Drawing.Point(473, 5);
            this.pictureBox_CornerRight.Name = "pictureBox_CornerRight";
            this.pictureBox_CornerRight.Size = new System.Drawing.Size(50, 59);
            this.pictureBox_CornerRight.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox_CornerRight.TabIndex = 11;
            this.pictureBox_CornerRight.TabStop = false;
            this.pictureBox_CornerRight.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox_CornerRight_MouseDown);
            // pictureBox_SearchButton
            this.pictureBox_SearchButton.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox_SearchButton.ContextMenuStrip = this.contextMenuStrip1;
            this.pictureBox_SearchButton.Image = global::SampleBars.Properties.Resources.butt_search_global;
            this.pictureBox_SearchButton.Location = new System.Drawing.Point(411, 10);
            this.pictureBox_SearchButton.Name = "pictureBox_SearchButton";
            this.pictureBox_SearchButton.Size = new System.Drawing.Size(56, 56);
            this.pictureBox_SearchButton.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox_SearchButton.TabIndex = 12;
            this.pictureBox_SearchButton.TabStop = false;
            this.toolTip2.SetToolTip(this.pictureBox_SearchButton, "Suchen");
            this.pictureBox_SearchButton.Click += new System.EventHandler(this.pictureBox_SearchButtonClicked);
            // pictureBox_EntireForm
            this.pictureBox_EntireForm.BackColor = System.Drawing.Color.White;
            this.pictureBox_EntireForm.ContextMenuStrip = this.contextMenuStrip1;
            this.pictureBox_EntireForm.Location = new System.Drawing.Point(1, 1);
            this.pictureBox_EntireForm.Name = "pictureBox_EntireForm";
            this.pictureBox_EntireForm.Size = new System.Drawing.Size(522, 73);
            this.pictureBox_EntireForm.TabIndex = 15;
            this.pictureBox_EntireForm.TabStop = false;
            this.pictureBox_EntireForm.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox_EntireForm_MouseDown);
            // textBox_Search
            this.textBox_Search.AcceptsReturn = true;
            this.textBox_Search.AcceptsTab = true;
            this.textBox_Search.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.textBox_Search.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this.textBox_Search.BackColor = System.Drawing.Color.White;
            this.textBox_Search.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox_Search.CausesValidation = false;
            this.textBox_Search.ContextMenuStrip = this.contextMenuStrip1;
            this.textBox_Search.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBox_Search.Location = new System.Drawing.Point(169, 14);
            this.textBox_Search.MaxLength = 100;
            this.textBox_Search.Name = "textBox_Search";
            this.textBox_Search.Size = new System.Drawing.Size(220, 16);
            this.textBox_Search.TabIndex = 0;
            this.textBox_Search.TextChanged += new System.EventHandler(this.textBox_Search_TextChanged);
            this.textBox_Search.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.textBox_Search_PreviewKeyDown);
            this.textBox_Search.Click += new System.EventHandler(this.textBox_Search_Click);
            this.textBox_Search.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_Search_KeyDown);
            this.textBox_Search.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.textBox_Search_MouseDoubleClick);
            // pictureBox_SearchBorder
            this.pictureBox_SearchBorder.BackColor = System.Drawing.Color.White;
            this.pictureBox_SearchBorder.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBox_SearchBorder.ContextMenuStrip = this.contextMenuStrip1;
            this.pictureBox_SearchBorder.Location = new System.Drawing.Point(166, 10);
            this.pictureBox_SearchBorder.Name = "pictureBox_SearchBorder";
            this.pictureBox_SearchBorder.Size = new System.Drawing.Size(233, 25);
            this.pictureBox_SearchBorder.TabIndex = 16;
            this.pictureBox_SearchBorder.TabStop = false;
            // pictureBox_IndexType
            this.pictureBox_IndexType.BackColor = System.Drawing.Color.White;
            this.pictureBox_IndexType.Image = global::SampleBars.Properties.Resources.all_new;
            this.pictureBox_IndexType.Location = new System.Drawing.Point(167, 45);
            this.pictureBox_IndexType.Name = "pictureBox_IndexType";
            this.pictureBox_IndexType.Size = new System.Drawing.Size(20, 20);
            this.pictureBox_IndexType.TabIndex = 17;
            this.pictureBox_IndexType.TabStop = false;
            // label_SearchIn
            this.label_SearchIn.BackColor = System.Drawing.Color.White;
            this.label_SearchIn.ContextMenuStrip = this.contextMenuStrip1;
            this.label_SearchIn.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_SearchIn.Location = new System.Drawing.Point(188, 45);
            this.label_SearchIn.Name = "label_SearchIn";
            this.label_SearchIn.Size = new System.Drawing.Size(64, 18);
            this.label_SearchIn.TabIndex = 2;
            this.label_SearchIn.Text = "Suche in";
            // comboBox_SearchIn
            this.comboBox_SearchIn.BackColor = System.Drawing.Color.White;
            this.comboBox_SearchIn.ContextMenuStrip = this.contextMenuStrip1;
            this.comboBox_SearchIn.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_SearchIn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.comboBox_SearchIn.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBox_SearchIn.ForeColor = System.Drawing.Color.Black;
            this.comboBox_SearchIn.FormattingEnabled = true;
            this.comboBox_SearchIn.Location = new System.Drawing.Point(247, 42);
            this.comboBox_SearchIn.Name = "comboBox_SearchIn";
            this.comboBox_SearchIn.Size = new System.Drawing.Size(151, 24);
            this.comboBox_SearchIn.TabIndex = 1;
            this.comboBox_SearchIn.SelectedIndexChanged += new System.EventHandler(this.comboBox_SearchIn_SelectedIndexChanged);
            this.comboBox_SearchIn.Enter += new System.EventHandler(this.comboBox_SearchIn_Enter);
            this.comboBox_SearchIn.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.comboBox_SearchIn_PreviewKeyDown);
            this.comboBox_SearchIn.KeyDown += new System.Windows.Forms.KeyEventHandler(this.comboBox_SearchIn_KeyDown);
            // systemHotkey1
            this.systemHotkey1.Shortcut = System.Windows.Forms.Shortcut.Alt1;
            this.systemHotkey1.Pressed += new System.EventHandler(this.systemHotkey1_Pressed);
            // systemHotkey2
            this.systemHotkey2.Shortcut = System.Windows.Forms.Shortcut.Alt1;
            // HotkeyForm
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.ClientSize = new System.Drawing.Size(524, 75);
            this.ControlBox = false;
            this.Controls.Add(this.comboBox_SearchIn);
            this.Controls.Add(this.label_SearchIn);
            this.Controls.Add(this.pictureBox_IndexType);
            this.Controls.Add(this.pictureBox_LogoLeft);
            this.Controls.Add(this.pictureBox_CloseButton);
            this.Controls.Add(this.pictureBox_CornerRight);
            this.Controls.Add(this.pictureBox_SearchButton);
            this.Controls.Add(this.textBox_Search);
            this.Controls.Add(this.pictureBox_SearchBorder);
            this.Controls.Add(this.pictureBox_EntireForm);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "HotkeyForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "quaretra - Hotkey";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.HotkeyForm_Load);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.HotkeyForm_MouseDown);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_CloseButton)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_LogoLeft)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_CornerRight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_SearchButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_EntireForm)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_SearchBorder)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_IndexType)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private void systemHotkey1_Pressed(object sender, EventArgs e)
        {
            // Reapplies language, history and always-on-top on every showing, so configuration
            // changes take effect without restarting.
            active = true;
            reloadHistory();
            setLanguageStrings(Configuration.getLanguage());
            // Rebuilding the list in setLanguageStrings clears the selection, so the remembered
            // index type has to be selected again afterwards.
            InitializeSearchIn(indextypeStr);
            TopMost = Configuration.isAlwaysOnTop();
            // Selects the old query so that typing replaces it.
            textBox_Search.SelectAll();
            textBox_Search.Focus();
            Opacity = 0;
            fadeIn();
            Show();
            
            this.BringToFront();

            Activate();
        } 

        

        private void fadeIn()
        {
            tmrFade = new System.Timers.Timer();
            tmrFade.Enabled = true;
            tmrFade.Interval = 50;
            // Elapsed runs on the UI thread through this form, which Opacity needs.
            tmrFade.SynchronizingObject = this;
            tmrFade.Elapsed += new System.Timers.ElapsedEventHandler(tmrFade_Elapsed);
        }

        /// <summary>
        /// Raises opacity by 0.05 every 50 ms. With transparency on, it stops once opacity reaches
        /// 0.65 and then jumps to 1. Otherwise it stops at 0.95, about 19 ticks from zero, and also
        /// ends at 1.
        /// </summary>
        private void tmrFade_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            Opacity += 5.0 / 100.0;
            if (Configuration.isTransparency())
            {
                if (Opacity >= (65.0 / 100.0))
                {
                    Opacity = 1;
                    tmrFade.Enabled = false;
                }
            }
            else
            {
                if (Opacity >= (95.0 / 100.0))
                {
                    Opacity = 1;
                    tmrFade.Enabled = false;
                }
            }
        }

        private void fadeOut()
        {
            tmrFade = new System.Timers.Timer();
            tmrFade.Enabled = true;
            tmrFade.Interval = 50;
            tmrFade.SynchronizingObject = this;
            tmrFade.Elapsed += new System.Timers.ElapsedEventHandler(tmrFadeOut_Elapsed);
        }

        /// <summary>
        /// Lowers opacity by 0.05 per tick until it is 0.05 or less, then sets it to fully
        /// transparent.
        /// </summary>
        private void tmrFadeOut_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            Opacity -= 5.0 / 100.0;
            if (Opacity <= (5.0 / 100.0))
            {
                Opacity = 0.0;
                tmrFade.Enabled = false;
            }
        }

        /// <summary>
        /// Selects the combo entry whose id equals indextypeStr, or the first entry when it is null
        /// or not in the list. For example "contact" falls back to index 0 when Outlook items are
        /// hidden.
        /// </summary>
        private void InitializeSearchIn(string indextypeStr)
        {
            int idx = 0;
            if(indextypeStr != null)
            {
                int i = 0;
                bool oidFound = false;
                foreach(ComboBoxItem cob in comboBox_SearchIn.Items)
                {
                    if (cob.getId().Equals(indextypeStr))
                    {
                        oidFound = true;
                        break;
                    }
                    i++;
                }
                if(oidFound)
                {
                    idx = i;
                }
            }
            // Items must already be filled by setLanguageStrings, or setting index 0 on an empty
            // list throws.
            comboBox_SearchIn.SelectedIndex = idx;
            showIndexTypePicture(getSearchType());
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void HotkeyForm_Load(object sender, EventArgs e)
        {
        }

        private void button_Hide_Click(object sender, EventArgs e)
        {
            indextypeStr = getSearchType();

            this.Hide();
        }

        /// <summary>
        /// Empty text shows the hint tooltip for 2 seconds and nothing is searched. Otherwise the
        /// query is saved to history before the bar may hide, and the chosen type is remembered for
        /// the next showing.
        /// </summary>
        private void button_Search_Click(object sender, EventArgs e)
        {
            if (textBox_Search.Text.Equals(""))
            {
                toolTip1.Show(emptyQueryHint, textBox_Search, 2000);
            }
            else
            {
                saveHistory();
                if (Configuration.isAutoClose())
                {
                    Hide();
                }
                indextypeStr = getSearchType();
                Utility.startSearchQuery(getSearchType(), textBox_Search.Text);
                
            }
        }

        /// <summary>
        /// Adds the query only if it is not already listed, so duplicates are never stored. The new
        /// count serves as the history key, so the first saved item gets key "1".
        /// </summary>
        private void saveHistory()
        {
            if (!textBox_Search.AutoCompleteCustomSource.Contains(textBox_Search.Text))
            {
                textBox_Search.AutoCompleteCustomSource.Add(textBox_Search.Text);
                Configuration.saveHistoryItem("" + textBox_Search.AutoCompleteCustomSource.Count, textBox_Search.Text);
            }
        }

        /// <summary>
        /// Falls back to "quaretra" when nothing is selected or the selection is not a ComboBoxItem.
        /// </summary>
        private String getSearchType()
        {
            
            if(comboBox_SearchIn.SelectedItem is ComboBoxItem)
            {
                ComboBoxItem item = (ComboBoxItem)comboBox_SearchIn.SelectedItem;
                return item.getId();
            } else
            {
                return "quaretra";
            }
        }

        private void mouseMoveEntireForm(object sender, MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                // Capture must be released first, otherwise the control under the mouse keeps the
                // drag and the window does not move.
                ReleaseCapture();
                // Posting a caption hit-test click after releasing capture makes Windows treat the
                // drag as a title-bar drag, so the borderless window moves with the mouse.
                HotkeyForm.SendMessage(this.Handle, HotkeyForm.WM_NCLBUTTONDOWN, HotkeyForm.HTCAPTION, 0);
            }
        }

        private void HotkeyForm_MouseDown(object sender, MouseEventArgs e)
        {
            mouseMoveEntireForm(sender, e);
        }

        private void pictureBox_EntireForm_MouseDown(object sender, MouseEventArgs e)
        {
            mouseMoveEntireForm(sender, e);
        }

        /// <summary>
        /// Remembers the chosen type before hiding so that the next showing selects it again.
        /// </summary>
        private void pictureBox_CloseButtonClicked(object sender, EventArgs e)
        {
            textBox_Search.Select();
            active = false;
            indextypeStr = getSearchType();
            Hide();
        }

        private void pictureBox_LogoLeft_MouseDown(object sender, MouseEventArgs e)
        {
            mouseMoveEntireForm(sender, e);
        }

        private void pictureBox_CornerRight_MouseDown(object sender, MouseEventArgs e)
        {
            mouseMoveEntireForm(sender, e);
        }

        /// <summary>
        /// Same flow as Enter in the text box. The text box is selected afterwards so that the
        /// focus returns to it.
        /// </summary>
        private void pictureBox_SearchButtonClicked(object sender, EventArgs e)
        {
            if (textBox_Search.Text.Equals(""))
            {
                toolTip1.Show(emptyQueryHint, textBox_Search, 2000);
            }
            else
            {
                saveHistory();
                if (Configuration.isAutoClose())
                {
                    Hide();
                }
                indextypeStr = getSearchType();
                Utility.startSearchQuery(getSearchType(), textBox_Search.Text);
            }
            textBox_Search.Select();
        }

        /// <summary>
        /// Ids not listed here keep the current image. "website" shares the web icon.
        /// </summary>
        private void showIndexTypePicture(String type)
        {
            if(type.Equals("quaretra"))
            {
                pictureBox_IndexType.Image = SampleBars.Properties.Resources.database;
            } else if(type.Equals("file"))
            {
                pictureBox_IndexType.Image = SampleBars.Properties.Resources.file;
            }
            else if (type.Equals("news"))
            {
                pictureBox_IndexType.Image = SampleBars.Properties.Resources.news;
            }
            else if (type.Equals("mail"))
            {
                pictureBox_IndexType.Image = SampleBars.Properties.Resources.mail;
            }
            else if (type.Equals("contact"))
            {
                pictureBox_IndexType.Image = SampleBars.Properties.Resources.contact;
            }
            else if (type.Equals("task"))
            {
                pictureBox_IndexType.Image = SampleBars.Properties.Resources.task;
            }
            else if (type.Equals("appointment"))
            {
                pictureBox_IndexType.Image = SampleBars.Properties.Resources.appointment;
            }
            else if (type.Equals("note"))
            {
                pictureBox_IndexType.Image = SampleBars.Properties.Resources.note;
            }
            else if (type.Equals("web"))
            {
                pictureBox_IndexType.Image = SampleBars.Properties.Resources.web;
            }
            else if (type.Equals("website"))
            {
                pictureBox_IndexType.Image = SampleBars.Properties.Resources.web;
            }
            else if (type.Equals("products"))
            {
                pictureBox_IndexType.Image = SampleBars.Properties.Resources.products;
            }
            else if (type.Equals("all"))
            {
                pictureBox_IndexType.Image = SampleBars.Properties.Resources.all_new;
            }
        }

        private void textBox_Search_KeyDown(object sender, KeyEventArgs e)
        {
            // Keys.Return and Keys.Enter have the same value, so either test alone would do.
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Enter)
            {
                if (textBox_Search.Text.Equals(""))
                {
                    toolTip1.Show(emptyQueryHint, textBox_Search, 2000);
                }
                else
                {
                    saveHistory();
                    if (Configuration.isAutoClose())
                    {
                        Hide();
                    }
                    indextypeStr = getSearchType();
                    Utility.startSearchQuery(getSearchType(), textBox_Search.Text);
                    
                }
            }
            // Down moves the focus into the type list so that the user can pick a type without the
            // mouse.
            if(e.KeyCode == Keys.Down)
            {
                comboBox_SearchIn.Focus();
            }
            // Escape hides the bar without saving the chosen type, unlike the close button.
            if (e.KeyCode == Keys.Escape)
            {
                textBox_Search.Select();
                active = false;
                Hide();
            }
        }

        private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
        {

        }

        

        /// <summary>
        /// Hides the bar first so that the opened form is not covered by the topmost bar.
        /// </summary>
        private void menuItem_ConfigurationClicked(object sender, EventArgs e)
        {
            pictureBox_CloseButtonClicked(sender, e);
            ConfigurationForm form = new ConfigurationForm(Configuration.getLanguage(), this);
            form.Show();
        }

        private void menuItem_Info_Clicked(object sender, EventArgs e)
        {
            pictureBox_CloseButtonClicked(sender, e);
            InfoForm form = new InfoForm(Configuration.getLanguage());
            form.Show();
        }

        private void menuItem_Help_Clicked(object sender, EventArgs e)
        {
            pictureBox_CloseButtonClicked(sender, e);
            HelpForm form = new HelpForm(Configuration.getLanguage());
            form.Show();
        }

        public void setHotkey(String hotkeyStr)
        {
            // Throws if hotkeyStr is null. An unrecognised string leaves the previous shortcut in
            // place, which is Alt1 from the designer on the first call.
            if(hotkeyStr.Equals("keyF1")) systemHotkey1.Shortcut = Shortcut.F1;
            else if(hotkeyStr.Equals("keyF2"))systemHotkey1.Shortcut = Shortcut.F2;
            else if(hotkeyStr.Equals("keyF3"))systemHotkey1.Shortcut = Shortcut.F3;
            else if(hotkeyStr.Equals("keyF4"))systemHotkey1.Shortcut = Shortcut.F4;
            else if(hotkeyStr.Equals("keyF5"))systemHotkey1.Shortcut = Shortcut.F5;
            else if(hotkeyStr.Equals("keyF6"))systemHotkey1.Shortcut = Shortcut.F6;
            else if(hotkeyStr.Equals("keyF7"))systemHotkey1.Shortcut = Shortcut.F7;
            else if(hotkeyStr.Equals("keyF8"))systemHotkey1.Shortcut = Shortcut.F8;
            else if(hotkeyStr.Equals("keyF9"))systemHotkey1.Shortcut = Shortcut.F9;
            else if(hotkeyStr.Equals("keyF10"))systemHotkey1.Shortcut = Shortcut.F10;
            else if(hotkeyStr.Equals("keyF11"))systemHotkey1.Shortcut = Shortcut.F11;
            else if(hotkeyStr.Equals("keyF12"))systemHotkey1.Shortcut = Shortcut.F12;

            else if(hotkeyStr.Equals("keyAlt0"))systemHotkey1.Shortcut = Shortcut.Alt0;
            else if(hotkeyStr.Equals("keyAlt1"))systemHotkey1.Shortcut = Shortcut.Alt1;
            else if(hotkeyStr.Equals("keyAlt2"))systemHotkey1.Shortcut = Shortcut.Alt2;
            else if(hotkeyStr.Equals("keyAlt3"))systemHotkey1.Shortcut = Shortcut.Alt3;
            else if(hotkeyStr.Equals("keyAlt4"))systemHotkey1.Shortcut = Shortcut.Alt4;
            else if(hotkeyStr.Equals("keyAlt5"))systemHotkey1.Shortcut = Shortcut.Alt5;
            else if(hotkeyStr.Equals("keyAlt6"))systemHotkey1.Shortcut = Shortcut.Alt6;
            else if(hotkeyStr.Equals("keyAlt7"))systemHotkey1.Shortcut = Shortcut.Alt7;
            else if(hotkeyStr.Equals("keyAlt8"))systemHotkey1.Shortcut = Shortcut.Alt8;
            else if(hotkeyStr.Equals("keyAlt9"))systemHotkey1.Shortcut = Shortcut.Alt9;
            else if(hotkeyStr.Equals("keyAltBksp"))systemHotkey1.Shortcut = Shortcut.AltBksp;
            else if(hotkeyStr.Equals("keyAltDownArrow"))systemHotkey1.Shortcut = Shortcut.AltDownArrow;
            else if(hotkeyStr.Equals("keyAltLeftArrow"))systemHotkey1.Shortcut = Shortcut.AltLeftArrow;
            else if(hotkeyStr.Equals("keyAltRightArrow"))systemHotkey1.Shortcut = Shortcut.AltRightArrow;
            else if(hotkeyStr.Equals("keyAltUpArrow"))systemHotkey1.Shortcut = Shortcut.AltUpArrow;

            else if(hotkeyStr.Equals("keyCtrl0"))systemHotkey1.Shortcut = Shortcut.Ctrl0;
            else if(hotkeyStr.Equals("keyCtrl1"))systemHotkey1.Shortcut = Shortcut.Ctrl1;
            else if(hotkeyStr.Equals("keyCtrl2"))systemHotkey1.Shortcut = Shortcut.Ctrl2;
            else if(hotkeyStr.Equals("keyCtrl3"))systemHotkey1.Shortcut = Shortcut.Ctrl3;
            else if(hotkeyStr.Equals("keyCtrl4"))systemHotkey1.Shortcut = Shortcut.Ctrl4;
            else if(hotkeyStr.Equals("keyCtrl5"))systemHotkey1.Shortcut = Shortcut.Ctrl5;
            else if(hotkeyStr.Equals("keyCtrl6"))systemHotkey1.Shortcut = Shortcut.Ctrl6;
            else if(hotkeyStr.Equals("keyCtrl7"))systemHotkey1.Shortcut = Shortcut.Ctrl7;
            else if(hotkeyStr.Equals("keyCtrl8"))systemHotkey1.Shortcut = Shortcut.Ctrl8;
            else if(hotkeyStr.Equals("keyCtrl9"))systemHotkey1.Shortcut = Shortcut.Ctrl9;
            else if(hotkeyStr.Equals("keyCtrlA"))systemHotkey1.Shortcut = Shortcut.CtrlA;
            else if(hotkeyStr.Equals("keyCtrlB"))systemHotkey1.Shortcut = Shortcut.CtrlB;
            else if(hotkeyStr.Equals("keyCtrlC"))systemHotkey1.Shortcut = Shortcut.CtrlC;
            else if(hotkeyStr.Equals("keyCtrlD"))systemHotkey1.Shortcut = Shortcut.CtrlD;
            else if(hotkeyStr.Equals("keyCtrlE"))systemHotkey1.Shortcut = Shortcut.CtrlE;
            else if(hotkeyStr.Equals("keyCtrlF"))systemHotkey1.Shortcut = Shortcut.CtrlF;
            else if(hotkeyStr.Equals("keyCtrlG"))systemHotkey1.Shortcut = Shortcut.CtrlG;
            else if(hotkeyStr.Equals("keyCtrlH"))systemHotkey1.Shortcut = Shortcut.CtrlH;
            else if(hotkeyStr.Equals("keyCtrlI"))systemHotkey1.Shortcut = Shortcut.CtrlI;
            else if(hotkeyStr.Equals("keyCtrlJ"))systemHotkey1.Shortcut = Shortcut.CtrlJ;
            else if(hotkeyStr.Equals("keyCtrlK"))systemHotkey1.Shortcut = Shortcut.CtrlK;
            else if(hotkeyStr.Equals("keyCtrlL"))systemHotkey1.Shortcut = Shortcut.CtrlL;
            else if(hotkeyStr.Equals("keyCtrlM"))systemHotkey1.Shortcut = Shortcut.CtrlM;
            else if(hotkeyStr.Equals("keyCtrlN"))systemHotkey1.Shortcut = Shortcut.CtrlN;
            else if(hotkeyStr.Equals("keyCtrlO"))systemHotkey1.Shortcut = Shortcut.CtrlO;
            else if(hotkeyStr.Equals("keyCtrlP"))systemHotkey1.Shortcut = Shortcut.CtrlP;
            else if(hotkeyStr.Equals("keyCtrlQ"))systemHotkey1.Shortcut = Shortcut.CtrlQ;
            else if(hotkeyStr.Equals("keyCtrlR"))systemHotkey1.Shortcut = Shortcut.CtrlR;
            else if(hotkeyStr.Equals("keyCtrlS"))systemHotkey1.Shortcut = Shortcut.CtrlS;
            else if(hotkeyStr.Equals("keyCtrlT"))systemHotkey1.Shortcut = Shortcut.CtrlT;
            else if(hotkeyStr.Equals("keyCtrlU"))systemHotkey1.Shortcut = Shortcut.CtrlU;
            else if(hotkeyStr.Equals("keyCtrlV"))systemHotkey1.Shortcut = Shortcut.CtrlV;
            else if(hotkeyStr.Equals("keyCtrlW"))systemHotkey1.Shortcut = Shortcut.CtrlW;
            else if(hotkeyStr.Equals("keyCtrlX"))systemHotkey1.Shortcut = Shortcut.CtrlX;
            else if(hotkeyStr.Equals("keyCtrlY"))systemHotkey1.Shortcut = Shortcut.CtrlY;
            else if(hotkeyStr.Equals("keyCtrlZ"))systemHotkey1.Shortcut = Shortcut.CtrlZ;
        }



        private void textBox_Search_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            textBox_Search.SelectAll();
        }

        private void comboBox_SearchIn_SelectedIndexChanged(object sender, EventArgs e)
        {
            showIndexTypePicture(getSearchType());
            
        }

        private void comboBox_SearchIn_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Enter)
            {
                if (textBox_Search.Text.Equals(""))
                {
                    toolTip1.Show(emptyQueryHint, textBox_Search, 2000);
                }
                else
                {
                    saveHistory();
                    if (Configuration.isAutoClose())
                    {
                        Hide();
                    }
                    indextypeStr = getSearchType();
                    Utility.startSearchQuery(getSearchType(), textBox_Search.Text);
                    
                }
            }
            // Up at the first entry goes back to the query text. On later entries the combo box
            // handles Up itself and moves the selection.
            if (e.KeyCode == Keys.Up)
            {
                if (comboBox_SearchIn.SelectedIndex == 0)
                {
                    textBox_Search.Focus();
                    textBox_Search.SelectAll();
                }
            }
            if (e.KeyCode == Keys.Escape)
            {
                textBox_Search.Select();
                active = false;
                Hide();
            }
        }

        private void textBox_Search_Click(object sender, EventArgs e)
        {
            textBox_Search.SelectAll();
        }

        /// <summary>
        /// Tab in one control jumps to the other, so focus cycles between the query and the type
        /// list only.
        /// </summary>
        private void textBox_Search_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if(e.KeyCode == Keys.Tab)
            {
                comboBox_SearchIn.Select();
            }
        }

        private void comboBox_SearchIn_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Tab)
            {
                textBox_Search.Select();
            }
        }

        private void comboBox_SearchIn_Enter(object sender, EventArgs e)
        {

        }

        private void textBox_Search_TextChanged(object sender, EventArgs e)
        {
            
        }

    }
}
