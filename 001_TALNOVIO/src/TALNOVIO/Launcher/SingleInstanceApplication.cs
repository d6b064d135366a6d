using System;
using System.Diagnostics;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters;
using System.Threading;
using TALNOVIO.Utilities;
using TALNOVIO.Logging;
using TALNOVIO.Launcher.Resources;

namespace TALNOVIO.Launcher
{
	/// <summary>
	/// Base class used to run a subclass GUI app as a single instance app.
	/// The subclass may override the HandleFirstInstance and HandleNextInstance
	/// methods to receive notification of these events, together with the
	/// command line of each instance.
	/// </summary>
	internal class SingleInstanceApplication
	{
		#region Private Fields
		private string m_mutexName;
		private Mutex m_mutex;
		#endregion

		#region Public Properties
		/// <summary>
		/// Gets the name of the mutex object used in determining if an instance
		/// of this application is already running.
		/// </summary>
		public string MutexName
		{
			get
			{
				return m_mutexName;
			}
		}
		#endregion
            
		#region Win32 API declarations

		/// <summary>
		/// ShowWindow command that restores a minimized window.
		/// </summary>
		private const int SW_RESTORE = 9;

		/// <summary>
		/// Gets the main window handle of the other instance of this application
		/// if there is another instance of this application currently running.
		/// Otherwise, if there is no other instance running, the return value
		/// is IntPtr.Zero.
		/// </summary>
		/// <returns>The main window handle of the other instance of this
		/// application if there is another instance of this application
		/// currently running; otherwise, Zero if there is no other instance
		/// currently running.</returns>
		private static IntPtr GetCurrentInstanceWindowHandle()
		{
			IntPtr hWnd = IntPtr.Zero;

			Process currentProcess = Process.GetCurrentProcess();
			Process[] processes = Process.GetProcessesByName(currentProcess.ProcessName);

			foreach (Process process in processes)
			{
				if (process.Id != currentProcess.Id)
				{
					// Only processes with the same name and the same executable path count. The
					// first one that has a main window is used.
					if (process.MainModule.FileName == currentProcess.MainModule.FileName)
					{
						if (process.MainWindowHandle != IntPtr.Zero)
						{
							hWnd = process.MainWindowHandle;
							break;
						}
					}
				}
			}

			return hWnd;
		}

