using System;
using System.Collections;
using IxdeZo.Data;
using UnityEngine;

/// <summary>
/// Turns the plate that it sits on: two whole turns and on to the drawn slot (slot Id 1 at the
/// top, the others every 360 / slotCount degrees), over spinSeconds; then the callback runs.
/// </summary>
public class SceneTurntable : MonoBehaviour
{
    public int slotCount = 8;
    public float spinSeconds = 2f;

    public void ClickUIButton(PlateRewardInfo reward, Action onFinish)
    {
        StartCoroutine(Spin(720f + (reward.Id - 1) * 360f / slotCount, onFinish));
    }

    private IEnumerator Spin(float angle, Action onFinish)
    {
        float time = 0f;
        while (time < spinSeconds)
        {
            time += Time.deltaTime;
            transform.localEulerAngles = new Vector3(0f, 0f, -angle * Mathf.Clamp01(time / spinSeconds));
            yield return null;
        }
        onFinish();
    }
}
