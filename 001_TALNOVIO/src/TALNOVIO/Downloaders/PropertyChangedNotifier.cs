using System.ComponentModel;

namespace TALNOVIO.Downloaders
{
	/// <summary>
	/// Raises PropertyChanged for the names its subclasses pass to OnPropertyChanged, on the thread
	/// that changed the value.
	/// </summary>
	public abstract class PropertyChangedNotifier : INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

		protected void OnPropertyChanged(string propertyName)
		{
			PropertyChangedEventHandler handler = PropertyChanged;
			if(handler != null)
			{
				handler(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
