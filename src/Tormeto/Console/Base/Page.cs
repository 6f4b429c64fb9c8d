/*
 * Provides base user controls for console pages that work on a device and sensor, plus a wizard
 * host that shows one such page at a time. Page keeps the device, sensor, channel and parent
 * workspace set by Initialize, then calls the OnInitialize hook, and raises InsertMessage and
 * HyperLinkClicked events for its host. WizardPage adds a bottom navigator whose clicks go to
 * NavigatorButtonClicked, and uses ChangePage to raise LoadNewPage. Wizard adds each page as a
 * child, subscribes to its events and initializes it with the wizard's own device and sensor. It
 * relays status messages down to the page and messages and hyperlinks up to its own subscribers,
 * and disposes the page when it is replaced. TransducerBase turns two status headers into an
 * OnSensorNameChanged hook.
 */
#region Using Directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Tormeto.Presentation;
using Tormeto.Console.Arbitrator;
using IConsoleModel;

#endregion Using Directives

#region Namespace

namespace Tormeto.Console.Base
{
    #region Page

    /// <summary>
    /// Base class for pages that work on a device and sensor
    /// </summary>
    public class Page : UserControl
    {
        #region Members

        /// <summary>
        /// Set by Initialize, either passed in directly or taken from the sensor's Parent when no
        /// device is known yet.
        /// </summary>
        private IConsoleModel.IDevice m_Device;
        private IConsoleModel.CSensor8500 m_Sensor;
        /// <summary>
        /// Copied from the sensor at Initialize; stays 0 on a page that was only ever initialized
        /// with a device.
        /// </summary>
        private int m_Channel;
        /// <summary>
        /// Null when the lookup in Initialize finds no WorkSpace, since the result is cast with
        /// "as"; LockParentWorkspace then does nothing.
        /// </summary>
        private WorkSpace m_ParentWorkSpace;

        #endregion Members

        #region Events

        /// <summary>
        /// Raised by InsertStatusMessage; a hosting Wizard subscribes in LoadPage and forwards the
        /// message.
        /// </summary>
        public event EventHandler<MessageEventArgs> InsertMessage;

        /// <summary>
        /// The handler returns a bool, which RaiseHyperLink passes back to the page.
        /// </summary>
        public event HyperLinkEventHandler HyperLinkClicked;

        #endregion Events

        #region Construction and Destruction

        public Page()
        {
            InitializeComponent();
        }

        #region Component Designer generated code

