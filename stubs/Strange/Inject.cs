// Stand-in for StrangeIoC (strange.framework.api): the [Inject] attribute that marks public properties
// the injector fills. It sits in the global namespace so [Inject] resolves whatever a file imports.
using System;

[AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
public class InjectAttribute : Attribute
{
}
