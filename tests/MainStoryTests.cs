/*
 * Plays the main story scene from seeded saves and checks the speaker bubbles, the role panel,
 * scene art and music, choices, clue jumps, the game-over reset and the menu buttons. Said, Order
 * and the other helpers come from Play through using static. Some tests redirect Console.Out to
 * catch the ad message and then put the original writer back.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;
using static Play;

public class MainStoryTests
{
    [Fact]
    public void Loading_screen_moves_on_to_main_after_1_8_seconds()
    {
        Begin("loading");
        // The scene is still loading at 0.7 seconds and is main by 0.9.
        Host.Run(0.7);
        Assert.Equal("loading", Host.scene);
        Host.Run(0.2);
        Assert.Equal("main", Host.scene);
    }

    [Fact]
    public void Opening_shows_the_first_line_and_the_role_panel_and_taps_show_each_speakers_bubble()
    {
        Begin("main");
        Assert.Equal("夜色笼罩着边境小镇，你从睡梦中醒来。", Said);
        // A fresh save shows level 1, 0 of 25 experience, 25 blood and no gold.
        Assert.Equal(("1", "0/25", "25", "0"), (Text("main/role/level"), Text("main/role/power/num"), Text("main/role/blood/num"), Text("main/role/gold")));
        foreach (string bubble in new[] { "word_4", "word_5", "word_2" })
        {
            Tap();
            Assert.Equal(bubble + "(Clone)", Order.GetChild(Order.childCount - 1).name);
        }
        Assert.Equal(("老人", "年轻人，这把钥匙或许对你有用。"), (Text("main/story/order/word_2(Clone)/name"), Said));
    }

    [Fact]
    public void Lines_of_a_portrait_without_role_are_masked_below_lan_9_unless_the_name_holds_i()
    {
        // With lan at 9 the line shows as written. The second Begin, without lan and with Random
        // seeded to 1, masks it into ten characters that include the mask symbols.
        Begin("main", ("lan", 9), ("对话数", 1), ("对话ID1", 105));
        Assert.Equal("你听得懂我说的话吗？", Said);
        UnityEngine.Random.InitState(1);
        Begin("main", ("对话数", 1), ("对话ID1", 105));
        Assert.Equal("word_1(Clone)", Order.GetChild(1).name);
        Assert.Equal(10, Said.Length);
        Assert.Contains(Said, c => "%&#*+".IndexOf(c) >= 0);
        Tap();
        Assert.Equal("看来你能听懂，记住森林里的约定。", Said);
    }

    [Fact]
    public void Background_and_music_change_with_the_row()
    {
        Begin("main");
        Tap();
        Tap();
        Assert.Equal(("scence_2", "bg5"), (Get<SpriteRenderer>("scence").sprite.name, Get<AudioSource>("Main Camera").clip.name));
    }

    [Fact]
    public void A_choice_holds_taps_until_a_button_continues_on_its_branch()
    {
        // While a choice is on screen a tap adds no line; a button removes the choice and goes on
        // with its branch.
        Begin("main", ("对话数", 1), ("对话ID1", 106));
        Tap();
        Assert.Equal(("收下钥匙", "转身离开"), (Text("main/change/left/image/Text"), Text("main/change/right/image/Text")));
        int lines = Order.childCount;
        Tap();
        Assert.Equal(lines, Order.childCount);
        Click("main/change/right");
        Assert.Null(GameObject.Find("main/change"));
        Assert.Equal("你没有理会老人，独自离开了广场。", Said);
    }

    [Fact]
    public void A_recorded_clue_picks_jump_A_and_its_absence_jump_B()
    {
        // Taking the left option records clue 7, so three taps later the story shows the jump A
        // line. Starting at row 110 with no clue leads to jump B instead.
        Begin("main", ("对话数", 1), ("对话ID1", 107));
        Click("main/change/left");
        Assert.Equal(7, PlayerPrefs.GetInt("线索数值0"));
        Tap();
        Tap();
        Tap();
        Assert.Equal("你用钥匙打开了门，走进了森林。", Said);
        Begin("main", ("对话数", 1), ("对话ID1", 110));
        Tap();
        Tap();
        Assert.Equal("门打不开，你只好翻墙进了森林。", Said);
    }

    [Fact]
    public void Game_over_shows_an_ad_with_clue_3_clears_progress_and_starts_again_at_101()
    {
        // Console.Out is captured to see whether an ad message is printed: nothing at 0 blood on
        // row 104, but the message appears with level 3 and clue 3.
        TextWriter screen = Console.Out, log = new StringWriter();
        Console.SetOut(log);
        Begin("main", ("对话数", 1), ("对话ID1", 104), ("血量", 0));
        Tap();
        Assert.Equal("", log.ToString());
        Begin("main", ("对话数", 2), ("对话ID1", 106), ("对话ID2", 121), ("等级", 3), ("线索", 1), ("线索数值0", 3));
        Tap();
        Console.SetOut(screen);
        Assert.Contains("an ad was shown", log.ToString());
        // After the ad the save is cleared and the story starts again at its opening line with
        // level 1.
        Assert.Equal((1, "夜色笼罩着边境小镇，你从睡梦中醒来。", "1"), (Order.childCount, Said, Text("main/role/level")));
        Assert.False(PlayerPrefs.HasKey("对话数") || PlayerPrefs.HasKey("线索"));
    }

    [Fact]
    public void Starting_again_brings_back_the_lines_stats_and_clues()
    {
        Begin("main", ("等级", 2), ("经验", 5));
        // Six taps reach a choice. After the restart, all eight lines come back with level 2, 5 of
        // 45 experience, and clue 7 in Ui.clue.
        for (int i = 0; i < 6; i++) Tap();
        Click("main/change/left");
        Restart("main");
        Assert.Equal((8, "你收下了钥匙，钥匙微微发着光。"), (Order.childCount, Said));
        Assert.Equal(("2", "5/45"), (Text("main/role/level"), Text("main/role/power/num")));
        Assert.Contains(7, Ui.clue);
        Tap();
        Assert.Equal("你把钥匙放进了口袋。", Said);
    }

    [Fact]
    public void Menu_buttons_show_a_tip_delete_the_save_and_change_scene()
    {
        Begin("main", ("线索", 1), ("线索数值0", 7));
        Tap();
        Click("main/menu/show_tip");
        Assert.Equal("进度已保存", Text("UI/commond/tip"));
        Host.Run(1);
        Assert.Null(GameObject.Find("UI/commond/tip"));
        Click("main/menu/dele_key");
        Assert.False(PlayerPrefs.HasKey("对话数"));
        Assert.True(PlayerPrefs.HasKey("血量"));
        Click("main/menu/dele");
        Assert.False(PlayerPrefs.HasKey("血量"));
        // Ui.clue is static, so it is checked only after main is reloaded with the save deleted.
        Get<Ui>("main").to("main");
        Host.Run(1);
        Assert.DoesNotContain(7, Ui.clue);
        Click("main/menu/to");
        Assert.Equal("game", Host.scene);
    }
}