        private IContainer components;
        protected Tormeto.Console.Globalization.TranslatorComponent translator;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.translator = new Tormeto.Console.Globalization.TranslatorComponent(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.translator)).BeginInit();
            this.SuspendLayout();
            // 
            // translator
            // 
            this.translator.Section = "Console";
            // 
            // Page
            // 
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "Page";
            this.Size = new System.Drawing.Size(500, 350);
            ((System.ComponentModel.ISupportInitialize)(this.translator)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            // components is only created in InitializeComponent, so the null check guards a page
            // whose setup did not run.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion Construction and Destruction

        #region Properties

        /// <summary>
        /// Property to get the IDevice device
        /// </summary>
        protected internal IConsoleModel.IDevice Device
        {
            get
            {
                return m_Device;
            }
        }

        /// <summary>
        /// Property to get the CSensor8500 sensor
        /// </summary>
        protected internal IConsoleModel.CSensor8500 Sensor
        {
            get
            {
                return m_Sensor;
            }
        }

        /// <summary>
        /// Property to get the sensor channel
        /// </summary>
        protected internal int Channel
        {
            get
            {
                return m_Channel;
            }
        }

		/// <summary>
		/// Property to get the HelpID for current page.
		/// The child class should override this property to set specific values for its page only.
		/// </summary>
		public virtual string HelpId
		{
			get
			{
				// Default when a subclass does not override; Wizard.HelpId also returns "0" when
				// it has no page.
				return "0";
			}
		}
		
        #endregion Properties

        #region In/Out Methods

        /// <summary>
        /// Lock the parent workspace
        /// </summary>
        protected void LockParentWorkspace(bool locked)
        {
            // The argument is inverted: locked true sets Unloadable to false.
            if (m_ParentWorkSpace != null)
            {
                m_ParentWorkSpace.Unloadable = !locked;
            }
        }

        /// <summary>
        /// Initialize object with a device and sensor (Method overloaded for other various inputs)
        /// </summary>
        /// <exception cref="NullReferenceException"></exception>
        public void Initialize(IConsoleModel.IDevice device, IConsoleModel.CSensor8500 sensor)
        {
            // Only the case where both are null throws; either one alone is accepted.
            if (device == null && sensor == null)
            {
                throw new NullReferenceException();
            }

            // A null argument leaves the earlier value in place, so a later call with only a
            // device keeps the sensor and channel from a previous call.
            if (device != null)
            {
                m_Device = device;
            }

            if (sensor != null)
            {
                m_Sensor = sensor;
                m_Channel = m_Sensor.Channel;

                // The device is derived only when none was passed or stored before; the explicit
                // cast throws InvalidCastException if Parent is not an IDevice.
                if (m_Device == null)
                {
                    m_Device = (IConsoleModel.IDevice)m_Sensor.Parent;
                }
            }

            // Runs on every Initialize call, so the page should already be in its final parent
            // chain; Wizard.LoadPage adds the page to its Controls before calling Initialize.
            m_ParentWorkSpace = WorkSpace.FindParent(this, typeof(WorkSpace)) as WorkSpace;

            // Called last so overrides can read Device, Sensor, Channel and rely on the workspace
            // lookup already done.
            OnInitialize();
        }

        /// <summary>
        /// Initialize object with a sensor
        /// </summary>
        public void Initialize(IConsoleModel.CSensor8500 sensor)
        {
            // Goes through the two-argument overload, so a null sensor here throws
            // NullReferenceException.
            Initialize(null, sensor);
        }

        /// <summary>
        /// Initialize object with a device
        /// </summary>
        public void Initialize(IConsoleModel.IDevice device)
        {
            Initialize(device, null);
        }

        /// <summary>
        /// Initialize the object
        /// </summary>
        protected virtual void OnInitialize()
        {
        }

        /// <summary>
        /// Insert a new status message to the collection
        /// </summary>
        protected void InsertStatusMessage(StatusMessage message)
        {
            // With no subscriber the message is silently dropped.
            if (InsertMessage != null)
            {
                InsertMessage(this, new MessageEventArgs(message));
            }
        }

        /// <summary>
        /// Raise the hyperlink event
        /// </summary>
        protected bool RaiseHyperLink(string url)
        {
            if (HyperLinkClicked != null)
            {
                // With several subscribers the multicast delegate returns only the last handler's
                // result.
                return HyperLinkClicked(this, url);
            }

            return false;
        }

        /// <summary>
        /// Process the incoming status messages
        /// </summary>
        public virtual void ProcessStatusMessage(StatusMessage message)
		{
		}

		#endregion In/Out Methods
    }

    #endregion Page

    #region WizardPage

    /// <summary>
    /// Page with a navigator, shown inside a wizard
    /// </summary>
    public class WizardPage : Page
    {
        #region Events

        /// <summary>
        /// A hosting Wizard subscribes in LoadPage, routing the request to CurrentPage_LoadNewPage.
        /// </summary>
        public event NewPageEventHandler LoadNewPage;

        #endregion Events

        #region Construction and Destruction

        public WizardPage()
        {
            InitializeComponent();
            // Must follow InitializeComponent, which creates the navigator; translator already
            // exists because the base Page constructor ran first.
            InitializeNavigator();
        }

		#region Component Designer generated code

