/*
 * Plays a number popup. Show sets the number sprite, rewinds all three tweens and plays the show
 * tween. AddWhenShowEnd picks what follows it: for the last popup the end move and fade play, for
 * the others the object hides 0.4 seconds after the show tween finishes.
 */
using UnityEngine;
using FensaVel.UI;

public class PetRefineCritEffectUI : MonoBehaviour
{
    [SerializeField]
    UISprite ShowNum;

    public TweenPosition ShowTween;
    public TweenPosition EndTween;
    public TweenAlpha EndTweenAlpha;

    public void Show(int num)
    {
        // The sprite name is a fixed prefix followed by the number.
        ShowNum.spriteName = "5.7_7_3_" + num.ToString();

        ShowTween.ResetToBeginning();
        EndTween.ResetToBeginning();
        EndTweenAlpha.ResetToBeginning();
        ShowTween.PlayForward();
    }

    /// <summary>
    /// AddOnFinished adds to the tween's callbacks, so each call stacks one more.
    /// </summary>
    public void AddWhenShowEnd(bool isLast)
    {
        EventDelegate.Callback hideAfterDelay = delegate()
        {
            TimeHelper.StartDelayAction(delegate()
            {
                gameObject.SetActive(false);
            }, 0.4f);
        };

        EventDelegate.Callback callBack = delegate()
        {
            EndTween.PlayForward();
            EndTweenAlpha.PlayForward();
        };

        if (isLast == true)
        {
            ShowTween.AddOnFinished(callBack);
        }
        else
        {
            ShowTween.AddOnFinished(hideAfterDelay);
        }
    }

    public void destruct()
    {
        gameObject.SetActive(false);
    }

}
