// Stand-in for the Unity engine (UnityEngine): inspector and component attributes.
using System;

namespace UnityEngine;

public abstract class PropertyAttribute : Attribute { }
[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
public class HeaderAttribute : PropertyAttribute { public HeaderAttribute(string header) { } }
public class RangeAttribute : PropertyAttribute { public RangeAttribute(float min, float max) { } }
public class ContextMenuAttribute : Attribute { public ContextMenuAttribute(string itemName) { } }
public class SerializeField : Attribute { }
// AddComponent adds the required components first.
[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
public class RequireComponent(Type requiredComponent) : Attribute { public readonly Type m_Type0 = requiredComponent; }
