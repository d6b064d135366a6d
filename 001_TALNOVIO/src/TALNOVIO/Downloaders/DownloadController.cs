/*
 * Exposes two flags, both true by default, saying whether background and foreground downloads may
 * run. Only subclasses can change them, and each real change raises PropertyChanged with the
 * matching name.
 */
using TALNOVIO.Utilities;

namespace TALNOVIO.Downloaders
{
	public abstract class DownloadController : PropertyChangedNotifier
	{
		/// <summary>
		/// Listeners compare event names against these constants, so each must match its property
		/// name exactly.
		/// </summary>
		public static class PropertyChangedNames
		{
			public const string CanBackgroundDownload = "CanBackgroundDownload";
			public const string CanForegroundDownload = "CanForegroundDownload";
		}
		private bool m_canBackgroundDownload = true;
		public virtual bool CanBackgroundDownload
		{
			get
			{
				return m_canBackgroundDownload;
			}
			protected set
			{
				// Setting the value it already has raises no event.
				if(m_canBackgroundDownload != value)
				{
					m_canBackgroundDownload = value;
					OnPropertyChanged(PropertyChangedNames.CanBackgroundDownload);
				}
			}
		}

		private bool m_canForegroundDownload = true;
		public virtual bool CanForegroundDownload
		{
			get
			{
				return m_canForegroundDownload;
			}
			protected set
			{
				if(m_canForegroundDownload != value)
				{
					m_canForegroundDownload = value;
					OnPropertyChanged(PropertyChangedNames.CanForegroundDownload);
				}
			}
		}

		protected DownloadController()
		{
		}
	}
}