		private IContainer components;
		protected Tormeto.Presentation.Navigator navigator;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Uses the translator built by the base class, which is why it can call BeginInit and
		/// EndInit on it.
		/// </summary>
		private void InitializeComponent()
		{
			this.navigator = new Tormeto.Presentation.Navigator();
			((System.ComponentModel.ISupportInitialize)(this.translator)).BeginInit();
			this.SuspendLayout();
			// 
			// navigator
			// 
			this.navigator.BackButtonEnabled = true;
			this.navigator.BackButtonText = "<< back*";
			this.navigator.BackButtonVisible = true;
			this.navigator.CancelFinishButtonEnabled = true;
			this.navigator.CancelFinishButtonText = "cancel/finish*";
			this.navigator.CancelFinishButtonVisible = true;
			this.navigator.DefaultButton = Tormeto.Presentation.Navigator.NavigatorButtons.BackButton;
			this.navigator.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.navigator.Location = new System.Drawing.Point(0, 290);
			this.navigator.MaximumSize = new System.Drawing.Size(0, 60);
			this.navigator.MinimumSize = new System.Drawing.Size(0, 60);
			this.navigator.Name = "navigator";
			this.navigator.NextButtonEnabled = true;
			this.navigator.NextButtonText = "next >>*";
			this.navigator.NextButtonVisible = true;
			this.navigator.Padding = new System.Windows.Forms.Padding(10);
			this.navigator.Size = new System.Drawing.Size(500, 60);
			this.navigator.TabIndex = 0;
			// 
			// WizardPage
			// 
			this.Controls.Add(this.navigator);
			this.Name = "WizardPage";
			((System.ComponentModel.ISupportInitialize)(this.translator)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion

		#endregion Construction and Destruction

		#region In/Out Methods

		/// <summary>
        /// Initialize the navigator
        /// </summary>
        private void InitializeNavigator()
        {
            // Every navigator click is passed on to the overridable NavigatorButtonClicked.
            navigator.Click += new EventHandler<Tormeto.Presentation.Navigator.NavigatorEventArgs>(navigator_Click);

			// Replaces the placeholder button texts set in InitializeComponent with translated
			// strings looked up by id.
			navigator.BackButtonText = translator.GetString(1000011500);
			navigator.NextButtonText = translator.GetString(1000008700);
			navigator.CancelFinishButtonText = translator.GetString(1000003500);
		}

        /// <summary>
        /// Override this to handle navigator messages
        /// </summary>
        protected virtual void NavigatorButtonClicked(Tormeto.Presentation.Navigator.NavigatorButtons buttonClicked)
        {
        }

        /// <summary>
        /// Set the pane mode
        /// </summary>
        public virtual void SetMode(int reason)
        {
        }

		/// <summary>
		/// This method asks the parent to update the contained wizard page
		/// </summary>
		protected void ChangePage(Tormeto.Presentation.Navigator.NavigatorButtons button)
		{
			// Without a subscriber, such as a page not hosted by a Wizard, the request has no
			// effect.
			if (LoadNewPage != null)
			{
				this.LoadNewPage(this, new NewPageEventArgs(button));
			}
		}

		/// <summary>
		/// This method asks the parent to update the contained wizard page
		/// </summary>
		protected void ChangePage(Tormeto.Presentation.Navigator.NavigatorButtons button, int reason)
		{
			if (LoadNewPage != null)
			{
				// Same as the other overload, but the event args also carry the caller's reason
				// value.
				this.LoadNewPage(this, new NewPageEventArgs(button, reason));
			}
		}

        #endregion In/Out Methods

        #region Event handling

        void navigator_Click(object sender, Tormeto.Presentation.Navigator.NavigatorEventArgs e)
        {
            NavigatorButtonClicked(e.ClickedButton);
        }

		#endregion Event handling
	}

    #endregion WizardPage

    #region TransducerBase
    /// <summary>
    /// Base class for pages in the transducer calibration wizard tree
    /// </summary>
    public class TransducerBase : Tormeto.Console.Base.BaseControl
    {
		/// <summary>
		/// Compared against message.Header in OnStatus.
		/// </summary>
		private const int DeviceNameChanged = 32001;
		private const int SensorNameChanged = 32202;

        #region Construction and Destruction

        public TransducerBase()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

		#region Component Designer generated code

		private System.ComponentModel.IContainer components;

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
		}
		#endregion

		#endregion Construction and Destruction

		#region Properties

		protected string SensorName
		{
			get
			{
				// Device and Sensor come from BaseControl; with names "D1" and "S2" the result is
				// "D1 : S2 - ", and it is empty if either is null.
				if((Device != null) && (Sensor != null))
				{
					return Device.Name + " : " + Sensor.Name + " - ";
				}
				return string.Empty;
			}
		}

		#endregion Properties

		#region In/Out
		protected override void OnStatus(StatusMessage message)
        {
            // Both headers call the same hook, so a device rename and a sensor rename are handled
            // alike; other headers only reach the base.
            switch (message.Header)
            {
                case DeviceNameChanged:
					OnSensorNameChanged();
                    break;

				case SensorNameChanged:
					OnSensorNameChanged();
					break;
            }

            // Runs for every message, including the two handled above.
            base.OnStatus(message);
        }

		protected virtual void OnSensorNameChanged() { }
		#endregion In/Out
	}
	#endregion TransducerBase
}

namespace Tormeto.Console.Base
{
    #region Wizard

