// Stand-in for NGUI's UISlider: a value from 0 to 1 that the thumb's place shows.
using UnityEngine;

public class UISlider : MonoBehaviour
{
    [SerializeField]
    private float mValue = 1f;

    public float value { get { return mValue; } set { mValue = Mathf.Clamp01(value); } }
}
