/*
 * Runs a turn-based fight between the player and one monster, plus talent upgrades, a small shop
 * and talent tooltips, all from one MonoBehaviour that finds its UI by hierarchy path. master_num
 * loads the monster's stats into fields. Each turn, act_m works out the player's attack and
 * defence and locks input. ani_over_role then applies the player's hit, the monster's special
 * ability and the monster's counterattack. ani_over_master checks for defeat, advances the round
 * and unlocks input. Player blood, gold, experience, level and talent levels live in PlayerPrefs,
 * while monster state lives only in this object's fields.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class commond : MonoBehaviour {
    //角色 我方数值
    int role_act, role_def;
    /// <summary>
    /// Charge counter; at 6 or more, ani_over_master enables the power button. Defending and clue
    /// 101 can push it past 6.
    /// </summary>
    int role_pow;
    //怪物 对手数值
    int m_act, m_def, m_rar;
    int m_level;
    int m_num;
    /// <summary>
    /// Current monster blood. m_re_b keeps the starting value as the maximum, so bars show m_blood
    /// / m_re_b.
    /// </summary>
    int m_blood;
    /// <summary>
    /// Monster charge gauge on a 0–100 scale; it gains m_for each turn and fires the strong attack
    /// on reaching 100.
    /// </summary>
    int m_pow;
    /// <summary>
    /// Static, so every instance shares it, and each master_num call overwrites it.
    /// </summary>
    static int m_for;
    string m_spe;
    int m_re_b;
    /// <summary>
    /// True while the panel waits for the player's action. act_m clears it and ani_over_master sets
    /// it again, so repeated clicks mid-turn are ignored.
    /// </summary>
    bool if_round = true;
    /// <summary>
    /// Starts at 1 and rises once per completed exchange. Abilities and clues scale with it.
    /// </summary>
    int _round = 1;

    void Start () {                                                                 // 游戏组件初始化
    }

    public void hide_object(string _d) {                                                // 隐藏某个组件
        GameObject.Find(_d).gameObject.SetActive(false);
    }

    public void close_object() {                                                        // 关闭对话框
        // Raises the story-change flag and re-enables the role icon before the panel destroys
        // itself.
        c_story();
        open_button("main/role/icon");

        Destroy(this.gameObject);
    }

    public void close_button(string _d) {                                               // 关闭按钮
        GameObject.Find(_d).GetComponent<Button>().interactable = false;
    }

    public void open_button(string _d) {                                                // 开启按钮
        GameObject.Find(_d).GetComponent<Button>().interactable = true;
    }

    public void c_story() {                                                             // 切换剧情状态

        Ui.if_change = true;
    }

    /// <summary>
    /// Must run before the first act_m, because every battle calculation reads the fields set here.
    /// </summary>
    public void master_num (int _num, int _l) {                                         // 随机读取怪物信息
        enemy _e = new enemy();
        _e.nature(_num, _l);
        
        m_act = _e._act;
        m_def = _e.Defense;
        m_rar = _e.Tier;

        m_num = _num;
        m_level = _l;
        m_blood = _e._blood;
        m_pow = _e._pow;
        m_for = _e.Agility;
        m_spe = _e.Special;

        // The starting blood becomes the fixed maximum used for bar ratios and for the 不死, 龙威 and
        // 吸血 thresholds.
        m_re_b = _e._blood;
    }

    /// <summary>
    /// Finds the bar under this panel (transform.Find). show_r_b_p searches the whole scene instead
    /// (GameObject.Find).
    /// </summary>
    public void show_m_b_p (string _w,int m,int r) {                                    // 怪物数值显示
        transform.Find(_w + "/num").GetComponent<Text>().text = m.ToString();
        transform.Find(_w).GetComponent<Image>().fillAmount = (float)m / r;
    }

    public void show_r_b_p (string _w, int m, int r) {                                  // 角色数值显示
        GameObject.Find(_w + "/num").GetComponent<Text>().text = m.ToString();
        GameObject.Find(_w).GetComponent<Image>().fillAmount = (float)m / r;
    }

    /// <summary>
    /// Runs once per turn, after the player's hit and before the monster's charge and attack, keyed
    /// on the monster's special string. Unknown strings do nothing.
    /// </summary>
    void master_skill (string _s) {                                                     // 战斗回合 怪物特殊技能发动

        switch (_s) {
            case "回避":
                // Random.Range with ints excludes the maximum, so this picks 0–3: a 1 in 4 chance.
                if (Random.Range(0,4) == 0) {
                    role_act = 0;
                }
                break;

            case "束缚":
                // Picks 1–3, and only 1 passes, so the act button is disabled with a 1 in 3 chance
                // and re-enabled otherwise.
                if (Random.Range(1,4) < 2) {
                    transform.Find("fire/act").GetComponent<Button>().interactable = false;
                }
                else {
                    transform.Find("fire/act").GetComponent<Button>().interactable = true;
                }
                break;

            case "偷钱":
                // Takes m_rar gold, floored at zero rather than going negative.
                if (PlayerPrefs.GetInt ("金币", 0) < m_rar) {
                    PlayerPrefs.SetInt("金币", 0);
                }
                else {
                    PlayerPrefs.SetInt("金币", PlayerPrefs.GetInt ("金币", 0) - m_rar);
                }
                GameObject.Find("main/role/gold").GetComponent<Text>().text = PlayerPrefs.GetInt ("金币", 0).ToString();
                break;

            case "自爆":
                // Turns all blood but 1 into attack. For example, blood 30 and attack 5 become
                // blood 1 and attack 34.
                m_act += (m_blood - 1);
                m_blood = 1;
                transform.Find("nature/act").GetComponent<Text>().text = m_act.ToString();
                show_m_b_p("enemy/blood", m_blood, m_re_b);
                break;

            case "忍耐":
                role_act = 0;
                // The round counter reaches 6 after five completed exchanges. At that point the
                // monster drops to zero blood and the battle is won.
                if (_round == 6) {
                    m_blood = 0;
                    show_m_b_p("enemy/blood", m_blood, m_re_b);
                    fire_over(true);
                }
                break;

            case "真伤":
                // Zeroing defence makes this turn's counterattack in ani_over_role ignore the
                // player's defence.
                role_def = 0;
                break;

            case "魅惑":
                role_act /= 2;
                break;

            case "不屈":
                // Adds the round number each turn, so the gain accumulates. Starting from 5,
                // rounds 1, 2 and 3 give 6, 8 and 11.
                m_act += _round;
                transform.Find("nature/act").GetComponent<Text>().text = m_act.ToString();
                break;

            case "祝福":
                m_blood += 5;
                show_m_b_p("enemy/blood", m_blood, m_re_b);
                break;

            case "贤能":
                // A 1 in 2 chance to move one charge from the player and add 20 to the monster's
                // gauge.
                if (Random.Range(0,2) == 1) {
                    role_pow--;
                    m_pow += 20;
                    transform.Find("fire/pow/sto").GetComponent<Image>().fillAmount = (float)role_pow / 6;
                    show_m_b_p("enemy/power", m_pow, 100);
                }
                break;

            case "不死":
                // Under 20% of maximum, blood refills completely. With a maximum of 50, blood 9
                // gives 0.18 and jumps back to 50.
                if ((float)m_blood / m_re_b < 0.2f) {
                    m_blood = m_re_b;
                    show_m_b_p("enemy/blood", m_blood, m_re_b);
                }
                break;

            case "龙威":
                // Checked every turn, so the doubling repeats while the monster stays below half
                // blood: 4 attack becomes 8, then 16.
                if ((float)m_blood / m_re_b < 0.5f) {
                    m_act *= 2;
                    m_def *= 2;
                    transform.Find("nature/act").GetComponent<Text>().text = m_act.ToString();
                    transform.Find("nature/def").GetComponent<Text>().text = m_def.ToString();
                }
                break;

            case "王权":
                // Compares the gauge before this turn's gain is added. The doubling also repeats
                // each turn the gauge stays at 50 or more.
                if (m_pow >= 50) {
                    m_act *= 2;
                    m_def *= 2;
                    transform.Find("nature/act").GetComponent<Text>().text = m_act.ToString();
                    transform.Find("nature/def").GetComponent<Text>().text = m_def.ToString();  
                }
                break;

            case "吸血":
                // Drains m_rar from the player, floored at 0, and heals the monster by the same
                // amount, capped at its maximum.
                PlayerPrefs.SetInt("血量", PlayerPrefs.GetInt("血量", 0) - m_rar);
                if (PlayerPrefs.GetInt("血量", 0) < 0) {
                    PlayerPrefs.SetInt("血量", 0);
                }
                m_blood += m_rar;
                if (m_blood > m_re_b) {
                    m_blood = m_re_b;
                }
                show_m_b_p("enemy/blood", m_blood, m_re_b);
                show_r_b_p("main/role/blood", PlayerPrefs.GetInt ("血量", 0), role.role_blood());
                if (PlayerPrefs.GetInt ("血量", 0) == 0) {
                    show_r_b_p("main/role/blood", PlayerPrefs.GetInt ("血量", 0), role.role_blood());
                    fire_over(false);
                }
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// The player's action for one turn. It fills the role fields that ani_over_role later reads.
    /// </summary>
    public void act_m(string _s) {                                                      // 点击行动键  角色数值计算  特殊技能发动

        if (if_round) {
            // An enabled power button means full charge was reached last turn, so the counter is
            // reset to exactly 6.
            if (transform.Find("fire/pow").GetComponent<Button>().interactable) {       // 进入自己回合 重置蓄力完全状态
                role_pow = 6;
            }
            role_num();

            switch (_s) {                                                                   // 三个攻防技能

                case "进攻":
                    role_def = 0;
                    new_frefab("main","role_skill1").transform.position = transform.Find("icon").transform.position;
                    break;
                case "防守":
                    new_frefab("main","def");
                    role_act = 0;
                    role_pow ++ ;
                    break;

                case "绝技":
                    new_frefab("main","role_skill2").transform.position = transform.Find("icon").transform.position;
                    // The multiplier grows with the skill talent level. Skill 6 gives 6/3 + 6/5 +
                    // 2 = 5, so attack is multiplied by 5. The charge is then spent.
                    role_act *= (PlayerPrefs.GetInt ("skill",0) / 3 + PlayerPrefs.GetInt ("skill",0) / 5 + 2);
                    role_pow = 0;
                    role_def = 0;
                    break;

                default:
                    break;
            }
            if (Ui.clue.Contains (101)) {
                role_pow ++;
            }
            if_round = false;
        }
    }

    /// <summary>
    /// Damage counts only the part of the attack above monster defence. Attack 12 against defence 5
    /// removes 7 blood, and an attack at or below defence does nothing.
    /// </summary>
    public void ani_over_role() {                                                       // 角色動畫播放完結后關閉動畫，計算并顯示數值
        int num = role_act - m_def;
        if (num > 0) {
            m_blood -= num;
        }
        if (m_blood <= 0) {
            m_blood = 0;
            show_m_b_p("enemy/blood", m_blood, m_re_b);
            fire_over(true);
            return;
        }
        show_m_b_p("enemy/blood", m_blood, m_re_b);                                         // 顯示怪物血量

        master_skill(m_spe);                                                                // 特殊技能執行
        // 忍耐 and 吸血 can end the battle themselves, and then the monster takes no turn.
        if (m_blood == 0 || PlayerPrefs.GetInt("血量", 0) == 0) {
            return;
        }

        int damage;
 
        // The gauge only gains charge when the battle continues past the special ability.
        m_pow += m_for;                                                                     // 蓄力格數增加

        show_m_b_p("enemy/power", m_pow, 100);

        if (m_pow >= 100) {
            m_pow = 0;
            show_m_b_p("enemy/power", m_pow, 100);
            new_frefab("main","master_skill2").transform.localPosition = GameObject.Find("main/role").transform.localPosition;
            // The full-gauge attack multiplies attack by rarity. Attack 6, rarity 3 and player
            // defence 4 deal 14 damage, against 2 for a normal hit.
            damage = m_act * m_rar - role_def;
        }
        else {
            new_frefab("main","master_skill1").transform.localPosition = GameObject.Find("main/role").transform.localPosition;
            damage = m_act - role_def;
        }
        if (damage > 0) {
            // Blood can go negative here. ani_over_master clamps it to 0 and decides defeat.
            PlayerPrefs.SetInt("血量", PlayerPrefs.GetInt("血量", 0) - damage);
        }

    }

    /// <summary>
    /// Finishes the exchange. It either ends the battle in defeat or advances the round and hands
    /// control back to act_m.
    /// </summary>
    public void ani_over_master() {                                                     // 怪物動畫播放完后執行      判斷角色數值  回合數變化

        if (PlayerPrefs.GetInt("血量", 0) <= 0) {
            PlayerPrefs.SetInt("血量", 0);
            show_r_b_p("main/role/blood", PlayerPrefs.GetInt("血量", 0), role.role_blood());
            fire_over(false);
            return;
        }
        _round ++;
        
        transform.Find("enemy/bout").GetComponent<Text>().text = _round.ToString();

        if (role_pow >= 6) {                                                                // 蓄力完毕 開啟按鈕
            transform.Find("fire/pow").GetComponent<Button>().interactable = true;
        }
        else {
            // Below full charge, the bar shows role_pow out of 6 and the power button stays
            // disabled.
            transform.Find("fire/pow/sto").GetComponent<Image>().fillAmount = (float)role_pow / 6;
            transform.Find("fire/pow").GetComponent<Button>().interactable = false;
        }


        if (Ui.clue.Contains (104)) {
            // Clue 104 regenerates 1 blood per round up to level + blood talent × 3 + 20. Level 4
            // with blood talent 2 caps at 30.
            if (PlayerPrefs.GetInt("血量", 0) < PlayerPrefs.GetInt("等级", 1) + PlayerPrefs.GetInt("blood", 0) * 3 + 20) {
                PlayerPrefs.SetInt("血量", PlayerPrefs.GetInt("血量", 0) + 1);
            }
        }

        show_r_b_p("main/role/blood", PlayerPrefs.GetInt("血量", 0), role.role_blood());

        if_round = true;
    }

    public void ani_win () {                                                               // 判断胜利后显示相关信息

        GameObject.Find("main/role/gold").GetComponent<Text>().text = PlayerPrefs.GetInt("金币", 0).ToString();
        // Experience reward. Integer division makes the level term step every 5 levels: rarity 2
        // at level 12 gives 10 + 20 + 8 = 38.
        PlayerPrefs.SetInt("经验", PlayerPrefs.GetInt("经验", 0) + m_rar * 5 + m_level / 5 * 10 + 8);

        exp_count();

        transform.root.GetComponent<Ui>()._event = 0;

        close_object();
    }

    /// <summary>
    /// Levels up at most once per call, carrying over the surplus. Extra experience beyond the next
    /// threshold stays stored until a later call. A level-up also refills blood to the new maximum.
    /// </summary>
    void exp_count () {                                                                 // 角色经验货币技能发生改变，同时数据改变
        int exp = PlayerPrefs.GetInt("经验", 0) - role.role_exp();
        if (exp >= 0) {
            PlayerPrefs.SetInt("等级", PlayerPrefs.GetInt("等级", 1) + 1);
            PlayerPrefs.SetInt("经验", exp);
            GameObject.Find("main/role/level").GetComponent<Text>().text = PlayerPrefs.GetInt("等级", 1).ToString();
            PlayerPrefs.SetInt("血量", role.role_blood());
            GameObject.Find("main/role/blood/num").GetComponent<Text>().text = PlayerPrefs.GetInt("血量", 0).ToString();
            GameObject.Find("main/role/blood").GetComponent<Image>().fillAmount = 1f;
        }
        GameObject.Find("main/role/power/num").GetComponent<Text>().text = PlayerPrefs.GetInt("经验", 0) + "/" + role.role_exp();
        GameObject.Find("main/role/power").GetComponent<Image>().fillAmount = (float)PlayerPrefs.GetInt("经验", 0) / role.role_exp();
    }

    public void ani_lose () {                                                           // 战斗失败
        new_frefab("main/story/order", "word_3").transform.Find("di/say").GetComponent<Text>().text = "你被打败了！";
        close_object();
    }

    /// <summary>
    /// Starts from the base stats each turn, so changes made during a turn don't carry over. Clues
    /// 102 and 103 add the round number, and clue 105 adds the current charge.
    /// </summary>
    void role_num () {                                                                  // 战斗过程中被技能影响，使角色数值 ±
 
        role_act = role.role_act();
        role_def = role.role_def();

        if (Ui.clue.Contains(102)) {
            role_act += _round;
        }
        if (Ui.clue.Contains(105)) {
            role_act += role_pow;
        }
        if (Ui.clue.Contains(103)) {
            role_def += _round;
        }
    }

    void fire_over (bool _v) {                                                          // 战斗结果
        if (_v) {
            GameObject g = new_frefab("main", "get");
            // Gold reward: rarity + level/2 + luck/2 + 2. Rarity 2, level 7 and luck 3 give 2 + 3
            // + 1 + 2 = 8. Experience is only displayed here; ani_win adds it.
            g.transform.Find("Image/num").GetComponent<Text>().text = (m_rar + m_level / 2 + PlayerPrefs.GetInt("luck", 0) / 2 + 2).ToString();
            PlayerPrefs.SetInt("金币", PlayerPrefs.GetInt("金币", 0) + m_rar + m_level / 2 + PlayerPrefs.GetInt("luck", 0) / 2 + 2);
            g.transform.Find("Image/exp").GetComponent<Text>().text = "Exp" + (m_rar * 5 + m_level / 5 * 10 + 8).ToString();
        }

        else {
            new_frefab("main", "over_game");
        }
    }

    public void about_skill(int k) {                                                    // 相关天赋显示
        // Stops any fade in progress so that a new tooltip restarts at full opacity. The string
        // form only stops coroutines started by name, which is how StartCoroutine below starts it.
        StopCoroutine("Change_bg");
        // Indices without a case, such as 7 to 9, show an empty tooltip.
        string co = "";
        switch (k) {
            case 0:
                co = "在战斗开始后拥有优先出手权";
                break;
            case 1 :
                co = "每回合额外增加一格蓄力";
                break;
            case 2 :
                co = "每回合增加1点攻击力";
                break;
            case 3 :
                co = "每回合增加1点防御力";
                break;
            case 4 :
                co = "每回合恢复1点的血量";
                break;
            case 5 :
                co = "每格蓄力可以额外增加1点攻击力";
                break;
            case 6 :
                co = "战斗开始前使自己的蓄力满格";
                break;
            case 10:
                co = "在重新开始游戏时，保留已升级天赋";
                break;
        }
        StartCoroutine("Change_bg", co);
    }

    IEnumerator Change_bg (string _k) {
        transform.Find("about_k").GetComponent<Text>().text = _k;
        Color _c = transform.Find("about_k").GetComponent<Text>().color;
        _c.a = 1f;
        transform.Find("about_k").GetComponent<Text>().color = _c;

        yield return new WaitForSeconds(1f);

        // After a one-second hold, alpha drops by 0.05 every 0.02 s until it falls below 0.1, then
        // is set to 0.
        for (float _i = 1f; _i >= 0.1f; _i -= 0.05f) {
            _c.a = _i;
            transform.Find("about_k").GetComponent<Text>().color = _c;
            yield return new WaitForSeconds(0.02f);
        }
        _c.a = 0f;
        transform.Find("about_k").GetComponent<Text>().color = _c;

        StopCoroutine("Change_bg");
	}

    public void up_talent (string _r) {

        // The next level costs (current level + 1) × 10 gold, so upgrading from level 3 costs 40.
        if ((PlayerPrefs.GetInt(_r, 0) + 1 ) * 10 > PlayerPrefs.GetInt("金币", 0)) {           // 金币gold 升级天赋
            _tip("金 币 不 足");
            return;
        }
        PlayerPrefs.SetInt("金币", PlayerPrefs.GetInt("金币", 0) - (PlayerPrefs.GetInt(_r, 0) + 1) * 10);
        GameObject.Find("main/role/gold").GetComponent<Text>().text = PlayerPrefs.GetInt("金币", 0).ToString();

        PlayerPrefs.SetInt(_r, PlayerPrefs.GetInt(_r,0) + 1);

        if (_r == "blood") {
            // The blood talent also adds 3 to current blood right away.
            PlayerPrefs.SetInt("血量", PlayerPrefs.GetInt("血量", 0) + 3);
            show_r_b_p("main/role/blood", PlayerPrefs.GetInt("血量", 0), role.role_blood());
        }

        transform.Find("nature/" + _r).GetComponent<Text>().text = show_num(_r);
        transform.Find("nature/" + _r + "/Image").GetComponent<Image>().fillAmount = PlayerPrefs.GetInt(_r, 0) / 10f;

        transform.Find("nature/" + _r + "/up/golg/Text").GetComponent<Text>().text = ((PlayerPrefs.GetInt(_r, 0) + 1) * 10).ToString();
        // At level 10 the upgrade button and its price are disabled, so levels stop at 10. Maxing
        // "lan" also adds clue 4.
        if (PlayerPrefs.GetInt(_r, 1) == 10) {
            transform.Find("nature/" + _r + "/up").GetComponent<Button>().interactable = false;
            transform.Find("nature/" + _r + "/up/golg").gameObject.SetActive(false);
            if (_r == "lan") {
                Ui.clue.Add(4);
            }
        }
    }

    string show_num (string _s) {                                           // 显示当前等级的数值
        string out_num;
        switch (_s) {
            case "act":
                // Attack display: talent × (character level / 6 + 1) + talent / 3 + 2. Talent 3 at
                // level 12 gives 9 + 1 + 2 = 12.
                out_num = (PlayerPrefs.GetInt(_s, 0) * (PlayerPrefs.GetInt("等级", 1) / 6 + 1) + PlayerPrefs.GetInt(_s, 0) / 3 + 2).ToString();
                break;
            case "def":
                out_num = (PlayerPrefs.GetInt(_s, 0) * (PlayerPrefs.GetInt("等级", 1) / 7 + 1) + 1).ToString();
                break;
            case "skill":
                out_num = (PlayerPrefs.GetInt(_s, 0) / 3 + PlayerPrefs.GetInt(_s, 0) / 5 + 1 ).ToString();
                break;
            case "blood":
                out_num = PlayerPrefs.GetInt("血量").ToString();
                break;

            default :
                out_num = (10 * PlayerPrefs.GetInt(_s, 0)).ToString();
                break;
        }
        return out_num;
    }

    public void about_shop(int s) {                                         // 便民商店
        // The clicked button is captured so that gold_e can disable it after a purchase.
        GameObject _g= EventSystem.current.currentSelectedGameObject;
        switch (s) {
            case 1:
                gold_e(role.role_blood(), "血量", 5, _g);
                GameObject.Find("main/role/blood/num").GetComponent<Text>().text = PlayerPrefs.GetInt("血量", 0).ToString();
                GameObject.Find("main/role/blood").GetComponent<Image>().fillAmount = (float) PlayerPrefs.GetInt("血量", 0) / role.role_blood();
                break;
            case 2:
                gold_e(999999, "经验", 10, _g);
                exp_count();
                break;
            case 3:
                // Each purchase costs 8 gold and returns 7–11 gold (the int maximum of 12 is
                // excluded), capped at 9999.
                gold_e(9999, "金币", Random.Range(7,12), _g);
                break;
        }
        GameObject.Find("main/role/gold").GetComponent<Text>().text = PlayerPrefs.GetInt("金币", 0).ToString();
    }

    /// <summary>
    /// Charges a flat 8 gold to add `add` to key _s, capped at num. Blood 27 with a cap of 30 plus
    /// 5 ends at 30. It refuses when gold is under 8 or the value is already at the cap.
    /// </summary>
    void gold_e (int num, string _s, int add, GameObject g) {
        if (PlayerPrefs.GetInt("金币", 0) < 8) {
            _tip("金 币 不 足");
            return; 
        }
        if (PlayerPrefs.GetInt(_s, 0) >= num) {
            _tip(_s + "充足  不需购买");
            return;
        }
        g.GetComponent<Button>().interactable = false;
        PlayerPrefs.SetInt("金币", PlayerPrefs.GetInt("金币", 0) - 8);
        PlayerPrefs.SetInt(_s, PlayerPrefs.GetInt(_s, 0) + add);
        if (PlayerPrefs.GetInt(_s, 0) >= num) {
            PlayerPrefs.SetInt(_s, num);
        }
    }

    void _tip(string _t) {
        GameObject g = new_frefab("main", "tip");
        g.transform.GetComponent<Text>().text = _t;
    }

    /// <summary>
    /// Loads the prefab from Resources/Frefab and parents it under the scene object at path d with
    /// local position, rotation and scale reset. Callers move it afterwards as needed.
    /// </summary>
    public GameObject new_frefab (string d,string n) {
        Transform P = GameObject.Find(d).transform;
        GameObject _g =  (GameObject) Instantiate(Resources.Load("Frefab/" + n));
        _g.transform.SetParent(P.transform,false);
        _g.transform.localScale = Vector3.one;
        _g.transform.localPosition = Vector3.zero;
        _g.transform.localRotation = Quaternion.identity;
        return _g;
    }
} 
