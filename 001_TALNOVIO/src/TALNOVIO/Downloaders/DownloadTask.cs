using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Security.Permissions;
using TALNOVIO.Utilities;

namespace TALNOVIO.Downloaders
{
	#region DownloadTask

	/// <summary>
	/// This class represents a single download job. It may contain one or more
	/// file downloads, and all of the parameters necessary to accomplish the downloads.
	/// The downloads are created by a downloader service class, which actually performs
	/// the download operations. The downloader generally returns a subclass of AsyncDownloader,
	/// which exposes the asynchronous interface needed to monitor the download progress.
	/// </summary>
	[Serializable]
	public class DownloadTask : AsyncProgressUpdatingOperation, ISerializable, INotifyPropertyChanged
	{
        /// <summary>
        /// The constructor always fills this, substituting an empty DownloadCredentials when none
        /// is given. The Credentials setter can still assign null afterwards.
        /// </summary>
        private DownloadCredentials m_credentials;

		/// <summary>
		/// A new Guid is made for each constructed task. A deserialized task keeps the Guid from
		/// the stream, so the ID is stable across serialization.
		/// </summary>
		private Guid m_id;

		/// <summary>
		/// The list of files that should be downloaded.
		/// </summary>
		private FileManifest[] m_filesToDownload;
		/// <summary>
		/// Use this to retrieve the network downloader
		/// </summary>
		private AsyncDownloader m_downloader = null;

		private DownloadPriority m_priority;

		/// <summary>
		/// The period of time that requests should be allowed to not connect before they will be forcefully disconnected.
		/// </summary>
		private TimeSpan m_initialConnectionTimeout;

		/// <summary>
		/// The period of time that a download can be stopped before it's terminated.
		/// </summary>
		private TimeSpan m_noProgressTimeout;

		/// <summary>
		/// Controls whether HEAD requests should be made before GETs.
		/// <remarks>It's faster to simply go with a GET, but the network
		/// really should know if the file we're asking for is different
		/// from one we already have.</remarks>
		/// </summary>
		private bool m_minimizeHeaderRequests;

		/// <summary>
		/// Determines whether the downloader should support resuming a download
		/// if one of the parameters, say the file size, is different.
		/// <remarks>If this property is set to false, a download will be restarted
		/// completely from 0 bytes instead of trying to resume where we left off.</remarks>
		/// </summary>
		private bool m_supportResume;

        /// <summary>
        /// Both defaults are 60 seconds. The constructor copies them into the per-task fields,
        /// which can then be changed until the download starts.
        /// </summary>
        protected readonly TimeSpan DefaultInitialRequestTimeout = TimeSpan.FromSeconds(60);
        protected readonly TimeSpan DefaultNoProgressTimeout = TimeSpan.FromSeconds(60);

		private DownloadLifetime m_lifetime;
		private bool m_tolerateTransientErrors;

		private bool m_useBITS;

		private DownloadController m_controller;

        /// <summary>
        /// This is only set by Download(string). It stays null for tasks started through Download()
        /// or BeginDownload().
        /// </summary>
        private string m_DownloadProductID = null;
        private bool m_FromRepairer;

		#region Constructors

		/// <summary>
		/// Creates a new instance of this class. Uses defaults for all properties.
		/// </summary>
		public DownloadTask(IList<FileManifest> files) : this(files, null)
		{
		}

		/// <summary>
		/// Chain of convenience overloads. The defaults are Transient lifetime, empty credentials,
		/// BITS on and no controller.
		/// </summary>
		public DownloadTask(IList<FileManifest> files, OperationStateChain stateChain) : this(files, stateChain, DownloadLifetime.Transient)
		{
		}

		public DownloadTask(IList<FileManifest> files, OperationStateChain stateChain, DownloadLifetime lifetime) : this(files, stateChain, lifetime, null)
		{
		}

		public DownloadTask(IList<FileManifest> files, OperationStateChain stateChain, DownloadLifetime lifetime, DownloadCredentials credentials): this(files, stateChain, lifetime, credentials, true)
		{
		}

		public DownloadTask(IList<FileManifest> files, OperationStateChain stateChain, DownloadLifetime lifetime, DownloadCredentials credentials, bool useBITS): this(files, stateChain, lifetime, credentials, useBITS, null)
		{
		}

