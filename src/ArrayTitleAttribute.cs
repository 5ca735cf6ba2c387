using UnityEngine;

/// <summary>
/// Names the element field the inspector shows as each array element's title.
/// </summary>
public class ArrayTitleAttribute : PropertyAttribute
{
    public readonly string FieldName;

    public ArrayTitleAttribute(string fieldName)
    {
        FieldName = fieldName;
    }
}
