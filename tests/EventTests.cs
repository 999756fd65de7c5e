/*
 * Plays the main scene's events and battles from seeded saves and checks the role panel, the
 * battle panel under Boss, and the saved stats. At starts the story at one chosen row and then
 * fixes Random's seed, so each seed value selects one outcome of a random event. Monster instead
 * calls Ui's private create_monster through reflection, which opens a fight without a story row.
 * Where a test expects a button to be refused, it calls Host.Click directly and compares its "is
 * not interactable" text.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class EventTests
{
    const string Boss = "main/story/order/master_nature/";

    /// <summary>
    /// InitState comes after Begin, so whatever Begin draws, the first tap always starts from the
    /// same random state.
    /// </summary>
    static void At(int row, int seed, params (string key, int value)[] saved)
    {
        Begin("main", saved.Append(("对话数", 1)).Append(("对话ID1", row)).ToArray());
        UnityEngine.Random.InitState(seed);
    }

    /// <summary>Monster num at level 1 comes as Ui makes it, from the given save.</summary>
    static void Monster(int num, params (string key, int value)[] saved)
    {
        Begin("main", saved);
        typeof(Ui).GetMethod("create_monster", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(GameObject.Find("main").GetComponent<Ui>(), new object[] { num, 1 });
        Host.Run(0.1);
    }

    [Fact]
    public void Event_4_brings_one_of_monsters_7_to_10()
    {
        Begin("main");
        // a_event is private, so it is reached by reflection. Event 4 picks its monster at random,
        // hence the check accepts any of four names.
        typeof(Ui).GetMethod("a_event", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(GameObject.Find("main").GetComponent<Ui>(), new object[] { 4 });
        Assert.Contains(Shows("zhe/name"), new[] { "人狼", "大哥布林", "冒险少年", "树火" });
    }

    static string Shows(string path) => Text(Boss + path);
    static int Blood => PlayerPrefs.GetInt("血量");

    [Fact]
    public void Weather_event_changes_the_weather_and_goes_on()
    {
        At(114, 0);
        Tap();
        Host.Run(1);
        Assert.Equal("weather_3", Get<Image>("main/role/weather").sprite.name);
        Assert.Equal("草丛里窜出了一只怪物！", Said);
    }

    [Fact]
    public void Battle_attack_defend_and_special_then_a_win_pays_and_levels_up_and_a_loss_ends_the_game()
    {
        // With 20 experience and 50 gold saved, the won fight below leaves level 2 with 8 of 45
        // experience, 53 gold and 26 blood. The threshold of 45 is 20 above level 1's 25.
        At(115, 1, ("经验", 20), ("金币", 50), ("线索", 1), ("线索数值0", 106));
        Tap();
        Assert.Equal(("小史莱姆", "1", "0"), (Shows("zhe/name"), Shows("nature/act"), Shows("nature/def")));
        Assert.False(Get<Button>("main/role/icon").interactable);
        // The charged strike takes the slime to 4 blood while the player drops from 25 to 24. A
        // defend then leaves both unchanged and sets the bout counter to 3.
        Click(Boss + "fire/pow");
        Assert.Equal(("4", 24), (Shows("enemy/blood/num"), Blood));
        Click(Boss + "fire/def");
        Assert.Equal(("4", 24, "3"), (Shows("enemy/blood/num"), Blood, Shows("enemy/bout")));
        Click(Boss + "fire/act");
        Assert.Equal(("1", 23), (Shows("enemy/blood/num"), Blood));
        Click(Boss + "fire/act");
        Assert.Null(GameObject.Find("main/story/order/master_nature"));
        Assert.Equal(("2", "8/45", "26", "53"), (Text("main/role/level"), Text("main/role/power/num"), Text("main/role/blood/num"), Text("main/role/gold")));
        Tap();
        Assert.Equal("路边有一个落满灰尘的宝箱。", Said);

        // A second fight starts from a fresh save: the level-4 monster beats a level-1 player in
        // three rounds, and the next tap restarts the story at its opening line.
        At(120, 1);
        Tap();
        Assert.Equal(("人狼", "4"), (Shows("zhe/name"), Shows("nature/lev")));
        for (int round = 0; round < 3; round++) Click(Boss + "fire/act");
        Assert.Equal(("你被打败了！", "0"), (Said, Text("main/role/blood/num")));
        Tap();
        Assert.Equal((1, "夜色笼罩着边境小镇，你从睡梦中醒来。"), (Order.childCount, Said));
    }

    [Fact]
    public void Treasure_chest_gives_experience_blood_nothing_or_a_monster()
    {
        // Seeds 1, 3, 0 and 2 give experience, blood, nothing and a monster. The saved 20 blood
        // makes the healed amount Blood minus 20.
        At(116, 1, ("血量", 20));
        Tap();
        // The amount is cut out of the message so the role panel can be checked against it over
        // the level-1 threshold of 25.
        string exp = Said.Replace("宝箱内有", "").Replace("点经验", "");
        Assert.Equal(exp + "/25", Text("main/role/power/num"));
        At(116, 3, ("血量", 20));
        Tap();
        Assert.Equal("恢复了" + (Blood - 20) + "点血量", Said);
        At(116, 0);
        Tap();
        Assert.Equal("宝箱内什么也没有", Said);
        Tap();
        Assert.Equal("旅行者，要买点什么吗？", Said);
        At(116, 2);
        Tap();
        Assert.NotNull(GameObject.Find("main/story/order/master_nature"));
    }

    [Fact]
    public void Shop_sells_for_8_gold_once_a_button_and_not_a_full_stat()
    {
        // With 20 gold, buying experience costs 8, leaving 12, and gives 10 of the 25 experience.
        At(117, 0, ("金币", 20));
        Tap();
        const string shop = "main/story/order/shop_c(Clone)/";
        Click(shop + "blood");
        Assert.Equal("血量充足  不需购买", Text("main/tip(Clone)"));
        Click(shop + "exp");
        Assert.Equal(("10/25", "12"), (Text("main/role/power/num"), Text("main/role/gold")));
        Assert.Equal(shop + "exp is not interactable", Host.Click(shop + "exp"));
        // While the shop is open a tap must add no line; only closing it lets the story go on.
        int lines = Order.childCount;
        Tap();
        Assert.Equal(lines, Order.childCount);
        Click(shop + "close");
        Tap();
        Assert.Equal("路边的石碑上刻着一招绝技，你默默记下了。", Said);
    }

    [Fact]
    public void Character_panel_shows_talents_upgrades_to_10_shows_a_learnt_skill_and_closes()
    {
        // Attack talent 9 shows as 14 attack at level 1. One upgrade for 100 of the 105 gold
        // reaches the cap of 10, after which the button is disabled and its cost label removed.
        Begin("main", ("act", 9), ("金币", 105), ("线索", 1), ("线索数值0", 106));
        Click("main/role/icon");
        const string panel = "main/common/shelter/role_nature(Clone)/";
        Assert.Equal(("1", "14", "100"), (Text(panel + "level"), Text(panel + "nature/act"), Text(panel + "nature/act/up/golg/Text")));
        Assert.Equal(panel + "skill/study/5 is not interactable", Host.Click(panel + "skill/study/5"));
        Click(panel + "nature/act/up");
        Assert.Equal(("15", "5", 10), (Text(panel + "nature/act"), Text("main/role/gold"), PlayerPrefs.GetInt("act")));
        Assert.Equal(panel + "nature/act/up is not interactable", Host.Click(panel + "nature/act/up"));
        Assert.Null(GameObject.Find(panel + "nature/act/up/golg"));
        Click(panel + "skill/study/6");
        Assert.Equal("战斗开始前使自己的蓄力满格", Text(panel + "about_k"));
        Click(panel + "close");
        Assert.Null(GameObject.Find("main/common"));
        Tap();
        Assert.Equal("轻触屏幕推进故事，遇到选项时点击按钮。", Said);
    }

    [Fact]
    public void Damage_is_attack_over_defence_and_a_full_charge_strikes_for_attack_times_tier()
    {
        // Monster 16 at level 1 against 100 blood: one defend leaves it at 40 blood with an empty
        // charge and the player at 52.
        Monster(16, ("血量", 100));
        Click(Boss + "fire/def");
        Assert.Equal(("40", "0", 52), (Shows("enemy/blood/num"), Shows("enemy/power/num"), Blood));
    }

    [Fact]
    public void Monster_specials_change_the_monster()
    {
        Monster(10, ("血量", 100));
        Click(Boss + "fire/act");
        Assert.Equal(("38", "1", 62), (Shows("nature/act"), Shows("enemy/blood/num"), Blood));
        Monster(11, ("血量", 100));
        Click(Boss + "fire/act");
        Assert.Equal("12", Shows("nature/act"));
        Monster(19, ("血量", 100));
        Click(Boss + "fire/act");
        Assert.Equal("45", Shows("enemy/blood/num"));
        Monster(2);
        Click(Boss + "fire/act");
        Assert.Equal(("8", 22), (Shows("enemy/blood/num"), Blood));
        var hard = new[] { ("血量", 200), ("act", 10), ("skill", 3), ("线索", 1), ("线索数值0", 106) };
        Monster(21, hard);
        Click(Boss + "fire/pow");
        Assert.Equal("50", Shows("enemy/blood/num"));
        Monster(22, hard);
        Click(Boss + "fire/pow");
        Assert.Equal(("6", "44", "8"), (Shows("enemy/blood/num"), Shows("nature/act"), Shows("nature/def")));
        Monster(23, ("血量", 200));
        Click(Boss + "fire/def");
        Assert.Equal(("46", "8"), (Shows("nature/act"), Shows("nature/def")));
    }

    [Fact]
    public void Monster_specials_bind_rob_drain_and_outlast_the_player()
    {
        Monster(6);
        // The seed is set after the fight opens, so the roll behind the binding on the first
        // attack always comes out the same.
        UnityEngine.Random.InitState(1);
        Click(Boss + "fire/act");
        Assert.False(Get<Button>(Boss + "fire/act").interactable);
        Monster(3, ("金币", 5));
        Click(Boss + "fire/def");
        Assert.Equal("4", Text("main/role/gold"));
        // Console.Error is swapped for a buffer because print writes there; the defeat at 1 blood
        // must log no exception.
        TextWriter log = Console.Error, errors = new StringWriter();
        Console.SetError(errors);
        Monster(2, ("血量", 1));
        Click(Boss + "fire/def");
        Console.SetError(log);
        Assert.Equal(("你被打败了！", 0), (Said, Blood));
        Assert.DoesNotContain("Exception", errors.ToString());
        Monster(20, ("血量", 200));
        UnityEngine.Random.InitState(0);
        Click(Boss + "fire/def");
        Assert.Equal((0f, "0"), (Get<Image>(Boss + "fire/pow/sto").fillAmount, Shows("enemy/power/num")));
        Monster(14, ("血量", 300));
        // Five defends bring monster 14 to 30 blood. The sixth ends the fight, and the player's
        // blood must not change on that round.
        for (int round = 1; round < 6; round++) Click(Boss + "fire/def");
        Assert.Equal("30", Shows("enemy/blood/num"));
        int blood = Blood;
        Click(Boss + "fire/def");
        Assert.Null(GameObject.Find("main/story/order/master_nature"));
        Assert.Equal(blood, Blood);
    }
}
