using UnityEngine;

/// <summary>
/// Marks an enum field to be edited as a flags mask.
/// </summary>
public class EnumFlagsAttribute : PropertyAttribute
{
}