		/// <summary>
		/// This method handles bringing another instance of this app to the
		/// foreground.  (This is distinct from simply bringing a particular
		/// window to the foreground, since an application(process) may create
		/// multiple windows.)  For example, if launched from a shortcut, this
		/// routine will first check to see if there is another instance of this
		/// app is already running; if so, it will bring that instance
		/// to the foreground.
		/// </summary>
		public static void SwitchToCurrentInstance()
		{
			IntPtr hWnd = GetCurrentInstanceWindowHandle();
			if (hWnd != IntPtr.Zero)
			{
				if (Win32.IsIconic(hWnd) != 0)
				{
					Win32.ShowWindow(hWnd, SW_RESTORE);
				}

				Win32.SetForegroundWindow(hWnd);
			}
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// Runs this application as a single instance application.
		/// </summary>
		/// <param name="mutexName">The name of a Mutex object that is used
		/// to determine if an instance of this application is already running.
		/// </param>
		public void Run(CommandLine commandLine, string mutexName)
		{
			if (string.IsNullOrEmpty(mutexName))
			{
				throw new ArgumentException("mutexName must not be null or empty.");
			}

			m_mutexName = mutexName;
			
			Logger.LogInformation("--- Setting up IPC Channel ---");
			IpcChannel serverChannel = null;
			try
			{
				bool isAlreadyRunning = true;

				// Polls every 100 ms for up to 10 seconds. Each pass closes the handle opened by
				// the check, so this process does not itself keep the name alive. If the previous
				// instance outlives the wait, this instance is treated as a later one.
				if (commandLine.WaitForPreviousShutdown)
				{
					Logger.LogInformation("--- Waiting For Previous Shutdown ---");

					DateTime start = System.DateTime.Now;
					
					do
					{
						if (!IsAlreadyRunning())
						{
							isAlreadyRunning = false;
							break;
						}

						ReleaseProgramMutex();
						System.Threading.Thread.Sleep(100);
					}
					while (System.DateTime.Now - start <= TimeSpan.FromMilliseconds(10*1000));
					Logger.LogInformation("--- Previous Shutdown Occured ---");
				}
				else
				{
					isAlreadyRunning = IsAlreadyRunning();
				}

				if (isAlreadyRunning && !commandLine.AllowMultiple)
				{
					Logger.LogInformation("--- Still Running and not allowing mulitiple copies ---");
					// The handle is closed before forwarding, because this instance does not
					// become the owner.
					ReleaseProgramMutex();
					serverChannel = new IpcChannel();
					ChannelServices.RegisterChannel(serverChannel, false);

					ServiceRequestAgent serviceRequestAgent =
						(ServiceRequestAgent)
						Activator.GetObject(typeof(ServiceRequestAgent), "ipc://localhost:6591/ServiceServer");
					// Runs in the first instance, so the command line crosses processes. A
					// SerializationException here is reported as a different version already
					// running.
					serviceRequestAgent.HandleNextInstance(commandLine);
				}
				else
				{
					// When multiple copies are allowed and one is already running, no server is
					// registered.
					if (!isAlreadyRunning)
					{
						Logger.LogInformation("--- Not Still Running, Setting Up IPC ---");
						ServiceRequestAgent.OwnerApp = this;
						// Tries channel names for ports 6591 through 6600 and rethrows after the
						// tenth failure.
						int portNumber = 6591;
						string channelName = "localhost:" + portNumber;
						int exceptionCount = 0;
						while(true)
						{
							try
							{
								Logger.LogInformation("--- Attemping Register IPC ---");
								serverChannel = new IpcChannel(channelName);
								ChannelServices.RegisterChannel(serverChannel, false);
								// SingleCall creates a new agent per call, so the owner is reached
								// through the static OwnerApp.
								RemotingConfiguration.RegisterWellKnownServiceType(typeof(ServiceRequestAgent), "ServiceServer", WellKnownObjectMode.SingleCall);
								break;
							}
							catch (Exception ex)
							{
								Logger.LogInformation("--- IPC Exception Caught ---");
								Logger.LogAndSwallowException(ex);
								portNumber = portNumber+1;
								channelName = "localhost:" + portNumber;
								exceptionCount = exceptionCount + 1;
								if(exceptionCount < 10)
								{
									continue;
								}
								throw ex;				
							}
						}
					}
					
					Logger.LogInformation("--- Handle First Instance ---");
					// The channel stays registered while HandleFirstInstance runs and is
					// unregistered in the finally block once it returns.
					HandleFirstInstance(commandLine);
				}
			}
			catch (SerializationException serEx)
			{
				throw new DifferentVersionAlreadyRunningException(SR.ErrorDifferentVersionAlreadyRunning, serEx);
			}
			catch (RemotingException remotingEx)
			{
				// A remoting failure is only logged, and Run then returns without handling the
				// command line.
				Logger.LogAndSwallowException(remotingEx);
			}
			finally
			{
				try
				{
					if (serverChannel != null)
					{
						ChannelServices.UnregisterChannel(serverChannel);
					}
					
				}
				catch(Exception)	{}
				
				ReleaseProgramMutex();
			}
		}
		#endregion

		#region Protected Methods
		/// <summary>
		/// A virtual method overridden by subclasses to get a notification
		/// for the first instance.  
		/// </summary>
		protected virtual void HandleFirstInstance(CommandLine commandLine) {}

		/// <summary>
		/// A virtual method overridden by subclasses to get a notification
		/// when subsequent instances run.  
		/// </summary>
		protected virtual void HandleNextInstance(CommandLine commandLine) {}

		/// <summary>
		/// Called internally to determine if this is the first instance
		/// or not.
		/// </summary>
		/// <returns><c>True</c> if another instnace is running.</returns>
		private bool IsAlreadyRunning()
		{
			// Using a named Mutex, it is true that two concurrent instances of this application run, could both
			// decide that they are the first instance, but in this situation it is very unlikely that is
			// case, and is okay since it would only occur if the app used
			// a commandline activation, and two concurrent activations occured at the
			// same time.
			bool createdNew;    
			// The mutex is released at once but its handle is kept. Other instances detect this
			// one by the name's existence, not by ownership, until ReleaseProgramMutex closes the
			// handle.
			m_mutex = new Mutex(true, m_mutexName, out createdNew);
			if (createdNew)
			{
				m_mutex.ReleaseMutex(); 
			}

			return !createdNew;
		} 

            
		/// <summary>
		/// Called internally to release the mutex object created in
		/// in the IsAlreadyRunning method.
		/// </summary>
		protected void ReleaseProgramMutex()
		{
			// Safe to call repeatedly. Later calls do nothing.
			if (m_mutex != null)
			{
				m_mutex.Close();
				m_mutex = null;
			}
		}
		#endregion
            

		#region SssRequestAgentImpl
		//A remoting interface that allows a subsequent instance of  
		//this single instance application to communicate with the 
		//first instance.
		private class ServiceRequestAgent : MarshalByRefObject
		{
			//Used to give the component object access
			//to the SingleInstanceApplication object.
			public static SingleInstanceApplication OwnerApp
			{
				get
				{
					return s_ownerApp;
				}
				set
				{
					s_ownerApp = value;
				}
			}

			//Called by a subsequent instance to notify
			//the first instance that it has been started.
			public void HandleNextInstance(CommandLine commandLine)
			{
				// OwnerApp is only set in a process that registered the server.
				s_ownerApp.HandleNextInstance(commandLine);
			}
                    
			private static SingleInstanceApplication s_ownerApp = null;
		}
		#endregion
	};
}
