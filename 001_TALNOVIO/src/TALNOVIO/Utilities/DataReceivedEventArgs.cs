/*
 * Carries one piece of received text to an event handler.
 */
using System;

namespace TALNOVIO.Utilities
{
	public class DataReceivedEventArgs : EventArgs
	{
		public string Text;
		public DataReceivedEventArgs(string text) 
		{
			Text = text;
		}
	}
}
