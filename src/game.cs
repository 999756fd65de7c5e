/*
 * Plays one chapter of branching dialogue from a comma-separated table in Resources, with the
 * chapter chosen in Awake from the saved "章节" value. In mode 0 a short right click, and in modes 1
 * and 2 a choice made through changeA or changeB, sends the current ID through produce. produce
 * updates background and music, shows a speech bubble via dialog, then picks the next ID and the
 * next input mode via button_i. dialog saves every shown ID and every new clue to PlayerPrefs, so
 * read can replay the chapter on the next load and resume where it stopped. When the mode reaches
 * 4, the saved progress is deleted and the "main" scene loads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class game : MonoBehaviour
{
    /// <summary>
    /// Both lists start with 1. An entry whose 条件满足 is 1 therefore always takes 跳转对话A, and unlock
    /// ID 1 is never written to PlayerPrefs.
    /// </summary>
    private List<int> storage_cue = new List<int> {1};//储存线索ID
    private List<int> storage_unlock = new List<int> {1};//储存解锁ID

    private int button;//链接剧情的按钮，通过对话ID中的按钮更改其数值
    //0为左右键切换，1为A对话，2为B对话，3为选择对话，当对话文本读取完上一次后为4返回，
    private int storage_num;//用于储存次数
    /// <summary>
    /// Starts at 0 on each load and is not read back. read's replay adds the clues again in the
    /// order they were first gained, so it rewrites the same 章节线索数值 keys from index 0.
    /// </summary>
    private int cue_num;//用于储存线索数量
    private int role_num;//用于储存角色解锁数量
    private float press_time;//右键按下的时间

    /// <summary>
    /// Root of this object's hierarchy. The head, change_button and p_storage children and the
    /// AudioSource are all looked up on it.
    /// </summary>
    private GameObject game_ui;

    /// <summary>
    /// Row 0 holds the column names. Every later row starts with that entry's ID prefixed by '\n'.
    /// </summary>
    private string[][] Array;
    private string[] allitems;
    /// <summary>
    /// The current entry ID, passed by ref through game_b and produce. After each step it holds the
    /// entry to show next, or the choice entry while button is 3.
    /// </summary>
    private int start_ID = 101;
    private string _text;
    private string ground;
    private string music;//背景音乐
    
    private string head;//章节图片

    private void Awake()
    {
        // Must come before DescDataInit, which loads the table named by the _text set here.
        _chaper();
        DescDataInit();//读取表
        game_ui = transform.root.gameObject;//获取根对象
    }

    
    void Start()
    {
        // read runs before the loads below, so ground and music already name the background and
        // track of the last replayed entry.
        read();
        game_ui.transform.Find("head").transform.GetComponent<Image>().sprite = Resources.Load("Ui/public/" + head, typeof(Sprite)) as Sprite;   
        GameObject.Find("bg").transform.GetComponent<SpriteRenderer>().sprite = Resources.Load("Ui/back/" + ground, typeof(Sprite)) as Sprite;   
        game_ui.transform.GetComponent<AudioSource>().clip = Resources.Load("sound/" + music, typeof(AudioClip)) as AudioClip;
        game_ui.transform.GetComponent<AudioSource>().Play();//链接背景图片和音乐
    }

    // Update is called once per frame
    void Update()
    {
        // button becomes 4 only through button_i when the next ID is 0.
        if (button == 4)
        {
            cue_del();//清除线索记忆
            talk_del();//清楚对话记忆
            Invoke("toscence",2f);
        }
        else
            game_b(ref start_ID);
        /*
         按钮为0时左右键切换开始，
         为1时进入A对话
        为2时进入B对话
        为3时出现对话选项，
        为4时回到章节选择界面
         */
    }
    private void _chaper()
    {
        // A chapter value outside the cases below leaves _text, ground, music and head unset, and
        // start_ID keeps its initial 101.
        int chaper = PlayerPrefs.GetInt("章节", 1);
        switch (chaper)
        {
            case 1:
                start_ID = 101;
                _text = "Text/story1";
                ground = "ground25";
                music = "bg6";
                head = "chpater1";
                break;
            case 2:
                start_ID = 101;
                _text = "Text/story2";
                ground = "ground23";
                music = "bg8";
                head = "chpater2";
                break;
            case 3:
                start_ID = 101;
                _text = "Text/story3";
                ground = "ground1";
                music = "bg8";
                head = "chpater3";
                break;
            case 4:
                start_ID = 101;
                _text = "Text/story4";
                ground = "ground1";
                music = "bg8";
                head = "chpater3";
                break;
            case 11:
                start_ID = 101;
                _text = "Text/story11";
                ground = "ground1";
                music = "bg8";
                head = "chpater11";
                break;
            case 12:
                start_ID = 101;
                _text = "Text/story12";
                ground = "ground22";
                music = "bg12";
                head = "chpater12";
                break;
            case 13:
                start_ID = 101;
                _text = "Text/story13";
                ground = "ground1";
                music = "bg12";
                head = "chpater13";
                break;
        }

    }
    private void DescDataInit()//读取表
    {
        TextAsset talkdata = Resources.Load(_text) as TextAsset;
        // Splitting on '\r' expects CRLF line ends. Each row after the header keeps the '\n' at
        // its start, which is why lookups match "\n" plus the ID. Cells are split on every comma,
        // so no cell text can contain one.
        allitems = talkdata.text.Split('\r');
        Array = new string[allitems.Length][];

        for (int i = 0; i < allitems.Length; i++)
        {
            Array[i] = allitems[i].Split(',');
        }
    }
    /// <summary>
    /// Finds the row whose first cell is "\n" plus nId, then finds strName in header row 0 and
    /// returns that cell. It returns "" when the row or column is missing, and callers pass many
    /// results straight to int.Parse, so every reachable entry needs numeric cells in those
    /// columns.
    /// </summary>
    private string GetDataByIdAndName(int nId, string strName)//查询方法
    {
        if (Array.Length == 0) { return ""; }
        int rowLen = Array.Length;
        int colLen = Array[0].Length;
        // Starts at 1 to skip the header row.
        for (int i = 1; i < rowLen; i++)
        {
            string str = string.Format("\n{0}", nId);//ID加换行（因为C#读取csv文件为：【行】ID \n 名称 【列】名称 以此改变查询顺序）
            if (Array[i][0] == str)
            {
                for (int j = 0; j < colLen; j++)
                {
                    if (Array[0][j] == strName)
                    {
                        return Array[i][j];
                    }
                }
            }
        }
        return "";
    }
    public void changeA()//选择A对话
    {
        button = 1;
    }
    public void changeB()//选择B对话
    {
        button = 2;
    }
    private int game_b(ref int _id)//第零层（读取之类）
    {
        GameObject change = game_ui.transform.Find("change_button").gameObject;
        switch (button)
        {
            case 0:
                if (Input.GetMouseButtonDown(1))//获取鼠标右键按下时
                {
                    press_time = Time.time;
                }
                // A release counts only within 1.0 s of the last press, so holding the right
                // button longer does not advance.
                if (Input.GetMouseButtonUp(1) && Time.time - press_time <= 1.0f)//当鼠标右键抬起是执行
                {
                    produce(ref _id);
                }
                break;
            case 1:
                change.SetActive(false);
                // Follows the chosen column of the choice entry held in _id to its target and
                // shows that entry at once. produce then sets button to 0, 3 or 4, so this case
                // runs once per choice.
                _id = int.Parse(GetDataByIdAndName(_id, "对话A"));
                produce(ref _id);
                break;
            case 2:
                change.SetActive(false);
                _id = int.Parse(GetDataByIdAndName(_id, "对话B"));
                produce(ref _id);
                break;
            case 3:
                change.SetActive(true);
                // Rewrites the option labels every frame from the choice entry until changeA or
                // changeB is called.
                change.transform.Find("Change1/Text").transform.GetComponent<Text>().text = GetDataByIdAndName(_id, "选项A");
                change.transform.Find("Change2/Text").transform.GetComponent<Text>().text = GetDataByIdAndName(_id, "选项B");
                break;
        }
        return button;
    }
    private void produce(ref int ID)//第一层
    {
        int _id = ID;
        role_crue(ID);
        if (GetDataByIdAndName(ID, "背景") != ground)
        {
            Color c_bg2 = GameObject.Find("bg").transform.GetComponent<SpriteRenderer>().color;
            // Alpha is reset to 1 so the fade in Change_bg starts from full opacity.
            c_bg2.a = 1;
            GameObject.Find("bg").transform.GetComponent<SpriteRenderer>().color = c_bg2;
            StartCoroutine(Change_bg());//改变背景以及音乐
            // Change_bg runs only up to its first yield here and reads ground after the fade-out,
            // so assigning ground after StartCoroutine still gives it the new name.
            ground = GetDataByIdAndName(ID, "背景");
        }
        if (GetDataByIdAndName(ID, "音乐") != music)
        {
            game_ui.transform.GetComponent<AudioSource>().clip = Resources.Load("sound/"+GetDataByIdAndName(ID, "音乐"),typeof(AudioClip)) as AudioClip;
            game_ui.transform.GetComponent<AudioSource>().Play();
            music = GetDataByIdAndName(ID, "音乐");
        }
        // dialog records this entry's clue first, so a clue gained here already counts for this
        // entry's own 条件满足 check.
        dialog(ID);
        if (storage_cue.Contains(int.Parse(GetDataByIdAndName(ID, "条件满足"))))
        {
            ID = int.Parse(GetDataByIdAndName(ID, "跳转对话A"));
        }
        else
        {
            ID = int.Parse(GetDataByIdAndName(ID, "跳转对话B"));
        }
        button_i(ID);
        // Example: if entry 105 jumps to 1, button_i sets mode 3 and ID returns to 105, so the
        // options and the 对话A/对话B targets are read from entry 105.
        if (ID == 1)
        {
            ID = _id;
        }
    }
    private void dialog(int _dia)//最后
    {
        // dialog is shared by produce and the replay in read. It records clue and ID before
        // building the bubble, so every replayed entry is saved again at the same index.
        crue(_dia);
        storage(_dia);

        string style;
        //插入文本前先获取角色名字已确认名字框颜色
        switch (GetDataByIdAndName(_dia, "角色名字"))
        {
            case "男孩":
                style = "lead";
                break;
            case "幕林":
                style = "lead";
                break;
            case "古言":
                style = "lead";
                break;
            case "旁白":
                style = "aside";
                break;
            default:
                style = "role";
                break;
        }
        //读取预制体并生成实例，配置父对象，调整坐标等方向，读取图片等
        GameObject bubble = (GameObject)Instantiate(Resources.Load("Frefab/" + style));
        // With false, SetParent keeps local values, and the next lines place the bubble at this
        // object's origin with unit scale and no rotation.
        bubble.transform.SetParent(transform, false);
        bubble.transform.localScale = Vector3.one;
        bubble.transform.localPosition = Vector3.zero;
        bubble.transform.localRotation = Quaternion.identity;
        //插入文本
        bubble.transform.Find("Text").GetComponent<Text>().text = GetDataByIdAndName(_dia, "文字内容");
        bubble.transform.Find("icon").GetComponent<Image>().sprite = Resources.Load("Ui/role/" + GetDataByIdAndName(_dia, "角色头像"), typeof(Sprite)) as Sprite;
        bubble.transform.Find("Name").GetComponent<Text>().text = GetDataByIdAndName(_dia, "角色名字");
    }
    private void button_i(int duihua)//最后
    {
        // Maps a next ID to a mode: 0 ends the chapter (mode 4), 1 opens the choice (mode 3), and
        // any other ID waits for a click (mode 0). Modes 1 and 2 are never set here.
        switch (duihua)
        {
            case 0:
                button = 4;
                break;
            case 1:
                button = 3;
                break;
            default:
                button = 0;
                break;
        }
    }
    private void read()//阅读存储
    {
        // Replays the saved entries through dialog so their bubbles reappear. It then sets
        // start_ID and button to the values produce would have left after the last entry.
        int dialog_num = PlayerPrefs.GetInt("章节对话数",0);//读取对话数
        int Id=0;
        // Unlocks are not replayed, so the saved ones are taken back before new ones are added.
        role_num = PlayerPrefs.GetInt("解锁", 0);
        for (int i = 0; i < role_num; i++)
        {
            storage_unlock.Add(PlayerPrefs.GetInt("解锁数值" + i.ToString(), 1));
        }
        // With nothing saved, start_ID stays on the chapter's first entry and button stays 0, so
        // the first click shows that entry.
        if (dialog_num > 0)
        {
            for (int i = 0; i < dialog_num; i++)
            {
                Id=PlayerPrefs.GetInt("章节对话ID"+i.ToString(),101);//读取对话ID运行对话Data
                dialog(Id);
            }
            
            // The jump is picked as produce picks it, from the clues that the replay recorded again.
            string jump = storage_cue.Contains(int.Parse(GetDataByIdAndName(Id, "条件满足"))) ? "跳转对话A" : "跳转对话B";
            button_i(int.Parse(GetDataByIdAndName(Id, jump)));
            // button_i leaves 0, 3 or 4 here. For 3 and 4, start_ID stays on the last entry, just
            // as produce does after a jump to 1.
            switch (button)
            {
                case 0:
                    // In mode 0 the next click shows the jump target, as it would after produce.
                    start_ID = int.Parse(GetDataByIdAndName(Id, jump));
                    break;
                case 1:
                case 2:
                case 3:
                case 4:
                    start_ID = Id;
                    break;
            }
            if (GetDataByIdAndName(Id, "背景") != ground)//读取背景
            {
                // Unlike produce, this swaps the background at once, with no fade.
                GameObject.Find("bg").gameObject.GetComponent<SpriteRenderer>().sprite = Resources.Load("Ui/back/" + GetDataByIdAndName(Id, "背景"), typeof(Sprite)) as Sprite;
                ground = GetDataByIdAndName(Id, "背景");
            }
            if (GetDataByIdAndName(Id, "音乐") != music)//播放音乐
            {
                game_ui.transform.GetComponent<AudioSource>().clip = Resources.Load("sound/"+GetDataByIdAndName(Id, "音乐"),typeof(AudioClip)) as AudioClip;
                game_ui.transform.GetComponent<AudioSource>().Play();
                music = GetDataByIdAndName(Id, "音乐");
            }
        }
    }
    private void crue(int _cue)//储存线索
    {
        // Every shown entry needs a numeric 获得线索 cell. Clue 1 is already held, so a value of 1
        // adds nothing.
        int cuenum = int.Parse(GetDataByIdAndName(_cue, "获得线索"));
        // Each new clue is saved under "章节线索数值<n>", and "章节线索" holds the count, apart from the
        // main story's keys.
        if (!storage_cue.Contains(cuenum))
        {
            storage_cue.Add(int.Parse(GetDataByIdAndName(_cue, "获得线索")));
            //each线索记忆
            string cuenum_ = cue_num.ToString();
            PlayerPrefs.SetInt("章节线索数值" + cuenum_, cuenum);
            cue_num = cue_num + 1;
            PlayerPrefs.SetInt("章节线索", cue_num);
        }
    }
    private void role_crue(int r_cue)
    {
        int cuenum = int.Parse(GetDataByIdAndName(r_cue, "解锁"));
        if (!storage_unlock.Contains(cuenum))
        {
            storage_unlock.Add(int.Parse(GetDataByIdAndName(r_cue, "解锁")));
            role_sorage(int.Parse(GetDataByIdAndName(r_cue, "解锁")));
        }
    }
    /// <summary>
    /// Keys are "章节对话ID0", "章节对话ID1" and so on, with "章节对话数" as the count. read replays them in
    /// this order.
    /// </summary>
    private void storage(int _storage)//储存对话ID方便存储进度
    {
        // storage_num starts at 0 on each load, so read's replay rewrites keys 0 to n-1 with the
        // same IDs and new entries are saved after them.
        string num = storage_num.ToString();
        PlayerPrefs.SetInt("章节对话ID"+num,_storage);
        storage_num=storage_num+1;
        PlayerPrefs.SetInt("章节对话数",storage_num);
    }
    private void role_sorage(int r_id)
    {
        // Appends at index role_num, which read loaded from 解锁. cue_del and talk_del leave these
        // keys alone, so unlocks outlast the end of a chapter.
        string r_num = role_num.ToString();
        PlayerPrefs.SetInt("解锁数值" + r_num, r_id);
        role_num = role_num + 1;
        PlayerPrefs.SetInt("解锁", role_num);
    }
    private void cue_del()
    {
        // Deletes each indexed clue key up to the saved count, then the count itself, so the next
        // run holds only the preloaded clue 1.
        int dialog_num = PlayerPrefs.GetInt("章节线索", 0);
        for (int i = 0; i < dialog_num; i++)
        {
            PlayerPrefs.DeleteKey("章节线索数值"+i.ToString());//删除对话记忆
        }
        PlayerPrefs.DeleteKey("章节线索");
    }
    private void talk_del()
    {
        // Once 章节对话数 is gone, read finds 0 and the next run starts from the chapter's first entry.
        int dialog_num = PlayerPrefs.GetInt("章节对话数", 0);
        for (int i = 0; i < dialog_num; i++)
        {
            PlayerPrefs.DeleteKey("章节对话ID"+i.ToString());//删除对话记忆
        }
        PlayerPrefs.DeleteKey("章节对话数");
    }
    private void toscence()
    {
        SceneManager.LoadScene("main");
    }
    //游戏对话回退按钮
    public void text_storage(int n)
    {
        // Fills the word label of slot n in p_storage and saves the same text under 存储点文字 plus n.
        // At this point start_ID is the entry the next click would show, or the choice entry in
        // mode 3.
        Text txtStory = game_ui.transform.Find("p_storage").transform.Find("frame"+n).transform.Find("show/word").GetComponent<Text>();
        text_word(txtStory);
        PlayerPrefs.SetString("存储点文字"+n.ToString(),txtStory.text);
    }
    private void text_word(Text _text)//文字存储位置（存储按钮）
    {
        _text.text = GetDataByIdAndName(start_ID, "文字内容");
    }
    IEnumerator Change_bg()
    {
        // The colour is read once, so RGB stays fixed and only alpha changes. Each step waits at
        // least 0.02 s.
        Color c_bg2 = GameObject.Find("bg").transform.GetComponent<SpriteRenderer>().color;
        float i = 1f;
        // Lowers alpha from 1 by 0.02 per step until it drops below 0.1, about 45 steps. It then
        // swaps the sprite to ground and raises alpha from 0.1 back up to about 1.
        while (i >= 0.1f)
        {
            c_bg2.a = i;
            GameObject.Find("bg").gameObject.GetComponent<SpriteRenderer>().color = c_bg2;
            yield return new WaitForSeconds(0.02f);
            i -= 0.02f;
        }
        
        GameObject.Find("bg").transform.GetComponent<SpriteRenderer>().sprite = Resources.Load("Ui/back/" + ground, typeof(Sprite)) as Sprite;
        i = 0.1f;
        while (i <= 1f)
        {
            c_bg2.a = i;
            GameObject.Find("bg").gameObject.GetComponent<SpriteRenderer>().color = c_bg2;
            yield return new WaitForSeconds(0.02f);
            i += 0.02f;
        }
        StopCoroutine(Change_bg());
    }
}
