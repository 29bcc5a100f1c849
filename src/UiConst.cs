/*
 * Name strings for the UI. The panel and popup names are static fields passed to the UI manager
 * (for example to ShowPanel), so they can be reassigned at runtime. The item names are
 * compile-time constants.
 */
using UnityEngine.UI;

//UI常量
public class UIConst
{
    //Panel
    public static string PANEL_MAIN = "Panel_Main";
    public static string PANEL_GAME = "Panel_Game";

    public static string PANEL_RANKING = "Panel_Ranking";
    public static string PANEL_MISSION = "Panel_Mission";

    //Popup
    public static string POPUP_MESSAGE = "Popup_Message";
    public static string POPUP_GET_ITEM = "Popup_Get_Item";
    public static string POPUP_REGISTER = "Popup_Register";
    public static string POPUP_FINISH = "Popup_Finish";

    //Item
    public const string ITEM_ROOT = "Items";
    public const string ITEM_TOP_BAR = "Item_TopBar";
    public const string ITEM_GUN = "Item_Gun";
    public const string ITEM_RANKING = "Item_Ranking";
    public const string ITEM_RANKING_MINE = "Item_Ranking_Mine";
    public const string ITEM_MISSION = "Item_Mission";
    public const string ITEM_MISSION_TAB = "Item_MissionTab";
    public const string ITEM_SKIN = "Item_Skin";
}
