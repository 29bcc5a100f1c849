/*
 * Static helpers for UI and reward handling: reparenting transforms, trimming file suffixes,
 * mapping rule ids to sprite and cup names, checking names, formatting minutes and seconds,
 * loading sprites, converting PlayerData to and from JSON, and reading a DataAward.
 * setScrollRectItem wires an item's EventTrigger so a tap reports the item's index and a drag is
 * passed on to the enclosing ScrollRect. That ScrollRect is kept in the shared staticSR together
 * with the canClick flag. The award helpers turn gold and energy into item entries and add them to
 * PlayerManager's player. MemberInfoGetting returns a member's name from a lambda.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace NetEngine
{
    public class ToolFunc : MonoBehaviour
    {
        public delegate void ScrollRectClick(int _index);

        /// <summary>
        /// Shared by every item: each setScrollRectItem call replaces it, so drags from all items
        /// go to the last ScrollRect passed in.
        /// </summary>
        public static ScrollRect staticSR;
        /// <summary>
        /// Set by setScrollRectItem and EndDrag and cleared by BeginDrag and Drag; the click entry
        /// added below does not check it.
        /// </summary>
        public static bool canClick;

        public static void AddChild(Transform child, Transform parent)
        {
            AddChild(child, parent, new Vector3(1, 1, 1));
        }

        public static void AddChild(Transform child, Transform parent, Vector3 scale)
        {
            // SetParent keeps the world position, so the three local resets that follow are what
            // place the child at the parent's origin with no rotation.
            child.SetParent(parent);
            child.localPosition = Vector3.zero;
            child.localRotation = Quaternion.identity;
            child.localScale = scale;
        }

        public static string RemoveSuffix(string s)
        {
            if (s != null)
            {
                // Cuts at the first dot, so "icon.v2.png" gives "icon"; a name without a dot, or
                // null, comes back unchanged.
                int start = s.IndexOf(".");
                if (start >= 0)
                {
                    return s.Remove(start);
                }
            }
            return s;
        }

        public static string RuleId2SpriteName(int id)
        {
            string name = string.Empty;
            // Ids 1 to 5 and 8 to 12 map to the same five names, so 3 and 10 both give "moscow";
            // any other id gives an empty string.
            switch (id)
            {
                case 1:
                    name = "shanghai";
                    break;
                case 2:
                    name = "tokyo";
                    break;
                case 3:
                    name = "moscow";
                    break;
                case 4:
                    name = "newyork";
                    break;
                case 5:
                    name = "jakarta";
                    break;
                case 8:
                    name = "shanghai";
                    break;
                case 9:
                    name = "tokyo";
                    break;
                case 10:
                    name = "moscow";
                    break;
                case 11:
                    name = "newyork";
                    break;
                case 12:
                    name = "jakarta";
                    break;
            }
            return name;
        }

        public static string RuleId2CupName(int id)
        {
            string name = string.Empty;
            // Only ids 8 to 12 have cups, cup1 to cup5 in order; any other id gives an empty
            // string.
            switch (id)
            {
                case 8:
                    name = "cup1";
                    break;
                case 9:
                    name = "cup2";
                    break;
                case 10:
                    name = "cup3";
                    break;
                case 11:
                    name = "cup4";
                    break;
                case 12:
                    name = "cup5";
                    break;
            }
            return name;
        }

        // 判断输入的字符串是否只包含数字和英文字母
        public static bool ExpressionFilter(string s)
        {
            // Also accepts underscore. The + needs at least one character, so an empty string
            // fails, and a null string throws in Regex.Match.
            Regex reg = new Regex("^[a-zA-Z0-9_]+$");
            Match m = reg.Match(s);
            return m.Success;
        }

        public static string ConvertInt2Time(int seconds)
        {
            // Integer division already floors non-negative input: 125 gives m = 2, s = 5 and
            // "2:05"; seconds below ten get a leading zero.
            int m = Mathf.FloorToInt(seconds / 60);
            int s = seconds - m * 60;
            string ss = s < 10 ? "0" + s : s.ToString();
            return m.ToString() + ":" + ss;
        }

        private void DestroyAllChild(Transform _tf)
        {
            // Destroy is deferred to the end of the frame, so childCount and the indices stay
            // stable while this loop runs.
            for (int i = 0; i < _tf.transform.childCount; i++)
            {
                GameObject item = _tf.transform.GetChild(i).gameObject;
                Destroy(item);
            }
        }

        public static void setScrollRectItem(GameObject go, ScrollRect _parentSR, int _index, ScrollRectClick _fSRClick)
        {
            staticSR = _parentSR;
            canClick = true;
            // An existing EventTrigger keeps its entries and the four below are appended, so
            // calling again on the same object adds a second set of handlers.
            EventTrigger trigger = go.transform.GetComponent<EventTrigger>();
            if (trigger == null)
            {
                trigger = go.transform.gameObject.AddComponent<EventTrigger>();
                trigger.triggers = new List<EventTrigger.Entry>();
            }

            #region Item点击事件
            //创建点击事件
            EventTrigger.Entry eventClick = new EventTrigger.Entry();
            eventClick.eventID = EventTriggerType.PointerClick;
            eventClick.callback = new EventTrigger.TriggerEvent();
            //添加点击要处理事件
            UnityAction<BaseEventData> callClick = new UnityAction<BaseEventData>(
                delegate(BaseEventData data)
                {
                       // Captures this call's _index, so each item reports its own position to
                       // _fSRClick.
                       _fSRClick(_index);
                });
            //添加到事件回调
            eventClick.callback.AddListener(callClick);
            //添加到事件触发器
            trigger.triggers.Add(eventClick);
            #endregion

            #region ScrollRec开始拖拽
            //创建开始拖拽事件
            EventTrigger.Entry eventBeginDrag = new EventTrigger.Entry();
            // The item's EventTrigger takes drag events that would otherwise reach the ScrollRect,
            // so begin, drag and end are forwarded by hand to keep the list scrollable.
            eventBeginDrag.eventID = EventTriggerType.BeginDrag;
            //添加拖拽要处理事件
            UnityAction<BaseEventData> callBeginDrag = new UnityAction<BaseEventData>(_BeginDrag);
            //添加到事件回调
            eventBeginDrag.callback.AddListener(callBeginDrag);
            //添加到事件触发器
            trigger.triggers.Add(eventBeginDrag);
            #endregion

            #region ScrollRec拖拽中
            //创建拖拽事件
            EventTrigger.Entry eventDrag = new EventTrigger.Entry();
            eventDrag.eventID = EventTriggerType.Drag;
            //添加拖拽要处理事件
            UnityAction<BaseEventData> callDrag = new UnityAction<BaseEventData>(_Drag);
            //添加到事件回调
            eventDrag.callback.AddListener(callDrag);
            //添加到事件触发器
            trigger.triggers.Add(eventDrag);
            #endregion

            #region ScrollRec拖拽结束
            //创建结束拖拽事件
            EventTrigger.Entry eventEndDrag = new EventTrigger.Entry();
            eventEndDrag.eventID = EventTriggerType.EndDrag;
            //添加拖拽要处理事件
            UnityAction<BaseEventData> callEndDrag = new UnityAction<BaseEventData>(_EndDrag);
            //添加到事件回调
            eventEndDrag.callback.AddListener(callEndDrag);
            //添加到事件触发器
            trigger.triggers.Add(eventEndDrag);
            #endregion
        }

        static void _BeginDrag(BaseEventData ped)
        {
            canClick = false;
            staticSR.OnBeginDrag((PointerEventData)ped);
        }

        static void _Drag(BaseEventData ped)
        {
            canClick = false;
            staticSR.OnDrag((PointerEventData)ped);
        }

        static void _EndDrag(BaseEventData ped)
        {
            canClick = true;
            staticSR.OnEndDrag((PointerEventData)ped);
        }

        public static Sprite loadSprite(string spriteName)
        {
            // The two circle sprites load without logging; a null name throws here.
            if (!spriteName.Equals("g_circle") && !spriteName.Equals("g_circle_red"))
            {
                Debug.Log("=== loadSprite : " + spriteName + " ===");
            }
            // Loads a prefab from Resources/Sprite and returns its SpriteRenderer's sprite; a
            // missing prefab makes GetComponent throw on null.
            return Resources.Load<GameObject>("Sprite/" + spriteName).GetComponent<SpriteRenderer>().sprite;
        }

        public static PlayerData stringToPlayerData(string _s)
        {
            return JsonParser.ToObject<PlayerData>(_s);
        }

        public static string playerDataToString(PlayerData _info)
        {
            return JsonParser.ToString(_info);
        }

        public static void ClearTransform(Transform _tf)
        {
            // As in DestroyAllChild, the deferred Destroy leaves childCount unchanged during the
            // loop, so every child is reached.
            for (int i = 0; i < _tf.childCount; i++)
            {
                GameObject item = _tf.GetChild(i).gameObject;
                Destroy(item);
            }
        }

        public static bool IsHaveAward(DataAward _data)
        {
            bool lastHave = false;
            if (_data != null)
            {
                if (_data.gold > 0)
                {
                    lastHave = true;
                }
                if (_data.energy > 0)
                {
                    lastHave = true;
                }
                // Any non-null array counts, even an empty one, so gold 0, energy 0 and awardItems
                // [] still return true; a null _data returns false.
                if (_data.awardItems != null)
                {
                    lastHave = true;
                }
            }
            return lastHave;
        }

        public static DataAwardItem[] GetAwardItems(DataAward _data)
        {
            // Counts the entries first to size the array exactly, then fills it in the same order;
            // _data and awardItems must be non-null.
            int count = 0;
            if (_data.gold > 0)
            {
                count++;
            }
            if (_data.energy > 0)
            {
                count++;
            }
            for (int i = 0; i < _data.awardItems.Length; i++)
            {
                if (_data.awardItems[i].itemNum > 0)
                {
                    count++;
                }
            }
            DataAwardItem[] dataList = new DataAwardItem[count];
            count = 0;
            if (_data.gold > 0)
            {
                dataList[count] = new DataAwardItem();
                // Gold and energy become entries 1000 and 1001, placed ahead of the real items:
                // gold 50 with items {7 x 2, 8 x 0} yields [1000 x 50, 7 x 2].
                dataList[count].itemId = 1000;
                dataList[count].itemNum = _data.gold;
                count++;
            }
            if (_data.energy > 0)
            {
                dataList[count] = new DataAwardItem();
                dataList[count].itemId = 1001;
                dataList[count].itemNum = _data.energy;
                count++;
            }
            for (int i = 0; i < _data.awardItems.Length; i++)
            {
                if (_data.awardItems[i].itemNum > 0)
                {
                    dataList[count] = new DataAwardItem();
                    dataList[count].itemId = _data.awardItems[i].itemId;
                    dataList[count].itemNum = _data.awardItems[i].itemNum;
                    count++;
                }
            }
            return dataList;
        }

        public static void PlayerAddAward(DataAward _data)
        {
            // Only gold and energy are applied; awardItems are ignored and non-positive amounts
            // change nothing. SelfInfo.userData must already exist.
            if (_data.gold > 0)
            {
                PlayerManager.Instance.SelfInfo.userData.money += _data.gold;
            }
            if (_data.energy > 0)
            {
                PlayerManager.Instance.SelfInfo.userData.energy += _data.energy;
            }
        }
    }

    public static class MemberInfoGetting
    {
        public static string GetMemberName<T>(Expression<System.Func<T>> memberExpression)
        {
            // The lambda body must be a member access, as in () => info.nickname giving
            // "nickname"; any other body throws InvalidCastException.
            MemberExpression expressionBody = (MemberExpression)memberExpression.Body;
            return expressionBody.Member.Name;
        }
    }
}
