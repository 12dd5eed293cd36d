// Stand-in for NGUI's UIButton: runs its onClick delegates on a tap (the message OnClick) while enabled.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();

    /// <summary>The sprite that the button shows in its normal state.</summary>
    public string normalSprite;

    /// <summary>The colour of the button's target in its normal state.</summary>
    public Color defaultColor = Color.white;

    [SerializeField]
    private bool mIsEnabled = true;

    /// <summary>Whether taps reach the button (NGUI switches its collider); a disabled component takes none either.</summary>
    public bool isEnabled { get { return enabled && mIsEnabled; } set { mIsEnabled = value; } }

    private void OnClick()
    {
        if (isEnabled) EventDelegate.Execute(onClick);
    }
}