    /// <summary>
    /// Host control that shows one wizard page at a time
    /// </summary>
    public class Wizard : UserControl
    {
        #region Members

        /// <summary>
        /// Owned by the wizard: UnloadCurrentPage removes, detaches and disposes it.
        /// </summary>
        private WizardPage m_CurrentPage;
        /// <summary>
        /// Settable so a subclass can change it; the change only reaches pages loaded afterwards
        /// through LoadPage.
        /// </summary>
        private CSensor8500 m_Sensor;
        private IDevice m_Device;
        private WorkSpace m_ParentWorkSpace;

        #endregion Members

        #region Events

        public event HyperLinkEventHandler HyperLinkClicked;

        public event EventHandler<MessageEventArgs> InsertMessage;

        #endregion Events

        #region Construction and Destruction

        public Wizard()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
        }

        #endregion Construction and Destruction

        #region Properties

        protected internal IDevice Device
        {
            get
            {
                return m_Device;
            }
        }

        protected internal CSensor8500 Sensor
        {
            get
            {
                return m_Sensor;
            }

            set
            {
                m_Sensor = value;
            }
        }

        public WizardPage CurrentPage
        {
            get
            {
                return m_CurrentPage;
            }
        }

		/// <summary>
		/// Returns the help ID for custom help files
		/// </summary>
		public virtual string HelpId
		{
			get
			{
				if (m_CurrentPage != null)
				{
					return m_CurrentPage.HelpId;
				}

				// Matches Page's default help id when no page is loaded.
				return "0";
			}
		}
		#endregion Properties

		#region In/Out

		/// <summary>
		/// Lock the parent workspace
		/// </summary>
		protected void LockParentWorkspace(bool locked)
		{
			if (m_ParentWorkSpace != null)
			{
				m_ParentWorkSpace.Unloadable = !locked;
			}
		}

		/// <summary>
		/// Initialize the wizard with a device and sensor
		/// </summary>
		public void Initialize(IConsoleModel.IDevice device, IConsoleModel.CSensor8500 sensor)
        {
            // Unlike Page.Initialize, nulls are stored as given and earlier values are
            // overwritten.
            m_Device = device;
            m_Sensor = sensor;
            m_ParentWorkSpace = WorkSpace.FindParent(this, typeof(WorkSpace)) as WorkSpace;

            OnInitialize();
        }

