// Stand-in for StrangeIoC (strange.extensions.context): the MVCS context that owns the binders and the
// shared dispatcher, and the ContextView that holds it. Not a rebuild of the library.
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.dispatcher.eventdispatcher.impl;
using strange.extensions.injector.impl;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace strange.extensions.context.api
{
	public enum ContextEvent
	{
		START
	}

	[System.Flags]
	public enum ContextStartupFlags
	{
		AUTOMATIC = 0
	}
}

namespace strange.extensions.context.impl
{
	/// <summary>Holds the context; views under it (or any view, for the first context) register with it.</summary>
	public class ContextView : MonoBehaviour
	{
		public MVCSContext context { get; set; }
	}

	public class MVCSContext
	{
		/// <summary>The first context made; views without a ContextView above them join it.</summary>
		static MVCSContext firstContext;

		readonly MonoBehaviour contextView;
		internal readonly EventDispatcher dispatcher;

		protected InjectionBinder injectionBinder { get; }
		protected MediationBinder mediationBinder { get; }
		protected CommandBinder commandBinder { get; }

		public MVCSContext(MonoBehaviour view) : this(view, ContextStartupFlags.AUTOMATIC)
		{
		}

		public MVCSContext(MonoBehaviour view, ContextStartupFlags flags)
		{
			contextView = view;
			injectionBinder = new InjectionBinder();
			mediationBinder = new MediationBinder();
			commandBinder = new CommandBinder(this);
			dispatcher = new EventDispatcher(commandBinder);
			mapBindings();
			if (firstContext == null || !firstContext.alive) firstContext = this;
			dispatcher.Dispatch(ContextEvent.START);
		}

		protected virtual void mapBindings()
		{
		}

		/// <summary>False once the context's view is destroyed (or the world was reset).</summary>
		bool alive => ReferenceEquals(contextView, null) || (contextView != null && contextView.gameObject != null);

		/// <summary>The context of the nearest ContextView up the hierarchy, else the first context.</summary>
		internal static MVCSContext Find(Component view)
		{
			for (Transform t = view.transform; t != null; t = t.parent)
				foreach (ContextView holder in t.GetComponents<ContextView>())
					if (holder.context != null) return holder.context;
			return firstContext != null && firstContext.alive ? firstContext : null;
		}

		/// <summary>Fills target's [Inject] properties; a mediator's view comes in as view.</summary>
		internal void Inject(object target, Component view = null) => injectionBinder.Inject(target, view);

		/// <summary>Injects the view and attaches, injects and registers its mediator, if one is bound.</summary>
		internal EventMediator Register(View view)
		{
			Inject(view);
			System.Type mediatorType = mediationBinder.MediatorFor(view.GetType());
			if (mediatorType == null || view == null) return null;
			var mediator = (EventMediator)view.gameObject.AddComponent(mediatorType);
			mediator.dispatcher = dispatcher;
			Inject(mediator, view);
			mediator.OnRegister();
			return mediator;
		}
	}
}
