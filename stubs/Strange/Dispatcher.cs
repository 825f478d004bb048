// Stand-in for StrangeIoC (strange.extensions.dispatcher): the event dispatcher with listeners of both
// callback shapes; the context's one runs the bound commands first. Not a rebuild of the library.
using System;
using System.Collections.Generic;
using System.Linq;
using strange.extensions.command.impl;
using strange.extensions.dispatcher.api;
using strange.extensions.dispatcher.eventdispatcher.api;

namespace strange.extensions.dispatcher.api
{
	public interface IDispatcher
	{
		void Dispatch(object evt);
		void Dispatch(object evt, object data);
	}
}

namespace strange.extensions.dispatcher.eventdispatcher.api
{
	public delegate void EventCallback(IEvent evt);

	public delegate void EmptyCallback();

	public interface IEvent
	{
		object type { get; set; }
		object data { get; set; }
	}

	public interface IEventDispatcher : IDispatcher
	{
		void AddListener(object evt, EventCallback callback);
		void AddListener(object evt, EmptyCallback callback);
		void RemoveListener(object evt, EventCallback callback);
		void RemoveListener(object evt, EmptyCallback callback);
	}
}

namespace strange.extensions.dispatcher.eventdispatcher.impl
{
	/// <summary>Calls the listeners of an event in the order they were added. A listener is kept once;
	/// listeners removed during a dispatch are skipped. With a command binder (the context's
	/// dispatcher), the event's commands run before the listeners.</summary>
	public class EventDispatcher : IEventDispatcher
	{
		class Listener
		{
			internal object evt;
			internal Delegate callback;
		}

		readonly List<Listener> listeners = new List<Listener>();
		readonly CommandBinder commands;

		internal EventDispatcher(CommandBinder commands)
		{
			this.commands = commands;
		}

		public void AddListener(object evt, EventCallback callback) => Add(evt, callback);
		public void AddListener(object evt, EmptyCallback callback) => Add(evt, callback);
		public void RemoveListener(object evt, EventCallback callback) => Remove(evt, callback);
		public void RemoveListener(object evt, EmptyCallback callback) => Remove(evt, callback);

		public void Dispatch(object evt) => Dispatch(evt, null);

		public void Dispatch(object evt, object data)
		{
			IEvent payload = new Event { type = evt, data = data };
			commands?.Run(payload);
			foreach (Listener listener in listeners.Where(l => Equals(l.evt, evt)).ToList())
			{
				if (!listeners.Contains(listener)) continue;
				if (listener.callback is EventCallback withEvent) withEvent(payload);
				else ((EmptyCallback)listener.callback)();
			}
		}

		void Add(object evt, Delegate callback)
		{
			if (callback == null || listeners.Any(l => Equals(l.evt, evt) && Equals(l.callback, callback))) return;
			listeners.Add(new Listener { evt = evt, callback = callback });
		}

		void Remove(object evt, Delegate callback) =>
			listeners.RemoveAll(l => Equals(l.evt, evt) && Equals(l.callback, callback));

		class Event : IEvent
		{
			public object type { get; set; }
			public object data { get; set; }
		}
	}
}
