/*
 * Static formulas for the hero's stats, read from PlayerPrefs with level defaulting to 1; integer
 * division makes level count in steps. Example: act 3 at level 6 gives 3+1+3+3+3 = 13 attack.
 */
using UnityEngine;

public class role : MonoBehaviour
{
    /*主角属性相关公式
     
     */
    public static int role_blood()//主角血量设置
    {
        int lev = PlayerPrefs.GetInt("等级", 1);
        return (lev / 2)+(PlayerPrefs.GetInt("blood", 0) * 3)+25;
    }
    public static int role_exp()//经验设置（升级要求）
    {
        int lev = PlayerPrefs.GetInt("等级", 1);
        // Level 1 needs 25, and each level adds 20.
        return (lev + 1) * 20 - 15;
    }
    public static int role_act()//主角攻击力
    {
        int act= PlayerPrefs.GetInt("act", 0);
        int lev = PlayerPrefs.GetInt("等级", 1);
        return act + act/3+3 + lev/6*act + lev/2;
    }
    public static int role_def()//主角防御力
    {
        int def= PlayerPrefs.GetInt("def", 0);
        int lev = PlayerPrefs.GetInt("等级", 1);
        return def * (lev / 7 + 1) + lev / 2 + 1;
    }
}
