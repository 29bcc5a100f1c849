/*
 * Animates a horizontal scroll bar so that a given item index comes into view. Init stores the
 * item count. Refresh(index) stores the index and, if it is within range, starts a coroutine that
 * waits 0.2 s and then hands a start and an end value to Update. Update lerps the scroll bar's
 * value between them over 0.2 s.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollRectRefresh : MonoBehaviour
{
    int itemIndex;
    int itemCount;
    ScrollRect scrollRect;

    float refreshStartValue;
    float refreshEndValue;
    float refreshStartTime;
    float refreshEndTime = 0.2f;
    bool isRefreshBar;

    void Awake()
    {
        scrollRect = GetComponent<ScrollRect>();
    }

    public void Init(int itemCount)
    {
        this.itemCount = itemCount;
    }

    public void Refresh(int index)
    {
        itemIndex = index;
        // Indices at or past itemCount are ignored, although itemIndex is still overwritten.
        if (index < itemCount)
        {
            StartCoroutine(IERefreshBar());
        }
    }

    System.Collections.IEnumerator IERefreshBar()
    {
        yield return new WaitForSeconds(0.2f);
        if (scrollRect.horizontalScrollbar != null)
        {
            // itemIndex is read after the delay, so when Refresh is called several times quickly,
            // the latest index is the one used.
            int toIndex = itemIndex;
            if (toIndex == itemCount - 1)
            {
                // The last item maps to position 1 so the bar reaches its end. With four items,
                // index 1 gives 0.25 and index 3 gives 1.
                toIndex = itemCount;
            }
            float toPos = (float)toIndex / itemCount;
            StartRefeshBar(scrollRect.horizontalScrollbar.value, toPos);
        }
    }

    void StartRefeshBar(float start, float end)
    {
        refreshStartValue = start;
        refreshEndValue = end;
        refreshStartTime = 0;
        isRefreshBar = true;
    }

    void Update()
    {
        if (isRefreshBar)
        {
            if (refreshStartTime < refreshEndTime)
            {
                refreshStartTime += Time.deltaTime;
                // refreshStartTime counts elapsed time here. Lerp clamps, so once it passes 0.2 s
                // the value sits exactly at the target, and the next frame stops the animation.
                scrollRect.horizontalScrollbar.value = Mathf.Lerp(refreshStartValue, refreshEndValue, refreshStartTime / refreshEndTime);
            }
            else
            {
                isRefreshBar = false;
            }
        }
    }
}
