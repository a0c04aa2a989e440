using System;

/// <summary>
/// Marker attribute only; the constructor stores nothing.
/// </summary>
public sealed class MonoPInvokeCallbackAttribute : Attribute
{
    /// <summary>
    /// A constructor that takes the type. The type is ignored by the runtime.
    /// </summary>
    /// <param name="type"></param>
    public MonoPInvokeCallbackAttribute(Type type)
    {
    }
}
