/*
 * Base class for one wizard step: a user control holding the screen's name, titles and side-list
 * label, plus virtual hooks the wizard control calls during navigation. Every hook returns true by
 * default, so a derived screen overrides only the checks it needs. A false from OnNext, OnBack,
 * OnShow or OnFinish halts or redirects the move. InitWizardScreen must run before the screen is
 * passed to AddScreen, since it sets the name and creates the label that AddScreen uses.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Inspector2Installer.GenericWizard
{
    public class WizardScreen : UserControl
    {
        /// <summary>
        /// Shared by all screens; the wizard resets side labels to normalFont when a screen is left
        /// or passed over.
        /// </summary>
        public static Font normalFont = new Font("Microsoft Sans Serif", 9f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        public static Font boldFont = new Font("Microsoft Sans Serif", 9f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
        /// <summary>
        /// Set by the wizard whenever it reaches this screen, even if the screen is then passed
        /// over.
        /// </summary>
        public bool touched = false;
        /// <summary>
        /// When true, the wizard passes over this screen and leaves it out of OnStart and the
        /// Finish checks.
        /// </summary>
        public bool skip = false;

        private System.ComponentModel.IContainer components = null;
                
        public string screenName { get; set; }        
        public string screenTitle { get; set; }
        public string sideTitle { get; set; }
        public GenericWizardControl wizardControl { get; set; }
        public Label sectionLabel { get; set; }        
        public bool screenCompleted = false;
        /// <summary>
        /// False hides the side label and makes the wizard pass over the screen; SetScreenAsOption
        /// switches it.
        /// </summary>
        public bool isOption = true;

        public WizardScreen()
        {            
        }

        public virtual bool OnNext()
        {
            return true;
        }

        public virtual bool OnBack()
        {
            return true;
        }

        public virtual bool OnShow()
        {
            return true;
        }

        public virtual bool OnFinish()
        {
            // Besides reporting success, the default returns the side label to the normal font.
            sectionLabel.Font = normalFont;
            return true;
        }

        public virtual bool OnStart()
        {
            return true;
        }

        public virtual void OnClose()
        {
        }

        public virtual void Button_Click(object sender, EventArgs e)
        {
            // Asks the wizard to make this screen current.
            wizardControl.SetActiveScreen(this);
        }

        public virtual void InitWizardScreen(string text)
        {
            // One text serves as name, title and side title, so InitWizardScreen with Install
            // Folder sets all three to it.
            InitWizardScreen(text, text);
        }

        public virtual void InitWizardScreen(string sectionText, string screenText)
        {
            InitWizardScreen(sectionText, screenText, screenText);
        }

        public virtual void InitWizardScreen(string sectionText, string screenText, string sideText)
        {
            this.screenName = sectionText;
            this.screenTitle = screenText;
            this.sideTitle = sideText;

            sectionLabel = new Label();
            sectionLabel.Text = sectionText;
            sectionLabel.Dock = DockStyle.Top;
            sectionLabel.BackColor = Color.White;
            sectionLabel.Font = normalFont;
            sectionLabel.ImageAlign = ContentAlignment.MiddleLeft;
            sectionLabel.Location = new Point(0, 0);
            sectionLabel.Size = new Size(156, 38);
            sectionLabel.TextAlign = ContentAlignment.MiddleLeft;
            // The label starts disabled; the wizard's EnableButton turns it on by screen name.
            sectionLabel.Enabled = false;
            sectionLabel.BorderStyle = BorderStyle.FixedSingle;
        }

        public virtual void SetImageIndex(int index)
        {
            // An index of -1 shows no image and a two-space indent; any other index uses five
            // spaces, leaving room for the left-aligned image.
            if (index == -1)
            {
                sectionLabel.Text = "  " + sideTitle;
            }
            else
            {
                sectionLabel.Text = "     " + sideTitle;
            }

            sectionLabel.ImageIndex = index;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
    }
}
