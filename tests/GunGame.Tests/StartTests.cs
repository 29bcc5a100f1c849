/*
 * Covers the first start of both scenes: registration in the Game scene, and quick login with
 * player creation in the Main scene. Reusing one session's data folder in a second session shows
 * what a returning device sees. Registered fills the register popup with the terms accepted and a
 * name, and passes debug flags and the test account suffix through to Host.
 */
using System;
using Xunit;

namespace GunGame.Tests
{
    /// <summary>G1, G2, G7, N1, N2: the start, login and registration of both scenes.</summary>
    [Collection("Engine")]
    public class StartTests
    {
        const string Register = "Canvas/Popup_Register/Register/";
        const string TopBar = "Canvas/Item_TopBar/Root/";

        internal static Session Registered(string name = "Tester", string data = null, params string[] debug)
        {
            // G7 shows that the suffix Second appears in the userId with the TEST_ACCOUNT flag and
            // not without it.
            Session s = new Session("Game", data, debug, "Second");
            s.Do("toggle " + Register + "Toggle on", "type " + Register + "InputField " + name, "click " + Register + "Button_Accept");
            return s;
        }

        [Fact]
        public void G1_UnknownDeviceRegistersAndKnownDeviceGoesStraightToMain()
        {
            string data;
            using (Session s = new Session("Game"))
            {
                Assert.Contains(Register + "InputField/Placeholder: Enter your name", s.Do());
                data = s.Data;
                s.Do("toggle " + Register + "Toggle on", "type " + Register + "InputField Tester", "click " + Register + "Button_Accept");
                // Changing money on the server record lets the second session show that its top
                // bar reads the stored player.
                s.Me.userData["money"] = 120;
            }
            // The same data folder makes the device known, so the register popup is skipped.
            using (Session again = new Session("Game", data))
            {
                string screen = again.Do();
                Assert.DoesNotContain("Popup_Register", screen);
                Assert.Contains(TopBar + "Coin/Text_Number: 120", screen);
                Assert.Contains(TopBar + "Text_Score: Best: 0", screen);
            }
        }

        [Fact]
        public void G2_RegisterNeedsTermsAndNameThenUploadsNewPlayerData()
        {
            using (Session s = new Session("Game"))
            {
                s.Do("toggle " + Register + "Toggle on", "toggle " + Register + "Toggle off");
                // With the terms toggled off, the accept click is expected to throw
                // ArgumentException.
                Assert.Throws<ArgumentException>(() => s.Do("click " + Register + "Button_Accept"));
                // With the terms accepted but an empty name, accepting creates no player named
                // Tester.
                s.Do("toggle " + Register + "Toggle on", "click " + Register + "Button_Accept");
                Assert.DoesNotContain(s.Server.players.Values, p => p.nickname == "Tester");

                string screen = s.Do("type " + Register + "InputField Tester", "click " + Register + "Button_Accept");
                Assert.Contains(TopBar + "Coin/Text_Number: 0", screen);
                Assert.Contains(TopBar + "Gem/Text_Number: 0", screen);
                Assert.Contains(TopBar + "Text_Score: Best: 0", screen);
                Assert.Equal("Tester", s.Me.nickname);
                // A new player starts at level 1 with Bunny unlocked and Bear locked.
                Assert.Equal(1, (int)s.Me.userData["level"]);
                Assert.True((bool)s.Me.userData["guns"]["Bunny"]["isUnlock"]);
                Assert.False((bool)s.Me.userData["guns"]["Bear"]["isUnlock"]);
            }
        }

        [Fact]
        public void G7_MoreCurrenciesShowsAddCoinAndTestAccountRegistersASecondPlayerOnTheDevice()
        {
            string data;
            using (Session s = Registered())
            {
                data = s.Data;
                // Without flags, the userId is the device identifier itself and clicking the
                // add-coin button throws.
                Assert.Equal(UnityEngine.SystemInfo.deviceUniqueIdentifier, s.Me.userId);
                Assert.Throws<ArgumentException>(() => s.Do("click Canvas/Panel_Main/Main/Button_AddCoin"));
            }
            using (Session s = Registered("Rich", data, "MORE_CURRENCIES", "TEST_ACCOUNT"))
            {
                // With both flags a second player is registered in the same data folder, its
                // userId ends in Second, and adding coins sets money to 10000.
                Assert.Equal(UnityEngine.SystemInfo.deviceUniqueIdentifier + "Second", s.Me.userId);
                Assert.Equal("Rich", s.Me.nickname);
                Assert.Contains(TopBar + "Coin/Text_Number: 10000", s.Do("click Canvas/Panel_Main/Main/Button_AddCoin"));
                Assert.Equal(10000, (int)s.Me.userData["money"]);
            }
        }

        [Fact]
        public void N1_QuickLoginOpensCreatePlayerThenMenu()
        {
            string data;
            using (Session s = new Session("Main"))
            {
                data = s.Data;
                // On the first quick login the create panel opens with head 0 already chosen.
                Assert.Contains("Main/panel_creatPlayer/text_headName: 玩家头像0", s.Do("send Main/panel_login OnClick_QuickLogin"));
                s.Do("type Main/panel_creatPlayer/input_name Ann", "send Main/panel_creatPlayer OnClick_CreatePlayer");
            }
            using (Session s = new Session("Main", data))
            {
                // The returning device skips creation and shows the saved name in the menu.
                string screen = s.Do("send Main/panel_login OnClick_QuickLogin");
                Assert.DoesNotContain("panel_creatPlayer", screen);
                Assert.Contains("Main/panel_menu/panel_playerInfo/input_name: Ann", screen);
            }
        }

        [Fact]
        public void N2_CreatePlayerWithHeadAndName()
        {
            using (Session s = new Session("Main"))
            {
                s.Do("send Main/panel_login OnClick_QuickLogin");
                // Creating without a name puts the nickname warning on screen.
                Assert.Contains(": 请输入昵称！", s.Do("send Main/panel_creatPlayer OnClick_CreatePlayer"));
                s.Do("send Main/panel_creatPlayer OnClick_ChangeHead", "click Canvas/Panel_Pop_ChangeHead(Clone)/add_item/Head3",
                    "send Canvas/Panel_Pop_ChangeHead(Clone) OnClick_Close");
                // Change name fills the input with Test followed by digits, and that text becomes
                // the nickname.
                Assert.Matches("input_name: Test[0-9]+\n", s.Do("send Main/panel_creatPlayer OnClick_ChangeName"));
                string screen = s.Do("send Main/panel_creatPlayer OnClick_CreatePlayer");
                Assert.Contains("Main/panel_menu/panel_playerInfo/text_headName: 玩家头像3", screen);
                Assert.Equal("3", s.Me.face);
                Assert.StartsWith("Test", s.Me.nickname);
            }
        }
    }
}
