// Stand-in for the UnityEngine inspector attributes SerializeField and HideInInspector, part of the
// headless engine stand-in. [SerializeField] marks a private field that Instantiate copies and a
// prefab file may set.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }
}
