namespace Coefficient.Onyx
{
	using System;
	using System.ComponentModel;
	using System.IO;
	using System.Windows.Forms;
	using Coefficient.Jade;

	/// <summary>
	/// Provides functionality to persist a <see cref="Form"/>'s location
	/// and size.
	/// </summary>
	public class FormPersist : Component
	{
		public FormPersist()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Adding itself to the container lets the designer-generated container dispose this
		/// component along with the form.
		/// </summary>
		public FormPersist(IContainer container)
		{
			//
			// Required for Windows.Forms Class Composition Designer support
			//
			container.Add(this);

			InitializeComponent();
		}

		[Browsable(true)]
		[Category("Behavior")]
		[DefaultValue(null)]
		[Description("Gets or sets the product folder to perform save operations to")]
		public string ProductFolder
		{
			get
			{
				return this.memberProductFolder;
			}
			set
			{
				this.memberProductFolder = value;
			}
		}

		[Category("Behavior")]
		[Browsable(true)]
		[DefaultValue(null)]
		[Description("Gets or sets the name of the same file in the ProductFolder to save the persisted values to")]
		public string SaveFileName
		{
			get
			{
				return this.memberSaveFileName;
			}
			set
			{
				this.memberSaveFileName = value;
			}
		}

		[Category("Behavior")]
		[Browsable(true)]
		[DefaultValue(false)]
		[Description("Gets or sets a value which indicates whether this component automatically saves it's settings to the application settings folder as XML")]
		public bool AutoLoadSaveApplicationSettings
		{
			get
			{
				return this.memberAutoLoadSaveApplicationSettings;
			}
			set
			{
				this.memberAutoLoadSaveApplicationSettings = value;
			}
		}

		[Category("Behavior")]
		[Browsable(true)]
		[DefaultValue(false)]
		[Description("Gets or sets whether or not to allow the window to be saved minimized.")]
		public bool AllowMinimized
		{
			get
			{
				return this.memberAllowMinimized;
			}
			set
			{
				this.memberAllowMinimized = value;
			}
		}

		[Category("Appearance")]
		[Browsable(true)]
		[DefaultValue(false)]
		[Description("Gets or sets whether or not to hide the form at startup.")]
		public bool AutoHideOnStartup
		{
			get {return this.memberAutoHideOnStartup;}
			set {this.memberAutoHideOnStartup = value;}
		}

		[Browsable(false)]
		public Form AttachedForm
		{
			get
			{
				// In design mode the form is found lazily as the designer host's root component.
				// At run time it must be assigned.
				if (this.hostingForm == null && DesignMode)
				{
					object hostObj = GetService(typeof(System.ComponentModel.Design.IDesignerHost));
					System.ComponentModel.Design.IDesignerHost host = hostObj as System.ComponentModel.Design.IDesignerHost;

					if (host != null)
					{
						this.hostingForm = host.RootComponent as Form;
					}
				}

				return this.hostingForm;
			}
			set
			{
				if (!this.DesignMode)
				{
					// Once a form is attached at run time, assigning any other value, including
					// null, throws. Assigning null before any form is attached does nothing.
					if (this.hostingForm != null
						&& this.hostingForm != value)
					{
						throw new InvalidOperationException("Can't set HostingForm at run time.");
					}

					if (value != null)
					{
						this.hostingForm = value;

						// Settings take the form's Name. This assignment is lost when
						// LoadFromApplicationSettings replaces the settings object.
						this.settings.Name = this.hostingForm.Name;

						// Only FormClosed and Load do any work. The Resize and LocationChanged
						// handlers are empty.
						this.hostingForm.FormClosed += this.hostingForm_FormClosed;
						this.hostingForm.Load += this.hostingForm_Load;
						this.hostingForm.Resize += this.hostingForm_Resize;
						this.hostingForm.LocationChanged += this.hostingForm_LocationChanged;
					}
				}
				else
				{
					this.hostingForm = value;
				}
			}
		}
		private Form hostingForm;

		private void hostingForm_LocationChanged(object sender, EventArgs e)
		{
		}

		private void hostingForm_Resize(object sender, EventArgs e)
		{
		}

		private void hostingForm_Load(object sender, EventArgs e)
		{
			// Loading needs the flag and both names. Any exception while loading or applying is
			// swallowed, so the form keeps its designer geometry.
			if (this.AutoLoadSaveApplicationSettings
				&& StringExtensions.Available(this.ProductFolder)
				&& StringExtensions.Available(this.SaveFileName))
			{
				try
				{
					if (this.LoadFromApplicationSettings())
					{
						// A saved minimized state is restored as Normal unless AllowMinimized is
						// set.
						if (!this.AllowMinimized
							&& this.settings.State == FormWindowState.Minimized)
						{
							this.settings.State = FormWindowState.Normal;
						}

						this.settings.ToWindow(this.hostingForm);
					}

					// This runs whether or not anything was loaded, so the settings always reflect
					// the window as actually shown.
					this.settings.FromWindow(this.hostingForm, this.memberAllowMinimized);
				}
				catch
				{
				}
			}

			// Hiding happens after the saved geometry has been applied.
			if (this.memberAutoHideOnStartup)
			{
				this.hostingForm.Hide();
			}

			// FormClosed checks this flag so that a form closed before its Load event records
			// nothing from the window.
			this.hasLoaded = true;
		}