        /// <summary>
        /// Initialize the object
        /// </summary>
        protected virtual void OnInitialize()
        {
        }

        /// <summary>
        /// Raise the insert message event
        /// </summary>
        private void InsertStatusMessage(StatusMessage message)
        {
            if (InsertMessage != null)
            {
                InsertMessage(this, new MessageEventArgs(message));
            }
        }

        /// <summary>
        /// Raise the hyperlink clicked event
        /// </summary>
        private bool RaiseHyperLink(string url)
        {
            if (HyperLinkClicked != null)
            {
                return HyperLinkClicked(this, url);
            }

            return false;
        }

        /// <summary>
        /// Process the status messages
        /// </summary>
        public void ProcessStatusMessage(StatusMessage message)
        {
            // Messages go only to the current page; with no page loaded they are dropped.
            if (m_CurrentPage != null)
            {
                m_CurrentPage.ProcessStatusMessage(message);
            }
        }
        /// <summary>
        /// Replace the current page with the given page
        /// </summary>
        /// <param name="page"></param>
        protected void LoadPage(WizardPage page)
        {
            // The previous page is disposed here, so a page object must not be used again once it
            // has been replaced.
            UnloadCurrentPage();

            m_CurrentPage = page;
            // Added before Initialize so the page is already a child of the wizard when it looks
            // for its parent workspace.
            Controls.Add(m_CurrentPage);
            m_CurrentPage.Dock = DockStyle.Fill;

            // Subscribed before Initialize so messages or page requests raised in the page's
            // OnInitialize already reach the wizard.
            m_CurrentPage.LoadNewPage += new NewPageEventHandler(CurrentPage_LoadNewPage);
            m_CurrentPage.InsertMessage += new EventHandler<MessageEventArgs>(CurrentPage_InsertMessage);
            m_CurrentPage.HyperLinkClicked += new HyperLinkEventHandler(m_CurrentPage_HyperLinkClicked);
            // Page.Initialize throws NullReferenceException if the wizard holds neither a device
            // nor a sensor.
            m_CurrentPage.Initialize(m_Device, m_Sensor);

			m_CurrentPage.Focus();

        }

        private void UnloadCurrentPage()
        {
            if (m_CurrentPage != null)
            {
                Controls.Remove(m_CurrentPage);
                // Removing with new delegate instances works because delegates with the same
                // target and method compare equal.
                m_CurrentPage.LoadNewPage -= new NewPageEventHandler(CurrentPage_LoadNewPage);
                m_CurrentPage.InsertMessage -= new EventHandler<MessageEventArgs>(CurrentPage_InsertMessage);
                m_CurrentPage.HyperLinkClicked -= new HyperLinkEventHandler(m_CurrentPage_HyperLinkClicked);
                m_CurrentPage.Dispose();
            }
        }
        #endregion In/Out

        #region Event handling

        /// <summary>
        /// Passes the page's hyperlink up through the wizard's own HyperLinkClicked event and
        /// returns its result.
        /// </summary>
        private bool m_CurrentPage_HyperLinkClicked(object sender, string url)
        {
            return RaiseHyperLink(url);
        }

        void CurrentPage_InsertMessage(object sender, MessageEventArgs e)
        {
            InsertStatusMessage(e.Message);
        }

        /// <summary>
        /// Empty here, so ChangePage calls from a page do nothing unless a subclass overrides this
        /// to pick and load the next page.
        /// </summary>
        protected virtual void CurrentPage_LoadNewPage(object sender, NewPageEventArgs newPageEventArgs)
        {

        }

		protected override void Dispose(bool disposing)
		{
			if (disposing == true)
			{
				// Disposing the wizard also detaches and disposes the page it holds.
				UnloadCurrentPage();
			}

			base.Dispose(disposing);
		}

		#endregion Event handling
	}
	#endregion Wizard
}

#endregion Namespace
