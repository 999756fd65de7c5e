/*
 * Checks the player's stat formulas in role and the monster table in enemy against fixed values.
 * Stats starts the loading scene with level and talent values saved, and role's static methods are
 * then called with no arguments.
 */
using UnityEngine;
using Xunit;

public class RulesTests
{
    static void Stats(int level, int act, int def, int blood)
    {
        Play.Begin("loading", ("等级", level), ("act", act), ("def", def), ("blood", blood));
    }

    [Fact]
    public void Player_formulas_follow_level_and_talents()
    {
        Stats(1, 0, 0, 0);
        // Expected experience rises by 20 per level across these cases: 25 at level 1, 125 at 6,
        // 145 at 7 and 245 at 12.
        Assert.Equal((25, 25, 3, 1), (role.role_blood(), role.role_exp(), role.role_act(), role.role_def()));
        Stats(6, 3, 0, 2);
        Assert.Equal((34, 125, 13, 4), (role.role_blood(), role.role_exp(), role.role_act(), role.role_def()));
        Stats(7, 3, 2, 0);
        Assert.Equal((28, 145, 13, 8), (role.role_blood(), role.role_exp(), role.role_act(), role.role_def()));
        Stats(12, 6, 1, 0);
        Assert.Equal((31, 245, 29, 9), (role.role_blood(), role.role_exp(), role.role_act(), role.role_def()));
    }

    [Fact]
    public void Monster_stats_follow_number_level_and_tier()
    {
        enemy e = new enemy();
        // nature takes the monster number and then its level. In these cases the grade runs from D
        // at level 1 through C at 8 and B at 10 to A at 12.
        e.nature(7, 10);
        Assert.Equal(("人狼", 16, 7, 35, "B", "真伤"), (e.name, e._act, e.Defense, e._blood, e.Grade, e.Special));
        e.nature(1, 1);
        Assert.Equal((1, 0, 10, "D", 20, 0), (e._act, e.Defense, e._blood, e.Grade, e.Agility, e._pow));
        e.nature(12, 8);
        Assert.Equal((16, 6, 38, "C"), (e._act, e.Defense, e._blood, e.Grade));
        e.nature(23, 12);
        Assert.Equal((39, 16, 74, "A", 50), (e._act, e.Defense, e._blood, e.Grade, e._pow));
    }
}