		/// <summary>
		/// The files are copied into a private array, so later changes to the caller's list do not
		/// affect this task. A null list throws on files.Count.
		/// </summary>
		public DownloadTask(IList<FileManifest> files, OperationStateChain stateChain, DownloadLifetime lifetime, DownloadCredentials credentials, bool useBITS, DownloadController downloadController): base(stateChain)
		{
			this.m_filesToDownload = new FileManifest[files.Count];
			files.CopyTo(this.m_filesToDownload, 0);

			this.m_id = Guid.NewGuid();

			if(credentials != null)
				this.m_credentials = credentials;
            else
			    this.m_credentials = new DownloadCredentials();

			this.m_lifetime = lifetime;
			// Only Persistent tasks tolerate transient errors by default. Changing Lifetime later
			// does not update this flag.
			this.m_tolerateTransientErrors = (lifetime == DownloadLifetime.Persistent);

			this.m_initialConnectionTimeout = this.DefaultInitialRequestTimeout;
			this.m_noProgressTimeout = this.DefaultNoProgressTimeout;
			this.m_priority = DownloadPriority.Foreground;
			this.m_supportResume = true;
			this.m_useBITS = useBITS;

			m_controller = downloadController;
			// The controller's event keeps a reference to this task, so the task stays reachable
			// for as long as the controller is.
			SubscribeToController();
		}

		private void SubscribeToController()
		{
			if(m_controller != null)
			{
				m_controller.PropertyChanged += new PropertyChangedEventHandler(m_controller_PropertyChanged);
			}
		}

		/// <summary>
		/// Only the two capability names are forwarded under their own names; other controller
		/// changes are ignored. Listeners are notified on whatever thread the controller raises the
		/// event.
		/// </summary>
		private void m_controller_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			switch(e.PropertyName)
			{
				case DownloadController.PropertyChangedNames.CanBackgroundDownload:
				case DownloadController.PropertyChangedNames.CanForegroundDownload:
					//pass them on
					OnPropertyChanged(e.PropertyName);
					break;
			}
		}

		#endregion

		#region Properties

		public FileManifest[] FilesToDownload
		{
			get
			{
				return this.m_filesToDownload;
			}
		}

		public Guid ID
		{
			get
			{
				return this.m_id;
			}
		}

        public bool RepairDownload {
            get {
                return this.m_FromRepairer;
            }
            set {
                this.m_FromRepairer = value;
            }
        }

        public string ProductID
        {
            get
            {
                return this.m_DownloadProductID;
            }
            
        }
        
		public DownloadCredentials Credentials
		{
			get
			{
				return this.m_credentials;
			}

			set
			{
				// Like the other guarded setters, this throws InvalidOperationException only while
				// the downloader is busy. Once it goes idle, the value can be changed again.
				this.ThrowPropertyExceptionIfDownloading("Credentials");
				if(this.m_credentials != value)
				{
					this.m_credentials = value;
				}
			}
		}

		public DownloadPriority Priority
		{
			get
			{
				// The task itself is the lock object. PropertyChanged is raised while the lock is
				// held, so handlers run inside it.
				lock(this)
				{
					return m_priority;
				}
			}

			set
			{
				lock(this)
				{
					if(this.m_priority != value)
					{
						this.m_priority = value;
						this.OnPropertyChanged(PropertyChangedNames.Priority);
					}
				}
			}
		}

		public bool CanBackgroundDownload
		{
			get
			{
				// With no controller, both foreground and background downloading are always
				// allowed.
				if(m_controller == null)
				{
					return true;
				}
				else
				{
					return m_controller.CanBackgroundDownload;
				}
			}
		}

		public bool CanForegroundDownload
		{
			get
			{
				if(m_controller == null)
				{
					return true;
				}
				else
				{
					return m_controller.CanForegroundDownload;
				}
			}
		}

		public TimeSpan InitialConnectionTimeout
		{
			get
			{
				return this.m_initialConnectionTimeout;
			}
			set
			{
				// The message reports this property as "Timeout", not by its full name.
				this.ThrowPropertyExceptionIfDownloading("Timeout");
                if (this.m_initialConnectionTimeout != value)
                {
                    this.m_initialConnectionTimeout = value;
                }
			}
		}

		public TimeSpan NoProgressTimeout
		{
			get
			{
				return m_noProgressTimeout;
			}
			set
			{
				this.ThrowPropertyExceptionIfDownloading("NoProgressTimeout");
				m_noProgressTimeout = value;
			}
		}

		public bool MinimizeHeaderRequests
		{
			get
			{
				return this.m_minimizeHeaderRequests;
			}
			set
			{
				this.ThrowPropertyExceptionIfDownloading("MinimizeHeaderRequests");
                if (this.m_minimizeHeaderRequests != value)
                {
                    this.m_minimizeHeaderRequests = value;
                }
			}
		}

