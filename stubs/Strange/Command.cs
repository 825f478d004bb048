// Stand-in for StrangeIoC (strange.extensions.command): event commands and the event-to-command
// bindings the context's dispatcher runs. Not a rebuild of the library.
using System;
using System.Collections.Generic;
using System.Linq;
using strange.extensions.context.impl;
using strange.extensions.dispatcher.eventdispatcher.api;

namespace strange.extensions.command.impl
{
	/// <summary>Made anew for each dispatch of its event: gets the context's dispatcher, its
	/// injections and the event, then Execute runs.</summary>
	public class EventCommand
	{
		public IEvent evt { get; set; }
		public IEventDispatcher dispatcher { get; set; }

		public virtual void Execute()
		{
		}
	}

	public class CommandBinder
	{
		readonly MVCSContext context;
		readonly List<CommandBinding> bindings = new List<CommandBinding>();

		internal CommandBinder(MVCSContext context)
		{
			this.context = context;
		}

		/// <summary>Binds an event key (compared with Equals) to commands.</summary>
		public CommandBinding Bind(object evt)
		{
			var binding = new CommandBinding(evt);
			bindings.Add(binding);
			return binding;
		}

		/// <summary>Runs the commands bound to the event; a Once binding is removed before it runs.</summary>
		internal void Run(IEvent payload)
		{
			foreach (CommandBinding binding in bindings.Where(b => Equals(b.evt, payload.type)).ToList())
			{
				if (!bindings.Contains(binding)) continue;
				if (binding.once) bindings.Remove(binding);
				foreach (Type type in binding.commands.ToList())
				{
					var command = (EventCommand)Activator.CreateInstance(type);
					command.dispatcher = context.dispatcher;
					context.Inject(command);
					command.evt = payload;
					command.Execute();
				}
			}
		}
	}

	public class CommandBinding
	{
		internal readonly object evt;
		internal readonly List<Type> commands = new List<Type>();
		internal bool once;

		internal CommandBinding(object evt)
		{
			this.evt = evt;
		}

		public CommandBinding To<C>() where C : EventCommand, new()
		{
			commands.Add(typeof(C));
			return this;
		}

		/// <summary>The binding is removed after its first run.</summary>
		public CommandBinding Once()
		{
			once = true;
			return this;
		}
	}
}
