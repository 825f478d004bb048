// Stand-in for StrangeIoC (strange.extensions.injector): type-to-value and type-to-singleton bindings
// and property injection of [Inject] members. Not a rebuild of the library.
using System;
using System.Collections.Generic;
using System.Reflection;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.dispatcher.eventdispatcher.impl;
using UnityEngine;

namespace strange.extensions.injector.impl
{
	public class InjectionBinder
	{
		readonly Dictionary<Type, InjectionBinding> bindings = new Dictionary<Type, InjectionBinding>();

		public InjectionBinding Bind<T>()
		{
			var binding = new InjectionBinding(typeof(T));
			bindings[typeof(T)] = binding;
			return binding;
		}

		/// <summary>Fills every public [Inject] property: the mediator's view, a bound type, or a new
		/// local dispatcher for IEventDispatcher. Anything else is logged and left unset.</summary>
		internal void Inject(object target, Component view)
		{
			foreach (PropertyInfo property in target.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public))
			{
				if (!property.IsDefined(typeof(InjectAttribute), true) || !property.CanWrite) continue;
				Type type = property.PropertyType;
				object value;
				if (!ReferenceEquals(view, null) && type.IsInstanceOfType(view)) value = view;
				else if (bindings.TryGetValue(type, out InjectionBinding binding)) value = binding.GetInstance(this);
				else if (type == typeof(IEventDispatcher) || type == typeof(EventDispatcher)) value = new EventDispatcher(null);
				else
				{
					Debug.LogError("Injection: no binding for " + type.Name + " to fill " + target.GetType().Name + "." + property.Name);
					continue;
				}
				property.SetValue(target, value);
			}
		}
	}

	public class InjectionBinding
	{
		readonly Type type;
		object value;
		bool hasValue, singleton;

		internal InjectionBinding(Type type)
		{
			this.type = type;
		}

		public InjectionBinding ToValue(object value)
		{
			this.value = value;
			hasValue = true;
			return this;
		}

		/// <summary>One shared instance, made with the parameterless constructor on first use.</summary>
		public InjectionBinding ToSingleton()
		{
			singleton = true;
			return this;
		}

		internal object GetInstance(InjectionBinder binder)
		{
			if (hasValue) return value;
			object instance = Activator.CreateInstance(type);
			if (singleton)
			{
				value = instance;
				hasValue = true;
			}
			binder.Inject(instance, null);
			return instance;
		}
	}
}
