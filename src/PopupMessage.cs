/*
 * Pool of six notification labels, found as children named "0" through "5", used to show short
 * floating messages. AddNotify claims the first free slot and runs a DOTween sequence that fades
 * and scales the label in, holds it, then fades it out while it rises. When the sequence ends, the
 * label is hidden and its slot is freed. Hide kills every running sequence and frees all slots,
 * and HasNotify reports whether any slot is still busy. textUsed is the shared record of which
 * slots are taken.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PopupMessage : gungame.IScreen
{
	public const int TEXT_COUNT = 6;

    private Text[] lbTexts;
    private RectTransform[] textTransforms;
    private Sequence[] tweens;
    /// <summary>
    /// textUsed[i] is true from the moment a slot is claimed until its sequence's final callback
    /// runs or Hide clears it.
    /// </summary>
    private bool[] textUsed;
    private Vector2 textPos;

    public PopupMessage()
    {

    }

    public override void Init(GameObject item)
    {
        tweens = new Sequence[TEXT_COUNT];
        textTransforms = new RectTransform[TEXT_COUNT];
        textUsed = new bool[TEXT_COUNT];
        lbTexts = new Text[TEXT_COUNT];

        for (int i = 0; i < TEXT_COUNT; ++i)
        {
            textTransforms[i] = gungame.UIUtils.getComponent<RectTransform>(item, i.ToString());
            lbTexts[i] = gungame.UIUtils.getComponent<Text>(item, i.ToString());
            lbTexts[i].enabled = false;
        }
        // Every message starts at slot 0's original position, whichever slot shows it.
        textPos = textTransforms[0].anchoredPosition;

        InitStrs();
        InitEvents();
    }

    public override void InitValue(object data)
    {
    }

    private void InitStrs()
    {
    }

    private void InitEvents()
    {
    }

    public override void Hide()
    {
        for (int i = 0; i < TEXT_COUNT; ++i)
        {
            if (textUsed[i])
            {
                // The slot is cleared by hand here, because the sequence's own completion callback
                // is not what frees the slot on this path.
                tweens[i].Kill();
                lbTexts[i].enabled = false;
                textUsed[i] = false;
            }
        }
    }

    public override void Show()
    {
    }

	/// <summary>
	/// Scans for the lowest unused slot. When all six are busy, the message is dropped silently.
	/// </summary>
	public void AddNotify(string text)
    {
        Text label = null;
        int index = 0;
        for (int i = 0; i < TEXT_COUNT; ++i)
        {
            if(!textUsed[i])
            {
                label = lbTexts[i];
                textUsed[i] = true;
                index = i;
                break;
            }
        }

        if(label != null)
        {
            AddNotify(index, text);
        }
    }    
    
    private void AddNotify(int index, string text)
    {
        Text label = lbTexts[index];
        label.text = text;
        label.enabled = true;

        RectTransform trans = textTransforms[index];
        // The label starts fully transparent at 30% scale, at the shared start position.
        label.color = new Color(label.color.r, label.color.g, label.color.b, 0);
        trans.localScale = new Vector3(0.3f, 0.3f, 1);
        trans.anchoredPosition = textPos;
        Sequence seq = DOTween.Sequence();
        // Timeline: fade in and scale to 1 over 0.3 s, hold for 1 s, then fade out over 0.3 s
        // while the local Y rises 50 units over 0.5 s. The slot is freed at about 1.8 s.
        seq.Append(label.DOFade(1, 0.3f));
        seq.Join(trans.DOScale(1, 0.3f));
        seq.AppendInterval(1);
        seq.Append(label.DOFade(0, 0.3f));
        seq.Join(trans.DOLocalMoveY(textPos.y + 50, 0.5f));
        seq.AppendCallback(delegate () 
        {
            label.enabled = false;
            // The captured index frees exactly this slot, even if other messages started later.
            textUsed[index] = false;
        });

        tweens[index] = seq;
        seq.Play();
    } 
    
    public bool HasNotify()
    {
        for (int i = 0; i < TEXT_COUNT; ++i)
        {
            if (textUsed[i])
                return true;
        }
        return false;
    }
}
