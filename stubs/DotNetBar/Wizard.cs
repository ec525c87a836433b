// Stand-in for DevComponents.DotNetBar (commercial UI library, not served by any registry): the
// wizard. It shows one page at a time under a header with the page's title, description and image,
// above Back, Next, Finish, Cancel and Help buttons whose state each page sets.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    public delegate void WizardPageChangeEventHandler(object sender, WizardPageChangeEventArgs e);
    public delegate void WizardCancelPageChangeEventHandler(object sender, WizardCancelPageChangeEventArgs e);

    public class WizardPageChangeEventArgs : EventArgs
    {
        public WizardPageChangeEventArgs(WizardPage newPage, WizardPage oldPage, eWizardPageChangeSource source)
        {
            NewPage = newPage;
            OldPage = oldPage;
            PageChangeSource = source;
        }

        public WizardPage NewPage { get; set; }
        public WizardPage OldPage { get; }
        public eWizardPageChangeSource PageChangeSource { get; }
    }

    /// <summary>
    /// Raised before the page changes: NewPage may be replaced, Cancel keeps the current page.
    /// </summary>
    public class WizardCancelPageChangeEventArgs : WizardPageChangeEventArgs
    {
        public WizardCancelPageChangeEventArgs(WizardPage newPage, WizardPage oldPage, eWizardPageChangeSource source)
            : base(newPage, oldPage, source) { }

        public bool Cancel { get; set; }
    }

    /// <summary>
    /// One page of a wizard, with the states of the wizard's buttons while it shows.
    /// </summary>
    [ToolboxItem(false)]
    public class WizardPage : Panel
    {
        public string PageTitle { get; set; } = "";
        public string PageDescription { get; set; } = "";
        public Image PageHeaderImage { get; set; }
        public bool InteriorPage { get; set; } = true;
        public bool AntiAlias { get; set; }
        public eDotNetBarStyle ColorSchemeStyle { get; set; }
        public ElementStyle Style { get; } = new ElementStyle();
        public ElementStyle StyleMouseDown { get; } = new ElementStyle();
        public ElementStyle StyleMouseOver { get; } = new ElementStyle();
        private readonly eWizardButtonState[] states = new eWizardButtonState[9];

        public eWizardButtonState BackButtonEnabled { get { return states[0]; } set { SetState(0, value); } }
        public eWizardButtonState NextButtonEnabled { get { return states[1]; } set { SetState(1, value); } }
        public eWizardButtonState FinishButtonEnabled { get { return states[2]; } set { SetState(2, value); } }
        public eWizardButtonState CancelButtonEnabled { get { return states[3]; } set { SetState(3, value); } }
        /// <summary>
        /// UpdateButtons never reads this state, so the Help button keeps whatever enabled state it
        /// has; in the library the page's HelpButtonEnabled sets the Help button while the page
        /// shows.
        /// </summary>
        public eWizardButtonState HelpButtonEnabled { get { return states[4]; } set { SetState(4, value); } }
        public eWizardButtonState BackButtonVisible { get { return states[5]; } set { SetState(5, value); } }
        public eWizardButtonState NextButtonVisible { get { return states[6]; } set { SetState(6, value); } }
        public eWizardButtonState FinishButtonVisible { get { return states[7]; } set { SetState(7, value); } }
        public eWizardButtonState CancelButtonVisible { get { return states[8]; } set { SetState(8, value); } }

        /// <summary>
        /// A state changed while the page shows applies to the wizard's buttons at once.
        /// </summary>
        private void SetState(int index, eWizardButtonState value)
        {
            states[index] = value;
            (Parent?.Parent as Wizard)?.UpdateButtons();
        }

        public event WizardPageChangeEventHandler BeforePageDisplayed;
        public event WizardPageChangeEventHandler AfterPageDisplayed;
        public event WizardPageChangeEventHandler AfterPageHidden;

        internal void OnBeforePageDisplayed(WizardPageChangeEventArgs e) => BeforePageDisplayed?.Invoke(this, e);
        internal void OnAfterPageDisplayed(WizardPageChangeEventArgs e) => AfterPageDisplayed?.Invoke(this, e);
        internal void OnAfterPageHidden(WizardPageChangeEventArgs e) => AfterPageHidden?.Invoke(this, e);
    }

    public class WizardPageCollection : Collection<WizardPage>
    {
        private readonly Wizard wizard;

        internal WizardPageCollection(Wizard wizard)
        {
            this.wizard = wizard;
        }

        public void AddRange(WizardPage[] pages)
        {
            foreach (WizardPage page in pages)
            {
                Add(page);
            }
        }

        protected override void InsertItem(int index, WizardPage page)
        {
            base.InsertItem(index, page);
            wizard.PageAdded(page);
        }
    }

    /// <summary>
    /// The wizard control.
    /// </summary>
    public class Wizard : UserControl
    {
        private readonly Panel header = new Panel { Dock = DockStyle.Top, Height = 60, BackColor = Color.White };
        private readonly Label caption = new Label { Location = new Point(12, 8), AutoSize = true };
        private readonly Label description = new Label { Location = new Point(28, 28), AutoSize = true };
        private readonly PictureBox headerImage = new PictureBox { Dock = DockStyle.Right, Width = 60, SizeMode = PictureBoxSizeMode.Zoom };
        private readonly Panel body = new Panel { Dock = DockStyle.Fill };
        private readonly FlowLayoutPanel footer = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
        private readonly Button backButton = new Button { Text = "< Back" };
        private readonly Button nextButton = new Button { Text = "Next >" };
        private readonly Button finishButton = new Button { Text = "Finish" };
        private readonly Button cancelButton = new Button { Text = "Cancel" };
        private readonly Button helpButton = new Button { Text = "Help" };
        private WizardPage selectedPage;

        public Wizard()
        {
            WizardPages = new WizardPageCollection(this);
            header.Controls.Add(headerImage);
            header.Controls.Add(caption);
            header.Controls.Add(description);
            footer.Controls.AddRange(new Control[] { helpButton, cancelButton, finishButton, nextButton, backButton });
            Controls.Add(body);
            Controls.Add(header);
            Controls.Add(footer);

            backButton.Click += (s, e) => { if (!Raise(BackButtonClick)) NavigateBack(); };
            nextButton.Click += (s, e) => { if (!Raise(NextButtonClick)) NavigateNext(); };
            finishButton.Click += (s, e) => Raise(FinishButtonClick);
            cancelButton.Click += (s, e) => Raise(CancelButtonClick);
            helpButton.Click += (s, e) => Raise(HelpButtonClick);
        }

        public WizardPageCollection WizardPages { get; }
        public ElementStyle HeaderStyle { get; } = new ElementStyle();
        public ElementStyle FooterStyle { get; } = new ElementStyle();
        public Font HeaderCaptionFont { get { return caption.Font; } set { caption.Font = value; } }
        public Font HeaderDescriptionFont { get { return description.Font; } set { description.Font = value; } }
        /// <summary>
        /// HeaderDescriptionIndent is only stored: the description label stays at its fixed
        /// location, while the library indents the header description by this amount.
        /// </summary>
        public int HeaderDescriptionIndent { get; set; }
        public int HeaderHeight { get { return header.Height; } set { header.Height = value; } }
        public Image HeaderImage { get; set; }
        public int FinishButtonTabIndex { get; set; }
        public string LicenseKey { get; set; }
        public eDotNetBarStyle ButtonStyle { get; set; }
        public bool HelpButtonVisible { get { return helpButton.Visible; } set { helpButton.Visible = value; } }
        public string BackButtonText { get { return backButton.Text; } set { backButton.Text = value; } }
        public string NextButtonText { get { return nextButton.Text; } set { nextButton.Text = value; } }
        public string FinishButtonText { get { return finishButton.Text; } set { finishButton.Text = value; } }
        public string CancelButtonText { get { return cancelButton.Text; } set { cancelButton.Text = value; } }
        public string HelpButtonText { get { return helpButton.Text; } set { helpButton.Text = value; } }

        public event CancelEventHandler BackButtonClick;
        public event CancelEventHandler NextButtonClick;
        public event CancelEventHandler FinishButtonClick;
        public event CancelEventHandler CancelButtonClick;
        public event CancelEventHandler HelpButtonClick;
        public event WizardCancelPageChangeEventHandler WizardPageChanging;
        public event WizardPageChangeEventHandler WizardPageChanged;

        public WizardPage SelectedPage
        {
            get { return selectedPage; }
            set { ChangePage(value, eWizardPageChangeSource.Code); }
        }

        public int SelectedPageIndex
        {
            get { return WizardPages.IndexOf(selectedPage); }
            set { SelectedPage = WizardPages[value]; }
        }

        /// <summary>
        /// Raises a button's event; true when a handler cancelled the button's own action.
        /// </summary>
        private bool Raise(CancelEventHandler handler)
        {
            var e = new CancelEventArgs();
            handler?.Invoke(this, e);
            return e.Cancel;
        }

        public void NavigateNext()
        {
            int index = WizardPages.IndexOf(selectedPage);
            if (index + 1 < WizardPages.Count)
            {
                ChangePage(WizardPages[index + 1], eWizardPageChangeSource.NextButton);
            }
        }

        public void NavigateBack()
        {
            int index = WizardPages.IndexOf(selectedPage);
            if (index > 0)
            {
                ChangePage(WizardPages[index - 1], eWizardPageChangeSource.BackButton);
            }
        }

        internal void PageAdded(WizardPage page)
        {
            page.Dock = DockStyle.Fill;
            page.Visible = false;
            body.Controls.Add(page);
            if (selectedPage == null)
            {
                ShowPage(page, null, eWizardPageChangeSource.Code);
            }
        }

        private void ChangePage(WizardPage newPage, eWizardPageChangeSource source)
        {
            var changing = new WizardCancelPageChangeEventArgs(newPage, selectedPage, source);
            WizardPageChanging?.Invoke(this, changing);
            if (!changing.Cancel && changing.NewPage != null && changing.NewPage != selectedPage)
            {
                ShowPage(changing.NewPage, selectedPage, source);
            }
        }

        private void ShowPage(WizardPage page, WizardPage oldPage, eWizardPageChangeSource source)
        {
            var e = new WizardPageChangeEventArgs(page, oldPage, source);
            page.OnBeforePageDisplayed(e);
            selectedPage = page;
            page.Visible = true;
            page.BringToFront();
            if (oldPage != null)
            {
                oldPage.Visible = false;
                oldPage.OnAfterPageHidden(e);
            }
            UpdateButtons();
            WizardPageChanged?.Invoke(this, e);
            page.OnAfterPageDisplayed(e);
        }

        /// <summary>
        /// Shows the page's header and applies its button states; Auto enables Back after the
        /// first page, Next before the last one, Finish on the last one and Cancel always.
        /// </summary>
        public void UpdateButtons()
        {
            if (selectedPage == null)
            {
                return;
            }
            int index = WizardPages.IndexOf(selectedPage);
            header.Visible = selectedPage.InteriorPage;
            caption.Text = selectedPage.PageTitle;
            description.Text = selectedPage.PageDescription;
            headerImage.Image = selectedPage.PageHeaderImage;
            backButton.Enabled = State(selectedPage.BackButtonEnabled, index > 0);
            nextButton.Enabled = State(selectedPage.NextButtonEnabled, index < WizardPages.Count - 1);
            finishButton.Enabled = State(selectedPage.FinishButtonEnabled, index == WizardPages.Count - 1);
            cancelButton.Enabled = State(selectedPage.CancelButtonEnabled, true);
            backButton.Visible = State(selectedPage.BackButtonVisible, true);
            nextButton.Visible = State(selectedPage.NextButtonVisible, true);
            finishButton.Visible = State(selectedPage.FinishButtonVisible, true);
            cancelButton.Visible = State(selectedPage.CancelButtonVisible, true);
        }

        private static bool State(eWizardButtonState state, bool auto)
        {
            return state == eWizardButtonState.Auto ? auto : state == eWizardButtonState.True;
        }
    }
}
