/*
 * Holds one monster's stats and fills them from a monster number and a level. nature first sets
 * fixed traits for numbers 1 to 23: tier, name, Agility, starting _pow, Special and a rich-text
 * Description. It then derives attack, defence and _blood from the level, the tier and the number
 * itself, and turns the tier into a letter grade. The class is a plain object rather than a
 * MonoBehaviour, so it is created with new and then given its stats through nature.
 */
using UnityEngine;
public class enemy
{
    public string name;//怪物名称
    public int _act;//怪物攻击力
    public int Defense;//怪物防御力
    /// <summary>
    /// Fixed per monster in nature, between 15 and 25 in the table, and never scaled by level.
    /// </summary>
    public int Agility;//怪物最大血量
    public int Level;//怪物等级
    /// <summary>
    /// One of D, C, B, A or S, chosen from Tier. It is left unchanged when Tier falls outside 1 to
    /// 5.
    /// </summary>
    public string Grade;//怪物稀有度
    /// <summary>
    /// A short ability keyword that several monsters can share. The strength appears only in
    /// Description: 吸血 takes 1 point for monster 2 and 2 points for monster 12.
    /// </summary>
    public string Special;//怪物特殊
    public int _blood;//战斗掉血
    /// <summary>
    /// Starting value set per monster, always 0, 20, 30, 50 or 100 in the table.
    /// </summary>
    public int _pow;//怪物能量
    /// <summary>
    /// Contains Unity rich-text &lt;color&gt; and &lt;i&gt; tags, which render only in a text
    /// component that has rich text enabled.
    /// </summary>
    public string Description;//怪物的描述
    /// <summary>
    /// Is 1 to 4 in nature's table. It multiplies every level term below and picks Grade.
    /// </summary>
    public int Tier;//用于调整怪物属性
    //怪的属性随等级变化                                                                                 
    public void nature(int num,int _l)
    {
        // num selects the monster. A num outside 1 to 23 sets none of these fields, so Tier keeps
        // its earlier value (0 on a new object) and the formulas after the switch then depend on
        // num alone.
        switch (num)
        {
            // Each case sets only identity and fixed traits; everything that scales with level is
            // computed after the switch.
            case 1:
                Tier = 1;
                name = "小史莱姆";
                Agility = 20;
                _pow = 0;
                Special = "无";
                Description = "史莱姆是最低级的魔物，可即便是弱小也有自己的生存之道。<color=#f0ff02><i>特殊：无</i></color>";
                break;
            case 2:
                Tier = 1;
                name = "吸血蝙蝠";
                Agility = 20;
                _pow = 0;
                Special = "吸血";
                Description = "吸血蝙蝠是生活在冰冷溶洞中的魔物，体型微小和麻雀差不多大，但是成群活动时会造成灾害。<color=#f0ff02><i>特殊：回合开始前玩家会被吸食1点血，并恢复自身1点血</i></color>";
                break;
            case 3:
                Tier = 1;
                name = "小哥布林";
                Agility = 18;
                _pow = 0;
                Special = "偷钱";
                Description = "哥布林是弱小的魔物，也正是因为弱小所以才需要聚集在一起。最喜欢的东西是水晶。<color=#f0ff02><i>特殊：回合开始前玩家会损失一颗水晶</i></color>";
                break;
            case 4:
                Tier = 1;
                name = "骷髅战士";
                Agility = 25;
                _pow = 0;
                Special = "无";
                Description = "在战场上倒下的人，只要没有失去意志就可以再次地站起来，即便是只剩下了骨头也要把眼前的敌人打倒。<color=#f0ff02><i>特殊：无</i></color>";
                break;
            case 5:
                Tier = 2;
                name = "邪恶史莱姆";
                Agility = 20;
                _pow = 0;
                Special = "回避";
                Description = "史莱姆可以相互地吞噬，当吞噬的数量超过某个值时它们就可以进化成邪恶史莱姆。<color=#f0ff02><i>特殊：拥有25%概率回避所有攻击</i></color>";
                break;
            case 6:
                Tier = 2;
                name = "懒散蜘蛛";
                Agility = 15;
                _pow = 0;
                Special = "束缚";
                Description = "想要打倒敌人的话不一定要自己亲自动手，结好网之后猎物就可以自己送上门了。<color=#f0ff02><i>特殊：每回合拥有30%的概率禁止玩家发起进攻</i></color>";
                break;
            case 7:
                Tier = 3;
                name = "人狼";
                Agility = 25;
                _pow = 0;
                Special = "真伤";
                Description = "狼人族生活在北方的冰原，但是不知道什么原因最近开始成群结队的南下。<color=#f0ff02><i>特殊：无视玩家的防御，直接造成真伤</i></color>";
                break;
            case 8:
                Tier = 2;
                name = "大哥布林";
                Agility = 20;
                _pow = 0;
                Special = "偷钱";
                Description = "大哥布林的强大不在于力量而是智慧，或者说是狡猾，统领这一群小哥布林的大哥布林是强大的威胁。<color=#f0ff02><i>特殊：回合开始前玩家会损失两颗水晶</i></color>";
                break;
            case 9:
                Tier = 2;
                name = "冒险少年";
                Agility = 20;
                _pow = 20;
                Special = "无";
                Description = "在迷宫冒险的少年，似乎在寻找着什么东西。<color=#f0ff02><i>特殊：无</i></color>";
                break;
            case 10:
                Tier = 2;
                name = "树火";
                Agility = 25;
                _pow = 0;
                Special = "自爆";
                Description = "树火平时是温顺的存在，但自己的地盘收到威胁时就会发出巨大的敌意。<color=#f0ff02><i>特殊：缩减生命以此增加攻击力</i></color>";
                break;
            case 11:
                Tier = 3;
                name = "骷髅将军";
                Agility = 25;
                _pow = 50;
                Special = "不屈";
                Description = "被赐予衣服是一种荣耀，我将带着这份荣耀继续征战。<color=#f0ff02><i>特殊：每回合过后攻击力加1</i></color>";
                break;
            case 12:
                Tier = 2;
                name = "血牙蝙蝠";
                Agility = 25;
                _pow = 0;
                Special = "吸血";
                Description = "血牙蝙蝠和吸血蝙蝠一样都喜欢生活在冰冷的溶洞中，但是血牙蝙蝠的个头大得多，而且拥有一对像是匕首一样的牙齿。<color=#f0ff02><i>特殊：回合开始前玩家会被吸食2点血，并恢复自身2点血</i></color>";
                break;
            case 13:
                Tier = 2;
                name = "食肉花";
                Agility = 20;
                _pow = 50;
                Special = "无";
                Description = "我以为束缚了你就能把你捕获，我以为吞噬了你就能永远地获得你。但，我错了。。。<color=#f0ff02><i>特殊：无</i></color>";
                break;
            case 14:
                Tier = 3;
                name = "肌肉石头";
                Agility = 18;
                _pow = 50;
                Special = "忍耐";
                Description = "破碎并不会真正地死亡，只要沙子还在就能重新凝聚成石头。<color=#f0ff02><i>特殊：在5回合内所有的攻击无效，5回合后自动死亡</i></color>";
                break;
            case 15:
                Tier = 3;
                name = "人蛇少女";
                Agility = 20;
                _pow = 30;
                Special = "魅惑";
                Description = "拥有美丽的外表，不一定拥有美丽的心灵，在人蛇族的圣地被毁灭之后，她们无比地憎恨人类。<color=#f0ff02><i>特殊：使玩家的攻击力减少1/3</i></color>";
                break;
            case 16:
                Tier = 3;
                name = "人狼队长";
                Agility = 25;
                _pow = 100;
                Special = "真伤";
                // _pow is 100 here, as the description's full energy at the start of a round
                // requires.
                Description = "人狼队长比普通人狼更加的拥有智慧，而且有些还能使用魔法进行攻击。<color=#f0ff02><i>特殊：无视玩家的防御，直接造成真伤，回合开启前就拥有100%能量</i></color>";
                break;
            case 17:
                Tier = 4;
                name = "不屈的骑士";
                Agility = 25;
                _pow = 0;
                Special = "不屈";
                Description = "效忠于国王的荣誉不允许他们倒下，持久地战斗只会使他们越加的强大。<color=#f0ff02><i>特殊：每回合过后攻击力加1</i></color>";
                break;
            case 18:
                Tier = 4;
                name = "人蛇长老";
                Agility = 20;
                _pow = 30;
                Special = "魅惑";
                Description = "并不是因为头上的蛇多才成为长老，但是成为长老后很多蛇就莫名其妙地跑到了头上。<color=#f0ff02><i>特殊：使玩家的攻击力减半</i></color>";
                break;
            case 19:
                Tier = 4;
                name = "森林妖精";
                Agility = 25;
                _pow = 100;
                Special = "祝福";
                Description = "森林爱好和平，但人类不是，人类只是在掠夺森林里的一切！<color=#f0ff02><i>特殊：每回合恢复自身5点血量</i></color>";
                break;
            case 20:
                Tier = 4;
                name = "老贤者";
                Agility = 25;
                _pow = 100;
                Special = "贤能";
                Description = "我曾经也怀着拯救苍生的愿望开始旅途，但是这样的苍生并不值得我为它付出自己的生命。<color=#f0ff02><i>特殊：每回合拥有50%的概率偷取玩家1格能量给自己使用</i></color>";
                break;
            case 21:
                Tier = 4;
                name = "亡灵王";
                Agility = 20;
                _pow = 20;
                Special = "不死";
                Description = "你有看到我遗失的心吗？没看到也没关系，把你的心给我就可以。<color=#f0ff02><i>特殊：在自己的回合，当生命低于20%时会恢复全部的血量</i></color>";
                break;
            case 22:
                Tier = 4;
                name = "万年龙";
                Agility = 20;
                _pow = 20;
                Special = "龙威";
                Description = "当你拥有了很长很长的时间以后，你会发现所有的对与错都是没有意义的，一切都是沙土。<color=#f0ff02><i>特殊：当血量低于50%时，攻击力和防御力增加100%</i></color>";
                break;
            case 23:
                Tier = 4;
                name = "永恒国王";
                Agility = 20;
                _pow = 50;
                Special = "王权";
                Description = "权力是一种毒药，当你拥有它了以后你就会想办法一直拥有它！<color=#f0ff02><i>特殊：当能量超过50%时，攻击力和防御力增加100%</i></color>";
                break;
        }

        // Integer division makes level count in steps, so attack gains Tier for every 3 levels.
        // Example: monster 7 (Tier 3) at level 10 gives _act = (10/3)*3 + 7 = 9 + 7 = 16.
        _act = (_l/3)*Tier + num;
        // Same example: Defense = (10/4)*3 + 7/5 = 6 + 1 = 7. Monsters 1 to 4 get no bonus from
        // num, and levels 1 to 3 add nothing.
        Defense = (_l/4)*Tier + num/5;
        Level = _l;
        // Same example: _blood = (10/2)*3 + (7/5)*10 + 10 = 15 + 10 + 10 = 35. Every monster has
        // at least 10, and each block of five monster numbers adds another 10.
        _blood = (_l/2)*Tier + ((num/5)*10) + 10;
        // Monster 7 in the example has Tier 3 and therefore gets grade B.
        switch (Tier)
        {
            case 1:
                Grade = "D";
                break;
            case 2:
                Grade = "C";
                break;
            case 3:
                Grade = "B";
                break;
            case 4:
                Grade = "A";
                break;
            case 5:
                Grade = "S";
                break;
        }
    }
    public void skill_m(string _spe)
    {
        switch (_spe)
        {
            case "无":
                break;
            case "吸血":
                break;
            case "偷钱":
                break;
            case "耐性":
                break;
            case "束缚":
                break;
            case "自爆":
                break;
            case "真伤":
                break;
            case "忍耐":
                break;
            case "魅惑":
                break;
            case "不屈":
                break;
            case "祝福":
                break;
            case "贤能":
                break;
            case "不死":
                break;
            case "龙威":
                break;
            case "王权":
                break;
        }
    }
}
