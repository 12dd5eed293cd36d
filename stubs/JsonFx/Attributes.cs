// Stand-ins for the JsonFx attributes (Pathfinding.Serialization.JsonFx) that mark what JsonFx reads and writes.
using System;

namespace Pathfinding.Serialization.JsonFx
{
    /// <summary>Marks a field or property that JsonFx reads and writes.</summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class JsonMemberAttribute : Attribute { }

    /// <summary>Marks a type whose members JsonFx reads and writes only when marked JsonMember.</summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct)]
    public class JsonOptInAttribute : Attribute { }
}