		public bool SupportResume
		{
			get
			{
				return this.m_supportResume;
			}
			set
			{
				this.ThrowPropertyExceptionIfDownloading("SupportResume");
                if (this.m_supportResume != value)
                {
                    this.m_supportResume = value;
                }
			}
		}

		/// <summary>
		/// False before the first download call and whenever the existing downloader is idle.
		/// </summary>
		protected bool IsDownloading
		{
			get
			{
				return this.m_downloader != null && this.m_downloader.IsBusy;
			}
		}


		public DownloadLifetime Lifetime
		{
			get
			{
				return this.m_lifetime;
			}
			set
			{
				this.ThrowPropertyExceptionIfDownloading("Lifetime");
				this.m_lifetime = value;
			}
		}

		public bool TolerateTransientErrors
		{
			get
			{
				return this.m_tolerateTransientErrors;
			}
			set
			{
				this.ThrowPropertyExceptionIfDownloading("TolerateTransientErrors");
				this.m_tolerateTransientErrors = value;
			}
		}

		public bool UseBITS
		{
			get
			{
				return this.m_useBITS;	
			}
			set
			{
				// Stricter than the other setters: once a downloader exists, even an idle one,
				// this throws. The downloader was created with the BITS choice fixed.
				if(this.m_downloader != null)
				{
					throw new InvalidOperationException("You can't set UseBITS after a task has attempted to download.");
				}

				m_useBITS = value;
			}
		}

		#endregion

		#region Status

		public override bool IsBusy
		{
			get
			{
				lock(this)
				{
				    return (this.m_downloader != null && this.m_downloader.IsBusy);
				}
			}
		}
	
		public override bool IsCancelAllowed
		{
			get
			{
				// The reference is copied under the lock and the downloader is called outside it,
				// so the task lock is not held during downloader calls.
				AsyncDownloader downloader;
				lock(this)
				{
					downloader = m_downloader;
				}
				return (downloader != null && downloader.IsCancelAllowed);
			}
			protected set 
			{ 
				base.IsCancelAllowed = value; 
			}
		}

		/// <summary>
		/// Cancel the task. The return value of this method just says whether the
		/// request to cancel was processed; it does not mean there is no more work
		/// and the download op isn't busy until the associated state chain finishes
		/// processing the event.
		/// </summary>
		/// <returns></returns>
		public override bool Cancel()
		{
			// Returns false when no download has been started yet.
			AsyncDownloader downloader;
			lock(this)
			{
				downloader = m_downloader;
			}
			return (downloader != null && downloader.Cancel());
		}

		protected void ThrowPropertyExceptionIfDownloading(string propertyName)
		{
			if(this.IsDownloading)
			{
				throw new InvalidOperationException("Can't change this value while it's downloading: " + propertyName);
			}
		}

		#endregion

		#region Downloading

		private void CreateDownloader()
		{
			// The downloader is created once and reused. FilesToDownload and UseBITS as they stand
			// at the first download call are the ones it uses.
			if(this.m_downloader == null)
			{
				this.m_downloader = DownloaderFactory.Instance.CreateDownloader(this.OperationStateChain, this.FilesToDownload, this.UseBITS);
				this.m_downloader.IsCancelAllowedChanged += new EventHandler(m_downloader_IsCancelAllowedChanged);
			}
		}

		void m_downloader_IsCancelAllowedChanged(object sender, EventArgs e)
		{
		}

		public void Download()
		{
			this.CreateDownloader();

			this.m_downloader.Download( this );
		}

        public void Download(string sProductID)
        {
            this.CreateDownloader();
            // The product ID is set before Download is called so that the downloader, which
            // receives this task, can read ProductID.
            this.m_DownloadProductID = sProductID;
            this.m_downloader.Download( this );
        }


		/// <summary>
		/// Must be paired with EndDownload on the same task, which forwards to the same downloader.
		/// </summary>
		public IAsyncResult BeginDownload()
		{
			this.CreateDownloader();

			return m_downloader.BeginDownload(this);
		}


		public void EndDownload()
		{
            // Throws if neither Download nor BeginDownload has been called on this task.
            if (this.m_downloader == null)
            {
                throw new InvalidOperationException("No download is in progress");
            }

			this.m_downloader.EndDownload();
		}

		public void EndDownload(IAsyncResult result)
		{
            if (this.m_downloader == null)
            {
                throw new InvalidOperationException("No download is in progress");
            }

			this.m_downloader.EndDownload(result);
		}
		#endregion

