// Stand-in for NGUI's UIInput: a text field; the player's "type" command sets it and submits it.
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
    public List<EventDelegate> onSubmit = new List<EventDelegate>();

    /// <summary>The label that shows the typed text.</summary>
    public UILabel label;

    [SerializeField]
    private string mValue = string.Empty;

    public string value
    {
        get { return mValue; }
        set
        {
            mValue = value ?? string.Empty;
            if (label != null) label.text = mValue;
        }
    }

    public void Submit() { EventDelegate.Execute(onSubmit); }
}
