/*
 * Spins its object about z by degree over 0.5 seconds each time StartRotate is called. It replaces
 * any tween still running and removes the tween when it finishes.
 */
using UnityEngine;

public class TweenRotateHelper : MonoBehaviour
{
    GameObject background;
    public int degree;
    TweenRotation mNowTween;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void StartRotate()
    {
        background = this.gameObject;
        // The curve is copied from a TweenRotation already on the object, which must exist.
        TweenRotation tRotation = background.GetComponent<TweenRotation>();

        TweenRotation tNew = null;
        if (mNowTween != null) Destroy(mNowTween);
        tNew = background.AddComponent<TweenRotation>();

        // Starts from the current angle, so with degree 30 two finished calls end 60 degrees past
        // the start.
        float zTemp = background.transform.localEulerAngles.z;
        tNew.from = new Vector3(0, 0, background.transform.localEulerAngles.z);
        tNew.to = new Vector3(0, 0, zTemp + degree);

        tNew.duration = 0.5f;
        tNew.animationCurve = tRotation.animationCurve;
        // DesTween is invoked by name when the tween finishes.
        tNew.callWhenFinished = "DesTween";
        tNew.PlayForward();

        mNowTween = tNew;
    }


    private void DesTween()
    {
        Destroy(mNowTween);
    }
}
