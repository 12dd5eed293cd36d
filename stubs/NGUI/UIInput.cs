// Stand-in for NGUI's UIInput: a text field; the player's "type" command sets it and submits it.
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
    public List<EventDelegate> onSubmit = new List<EventDelegate>();

    [SerializeField]
    private string mValue = string.Empty;

    public string value { get { return mValue; } set { mValue = value ?? string.Empty; } }

    public void Submit() { EventDelegate.Execute(onSubmit); }
}
