using System;

/// <summary>
/// Marks a ScriptableObject for the inspector. It has no behaviour at run time.
/// </summary>
[AttributeUsage(AttributeTargets.Class)]
public class ShowScriptableObjectAttribute : Attribute {
}
