using UnityEngine;

// Inspector label for list elements: the named field's value is shown as the element title.
public class ArrayElementTitleAttribute : PropertyAttribute
{
    public string Varname;

    public ArrayElementTitleAttribute(string elementFieldName)
    {
        Varname = elementFieldName;
    }
}