		private void hostingForm_FormClosed(object sender, FormClosedEventArgs e)
		{
			if (this.hasLoaded)
			{
				this.settings.FromWindow(this.hostingForm, this.memberAllowMinimized);
			}

			// Saving needs the same three conditions as loading, and any exception while saving is
			// swallowed.
			if (this.AutoLoadSaveApplicationSettings
				&& StringExtensions.Available(this.ProductFolder)
				&& StringExtensions.Available(this.SaveFileName))
			{
				try
				{
					this.SaveToApplicationSettings();
				}
				catch
				{
				}
			}
		}

		private void AutoSave()
		{
			// Unlike the Load and FormClosed handlers, this does not check
			// AutoLoadSaveApplicationSettings. Errors are ignored.
			if (StringExtensions.Available(this.ProductFolder)
				&& StringExtensions.Available(this.SaveFileName))
			{
				try
				{
					this.SaveToApplicationSettings();
				}
				catch
				{
				}
			}
		}

		private void AutoLoad()
		{
			// Errors are ignored. The flag is not checked here either.
			if (StringExtensions.Available(this.ProductFolder)
				&& StringExtensions.Available(this.SaveFileName))
			{
				try
				{
					this.LoadFromApplicationSettings();
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Performs a "FromWindow" operation on the attached form
		/// using the current Allow Minimized behavior.
		/// </summary>
		public void FromWindow()
		{
			this.settings.FromWindow(this.hostingForm, this.memberAllowMinimized);
		}

		/// <summary>
		/// Performs a "ToWindow" operation on the attached form.
		/// </summary>
		public void ToWindow()
		{
			this.settings.ToWindow(this.hostingForm);
		}

		/// <summary>
		/// Loads the settings of the attached form from the default
		/// application settings folder.
		/// </summary>
		/// <returns>True if the settings were loaded; false otherwise.</returns>
		public bool LoadFromApplicationSettings()
		{
			return this.LoadFromApplicationSettings(
				this.ProductFolder,
				this.SaveFileName);
		}

		/// <summary>
		/// Loads the settings of the attached form from the specified
		/// application settings folder and file name.
		/// </summary>
		/// <param name="productFolder">the folder name of the product in the
		/// application settings folder</param>
		/// <param name="fileName">the file name to load from the product folder</param>
		/// <returns>True if the settings were loaded; false otherwise.</returns>
		public bool LoadFromApplicationSettings(string productFolder, string fileName)
		{
			// With either name unavailable, the current settings are kept and false is returned.
			if (StringExtensions.Unavailable(productFolder)
				|| StringExtensions.Unavailable(fileName))
			{
				return false;
			}

			string path = Paths.EnsureAppDataPath(productFolder);
			string file = Path.Combine(path, fileName);

			// The loaded object replaces the current settings entirely. The result is false when
			// that object is empty.
			this.settings = SerializableObject.TryLoad<FormPersistSettings>(file);

			return !this.settings.IsEmpty;
		}

		/// <summary>
		/// Saves the settings of the attached form to the default
		/// application settings folder.
		/// </summary>
		/// <returns>True if the settings were saved; false otherwise.</returns>
		public bool SaveToApplicationSettings()
		{
			return this.SaveToApplicationSettings(
				ProductFolder,
				SaveFileName);
		}

		/// <summary>
		/// Saves the settings of the attached form to the specified
		/// application settings folder and file name.
		/// </summary>
		/// <param name="productFolder">the folder name of the product in the
		/// application settings folder</param>
		/// <param name="fileName">the file name to save to in the product folder</param>
		/// <returns>True if the settings were saved; false otherwise.</returns>
		public bool SaveToApplicationSettings(string productFolder, string fileName)
		{
			// No name checks are done here. The result is always true, and any failure surfaces as
			// an exception.
			string path = Paths.EnsureAppDataPath(productFolder);
			string file = Path.Combine(path, fileName);

			this.settings.Save(file);

			return true;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}

			base.Dispose(disposing);
		}

		private System.ComponentModel.IContainer components;
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}

		string memberProductFolder;
		string memberSaveFileName;
		bool memberAutoLoadSaveApplicationSettings;
		bool memberAllowMinimized;
		bool memberAutoHideOnStartup;

		private bool hasLoaded;
		private FormPersistSettings settings = new FormPersistSettings();
	}
}