		#region Serialization
		/// <summary>
		/// A deserialized task has no state chain and no controller, so CanBackgroundDownload and
		/// CanForegroundDownload return true. Streams written without the NoProgressTimeout entry
		/// get the default NoProgressTimeout and UseBITS on; their Lifetime is the enum's zero value.
		/// </summary>
		[SecurityPermission(SecurityAction.LinkDemand)]
		protected DownloadTask(SerializationInfo info, StreamingContext context): base(null)
		{
			this.m_id = (Guid)info.GetValue("m_id", typeof(Guid));
			this.m_filesToDownload = (FileManifest[])info.GetValue("m_filesToDownload", typeof(FileManifest[]));
			this.m_downloader = (AsyncDownloader)info.GetValue("m_downloader", typeof(AsyncDownloader));
			this.m_priority = (DownloadPriority)info.GetValue("m_priority", typeof(DownloadPriority));
			this.m_initialConnectionTimeout = (TimeSpan)info.GetValue("m_initialConnectionTimeout", typeof(TimeSpan));
			this.m_minimizeHeaderRequests = (bool)info.GetValue("m_minimizeHeaderRequests", typeof(bool));
			this.m_supportResume = (bool)info.GetValue("m_supportResume", typeof(bool));
			this.m_credentials = (DownloadCredentials)info.GetValue("m_credentials", typeof(DownloadCredentials));
			this.m_filesToDownload = (FileManifest[])info.GetValue("m_filesToDownload", typeof(FileManifest[]));
			if(HasSerializedValue(info, "m_noProgressTimeout"))
			{
				this.m_noProgressTimeout = (TimeSpan)info.GetValue("m_noProgressTimeout", typeof(TimeSpan));
				this.m_lifetime = (DownloadLifetime)info.GetValue("m_lifetime", typeof(DownloadLifetime));
				this.m_tolerateTransientErrors = info.GetBoolean("m_tolerateTransientErrors");
				this.m_useBITS = info.GetBoolean("m_useBITS");
				this.m_DownloadProductID = info.GetString("m_DownloadProductID");
				this.m_FromRepairer = info.GetBoolean("m_FromRepairer");
			}
			else
			{
				this.m_noProgressTimeout = this.DefaultNoProgressTimeout;
				this.m_useBITS = true;
			}
		}

		private static bool HasSerializedValue(SerializationInfo info, string name)
		{
			foreach(SerializationEntry entry in info)
			{
				if(entry.Name == name)
					return true;
			}
			return false;
		}

		/// <summary>
		/// Called by .NET when we're asked to serialize this object.
		/// <remarks>The default serializer doesn't allow the state chain to be serialized.
		/// This violates a kind of idea in the UI technology, which is that serialization
		/// should always work.</remarks>
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// The key names must match the ones read in the serialization constructor. Renaming
			// one breaks loading of previously serialized tasks.
			info.AddValue("m_id", this.m_id);
			info.AddValue("m_downloader", this.m_downloader);
			info.AddValue("m_priority", this.m_priority);
			info.AddValue("m_initialConnectionTimeout", this.m_initialConnectionTimeout);
			info.AddValue("m_minimizeHeaderRequests", this.m_minimizeHeaderRequests);
			info.AddValue("m_supportResume", this.m_supportResume);
			info.AddValue("m_credentials", this.m_credentials);
			info.AddValue("m_filesToDownload", this.m_filesToDownload);
			info.AddValue("m_noProgressTimeout", this.m_noProgressTimeout);
			info.AddValue("m_lifetime", this.m_lifetime);
			info.AddValue("m_tolerateTransientErrors", this.m_tolerateTransientErrors);
			info.AddValue("m_useBITS", this.m_useBITS);
			info.AddValue("m_DownloadProductID", this.m_DownloadProductID);
			info.AddValue("m_FromRepairer", this.m_FromRepairer);
		}
		#endregion

		#region INotifyPropertyChanged Members
		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

		protected void OnPropertyChanged(string propertyName)
		{
			this.OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
		}

		protected void OnPropertyChanged(PropertyChangedEventArgs e)
		{
			if(this.PropertyChanged != null)
			{
				this.PropertyChanged(this, e);
			}
		}

		/// <summary>
		/// These values match the property names, as PropertyChangedEventArgs consumers expect.
		/// </summary>
		public static class PropertyChangedNames
		{
			public const string Priority = "Priority";
			public const string CanForegroundDownload = "CanForegroundDownload";
			public const string CanBackgroundDownload = "CanBackgroundDownload";
		}

		#endregion
	}
	#endregion
}
