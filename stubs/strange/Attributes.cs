// Stands in for the StrangeIoC framework: the [Inject] and [PostConstruct] attributes (global namespace, as the callers use them).
using System;

/// <summary>Marks a field or property to be filled by the injection binder, by type, or by type and name.</summary>
[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
public class Inject : Attribute
{
    public Inject() { }

    public Inject(object n) { name = n; }

    public object name { get; set; }
}

/// <summary>Marks a method to be called once the object's [Inject] members are filled.</summary>
[AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
public class PostConstruct : Attribute
{
}
