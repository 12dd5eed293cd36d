// Stand-in for NGUI's UIDragScrollView: on a widget it hands drags to the scroll view around it.
// The Player has no drag, so it holds nothing.
using UnityEngine;

public class UIDragScrollView : MonoBehaviour
{
}
