// Stand-in for the Composite UI Application Block (outside code that no package registry serves):
// only the members the launcher calls, written from its callers.
// FormShellApplication: starts the root work item and runs its main form (the shell).
using System;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.Configuration;
using Microsoft.Practices.ObjectBuilder;

namespace Microsoft.Practices.CompositeUI.WinForms
{
	public abstract class FormShellApplication<TWorkItem, TShell>
		where TWorkItem : WorkItem, new()
		where TShell : Form
	{
		private TWorkItem rootWorkItem;
		private TShell shell;

		public TWorkItem RootWorkItem
		{
			get { return rootWorkItem; }
		}

		public TShell Shell
		{
			get { return shell; }
		}

		/// <summary>
		/// Hooks unhandled exceptions; makes and builds the root work item; registers the entry
		/// assembly's [Service] classes; BeforeShellCreated; builds the shell in the root work
		/// item (its named workspaces join the root's Workspaces); AfterShellCreated; runs the
		/// root work item; Start (the message loop); then terminates the root work item.
		/// </summary>
		public void Run()
		{
			AppDomain.CurrentDomain.UnhandledException += OnUnhandledException;

			// UserInterface subscribers are called through the context current when they are
			// built, so the UI thread's context is in place before anything is built.
			if (!(SynchronizationContext.Current is WindowsFormsSynchronizationContext))
			{
				SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
			}

			rootWorkItem = new TWorkItem();
			Builder.BuildUp(rootWorkItem, rootWorkItem);

			EntryAssemblyServices.Load(Assembly.GetEntryAssembly() ?? typeof(TWorkItem).Assembly, rootWorkItem);

			BeforeShellCreated();
			shell = rootWorkItem.Items.AddNew<TShell>();
			AfterShellCreated();

			rootWorkItem.Run();
			Start();

			rootWorkItem.Dispose();
		}

		public virtual void OnUnhandledException(object sender, UnhandledExceptionEventArgs e)
		{
		}

		protected virtual void BeforeShellCreated()
		{
		}

		protected virtual void AfterShellCreated()
		{
		}

		protected virtual void Start()
		{
			Application.Run(shell);
		}
	}
}
