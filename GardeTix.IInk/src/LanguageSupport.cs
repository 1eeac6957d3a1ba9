/*
 * Declares the types that module startup relies on: a per-stage progress marker, a 4-byte
 * LanguageSupport handled only by pointer, load exceptions that keep the failing and nested
 * exceptions, and a singleton that runs the registered handlers when the domain unloads or the
 * process exits.
 */
using System;
using System.Runtime.InteropServices;

namespace d
{
	/// <summary>
	/// Static progress fields default to too_early. A stage that is left at started shows where
	/// startup stopped.
	/// </summary>
	internal enum Progress
	{
		too_early,
		started,
		finished,
	}

	[StructLayout(LayoutKind.Sequential, Size = 4)]
	internal struct LanguageSupport
	{
	}

	internal class ThisModule
	{
	}

	internal class ModuleLoadException : Exception
	{
		public ModuleLoadException(string message)
			: base(message)
		{
		}

		public ModuleLoadException(string message, Exception innerException)
			: base(message, innerException)
		{
		}
	}

	internal class ModuleLoadExceptionHandlerException : ModuleLoadException
	{
		public Exception NestedException { get; }

		public ModuleLoadExceptionHandlerException(string message, Exception innerException, Exception nestedException)
			: base(message, innerException)
		{
			NestedException = nestedException;
		}
	}

	internal class ModuleUninitializer
	{
		/// <summary>
		/// Built when the type loads, so both event subscriptions exist before any handler is
		/// added.
		/// </summary>
		internal static ModuleUninitializer _ModuleUninitializer = new ModuleUninitializer();

		private EventHandler handlers;

		private ModuleUninitializer()
		{
			AppDomain.CurrentDomain.DomainUnload += Uninitialize;
			AppDomain.CurrentDomain.ProcessExit += Uninitialize;
		}

		internal void AddHandler(EventHandler handler)
		{
			// Handlers are never removed, so each raised event runs the whole combined list.
			handlers = (EventHandler)Delegate.Combine(handlers, handler);
		}

		private void Uninitialize(object sender, EventArgs e)
		{
			handlers?.Invoke(sender, e);
		}
	}
}
