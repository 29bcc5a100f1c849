/*
 * Press-and-hold button behaviour driven by pointer events and Update.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

/// <summary>
/// Hold button. onPress fires on press. Unless invokeOnce is set, it fires again every frame once
/// the hold lasts longer than interval. Pointer up or leaving the button while held fires
/// onRelease once.
/// </summary>
public class RepeatButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler
{
    public Image image;
    public float imagePressEffectDuration = 3;
    public float normalAlpha = 1.0f/10;
    public float maxAlpha = 1;
    public bool imagePressEffect;
    /// <summary>
    /// Working copy of the image colour taken in Start. Only its alpha is changed afterwards, and
    /// it is written back to the image each frame.
    /// </summary>
    Color color;

    public float interval = 0.1f;
    public bool invokeOnce;
    /// <summary>
    /// True once onPress has fired for the current hold. With invokeOnce it blocks the repeat in
    /// Update; release clears it.
    /// </summary>
    bool hadInvoke;

    //  当按钮按下时， 该事件被触发
    public UnityEvent onPress = new UnityEvent();
    //  当按钮松开时， 该事件被触发
    public UnityEvent onRelease = new UnityEvent();

    bool isPointerDown;
    /// <summary>
    /// Time.time of the last pointer-down, used both for the repeat delay and for the alpha ramp.
    /// </summary>
    float recordTime;

    void Start()
    {
        if (image != null)
        {
            color = image.color;            
        }
    }
    void Update()
    {
        if (imagePressEffect && image != null)
        {
            if (isPointerDown)
            {
                // Alpha ramps from normalAlpha to maxAlpha over imagePressEffectDuration seconds,
                // with Lerp clamping past the end. With the defaults (0.1 to 1 over 3 s), 1.5 s
                // into a hold gives 0.55.
                color.a = Mathf.Lerp(normalAlpha, maxAlpha, (Time.time - recordTime) / imagePressEffectDuration);
            }
            else
            {
                color.a = normalAlpha;
            }
            image.color = color;
        }
        if (invokeOnce && hadInvoke)
            return;
        // After the first interval (0.1 s by default), onPress fires on every frame for as long as
        // the hold lasts.
        if (isPointerDown && Time.time - recordTime > interval)
        {
            onPress.Invoke();
            hadInvoke = true;
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        isPointerDown = true;
        recordTime = Time.time;
        // Setting hadInvoke here makes the press itself count as the single invoke when invokeOnce
        // is set.
        hadInvoke = true;
        onPress.Invoke();
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        // The isPointerDown guard makes onRelease fire once per hold, even if both exit and up
        // arrive.
        if (!isPointerDown) return;
        isPointerDown = false;
        hadInvoke = false;
        onRelease.Invoke();
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (!isPointerDown) return;
        isPointerDown = false;
        hadInvoke = false;
        onRelease.Invoke();
    }
}
