// Stand-in for StrangeIoC (strange.extensions.mediation): views that register with their context on
// Awake, event mediators, and the view-to-mediator bindings. Not a rebuild of the library.
using System;
using System.Collections.Generic;
using strange.extensions.context.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.api;
using UnityEngine;

namespace strange.extensions.mediation.api
{
	/// <summary>Marks a view that registers with a context.</summary>
	public interface IView
	{
	}
}

namespace strange.extensions.mediation.impl
{
	/// <summary>Registers with its context in Awake (or in Start, if no context existed yet): it is
	/// injected and gets its bound mediator. Destroying the view destroys the mediator.</summary>
	public class View : MonoBehaviour, IView
	{
		bool registered;
		EventMediator mediator;

		protected virtual void Awake()
		{
			Register(false);
		}

		protected virtual void Start()
		{
			Register(true);
		}

		protected virtual void OnDestroy()
		{
			if (mediator != null) Destroy(mediator);
		}

		void Register(bool lastTry)
		{
			if (registered) return;
			MVCSContext context = MVCSContext.Find(this);
			if (context == null)
			{
				if (lastTry) Debug.LogWarning("View " + GetType().Name + " on '" + name + "' found no context to register with");
				return;
			}
			registered = true;
			mediator = context.Register(this);
		}
	}

	/// <summary>Gets the context's dispatcher and its view injected, then OnRegister is called.</summary>
	public class EventMediator : MonoBehaviour
	{
		public IEventDispatcher dispatcher { get; set; }

		public virtual void OnRegister()
		{
		}
	}

	public class MediationBinder
	{
		readonly Dictionary<Type, MediationBinding> bindings = new Dictionary<Type, MediationBinding>();

		public MediationBinding Bind<V>() where V : View
		{
			var binding = new MediationBinding();
			bindings[typeof(V)] = binding;
			return binding;
		}

		internal Type MediatorFor(Type viewType) =>
			bindings.TryGetValue(viewType, out MediationBinding binding) ? binding.mediator : null;
	}

	public class MediationBinding
	{
		internal Type mediator;

		internal MediationBinding()
		{
		}

		public MediationBinding To<M>() where M : EventMediator
		{
			mediator = typeof(M);
			return this;
		}
	}
}
